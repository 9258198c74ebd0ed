/*
 * A settings page for 3D snap points and measurements, laid out by the designer with all layout
 * taken from resources. UpdateDialogData copies six values between the page's Snap3dSettings data
 * object and its controls, in whichever direction is asked for. It then updates which snap-point
 * controls are enabled. A guard flag stops nested calls. On the designer path the constructor
 * skips building the controls, and PostInitialize builds them later.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Controls.ColorSelection;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.CyCore.Settings
{
	public partial class Snap3dSettingsPage : CyUserDialogPage
	{	
		/// <summary>
		/// Chains with false, so the controls are built at once through InitializePage.
		/// </summary>
		public Snap3dSettingsPage() : this( false )
		{
		}
	
		public Snap3dSettingsPage( bool preInitialize )
		{
			// This is for the Visual Studio .NET Designer. Do not remove.
			if(preInitialize)
			{
				// Designer-only path: only the page size and text are read from resources and the
				// controls are not built; PostInitialize must run later to build them.
				preInitialized = true;
				// Reads only the page's size and text, so the designer can size the page without
				// creating any child controls.
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Snap3dSettingsPage));
				preInitSize = (Size)(resources.GetObject("$this.Size"));
				preInitText = resources.GetString("$this.Text");
				return;
			}
			// End of Visual Studio .NET Designer stuff.		
			
			InitializePage();
		}

		/// <summary>
		/// Releases the designer components container before the base class disposes the controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is released only on the disposing path. On the finalizer
			// path, only the base class is called.
			if( disposing )
			{
			    if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// With false, values flow from the settings object into the controls and Update is
		/// returned; with true, they flow back and Success is returned. A missing or wrongly typed
		/// Data object gives Error.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
		{
			// Ignore if already in the process of updating dialog data.
			if ( updatingDialogData )
				return UpdateDialogDataResult.None;

			// Flag given to prevent infinite recursions.
			updatingDialogData = true;

			// Cast the data object into the page specific dialog data.
			Snap3dSettings dialogData = Data as Snap3dSettings;
			if ( dialogData == null )
			{
				// The guard flag must be cleared before this early return, otherwise every later
				// call would be ignored and return None.
				updatingDialogData = false;
				return UpdateDialogDataResult.Error;
			}

			// Every path past the null check assigns result, either Update or Success.
			UpdateDialogDataResult result;
			if ( ! updateDialogData )
			{
				// Take data from the dialog data object and feed it into the dialog.
				chkSnapPointsVisible.Checked = dialogData.SnapPointsVisible;
				numRadius.Value = dialogData.SnapPointRadius;
				colColor.Color = dialogData.SnapPointColor;
				colHighlightColor.Color = dialogData.SnapPointHighlightColor;
				// The transparency editor's value type is Percentage, as set in
				// InitializeComponent. The stored value is passed through unchanged in both
				// directions.
				numTransparency.Value = dialogData.SnapPointTransparency;
				chkMeasurementsVisible.Checked = dialogData.ShowMeasurements;

				result = UpdateDialogDataResult.Update;
			}
			else
			{
				// Take data from the dialog and feed it into the dialog data object.
				dialogData.SnapPointsVisible = chkSnapPointsVisible.Checked;
				// The editor value is cast to int, so a fractional radius such as 2.7 is stored as
				// 2.
				dialogData.SnapPointRadius = (int)numRadius.Value;
				dialogData.SnapPointColor = colColor.Color;
				dialogData.SnapPointHighlightColor = colHighlightColor.Color;
				dialogData.SnapPointTransparency = numTransparency.Value;
				dialogData.ShowMeasurements = chkMeasurementsVisible.Checked;

				result = UpdateDialogDataResult.Success;
			}
			// Enabling follows the checkbox state just written, in either direction, so after a
			// load or a save the snap-point fields are editable only while snap points are shown.
			UpdateDisplay();
			// The flag stays set while the controls are written. Any nested call made during those
			// assignments therefore returns None instead of copying values halfway.
			updatingDialogData = false;
			return result;
		}

		/// <summary>
		/// Builds the controls; the pre-initializing constructor leaves this to PostInitialize.
		/// </summary>
		private void InitializePage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Reads only the snap-points checkbox. In this file it is called only at the end of
		/// UpdateDialogData, not from a checkbox event.
		/// </summary>
		private void UpdateDisplay()
		{
			// Disabled rather than hidden, so the stored values stay visible while snap points are
			// off.
			if ( chkSnapPointsVisible.Checked )
			{
				lblRadius.Enabled = true;
				numRadius.Enabled = true;
				lblColor.Enabled = true;
				colColor.Enabled = true;
				lblHighlightColor.Enabled = true;
				colHighlightColor.Enabled = true;
				lblTransparency.Enabled = true;
				numTransparency.Enabled = true;
			}
			else
			{
				lblRadius.Enabled = false;
				numRadius.Enabled = false;
				lblColor.Enabled = false;
				colColor.Enabled = false;
				lblHighlightColor.Enabled = false;
				colHighlightColor.Enabled = false;
				lblTransparency.Enabled = false;
				numTransparency.Enabled = false;
			}
		}

		public override void PostInitialize()
		{
			// The base class is initialized first, and only then are this page's controls created.
			base.PostInitialize();
			// Completes the initialization skipped by the pre-initializing constructor.
			InitializePage();
		}
		#region Designer Stuff - Do Not Modify!
		/// <summary>
		/// These fields are assigned only in InitializeComponent. They stay null until it runs, so
		/// UpdateDialogData needs the page to be built first.
		/// </summary>
		private UltraGroupBox grpSnapPoints;
		private UltraCheckEditor chkSnapPointsVisible;
		private UltraGroupBox grpMeasurements;
		private UltraCheckEditor chkMeasurementsVisible;
		private Label lblRadius;
		private Label lblColor;
		private Label lblHighlightColor;
		private Label lblTransparency;
		private NumericEditor numRadius;
		private NumericEditor numTransparency;
		private ColorSelector colColor;
		private ColorSelector colHighlightColor;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Nearly every property comes from the resource file, keyed by control name. The fixed
		/// exceptions are the names, the white starting colors, the starting values of 1, and the
		/// Percentage type. All six editors raise OnDialogPageChanged when they change. Each
		/// BeginInit and SuspendLayout is matched by an EndInit and ResumeLayout at the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Snap3dSettingsPage));
			this.grpSnapPoints = new Infragistics.Win.Misc.UltraGroupBox();
			this.colHighlightColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
			this.colColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
			this.numTransparency = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numRadius = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblTransparency = new System.Windows.Forms.Label();
			this.lblHighlightColor = new System.Windows.Forms.Label();
			this.lblColor = new System.Windows.Forms.Label();
			this.lblRadius = new System.Windows.Forms.Label();
			this.chkSnapPointsVisible = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.grpMeasurements = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkMeasurementsVisible = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			((System.ComponentModel.ISupportInitialize)(this.grpSnapPoints)).BeginInit();
			this.grpSnapPoints.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTransparency)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRadius)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpMeasurements)).BeginInit();
			this.grpMeasurements.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpSnapPoints
			// 
			this.grpSnapPoints.AccessibleDescription = ((string)(resources.GetObject("grpSnapPoints.AccessibleDescription")));
			this.grpSnapPoints.AccessibleName = ((string)(resources.GetObject("grpSnapPoints.AccessibleName")));
			this.grpSnapPoints.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpSnapPoints.Anchor")));
			this.grpSnapPoints.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpSnapPoints.BackgroundImage")));
			this.grpSnapPoints.Controls.Add(this.colHighlightColor);
			this.grpSnapPoints.Controls.Add(this.colColor);
			this.grpSnapPoints.Controls.Add(this.numTransparency);
			this.grpSnapPoints.Controls.Add(this.numRadius);
			this.grpSnapPoints.Controls.Add(this.lblTransparency);
			this.grpSnapPoints.Controls.Add(this.lblHighlightColor);
			this.grpSnapPoints.Controls.Add(this.lblColor);
			this.grpSnapPoints.Controls.Add(this.lblRadius);
			this.grpSnapPoints.Controls.Add(this.chkSnapPointsVisible);
			this.grpSnapPoints.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpSnapPoints.Dock")));
			this.grpSnapPoints.Enabled = ((bool)(resources.GetObject("grpSnapPoints.Enabled")));
			this.grpSnapPoints.Font = ((System.Drawing.Font)(resources.GetObject("grpSnapPoints.Font")));
			this.grpSnapPoints.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpSnapPoints.ImeMode")));
			this.grpSnapPoints.Location = ((System.Drawing.Point)(resources.GetObject("grpSnapPoints.Location")));
			this.grpSnapPoints.Name = "grpSnapPoints";
			this.grpSnapPoints.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpSnapPoints.RightToLeft")));
			this.grpSnapPoints.Size = ((System.Drawing.Size)(resources.GetObject("grpSnapPoints.Size")));
			this.grpSnapPoints.SupportThemes = false;
			this.grpSnapPoints.TabIndex = ((int)(resources.GetObject("grpSnapPoints.TabIndex")));
			this.grpSnapPoints.Text = resources.GetString("grpSnapPoints.Text");
			this.grpSnapPoints.Visible = ((bool)(resources.GetObject("grpSnapPoints.Visible")));
			// 
			// colHighlightColor
			// 
			this.colHighlightColor.AccessibleDescription = resources.GetString("colHighlightColor.AccessibleDescription");
			this.colHighlightColor.AccessibleName = resources.GetString("colHighlightColor.AccessibleName");
			this.colHighlightColor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("colHighlightColor.Anchor")));
			this.colHighlightColor.AutoScroll = ((bool)(resources.GetObject("colHighlightColor.AutoScroll")));
			this.colHighlightColor.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("colHighlightColor.AutoScrollMargin")));
			this.colHighlightColor.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("colHighlightColor.AutoScrollMinSize")));
			this.colHighlightColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("colHighlightColor.BackgroundImage")));
			this.colHighlightColor.Color = System.Drawing.Color.White;
			this.colHighlightColor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("colHighlightColor.Dock")));
			this.colHighlightColor.Enabled = ((bool)(resources.GetObject("colHighlightColor.Enabled")));
			this.colHighlightColor.Font = ((System.Drawing.Font)(resources.GetObject("colHighlightColor.Font")));
			this.colHighlightColor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("colHighlightColor.ImeMode")));
			this.colHighlightColor.Location = ((System.Drawing.Point)(resources.GetObject("colHighlightColor.Location")));
			this.colHighlightColor.Name = "colHighlightColor";
			this.colHighlightColor.ColorChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.colHighlightColor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("colHighlightColor.RightToLeft")));
			this.colHighlightColor.Size = ((System.Drawing.Size)(resources.GetObject("colHighlightColor.Size")));
			this.colHighlightColor.TabIndex = ((int)(resources.GetObject("colHighlightColor.TabIndex")));
			this.colHighlightColor.Visible = ((bool)(resources.GetObject("colHighlightColor.Visible")));
			// 
			// colColor
			// 
			this.colColor.AccessibleDescription = resources.GetString("colColor.AccessibleDescription");
			this.colColor.AccessibleName = resources.GetString("colColor.AccessibleName");
			this.colColor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("colColor.Anchor")));
			this.colColor.AutoScroll = ((bool)(resources.GetObject("colColor.AutoScroll")));
			this.colColor.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("colColor.AutoScrollMargin")));
			this.colColor.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("colColor.AutoScrollMinSize")));
			this.colColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("colColor.BackgroundImage")));
			this.colColor.Color = System.Drawing.Color.White;
			this.colColor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("colColor.Dock")));
			this.colColor.Enabled = ((bool)(resources.GetObject("colColor.Enabled")));
			this.colColor.Font = ((System.Drawing.Font)(resources.GetObject("colColor.Font")));
			this.colColor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("colColor.ImeMode")));
			this.colColor.Location = ((System.Drawing.Point)(resources.GetObject("colColor.Location")));
			this.colColor.Name = "colColor";
			this.colColor.ColorChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.colColor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("colColor.RightToLeft")));
			this.colColor.Size = ((System.Drawing.Size)(resources.GetObject("colColor.Size")));
			this.colColor.TabIndex = ((int)(resources.GetObject("colColor.TabIndex")));
			this.colColor.Visible = ((bool)(resources.GetObject("colColor.Visible")));
			// 
			// numTransparency
			// 
			this.numTransparency.AccessibleDescription = resources.GetString("numTransparency.AccessibleDescription");
			this.numTransparency.AccessibleName = resources.GetString("numTransparency.AccessibleName");
			this.numTransparency.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numTransparency.Anchor")));
			this.numTransparency.AutoScroll = ((bool)(resources.GetObject("numTransparency.AutoScroll")));
			this.numTransparency.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("numTransparency.AutoScrollMargin")));
			this.numTransparency.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("numTransparency.AutoScrollMinSize")));
			this.numTransparency.BackColor = System.Drawing.Color.Transparent;
			this.numTransparency.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("numTransparency.BackgroundImage")));
			this.numTransparency.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numTransparency.Dock")));
			this.numTransparency.Enabled = ((bool)(resources.GetObject("numTransparency.Enabled")));
			this.numTransparency.Font = ((System.Drawing.Font)(resources.GetObject("numTransparency.Font")));
			this.numTransparency.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numTransparency.ImeMode")));
			this.numTransparency.Location = ((System.Drawing.Point)(resources.GetObject("numTransparency.Location")));
			this.numTransparency.Name = "numTransparency";
			this.numTransparency.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.numTransparency.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numTransparency.RightToLeft")));
			this.numTransparency.Size = ((System.Drawing.Size)(resources.GetObject("numTransparency.Size")));
			this.numTransparency.TabIndex = ((int)(resources.GetObject("numTransparency.TabIndex")));
			this.numTransparency.Value = 1F;
			this.numTransparency.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percentage;
			this.numTransparency.Visible = ((bool)(resources.GetObject("numTransparency.Visible")));
			// 
			// numRadius
			// 
			this.numRadius.AccessibleDescription = resources.GetString("numRadius.AccessibleDescription");
			this.numRadius.AccessibleName = resources.GetString("numRadius.AccessibleName");
			this.numRadius.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numRadius.Anchor")));
			this.numRadius.AutoScroll = ((bool)(resources.GetObject("numRadius.AutoScroll")));
			this.numRadius.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("numRadius.AutoScrollMargin")));
			this.numRadius.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("numRadius.AutoScrollMinSize")));
			this.numRadius.BackColor = System.Drawing.Color.Transparent;
			this.numRadius.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("numRadius.BackgroundImage")));
			this.numRadius.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numRadius.Dock")));
			this.numRadius.Enabled = ((bool)(resources.GetObject("numRadius.Enabled")));
			this.numRadius.Font = ((System.Drawing.Font)(resources.GetObject("numRadius.Font")));
			this.numRadius.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numRadius.ImeMode")));
			this.numRadius.Location = ((System.Drawing.Point)(resources.GetObject("numRadius.Location")));
			this.numRadius.Name = "numRadius";
			this.numRadius.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.numRadius.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numRadius.RightToLeft")));
			this.numRadius.Size = ((System.Drawing.Size)(resources.GetObject("numRadius.Size")));
			this.numRadius.TabIndex = ((int)(resources.GetObject("numRadius.TabIndex")));
			this.numRadius.Value = 1F;
			this.numRadius.Visible = ((bool)(resources.GetObject("numRadius.Visible")));
			// 
			// lblTransparency
			// 
			this.lblTransparency.AccessibleDescription = resources.GetString("lblTransparency.AccessibleDescription");
			this.lblTransparency.AccessibleName = resources.GetString("lblTransparency.AccessibleName");
			this.lblTransparency.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTransparency.Anchor")));
			this.lblTransparency.AutoSize = ((bool)(resources.GetObject("lblTransparency.AutoSize")));
			this.lblTransparency.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTransparency.Dock")));
			this.lblTransparency.Enabled = ((bool)(resources.GetObject("lblTransparency.Enabled")));
			this.lblTransparency.Font = ((System.Drawing.Font)(resources.GetObject("lblTransparency.Font")));
			this.lblTransparency.Image = ((System.Drawing.Image)(resources.GetObject("lblTransparency.Image")));
			this.lblTransparency.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTransparency.ImageAlign")));
			this.lblTransparency.ImageIndex = ((int)(resources.GetObject("lblTransparency.ImageIndex")));
			this.lblTransparency.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTransparency.ImeMode")));
			this.lblTransparency.Location = ((System.Drawing.Point)(resources.GetObject("lblTransparency.Location")));
			this.lblTransparency.Name = "lblTransparency";
			this.lblTransparency.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTransparency.RightToLeft")));
			this.lblTransparency.Size = ((System.Drawing.Size)(resources.GetObject("lblTransparency.Size")));
			this.lblTransparency.TabIndex = ((int)(resources.GetObject("lblTransparency.TabIndex")));
			this.lblTransparency.Text = resources.GetString("lblTransparency.Text");
			this.lblTransparency.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTransparency.TextAlign")));
			this.lblTransparency.Visible = ((bool)(resources.GetObject("lblTransparency.Visible")));
			// 
			// lblHighlightColor
			// 
			this.lblHighlightColor.AccessibleDescription = resources.GetString("lblHighlightColor.AccessibleDescription");
			this.lblHighlightColor.AccessibleName = resources.GetString("lblHighlightColor.AccessibleName");
			this.lblHighlightColor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblHighlightColor.Anchor")));
			this.lblHighlightColor.AutoSize = ((bool)(resources.GetObject("lblHighlightColor.AutoSize")));
			this.lblHighlightColor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblHighlightColor.Dock")));
			this.lblHighlightColor.Enabled = ((bool)(resources.GetObject("lblHighlightColor.Enabled")));
			this.lblHighlightColor.Font = ((System.Drawing.Font)(resources.GetObject("lblHighlightColor.Font")));
			this.lblHighlightColor.Image = ((System.Drawing.Image)(resources.GetObject("lblHighlightColor.Image")));
			this.lblHighlightColor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblHighlightColor.ImageAlign")));
			this.lblHighlightColor.ImageIndex = ((int)(resources.GetObject("lblHighlightColor.ImageIndex")));
			this.lblHighlightColor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblHighlightColor.ImeMode")));
			this.lblHighlightColor.Location = ((System.Drawing.Point)(resources.GetObject("lblHighlightColor.Location")));
			this.lblHighlightColor.Name = "lblHighlightColor";
			this.lblHighlightColor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblHighlightColor.RightToLeft")));
			this.lblHighlightColor.Size = ((System.Drawing.Size)(resources.GetObject("lblHighlightColor.Size")));
			this.lblHighlightColor.TabIndex = ((int)(resources.GetObject("lblHighlightColor.TabIndex")));
			this.lblHighlightColor.Text = resources.GetString("lblHighlightColor.Text");
			this.lblHighlightColor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblHighlightColor.TextAlign")));
			this.lblHighlightColor.Visible = ((bool)(resources.GetObject("lblHighlightColor.Visible")));
			// 
			// lblColor
			// 
			this.lblColor.AccessibleDescription = resources.GetString("lblColor.AccessibleDescription");
			this.lblColor.AccessibleName = resources.GetString("lblColor.AccessibleName");
			this.lblColor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblColor.Anchor")));
			this.lblColor.AutoSize = ((bool)(resources.GetObject("lblColor.AutoSize")));
			this.lblColor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblColor.Dock")));
			this.lblColor.Enabled = ((bool)(resources.GetObject("lblColor.Enabled")));
			this.lblColor.Font = ((System.Drawing.Font)(resources.GetObject("lblColor.Font")));
			this.lblColor.Image = ((System.Drawing.Image)(resources.GetObject("lblColor.Image")));
			this.lblColor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblColor.ImageAlign")));
			this.lblColor.ImageIndex = ((int)(resources.GetObject("lblColor.ImageIndex")));
			this.lblColor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblColor.ImeMode")));
			this.lblColor.Location = ((System.Drawing.Point)(resources.GetObject("lblColor.Location")));
			this.lblColor.Name = "lblColor";
			this.lblColor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblColor.RightToLeft")));
			this.lblColor.Size = ((System.Drawing.Size)(resources.GetObject("lblColor.Size")));
			this.lblColor.TabIndex = ((int)(resources.GetObject("lblColor.TabIndex")));
			this.lblColor.Text = resources.GetString("lblColor.Text");
			this.lblColor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblColor.TextAlign")));
			this.lblColor.Visible = ((bool)(resources.GetObject("lblColor.Visible")));
			// 
			// lblRadius
			// 
			this.lblRadius.AccessibleDescription = resources.GetString("lblRadius.AccessibleDescription");
			this.lblRadius.AccessibleName = resources.GetString("lblRadius.AccessibleName");
			this.lblRadius.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRadius.Anchor")));
			this.lblRadius.AutoSize = ((bool)(resources.GetObject("lblRadius.AutoSize")));
			this.lblRadius.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRadius.Dock")));
			this.lblRadius.Enabled = ((bool)(resources.GetObject("lblRadius.Enabled")));
			this.lblRadius.Font = ((System.Drawing.Font)(resources.GetObject("lblRadius.Font")));
			this.lblRadius.Image = ((System.Drawing.Image)(resources.GetObject("lblRadius.Image")));
			this.lblRadius.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRadius.ImageAlign")));
			this.lblRadius.ImageIndex = ((int)(resources.GetObject("lblRadius.ImageIndex")));
			this.lblRadius.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRadius.ImeMode")));
			this.lblRadius.Location = ((System.Drawing.Point)(resources.GetObject("lblRadius.Location")));
			this.lblRadius.Name = "lblRadius";
			this.lblRadius.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRadius.RightToLeft")));
			this.lblRadius.Size = ((System.Drawing.Size)(resources.GetObject("lblRadius.Size")));
			this.lblRadius.TabIndex = ((int)(resources.GetObject("lblRadius.TabIndex")));
			this.lblRadius.Text = resources.GetString("lblRadius.Text");
			this.lblRadius.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRadius.TextAlign")));
			this.lblRadius.Visible = ((bool)(resources.GetObject("lblRadius.Visible")));
			// 
			// chkSnapPointsVisible
			// 
			this.chkSnapPointsVisible.AccessibleDescription = resources.GetString("chkSnapPointsVisible.AccessibleDescription");
			this.chkSnapPointsVisible.AccessibleName = resources.GetString("chkSnapPointsVisible.AccessibleName");
			this.chkSnapPointsVisible.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkSnapPointsVisible.Anchor")));
			this.chkSnapPointsVisible.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkSnapPointsVisible.BackgroundImage")));
			this.chkSnapPointsVisible.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkSnapPointsVisible.Dock")));
			this.chkSnapPointsVisible.Enabled = ((bool)(resources.GetObject("chkSnapPointsVisible.Enabled")));
			this.chkSnapPointsVisible.Font = ((System.Drawing.Font)(resources.GetObject("chkSnapPointsVisible.Font")));
			this.chkSnapPointsVisible.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkSnapPointsVisible.ImeMode")));
			this.chkSnapPointsVisible.Location = ((System.Drawing.Point)(resources.GetObject("chkSnapPointsVisible.Location")));
			this.chkSnapPointsVisible.Name = "chkSnapPointsVisible";
			this.chkSnapPointsVisible.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.chkSnapPointsVisible.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkSnapPointsVisible.RightToLeft")));
			this.chkSnapPointsVisible.Size = ((System.Drawing.Size)(resources.GetObject("chkSnapPointsVisible.Size")));
			this.chkSnapPointsVisible.TabIndex = ((int)(resources.GetObject("chkSnapPointsVisible.TabIndex")));
			this.chkSnapPointsVisible.Text = resources.GetString("chkSnapPointsVisible.Text");
			this.chkSnapPointsVisible.Visible = ((bool)(resources.GetObject("chkSnapPointsVisible.Visible")));
			// 
			// grpMeasurements
			// 
			this.grpMeasurements.AccessibleDescription = resources.GetString("grpMeasurements.AccessibleDescription");
			this.grpMeasurements.AccessibleName = resources.GetString("grpMeasurements.AccessibleName");
			this.grpMeasurements.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpMeasurements.Anchor")));
			this.grpMeasurements.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpMeasurements.BackgroundImage")));
			this.grpMeasurements.Controls.Add(this.chkMeasurementsVisible);
			this.grpMeasurements.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpMeasurements.Dock")));
			this.grpMeasurements.Enabled = ((bool)(resources.GetObject("grpMeasurements.Enabled")));
			this.grpMeasurements.Font = ((System.Drawing.Font)(resources.GetObject("grpMeasurements.Font")));
			this.grpMeasurements.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpMeasurements.ImeMode")));
			this.grpMeasurements.Location = ((System.Drawing.Point)(resources.GetObject("grpMeasurements.Location")));
			this.grpMeasurements.Name = "grpMeasurements";
			this.grpMeasurements.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpMeasurements.RightToLeft")));
			this.grpMeasurements.Size = ((System.Drawing.Size)(resources.GetObject("grpMeasurements.Size")));
			this.grpMeasurements.SupportThemes = false;
			this.grpMeasurements.TabIndex = ((int)(resources.GetObject("grpMeasurements.TabIndex")));
			this.grpMeasurements.Text = resources.GetString("grpMeasurements.Text");
			this.grpMeasurements.Visible = ((bool)(resources.GetObject("grpMeasurements.Visible")));
			// 
			// chkMeasurementsVisible
			// 
			this.chkMeasurementsVisible.AccessibleDescription = resources.GetString("chkMeasurementsVisible.AccessibleDescription");
			this.chkMeasurementsVisible.AccessibleName = resources.GetString("chkMeasurementsVisible.AccessibleName");
			this.chkMeasurementsVisible.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkMeasurementsVisible.Anchor")));
			this.chkMeasurementsVisible.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkMeasurementsVisible.BackgroundImage")));
			this.chkMeasurementsVisible.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkMeasurementsVisible.Dock")));
			this.chkMeasurementsVisible.Enabled = ((bool)(resources.GetObject("chkMeasurementsVisible.Enabled")));
			this.chkMeasurementsVisible.Font = ((System.Drawing.Font)(resources.GetObject("chkMeasurementsVisible.Font")));
			this.chkMeasurementsVisible.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkMeasurementsVisible.ImeMode")));
			this.chkMeasurementsVisible.Location = ((System.Drawing.Point)(resources.GetObject("chkMeasurementsVisible.Location")));
			this.chkMeasurementsVisible.Name = "chkMeasurementsVisible";
			this.chkMeasurementsVisible.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.chkMeasurementsVisible.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkMeasurementsVisible.RightToLeft")));
			this.chkMeasurementsVisible.Size = ((System.Drawing.Size)(resources.GetObject("chkMeasurementsVisible.Size")));
			this.chkMeasurementsVisible.TabIndex = ((int)(resources.GetObject("chkMeasurementsVisible.TabIndex")));
			this.chkMeasurementsVisible.Text = resources.GetString("chkMeasurementsVisible.Text");
			this.chkMeasurementsVisible.Visible = ((bool)(resources.GetObject("chkMeasurementsVisible.Visible")));
			// 
			// Snap3dSettingsPage
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.grpMeasurements);
			this.Controls.Add(this.grpSnapPoints);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "Snap3dSettingsPage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Text = resources.GetString("$this.Text");
			((System.ComponentModel.ISupportInitialize)(this.grpSnapPoints)).EndInit();
			this.grpSnapPoints.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numTransparency)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRadius)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpMeasurements)).EndInit();
			this.grpMeasurements.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
