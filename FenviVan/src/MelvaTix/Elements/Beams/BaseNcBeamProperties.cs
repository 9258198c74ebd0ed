#region reference

using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;
using Brivelin.PrilaZo.Attributes;

#endregion reference   

namespace FenviVan.MelvaTix.Elements.Beams
{
    #region BaseNcBeamProperties class

  /// <summary>
  /// The node itself is still serialized by the base class.
  /// </summary>
  [Serializable]
    public class BaseNcBeamProperties : AECNcNodeElementProperties, IBarNcBaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        #region construction / destruction

        /// <summary>
        /// initialising constructor
        /// </summary>
        public BaseNcBeamProperties(Type baseObjectType, eNcBeamTypes subType, bool createDefaultMaterials)
            : base(
            baseObjectType, (int)subType, createDefaultMaterials)
		{
		}

        /// <summary>
        /// copy constructor
        /// </summary>
        public BaseNcBeamProperties(BaseNcBeamProperties source)
            : base((AECNcNodeElementProperties)source)
        {
        }

		/// <summary>
		/// copy constructor providing a new <see cref="BaseNcBeamProperties"/> source node
		/// </summary>
		public BaseNcBeamProperties(BaseNcBeamProperties source, NcNode ncNode)
			: base((AECNcNodeElementProperties)source, ncNode)
		{
		}

        protected BaseNcBeamProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Populates the specified <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion construction / destruction

        #region ICyDialogData Members

        #region ICloneable Members

        /// <summary>
        /// Creates and returns a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of the current instance.</returns>
        /// <remarks>
        /// <para>This method is abstract in class <see cref="CyDialogData"/> and must be implemented in 
        /// derived classes.</para>
        /// </remarks>
        public override Object Clone()
        {
            // The copy constructor also clones the node, so the copy does not share its geometry
            // with the original.
            return new BaseNcBeamProperties(this);
        }

        #endregion ICloneable Members
        #region copyvalues
        /// <summary>
        /// CopyValuesToSource doesn't work because value types of inherited properties were written in the base
        /// so we need a static function to apply a source to a destination
        /// </summary>
        static void CopyValuesWithoutFiringEvent(BaseNcBeamProperties destination, BaseNcBeamProperties source, bool fireEvent)
        {
        }
        /// <summary>
        /// The three-argument overload is empty, so this class adds nothing to the copy beyond what
        /// the base copies.
        /// </summary>
        static void CopyValuesWithoutFiringEvent(BaseNcBeamProperties destination, BaseNcBeamProperties source)
        {
            CopyValuesWithoutFiringEvent(destination, source, true);
        }

        /// <summary>
        /// copies the values of this instance to a destination object
        /// </summary>
        /// <param name="destination">the destination object</param>
        /// <exception cref="BaseArgumentNullException"><paramref name="destination"/> is a <b>null</b> reference.</exception>
        /// <exception cref="BaseArgumentException"><paramref name="destination"/> has the wrong type.</exception>
        /// <remarks>This is to prevent from accidentially copying the object's values to itself.</remarks>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (Object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            if (Object.ReferenceEquals(destination, this))
            {
                return;
            }

            // A destination of the wrong type yields null and leads to the argument
            // exception below.
            BaseNcBeamProperties ocs = destination as BaseNcBeamProperties;
            if (ocs == null)
            {
                throw new BaseArgumentException("Parameter has not type 'BaseNcBeamProperties'.", "destination");
            }

            // The base copy does all the work, including cloning the node and firing the
            // create-box event.
            base.CopyValuesTo(destination);
            CopyValuesWithoutFiringEvent(ocs, this);
        }

        /// <summary>
        /// copies the values from a source object to this instance.
        /// </summary>
        /// <param name="source">the source object</param>
        /// <exception cref="BaseArgumentNullException"><paramref name="source"/> is a null reference.</exception>
        /// <exception cref="BaseArgumentException"><paramref name="source"/> has the wrong type.</exception>
        public override void CopyValuesFrom(CyDialogData source)
        {
            if (Object.ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source");
            }

            if (Object.ReferenceEquals(source, this))
            {
                return;
            }

            // The type check happens before any base copy, so a source of the wrong type leaves
            // this instance unchanged.
            BaseNcBeamProperties other = source as BaseNcBeamProperties;


            if (other == null)
            {
                throw new BaseArgumentException("Parameter has not type 'BaseNcBeamProperties'.", "source");
            }

            base.CopyValuesFrom(source);

            CopyValuesWithoutFiringEvent(this, other);
        }
        #endregion copyvalues
        /// <summary>
        /// Provides the outlook bar pages for the tab BeamBasic
        /// </summary>
        /// <remarks>
        /// <para>This is part of the <see cref="ICyDialogPageProvider"/> interface implementation.</para>
        /// </remarks>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            // The same event args object is passed to both events, so handlers of the "added"
            // event can see pages added by handlers of the "adding" event.
            AddDialogPagesEventArgs addDialogPagesArgs = new AddDialogPagesEventArgs(args);

            FireAddingDialogPages(addDialogPagesArgs);

            FireAddedDialogPages(addDialogPagesArgs);

            return true;
        }

        #endregion ICyDialogData Members
    }
    #endregion BaseNcBeamProperties class

    #region CorrugatedProperties class

  [Serializable]
    public class CorrugatedProperties : BaseNcBeamProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        #region construction / destruction

        /// <summary>
        /// initialising constructor
        /// </summary>
        public CorrugatedProperties(Type baseObjectType, bool createDefaultMaterials)
            : base(
            baseObjectType, eNcBeamTypes.FreeTimber, createDefaultMaterials)
        {
            // This overrides the base defaults of HZ 0.2 and WY 0.1 with a taller, thinner cross
            // section. A later ReadDefaults call replaces these values again.
            Height = 0.300;
            Width = 0.06;
        }

        /// <summary>
        /// copy constructor
        /// </summary>
        public CorrugatedProperties(CorrugatedProperties source)
            : base((BaseNcBeamProperties)source)
        {
            // base(source) has already copied the values and cloned the node. This call goes
            // through the whole CopyValuesFrom chain again, so the node is cloned a second time
            // and the create-box event fires twice.
            CopyValuesFrom(source);
        }

		/// <summary>
		/// copy constructor providing a new <see cref="CorrugatedProperties"/> source node
		/// </summary>
		public CorrugatedProperties(CorrugatedProperties source, NcNode ncNode)
			: base((BaseNcBeamProperties)source, ncNode)
		{
		}

        /// <summary>
        /// This has no state of its own, and everything is restored by the base constructor.
        /// </summary>
        protected CorrugatedProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Populates the specified <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion construction / destruction

        #region ICloneable Members

        /// <summary>
        /// Creates and returns a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of the current instance.</returns>
        /// <remarks>
        /// <para>This method is abstract in class <see cref="CyDialogData"/> and must be implemented in 
        /// derived classes.</para>
        /// </remarks>
        public override Object Clone()
        {
            return new CorrugatedProperties(this);
        }

        #endregion ICloneable Members

        #region copyvalues
        /// <summary>
        /// CopyValuesToSource doesn't work because value types of inherited properties were written in the base
        /// so we need a static function to apply a source to a destination
        /// </summary>
        static void CopyValuesWithoutFiringEvent(CorrugatedProperties destination, CorrugatedProperties source, bool fireEvent)
        {
        }
        static void CopyValuesWithoutFiringEvent(CorrugatedProperties destination, CorrugatedProperties source)
        {
            CopyValuesWithoutFiringEvent(destination, source, true);
        }

        /// <summary>
        /// copies the values of this instance to a destination object
        /// </summary>
        /// <param name="destination">the destination object</param>
        /// <exception cref="BaseArgumentNullException"><paramref name="destination"/> is a <b>null</b> reference.</exception>
        /// <exception cref="BaseArgumentException"><paramref name="destination"/> has the wrong type.</exception>
        /// <remarks>This is to prevent from accidentially copying the object's values to itself.</remarks>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (Object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            if (Object.ReferenceEquals(destination, this))
            {
                return;
            }

            // A destination of the wrong type yields null and leads to the argument
            // exception below.
            CorrugatedProperties ocs = destination as CorrugatedProperties;
            if (ocs == null)
            {
                throw new BaseArgumentException("Parameter has not type 'CorrugatedProperties'.", "destination");
            }

            base.CopyValuesTo(destination);
            CopyValuesWithoutFiringEvent(ocs, this);
        }

        /// <summary>
        /// copies the values from a source object to this instance.
        /// </summary>
        /// <param name="source">the source object</param>
        /// <exception cref="BaseArgumentNullException"><paramref name="source"/> is a null reference.</exception>
        /// <exception cref="BaseArgumentException"><paramref name="source"/> has the wrong type.</exception>
        public override void CopyValuesFrom(CyDialogData source)
        {
            if (Object.ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source");
            }

            if (Object.ReferenceEquals(source, this))
            {
                return;
            }

            CorrugatedProperties other = source as CorrugatedProperties;


            if (other == null)
            {
                throw new BaseArgumentException("Parameter has not type 'CorrugatedProperties'.", "source");
            }

            base.CopyValuesFrom(source);

            CopyValuesWithoutFiringEvent(this, other);
        }
        #endregion copyvalues

        #region ICyDialogDefaultsProvider Members
        /// <summary>
        /// internal implementation of 'ICyDialogDefaultsProvider.ReadDefaults(…)' 
        /// </summary>
        /// <param name="eventArgs">the default event argrument</param>
        /// <returns>
        /// <b>true</b> if successful.
        /// <b>false</b>if any error occured.
        /// </returns>
        /// <exception cref="BaseArgumentNullException"><paramref name="eventArgs"/> is a <b>null</b> reference.</exception>
        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            try
            {
                // The base call loads all five values and returns false when there is no
                // category.
                return base.ReadDefaults(eventArgs);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// internal implementation of 'ICyDialogDefaultsProvider.WriteDefaults(…)' 
        /// </summary>
        /// <param name="eventArgs">the default event argrument.</param>
        /// <returns>
        /// <b>true</b> if successful.
        /// <b>false</b>if any error occured.
        /// </returns>
        /// <exception cref="BaseArgumentNullException"><paramref name="eventArgs"/> is a null reference.</exception>
        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            try
            {
                // The base call writes all five values and returns false when there is no
                // category. Here an exception is logged and turned into false instead of being
                // passed to the caller.
                return base.WriteDefaults(eventArgs);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
                return false;
            }
        }
        #endregion ICyDialogDefaultsProvider Members
        #region methods

        /// <summary>
        /// get cross section info
        /// </summary>
        /// <param name="refPoint">cross section reference point</param>
        /// <param name="localAxisMatrix">the local axis matrix depending on the position of the reference point</param>
        /// <returns><b>true</b>if it's a known polyline, otherwise <b>false</b></returns>
        public override bool GetCrosssectionInfo(out int refPoint, out Matrix34 localAxisMatrix)
        {
            refPoint = -1;
            localAxisMatrix = null;

            try
            {

                // get the current cross section reference point
                NcNode objNode = Bough;
                // This is the curved counterpart of the base method. It recognises only a
                // SolidPolyAlongSpline in slot 0, so a straight SolidBrick returns false.
                SolidPolyAlongSpline sb = objNode.Solids[0] as SolidPolyAlongSpline;
                if (sb != null)
                {
                    double tol = 0.0001;
                    Vector3 p = sb.Matrix.Origin;
                    double dwy = 0.5 * Width;
                    double dhz = 0.5 * Height;

                    // The mapping from origin to reference point is the same as in the base
                    // method, including the sign inversion and the rule that the last match wins.
                    if (Util.NearEqual(p.y, 0, tol) && Util.NearEqual(p.z, 0, tol))
                        refPoint = 0;
                    if (Util.NearEqual(p.y, -dwy, tol) && Util.NearEqual(p.z, -dhz, tol))
                        refPoint = 2;
                    if (Util.NearEqual(p.y, dwy, tol) && Util.NearEqual(p.z, -dhz, tol))
                        refPoint = 1;
                    if (Util.NearEqual(p.y, dwy, tol) && Util.NearEqual(p.z, dhz, tol))
                        refPoint = 4;
                    if (Util.NearEqual(p.y, -dwy, tol) && Util.NearEqual(p.z, dhz, tol))
                        refPoint = 3;
                    if (Util.NearEqual(p.y, 0, tol) && Util.NearEqual(p.z, -dhz, tol))
                        refPoint = 5;
                    if (Util.NearEqual(p.y, dwy, tol) && Util.NearEqual(p.z, 0, tol))
                        refPoint = 8;
                    if (Util.NearEqual(p.y, 0, tol) && Util.NearEqual(p.z, dhz, tol))
                        refPoint = 7;
                    if (Util.NearEqual(p.y, -dwy, tol) && Util.NearEqual(p.z, 0, tol))
                        refPoint = 6;

                    // The translation is returned even when no point matched. In that case only
                    // the return value shows the failure.
                    localAxisMatrix = Matrix34.Translation(0, p.y, p.z);
                    return (refPoint >= 0);
                }

                return false;
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
                return false;
            }
        }
        #endregion methods
    }
    #endregion CorrugatedProperties class
}
