/*
 * Holds the building outline chosen in the new-plan wizard: a room type, a list of five lengths
 * per room type, wall height, wall thickness and whether lengths are inner measurements. The
 * constructor fills a default length list for each of the five shapes. BuildOutline turns the
 * current room type's list into a closed polygon and offsets it by the wall thickness.
 * GetOpenWallIndices reports which entries of that list reach or exceed the length they are
 * compared with. ReadDefaults and WriteDefaults move the lists and values through a configuration
 * category, using one key per room type name for the lists.
 */
using System;
using System.Collections.Generic;

using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.PlugIns.StartWizard
{
    /////////////////////////////////////////////////////////////////////////////////////////

    #region Class NewPlanData
    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Handler for the Project Wizards "Building Width and Depth" dialog
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////
    public class NewPlanData : CyDialogData, ICyWizardPageProvider, ICyDialogDefaultsProvider
    {
        #region Private Fields
        /// <summary>
        /// Maps each room type to its lengths. Index 0 is the first edge along x; the meaning of
        /// the other indices depends on the shape, as BuildOutline uses them.
        /// </summary>
        private Dictionary<RoomType, List<double>> mWallDimensions = new Dictionary<RoomType, List<double>>();
        private RoomType mRoomType;
        private double mHeight;
        private double mWallDepth;
        private bool mInnerDimensions;
        private bool mSaveSettings;
        #endregion

        #region Construction - Destruction - Initialisation
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructor
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        public NewPlanData()
        {
            // Fills the map for all five shapes. This works only on an empty map, because
            // SetAllWallLength uses Dictionary.Add, which throws for a key already present.
            this.SetAllWallLength(12, 12);
            // 0.365 and 2.8 are also the fallbacks ReadDefaults uses for WallDepth and Height.
            this.mWallDepth = 0.365;
            this.mHeight = 2.8;

            this.mSaveSettings = true;
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Copyconstructor
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        private NewPlanData(NewPlanData p_other)
        {
            InitializeEx(p_other, this);
        }
        public override void CopyValuesTo(CyDialogData destination)
        {
            NewPlanData target = destination as NewPlanData;
            // A destination of any other dialog data type is left untouched without an error.
            if (target == null) return;

            InitializeEx(this, target);
        }
        public override object Clone()
        {
            return new NewPlanData(this);
        }
        private static void InitializeEx(NewPlanData p_other, NewPlanData p_new)
        {
            p_new.mRoomType = p_other.mRoomType;
            p_new.mHeight = p_other.mHeight;
            p_new.mWallDepth = p_other.mWallDepth;
            p_new.mInnerDimensions = p_other.mInnerDimensions;
            // A new dictionary is built, but its values are the same List instances. Changing a
            // length in one object's list also changes it in the other; putting a new list into
            // one dictionary does not.
            p_new.mWallDimensions = new Dictionary<RoomType, List<double>>(p_other.mWallDimensions);
            p_new.mSaveSettings = p_other.mSaveSettings;
        }

        /// <summary>
        /// With length 12 and depth 12, this yields Rectangle [12, 12, 0, 0, 0], LShapedLeft [12,
        /// 6, 6, 6, 0], LShapedRight [12, 12, 6, 6, 0], UShaped [12, 12, 6, 6, 3] and Porched [12,
        /// 8, 3, 6, 3]. Only Rectangle uses depth.
        /// </summary>
        public void SetAllWallLength(double length, double depth)
        {
            List<double> aDimension = new List<double>(5);
            aDimension.Add(length);
            aDimension.Add(depth);
            aDimension.Add(0);
            aDimension.Add(0);
            aDimension.Add(0);
            // Each entry gets its own list copy, so the working lists can be changed afterwards
            // without touching entries already stored.
            mWallDimensions.Add(RoomType.Rectangle, new List<double>(aDimension));
            
            // Entries 1 to 3 become half the length, replacing the depth that Rectangle kept.
            aDimension[1] = aDimension[0]/2.0;
            aDimension[2] = aDimension[0] / 2.0;
            aDimension[3] = aDimension[0] / 2.0;
            mWallDimensions.Add(RoomType.LShapedLeft, new List<double>(aDimension));

            // A second working list is used for the mirrored L, U and porch shapes; aDimension
            // still holds the length and is read again for Porched.
            List<double> rectMirror = new List<double>(5);
            rectMirror.Add(aDimension[0]);
            rectMirror.Add(aDimension[0]);
            rectMirror.Add(aDimension[0]/2.0);
            rectMirror.Add(aDimension[0]/2.0);
            rectMirror.Add(0);
            mWallDimensions.Add(RoomType.LShapedRight, new List<double>(rectMirror));

            // Index 1 is assigned the length again, index 4 becomes a quarter of it; for length 12
            // that gives [12, 12, 6, 6, 3].
            rectMirror[1] = rectMirror[0];
            rectMirror[2] = rectMirror[0] / 2.0;
            rectMirror[3] = rectMirror[0] / 2.0;
            rectMirror[4] = rectMirror[0] / 4.0;
            mWallDimensions.Add(RoomType.UShaped, new List<double>(rectMirror));

            // For length 12: two thirds gives 8, a quarter from aDimension[0] (the same length)
            // gives 3 at indices 2 and 4, and half gives 6 at index 3.
            rectMirror[1] = rectMirror[0] * 2.0 / 3.0;
            rectMirror[2] = aDimension[0] / 4.0;
            rectMirror[3] = rectMirror[0] / 2.0;
            rectMirror[4] = aDimension[0] / 4.0;
            mWallDimensions.Add(RoomType.Porched, new List<double>(rectMirror));
        }

        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Adds all wizard pages used in this wizard
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        public bool AddWizardPages(CyWizardPageArgs args)
        {
            // Check parameters
            if (args == null) return false;

            // Create and initialize wizard page
            NewPlanPage pagePlan = new NewPlanPage();
            pagePlan.SetDataReference(this);

            // Add those to the dialog
            args.WizardDialog.AddWizardPage(pagePlan);

            return true;
        }
        #endregion

        #region Public Properties
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The wall height
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal double Height
        {
            get { return this.mHeight; }
            set { this.mHeight = value; }
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The wall thickness
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal double WallDepth
        {
            get { return this.mWallDepth; }
            set { this.mWallDepth = value; }
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The user defined walls inner dimensions if true
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal bool InnerDimensions
        {
            get { return this.mInnerDimensions; }
            set { this.mInnerDimensions = value; }
        }
        internal RoomType RoomType
        {
            get { return this.mRoomType; }
            set { this.mRoomType = value; }
        }
        /// <summary>
        /// The setter replaces the whole map; that map is what CurrentDimensions,
        /// GetOpenWallIndices, BuildOutline and WriteDefaults read.
        /// </summary>
        internal Dictionary<RoomType, List<double>> WallDimensions
        {
            get { return this.mWallDimensions; }
            set { this.mWallDimensions = value; }
        }
        internal List<double> CurrentDimensions
        {
            get { 
                List<double> result;
                // TryGetValue leaves result null when the current type has no list, so callers get
                // null rather than an exception.
                mWallDimensions.TryGetValue(mRoomType, out result);
                return result;
            }
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// If true store the actual wizard settings
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal bool SaveSettings
        {
            get { return this.mSaveSettings; }
            set { mSaveSettings = value; }
        }
        #endregion

        #region Helper
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Collects the indices of the dimensions that reach or exceed their reference length
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal List<int> GetOpenWallIndices()
        {
            // If the map has no list for the current type, _Rects stays null. Rectangle never
            // indexes it; the other types would throw on the first index.
            List<double> _Rects;
            mWallDimensions.TryGetValue(mRoomType, out _Rects);

            List<int> _Skip = new List<int>();
            // Rectangle has no case and yields an empty list.
            switch (mRoomType)
            {
                case RoomType.LShapedLeft:
                    // Index 3 is the x position of the inner corner in the LShapedLeft outline.
                    // With defaults [12, 6, 6, 6, 0], 6 < 12, so nothing is added.
                    if (_Rects[3] >= _Rects[0])
                    {
                        _Skip.Add(3);
                    }
                    
                    break;
                // Index 2 is compared with the length at 0, and index 3 with the depth at 1.
                // Defaults [12, 12, 6, 6, 0] add nothing; setting index 2 to 12 would add 2.
                case RoomType.LShapedRight:
                    if (_Rects[2] >= _Rects[0])
                    {
                        _Skip.Add(2);
                    }
                    if (_Rects[3] >= _Rects[1])
                    {
                        _Skip.Add(3);
                    }
                    break;
                case RoomType.Porched:
                    // Indices 3 and 4 together give the x position of the far side of the notch or
                    // porch. For [12, 8, 3, 6, 3], 9 < 12 adds nothing. With 8 and 5 the sum is 13
                    // >= 12, and index 3 is added because 8 > 5; on a tie index 4 is added.
                    if (_Rects[3]+_Rects[4] >= _Rects[0] && _Rects[3]+_Rects[4] >= _Rects[0])
                    {
                        if (_Rects[3] > _Rects[4])
                        {
                            _Skip.Add(3);
                        }
                        else
                        {
                            _Skip.Add(4);
                        }
                    
                    }
                    break;
                    
                case RoomType.UShaped:
                    // The notch depth at index 2 is checked against the depth at index 1 first.
                    // For defaults [12, 12, 6, 6, 3], 6 < 12 here and 9 < 12 in the Porched check,
                    // so nothing is added.
                    if (_Rects[2] >= _Rects[1])
                    {
                        _Skip.Add(2);
                    }
                    // C# forbids falling through into another case, so goto case is needed to run
                    // the Porched check as well.
                    goto case RoomType.Porched;
            }
            return _Skip;
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Creates a plan based on the contained dimensions
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal Poly2 BuildOutline(bool global)
        {
            List<double> _Rects;
            mWallDimensions.TryGetValue(mRoomType, out _Rects);

            // Every shape starts with the edge from (0, 0) to (length, 0). The remaining points
            // use negative y for depth, except Rectangle, which builds toward positive y.
            Poly2 _Result = new Poly2();
            _Result.Points.Add(new Vector2(0, 0));
            _Result.Points.Add(new Vector2(_Rects[0], 0));
            switch (mRoomType)
            {
                case RoomType.Rectangle:
                    // For [12, 12, ...], this gives (0, 0), (12, 0), (12, 12), (0, 12).
                    _Result.Points.Add(new Vector2(_Result.Points[1].x, _Rects[1]));
                    _Result.Points.Add(new Vector2(_Result.Points[0].x, _Result.Points[2].y));
                    // Each case turns the polygon about its center. Together with the final turn
                    // of -π/2, the angles add up to zero for Rectangle, UShaped and Porched, and
                    // to -π for both L shapes.
                    _Result.Rotate(_Result.GetCenter(), Math.PI / 2);
                    break;
                case RoomType.LShapedRight:
                    // For defaults [12, 12, 6, 6, 0], this gives (12, -12), (6, -12), (6, -6), (0,
                    // -6).
                    _Result.Points.Add(new Vector2(_Rects[0], -_Rects[1]));
                    _Result.Points.Add(new Vector2(_Rects[0] - _Rects[2], -_Rects[1])); 
                    _Result.Points.Add(new Vector2(_Rects[0] - _Rects[2], -_Rects[1] + _Rects[3]));
                    _Result.Points.Add(new Vector2(0, -_Rects[1] + _Rects[3]));
                    _Result.Rotate(_Result.GetCenter(), -Math.PI / 2);
                    break;
                case RoomType.LShapedLeft:
                    // For defaults [12, 6, 6, 6, 0], this gives (12, -6), (6, -6), (6, -12), (0,
                    // -12).
                    _Result.Points.Add(new Vector2(_Result.Points[1].x, -_Rects[1]));
                    _Result.Points.Add(new Vector2(_Rects[3], _Result.Points[2].y));
                    _Result.Points.Add(new Vector2(_Result.Points[3].x, _Result.Points[2].y - _Rects[2]));
                    _Result.Points.Add(new Vector2(0, -_Rects[1] - _Rects[2]));
                    _Result.Rotate(_Result.GetCenter(), -Math.PI / 2);
                    break;
                case RoomType.UShaped:
                    // For defaults [12, 12, 6, 6, 3], this gives (12, -12), (9, -12), (9, -6), (3,
                    // -6), (3, -12), (0, -12): a notch 6 wide and 6 deep cut in from the far edge.
                    _Result.Points.Add(new Vector2(_Rects[0], -_Rects[1]));
                    _Result.Points.Add(new Vector2(_Rects[4] + _Rects[3], -_Rects[1]));
                    _Result.Points.Add(new Vector2(_Rects[4] + _Rects[3], -_Rects[1]+_Rects[2]));
                    _Result.Points.Add(new Vector2(_Rects[4], -_Rects[1]+_Rects[2]));
                    _Result.Points.Add(new Vector2(_Rects[4], -_Rects[1]));
                    _Result.Points.Add(new Vector2(0, -_Rects[1]));
                    _Result.Rotate(_Result.GetCenter(), Math.PI / 2);
                    break;
                case RoomType.Porched:
                    // Same x positions as UShaped, but index 2 extends past the depth. For [12, 8,
                    // 3, 6, 3], the porch runs from x 3 to 9 and down to y -11.
                    _Result.Points.Add(new Vector2(_Rects[0], -_Rects[1]));
                    _Result.Points.Add(new Vector2(_Rects[4] + _Rects[3], -_Rects[1]));
                    _Result.Points.Add(new Vector2(_Rects[4] + _Rects[3], -_Rects[1]-_Rects[2]));
                    _Result.Points.Add(new Vector2(_Rects[4], -_Rects[1]-_Rects[2]));
                    _Result.Points.Add(new Vector2(_Rects[4], -_Rects[1]));
                    _Result.Points.Add(new Vector2(0, -_Rects[1]));
                    _Result.Rotate(_Result.GetCenter(), Math.PI / 2);
                    break;
            }

            // The non-rectangular point lists run clockwise with y pointing up, while the
            // rectangle runs counterclockwise; only the former are passed to Revert.
            if (mRoomType != RoomType.Rectangle)
            {
                _Result.Revert();
            }
            _Result.Closed = true;
            // With wall depth 0.365, the global outline is offset by +0.1825 for inner dimensions
            // and by -0.1825 otherwise.
            if (global)
            {
                if (mInnerDimensions)
                {
                    _Result.Inflate(mWallDepth / 2.0);
                }
                else
                {
                    _Result.Inflate(-mWallDepth / 2.0);
                }
            }
            else
            {
                // For the local outline only inner dimensions are offset, by the full wall depth;
                // outer dimensions are used as entered.
                if (mInnerDimensions)
                {
                    _Result.Inflate(mWallDepth);
                }
            }
            _Result.Rotate(_Result.GetCenter(), -Math.PI / 2);
            return _Result;
        }
        #endregion

        #region Interface - ICyDialogDefaultsProvider
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Reads the defaults from the given configuration context
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // get configuration
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category == null) return false;

            // get values
            this.mSaveSettings = category.GetValue("SaveSettings", true);
            // The room type is read from the key TargetPath; a missing key gives Rectangle.
            this.mRoomType = category.GetValue("TargetPath", RoomType.Rectangle);

            // Keys are built from each enum name, for example WallDimensionsUShaped; a missing key
            // keeps the list the constructor built.
            string[] _Names = Enum.GetNames(typeof(RoomType));
            foreach (var item in _Names)
            {
                var _Dimensions = category.GetValue("WallDimensions" + item, (double[])null);
                if (_Dimensions != null)
                {
                    RoomType _Current = (RoomType)Enum.Parse(typeof(RoomType), item);
                    // Removing first lets Add replace an entry that is already present without
                    // throwing. The new list takes whatever length the stored array has.
                    mWallDimensions.Remove(_Current);
                    mWallDimensions.Add(_Current, new List<double>(_Dimensions));
                }
            }
            this.mHeight = category.GetValue("Height", 2.8);
            this.mWallDepth = category.GetValue("WallDepth", 0.365);
            this.mInnerDimensions = category.GetValue("InnerDimensions", false);
            return category != null;
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Writes the default dialog settings to the passed configuration category
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // get configuration
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category == null) return false;

            // write values
            foreach (var item in mWallDimensions)
            {
                double[] _Temp = item.Value.ToArray();
                category.SetValue("WallDimensions" + Enum.GetName(typeof(RoomType), item.Key), _Temp);
            }
            category.SetValue("Height", this.mHeight);
            category.SetValue("WallDepth", this.mWallDepth);
            category.SetValue("InnerDimensions", this.mInnerDimensions);
            category.SetValue("SaveSettings", this.mSaveSettings);
            // Returns whether the configuration could persist its changes, independent of the
            // SetValue calls above.
            return category.Configuration.PersistChanges();
        }
        #endregion
    }
    #endregion
}
