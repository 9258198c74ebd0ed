/*
 * Holds the choices made on the start page of the new-project wizard: room type, unit flags and
 * id, imperial units, grid size and visibility, terrain, 3D view, scale and whether settings are
 * kept. The constructor takes its starting values from the running application's settings.
 * ReadDefaults then overlays values stored in a configuration category, unless that category has
 * turned stored settings off. WriteDefaults puts the values back into the category. AddWizardPages
 * attaches a NewProjectPage that is given this same instance. Clone and CopyValuesTo both go
 * through InitializeEx, so they copy exactly the same set of fields.
 */
using System;
using System.Linq;

using Brivelin.CyCore;
using Brivelin.CyCore.Settings;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PlugIns.StartWizard;

namespace App.Planning
{
    /////////////////////////////////////////////////////////////////////////////////////////

    #region Class NewProjectData
    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Handler for the Project Wizards "Start"-dialog
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////
    internal class NewProjectData : CyDialogData, ICyWizardPageProvider, ICyDialogDefaultsProvider
    {
        #region Private Fields
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Value provided by <see labal="UnitId"/>
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        private int mUnitId;
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// <see langword="true"/> if imperial units are used
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        private bool mUseImperial;
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// <see langword="true"/> if show terrain instead of grid
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        private bool mShowTerrain;
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// <see langword="true"/> if starting 3D view is intended
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        private bool mOpen3DView;
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The selected room type
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        private RoomType mRoomType;
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The current grid size
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        private float mGridSize;
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// True showing grid otherwise false
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        private bool mShowGrid;
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Holds the userselected unit parameters
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        private UnitFlags mUnitFlags;
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Will be true if the user wants to store the last selected settings
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        private bool mSaveSettings;
        /// <summary>
        /// Drawing scale offered for the new plan; 50 is also the fallback ReadDefaults uses when
        /// no Scale value is stored.
        /// </summary>
        private float mScale = 50f;

        /// <summary>
        /// The wizard values will not be stored if false
        /// </summary>
        public bool SaveSettings
        {
            get { return mSaveSettings; }
            set { mSaveSettings = value; }
        }
        #endregion

        #region Construction - Destruction - Initialisation
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructor
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal NewProjectData():base()
        {
            // Unit flags come from the global Unit object, while UseImperial below is derived from
            // the application settings' unit flags, so the two are taken from different sources.
            this.mUnitFlags = Unit.Flags;
            // This value never survives: the grid size from the application settings replaces it a
            // few lines below.
            this.mGridSize = 0.125f;
            mSaveSettings = true;

            AppSettings _Setting = Application.Settings;
            this.mScale = 50.0f;
            this.mGridSize = _Setting.Grid.GridSize;
            this.mShowGrid = _Setting.Grid.Enabled;
            // Only the lowest bit of the settings' unit flags decides imperial units. Flags 3
            // gives 3 & 1 = 1, so true; flags 2 gives 0, so false.
            this.mUseImperial = (((int)_Setting.Unit.Flags & 1) == 1);
            // Terrain, room type and unit id are not set here, so they start at false, the enum's
            // default value and 0 until ReadDefaults or a copy changes them.
            this.mOpen3DView = true;
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Copyconstructor
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        private NewProjectData(NewProjectData p_other)
        {
            // The implicit parameterless base constructor runs first, then every field is taken
            // from p_other; the application settings are not read again.
            InitializeEx(p_other, this);
        }
        public override void CopyValuesTo(CyDialogData destination)
        {
            // A destination of any other dialog data type is left untouched and no error is
            // raised.
            NewProjectData target = destination as NewProjectData;
            if (target == null) return;

            InitializeEx(this, target);
        }
        public override object Clone()
        {
            return new NewProjectData(this);
        }
        /// <summary>
        /// Shared by the copy constructor and CopyValuesTo. A field added to the class must also be
        /// added here, or clones and copies will carry that field's default value instead of the
        /// source's.
        /// </summary>
        private static void InitializeEx(NewProjectData p_other, NewProjectData p_new)
        {
            p_new.mRoomType = p_other.mRoomType;
            p_new.mUnitId = p_other.mUnitId;
            p_new.mUnitFlags = p_other.mUnitFlags;
            p_new.mUseImperial = p_other.mUseImperial;
            p_new.mShowTerrain = p_other.mShowTerrain;
            p_new.mOpen3DView = p_other.mOpen3DView;
            p_new.mGridSize = p_other.mGridSize;
            p_new.mShowGrid = p_other.mShowGrid;
            p_new.mScale = p_other.mScale;
            p_new.mSaveSettings = p_other.mSaveSettings;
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
            NewProjectPage pageRaeumeFormen = new NewProjectPage();
            // The page is given this instance itself, the same object whose fields WriteDefaults
            // stores.
            pageRaeumeFormen.SetDataReference(this);

            // Add those to the dialog
            args.WizardDialog.AddWizardPage(pageRaeumeFormen);

            // False comes back only when args is null; a null WizardDialog inside args raises an
            // exception instead.
            return true;
        }
        #endregion

        #region Public Properties
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The selected unit id
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal int UnitId
        {
            get { return this.mUnitId; }
            // No range check: any int is accepted and later written under the key Unit.
            set { mUnitId = value; }
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Set to <see langword="true"/> if imperial units are used
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal bool UseImperial
        {
            get { return this.mUseImperial; }
            // Set independently of Flags; no code here keeps the two in step.
            set { this.mUseImperial = value; }
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// show terrain if true
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal bool ShowTerrain
        {
            get { return this.mShowTerrain; }
            set { mShowTerrain = value; }
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Open 3D View if true
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal bool Open3DView
        {
            get { return this.mOpen3DView; }
            set { this.mOpen3DView = value; }
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The selected room type
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal RoomType RoomType
        {
            get { return this.mRoomType; }
            set { this.mRoomType = value; }
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Size of the grid to show in the AEC editor
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal float GridSize
        {
            get { return this.mGridSize; }
            // Accepted without validation, so zero or negative sizes reach WriteDefaults
            // unchanged.
            set { this.mGridSize = value; }
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Show grid if setted to <see langword="true"/>
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal bool ShowGrid
        {
            get { return this.mShowGrid; }
            set { this.mShowGrid = value; }
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The unit settings
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal UnitFlags Flags
        {
            get { return this.mUnitFlags; }
            set { this.mUnitFlags = value; }
        }
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Scale for new plan
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        internal float Scale
        {
            get { return this.mScale; }
            // Stored as given; ReadDefaults falls back to 50 when the category holds no Scale
            // value.
            set { this.mScale = value; }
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
            // Without a category nothing is loaded and the constructor values stay in place.
            if (category == null) return false;

            this.mSaveSettings = category.GetValue("SaveSettings", true);
            // When stored settings are turned off, the method stops here and still reports
            // success. Every other field keeps what the constructor derived from the application
            // settings, and mSaveSettings itself stays false.
            if (!mSaveSettings) return true;
            
            // get values
            this.mRoomType = category.GetValue("RoomType", RoomType.Rectangle);
            this.mShowTerrain = category.GetValue("ShowTerrain", true);
            this.mOpen3DView = category.GetValue("Open3DView", true);
            // The fallback 0.5 replaces the application grid size the constructor read whenever no
            // GridSize key exists.
            this.mGridSize = category.GetValue("GridSize", 0.5f);
            this.mShowGrid = category.GetValue("ShowGrid", true);
            this.mUnitFlags = category.GetValue("Flags", default(UnitFlags));
            this.mScale = category.GetValue("Scale", 50f);
            // UseImperial is not read here, so it keeps the value derived in the constructor or
            // copied from another instance.
            this.mUnitId = category.GetValue("Unit", (int)0);
            return true;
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
            // Without a category nothing is written and false is returned.
            if (category == null) return false;

            // write values
            category.SetValue("RoomType", (object)this.mRoomType);
            category.SetValue("ShowTerrain", (object)this.mShowTerrain);
            category.SetValue("Open3DView", (object)this.mOpen3DView);
            category.SetValue("GridSize", (object)this.mGridSize);
            category.SetValue("ShowGrid", (object)this.mShowGrid);
            category.SetValue("Flags", (object)this.mUnitFlags);
            category.SetValue("Scale", (object)this.mScale);
            category.SetValue("Unit", (object)this.mUnitId);
            // The result reports whether the configuration could persist its changes, so the
            // method can return false even after every SetValue call has run.
            return category.Configuration.PersistChanges();
        }
        #endregion
    }
    #endregion
}
