/*
 * Edits a terrain form slope's height, segment count, combine mode and line and fill styles
 * through a dialog page bound to the base class's Data object. OnInitDialogPage hands the line and
 * fill properties to the preview controls. UpdateDialogData copies in one direction per call: with
 * false it loads the model into the controls, and with true it writes the controls back to the
 * model. Control change events are wired after the designer code runs. They report numeric edits
 * as visual changes and radio or preview edits as non-visual ones.
 */
using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.Plugins.Terrain;
using CyAEC = Brivelin.CyAEC;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Property page for terrain form slope elements.
	/// </summary>
	public class TerrainFormSlopePropertiesPage : Brivelin.CyGUI.Base.CyUserDialogPage
	{
		private Infragistics.Win.Misc.UltraGroupBox grpRepresentation;
		private Brivelin.CyGUI.Drawing.FillPropertiesPreview prvFillProperties;
		private System.Windows.Forms.Label lblFill;
		private System.Windows.Forms.Label lblLineProperties;
		private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvLineProperties;
		private Infragistics.Win.Misc.UltraGroupBox grpDimensions;
		private System.Windows.Forms.RadioButton radioInsert;
		private System.Windows.Forms.RadioButton radioAdd;
		private System.Windows.Forms.RadioButton radioReplace;
		private Brivelin.CyGUI.Controls.NumericEditor numSegments;
		private System.Windows.Forms.Label lblSegments;
		private Brivelin.CyGUI.Controls.NumericEditor numHeight;
		private System.Windows.Forms.Label lblHeight;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TerrainFormSlopePropertiesPage()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because the control fields are null until the
			// designer code creates them.
			InitializeCustomComponents();
		}

		override protected void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		protected override void OnInitDialogPage(object sender, Brivelin.CyGUI.Base.CyInitDialogEventArgs e)
		{
			// If Data is not a TerrainFormSlopeProperties, the previews keep the null or previous
			// properties they already had.
			var fsp = Data as CyAEC.Elements.Terrain.TerrainFormSlopeProperties;
			if (fsp != null)
			{
				prvLineProperties.LineProperties = fsp.LineProps;
				prvFillProperties.FillProperties = fsp.FillProps;
			}
			base.OnInitDialogPage(sender, e);
		}

		protected override Brivelin.CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Loading values into the controls raises their change events, so a call that leads
			// back here returns Success at once without touching the data.
			if (this.updatingDialogData)
				return Brivelin.CyGUI.Base.UpdateDialogDataResult.Success;
			this.updatingDialogData = true;

			var fsp = Data as CyAEC.Elements.Terrain.TerrainFormSlopeProperties;
			if (fsp == null)
			{
				// The flag has to be cleared on this early return as well, or every later call
				// would stop at the guard.
				updatingDialogData = false; 
				return Brivelin.CyGUI.Base.UpdateDialogDataResult.Failure;
			}

			Brivelin.CyGUI.Base.UpdateDialogDataResult retVal;
			if (!updateDialogData)
			{
				numHeight.Value = fsp.Height;
				// Segments is an int and is widened to double for the editor.
				numSegments.Value = (double)fsp.Segments;

				// A CombineMode that matches none of the three cases leaves the radio buttons as
				// they were.
				switch (fsp.CombineMode)
				{
					case CyAEC.Model.BTerrain.TerrainOp.Add:
						radioAdd.Checked = true;
						break;
					case CyAEC.Model.BTerrain.TerrainOp.Replace:
						radioReplace.Checked = true;
						break;
					case CyAEC.Model.BTerrain.TerrainOp.Insert:
						radioInsert.Checked = true;
						break;
				}
				retVal = Brivelin.CyGUI.Base.UpdateDialogDataResult.VisualParamChanged;
			}
			else
			{
				fsp.Height = numHeight.Value;
				// The cast truncates toward zero, so 5.7 becomes 5. The editor's zero decimal
				// places and minimum of 3 normally keep the value whole.
				fsp.Segments = (int)numSegments.Value;

				// If no radio button is checked, CombineMode keeps its previous value.
				if (radioAdd.Checked)
					fsp.CombineMode = CyAEC.Model.BTerrain.TerrainOp.Add;
				else if (radioReplace.Checked)
					fsp.CombineMode = CyAEC.Model.BTerrain.TerrainOp.Replace;
				else if (radioInsert.Checked)
					fsp.CombineMode = CyAEC.Model.BTerrain.TerrainOp.Insert;

				retVal = Brivelin.CyGUI.Base.UpdateDialogDataResult.NonVisualParamChanged;
			}

			// Runs for both directions so the enabled state of the previews and of Insert always
			// follows the final radio state.
			UpdateButtonsState();

			updatingDialogData = false;
			return retVal;
		}

		private void UpdateButtonsState()
		{
			// Choosing Insert greys out both style previews.
			prvLineProperties.Enabled = !radioInsert.Checked;
			prvFillProperties.Enabled = !radioInsert.Checked;
			var fsp = Data as CyAEC.Elements.Terrain.TerrainFormSlopeProperties;
			// Insert is offered only when Data is a TerrainFormSlopeProperties whose EditInDialog
			// is true.
			radioInsert.Enabled = fsp != null ? fsp.EditInDialog : false;
		}

		private void prvLineProperties_PropertiesChanged(object sender, Brivelin.CyGUI.Drawing.PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}

		private void prvFillProperties_PropertiesChanged(object sender, Brivelin.CyGUI.Drawing.PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}

		/// <summary>
		/// Initializes the custom components.
		/// </summary>
		private void InitializeCustomComponents()
		{
			// The previews and radio buttons report non-visual changes, while the height and
			// segment editors below report visual ones.
			this.prvFillProperties.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.prvFillProperties_PropertiesChanged);
			this.prvLineProperties.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.prvLineProperties_PropertiesChanged);
			this.radioAdd.CheckedChanged += new System.EventHandler(this.OnNonVisualParamChanged);
			this.radioReplace.CheckedChanged += new System.EventHandler(this.OnNonVisualParamChanged);
			this.radioInsert.CheckedChanged += new System.EventHandler(this.OnNonVisualParamChanged);
			this.numSegments.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
			this.numHeight.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TerrainFormSlopePropertiesPage));
			this.grpRepresentation = new Infragistics.Win.Misc.UltraGroupBox();
			this.prvFillProperties = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
			this.lblFill = new System.Windows.Forms.Label();
			this.lblLineProperties = new System.Windows.Forms.Label();
			this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
			this.radioInsert = new System.Windows.Forms.RadioButton();
			this.radioAdd = new System.Windows.Forms.RadioButton();
			this.radioReplace = new System.Windows.Forms.RadioButton();
			this.numSegments = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblSegments = new System.Windows.Forms.Label();
			this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).BeginInit();
			this.grpRepresentation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).BeginInit();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSegments)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)this).BeginInit();
			this.SuspendLayout();
			// 
			// grpRepresentation
			// 
			this.grpRepresentation.AccessibleDescription = resources.GetString("grpRepresentation.AccessibleDescription");
			this.grpRepresentation.AccessibleName = resources.GetString("grpRepresentation.AccessibleName");
			this.grpRepresentation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpRepresentation.Anchor")));
			this.grpRepresentation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpRepresentation.BackgroundImage")));
			this.grpRepresentation.Controls.Add(this.prvFillProperties);
			this.grpRepresentation.Controls.Add(this.lblFill);
			this.grpRepresentation.Controls.Add(this.lblLineProperties);
			this.grpRepresentation.Controls.Add(this.prvLineProperties);
			this.grpRepresentation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpRepresentation.Dock")));
			this.grpRepresentation.Enabled = ((bool)(resources.GetObject("grpRepresentation.Enabled")));
			this.grpRepresentation.Font = ((System.Drawing.Font)(resources.GetObject("grpRepresentation.Font")));
			this.grpRepresentation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpRepresentation.ImeMode")));
			this.grpRepresentation.Location = ((System.Drawing.Point)(resources.GetObject("grpRepresentation.Location")));
			this.grpRepresentation.Name = "grpRepresentation";
			this.grpRepresentation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpRepresentation.RightToLeft")));
			this.grpRepresentation.Size = ((System.Drawing.Size)(resources.GetObject("grpRepresentation.Size")));
			this.grpRepresentation.SupportThemes = false;
			this.grpRepresentation.TabIndex = ((int)(resources.GetObject("grpRepresentation.TabIndex")));
			this.grpRepresentation.Text = resources.GetString("grpRepresentation.Text");
			this.grpRepresentation.Visible = ((bool)(resources.GetObject("grpRepresentation.Visible")));
			// 
			// prvFillProperties
			// 
			this.prvFillProperties.AccessibleDescription = resources.GetString("prvFillProperties.AccessibleDescription");
			this.prvFillProperties.AccessibleName = resources.GetString("prvFillProperties.AccessibleName");
			this.prvFillProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("prvFillProperties.Anchor")));
			this.prvFillProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("prvFillProperties.BackgroundImage")));
			this.prvFillProperties.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prvFillProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("prvFillProperties.Dock")));
			this.prvFillProperties.Enabled = ((bool)(resources.GetObject("prvFillProperties.Enabled")));
			this.prvFillProperties.FillProperties = null;
			this.prvFillProperties.Font = ((System.Drawing.Font)(resources.GetObject("prvFillProperties.Font")));
			this.prvFillProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("prvFillProperties.ImeMode")));
			this.prvFillProperties.Location = ((System.Drawing.Point)(resources.GetObject("prvFillProperties.Location")));
			this.prvFillProperties.Name = "prvFillProperties";
			this.prvFillProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("prvFillProperties.RightToLeft")));
			this.prvFillProperties.Size = ((System.Drawing.Size)(resources.GetObject("prvFillProperties.Size")));
			this.prvFillProperties.TabIndex = ((int)(resources.GetObject("prvFillProperties.TabIndex")));
			this.prvFillProperties.Text = resources.GetString("prvFillProperties.Text");
			this.prvFillProperties.Visible = ((bool)(resources.GetObject("prvFillProperties.Visible")));
			// 
			// lblFill
			// 
			this.lblFill.AccessibleDescription = resources.GetString("lblFill.AccessibleDescription");
			this.lblFill.AccessibleName = resources.GetString("lblFill.AccessibleName");
			this.lblFill.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFill.Anchor")));
			this.lblFill.AutoSize = ((bool)(resources.GetObject("lblFill.AutoSize")));
			this.lblFill.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFill.Dock")));
			this.lblFill.Enabled = ((bool)(resources.GetObject("lblFill.Enabled")));
			this.lblFill.Font = ((System.Drawing.Font)(resources.GetObject("lblFill.Font")));
			this.lblFill.Image = ((System.Drawing.Image)(resources.GetObject("lblFill.Image")));
			this.lblFill.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFill.ImageAlign")));
			this.lblFill.ImageIndex = ((int)(resources.GetObject("lblFill.ImageIndex")));
			this.lblFill.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFill.ImeMode")));
			this.lblFill.Location = ((System.Drawing.Point)(resources.GetObject("lblFill.Location")));
			this.lblFill.Name = "lblFill";
			this.lblFill.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFill.RightToLeft")));
			this.lblFill.Size = ((System.Drawing.Size)(resources.GetObject("lblFill.Size")));
			this.lblFill.TabIndex = ((int)(resources.GetObject("lblFill.TabIndex")));
			this.lblFill.Text = resources.GetString("lblFill.Text");
			this.lblFill.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFill.TextAlign")));
			this.lblFill.Visible = ((bool)(resources.GetObject("lblFill.Visible")));
			// 
			// lblLineProperties
			// 
			this.lblLineProperties.AccessibleDescription = resources.GetString("lblLineProperties.AccessibleDescription");
			this.lblLineProperties.AccessibleName = resources.GetString("lblLineProperties.AccessibleName");
			this.lblLineProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblLineProperties.Anchor")));
			this.lblLineProperties.AutoSize = ((bool)(resources.GetObject("lblLineProperties.AutoSize")));
			this.lblLineProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblLineProperties.Dock")));
			this.lblLineProperties.Enabled = ((bool)(resources.GetObject("lblLineProperties.Enabled")));
			this.lblLineProperties.Font = ((System.Drawing.Font)(resources.GetObject("lblLineProperties.Font")));
			this.lblLineProperties.Image = ((System.Drawing.Image)(resources.GetObject("lblLineProperties.Image")));
			this.lblLineProperties.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLineProperties.ImageAlign")));
			this.lblLineProperties.ImageIndex = ((int)(resources.GetObject("lblLineProperties.ImageIndex")));
			this.lblLineProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblLineProperties.ImeMode")));
			this.lblLineProperties.Location = ((System.Drawing.Point)(resources.GetObject("lblLineProperties.Location")));
			this.lblLineProperties.Name = "lblLineProperties";
			this.lblLineProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblLineProperties.RightToLeft")));
			this.lblLineProperties.Size = ((System.Drawing.Size)(resources.GetObject("lblLineProperties.Size")));
			this.lblLineProperties.TabIndex = ((int)(resources.GetObject("lblLineProperties.TabIndex")));
			this.lblLineProperties.Text = resources.GetString("lblLineProperties.Text");
			this.lblLineProperties.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLineProperties.TextAlign")));
			this.lblLineProperties.Visible = ((bool)(resources.GetObject("lblLineProperties.Visible")));
			// 
			// prvLineProperties
			// 
			this.prvLineProperties.AccessibleDescription = resources.GetString("prvLineProperties.AccessibleDescription");
			this.prvLineProperties.AccessibleName = resources.GetString("prvLineProperties.AccessibleName");
			this.prvLineProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("prvLineProperties.Anchor")));
			this.prvLineProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("prvLineProperties.BackgroundImage")));
			this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prvLineProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("prvLineProperties.Dock")));
			this.prvLineProperties.Enabled = ((bool)(resources.GetObject("prvLineProperties.Enabled")));
			this.prvLineProperties.Font = ((System.Drawing.Font)(resources.GetObject("prvLineProperties.Font")));
			this.prvLineProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("prvLineProperties.ImeMode")));
			this.prvLineProperties.Location = ((System.Drawing.Point)(resources.GetObject("prvLineProperties.Location")));
			this.prvLineProperties.Name = "prvLineProperties";
			this.prvLineProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("prvLineProperties.RightToLeft")));
			this.prvLineProperties.Size = ((System.Drawing.Size)(resources.GetObject("prvLineProperties.Size")));
			this.prvLineProperties.TabIndex = ((int)(resources.GetObject("prvLineProperties.TabIndex")));
			this.prvLineProperties.Text = resources.GetString("prvLineProperties.Text");
			this.prvLineProperties.Visible = ((bool)(resources.GetObject("prvLineProperties.Visible")));
			// 
			// grpDimensions
			// 
			this.grpDimensions.AccessibleDescription = resources.GetString("grpDimensions.AccessibleDescription");
			this.grpDimensions.AccessibleName = resources.GetString("grpDimensions.AccessibleName");
			this.grpDimensions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpDimensions.Anchor")));
			this.grpDimensions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpDimensions.BackgroundImage")));
			this.grpDimensions.Controls.Add(this.radioInsert);
			this.grpDimensions.Controls.Add(this.radioAdd);
			this.grpDimensions.Controls.Add(this.radioReplace);
			this.grpDimensions.Controls.Add(this.numSegments);
			this.grpDimensions.Controls.Add(this.lblSegments);
			this.grpDimensions.Controls.Add(this.numHeight);
			this.grpDimensions.Controls.Add(this.lblHeight);
			this.grpDimensions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpDimensions.Dock")));
			this.grpDimensions.Enabled = ((bool)(resources.GetObject("grpDimensions.Enabled")));
			this.grpDimensions.Font = ((System.Drawing.Font)(resources.GetObject("grpDimensions.Font")));
			this.grpDimensions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpDimensions.ImeMode")));
			this.grpDimensions.Location = ((System.Drawing.Point)(resources.GetObject("grpDimensions.Location")));
			this.grpDimensions.Name = "grpDimensions";
			this.grpDimensions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpDimensions.RightToLeft")));
			this.grpDimensions.Size = ((System.Drawing.Size)(resources.GetObject("grpDimensions.Size")));
			this.grpDimensions.SupportThemes = false;
			this.grpDimensions.TabIndex = ((int)(resources.GetObject("grpDimensions.TabIndex")));
			this.grpDimensions.Text = resources.GetString("grpDimensions.Text");
			this.grpDimensions.Visible = ((bool)(resources.GetObject("grpDimensions.Visible")));
			// 
			// radioInsert
			// 
			this.radioInsert.AccessibleDescription = resources.GetString("radioInsert.AccessibleDescription");
			this.radioInsert.AccessibleName = resources.GetString("radioInsert.AccessibleName");
			this.radioInsert.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioInsert.Anchor")));
			this.radioInsert.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioInsert.Appearance")));
			this.radioInsert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioInsert.BackgroundImage")));
			this.radioInsert.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioInsert.CheckAlign")));
			this.radioInsert.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioInsert.Dock")));
			this.radioInsert.Enabled = ((bool)(resources.GetObject("radioInsert.Enabled")));
			this.radioInsert.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioInsert.FlatStyle")));
			this.radioInsert.Font = ((System.Drawing.Font)(resources.GetObject("radioInsert.Font")));
			this.radioInsert.Image = ((System.Drawing.Image)(resources.GetObject("radioInsert.Image")));
			this.radioInsert.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioInsert.ImageAlign")));
			this.radioInsert.ImageIndex = ((int)(resources.GetObject("radioInsert.ImageIndex")));
			this.radioInsert.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioInsert.ImeMode")));
			this.radioInsert.Location = ((System.Drawing.Point)(resources.GetObject("radioInsert.Location")));
			this.radioInsert.Name = "radioInsert";
			this.radioInsert.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioInsert.RightToLeft")));
			this.radioInsert.Size = ((System.Drawing.Size)(resources.GetObject("radioInsert.Size")));
			this.radioInsert.TabIndex = ((int)(resources.GetObject("radioInsert.TabIndex")));
			this.radioInsert.Text = resources.GetString("radioInsert.Text");
			this.radioInsert.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioInsert.TextAlign")));
			this.radioInsert.Visible = ((bool)(resources.GetObject("radioInsert.Visible")));
			// 
			// radioAdd
			// 
			this.radioAdd.AccessibleDescription = resources.GetString("radioAdd.AccessibleDescription");
			this.radioAdd.AccessibleName = resources.GetString("radioAdd.AccessibleName");
			this.radioAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioAdd.Anchor")));
			this.radioAdd.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioAdd.Appearance")));
			this.radioAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioAdd.BackgroundImage")));
			this.radioAdd.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioAdd.CheckAlign")));
			this.radioAdd.Checked = true;
			this.radioAdd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioAdd.Dock")));
			this.radioAdd.Enabled = ((bool)(resources.GetObject("radioAdd.Enabled")));
			this.radioAdd.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioAdd.FlatStyle")));
			this.radioAdd.Font = ((System.Drawing.Font)(resources.GetObject("radioAdd.Font")));
			this.radioAdd.Image = ((System.Drawing.Image)(resources.GetObject("radioAdd.Image")));
			this.radioAdd.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioAdd.ImageAlign")));
			this.radioAdd.ImageIndex = ((int)(resources.GetObject("radioAdd.ImageIndex")));
			this.radioAdd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioAdd.ImeMode")));
			this.radioAdd.Location = ((System.Drawing.Point)(resources.GetObject("radioAdd.Location")));
			this.radioAdd.Name = "radioAdd";
			this.radioAdd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioAdd.RightToLeft")));
			this.radioAdd.Size = ((System.Drawing.Size)(resources.GetObject("radioAdd.Size")));
			this.radioAdd.TabIndex = ((int)(resources.GetObject("radioAdd.TabIndex")));
			this.radioAdd.TabStop = true;
			this.radioAdd.Text = resources.GetString("radioAdd.Text");
			this.radioAdd.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioAdd.TextAlign")));
			this.radioAdd.Visible = ((bool)(resources.GetObject("radioAdd.Visible")));
			// 
			// radioReplace
			// 
			this.radioReplace.AccessibleDescription = resources.GetString("radioReplace.AccessibleDescription");
			this.radioReplace.AccessibleName = resources.GetString("radioReplace.AccessibleName");
			this.radioReplace.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioReplace.Anchor")));
			this.radioReplace.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioReplace.Appearance")));
			this.radioReplace.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioReplace.BackgroundImage")));
			this.radioReplace.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioReplace.CheckAlign")));
			this.radioReplace.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioReplace.Dock")));
			this.radioReplace.Enabled = ((bool)(resources.GetObject("radioReplace.Enabled")));
			this.radioReplace.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioReplace.FlatStyle")));
			this.radioReplace.Font = ((System.Drawing.Font)(resources.GetObject("radioReplace.Font")));
			this.radioReplace.Image = ((System.Drawing.Image)(resources.GetObject("radioReplace.Image")));
			this.radioReplace.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioReplace.ImageAlign")));
			this.radioReplace.ImageIndex = ((int)(resources.GetObject("radioReplace.ImageIndex")));
			this.radioReplace.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioReplace.ImeMode")));
			this.radioReplace.Location = ((System.Drawing.Point)(resources.GetObject("radioReplace.Location")));
			this.radioReplace.Name = "radioReplace";
			this.radioReplace.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioReplace.RightToLeft")));
			this.radioReplace.Size = ((System.Drawing.Size)(resources.GetObject("radioReplace.Size")));
			this.radioReplace.TabIndex = ((int)(resources.GetObject("radioReplace.TabIndex")));
			this.radioReplace.Text = resources.GetString("radioReplace.Text");
			this.radioReplace.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioReplace.TextAlign")));
			this.radioReplace.Visible = ((bool)(resources.GetObject("radioReplace.Visible")));
			// 
			// numSegments
			// 
			this.numSegments.AccessibleDescription = resources.GetString("numSegments.AccessibleDescription");
			this.numSegments.AccessibleName = resources.GetString("numSegments.AccessibleName");
			this.numSegments.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numSegments.Anchor")));
			this.numSegments.AutoScroll = ((bool)(resources.GetObject("numSegments.AutoScroll")));
			this.numSegments.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("numSegments.AutoScrollMargin")));
			this.numSegments.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("numSegments.AutoScrollMinSize")));
			this.numSegments.BackColor = System.Drawing.Color.Transparent;
			this.numSegments.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("numSegments.BackgroundImage")));
			this.numSegments.DecimalPlaces = 0;
			this.numSegments.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numSegments.Dock")));
			this.numSegments.Enabled = ((bool)(resources.GetObject("numSegments.Enabled")));
			this.numSegments.Font = ((System.Drawing.Font)(resources.GetObject("numSegments.Font")));
			this.numSegments.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numSegments.ImeMode")));
			this.numSegments.Location = ((System.Drawing.Point)(resources.GetObject("numSegments.Location")));
			this.numSegments.MinValue = 3;
			this.numSegments.Name = "numSegments";
			this.numSegments.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numSegments.RightToLeft")));
			this.numSegments.Size = ((System.Drawing.Size)(resources.GetObject("numSegments.Size")));
			this.numSegments.TabIndex = ((int)(resources.GetObject("numSegments.TabIndex")));
			this.numSegments.Value = 5;
			this.numSegments.Visible = ((bool)(resources.GetObject("numSegments.Visible")));
			// 
			// lblSegments
			// 
			this.lblSegments.AccessibleDescription = resources.GetString("lblSegments.AccessibleDescription");
			this.lblSegments.AccessibleName = resources.GetString("lblSegments.AccessibleName");
			this.lblSegments.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSegments.Anchor")));
			this.lblSegments.AutoSize = ((bool)(resources.GetObject("lblSegments.AutoSize")));
			this.lblSegments.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSegments.Dock")));
			this.lblSegments.Enabled = ((bool)(resources.GetObject("lblSegments.Enabled")));
			this.lblSegments.Font = ((System.Drawing.Font)(resources.GetObject("lblSegments.Font")));
			this.lblSegments.Image = ((System.Drawing.Image)(resources.GetObject("lblSegments.Image")));
			this.lblSegments.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSegments.ImageAlign")));
			this.lblSegments.ImageIndex = ((int)(resources.GetObject("lblSegments.ImageIndex")));
			this.lblSegments.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSegments.ImeMode")));
			this.lblSegments.Location = ((System.Drawing.Point)(resources.GetObject("lblSegments.Location")));
			this.lblSegments.Name = "lblSegments";
			this.lblSegments.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSegments.RightToLeft")));
			this.lblSegments.Size = ((System.Drawing.Size)(resources.GetObject("lblSegments.Size")));
			this.lblSegments.TabIndex = ((int)(resources.GetObject("lblSegments.TabIndex")));
			this.lblSegments.Text = resources.GetString("lblSegments.Text");
			this.lblSegments.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSegments.TextAlign")));
			this.lblSegments.Visible = ((bool)(resources.GetObject("lblSegments.Visible")));
			// 
			// numHeight
			// 
			this.numHeight.AccessibleDescription = resources.GetString("numHeight.AccessibleDescription");
			this.numHeight.AccessibleName = resources.GetString("numHeight.AccessibleName");
			this.numHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numHeight.Anchor")));
			this.numHeight.AutoScroll = ((bool)(resources.GetObject("numHeight.AutoScroll")));
			this.numHeight.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("numHeight.AutoScrollMargin")));
			this.numHeight.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("numHeight.AutoScrollMinSize")));
			this.numHeight.BackColor = System.Drawing.Color.Transparent;
			this.numHeight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("numHeight.BackgroundImage")));
			this.numHeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numHeight.Dock")));
			this.numHeight.Enabled = ((bool)(resources.GetObject("numHeight.Enabled")));
			this.numHeight.Font = ((System.Drawing.Font)(resources.GetObject("numHeight.Font")));
			this.numHeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numHeight.ImeMode")));
			this.numHeight.Location = ((System.Drawing.Point)(resources.GetObject("numHeight.Location")));
			this.numHeight.MinValue = 0.1;
			this.numHeight.Name = "numHeight";
			this.numHeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numHeight.RightToLeft")));
			this.numHeight.Size = ((System.Drawing.Size)(resources.GetObject("numHeight.Size")));
			this.numHeight.TabIndex = ((int)(resources.GetObject("numHeight.TabIndex")));
			this.numHeight.Value = 1D;
			this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			this.numHeight.Visible = ((bool)(resources.GetObject("numHeight.Visible")));
			// 
			// lblHeight
			// 
			this.lblHeight.AccessibleDescription = resources.GetString("lblHeight.AccessibleDescription");
			this.lblHeight.AccessibleName = resources.GetString("lblHeight.AccessibleName");
			this.lblHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblHeight.Anchor")));
			this.lblHeight.AutoSize = ((bool)(resources.GetObject("lblHeight.AutoSize")));
			this.lblHeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblHeight.Dock")));
			this.lblHeight.Enabled = ((bool)(resources.GetObject("lblHeight.Enabled")));
			this.lblHeight.Font = ((System.Drawing.Font)(resources.GetObject("lblHeight.Font")));
			this.lblHeight.Image = ((System.Drawing.Image)(resources.GetObject("lblHeight.Image")));
			this.lblHeight.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblHeight.ImageAlign")));
			this.lblHeight.ImageIndex = ((int)(resources.GetObject("lblHeight.ImageIndex")));
			this.lblHeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblHeight.ImeMode")));
			this.lblHeight.Location = ((System.Drawing.Point)(resources.GetObject("lblHeight.Location")));
			this.lblHeight.Name = "lblHeight";
			this.lblHeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblHeight.RightToLeft")));
			this.lblHeight.Size = ((System.Drawing.Size)(resources.GetObject("lblHeight.Size")));
			this.lblHeight.TabIndex = ((int)(resources.GetObject("lblHeight.TabIndex")));
			this.lblHeight.Text = resources.GetString("lblHeight.Text");
			this.lblHeight.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblHeight.TextAlign")));
			this.lblHeight.Visible = ((bool)(resources.GetObject("lblHeight.Visible")));
			// 
			// TerrainFormSlopePropertiesPage
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.grpRepresentation);
			this.Controls.Add(this.grpDimensions);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "TerrainFormSlopePropertiesPage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Text = resources.GetString("$this.Text");
			((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).EndInit();
			this.grpRepresentation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
			this.grpDimensions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numSegments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)this).EndInit();
			this.ResumeLayout(false);

		}
	}
}
