/*
 * Shows the RaytraceSettings object held in the page's Data and copies its values both ways
 * between that object and the controls. UpdateDialogData with false loads the combos by index, the
 * checkboxes and the numeric editors; with true it reads them back, casting sample counts to int.
 * Both paths end with SetControlStyles, so each editor is enabled only while its feature is
 * checked. A shared updatingDialogData flag blocks reentry while control values are being set.
 * InitializeComponent builds the controls from resources and hooks every input's change event to
 * OnDialogPageChanged.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using Brivelin.Preview;

namespace Brivelin.CyCore.Settings
{
	/// <summary>
	/// Settings page that shows a RaytraceSettings object and writes the user's choices back into
	/// it.
	/// </summary>
	public class RaytraceSettingsPage : CyUserDialogPage
	{
		/// <summary>
		/// Until UpdateDialogData loads real values, the editors show the defaults set in
		/// InitializeComponent.
		/// </summary>
		public RaytraceSettingsPage()
		{
			InitializeComponent();
		}

		#region Controls
		private GroupBox grpAntialias;
		private Label lblAntialias;
		/// <summary>
		/// Holds four items, and their order must match the AntialiasMode switches in
		/// UpdateDialogData.
		/// </summary>
		private ComboBox cboAntiAliasMode;
		private GroupBox grpAmbient;
		private CheckBox chkAmbientOcclusion;
		private Label lblAmbientOcclusionIntensity;
		/// <summary>
		/// Takes double values from 0.01 to 5 and starts at 5.
		/// </summary>
		private NumericEditor numAmbientOcclusionIntensity;
		private Label lblAmbientOcclusionSamples;
		/// <summary>
		/// Takes values up to 35 and starts at 1; the value is read back as an int.
		/// </summary>
		private NumericEditor numAmbientOcclusionSamples;
		private Label lblEnvironmentLightingSamples;
		/// <summary>
		/// Takes values up to 40 and starts at 1; the value is read back as an int.
		/// </summary>
		private NumericEditor numEnvironmentLightingSamples;
		private Label lblEnvironmentLightingIntensity;
		/// <summary>
		/// Takes double values from 0.01 to 10 and starts at 5.
		/// </summary>
		private NumericEditor numEnvironmentLightingIntensity;
		private CheckBox chkEnvironmentLighting;
		private CheckBox chkEnvironmentLightingShadows;
		/// <summary>
		/// Holds five items, Highest first, in the order the priority switches expect.
		/// </summary>
		private ComboBox cboPriority;
		private Label lblPriority;
		private CheckBox chkPanorama;
		private UltraGroupBox groupSmoothShadows;
		/// <summary>
		/// Takes values from 1 to 35 and starts at 1, so a stored 0 cannot be shown as 0.
		/// </summary>
		private NumericEditor numShadowSamples;
		private UltraCheckEditor chkSmoothShadows;
		private Label lblShadowSamples;
		private UltraCheckEditor chkOverrideShadowSettings;
		private CheckBox chkShadowOnly;
		private Label lblMaxDistance;
		/// <summary>
		/// Uses the Length value type, takes values from 0.001 to 10000 and starts at 10000.
		/// </summary>
		private NumericEditor numMaxDistance;
		private IContainer mComponents;
		#endregion

		#region Construction / Destruction
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the managed path disposes mComponents, but base.Dispose runs either way so the
			// base class still releases its own resources.
			if (disposing)
			{
                if (mComponents != null)
                {
                    mComponents.Dispose();
                }
			}

			base.Dispose(disposing);
		}
		#endregion

        #region CyUserDialogPage Implementation
        /// <summary>
        /// With false, settings are loaded into the controls; with true, the controls are written
        /// back to the settings.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{       
            // Guard against reentry, since setting control values can raise events that call back
            // here.
            if (updatingDialogData)
                return UpdateDialogDataResult.Handled;

            // Set before Data is read, so that control events raised anywhere below find the flag
            // already set.
            updatingDialogData = true;

            // If Data is null or of another type, the call fails and the controls are left
            // untouched.
            RaytraceSettings settings = Data as RaytraceSettings;
            // The flag must be cleared on this early return, or every later call would return
            // Handled and do nothing.
            if (settings == null)
            {
                updatingDialogData = false;
                return UpdateDialogDataResult.Failed;
            }

            UpdateDialogDataResult result;
            if (updateDialogData == false)
            {                
                // Combo indices must follow the order of the resource items: 0=_1x up to 3=_7x; a
                // mode not listed leaves the selection unchanged.
                switch (settings.AAMode)
                {
                    case AntialiasMode._1x:
                        cboAntiAliasMode.SelectedIndex = 0;
                        break;
                    case AntialiasMode._3x:
                        cboAntiAliasMode.SelectedIndex = 1;
                        break;                    
                    case AntialiasMode._5x:
                        cboAntiAliasMode.SelectedIndex = 2;
                        break;                    
                    case AntialiasMode._7x:
                        cboAntiAliasMode.SelectedIndex = 3;
                        break;
                }

                // Index 0 is Highest, down to 4 for Lowest, matching the five cboPriority items.
                switch (settings.Priority)
                {
                    case ThreadPriority.Highest:
                        cboPriority.SelectedIndex = 0;
                        break;                    
                    case ThreadPriority.AboveNormal:
                        cboPriority.SelectedIndex = 1;
                        break;                    
                    case ThreadPriority.Normal:
                        cboPriority.SelectedIndex = 2;
                        break;                    
                    case ThreadPriority.BelowNormal:
                        cboPriority.SelectedIndex = 3;
                        break;                    
                    case ThreadPriority.Lowest:
                        cboPriority.SelectedIndex = 4;
                        break;                    
                }

                // Setting Checked or Value raises the change events wired to OnDialogPageChanged;
                // the flag set above stops any call back into this method from redoing the update.
                chkAmbientOcclusion.Checked = settings.AmbientOcclusion;
                // Values outside the editor's MinValue and MaxValue may be clamped or rejected by
                // the editor.
                numAmbientOcclusionIntensity.Value = settings.AmbientOcclusionIntensity;
                numAmbientOcclusionSamples.Value = settings.AmbientOcclusionSamples;

                chkEnvironmentLighting.Checked = settings.EnvironmentLighting;
                numEnvironmentLightingIntensity.Value = settings.EnvironmentLightingIntensity;
                numEnvironmentLightingSamples.Value = settings.EnvironmentLightingSamples;
                chkEnvironmentLightingShadows.Checked = settings.EnvironmentLightingShadows;

                chkPanorama.Checked = settings.Panorama;
                // Loading these three in any order is fine, since enabling is worked out once by
                // SetControlStyles at the end.
                chkSmoothShadows.Checked = settings.SmoothShadows;
                chkOverrideShadowSettings.Checked = settings.OverrideShadowSettings;
                numShadowSamples.Value = settings.ShadowSamples;

                // The maximum distance editor is bound to AmbientOcclusionDistance, not to a
                // property of the same name.
                numMaxDistance.Value = settings.AmbientOcclusionDistance;

                // chkShadowOnly is bound to AmbientOcclusionShadowing.
                chkShadowOnly.Checked = settings.AmbientOcclusionShadowing;

                result = UpdateDialogDataResult.UpdateSuccess;
            }
            else
            {
                int selectedIndex = cboAntiAliasMode.SelectedIndex;
                // An index of -1 or out of range matches no case and leaves the saved mode as it
                // was.
                switch (selectedIndex)
                {
                    case 0:
                        settings.AAMode = AntialiasMode._1x;
                        break;
                    case 1:
                        settings.AAMode = AntialiasMode._3x;
                        break;
                    case 2:
                        settings.AAMode = AntialiasMode._5x;
                        break;
                    case 3:
                        settings.AAMode = AntialiasMode._7x;
                        break;
                }
                
                // Reverses the mapping used when loading; for example, index 2 saves
                // ThreadPriority.Normal.
                switch (cboPriority.SelectedIndex)
                {
                    case 0:
                        settings.Priority = ThreadPriority.Highest;
                        break;
                    case 1:
                        settings.Priority = ThreadPriority.AboveNormal;
                        break;
                    case 2:
                        settings.Priority = ThreadPriority.Normal;
                        break;
                    case 3:
                        settings.Priority = ThreadPriority.BelowNormal;
                        break;
                    case 4:
                        settings.Priority = ThreadPriority.Lowest;
                        break;
                }

                // Every value is written back even when its control is disabled, so turning a
                // feature off keeps its last settings.
                settings.AmbientOcclusion = chkAmbientOcclusion.Checked;
                settings.AmbientOcclusionIntensity = numAmbientOcclusionIntensity.Value;
                // The editors hold doubles; the casts cut off any fractional part.
                settings.AmbientOcclusionSamples = (int)numAmbientOcclusionSamples.Value;

                settings.EnvironmentLighting = chkEnvironmentLighting.Checked;
                settings.EnvironmentLightingIntensity = numEnvironmentLightingIntensity.Value;
                // For example, an editor value of 12.7 would be saved as 12.
                settings.EnvironmentLightingSamples = (int)numEnvironmentLightingSamples.Value;
                settings.EnvironmentLightingShadows = chkEnvironmentLightingShadows.Checked;

                settings.Panorama = chkPanorama.Checked;

                settings.SmoothShadows = chkSmoothShadows.Checked;
                // Saved even while smooth shadows or the override is off, because the editor still
                // holds its last value.
                settings.ShadowSamples = (int)numShadowSamples.Value;
                settings.OverrideShadowSettings = chkOverrideShadowSettings.Checked;

                settings.AmbientOcclusionDistance = numMaxDistance.Value;
                settings.AmbientOcclusionShadowing = chkShadowOnly.Checked;

                // Saving returns UpdateSuccessClose, loading returns UpdateSuccess.
                result = UpdateDialogDataResult.UpdateSuccessClose;
            }

            // Runs after loading or saving so that which controls are enabled follows the new
            // check states.
            SetControlStyles();

            // Cleared only on the paths shown; an exception above would leave the flag set.
            updatingDialogData = false;

			return (result);
        }
        #endregion

        #region Misc
        /// <summary>
        /// Each editor is enabled only while its feature checkbox is checked.
        /// </summary>
        private void SetControlStyles()
        {
            // One Control variable is reused so that each Enabled flag is set through the base
            // type.
            Control c;

            c = numAmbientOcclusionIntensity;
            c.Enabled = chkAmbientOcclusion.Checked;

            c = numAmbientOcclusionSamples;
            c.Enabled = chkAmbientOcclusion.Checked;

            c = numEnvironmentLightingIntensity;
            c.Enabled = chkEnvironmentLighting.Checked;

            c = numEnvironmentLightingSamples;
            c.Enabled = chkEnvironmentLighting.Checked;

            // Environment lighting shadows follow the environment lighting checkbox, like its two
            // editors.
            chkEnvironmentLightingShadows.Enabled = chkEnvironmentLighting.Checked;

            c = numShadowSamples;
            // Samples need smooth shadows and the override both checked; override itself needs
            // smooth shadows.
            c.Enabled = chkSmoothShadows.Checked && chkOverrideShadowSettings.Checked;

            // With smooth shadows unchecked, both the override and the samples editor are
            // disabled; the override keeps its check state, and that state is still saved.
            c = chkOverrideShadowSettings;
            c.Enabled = chkSmoothShadows.Checked;

            // The maximum distance and shadow-only options belong to ambient occlusion, even
            // though they sit with the other ambient controls.
            c = numMaxDistance;
            c.Enabled = chkAmbientOcclusion.Checked;

            chkShadowOnly.Enabled = chkAmbientOcclusion.Checked;
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Layout and ISupportInitialize are suspended while every property is set, then resumed in
        /// the matching order at the end. Text and positions come from the resources, and
        /// cboAntiAliasMode is looked up under the key cboAntialiasing. Each input's change event
        /// goes to OnDialogPageChanged.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RaytraceSettingsPage));
            this.grpAntialias = new GroupBox();
            this.chkPanorama = new CheckBox();
            this.cboPriority = new ComboBox();
            this.lblPriority = new Label();
            this.cboAntiAliasMode = new ComboBox();
            this.lblAntialias = new Label();
            this.grpAmbient = new GroupBox();
            this.chkEnvironmentLightingShadows = new CheckBox();
            this.lblEnvironmentLightingSamples = new Label();
            this.numEnvironmentLightingSamples = new NumericEditor();
            this.lblEnvironmentLightingIntensity = new Label();
            this.numEnvironmentLightingIntensity = new NumericEditor();
            this.chkEnvironmentLighting = new CheckBox();
            this.lblAmbientOcclusionSamples = new Label();
            this.numAmbientOcclusionSamples = new NumericEditor();
            this.lblAmbientOcclusionIntensity = new Label();
            this.numAmbientOcclusionIntensity = new NumericEditor();
            this.chkAmbientOcclusion = new CheckBox();
            this.groupSmoothShadows = new UltraGroupBox();
            this.chkOverrideShadowSettings = new UltraCheckEditor();
            this.numShadowSamples = new NumericEditor();
            this.chkSmoothShadows = new UltraCheckEditor();
            this.lblShadowSamples = new Label();
            this.lblMaxDistance = new Label();
            this.numMaxDistance = new NumericEditor();
            this.chkShadowOnly = new CheckBox();
            this.grpAntialias.SuspendLayout();
            this.grpAmbient.SuspendLayout();
            ((ISupportInitialize)(this.numEnvironmentLightingSamples)).BeginInit();
            ((ISupportInitialize)(this.numEnvironmentLightingIntensity)).BeginInit();
            ((ISupportInitialize)(this.numAmbientOcclusionSamples)).BeginInit();
            ((ISupportInitialize)(this.numAmbientOcclusionIntensity)).BeginInit();
            ((ISupportInitialize)(this.groupSmoothShadows)).BeginInit();
            this.groupSmoothShadows.SuspendLayout();
            ((ISupportInitialize)(this.numShadowSamples)).BeginInit();
            ((ISupportInitialize)(this.numMaxDistance)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpAntialias
            // 
            this.grpAntialias.Controls.Add(this.chkPanorama);
            this.grpAntialias.Controls.Add(this.cboPriority);
            this.grpAntialias.Controls.Add(this.lblPriority);
            this.grpAntialias.Controls.Add(this.cboAntiAliasMode);
            this.grpAntialias.Controls.Add(this.lblAntialias);
            resources.ApplyResources(this.grpAntialias, "grpAntialias");
            this.grpAntialias.Name = "grpAntialias";
            this.grpAntialias.TabStop = false;
            // 
            // chkPanorama
            // 
            resources.ApplyResources(this.chkPanorama, "chkPanorama");
            this.chkPanorama.Name = "chkPanorama";
            this.chkPanorama.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.chkPanorama.UseVisualStyleBackColor = true;
            // 
            // cboPriority
            // 
            this.cboPriority.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboPriority, "cboPriority");
            this.cboPriority.Items.AddRange(new object[] {
                resources.GetString("cboPriority.Items"),
                resources.GetString("cboPriority.Items1"),
                resources.GetString("cboPriority.Items2"),
                resources.GetString("cboPriority.Items3"),
                resources.GetString("cboPriority.Items4")});
            this.cboPriority.Name = "cboPriority";
            this.cboPriority.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
            // 
            // lblPriority
            // 
            resources.ApplyResources(this.lblPriority, "lblPriority");
            this.lblPriority.Name = "lblPriority";
            // 
            // cboAntiAliasMode
            // 
            this.cboAntiAliasMode.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboAntiAliasMode, "cboAntialiasing");
            this.cboAntiAliasMode.Items.AddRange(new object[] {
                resources.GetString("cboAntialiasing.Items"),
                resources.GetString("cboAntialiasing.Items1"),
                resources.GetString("cboAntialiasing.Items2"),
                resources.GetString("cboAntialiasing.Items3")});
            this.cboAntiAliasMode.Name = "cboAntialiasing";
            this.cboAntiAliasMode.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
            // 
            // lblAntialias
            // 
            resources.ApplyResources(this.lblAntialias, "lblAntialias");
            this.lblAntialias.Name = "lblAntialias";
            // 
            // grpAmbient
            // 
            this.grpAmbient.Controls.Add(this.chkShadowOnly);
            this.grpAmbient.Controls.Add(this.lblMaxDistance);
            this.grpAmbient.Controls.Add(this.numMaxDistance);
            this.grpAmbient.Controls.Add(this.chkEnvironmentLightingShadows);
            this.grpAmbient.Controls.Add(this.lblEnvironmentLightingSamples);
            this.grpAmbient.Controls.Add(this.numEnvironmentLightingSamples);
            this.grpAmbient.Controls.Add(this.lblEnvironmentLightingIntensity);
            this.grpAmbient.Controls.Add(this.numEnvironmentLightingIntensity);
            this.grpAmbient.Controls.Add(this.chkEnvironmentLighting);
            this.grpAmbient.Controls.Add(this.lblAmbientOcclusionSamples);
            this.grpAmbient.Controls.Add(this.numAmbientOcclusionSamples);
            this.grpAmbient.Controls.Add(this.lblAmbientOcclusionIntensity);
            this.grpAmbient.Controls.Add(this.numAmbientOcclusionIntensity);
            this.grpAmbient.Controls.Add(this.chkAmbientOcclusion);
            resources.ApplyResources(this.grpAmbient, "grpAmbient");
            this.grpAmbient.Name = "grpAmbient";
            this.grpAmbient.TabStop = false;
            // 
            // chkEnvironmentLightingShadows
            // 
            resources.ApplyResources(this.chkEnvironmentLightingShadows, "chkEnvironmentLightingShadows");
            this.chkEnvironmentLightingShadows.Name = "chkEnvironmentLightingShadows";
            this.chkEnvironmentLightingShadows.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.chkEnvironmentLightingShadows.UseVisualStyleBackColor = true;
            // 
            // lblEnvironmentLightingSamples
            // 
            resources.ApplyResources(this.lblEnvironmentLightingSamples, "lblEnvironmentLightingSamples");
            this.lblEnvironmentLightingSamples.Name = "lblEnvironmentLightingSamples";
            // 
            // numEnvironmentLightingSamples
            // 
            this.numEnvironmentLightingSamples.BackColor = Color.Transparent;
            this.numEnvironmentLightingSamples.LabelWidth = 20;
            resources.ApplyResources(this.numEnvironmentLightingSamples, "edtEnvironmentLightingSamples");
            this.numEnvironmentLightingSamples.MaxValue = 40d;
            this.numEnvironmentLightingSamples.Name = "edtEnvironmentLightingSamples";
            this.numEnvironmentLightingSamples.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.numEnvironmentLightingSamples.Value = 1d;
            // 
            // lblEnvironmentLightingIntensity
            // 
            resources.ApplyResources(this.lblEnvironmentLightingIntensity, "lblEnvironmentLightingIntesity");
            this.lblEnvironmentLightingIntensity.Name = "lblEnvironmentLightingIntesity";
            // 
            // numEnvironmentLightingIntensity
            // 
            this.numEnvironmentLightingIntensity.BackColor = Color.Transparent;
            this.numEnvironmentLightingIntensity.LabelWidth = 20;
            resources.ApplyResources(this.numEnvironmentLightingIntensity, "edtEnvironmentLightingIntensity");
            this.numEnvironmentLightingIntensity.MaxValue = 10d;
            this.numEnvironmentLightingIntensity.MinValue = 0.01;
            this.numEnvironmentLightingIntensity.Name = "edtEnvironmentLightingIntensity";
            this.numEnvironmentLightingIntensity.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.numEnvironmentLightingIntensity.Value = 5d;
            this.numEnvironmentLightingIntensity.ValueType = NumericValueType.Double;
            // 
            // chkEnvironmentLighting
            // 
            resources.ApplyResources(this.chkEnvironmentLighting, "chkEnvironmentLighting");
            this.chkEnvironmentLighting.Name = "chkEnvironmentLighting";
            this.chkEnvironmentLighting.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.chkEnvironmentLighting.UseVisualStyleBackColor = true;
            // 
            // lblAmbientOcclusionSamples
            // 
            resources.ApplyResources(this.lblAmbientOcclusionSamples, "lblAmbientOcclusionSamples");
            this.lblAmbientOcclusionSamples.Name = "lblAmbientOcclusionSamples";
            // 
            // numAmbientOcclusionSamples
            // 
            this.numAmbientOcclusionSamples.BackColor = Color.Transparent;
            this.numAmbientOcclusionSamples.LabelWidth = 20;
            resources.ApplyResources(this.numAmbientOcclusionSamples, "edtAmbientOcclusionSamples");
            this.numAmbientOcclusionSamples.MaxValue = 35d;
            this.numAmbientOcclusionSamples.Name = "edtAmbientOcclusionSamples";
            this.numAmbientOcclusionSamples.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.numAmbientOcclusionSamples.Value = 1d;
            // 
            // lblAmbientOcclusionIntensity
            // 
            resources.ApplyResources(this.lblAmbientOcclusionIntensity, "lblAmbientOcclusionIntensity");
            this.lblAmbientOcclusionIntensity.Name = "lblAmbientOcclusionIntensity";
            // 
            // numAmbientOcclusionIntensity
            // 
            this.numAmbientOcclusionIntensity.BackColor = Color.Transparent;
            this.numAmbientOcclusionIntensity.LabelWidth = 20;
            resources.ApplyResources(this.numAmbientOcclusionIntensity, "edtAmbientOcclusionIntensity");
            this.numAmbientOcclusionIntensity.MaxValue = 5d;
            this.numAmbientOcclusionIntensity.MinValue = 0.01;
            this.numAmbientOcclusionIntensity.Name = "edtAmbientOcclusionIntensity";
            this.numAmbientOcclusionIntensity.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.numAmbientOcclusionIntensity.Value = 5d;
            this.numAmbientOcclusionIntensity.ValueType = NumericValueType.Double;
            // 
            // chkAmbientOcclusion
            // 
            resources.ApplyResources(this.chkAmbientOcclusion, "chkAmbientOcclusion");
            this.chkAmbientOcclusion.Name = "chkAmbientOcclusion";
            this.chkAmbientOcclusion.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.chkAmbientOcclusion.UseVisualStyleBackColor = true;
            // 
            // groupSmoothShadows
            // 
            this.groupSmoothShadows.Controls.Add(this.chkOverrideShadowSettings);
            this.groupSmoothShadows.Controls.Add(this.numShadowSamples);
            this.groupSmoothShadows.Controls.Add(this.chkSmoothShadows);
            this.groupSmoothShadows.Controls.Add(this.lblShadowSamples);
            resources.ApplyResources(this.groupSmoothShadows, "groupSmoothShadows");
            this.groupSmoothShadows.Name = "groupSmoothShadows";
            // 
            // chkOverrideShadowSettings
            // 
            resources.ApplyResources(this.chkOverrideShadowSettings, "chkOverrideShadowSettings");
            this.chkOverrideShadowSettings.Name = "chkOverrideShadowSettings";
            this.chkOverrideShadowSettings.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
            // 
            // numShadowSamples
            // 
            this.numShadowSamples.BackColor = Color.Transparent;
            this.numShadowSamples.LabelWidth = 20;
            resources.ApplyResources(this.numShadowSamples, "numShadowSamples");
            this.numShadowSamples.MaxValue = 35d;
            this.numShadowSamples.MinValue = 1d;
            this.numShadowSamples.Name = "numShadowSamples";
            this.numShadowSamples.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.numShadowSamples.Value = 1d;
            // 
            // chkSmoothShadows
            // 
            resources.ApplyResources(this.chkSmoothShadows, "chkSmoothShadows");
            this.chkSmoothShadows.Name = "chkSmoothShadows";
            this.chkSmoothShadows.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
            // 
            // lblShadowSamples
            // 
            resources.ApplyResources(this.lblShadowSamples, "lblShadowSamples");
            this.lblShadowSamples.Name = "lblShadowSamples";
            // 
            // lblMaxDistance
            // 
            resources.ApplyResources(this.lblMaxDistance, "lblMaxDistance");
            this.lblMaxDistance.Name = "lblMaxDistance";
            // 
            // numMaxDistance
            // 
            this.numMaxDistance.BackColor = Color.Transparent;
            this.numMaxDistance.LabelWidth = 20;
            resources.ApplyResources(this.numMaxDistance, "numMaxDistance");
            this.numMaxDistance.MaxValue = 10000d;
            this.numMaxDistance.MinValue = 0.001;
            this.numMaxDistance.Name = "numMaxDistance";
            this.numMaxDistance.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.numMaxDistance.Value = 10000d;
            this.numMaxDistance.ValueType = NumericValueType.Length;
            // 
            // chkShadowOnly
            // 
            resources.ApplyResources(this.chkShadowOnly, "chkShadowOnly");
            this.chkShadowOnly.Name = "chkShadowOnly";
            this.chkShadowOnly.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.chkShadowOnly.UseVisualStyleBackColor = true;
            // 
            // RaytraceSettingsPage
            // 
            this.Controls.Add(this.groupSmoothShadows);
            this.Controls.Add(this.grpAmbient);
            this.Controls.Add(this.grpAntialias);
            this.Name = "RaytraceSettingsPage";
            resources.ApplyResources(this, "$this");
            this.grpAntialias.ResumeLayout(false);
            this.grpAntialias.PerformLayout();
            this.grpAmbient.ResumeLayout(false);
            this.grpAmbient.PerformLayout();
            ((ISupportInitialize)(this.numEnvironmentLightingSamples)).EndInit();
            ((ISupportInitialize)(this.numEnvironmentLightingIntensity)).EndInit();
            ((ISupportInitialize)(this.numAmbientOcclusionSamples)).EndInit();
            ((ISupportInitialize)(this.numAmbientOcclusionIntensity)).EndInit();
            ((ISupportInitialize)(this.groupSmoothShadows)).EndInit();
            this.groupSmoothShadows.ResumeLayout(false);
            ((ISupportInitialize)(this.numShadowSamples)).EndInit();
            ((ISupportInitialize)(this.numMaxDistance)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
