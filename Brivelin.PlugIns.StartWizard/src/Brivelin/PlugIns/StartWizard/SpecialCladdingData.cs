/*
 * Holds the cladding profile sizes and truss values for the roof section wizard, together with
 * beam divide settings and a default crease. Both constructors read the roof shape base
 * properties, and the default crease comes from a copy of them. The parameterless constructor also
 * takes the truss values from the base properties and the profile sizes from the crease. Setting
 * RoofCladdingType reloads the profile sizes from the current roof shape's default crease.
 * ReadDefaults and WriteDefaults exchange the profile sizes, segment count and cladding type with
 * a configuration category; the truss values, material name, crease and beam settings are not
 * stored there.
 */
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.PlugIns.StartWizard
{
    /// <summary>
    /// Class which holds data for the "Material" step of the roof section wizard.
    /// </summary>
    public class SpecialCladdingData : CyDialogData, ICyWizardPageProvider, ICyDialogDefaultsProvider
    {
        private RoofCladdingType _materialType;
        private double _height;
        private double _upperWidth;
        private double _lowerWidth;
        private double _segmentWidth;
        /// <summary>
        /// Number of profile segments. A default-constructed instance with a crease starts at 1,
        /// and ReadDefaults falls back to 4.
        /// </summary>
        private int _segCount;
        private double _truss_width;
        private double _truss_height;
        private double _truss_E;
        private double _truss_E1;
        private BeamDivideProperties _beamProps;
        private string _material;
        /// <summary>
        /// Exposed only through the read-only DefaultCrease. CopyValues writes into this object
        /// rather than replacing it.
        /// </summary>
        private Crease _defaultCrease;

        /// <summary>
        /// Copy constructor: _defaultCrease and _beamProps must exist before CopyValues, which copies
        /// into them rather than replacing them.
        /// </summary>
        internal SpecialCladdingData(SpecialCladdingData source)
        {
            _beamProps = new BeamDivideProperties(eDivideType.BlackBox, typeof(BaseBeamArea), 0);

            var baseProps = Application.BaseProps.FindBaseProperties(typeof (BaseRoofShape), 0) as RoofShapeProperties;
            // The default crease is taken from a copy of the base properties, so later edits to
            // _defaultCrease do not touch the shared roof shape settings.
            var clone = new RoofShapeProperties(baseProps);

            _defaultCrease = clone.DefaultCrease as Crease;

            CopyValues(source, this);
        }

        public SpecialCladdingData()
        {
        
            // The field is set directly, so the size loading in the RoofCladdingType setter does
            // not run here.
            _materialType = RoofCladdingType.None;

            var baseProps = Application.BaseProps.FindBaseProperties(typeof (BaseRoofShape), 0) as RoofShapeProperties;
            var clone = new RoofShapeProperties(baseProps);

            _beamProps = new BeamDivideProperties(eDivideType.BlackBox, typeof(BaseBeamArea), 0);
            _beamProps.SetManuelFlag(ComponentManuelFlags.Default);

            // The truss values come from the shared base properties, while the crease below comes
            // from the clone.
            _truss_E = baseProps.TrussE;
            _truss_E1 = baseProps.TrussE1;
            _truss_width = baseProps.TrussWith;
            _truss_height = baseProps.TrussHeight;

            _defaultCrease = clone.DefaultCrease as Crease;

            // Without a default crease the profile sizes and segment count stay at zero.
            // _lowerWidth is not set in either case and stays zero until the type setter or
            // ReadDefaults sets it.
            if (_defaultCrease != null)
            {
                var profileData = _defaultCrease.TrapezCladding;

                _upperWidth = profileData.LedgeWidthTop;
                _height = profileData.LedgeHeight;

                _segmentWidth = profileData.SegmentWidth;
                _segCount = 1;

                _defaultCrease.HallPurlins.TypVarValue = 1;
            }
        }


        public override void CopyValuesTo(CyDialogData destination)
        {
            var data = destination as SpecialCladdingData;

            // A destination of another type is left untouched.
            if (data == null)
                return;

            CopyValues(this, data);
        }

        /// <summary>
        /// Cloning goes through the copy constructor, so the clone gets its own crease and beam
        /// objects filled with this instance's values.
        /// </summary>
        public override object Clone()
        {
            return new SpecialCladdingData(this);
        }

        /// <summary>
        /// Contributes no wizard pages and always reports false.
        /// </summary>
        public bool AddWizardPages(CyWizardPageArgs args)
        {
            return false;
        }

        #region Properties

        internal double Height
        {
            get { return _height; }
            set { _height = value; }
        }

        internal double UpperWidth
        {
            get { return _upperWidth; }
            set { _upperWidth = value; }
        }

        internal double LowerWidth
        {
            get { return _lowerWidth; }
            set { _lowerWidth = value; }
        }

        internal double SegmentWidth
        {
            get { return _segmentWidth; }
            set { _segmentWidth = value; }
        }

        internal RoofCladdingType RoofCladdingType
        {
            get { return _materialType; }
            set
            {
                _materialType = value;

                // None only stores the value and keeps the current sizes.
                if (_materialType == RoofCladdingType.None)
                    return;

                // get the current RoofStyle
                var props = Application.BaseProps.FindBaseProperties(typeof (BaseRoofShape), 0) as RoofShapeProperties ??
                            new RoofShapeProperties();

                // props falls back to freshly built RoofShapeProperties when the lookup yields
                // none. If the default crease is not a Crease, the sizes stay as they were.
                var dc = props.DefaultCrease as Crease;

                if (dc == null)
                    return;
                
                if (_materialType == RoofCladdingType.CentriCladding)
                {
                    // initialize sizes according to the sizes of the new material
                    _upperWidth = dc.TrapezCladding.LedgeWidthTop;
                    _height = dc.TrapezCladding.LedgeHeight;

                    _segmentWidth = dc.TrapezCladding.SegmentWidth;
                    // The lower width is the segment width minus both slope widths. A 0.40 segment
                    // with 0.16 slopes gives 0.08.
                    _lowerWidth = _segmentWidth - 2.0 * dc.TrapezCladding.LedgeWidthSlope;
                    _segCount = dc.TrapezCladding.CntSegments;
                }
                else if (_materialType == RoofCladdingType.StandingSeamCladding)
                {
                    // Standing seam sets only the height and segment width; the widths and segment
                    // count keep their previous values.
                    _height = dc.StandingSeamCladding.LedgeHeight;
                    _segmentWidth = dc.StandingSeamCladding.SegmentWidth;
                }

                // This separate if matches only corrugated sheet, whose ledge width serves as the
                // segment width.
                if (_materialType == RoofCladdingType.CorrugatedSheetCladding)
                {
                    _height = dc.CorrugatedSheetCladding.LedgeHeight;
                    _segmentWidth = dc.CorrugatedSheetCladding.LedgeWidth;
                    _segCount = dc.CorrugatedSheetCladding.CntSegments;
                }
            }
        }

        internal double TrussE
        {
            get { return _truss_E; }
            set { _truss_E = value; }
        }

        internal double TrussE1
        {
            get { return _truss_E1; }
            set { _truss_E1 = value; }
        }

        internal double TrussHeight
        {
            get { return _truss_height; }
            set { _truss_height = value; }
        }

        internal double TrussWidth
        {
            get { return _truss_width; }
            set { _truss_width = value; }
        }


        internal int SegCount
        {
            get { return _segCount; }
            set { _segCount = value; }
        }

        internal BeamDivideProperties BeamProps
        {
            get { return _beamProps; }
            set { _beamProps = value; }
        }

        internal string Material
        {
            get { return _material; }
            set { _material = value; }
        }

        internal Crease DefaultCrease
        {
            get { return _defaultCrease; }
        }
        #endregion

        /// <summary>
        /// The destination's _defaultCrease and _beamProps receive values in place, so both must be
        /// non-null on the destination.
        /// </summary>
        private static void CopyValues(SpecialCladdingData source, SpecialCladdingData destination)
        {
            // All fields are copied directly and the RoofCladdingType setter is bypassed, so
            // copying the type reloads no sizes.
            destination._materialType = source._materialType;
            destination._height = source._height;
            destination._upperWidth = source._upperWidth;
            destination._lowerWidth = source._lowerWidth;
            destination._segmentWidth = source._segmentWidth;
            destination._segCount = source._segCount;
            destination._truss_height = source._truss_height;
            destination._truss_width = source._truss_width;
            destination._truss_E = source._truss_E;
            destination._truss_E1 = source._truss_E1;
            destination._defaultCrease.CopyValuesFrom(source._defaultCrease);
            destination._beamProps.CopyValuesFrom(source._beamProps);
            destination._material = source._material;
        }

        #region ICyDialogDefaultsProvider Members

        /// <summary>
        /// The keys are read in this order because the LowerWidth default depends on the cladding
        /// type just read: CentriCladding falls back to 0.08, any other type to 0. Without a
        /// category nothing changes and false is returned.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;

            if (category != null)
            {
                _segCount = category.GetValue("SegCount", 4);
                _materialType = category.GetValue("RoofCladdingType", RoofCladdingType.None);
                _height = category.GetValue("Height", 0.12);
                _upperWidth = category.GetValue("Width", 0.20);
                _lowerWidth = category.GetValue("LowerWidth", _materialType == RoofCladdingType.CentriCladding ? 0.08 : 0);
                _segmentWidth = category.GetValue("SegWidth", 0.4);
            }

            return category != null;
        }

        /// <summary>
        /// Writes the same six keys that ReadDefaults reads. The result is whatever PersistChanges
        /// reports for the configuration.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;

            if (category == null)
                return false;

            category.SetValue("Height", _height);
            category.SetValue("Width", _upperWidth);
            category.SetValue("LowerWidth", _lowerWidth);
            category.SetValue("RoofCladdingType", _materialType);
            category.SetValue("SegCount", _segCount);
            category.SetValue("SegWidth", _segmentWidth);

            return category.Configuration.PersistChanges();
        }

        #endregion
    }
}
