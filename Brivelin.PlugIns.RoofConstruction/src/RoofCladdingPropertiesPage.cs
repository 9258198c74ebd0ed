/*
 * Shows and edits the cladding settings (thickness, gutter and verge overhangs, gutter, verge
 * tiles, ridge tiles and valley flashing) of the RoofStyleBaseProperties object held in the page's
 * Data. The controls are built either in the constructor or later in PostInitialize, when the page
 * is created pre-initialized. Activating the page calls UpdateDialogData(false) to load the props
 * into the controls, and UpdateDialogData(true) writes the controls back into the props. After
 * either direction, each detail panel is enabled to match its checkbox. A dormer with a parent
 * roof shows the parent's cladding thickness as read-only.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win.Misc;

using Brivelin.CyGUI.Base;
using Brivelin.CyVisu;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.RoofConstruction
{
	public partial class RoofCladdingPropertiesPage : CyUserDialogPage
	{
		#region Initializations

		/// <summary>
		/// Chains to the false path, so the controls exist as soon as the page is constructed.
		/// </summary>
		public RoofCladdingPropertiesPage()
			:
			this(false)
		{
		}


		public RoofCladdingPropertiesPage(bool preInitialize)
		{
			// With preInitialize the controls are not built here; only size and text are read from
			// resources. PostInitialize builds the controls later, so this path expects
			// PostInitialize to run before the page is shown.
			if (preInitialize)
			{
				// Records that the controls have not been built yet.
				preInitialized = true;

				// the following code is required to get all labels, linkLables, comboBoxes, ... in the designer
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(
					typeof(RoofCladdingPropertiesPage));

				// Reads the "$this" resource keys that InitializeComponent later applies to the
				// page, so the page can report its designed size and caption before any control
				// exists.
				this.preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
				this.preInitText = resources.GetString("$this.Text");
			}
			else
			{
				// Builds all controls now, so the later PostInitialize call does not need to do
				// it.
				InitializeControls();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed disposal releases the container; on the finalizer path the base class
			// alone runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base Dispose also disposes the child controls added to Controls, such as
			// grpSettings and its panels.
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofCladdingPropertiesPage));
			this.grpSettings = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblCladdingType = new System.Windows.Forms.Label();
			this.cboCladdingTypes = new System.Windows.Forms.ComboBox();
			this.cboWithValleyFlashing = new System.Windows.Forms.CheckBox();
			this.cboWithVergeTiles = new System.Windows.Forms.CheckBox();
			this.cboWithRidgeTiles = new System.Windows.Forms.CheckBox();
			this.cboWithGutter = new System.Windows.Forms.CheckBox();
			this.lblTileOverhang = new System.Windows.Forms.Label();
			this.lblThickness = new System.Windows.Forms.Label();
			this.numCladdingThickness = new CyGUI.Controls.NumericEditor();
			this.pnlValleyFlash = new System.Windows.Forms.Panel();
			this.lblDeeping = new System.Windows.Forms.Label();
			this.numValleyFlushingThickness = new CyGUI.Controls.NumericEditor();
			this.lblValleyflashingCutOutWidth = new System.Windows.Forms.Label();
			this.numValleyFlushingWidth = new CyGUI.Controls.NumericEditor();
			this.lblDepthValleyFlashin = new System.Windows.Forms.Label();
			this.numValleyFlushingOffset = new CyGUI.Controls.NumericEditor();
			this.pnlVergeTiles = new System.Windows.Forms.Panel();
			this.numVergeTilesHeight = new CyGUI.Controls.NumericEditor();
			this.lblHeightVergeTiles = new System.Windows.Forms.Label();
			this.lblWidthVergeTiles = new System.Windows.Forms.Label();
			this.numVergeTilesWidth = new CyGUI.Controls.NumericEditor();
			this.panel1 = new System.Windows.Forms.Panel();
			this.numGutterOverhang = new CyGUI.Controls.NumericEditor();
			this.lblVerge = new System.Windows.Forms.Label();
			this.lblGutter = new System.Windows.Forms.Label();
			this.numVergeOverhang = new CyGUI.Controls.NumericEditor();
			this.pnlGuttering = new System.Windows.Forms.Panel();
			this.lblGutterOffset = new System.Windows.Forms.Label();
			this.numGutterOffset = new CyGUI.Controls.NumericEditor();
			this.lblGutterDiameter = new System.Windows.Forms.Label();
			this.numGutterDiameter = new CyGUI.Controls.NumericEditor();
			this.pnlRidgeTiles = new System.Windows.Forms.Panel();
			this.lblRidgeTilesDiameter = new System.Windows.Forms.Label();
			this.numRidgeTilesDiameter = new CyGUI.Controls.NumericEditor();
			((System.ComponentModel.ISupportInitialize)(this.grpSettings)).BeginInit();
			this.grpSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCladdingThickness)).BeginInit();
			this.pnlValleyFlash.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numValleyFlushingThickness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numValleyFlushingWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numValleyFlushingOffset)).BeginInit();
			this.pnlVergeTiles.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numVergeTilesHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numVergeTilesWidth)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numGutterOverhang)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numVergeOverhang)).BeginInit();
			this.pnlGuttering.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numGutterOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numGutterDiameter)).BeginInit();
			this.pnlRidgeTiles.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numRidgeTilesDiameter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpSettings
			// 
			this.grpSettings.Controls.Add(this.lblCladdingType);
			this.grpSettings.Controls.Add(this.cboCladdingTypes);
			this.grpSettings.Controls.Add(this.cboWithValleyFlashing);
			this.grpSettings.Controls.Add(this.cboWithVergeTiles);
			this.grpSettings.Controls.Add(this.cboWithRidgeTiles);
			this.grpSettings.Controls.Add(this.cboWithGutter);
			this.grpSettings.Controls.Add(this.lblTileOverhang);
			this.grpSettings.Controls.Add(this.lblThickness);
			this.grpSettings.Controls.Add(this.numCladdingThickness);
			this.grpSettings.Controls.Add(this.pnlValleyFlash);
			this.grpSettings.Controls.Add(this.pnlVergeTiles);
			this.grpSettings.Controls.Add(this.panel1);
			this.grpSettings.Controls.Add(this.pnlGuttering);
			this.grpSettings.Controls.Add(this.pnlRidgeTiles);
			resources.ApplyResources(this.grpSettings, "grpSettings");
			this.grpSettings.Name = "grpSettings";
			// 
			// lblCladdingType
			// 
			resources.ApplyResources(this.lblCladdingType, "lblCladdingType");
			this.lblCladdingType.Name = "lblCladdingType";
			// 
			// cboCladdingTypes
			// 
			this.cboCladdingTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCladdingTypes.FormattingEnabled = true;
			resources.ApplyResources(this.cboCladdingTypes, "cboCladdingTypes");
			this.cboCladdingTypes.Name = "cboCladdingTypes";
			// 
			// cboWithValleyFlashing
			// 
			resources.ApplyResources(this.cboWithValleyFlashing, "cboWithValleyFlashing");
			this.cboWithValleyFlashing.Name = "cboWithValleyFlashing";
			// 
			// cboWithVergeTiles
			// 
			resources.ApplyResources(this.cboWithVergeTiles, "cboWithVergeTiles");
			this.cboWithVergeTiles.Name = "cboWithVergeTiles";
			// 
			// cboWithRidgeTiles
			// 
			resources.ApplyResources(this.cboWithRidgeTiles, "cboWithRidgeTiles");
			this.cboWithRidgeTiles.Name = "cboWithRidgeTiles";
			// 
			// cboWithGutter
			// 
			resources.ApplyResources(this.cboWithGutter, "cboWithGutter");
			this.cboWithGutter.Name = "cboWithGutter";
			// 
			// lblTileOverhang
			// 
			resources.ApplyResources(this.lblTileOverhang, "lblTileOverhang");
			this.lblTileOverhang.Name = "lblTileOverhang";
			// 
			// lblThickness
			// 
			resources.ApplyResources(this.lblThickness, "lblThickness");
			this.lblThickness.Name = "lblThickness";
			// 
			// numCladdingThickness
			// 
			this.numCladdingThickness.BackColor = System.Drawing.Color.Transparent;
			this.numCladdingThickness.DecimalPlaces = -4;
			resources.ApplyResources(this.numCladdingThickness, "numCladdingThickness");
			this.numCladdingThickness.MaxValue = 1D;
			this.numCladdingThickness.MinValue = 0.001D;
			this.numCladdingThickness.Name = "numCladdingThickness";
			this.numCladdingThickness.Value = 0.01D;
			this.numCladdingThickness.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// pnlValleyFlash
			// 
			this.pnlValleyFlash.Controls.Add(this.lblDeeping);
			this.pnlValleyFlash.Controls.Add(this.numValleyFlushingThickness);
			this.pnlValleyFlash.Controls.Add(this.lblValleyflashingCutOutWidth);
			this.pnlValleyFlash.Controls.Add(this.numValleyFlushingWidth);
			this.pnlValleyFlash.Controls.Add(this.lblDepthValleyFlashin);
			this.pnlValleyFlash.Controls.Add(this.numValleyFlushingOffset);
			resources.ApplyResources(this.pnlValleyFlash, "pnlValleyFlash");
			this.pnlValleyFlash.Name = "pnlValleyFlash";
			// 
			// lblDeeping
			// 
			resources.ApplyResources(this.lblDeeping, "lblDeeping");
			this.lblDeeping.Name = "lblDeeping";
			// 
			// numValleyFlushingThickness
			// 
			this.numValleyFlushingThickness.BackColor = System.Drawing.Color.Transparent;
			this.numValleyFlushingThickness.DecimalPlaces = -4;
			resources.ApplyResources(this.numValleyFlushingThickness, "numValleyFlushingThickness");
			this.numValleyFlushingThickness.MaxValue = 0.05D;
			this.numValleyFlushingThickness.MinValue = 0.001D;
			this.numValleyFlushingThickness.Name = "numValleyFlushingThickness";
			this.numValleyFlushingThickness.Value = 0.01D;
			this.numValleyFlushingThickness.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// lblValleyflashingCutOutWidth
			// 
			resources.ApplyResources(this.lblValleyflashingCutOutWidth, "lblValleyflashingCutOutWidth");
			this.lblValleyflashingCutOutWidth.Name = "lblValleyflashingCutOutWidth";
			// 
			// numValleyFlushingWidth
			// 
			this.numValleyFlushingWidth.BackColor = System.Drawing.Color.Transparent;
			this.numValleyFlushingWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numValleyFlushingWidth, "numValleyFlushingWidth");
			this.numValleyFlushingWidth.MaxValue = 0.5D;
			this.numValleyFlushingWidth.MinValue = 0.01D;
			this.numValleyFlushingWidth.Name = "numValleyFlushingWidth";
			this.numValleyFlushingWidth.Value = 0.5D;
			this.numValleyFlushingWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// lblDepthValleyFlashin
			// 
			resources.ApplyResources(this.lblDepthValleyFlashin, "lblDepthValleyFlashin");
			this.lblDepthValleyFlashin.Name = "lblDepthValleyFlashin";
			// 
			// numValleyFlushingOffset
			// 
			this.numValleyFlushingOffset.BackColor = System.Drawing.Color.Transparent;
			this.numValleyFlushingOffset.DecimalPlaces = -4;
			resources.ApplyResources(this.numValleyFlushingOffset, "numValleyFlushingOffset");
			this.numValleyFlushingOffset.MaxValue = 0.1D;
			this.numValleyFlushingOffset.Name = "numValleyFlushingOffset";
			this.numValleyFlushingOffset.Value = 0.1D;
			this.numValleyFlushingOffset.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// pnlVergeTiles
			// 
			this.pnlVergeTiles.Controls.Add(this.numVergeTilesHeight);
			this.pnlVergeTiles.Controls.Add(this.lblHeightVergeTiles);
			this.pnlVergeTiles.Controls.Add(this.lblWidthVergeTiles);
			this.pnlVergeTiles.Controls.Add(this.numVergeTilesWidth);
			resources.ApplyResources(this.pnlVergeTiles, "pnlVergeTiles");
			this.pnlVergeTiles.Name = "pnlVergeTiles";
			// 
			// numVergeTilesHeight
			// 
			this.numVergeTilesHeight.BackColor = System.Drawing.Color.Transparent;
			this.numVergeTilesHeight.DecimalPlaces = -4;
			resources.ApplyResources(this.numVergeTilesHeight, "numVergeTilesHeight");
			this.numVergeTilesHeight.MaxValue = 1.5D;
			this.numVergeTilesHeight.MinValue = 0.01D;
			this.numVergeTilesHeight.Name = "numVergeTilesHeight";
			this.numVergeTilesHeight.Value = 0.1D;
			this.numVergeTilesHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// lblHeightVergeTiles
			// 
			resources.ApplyResources(this.lblHeightVergeTiles, "lblHeightVergeTiles");
			this.lblHeightVergeTiles.Name = "lblHeightVergeTiles";
			// 
			// lblWidthVergeTiles
			// 
			resources.ApplyResources(this.lblWidthVergeTiles, "lblWidthVergeTiles");
			this.lblWidthVergeTiles.Name = "lblWidthVergeTiles";
			// 
			// numVergeTilesWidth
			// 
			this.numVergeTilesWidth.BackColor = System.Drawing.Color.Transparent;
			this.numVergeTilesWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numVergeTilesWidth, "numVergeTilesWidth");
			this.numVergeTilesWidth.MaxValue = 0.5D;
			this.numVergeTilesWidth.MinValue = 0.01D;
			this.numVergeTilesWidth.Name = "numVergeTilesWidth";
			this.numVergeTilesWidth.Value = 0.1D;
			this.numVergeTilesWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.numGutterOverhang);
			this.panel1.Controls.Add(this.lblVerge);
			this.panel1.Controls.Add(this.lblGutter);
			this.panel1.Controls.Add(this.numVergeOverhang);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// numGutterOverhang
			// 
			this.numGutterOverhang.BackColor = System.Drawing.Color.Transparent;
			this.numGutterOverhang.DecimalPlaces = -4;
			resources.ApplyResources(this.numGutterOverhang, "numGutterOverhang");
			this.numGutterOverhang.MaxValue = 0.15D;
			this.numGutterOverhang.Name = "numGutterOverhang";
			this.numGutterOverhang.Value = 0.1D;
			this.numGutterOverhang.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// lblVerge
			// 
			resources.ApplyResources(this.lblVerge, "lblVerge");
			this.lblVerge.Name = "lblVerge";
			// 
			// lblGutter
			// 
			resources.ApplyResources(this.lblGutter, "lblGutter");
			this.lblGutter.Name = "lblGutter";
			// 
			// numVergeOverhang
			// 
			this.numVergeOverhang.BackColor = System.Drawing.Color.Transparent;
			this.numVergeOverhang.DecimalPlaces = -4;
			resources.ApplyResources(this.numVergeOverhang, "numVergeOverhang");
			this.numVergeOverhang.MaxValue = 0.15D;
			this.numVergeOverhang.Name = "numVergeOverhang";
			this.numVergeOverhang.Value = 0.15D;
			this.numVergeOverhang.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// pnlGuttering
			// 
			this.pnlGuttering.Controls.Add(this.lblGutterOffset);
			this.pnlGuttering.Controls.Add(this.numGutterOffset);
			this.pnlGuttering.Controls.Add(this.lblGutterDiameter);
			this.pnlGuttering.Controls.Add(this.numGutterDiameter);
			resources.ApplyResources(this.pnlGuttering, "pnlGuttering");
			this.pnlGuttering.Name = "pnlGuttering";
			// 
			// lblGutterOffset
			// 
			resources.ApplyResources(this.lblGutterOffset, "lblGutterOffset");
			this.lblGutterOffset.Name = "lblGutterOffset";
			// 
			// numGutterOffset
			// 
			this.numGutterOffset.BackColor = System.Drawing.Color.Transparent;
			this.numGutterOffset.DecimalPlaces = -4;
			resources.ApplyResources(this.numGutterOffset, "numGutterOffset");
			this.numGutterOffset.MaxValue = 0.5D;
			this.numGutterOffset.Name = "numGutterOffset";
			this.numGutterOffset.Value = 0.15D;
			this.numGutterOffset.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// lblGutterDiameter
			// 
			resources.ApplyResources(this.lblGutterDiameter, "lblGutterDiameter");
			this.lblGutterDiameter.Name = "lblGutterDiameter";
			// 
			// numGutterDiameter
			// 
			this.numGutterDiameter.BackColor = System.Drawing.Color.Transparent;
			this.numGutterDiameter.DecimalPlaces = -4;
			resources.ApplyResources(this.numGutterDiameter, "numGutterDiameter");
			this.numGutterDiameter.MaxValue = 0.5D;
			this.numGutterDiameter.MinValue = 0.01D;
			this.numGutterDiameter.Name = "numGutterDiameter";
			this.numGutterDiameter.Value = 0.15D;
			this.numGutterDiameter.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// pnlRidgeTiles
			// 
			this.pnlRidgeTiles.Controls.Add(this.lblRidgeTilesDiameter);
			this.pnlRidgeTiles.Controls.Add(this.numRidgeTilesDiameter);
			resources.ApplyResources(this.pnlRidgeTiles, "pnlRidgeTiles");
			this.pnlRidgeTiles.Name = "pnlRidgeTiles";
			// 
			// lblRidgeTilesDiameter
			// 
			resources.ApplyResources(this.lblRidgeTilesDiameter, "lblRidgeTilesDiameter");
			this.lblRidgeTilesDiameter.Name = "lblRidgeTilesDiameter";
			// 
			// numRidgeTilesDiameter
			// 
			this.numRidgeTilesDiameter.BackColor = System.Drawing.Color.Transparent;
			this.numRidgeTilesDiameter.DecimalPlaces = -4;
			resources.ApplyResources(this.numRidgeTilesDiameter, "numRidgeTilesDiameter");
			this.numRidgeTilesDiameter.MaxValue = 0.5D;
			this.numRidgeTilesDiameter.MinValue = 0.01D;
			this.numRidgeTilesDiameter.Name = "numRidgeTilesDiameter";
			this.numRidgeTilesDiameter.Value = 0.1D;
			this.numRidgeTilesDiameter.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// RoofCladdingPropertiesPage
			// 
			this.Controls.Add(this.grpSettings);
			this.Name = "RoofCladdingPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.grpSettings)).EndInit();
			this.grpSettings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numCladdingThickness)).EndInit();
			this.pnlValleyFlash.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numValleyFlushingThickness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numValleyFlushingWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numValleyFlushingOffset)).EndInit();
			this.pnlVergeTiles.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numVergeTilesHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numVergeTilesWidth)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numGutterOverhang)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numVergeOverhang)).EndInit();
			this.pnlGuttering.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numGutterOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numGutterDiameter)).EndInit();
			this.pnlRidgeTiles.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numRidgeTilesDiameter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Public methods

		/// <summary>
		/// called when a page is activated (visible)
		/// NOTE: use this method to update the current page
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="psea"></param>
		public override void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
		{
			// call the base method
			base.OnPageActivated(sender, psea);

			// set the dialog data
			UpdateDialogData(false);
		}

		/// <summary>
		/// update the dialog data
		/// </summary>
		/// <param name="updateDialogData">false = set data from the dialog, true = get data for the dialog</param>
		/// <returns></returns>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Guard against re-entry: writing values into the editors and checkboxes below can
			// raise change events that call back into this method, so a nested call returns
			// NoUpdate instead of copying half-updated values.
			if (updatingDialogData)
				return UpdateDialogDataResult.NoUpdate;

			// Set before any control is written, so change events raised by the assignments below
			// hit the guard.
			updatingDialogData = true;

			// A missing or wrong Data object, or missing CladdingProps, returns Error and leaves
			// both the controls and the props unchanged.
			RoofStyleBaseProperties roofStyleProps = Data as RoofStyleBaseProperties;
			if (roofStyleProps == null)
			{
				// The guard flag has to be cleared on every early return, or every later call
				// would return NoUpdate and the page would stop syncing.
				updatingDialogData = false;
				return UpdateDialogDataResult.Error;
			}
			// The cladding values live in a sub-object of the roof style, so a style without one
			// cannot be shown.
			RoofCladdingProperties props = roofStyleProps.CladdingProps;
			if (props == null)
			{
				updatingDialogData = false;
				return UpdateDialogDataResult.Error;
			}

			// Assigned in both branches before the shared panel update at the end.
			UpdateDialogDataResult rslt;

			// false copies props into the controls and reports DataInController; true copies the
			// controls back into props and reports Updated.
			if (!updateDialogData)
			{
				// Each editor has Min and Max limits, for example thickness 0.001 to 1 and valley
				// flashing thickness 0.001 to 0.05, so the editor may not show a stored value
				// exactly.
				numCladdingThickness.Value = props.CladdingThickness;
				numGutterOverhang.Value = props.GutterOverhang;
				numVergeOverhang.Value = props.VergeOverhang;
				cboWithGutter.Checked = props.WithGuttering;
				pnlRidgeTiles.Enabled = cboWithGutter.Checked;
				numGutterDiameter.Value = props.GutterDiameter;
				numGutterOffset.Value = props.GutterOffset;
				// Feature sizes are loaded whether or not the feature is checked, so ticking a
				// checkbox later shows the stored sizes rather than the designer defaults.
				cboWithVergeTiles.Checked = props.WithVergeTiles;
				numVergeTilesWidth.Value = props.VergeTilesWidth;
				numVergeTilesHeight.Value = props.VergeTilesHeight;
				cboWithRidgeTiles.Checked = props.WithRidgeTiles;
				numRidgeTilesDiameter.Value = props.RidgeTilesDiameter;
				cboWithValleyFlashing.Checked = props.WithValleyFlashing;
				numValleyFlushingWidth.Value = props.ValleyFlushingWidth;
				numValleyFlushingOffset.Value = props.ValleyFlushingOffset;
				numValleyFlushingThickness.Value = props.ValleyFlushingThickness;

				// dormer windows get their properties from the roof gable, therefore some can't be edited
				DormerBaseProperties dormerBaseProps = roofStyleProps as DormerBaseProperties;
				// The cast gives null for ordinary roof styles, which keep their own editable
				// thickness.
				if (dormerBaseProps != null)
				{
					RoofStyleProperties parentRoofProps = dormerBaseProps.ParentRoofProperties;
					if (parentRoofProps != null)
					{
						// Dormers take their thickness from the parent roof, so the dormer's own
						// value loaded above is overwritten and the editor is locked. If no parent
						// is set, the dormer's own value stays editable.
						numCladdingThickness.Value = parentRoofProps.CladdingProps.CladdingThickness;
						numCladdingThickness.Enabled = false;
					}
				}

				// Tells the caller that the controls now hold the data, as opposed to the props
				// having changed.
				rslt = UpdateDialogDataResult.DataInController;
			}
			else
			{
				// The dormer's thickness editor holds the parent's value, so saving copies that
				// value into the dormer's own props.
				props.CladdingThickness = numCladdingThickness.Value;
				// Every value is copied even when its feature is unchecked, so a disabled gutter
				// or verge tile keeps its last edited sizes in the props.
				props.GutterOverhang = numGutterOverhang.Value;
				props.VergeOverhang = numVergeOverhang.Value;
				props.WithGuttering = cboWithGutter.Checked;
				props.GutterDiameter = numGutterDiameter.Value;
				props.GutterOffset = numGutterOffset.Value;
				props.WithVergeTiles = cboWithVergeTiles.Checked;
				props.VergeTilesWidth = numVergeTilesWidth.Value;
				props.VergeTilesHeight = numVergeTilesHeight.Value;
				props.WithRidgeTiles = cboWithRidgeTiles.Checked;
				props.RidgeTilesDiameter = numRidgeTilesDiameter.Value;
				props.WithValleyFlashing = cboWithValleyFlashing.Checked;
				props.ValleyFlushingWidth = numValleyFlushingWidth.Value;
				props.ValleyFlushingOffset = numValleyFlushingOffset.Value;
				props.ValleyFlushingThickness = numValleyFlushingThickness.Value;

				// Reports that props were changed from the controls.
				rslt = UpdateDialogDataResult.Updated;
			}

			// some panels are enables/disabled depending on props
			pnlVergeTiles.Enabled = cboWithVergeTiles.Checked;
			// In the load path the checkboxes mirror the props, and in the save path they reflect
			// the user's choice. For example, with WithVergeTiles false, the verge tile width and
			// height editors are greyed out, but their values are still saved.
			pnlRidgeTiles.Enabled = cboWithRidgeTiles.Checked;
			pnlValleyFlash.Enabled = cboWithValleyFlashing.Checked;
			pnlGuttering.Enabled = cboWithGutter.Checked;

			// Cleared only after all control writes, so the next activation or save is processed
			// normally.
			updatingDialogData = false;
			return rslt;
		}

		/// <summary>
		/// we need to call initialize controls when the page is created
		/// </summary>
		public override void PostInitialize()
		{
			// Base initialization runs first, then the controls are built. This is the deferred
			// step for pages created with preInitialize set to true.
			base.PostInitialize();

			// Builds the controls after the base class has finished its own setup.
			InitializeControls();
		}

		/// <summary>
		/// Builds the controls; the pre-initializing constructor leaves this to PostInitialize.
		/// </summary>
		private void InitializeControls()
		{
			// The designer method is kept in its own wrapper, so both the constructor and
			// PostInitialize share one entry point.
			InitializeComponent();
		}
		#endregion

		#region Private methods / Private members

		UltraGroupBox grpSettings;
		Label lblThickness;
		Label lblVerge;
		CheckBox cboWithGutter;
		Label lblTileOverhang;
		Label lblGutterDiameter;
		Label lblGutterOffset;
		CheckBox cboWithVergeTiles;
		Label lblWidthVergeTiles;
		Label lblHeightVergeTiles;
		CheckBox cboWithRidgeTiles;
		Label lblRidgeTilesDiameter;
		CheckBox cboWithValleyFlashing;
		Label lblValleyflashingCutOutWidth;
		Label lblDepthValleyFlashin;
		Panel pnlValleyFlash;
		Label lblDeeping;
		Panel pnlVergeTiles;
		/// <summary>
		/// Holds the gutter and verge overhang editors. It has no checkbox of its own and is never
		/// disabled here.
		/// </summary>
		Panel panel1;
		Panel pnlGuttering;
		Panel pnlRidgeTiles;
		/// <summary>
		/// Locked with the parent's value when the data is a dormer that has a parent roof.
		/// </summary>
		NumericEditor numCladdingThickness;
		private Label lblGutter;		
		private NumericEditor numGutterOverhang;
		private NumericEditor numVergeOverhang;
		private NumericEditor numGutterOffset;
		private NumericEditor numGutterDiameter;
		private NumericEditor numVergeTilesHeight;
		private NumericEditor numVergeTilesWidth;
		private NumericEditor numRidgeTilesDiameter;
		private NumericEditor numValleyFlushingThickness;
		private NumericEditor numValleyFlushingOffset;
		private NumericEditor numValleyFlushingWidth;
		/// <summary>
		/// Uses DropDownList style, so only listed entries can be chosen and no free text can be
		/// typed.
		/// </summary>
		private ComboBox cboCladdingTypes;
		private Label lblCladdingType;
		/// <summary>
		/// Disposed in Dispose only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion

	}
}
