/*
 * Holds the properties of a standing seam sheet beam, taking all values and behaviour from
 * TrapezoidaleProperties and adding only type checks. Its copy methods reject any dialog data that
 * is not a StandingSeamProperties before handing the copy to the trapezoid base.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyNcStruct;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using Brivelin.CySolid;

namespace FenviVan.MelvaTix.Elements.Beams
{ 
    /// <summary>
    /// Summary description for StandingSeamProperties.
    /// </summary>
    [Serializable()]
    public class StandingSeamProperties : TrapezoidaleProperties
    {
        //Constructers
        //============
        public StandingSeamProperties(Type baseObjectType, bool createDefaultMaterials)
            : base(baseObjectType, createDefaultMaterials)
        {
        }

        /// <summary>
        /// The base copy constructor calls CopyValuesFrom, which dispatches to the override below,
        /// so the source passes the standing seam type check before values are copied.
        /// </summary>
        public StandingSeamProperties(StandingSeamProperties source)
            : base(source)
        { }

        //Constructors used for RVA-Import and cloning
        //============================================
        public StandingSeamProperties(StandingSeamProperties source, NcNode ncNode)
            : base(source, ncNode)
        { }

        //Serialization Support
        //=====================
        protected StandingSeamProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        //ICloneable
        //==========
        public override object Clone()
        {
            // Built through the copy constructor, so the clone goes through the same checked value
            // copy.
            return new StandingSeamProperties(this);
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
            if (ReferenceEquals(destination, null)) throw new BaseArgumentNullException("destination");
            if (ReferenceEquals(destination, this)) return;

            // A wrong type yields null here, so the null check below throws the argument exception.
            StandingSeamProperties s = destination as StandingSeamProperties;
            if (s == null) throw new BaseArgumentException("Parameter has not type 'TrapezoidaleProperties'.", "destination");

            // After the type check, the whole copy, including the trapezoid consistency call, is
            // done by the base.
            base.CopyValuesTo(destination);
        }

        public override void CopyValuesFrom(CyDialogData source)
        {
            if (ReferenceEquals(source, null)) throw new BaseArgumentNullException("source");
            if (ReferenceEquals(source, this)) return;

            // As in CopyValuesTo, a wrong type reaches the null check and throws the argument
            // exception.
            StandingSeamProperties s = source as StandingSeamProperties;
            if (s == null) throw new BaseArgumentException("Parameter has not type 'TrapezoidaleProperties'.", "source");

            // Same as above: the base copies the values and then runs its consistency call.
            base.CopyValuesFrom(source);
        }
    }
}
