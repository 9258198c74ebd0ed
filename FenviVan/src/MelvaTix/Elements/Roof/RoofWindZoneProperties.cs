using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Infragistics.Win;
using Infragistics.Win.UltraWinListView;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;

using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace FenviVan.MelvaTix.Elements.Roof
{
    /// <summary>
    /// Container for RoofWindZoneElement properties.
    /// </summary>
    [Serializable]
    public class RoofWindZoneProperties : RoofSurfaceProperties, ICyDialogPageProvider
    {

        #region Eigenschaften

        /// <summary>
        /// Defaults to true, so a freshly constructed instance starts in automatic mode until
        /// changed.
        /// </summary>
        private bool _automatic = true;
        public bool Automatic
        {
            get 
            { 
                return _automatic; 
            }
            set
            {
                _automatic = value;
            }
        }

        /// <summary>
        /// The length fields back the EffectWidth properties and are serialized under the keys
        /// effectWidth_0 and effectWidth_90, not under their field names.
        /// </summary>
        private double _length_0 = 10;
        private double _length_90 = 10;
        private double _width_0	= 10;
        private double _width_90 = 10;
        private double _maxH = 0;

        public double EffectWidth_0
        {
            get 
            { 
                return _length_0; 
            }
            set
            {
                _length_0 = value;
            }
        }
        public double EffectWidth_90
        {
            get 
            { 
                return _length_90;
            }
            set
            {
                _length_90 = value;
            }
        }

        public double Width_0
        {
            get 
            { 
                return _width_0; 
            }
            set
            {
                _width_0 = value;
            }
        }
        public double Width_90
        {
            get 
            { 
                return _width_90;
            }
            set
            {
                _width_90 = value;
            }
        }

        public double MaxH
        {
            get
            {
                return _maxH;
            }
            set
            {
                _maxH = value;
            }
        }

        /// <summary>
        /// May be null; copying and serialization both handle a null coordinate system.
        /// </summary>
        private Poly2 _localCoordSys;
        public Poly2 LocalCoordSys
        {
            get
            {
                return _localCoordSys;
            }
            set
            {
                _localCoordSys = value;
            }
        }

        #endregion
        #region Konstruktoren

        /// <summary>
        /// Normal constructor.
        /// </summary>
        /// <param name="baseObjectType">Type of Element.</param>
        /// <param name="subType">If we have too many types of object that derived from one base type, use subType for identifying them.</param>
        public RoofWindZoneProperties(Type baseObjectType, Int32 subType)
            : base(baseObjectType, subType)
        {}

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public RoofWindZoneProperties(RoofWindZoneProperties source)
            : base(source)
        {
            // Runs after the base copy constructor, so base data is already in place before these
            // fields are copied.
            CopyProperties(this, source);
        }

        protected RoofWindZoneProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Any missing or mistyped entry ends the read at that point; fields read before it
            // keep their stored values and the rest keep their initializer defaults (10 for the
            // widths, 0 for maxH, true for automatic).
            try
            {
                // Fieldserialisierung des _automatic
                this._automatic = (bool)info.GetValue("automatic", typeof(bool));

                // Fieldserialisierung des _maxH
                this._maxH = (double)info.GetValue("maxH", typeof(double));

				// Fieldserialisierung des _length_0
				this._length_0 = (double)info.GetValue("effectWidth_0", typeof(double));
				
				// Fieldserialisierung des _length_90
				this._length_90 = (double)info.GetValue("effectWidth_90", typeof(double));

				// Fieldserialisierung des _width_0
				this._width_0 = (double)info.GetValue("width_0", typeof(double));

				// Fieldserialisierung des _width_90
				this._width_90 = (double)info.GetValue("width_90", typeof(double));

                // Fieldserialisierung des _localCoordSys
                this._localCoordSys = (Poly2)info.GetValue("localCoordSys", typeof(Poly2));
            }
            catch
            {
            }
        }

        #endregion
        #region Protected Methoden

        /// <summary>
        /// Copy all properties from one 'RoofWindZoneProperties' to the other.
        /// </summary>
        /// <param name="destination">The destination.</param>
        /// <param name="source">The source.</param>
        static void CopyProperties(RoofWindZoneProperties destination, RoofWindZoneProperties source)
        {
			destination._length_0 = source._length_0;
			destination._length_90 = source._length_90;
			destination._width_0 = source._width_0;
			destination._width_90 = source._width_90;
            destination._automatic = source._automatic;
            destination._maxH = source._maxH;
            // The polygon is deep-copied through the Poly2 copy constructor so two instances never
            // share one coordinate system; a null source leaves the destination null.
            destination._localCoordSys = null;
            if (source._localCoordSys != null)
                destination._localCoordSys = new Poly2(source._localCoordSys);
        }

		/// <summary>
		/// Quadrants 1 and 3 use the 0° effect width and quadrants 2 and 4 use the 90° one, each divided
		/// by 10, so 10 gives 1. Any other value returns 0.
		/// </summary>
		internal double GetLenFromQuadrant(int angleSumQuadrant)
		{
			switch (angleSumQuadrant)
			{
                case 1:
				case 3:
					return _length_0/10;
                case 2:
                case 4:
					return _length_90/10;
			}
			return 0;
		}

        #endregion
        #region Public Methoden

        /// <summary>
        /// Perform a deep copy from one property-instance to another.
        /// </summary>
        /// <param name="destination">Destination property-object.</param>
        public override void CopyValuesTo(CyDialogData destination)
        {
            // A null destination throws, and a destination of another type throws after the
            // self-copy check.
            if (ReferenceEquals(destination, null)) throw new BaseArgumentNullException("destination");

            // Copy to ourself, do nothing
            if (ReferenceEquals(destination, this)) return;

            RoofWindZoneProperties propertiesWindZone = destination as RoofWindZoneProperties;
            if (propertiesWindZone == null)
                throw new BaseArgumentException("Parameter has not type 'RoofWindZoneProperties'.", "destination");

            // Copy groups
            base.CopyValuesTo(destination);

            // Copy entries
            RoofWindZoneProperties.CopyProperties(propertiesWindZone, this);
        }

        /// <summary>
        /// Perform a deep copy from the one property-instance to explicit another.
        /// </summary>
        /// <param name="source">Source property-object.</param>
        public override void CopyValuesFrom(CyDialogData source)
        {
            if (ReferenceEquals(source, null)) throw new BaseArgumentNullException("source");
            
            // Copy to ourself, do nothing
            if (ReferenceEquals(source, this)) return;

            RoofWindZoneProperties propertiesWindZone = source as RoofWindZoneProperties;
            if (propertiesWindZone == null)
                throw new BaseArgumentException("Parameter has not type 'RoofWindZoneProperties'.", "source");

            // Copy groups
            base.CopyValuesFrom(source);

            // Copy entries
            RoofWindZoneProperties.CopyProperties(this, propertiesWindZone);
        }

        /// <summary>
        /// Cloning of this instance.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The clone goes through the copy constructor and so gets its own copy of the
            // coordinate polygon.
            return new RoofWindZoneProperties(this);
        }

        /// <summary>
        /// Serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // rufen Sie zuerst die Serialisierung der Basis auf
            base.GetObjectData(info, context);

            // Fieldserialisierung des _automatic
            info.AddValue("automatic", this._automatic);

            // Fieldserialisierung des _maxH
            info.AddValue("maxH", this._maxH);

            // Fieldserialisierung des _length_0
            info.AddValue("effectWidth_0", this._length_0);
			
			// Fieldserialisierung des _length_90
			info.AddValue("effectWidth_90", this._length_90);

			// Fieldserialisierung des _width_0
			info.AddValue("width_0", this._width_0);

			// Fieldserialisierung des _width_90
			info.AddValue("width_90", this._width_90);

            // Fieldserialisierung des _localCoordSys
            info.AddValue("localCoordSys", this._localCoordSys);
        }
        #endregion

        #region Materialien

        public override void CreateDefaultMaterials()
        {
            // Visual materials are disposed before the list is cleared, so rebuilding does not
            // leave old visuals behind.
            if (this.materials.Count > 0)
            {
                this.materials.DisposeVisuMaterials();
                this.materials.Clear();
            }

            // Creates one material per eAreaType value in enum order, named aecMatRoofWind
            // followed by the value's name.
            Array enumValues = Enum.GetValues(typeof(RoofWindZoneElement.eAreaType));
            foreach (object enumVal in enumValues)
            {
                string matName = null;

                // Setzen Sie namen für Material
                if (matName == null)
                    matName = string.Format("aecMatRoofWind{0}", enumVal);

                // Kreieren Sie Material mit angegebener namen
                AECMaterial material = AECManager.MaterialDatabase.CreateMaterial(matName, false, true);

                // Fügen Sie Material im Liste zu
                this.materials.Add(material);
            }
        }
        #endregion
    }
}
