/*
 * Three serializable property classes for roof surface plates. RoofSurfacePlateProperties extends
 * RoofSurfaceProperties, and RoofLivingSurfaceProperties and RoofOuterSurfaceProperties each
 * derive from it. None of them declares fields, so copying, cloning and serialization all forward
 * to the base and the concrete type is what tells the kinds apart. Each class repeats one pattern:
 * a type/subtype constructor, a copy constructor used by Clone, a deserialization constructor
 * paired with GetObjectData, and CopyValuesTo/CopyValuesFrom that reject null and wrong types,
 * return on self-assignment, copy base values and then call a private Copy with an empty body.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.Roof;

namespace FenviVan.MelvaTix.Elements.Roof
{
    //---------------------------------------
    //
    // class RoofSurfacePlateProperties
    //
    //---------------------------------------

    [Serializable()]
    public class RoofSurfacePlateProperties : RoofSurfaceProperties, ICyDialogPageProvider
    {
        #region Public

        //-------------------------------------
        // constructor 1
        public RoofSurfacePlateProperties(Type baseObjectType, int subType)
            : base(baseObjectType, subType)
        {
        }

        //-------------------------------------
        // constructor 2
        //
        // called by: Clone
        public RoofSurfacePlateProperties(RoofSurfacePlateProperties source)
            : base(source)
        {
            // The base copy constructor has already copied every inherited value; Copy has an
            // empty body, so this call changes nothing here.
            Copy(this, source);
        }

        //-------------------------------------
        // deserialization constructor
        //
        // called by: serialization mechanism when serialized object is de-serialized
        // see also: GetObjectData
        protected RoofSurfacePlateProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Public

        #region Private

        //-------------------------------------
        // Copy
        //
        // called by: constructor 2
        private static void Copy(RoofSurfacePlateProperties target, RoofSurfacePlateProperties source)
        {
        }

        #endregion Private

        #region Implementations override from BaseObjectProperties

        //-------------------------------------
        // CopyValuesTo (2)
        public override void CopyValuesTo(CyDialogData destination)
        {
            // A null destination throws before any state changes.
            if (Object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            if (Object.ReferenceEquals(destination, this))
            {	// Exclude selfassignment
                return;
            }
            // A wrong type yields null here, so the null check below throws the argument exception.
            RoofSurfacePlateProperties prop = destination as RoofSurfacePlateProperties;
            // The check uses as, so a subclass instance such as RoofLivingSurfaceProperties is
            // accepted as a destination.
            if (prop == null)
            {
                throw new BaseArgumentException("Parameter has not type 'RoofSurfacePlateProperties'.", "destination");
            }

            // Base values are copied first, then Copy runs; with Copy empty, the base call does
            // all the work.
            base.CopyValuesTo(destination);

            Copy(prop, this);
        }

        //-------------------------------------
        // CopyValuesFrom (2)
        public override void CopyValuesFrom(CyDialogData source)
        {
            // This mirrors CopyValuesTo with the direction reversed: values flow from source into
            // this instance.
            if (Object.ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source");
            }
            if (Object.ReferenceEquals(source, this))
            {	// Exclude selfassignment
                return;
            }
            // A derived-type source is accepted too; only the values the base classes copy are
            // taken from it.
            RoofSurfacePlateProperties prop = source as RoofSurfacePlateProperties;
            if (prop == null)
            {
                throw new BaseArgumentException("Parameter has not type 'RoofSurfacePlateProperties'.", "source");
            }

            base.CopyValuesFrom(source);

            Copy(this, prop);
        }

        #endregion // Implementations override from BaseObjectProperties

        #region Implementations IBaseObject

        //-------------------------------------
        // Clone
        public override object Clone()
        {
            // This always creates a RoofSurfacePlateProperties, so a subclass that did not
            // override Clone would get the base type back; both subclasses below override it.
            return new RoofSurfacePlateProperties(this);
        }

        #endregion // Implementations IBaseObject

        //-------------------------------------
        // GetObjectData
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Nothing extra is written, matching the deserialization constructor that reads
            // nothing extra. Any added field must be written here and read there under one key.
            base.GetObjectData(info, context);
        }
    }


    //---------------------------------------
    //
    // class RoofLivingSurfaceProperties
    //
    //---------------------------------------

    [Serializable()]
    public class RoofLivingSurfaceProperties : RoofSurfacePlateProperties, ICyDialogPageProvider
    {
        #region Public

        //-------------------------------------
        // constructor 1
        public RoofLivingSurfaceProperties(Type baseObjectType, int subType)
            : base(baseObjectType, subType)
        {
        }

        //-------------------------------------
        // constructor 2
        //
        // called by: Clone
        public RoofLivingSurfaceProperties(RoofLivingSurfaceProperties source)
            : base(source)
        {
            // base(source) runs the RoofSurfacePlateProperties copy chain first; this class's Copy
            // is empty as well.
            Copy(this, source);
        }

        //-------------------------------------
        // deserialization constructor
        //
        // called by: serialization mechanism when serialized object is de-serialized
        // see also: GetObjectData
        protected RoofLivingSurfaceProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Public

        #region Private

        //-------------------------------------
        // Copy
        //
        // called by: constructor 2
        private static void Copy(RoofLivingSurfaceProperties target, RoofLivingSurfaceProperties source)
        {
        }

        #endregion Private

        #region Implementations override from BaseObjectProperties

        //-------------------------------------
        // CopyValuesTo (2)
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (Object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            if (Object.ReferenceEquals(destination, this))
            {	// Exclude selfassignment
                return;
            }
            // A wrong type yields null here, so the null check below throws the argument exception.
            RoofLivingSurfaceProperties prop = destination as RoofLivingSurfaceProperties;
            // The type test names RoofLivingSurfaceProperties, so a plain
            // RoofSurfacePlateProperties or a RoofOuterSurfaceProperties destination is rejected
            // even though they share a base.
            if (prop == null)
            {
                throw new BaseArgumentException("Parameter has not type 'RoofSurfaceLivingProperties'.", "destination");
            }

            // RoofSurfacePlateProperties.CopyValuesTo repeats the null, self and type checks
            // against its own type before the inherited values are copied.
            base.CopyValuesTo(destination);

            Copy(prop, this);
        }

        //-------------------------------------
        // CopyValuesFrom (2)
        public override void CopyValuesFrom(CyDialogData source)
        {
            if (Object.ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source");
            }
            if (Object.ReferenceEquals(source, this))
            {	// Exclude selfassignment
                return;
            }
            RoofLivingSurfaceProperties prop = source as RoofLivingSurfaceProperties;
            // A source of the sibling outer-surface type fails this test and throws.
            if (prop == null)
            {
                throw new BaseArgumentException("Parameter has not type 'RoofSurfaceLivingProperties'.", "source");
            }

            // The base call performs its own checks again and then copies the inherited values
            // into this instance.
            base.CopyValuesFrom(source);

            Copy(this, prop);
        }

        #endregion // Implementations override from BaseObjectProperties

        #region Implementations IBaseObject

        //-------------------------------------
        // Clone
        public override object Clone()
        {
            // This override makes the clone keep the living-surface type instead of falling back
            // to the plate base type.
            return new RoofLivingSurfaceProperties(this);
        }

        #endregion // Implementations IBaseObject

        //-------------------------------------
        // GetObjectData
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // No extra entries are written; the deserialization constructor reads none either.
            base.GetObjectData(info, context);
        }
    }

    //---------------------------------------
    //
    // class RoofOuterSurfaceProperties
    //
    //---------------------------------------

    [Serializable()]
    public class RoofOuterSurfaceProperties : RoofSurfacePlateProperties, ICyDialogPageProvider
    {
        #region Public

        //-------------------------------------
        // constructor 1
        public RoofOuterSurfaceProperties(Type baseObjectType, int subType)
            : base(baseObjectType, subType)
        {
        }

        //-------------------------------------
        // constructor 2
        //
        // called by: Clone
        public RoofOuterSurfaceProperties(RoofOuterSurfaceProperties source)
            : base(source)
        {
            // As in the sibling classes, the base copy constructor does the real copying and this
            // Copy is empty.
            Copy(this, source);
        }

        //-------------------------------------
        // deserialization constructor
        //
        // called by: serialization mechanism when serialized object is de-serialized
        // see also: GetObjectData
        protected RoofOuterSurfaceProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Public

        #region Private

        //-------------------------------------
        // Copy
        //
        // called by: constructor 2
        private static void Copy(RoofOuterSurfaceProperties target, RoofOuterSurfaceProperties source)
        {
        }

        #endregion Private

        #region Implementations override from BaseObjectProperties

        //-------------------------------------
        // CopyValuesTo (2)
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (Object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            if (Object.ReferenceEquals(destination, this))
            {	// Exclude selfassignment
                return;
            }
            // A wrong type yields null here, so the null check below throws the argument exception.
            RoofOuterSurfaceProperties prop = destination as RoofOuterSurfaceProperties;
            // Outer and living surface property sets are siblings, so neither can copy into the
            // other.
            if (prop == null)
            {
                throw new BaseArgumentException("Parameter has not type 'RoofSurfaceOuterProperties'.", "destination");
            }

            // This calls into RoofSurfacePlateProperties, whose own checks run again before the
            // inherited values are copied.
            base.CopyValuesTo(destination);

            Copy(prop, this);
        }

        //-------------------------------------
        // CopyValuesFrom (2)
        public override void CopyValuesFrom(CyDialogData source)
        {
            if (Object.ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source");
            }
            if (Object.ReferenceEquals(source, this))
            {	// Exclude selfassignment
                return;
            }
            RoofOuterSurfaceProperties prop = source as RoofOuterSurfaceProperties;
            if (prop == null)
            {
                throw new BaseArgumentException("Parameter has not type 'RoofSurfaceOuterProperties'.", "source");
            }

            // Values are copied from source into this instance through the same base chain.
            base.CopyValuesFrom(source);

            Copy(this, prop);
        }

        #endregion // Implementations override from BaseObjectProperties

        #region Implementations IBaseObject

        //-------------------------------------
        // Clone
        public override object Clone()
        {
            // This override keeps the clone's runtime type as RoofOuterSurfaceProperties.
            return new RoofOuterSurfaceProperties(this);
        }

        #endregion // Implementations IBaseObject

        //-------------------------------------
        // GetObjectData
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the inherited entries are stored.
            base.GetObjectData(info, context);
        }
    }
}
