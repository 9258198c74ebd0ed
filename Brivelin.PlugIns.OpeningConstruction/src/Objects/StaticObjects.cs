using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PlugIns.OpeningConstruction.Properties;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
    /// <summary>
    /// <see cref="Brivelin.CyCore.BaseObject"/> derived class representing a window or door construction.
    /// </summary>
    [Serializable()]
    public class ConstructionProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Private field to store the value of the public <see cref="Construction"/> property.
        /// </summary>
        private readonly Brivelin.CyAEC.Elements.OpeningConstruction.OpeningConstruction mConstruction;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConstructionProperties"/> class.
        /// </summary>
        /// <param name="construction">Construction data to seed the new instance with. Should not be null.</param>
        public ConstructionProperties(Brivelin.CyAEC.Elements.OpeningConstruction.OpeningConstruction construction)
            : base(typeof(OpeningConstructionObject), 0)
        {
            //OpeningConstructionObject isn't serializable, hence the manual call to Clone, instead
            //of the DeepCopy call the base class constructor does.
            mConstruction = (Brivelin.CyAEC.Elements.OpeningConstruction.OpeningConstruction)construction.Clone();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConstructionProperties"/> class using another
        /// <see cref="ConstructionProperties"/> instance as the seed.
        /// </summary>
        /// <param name="source">The <see cref="ConstructionProperties"/> instance to use as the source 
        /// for initializing the new instance. Should not be null.</param>
        public ConstructionProperties(ConstructionProperties source)
            : base(source)
        {
            // Literal "\n" sequences in the message resource are turned into line breaks.
            if (source == null) { throw new BaseArgumentNullException("source", Resources.strConstructionPropertiesSource.Replace(@"\n", "\n")); }

            //OpeningConstructionObject isn't serializable, hence the manual call to Clone, instead
            //of the DeepCopy call the base class constructor does.
            mConstruction = (Brivelin.CyAEC.Elements.OpeningConstruction.OpeningConstruction)source.mConstruction.Clone();
        }

        /// <summary>
        /// Private contructor used when de-serializing an object.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected ConstructionProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The "construction" key must match the one GetObjectData writes.
            mConstruction = (Brivelin.CyAEC.Elements.OpeningConstruction.OpeningConstruction)info.GetValue("construction", typeof(Brivelin.CyAEC.Elements.OpeningConstruction.OpeningConstruction));
        }

        /// <summary>
        /// Gets the <see cref="Brivelin.CyAEC.Elements.OpeningConstruction.OpeningConstruction"/> object associated with this instance of <see cref="ConstructionProperties"/>.
        /// </summary>
        /// <value>The construction object.</value>
        public Brivelin.CyAEC.Elements.OpeningConstruction.OpeningConstruction Construction
        {
            // Returns the instance this object holds, not a copy; changes made through it change
            // this object's data.
            get { return mConstruction; }
        }

        /// <summary>
        /// Copies the values of the current instance to the target instance.
        /// </summary>
        /// <param name="destination">The target instance to copy the values to.</param>
        /// <exception cref="BaseArgumentNullException">Thrown if the 
        /// <paramref name="destination"/> is null.</exception>
        /// <exception cref="BaseArgumentException">Thrown if the <paramref name="destination"/> is not
        /// of type <see cref="ConstructionProperties"/>.</exception>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (Object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            // Copying onto itself would change nothing, so it returns early.
            if (Object.ReferenceEquals(destination, this))
            {
                return;
            }

            ConstructionProperties props = destination as ConstructionProperties;
            if (props == null)
            {
                // Literal "\n" sequences in the message resource are turned into real line breaks.
                throw new BaseArgumentException(Resources.strConstructionPropertiesDestination.Replace(@"\n", System.Environment.NewLine));
            }

            // Values go into the destination's existing construction. The destination keeps its
            // own instance, since the field is readonly.
            mConstruction.CopyValuesTo(props.mConstruction);
        }

        #region ICyDialogPageProvider Members

        /// <summary>
        /// Adds the common page, then the profiles page. Both get this same instance as their data.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            // Without args there is nowhere to add pages, so false is returned and no page is
            // created.
            if (args == null)
            {

                return false;
            }

            //create dialog pages...
            ConstructionCommonPage commonPage = new ConstructionCommonPage();
            ConstructionProfilesPage profilesPage = new ConstructionProfilesPage();

            //assign images
            commonPage.ListImage = ResourceHelper.LoadBitmap("imgWindow32");
            commonPage.TreeImage = ResourceHelper.LoadBitmap("imgWindow16");
            profilesPage.ListImage = ResourceHelper.LoadBitmap("imgOpeningProfile32");
            profilesPage.TreeImage = ResourceHelper.LoadBitmap("imgOpeningProfile16");

            //...and wire it up
            commonPage.SetDataReference(this);
            profilesPage.SetDataReference(this);

            //...and add it to the page container/page node
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(commonPage);
                args.ParentPageNode.PageNodes.Add(profilesPage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(commonPage);
                args.PageContainer.PageNodes.Add(profilesPage);
            }

            return true;
        }

        #endregion

        #region ICyDialogDefaultsProvider Members

        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (config == null)
            {
                return false;
            }

            //read construction name first
            CyConfigOption co = config.Options[@"name"];
            if (co != null && co.Value != null)
            {
                // The (string) cast throws InvalidCastException for a value of any other type.
                mConstruction.Name = (string)co.Value;
            }

            //...then the number of profiles...
            int profileCount = 0;
            co = config.Options[@"ProfileCount"];
            if (co != null && co.Value != null)
            {
                // The (int) cast unboxes, so the value must be a boxed int, as WriteDefaults
                // stores it from Profiles.Count. A missing count leaves 0, and no profiles are
                // read.
                profileCount = (int)co.Value;
            }

            //...and all the profiles...
            if (profileCount > 0)
            {
                mConstruction.Profiles.Clear();
            }
            for (int pc = 0; pc < profileCount; pc++)
            {
                co = config.Options[String.Format(@"Profile{0}", pc)];
                if (co != null && co.Value != null)
                {
                    // Stored profiles replace the ones the construction held when a positive count
                    // was stored. Missing Profile{n} entries are skipped, so fewer profiles
                    // than ProfileCount may be added.
                    Profile profile = new Profile((string)co.Value);

                    CyConfigOption subOpt = co.SubOptions[@"Width"];
                    if (subOpt != null && subOpt.Value != null)
                    {
                        profile.Width = (double)subOpt.Value;
                    }

                    subOpt = co.SubOptions[@"Depth"];
                    if (subOpt != null && subOpt.Value != null)
                    {
                        profile.Depth = (double)subOpt.Value;
                    }

                    mConstruction.Profiles.Add(profile);
                }
            }

            return true;
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (config == null)
            {
                return false;
            }

            //write construction name first
            CyConfigOption co = config.Options[@"name", true];
            if (co != null)
            {
                co.Value = mConstruction.Name;
            }

            //...then the number of profiles...
            co = config.Options[@"ProfileCount", true];
            if (co != null)
            {
                co.Value = mConstruction.Profiles.Count;
            }

            //...and all the profiles
            for (int pc = 0; pc < mConstruction.Profiles.Count; pc++)
            {
                // Options with higher numbers left from an earlier, longer list are not removed;
                // ReadDefaults only reads up to ProfileCount.
                co = config.Options[String.Format(@"Profile{0}", pc), true];
                if (co != null)
                {
                    co.Value = mConstruction.Profiles[pc].Name;

                    //write other properties on that profile...
                    CyConfigOption subOpt = co.SubOptions[@"Width", true];
                    if (subOpt != null)
                    {
                        subOpt.Value = mConstruction.Profiles[pc].Width;
                    }

                    subOpt = co.SubOptions[@"Depth", true];
                    if (subOpt != null)
                    {
                        subOpt.Value = mConstruction.Profiles[pc].Depth;
                    }
                }
            }

            // The options are set in memory first; the result tells whether saving the
            // configuration succeeded.
            return config.Configuration.PersistChanges();
        }

        #endregion

        #region ICloneable Members

        public override object Clone()
        {
            // Goes through the copy constructor, so the construction is cloned, not shared.
            return new ConstructionProperties(this);
        }

        #endregion

        #region ISerializable Members

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // Written under the key the deserializing constructor reads. The base data is added
            // first.
            info.AddValue("construction", mConstruction);
        }

        #endregion
    }

    /// <summary>
    /// Class used to display the common properties of a window or door construction.
    /// </summary>
    public partial class ConstructionCommonPage : CyUserDialogPage
    {
        /// <summary>
        /// The parameterless constructor builds the controls at once.
        /// </summary>
        public ConstructionCommonPage()
            : this(false)
        {
        }

        /// <summary>
        /// With preInitialize true, only the page's size and caption are read from resources and no
        /// controls are created. The controls are built later in PostInitialize.
        /// </summary>
        public ConstructionCommonPage(bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;

                //...load initial size...
                ResourceManager resources = new ResourceManager(typeof(ConstructionCommonPage));
                // "$this.Size" and "$this.Text" are the resource keys the designer writes for the
                // page itself. If the Size entry is missing, GetObject returns null and the
                // unboxing cast throws NullReferenceException.
                preInitSize = (Size)resources.GetObject("$this.Size");
                preInitText = resources.GetString("$this.Text");
            }
            else
            {
                InitializeDialogPage();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region ICyDialog Members

        public override void PostInitialize()
        {
            base.PostInitialize();
            
            //in case that something changed the window state, such as maximizing, we do not call 'InitializeComponent'
            //in the constructor, but postpone it till we know that the window will never be re-scaled.
            InitializeDialogPage();
        }

        #endregion

        /// <summary>
        /// Main worker method, to be implemented by derived classes. Should assign dialog data to dialog controls when
        /// <paramref name="updateDialogData"/> is false, or read dialog data from controls when <paramref name="updateDialogData"/>
        /// is true.
        /// </summary>
        /// <param name="updateDialogData">if set to <c>true</c> will update the underlying <see cref="CyDialogData"/>
        /// object; otherwise it will update the dialog.</param>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Guards against re-entry. Setting control values below can raise their change events
            // and lead back into this method; such calls return Nothing.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.Nothing;
            }

            ConstructionProperties props = Data as ConstructionProperties;
            if (props == null)
            {
                return UpdateDialogDataResult.NoData;
            }

            updatingDialogData = true;
            try
            {
                //update the dialog data...
                if (updateDialogData)
                {
                    props.Construction.Name = txtName.Text;
                    // IsDoor follows optDoor alone; optWindow is not read, since only one of the
                    // two buttons can be checked.
                    props.Construction.IsDoor = optDoor.Checked;

                    return UpdateDialogDataResult.Updated;
                }

                //...or update the dialog
                else
                {
                    txtName.Text = props.Construction.Name;
                    // Both buttons are set, so the pair is right even when neither was checked
                    // before.
                    optWindow.Checked = !props.Construction.IsDoor;
                    optDoor.Checked = props.Construction.IsDoor;

                    return UpdateDialogDataResult.DialogUpdated;
                }
            }
            finally
            {
                // Reset in finally, so the flag is cleared on every return path and when an
                // exception is thrown.
                updatingDialogData = false;
            }
        }

        #region Windows Form Designer generated code

        private Label lblName;
        private Label lblType;
        private TextBox txtName;
        private RadioButton optWindow;
        private RadioButton optDoor;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConstructionCommonPage));
            this.lblName = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.optWindow = new System.Windows.Forms.RadioButton();
            this.optDoor = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            // 
            // optWindow
            // 
            resources.ApplyResources(this.optWindow, "optWindow");
            this.optWindow.Name = "optWindow";
            this.optWindow.TabStop = true;
            this.optWindow.UseVisualStyleBackColor = true;
            // 
            // optDoor
            // 
            resources.ApplyResources(this.optDoor, "optDoor");
            this.optDoor.Name = "optDoor";
            this.optDoor.TabStop = true;
            this.optDoor.UseVisualStyleBackColor = true;
            // 
            // ConstructionCommonPage
            // 
            this.Controls.Add(this.optDoor);
            this.Controls.Add(this.optWindow);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lblName);
            this.Name = "ConstructionCommonPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

    /// <summary>
    /// Class used to display profile properties of a window or door construction.
    /// </summary>
    public partial class ConstructionProfilesPage : CyUserDialogPage
    {
        /// <summary>
        /// The first two profiles, at indexes 0 and 1, can never be deleted. Both the Delete button
        /// state and btnDelProfile_Click check against this value.
        /// </summary>
        private const int requiredProfiles = 2;

        public ConstructionProfilesPage()
            : this(false)
        {
        }

        /// <summary>
        /// Same scheme as ConstructionCommonPage: true only reads the page's size and caption, and
        /// false builds the controls now.
        /// </summary>
        public ConstructionProfilesPage(bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;

                //...load initial size...
                ResourceManager resources = new ResourceManager(typeof(ConstructionProfilesPage));
                preInitSize = (Size)resources.GetObject("$this.Size");
                preInitText = resources.GetString("$this.Text");
            }
            else
            {
                InitializeDialogPage();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region ICyDialogPage Members

        public override void PostInitialize()
        {
            base.PostInitialize();

            //in case that something changed the window state, such as maximizing, we do not call 'InitializeComponent'
            //in the constructor, but postpone it till we know that the window will never be re-scaled.
            InitializeDialogPage();
        }

        #endregion

        /// <summary>
        /// Main worker method, to be implemented by derived classes. Should assign dialog data to dialog controls when
        /// <paramref name="updateDialogData"/> is false, or read dialog data from controls when <paramref name="updateDialogData"/>
        /// is true.
        /// </summary>
        /// <param name="updateDialogData">if set to <c>true</c> will update the underlying <see cref="CyDialogData"/>
        /// object; otherwise it will update the dialog.</param>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Guards against re-entry from control events raised while the list and editors are
            // filled below.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.Nothing;
            }

            ConstructionProperties props = Data as ConstructionProperties;
            if (props == null)
            {
                return UpdateDialogDataResult.NoData;
            }

            updatingDialogData = true;
            try
            {
                //update the dialog data...
                if (updateDialogData)
                {
                    // Values are written only for a valid selection. Without one nothing is
                    // stored, but Updated is still returned.
                    if (cboProfile.SelectedIndex >= 0 && cboProfile.SelectedIndex < props.Construction.Profiles.Count)
                    {
                        //update profile values
                        props.Construction.Profiles[cboProfile.SelectedIndex].Name = txtProfileName.Text;
                        // The editors keep values between 0.001 and 1, as set in
                        // InitializeComponent.
                        props.Construction.Profiles[cboProfile.SelectedIndex].Width = numProfileWidth.Value;
                        props.Construction.Profiles[cboProfile.SelectedIndex].Depth = numProfileDepth.Value;

                        //update profile list
                        cboProfile.Items[cboProfile.SelectedIndex] = txtProfileName.Text;
                    }

                    return UpdateDialogDataResult.Updated;
                }

                //...or update the dialog
                else
                {
                    // Saved before Items.Clear, which resets SelectedIndex to -1.
                    int index = cboProfile.SelectedIndex;

                    //update profile list
                    cboProfile.Items.Clear();
                    for (int pc = 0; pc < props.Construction.Profiles.Count; pc++)
                    {
                        cboProfile.Items.Add(props.Construction.Profiles[pc].Name);
                    }

                    //normalize index
                    if (index >= 0 && index < cboProfile.Items.Count)
                    {
                        // Setting SelectedIndex raises SelectedIndexChanged, but
                        // updatingDialogData is already true, so the handler returns at once. The
                        // editors are filled explicitly below instead.
                        cboProfile.SelectedIndex = index;
                    }
                    else
                    {
                        // Falls back to the first profile. This branch and the reads below need
                        // Profiles to hold at least one entry.
                        cboProfile.SelectedIndex = 0;
                    }

                    //update profile values
                    txtProfileName.Text = props.Construction.Profiles[cboProfile.SelectedIndex].Name;
                    numProfileWidth.Value = props.Construction.Profiles[cboProfile.SelectedIndex].Width;
                    numProfileDepth.Value = props.Construction.Profiles[cboProfile.SelectedIndex].Depth;

                    return UpdateDialogDataResult.DialogUpdated;
                }
            }
            finally
            {
                updatingDialogData = false;
            }
        }

        #region Private Handlers...

        /// <summary>
        /// Occurs when the user selects a different item in the selection box.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cboProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped while UpdateDialogData fills the controls, so selection changes made by code
            // do not reload the editors a second time.
            if (updatingDialogData)
            {
                return;
            }

            ConstructionProperties props = Data as ConstructionProperties;
            if (props == null)
            {
                return;
            }

            updatingDialogData = true;
            try
            {
                int profileIndex = cboProfile.SelectedIndex;
                // This early return still passes through finally, which clears updatingDialogData.
                if (profileIndex < 0 || profileIndex >= props.Construction.Profiles.Count)
                {
                    return;
                }

                //update profile values
                txtProfileName.Text = props.Construction.Profiles[cboProfile.SelectedIndex].Name;
                numProfileWidth.Value = props.Construction.Profiles[cboProfile.SelectedIndex].Width;
                numProfileDepth.Value = props.Construction.Profiles[cboProfile.SelectedIndex].Depth;

                //enable the 'Delete Profile' button if index is not in the range of 0-1
                btnDelProfile.Enabled = (profileIndex >= requiredProfiles);
            }
            finally
            {
                updatingDialogData = false;
            }
        }

        /// <summary>
        /// Occurs when the user clicks the "New Profile" button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnNewProfile_Click(object sender, EventArgs e)
        {
            ConstructionProperties props = Data as ConstructionProperties;
            if (props == null)
            {
                return;
            }

            //make a copy of the selected profile...
            int profileIndex = cboProfile.SelectedIndex;
            // Without a valid selection there is nothing to copy, so nothing is added.
            if (profileIndex < 0 || profileIndex >= props.Construction.Profiles.Count)
            {
                return;
            }

            //...create profile...
            Profile newP = new Profile(props.Construction.Profiles[profileIndex]);
            // The name is built from the "strCopyOf" format string with the source profile's name
            // as its first argument.
            newP.Name = String.Format(ResourceHelper.GetString("strCopyOf"), newP.Name);

            //...add it to the construction...
            props.Construction.Profiles.Add(newP);

            //...then to the list, and update the selection
            cboProfile.Items.Add(newP.Name);
            // Selecting the new last item raises SelectedIndexChanged, which loads its values into
            // the editors. When at least two profiles existed, its index is at least
            // requiredProfiles, so Delete becomes enabled.
            cboProfile.SelectedIndex = cboProfile.Items.Count - 1;
        }

        /// <summary>
        /// Occurs when the user clicks the "Delete Profile" button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnDelProfile_Click(object sender, EventArgs e)
        {
            ConstructionProperties props = Data as ConstructionProperties;
            if (props == null)
            {
                return;
            }

            //get the selected profile...
            int profileIndex = cboProfile.SelectedIndex;
            // Checked again here, with the same limit as the button state, so profiles 0 and 1 are
            // never removed.
            if (profileIndex < requiredProfiles || profileIndex >= props.Construction.Profiles.Count)
            {
                return;
            }

            //...then remove it from the construction...
            props.Construction.Profiles.RemoveAt(profileIndex);

            //...and finally from the list, and update the selection
            cboProfile.Items.RemoveAt(profileIndex);
            // Setting the index raises SelectedIndexChanged. That reloads the editors from profile
            // 0 and disables Delete, since 0 is below requiredProfiles. The construction and the
            // list lose the same index, so they stay in step.
            cboProfile.SelectedIndex = 0;
        }

        #endregion

        #region Windows Form Designer generated code

        private TextBox txtProfileName;
        private Label lblProfileName;
        private ComboBox cboProfile;
        private Label lblProfile;
        private Label lblProfileWidth;
        private NumericEditor numProfileDepth;
        private NumericEditor numProfileWidth;
        private Label lblProfileDepth;
        private Button btnDelProfile;
        private Button btnNewProfile;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConstructionProfilesPage));
            this.txtProfileName = new System.Windows.Forms.TextBox();
            this.lblProfileName = new System.Windows.Forms.Label();
            this.cboProfile = new System.Windows.Forms.ComboBox();
            this.lblProfile = new System.Windows.Forms.Label();
            this.lblProfileWidth = new System.Windows.Forms.Label();
            this.numProfileDepth = new NumericEditor();
            this.numProfileWidth = new NumericEditor();
            this.lblProfileDepth = new System.Windows.Forms.Label();
            this.btnDelProfile = new System.Windows.Forms.Button();
            this.btnNewProfile = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numProfileDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numProfileWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // txtProfileName
            // 
            resources.ApplyResources(this.txtProfileName, "txtProfileName");
            this.txtProfileName.Name = "txtProfileName";
            // 
            // lblProfileName
            // 
            resources.ApplyResources(this.lblProfileName, "lblProfileName");
            this.lblProfileName.Name = "lblProfileName";
            // 
            // cboProfile
            // 
            this.cboProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProfile.FormattingEnabled = true;
            resources.ApplyResources(this.cboProfile, "cboProfile");
            this.cboProfile.Name = "cboProfile";
            this.cboProfile.SelectedIndexChanged += new System.EventHandler(this.cboProfile_SelectedIndexChanged);
            // 
            // lblProfile
            // 
            resources.ApplyResources(this.lblProfile, "lblProfile");
            this.lblProfile.Name = "lblProfile";
            // 
            // lblProfileWidth
            // 
            resources.ApplyResources(this.lblProfileWidth, "lblProfileWidth");
            this.lblProfileWidth.Name = "lblProfileWidth";
            // 
            // numProfileDepth
            // 
            this.numProfileDepth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numProfileDepth, "numProfileDepth");
            this.numProfileDepth.MaxValue = 1D;
            this.numProfileDepth.MinValue = 0.001D;
            this.numProfileDepth.Name = "numProfileDepth";
            this.numProfileDepth.Value = 1D;
            this.numProfileDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // numProfileWidth
            // 
            this.numProfileWidth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numProfileWidth, "numProfileWidth");
            this.numProfileWidth.MaxValue = 1D;
            this.numProfileWidth.MinValue = 0.001D;
            this.numProfileWidth.Name = "numProfileWidth";
            this.numProfileWidth.Value = 1D;
            this.numProfileWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblProfileDepth
            // 
            resources.ApplyResources(this.lblProfileDepth, "lblProfileDepth");
            this.lblProfileDepth.Name = "lblProfileDepth";
            // 
            // btnDelProfile
            // 
            resources.ApplyResources(this.btnDelProfile, "btnDelProfile");
            this.btnDelProfile.Name = "btnDelProfile";
            this.btnDelProfile.UseVisualStyleBackColor = true;
            this.btnDelProfile.Click += new System.EventHandler(this.btnDelProfile_Click);
            // 
            // btnNewProfile
            // 
            resources.ApplyResources(this.btnNewProfile, "btnNewProfile");
            this.btnNewProfile.Name = "btnNewProfile";
            this.btnNewProfile.UseVisualStyleBackColor = true;
            this.btnNewProfile.Click += new System.EventHandler(this.btnNewProfile_Click);
            // 
            // ConstructionProfilesPage
            // 
            this.Controls.Add(this.btnDelProfile);
            this.Controls.Add(this.btnNewProfile);
            this.Controls.Add(this.txtProfileName);
            this.Controls.Add(this.lblProfileName);
            this.Controls.Add(this.cboProfile);
            this.Controls.Add(this.lblProfile);
            this.Controls.Add(this.lblProfileWidth);
            this.Controls.Add(this.numProfileDepth);
            this.Controls.Add(this.numProfileWidth);
            this.Controls.Add(this.lblProfileDepth);
            this.Name = "ConstructionProfilesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.numProfileDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numProfileWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

    /// <summary>
    /// <see cref="Brivelin.CyCore.BaseProperties"/> derived class representing an opening frame.
    /// </summary>
    [Serializable()]
    public class FrameProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Private field to store the value of the public <see cref="Frame"/> property.
        /// </summary>
        private readonly Brivelin.CyAEC.Elements.OpeningConstruction.Frame mFrame;

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameProperties"/> class.
        /// </summary>
        /// <param name="frame">Frame data to seed the new instance with. Should not be null.</param>
        public FrameProperties(Brivelin.CyAEC.Elements.OpeningConstruction.Frame frame)
            : base(typeof(FrameObject), 0)
        {
            // Stores a clone rather than the passed frame, in the same way as
            // ConstructionProperties. The frame must not be null.
            mFrame = (Brivelin.CyAEC.Elements.OpeningConstruction.Frame)frame.Clone();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameProperties"/> class using another
        /// <see cref="FrameProperties"/> instance as the seed.
        /// </summary>
        /// <param name="source">The <see cref="FrameProperties"/> instance to use as the source 
        /// for initializing the new instance. Should not be null.</param>
        public FrameProperties(FrameProperties source)
            : base(source)
        {
            if (source == null) { throw new BaseArgumentNullException("source", "Trying to initialize a 'FrameProperties' object using a null reference."); }

            mFrame = (Brivelin.CyAEC.Elements.OpeningConstruction.Frame)source.mFrame.Clone();
        }

        /// <summary>
        /// Protected constructor used when de-serializing an object.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected FrameProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The "frame" key must match the one GetObjectData writes.
            mFrame = (Brivelin.CyAEC.Elements.OpeningConstruction.Frame)info.GetValue("frame", typeof(Brivelin.CyAEC.Elements.OpeningConstruction.Frame));
        }

        /// <summary>
        /// Gets the <see cref="Brivelin.CyAEC.Elements.OpeningConstruction.Frame"/> object associated with this instance of <see cref="FrameProperties"/>.
        /// </summary>
        /// <value>The frame object.</value>
        public Brivelin.CyAEC.Elements.OpeningConstruction.Frame Frame
        {
            get { return mFrame; }
        }

        /// <summary>
        /// Copies the values of the current instance to the target instance.
        /// </summary>
        /// <param name="destination">The target instance to copy the values to.</param>
        /// <exception cref="BaseArgumentNullException">Thrown if the 
        /// <paramref name="destination"/> is null.</exception>
        /// <exception cref="BaseArgumentException">Thrown if the <paramref name="destination"/> is not
        /// of type <see cref="FrameProperties"/>.</exception>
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

            FrameProperties props = destination as FrameProperties;
            if (props == null)
            {
                throw new BaseArgumentException("Parameter 'destination' is not of type 'FrameProperties'!");
            }

            // Values go into the destination's existing frame; the destination keeps its own
            // instance.
            mFrame.CopyValuesTo(props.mFrame);
        }

        #region ICyDialogPageProvider Members

        /// <summary>
        /// Adds a single page with this instance as its data. Null args return false.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {

                return false;
            }

            //create dialog page...
            FramePropertiesPage page = new FramePropertiesPage();

            //assign images
            page.ListImage = ResourceHelper.LoadBitmap("imgFrame32");
            page.TreeImage = ResourceHelper.LoadBitmap("imgFrame16");

            //...and wire it up
            page.SetDataReference(this);

            //...and add it to the page container/page node
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }

            return true;
        }

        #endregion

        #region ICyDialogDefaultsProvider Members

        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (config == null)
            {
                return false;
            }

            //read name
            CyConfigOption co = config.Options[@"name"];
            if (co != null && co.Value != null)
            {
                // The (string) cast throws InvalidCastException for a value of any other type.
                mFrame.Name = (string)co.Value;
            }

            return true;
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (config == null)
            {
                return false;
            }

            //write name
            CyConfigOption co = config.Options[@"name", true];
            if (co != null)
            {
                co.Value = mFrame.Name;
            }

            // The result tells whether saving the configuration succeeded.
            return config.Configuration.PersistChanges();
        }

        #endregion

        #region ICloneable Members

        public override object Clone()
        {
            return new FrameProperties(this);
        }

        #endregion

        #region ISerializable Members

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("frame", mFrame);
        }

        #endregion
    }

    /// <summary>
    /// Class used to display properties of an opening frame.
    /// </summary>
    public class FramePropertiesPage : CyUserDialogPage
    {
        public FramePropertiesPage()
            : this(false)
        {
        }

        /// <summary>
        /// Same scheme as ConstructionCommonPage: true only reads the page's size and caption, and
        /// false builds the controls now.
        /// </summary>
        public FramePropertiesPage(bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;

                //...load initial size...
                ResourceManager resources = new ResourceManager(typeof(FramePropertiesPage));
                preInitSize = (Size)resources.GetObject("$this.Size");
                preInitText = resources.GetString("$this.Text");
            }
            else
            {
                InitializeDialogPage();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region ICyDialog Members

        public override void PostInitialize()
        {
            base.PostInitialize();

            //in case that something changed the window state, such as maximizing, we do not call 'InitializeComponent'
            //in the constructor, but postpone it till we know that the window will never be re-scaled.
            InitializeDialogPage();
        }

        #endregion

        /// <summary>
        /// Main worker method, to be implemented by derived classes. Should assign dialog data to dialog controls when
        /// <paramref name="updateDialogData"/> is false, or read dialog data from controls when <paramref name="updateDialogData"/>
        /// is true.
        /// </summary>
        /// <param name="updateDialogData">if set to <c>true</c> will update the underlying <see cref="CyDialogData"/>
        /// object; otherwise it will update the dialog.</param>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.Nothing;
            }

            FrameProperties props = Data as FrameProperties;
            if (props == null)
            {
                return UpdateDialogDataResult.NoData;
            }

            updatingDialogData = true;
            try
            {
                //update the dialog data...
                if (updateDialogData)
                {
                    // This page edits only the frame's name.
                    props.Frame.Name = txtName.Text;

                    return UpdateDialogDataResult.Updated;
                }

                //...or update the dialog
                else
                {
                    txtName.Text = props.Frame.Name;

                    return UpdateDialogDataResult.DialogUpdated;
                }
            }
            finally
            {
                updatingDialogData = false;
            }
        }

        private void InitializeDialogPage()
        {
            this.InitializeComponent();

            // The handlers are attached after InitializeComponent, because txtName exists only
            // from then on.
            txtName.TextChanged += base.OnDialogPageChanging;
            txtName.Leave += base.OnDialogPageMayChanged;
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblName;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FramePropertiesPage));
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // FramePropertiesPage
            // 
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Name = "FramePropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

    /// <summary>
    /// <see cref="Brivelin.CyCore.BaseProperties"/> derived class representing an opening raster.
    /// </summary>
    [Serializable()]
    public class RasterProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Private field to store the value of the public <see cref="Raster"/> property.
        /// </summary>
        private readonly Brivelin.CyAEC.Elements.OpeningConstruction.Raster mRaster;

        /// <summary>
        /// Initializes a new instance of the <see cref="RasterProperties"/> class.
        /// </summary>
        /// <param name="raster">Raster data to seed the new instance with. Should not be null.</param>
        public RasterProperties(Brivelin.CyAEC.Elements.OpeningConstruction.Raster raster)
            : base(typeof(RasterObject), 0)
        {
            // Stores a clone rather than the passed raster, in the same way as
            // ConstructionProperties. The raster must not be null.
            mRaster = (Brivelin.CyAEC.Elements.OpeningConstruction.Raster)raster.Clone();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RasterProperties"/> class using another
        /// <see cref="RasterProperties"/> instance as the seed.
        /// </summary>
        /// <param name="source">The <see cref="RasterProperties"/> instance to use as the source 
        /// for initializing the new instance. Should not be null.</param>
        public RasterProperties(RasterProperties source)
            : base(source)
        {
            if (source == null) { throw new BaseArgumentNullException("source", "Trying to initialize a 'RasterProperties' object using a null reference."); }

            mRaster = (Brivelin.CyAEC.Elements.OpeningConstruction.Raster)source.mRaster.Clone();
        }

        /// <summary>
        /// Protected constructor used when de-serializing an object.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected RasterProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The "raster" key must match the one GetObjectData writes.
            mRaster = (Brivelin.CyAEC.Elements.OpeningConstruction.Raster)info.GetValue("raster", typeof(Brivelin.CyAEC.Elements.OpeningConstruction.Raster));
        }

        /// <summary>
        /// Gets the <see cref="Brivelin.CyAEC.Elements.OpeningConstruction.Raster"/> object associated with this instance of <see cref="RasterProperties"/>.
        /// </summary>
        /// <value>The raster object.</value>
        public Brivelin.CyAEC.Elements.OpeningConstruction.Raster Raster
        {
            get { return mRaster; }
        }

        internal void SetRasterFieldCounts(int horiFields, int vertFields)
        {
            //no change...
            if (horiFields == mRaster.FieldsX.Count && vertFields == mRaster.FieldsY.Count)
            {
                // With both counts unchanged no event is raised, so the dialog is not refreshed
                // without need.
                return;
            }

            //update rasters...
            while (horiFields > mRaster.FieldsX.Count)
            {
                // Growing repeats the last field's size, so each list must already hold at least
                // one entry; ReadDefaults always leaves at least one. Example: FieldsX [0.4, 0.6]
                // with horiFields 4 becomes [0.4, 0.6, 0.6, 0.6]; shrinking back to 2 drops
                // entries from the end and gives [0.4, 0.6] again.
                mRaster.FieldsX.Add(mRaster.FieldsX[mRaster.FieldsX.Count - 1]);
            }
            while (horiFields < mRaster.FieldsX.Count)
            {
                mRaster.FieldsX.RemoveAt(mRaster.FieldsX.Count - 1);
            }
            while (vertFields > mRaster.FieldsY.Count)
            {
                mRaster.FieldsY.Add(mRaster.FieldsY[mRaster.FieldsY.Count - 1]);
            }
            while (vertFields < mRaster.FieldsY.Count)
            {
                mRaster.FieldsY.RemoveAt(mRaster.FieldsY.Count - 1);
            }

            //issue dialog update
            FireUpdateDialog(EventArgs.Empty);
        }

        /// <summary>
        /// Copies the values of the current instance to the target instance.
        /// </summary>
        /// <param name="destination">The target instance to copy the values to.</param>
        /// <exception cref="BaseArgumentNullException">Thrown if the 
        /// <paramref name="destination"/> is null.</exception>
        /// <exception cref="BaseArgumentException">Thrown if the <paramref name="destination"/> is not
        /// of type <see cref="RasterProperties"/>.</exception>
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

            RasterProperties props = destination as RasterProperties;
            if (props == null)
            {
                throw new BaseArgumentException("Parameter 'destination' is not of type 'RasterProperties'!");
            }

            // Values go into the destination's existing raster; the destination keeps its own
            // instance.
            mRaster.CopyValuesTo(props.mRaster);
        }

        #region ICyDialogPageProvider Members

        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {

                return false;
            }

            //create dialog page...
            RasterPropertiesPage page = new RasterPropertiesPage();

            //assign images
            page.ListImage = ResourceHelper.LoadBitmap("imgRaster32");
            page.TreeImage = ResourceHelper.LoadBitmap("imgRaster16");

            //...and wire it up
            page.SetDataReference(this);

            //...and add it to the page container/page node
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }

            return true;
        }

        #endregion

        #region ICyDialogDefaultsProvider Members

        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (config == null)
            {
                return false;
            }

            //read field counts...
            int horiCnt = 0;
            int vertCnt = 0;
            CyConfigOption co = config.Options[@"FieldCountHori"];
            if (co != null && co.Value != null)
            {
                // The (int) cast unboxes, so the stored value must be a boxed int, as
                // WriteDefaults stores it from Count. A missing count leaves 0, and then no fields
                // are read.
                horiCnt = (int)co.Value;
            }
            co = config.Options[@"FieldCountVert"];
            if (co != null && co.Value != null)
            {
                vertCnt = (int)co.Value;
            }

            //...and all the fields...
            if (horiCnt > 0)
            {
                // The current fields are cleared only when a positive count was stored; with no
                // count or a count of 0 they stay as they are.
                mRaster.FieldsX.Clear();
            }
            for (int fc = 0; fc < horiCnt; fc++)
            {
                co = config.Options[String.Format(@"FieldHori{0}", fc)];
                if (co != null && co.Value != null)
                {
                    // The (double) cast unboxes, so the stored value must be a boxed double; any
                    // other boxed type throws InvalidCastException.
                    mRaster.FieldsX.Add((double)co.Value);
                }
            }
            // If every FieldHori entry was missing, the list is empty here; one field of size 1 is
            // added so it never stays empty. Example: FieldCountHori 3 with only FieldHori1
            // present gives a single field holding that value.
            if (mRaster.FieldsX.Count == 0)
            {
                //add one default field
                mRaster.FieldsX.Add(1f);
            }
            if (vertCnt > 0)
            {
                mRaster.FieldsY.Clear();
            }
            for (int fc = 0; fc < vertCnt; fc++)
            {
                co = config.Options[String.Format(@"FieldVert{0}", fc)];
                if (co != null && co.Value != null)
                {
                    mRaster.FieldsY.Add((double)co.Value);
                }
            }
            // Same rule as for FieldsX: the vertical list always ends with at least one field.
            if (mRaster.FieldsY.Count == 0)
            {
                //add one default field
                mRaster.FieldsY.Add(1f);
            }

            return true;
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (config == null)
            {
                return false;
            }

            //write field countss...
            CyConfigOption co = config.Options[@"FieldCountHori", true];
            if (co != null)
            {
                co.Value = mRaster.FieldsX.Count;
            }
            co = config.Options[@"FieldCountVert", true];
            if (co != null)
            {
                co.Value = mRaster.FieldsY.Count;
            }

            //...and all the fields
            for (int fc = 0; fc < mRaster.FieldsX.Count; fc++)
            {
                // Options left from an earlier, longer list are not removed here; ReadDefaults
                // stops at FieldCountHori, so they are not read.
                co = config.Options[String.Format(@"FieldHori{0}", fc), true];
                if (co != null)
                {
                    // ReadDefaults reads these back with a (double) unboxing cast. The keys
                    // FieldHori0, FieldHori1, ... must match the ones it builds.
                    co.Value = mRaster.FieldsX[fc];
                }
            }
            for (int fc = 0; fc < mRaster.FieldsY.Count; fc++)
            {
                co = config.Options[String.Format(@"FieldVert{0}", fc), true];
                if (co != null)
                {
                    co.Value = mRaster.FieldsY[fc];
                }
            }

            // The options are set in memory first; the result tells whether saving the
            // configuration succeeded.
            return config.Configuration.PersistChanges();
        }

        #endregion

        #region ICloneable Members

        public override object Clone()
        {
            return new RasterProperties(this);
        }

        #endregion

        #region ISerializable Members

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("raster", mRaster);
        }
        #endregion
    }
}
