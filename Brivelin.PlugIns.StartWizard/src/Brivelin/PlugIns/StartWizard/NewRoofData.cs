/*
 * Holds the settings that the new-roof wizard page edits: defaults are set in the parameterless
 * constructor, and values move between instances field by field. AddWizardPages creates a
 * NewRoofPage and hands it this instance itself, not a clone. The copy constructor, Clone and
 * CopyValuesTo all go through CopyData. CopyData gives the target its own section-properties list,
 * so list changes on one instance do not show up in the other. The defaults-provider pair does
 * little: reading only checks for a configuration category, and writing asks that category's
 * configuration to persist its changes.
 */
namespace Brivelin.PlugIns.StartWizard {
    using System.Collections.Generic;

    using App.Planning;
    using ProjectModel = App.Planning;

    using Brivelin.CyGUI.Base;
    using Brivelin.CyMath;
    using Brivelin.PrilaZo.Configuration;

    //--------------------------------------------------------------------------
    /// <summary>
    ///   The data of the wizard page which collects the settings for a new roof.</summary>
    /// <seealso cref="T:Brivelin.CyGUI.Base.CyWizardPage"/>
    public class NewRoofData : CyDialogData, ICyWizardPageProvider, ICyDialogDefaultsProvider
    {
        private bool isHallConstruction;
        private RoofWizardType roofType;
        /// <summary>
        /// Never replaced by CopyData with the source's list object: each copy receives a new list
        /// holding the same entries.
        /// </summary>
        private List<ProjectModel.RoofCreaseSet> sectionPropertiesList;
        private bool UseGlobalType;
        private int storyIndex;
        private double height;
        private double hallRafterDistance;
        private double roofOffset;
        /// <summary>
        /// Paired with predefinedRidgeHeight, which the PredefinedRidgeHeight setter recomputes
        /// from this value.
        /// </summary>
        private double ridgeHeight;
        private bool predefinedRidgeHeight;
        private int alignment;
        private double hallPitch;
        private double roofPitch;
        /// <summary>
        /// Exposed as RidgeHeight, and separate from ridgeHeight, which backs
        /// PredefinedRidgeHeight.
        /// </summary>
        private double height2;
        private double polyRotation;
        private bool isWoodenConstruction;
        private bool isAttikaRoof;
        private double attikaRoofPitch;
        private double PurlinDistance;

        //----------------------------------------------------------------------
        public NewRoofData()
        {
            // Fields not set here keep their language defaults, so storyIndex, height, offsets and
            // alignment start at zero, and roofType starts at its enum's default value.
            this.isHallConstruction = false;
            this.UseGlobalType = true;
            this.hallRafterDistance = 0.75;
            this.sectionPropertiesList = new List<ProjectModel.RoofCreaseSet>();
            // Pitches are stored in radians, so 15 degrees becomes about 0.2618, 45 degrees about
            // 0.7854 and 5 degrees about 0.0873.
            this.hallPitch = Util.DegreesToRadians(15);
            this.roofPitch = Util.DegreesToRadians(45);
            this.isWoodenConstruction = true;
            this.attikaRoofPitch = Util.DegreesToRadians(5);
            this.PurlinDistance = 1.25;
        }

        public NewRoofData(NewRoofData source)
        {
            // Copies only the fields declared in this class; base class state comes from the base
            // constructor that runs first.
            CopyData(source, this);
        }

        //----------------------------------------------------------------------
        internal List<ProjectModel.RoofCreaseSet> SectionPropertiesList
        {
            get { return sectionPropertiesList; }
            set { sectionPropertiesList = value; }
        }

        //----------------------------------------------------------------------
        /// <summary>Copies the values of this instance to the given destination.</summary>
        /// <param name="destination">The destination; nothing is copied unless it is a NewRoofData.</param>
        public override void CopyValuesTo(CyDialogData destination)
        {
            // The as-cast yields null for any other CyDialogData type, so such a destination is
            // left untouched without an error.
            NewRoofData dest = destination as NewRoofData;
            if (dest == null) return;
            CopyData(this, dest);
        }

        //----------------------------------------------------------------------
        /// <summary>Creates a copy of this instance.</summary>
        /// <returns>The copy.</returns>
        public override object Clone()
        {
            return new NewRoofData(this);
        }

        //----------------------------------------------------------------------
        /// <summary>Defines the wizard pages which can be added to a wizard dialog.</summary>
        /// <param name="args"></param>
        /// <returns>true if all available wizard pages has been added; false, if any error occured.</returns>
        public bool AddWizardPages(CyWizardPageArgs args)
        {
            // False is returned only for a null argument; otherwise the single page is added and
            // the result is true.
            if (args == null) return false;

            NewRoofPage wizardPage = new NewRoofPage();
            // The page gets a reference to this object, so whatever it changes through that
            // reference is visible in this instance.
            wizardPage.SetDataReference(this);
            args.WizardDialog.AddWizardPage(wizardPage);

            return true;
        }

        public bool IsHallConstruction
        {
            get { return isHallConstruction; }
            set { isHallConstruction = value; }
        }

        internal RoofWizardType RoofType
        {
            get { return roofType; }
            set { roofType = value; }
        }

        internal bool GlobalType
        {
            get { return UseGlobalType; }
            set { UseGlobalType = value; }
        }

        internal int StoryIndex
        {
            get { return storyIndex; }
            set { storyIndex = value; }
        }

        internal double Height
        {
            get { return height; }
            set { height = value; }
        }

        internal bool UsePredefinedRidgeHeight
        {
            get { return predefinedRidgeHeight; }
            set { predefinedRidgeHeight = value; }
        }

        internal double PredefinedRidgeHeight
        {
            get { return ridgeHeight; }
            // The flag follows the sign of the value: setting 3.2 turns it on, while 0 or any
            // negative value turns it off. A later UsePredefinedRidgeHeight assignment can
            // override it, so set this property first if the explicit flag should win.
            set { ridgeHeight = value; predefinedRidgeHeight = (ridgeHeight > 0.0d) ? true : false; }
        }

        internal double RoofOffset
        {
            get { return roofOffset; }
            set { roofOffset = value; }
        }

        internal int Alignment
        {
            get { return alignment; }
            set { alignment = value; }
        }

        internal double RidgeHeight
        {
            // Returns height2, not the ridgeHeight field behind PredefinedRidgeHeight.
            get { return height2; }
            set { height2 = value; }
        }

        internal double PolyRotation
        {
            get { return polyRotation; }
            set { polyRotation = value; }
        }

        internal double Pitch
        {
            get { return roofPitch; }
            set { roofPitch = value; }
        }

        internal bool AttikaRoof
        {
            get { return isAttikaRoof; }
            set { isAttikaRoof = value; }
        }

        internal double AttikaRoofPitch
        {
            get { return attikaRoofPitch; }
            set { attikaRoofPitch = value; }
        }

        public double HallPitch
        {
            get { return hallPitch; }
            set { hallPitch = value; }
        }

        public bool IsWoodenConstruction
        {
            get { return isWoodenConstruction; }
            set { isWoodenConstruction = value; }
        }

        public double RafterDistance
        {
            get { return hallRafterDistance; }
            set { hallRafterDistance = value; }
        }

        public double HallPurlinDistance
        {
            get { return PurlinDistance; }
            set { PurlinDistance = value; }
        }

        private static void CopyData(NewRoofData sourceData, NewRoofData targetData)
        {
            targetData.isHallConstruction = sourceData.isHallConstruction;
            targetData.roofType = sourceData.roofType;
            targetData.UseGlobalType = sourceData.UseGlobalType;
            // The List constructor throws ArgumentNullException when the source list is null, so
            // SectionPropertiesList must not have been set to null before copying.
            targetData.sectionPropertiesList = new List<ProjectModel.RoofCreaseSet>(sourceData.sectionPropertiesList);
            targetData.storyIndex = sourceData.storyIndex;

            targetData.height = sourceData.height;
            targetData.hallRafterDistance = sourceData.hallRafterDistance;
            targetData.roofOffset = sourceData.roofOffset;
            targetData.ridgeHeight = sourceData.ridgeHeight;
            // Assigned directly rather than through the property setter, so a flag that was set
            // explicitly survives the copy instead of being recomputed from ridgeHeight.
            targetData.predefinedRidgeHeight = sourceData.predefinedRidgeHeight;
            targetData.alignment = sourceData.alignment;
            targetData.hallPitch = sourceData.hallPitch;
            targetData.roofPitch = sourceData.roofPitch;
            targetData.height2 = sourceData.height2;
            targetData.polyRotation = sourceData.polyRotation;
            targetData.isWoodenConstruction = sourceData.isWoodenConstruction;
            targetData.isAttikaRoof = sourceData.isAttikaRoof;
            targetData.attikaRoofPitch = sourceData.attikaRoofPitch;
            // Every field declared in this class is copied here; a new field must be added to this
            // list, or copies and clones silently reset it to its default.
            targetData.PurlinDistance = sourceData.PurlinDistance;
        }

        #region Implementation of ICyDialogDefaultsProvider
        //----------------------------------------------------------------------
        /// <summary>
        ///   Defines a method that read the default from configuration, or write your own
        ///   defaults into the configuration. If this interface is implemented and inherited from
        ///   <see cref="CyDialog"/> the defaults will be inserted before DoInitialization.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // No values are read from the category; its presence alone decides the result.
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category == null) return false;

            // Reached whenever a category exists, so success here does not mean any defaults were
            // applied.
            return true;
        }

        //----------------------------------------------------------------------
        /// <summary>
        ///   Defines a method that write your own
        ///   defaults into the configuration. If this interface is implemented and inherited from
        ///   <see cref="CyDialog"/> the defaults will be written in DoInitialization.
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <returns></returns>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;
            // The result is whatever PersistChanges reports for the configuration that owns this
            // category; none of this instance's values are written into it first.
            return category.Configuration.PersistChanges();
        }
        #endregion
    }
}
