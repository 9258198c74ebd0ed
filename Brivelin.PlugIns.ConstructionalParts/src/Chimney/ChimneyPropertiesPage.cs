/*
 * Edits a chimney properties object held in the page's base Data: its dimensions, height mode,
 * flues, ventilation, symbol, line properties, and outer and per-story inner materials. A page is
 * either built at once or pre-initialized and completed later in PostInitialize, and both paths
 * wire the controls to the base change handlers. OnInitDialogPage fills the material selectors and
 * the story combo once. UpdateDialogData then copies values between the controls and the data in
 * either direction, guarded by the updatingDialogData flag, and finishes by syncing the enabled
 * states. OnFinishingDialogPage checks width and depth against the flues before an OK is allowed
 * to close.
 */
using CyUtil = Brivelin.PrilaZo;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Chimney;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.PrilaZo.IO;

namespace Brivelin.PlugIns.ConstructionalParts.Chimney
{
	/// <summary>
	/// Every handler reads the edited object by casting base.Data to BaseChimneyProperties and does
	/// nothing, or reports Error, when that cast fails.
	/// </summary>
	public class ChimneyPropertiesPage : CyUserDialogPage
	{
		#region GUI-Objekte
		private UltraGroupBox grpGlobale;
		private UltraGroupBox grpDimensions;
		private RadioButton optHeightFixed;
		private RadioButton optHeightAboveRidge;
		private Label lblDepth;
		private Label lblWidth;
		private NumericEditor edtHeightAboveRidge;
		private NumericEditor edtHeightFixed;
		private NumericEditor edtDepth;
		private NumericEditor edtWidth;
		private Label lblHeight;
		private UltraGroupBox grpMaterial;
		private UltraGroupBox grpMaterialOutside;
		private CheckBox chkVentilation;
		private NumericEditor edtFlueDimension;
		private Label lblDiameter;
		private NumericEditor edtRotation;
		private Label lblRotation;
		private UltraGroupBox ultraGroupBox1;
		private CheckBox chkWithSymbol;
		private NumericEditor edtFluesCount;
		private Label label2;
		private AECMaterialSelector aecOuterMaterialSelector;
		private AECMaterialSelector aecInnerMaterialSelector;
		private TextureTransformSelector outerTextureTransformSelector;
		private TextureTransformSelector innerTextureTransformSelector;
		/// <summary>
		/// Preview of the chimney symbol, which is enabled only while chkWithSymbol is checked and
		/// is refilled whenever a symbol file is loaded.
		/// </summary>
		private View2DControl view2DControl;
		private UltraButton btnLoadSymbol;
		private ToolTip tipLoadButton;
		/// <summary>
		/// Holds the story names in building order, so a combo index is also a story index.
		/// </summary>
		private ComboBox cboStories;
		private UltraGroupBox grpInnerMaterials;
		private Label lblSelectStory;
		/// <summary>
		/// When checked, DefaultMaterialStoryID is written as -1 instead of the combo index.
		/// </summary>
		private CheckBox chkAllStories;
		private Label lblLineProperties;
		private LinePropertiesPreview prvLineProperties;
		#endregion GUI-Objekte
		#region Konstruktoren

		/// <summary>
		/// Builds the controls immediately, the same as passing false.
		/// </summary>
		public ChimneyPropertiesPage() : this(false)
		{
		}

		public ChimneyPropertiesPage(bool preInitialize)
		{
			// When pre-initializing, only size and text are read from resources. The controls are
			// built later in PostInitialize.
			if (preInitialize == true)
			{
				this.preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChimneyPropertiesPage));
				// These are the same keys that InitializeComponent applies to the page through
				// ApplyResources(this, "$this"), so a pre-initialized page carries the final size
				// and caption before any control exists.
				this.preInitSize = ((Size)(resources.GetObject("$this.Size")));
				this.preInitText = resources.GetString("$this.Text");
			}
			else
			{
				InitializeComponent();
				ConnectControls();
			}
		}

		/// <summary>
		/// Connects the change events of the controls with the page, so their values reach the
		/// chimney properties.
		/// </summary>
		private void ConnectControls()
		{
			// A single handler instance is shared by all plain value controls. Only
			// optHeightAboveRidge is subscribed because both height options sit in grpDimensions,
			// so toggling one also toggles the other and raises its CheckedChanged.
			EventHandler changed = new EventHandler(base.OnNonVisualParamChanged);
			foreach (NumericEditor editor in new NumericEditor[] { edtWidth, edtDepth, edtHeightFixed, edtHeightAboveRidge, edtRotation, edtFlueDimension, edtFluesCount })
				editor.ValueChanged += changed;
			optHeightAboveRidge.CheckedChanged += changed;
			chkVentilation.CheckedChanged += changed;
			chkWithSymbol.CheckedChanged += changed;
			// Material and texture changes go to their own base handlers rather than the shared
			// value handler.
			aecOuterMaterialSelector.MaterialChanged += new EventHandler(base.OnMaterialChanged);
			aecInnerMaterialSelector.MaterialChanged += new EventHandler(base.OnMaterialChanged);
			outerTextureTransformSelector.TextureTransformed += new EventHandler(base.OnTextureTransformed);
			innerTextureTransformSelector.TextureTransformed += new EventHandler(base.OnTextureTransformed);
		}

		/// <summary>
		/// The components container owns the tooltip, which is created with it in
		/// InitializeComponent, so disposing the container releases the tooltip as well.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion Konstruktoren
		#region Überschriebene Methoden
		/// <summary>
		/// Completes a page built with preInitialize set to true, whose constructor skipped
		/// InitializeComponent and ConnectControls. The base part runs before the controls are
		/// created.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize();
			InitializeComponent();
			ConnectControls();
		}
		#endregion Überschriebene Methoden

		/// <summary>
		/// Runs at the end of every UpdateDialogData pass, in both directions, so the enabled
		/// states always follow the values just written.
		/// </summary>
		private void UpdateToolbarActions()
		{
			// The ridge option is always written as the inverse of the fixed option, and only the
			// chosen height editor stays enabled.
			optHeightAboveRidge.Checked = !optHeightFixed.Checked;
			edtHeightAboveRidge.Enabled = optHeightAboveRidge.Checked;
			edtHeightFixed.Enabled = optHeightFixed.Checked;

			// The symbol preview and its load button follow the symbol checkbox.
			view2DControl.Enabled = chkWithSymbol.Checked;
			btnLoadSymbol.Enabled = chkWithSymbol.Checked;
			// The story combo is only tied to the all-stories box once there are several stories.
			// Otherwise it stays disabled.
			if (chkAllStories.Enabled == true)
				cboStories.Enabled = !chkAllStories.Checked;
			// A symbol and line properties exclude each other, so the line preview is enabled only
			// when no symbol is used.
			prvLineProperties.Enabled = !chkWithSymbol.Checked;
			lblLineProperties.Enabled = prvLineProperties.Enabled;
		}
		#region überschriebene Ereignisse

		/// <summary>
		/// When Data is not chimney properties, the method returns before calling
		/// base.OnInitDialogPage.
		/// </summary>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			BaseChimneyProperties chimneyProps = base.Data as BaseChimneyProperties;
			if(chimneyProps == null)
			{
				return;
			}

			// Combo items and selectors are filled while the flag is set, so
			// cboStories_SelectedIndexChanged ignores the SelectedIndex = 0 below.
			updatingDialogData = true;

			// Slot 0 is the outer material and slot 1 is the first inner one. A shorter list
			// leaves the selectors untouched.
			if(chimneyProps.Materials.Count > 0)
			{
				aecOuterMaterialSelector.InitializeSelection(chimneyProps.Materials, 0);
			}
			if(chimneyProps.Materials.Count > 1)
			{
				aecInnerMaterialSelector.InitializeSelection(chimneyProps.Materials, 1);
			}
			// The preview receives the data's line properties object directly.
			prvLineProperties.LineProperties = chimneyProps.LineProps;


			if(chimneyProps.TextureTransformList.Count > 0)
			{
				outerTextureTransformSelector.TextureTransform = chimneyProps.TextureTransformList[0];
			}
			if(chimneyProps.TextureTransformList.Count > 1)
			{
				innerTextureTransformSelector.TextureTransform = chimneyProps.TextureTransformList[1];
			}

			// When the parent is not a chimney, the story controls keep their designer state.
			BaseChimney chimney = chimneyProps.Parent as BaseChimney;
			if(chimney != null)
			{
				// The stories come from the current building of the environment that belongs to
				// the chimney's document.
				CyAEC.Model.BBuilding building = CyAEC.AECManager.GetEnvironment(chimney.Document).CurrentBuilding;
				// The story choice is offered only with more than one story, so with a single
				// story the combo stays empty and disabled.
				if (building.Stories.Count > 1)
				{
					cboStories.Enabled = true;
					lblSelectStory.Enabled = true;
					chkAllStories.Enabled = true;
					for (int i = 0; i < building.Stories.Count; i++)
					{
						cboStories.Items.Add(building.Stories[i].Props.ObjectName);
					}
					// Story 0 maps to slot 0 + 1 = 1, which the inner selector already shows from
					// the code above, so suppressing the handler here loses nothing.
					cboStories.SelectedIndex = 0;
				}
			}

			updatingDialogData = false;
			// The flag is cleared before the base call, so changes made from there are handled
			// normally.
			base.OnInitDialogPage (sender, e);
		}

		/// <summary>
		/// With true, the controls are copied into the data. With false, the data is copied into
		/// the controls. The result reports which direction ran, NothingDone during reentry, or
		/// Error when there is no data.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// This flag stops reentry while values are pushed into the controls, since those
			// changes raise events that call back here.
			if (updatingDialogData == true)
			{
				return UpdateDialogDataResult.NothingDone;
			}

			BaseChimneyProperties chimneyProps = base.Data as BaseChimneyProperties;
			if(chimneyProps == null)
			{
				return UpdateDialogDataResult.Error;
			}
			
			updatingDialogData = true;
			UpdateDialogDataResult result;
			if(updateDialogData == true)
			{
				// -1 means all stories. Otherwise this is the story combo index, which is one less
				// than the material slot it selects.
				chimneyProps.DefaultMaterialStoryID = chkAllStories.Checked ? -1 : cboStories.SelectedIndex;
				chimneyProps.Width = edtWidth.Value;
				chimneyProps.Depth = edtDepth.Value;
				if (optHeightFixed.Checked == true)
				{
					chimneyProps.Height = edtHeightFixed.Value;
					chimneyProps.FixedHeight = true;
				}
				else
				{
					// In ridge mode only RidgeHeight is written and Height keeps its previous
					// value, and the reverse holds for fixed mode.
					chimneyProps.RidgeHeight = edtHeightAboveRidge.Value;
					chimneyProps.FixedHeight = false;
				}
				chimneyProps.Rotation	 = edtRotation.Value;
				chimneyProps.WithVentilation = chkVentilation.Checked;
				chimneyProps.FlueDimension = edtFlueDimension.Value;
				// The count editor allows no decimals and has a minimum of 1, so the cast drops no
				// fraction.
				chimneyProps.FluesCount = (int)edtFluesCount.Value;

				chimneyProps.UseSymbol = chkWithSymbol.Checked;

				result = UpdateDialogDataResult.DialogDataUpdated;
			}
			else
			{
				// Only the fixed option is set from the data. UpdateToolbarActions below then
				// derives the ridge option from it by forcing the two options to be opposites.
				optHeightFixed.Checked = chimneyProps.FixedHeight;
				edtWidth.Value = chimneyProps.Width;
				edtDepth.Value = chimneyProps.Depth;
				edtHeightFixed.Value = chimneyProps.Height;
				edtHeightAboveRidge.Value = chimneyProps.RidgeHeight;
				edtRotation.Value = chimneyProps.Rotation;
				chkVentilation.Checked = chimneyProps.WithVentilation;
				edtFlueDimension.Value = chimneyProps.FlueDimension;
				edtFluesCount.Value = chimneyProps.FluesCount;

				chkWithSymbol.Checked = chimneyProps.UseSymbol;

				result = UpdateDialogDataResult.DialogPageUpdated;
			}

			// This step is shared by both branches, so the height editors and symbol controls
			// match the values just written or read.
			UpdateToolbarActions();
			
			// The flag is cleared only on this path, so an exception in either branch leaves it
			// set.
			updatingDialogData = false;
			return result;
		}

		/// <summary>
		/// Validation runs only when the dialog closes with OK. It checks the values already stored
		/// in the data, not the editors' current text.
		/// </summary>
		protected override void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
		{
			BaseChimneyProperties chimneyProps = base.Data as BaseChimneyProperties;
			if(chimneyProps != null && e.Result == System.Windows.Forms.DialogResult.OK)
			{
				// Saving is refused unless the width strictly exceeds the flues laid side by side
				// plus the ventilation width when ventilation is on. Example: 3 flues of 0.2 with
				// a 0.1 vent need a width above 0.7, so exactly 0.7 is rejected.
				if(chimneyProps.Width <= chimneyProps.FluesCount * chimneyProps.FlueDimension + (chimneyProps.WithVentilation ? chimneyProps.VentilationWidth : 0))
				{
					MessageBox.Show(ResourceHelper.GetString("msgChimneyWidthToSmall"));
					edtWidth.Focus();
					// Setting Cancel keeps the dialog open so the focused editor can be corrected.
					e.Cancel = true;
				}
				else if(chimneyProps.Depth <= chimneyProps.FlueDimension)
				{
					MessageBox.Show(ResourceHelper.GetString("msgChimneyDepthToSmall"));
					edtDepth.Focus();
					e.Cancel = true;
				}
			}
			base.OnFinishingDialogPage (sender, e);
		}
		#endregion überschriebene Ereignisse
		#region GUI-Ereignisse

		/// <summary>
		/// Lets the user pick a symbol file and shows it in the preview. Any exception is logged by
		/// the outer catch.
		/// </summary>
		private void btnLoadSymbol_Click(object sender, System.EventArgs e)
		{
			BaseChimneyProperties chimneyProps = base.Data as BaseChimneyProperties;
			if(chimneyProps == null)
			{
				return;
			}
			try 
			{
				CyOpenFileDialog cyOpenFileDlg = new CyOpenFileDialog(CyFileType.ChimneyFileType);

				// The picker opens in the default folder registered for the chimney file type.
				cyOpenFileDlg.InitialFolder = new FileSystemFolder(IOManager.IORegistry[CyFileType.ChimneyFileType].DefaultPaths.GetDefaultPath());
				if((cyOpenFileDlg.ShowDialog() == DialogResult.OK))
				{
					// The old file is kept so the catch below can restore it before rethrowing to
					// the outer handler.
					var previousFile = chimneyProps.SymbolFile;
					chimneyProps.SymbolFile = cyOpenFileDlg.ChosenFile;

					try
					{
						// The symbol is read after SymbolFile is assigned, so it reflects the chosen
						// file; one that cannot be read leaves the data and the preview unchanged.
						var symbol = chimneyProps.Symbol;
						if (symbol == null)
							throw new CyUtil.BaseInvalidOperationException("The symbol file could not be read.");
						view2DControl.Visible = true;
						view2DControl.ClearView();
						view2DControl.Add(symbol, true);
					}
					catch
					{
						chimneyProps.SymbolFile = previousFile;
						throw;
					}
					// These steps run only after the symbol was read and shown.
					view2DControl.BackColor = this.BackColor;

					// Signals the page change with the click's own sender and arguments.
					OnDialogPageChanged(sender, e);
				}
			}
			catch(Exception ex)
			{
				// Failures while loading a symbol are logged and not shown, and the page stays
				// unchanged.
				CyUtil.Logging.Log(this, "btnLoadSymbol_Click", ex, CyUtil.LoggingType.Error);
			}
		}

		private void cboStories_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (updatingDialogData == true)
				return;
			BaseChimneyProperties chimneyProps = base.Data as BaseChimneyProperties;
			if(chimneyProps != null)
			{
				// Story i reads material slot i + 1 because slot 0 holds the outer material. With
				// one material the index is clamped back to 0, which shows the outer material in
				// the inner selector.
				int index = cboStories.SelectedIndex + 1;
				if (index < 0)
					index = 0;
				// Example: with 3 stories and 2 materials, choosing story 2 gives index 3, which
				// is clamped to 1.
				if (index >= chimneyProps.Materials.Count)
					index = chimneyProps.Materials.Count - 1;
				aecInnerMaterialSelector.InitializeSelection(chimneyProps.Materials, index);
				// The texture index is clamped against the materials count, not the transform
				// list, so that list must be at least as long as the materials.
				innerTextureTransformSelector.TextureTransform = chimneyProps.TextureTransformList[index];
			}
		}

		/// <summary>
		/// Nothing is redrawn without data or when Symbol returns null.
		/// </summary>
		private void TextureScaleChangedEventHandler(object sender, EventArgs e)
		{
			BaseChimneyProperties chimneyProps = base.Data as BaseChimneyProperties;
			if(chimneyProps != null && chimneyProps.Symbol != null)
			{
				// The symbol is re-added so the preview redraws after a texture scale change.
				view2DControl.Add(chimneyProps.Symbol, true);
			}
		}
		#endregion GUI-Ereignisse
		#region Vom System generierter Code
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChimneyPropertiesPage));
			this.grpGlobale = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblLineProperties = new System.Windows.Forms.Label();
			this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.chkWithSymbol = new System.Windows.Forms.CheckBox();
			this.btnLoadSymbol = new Infragistics.Win.Misc.UltraButton();
			this.view2DControl = new Brivelin.CyCore.V2D.View2DControl();
			this.grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
			this.edtHeightAboveRidge = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtDepth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblDepth = new System.Windows.Forms.Label();
			this.lblWidth = new System.Windows.Forms.Label();
			this.edtHeightFixed = new Brivelin.CyGUI.Controls.NumericEditor();
			this.optHeightFixed = new System.Windows.Forms.RadioButton();
			this.optHeightAboveRidge = new System.Windows.Forms.RadioButton();
			this.lblHeight = new System.Windows.Forms.Label();
			this.edtRotation = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblRotation = new System.Windows.Forms.Label();
			this.grpMaterial = new Infragistics.Win.Misc.UltraGroupBox();
			this.grpInnerMaterials = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkAllStories = new System.Windows.Forms.CheckBox();
			this.lblSelectStory = new System.Windows.Forms.Label();
			this.aecInnerMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
			this.innerTextureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
			this.cboStories = new System.Windows.Forms.ComboBox();
			this.grpMaterialOutside = new Infragistics.Win.Misc.UltraGroupBox();
			this.aecOuterMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
			this.outerTextureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkVentilation = new System.Windows.Forms.CheckBox();
			this.edtFlueDimension = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblDiameter = new System.Windows.Forms.Label();
			this.edtFluesCount = new Brivelin.CyGUI.Controls.NumericEditor();
			this.label2 = new System.Windows.Forms.Label();
			this.tipLoadButton = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.grpGlobale)).BeginInit();
			this.grpGlobale.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).BeginInit();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtHeightAboveRidge)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtDepth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHeightFixed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtRotation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpMaterial)).BeginInit();
			this.grpMaterial.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpInnerMaterials)).BeginInit();
			this.grpInnerMaterials.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.aecInnerMaterialSelector)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpMaterialOutside)).BeginInit();
			this.grpMaterialOutside.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.aecOuterMaterialSelector)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtFlueDimension)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFluesCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpGlobale
			// 
			this.grpGlobale.Controls.Add(this.lblLineProperties);
			this.grpGlobale.Controls.Add(this.prvLineProperties);
			this.grpGlobale.Controls.Add(this.chkWithSymbol);
			this.grpGlobale.Controls.Add(this.btnLoadSymbol);
			this.grpGlobale.Controls.Add(this.view2DControl);
			resources.ApplyResources(this.grpGlobale, "grpRepresentation");
			this.grpGlobale.Name = "grpRepresentation";
			// 
			// lblLineProperties
			// 
			resources.ApplyResources(this.lblLineProperties, "lblLineProperties");
			this.lblLineProperties.Name = "lblLineProperties";
			// 
			// prvLineProperties
			// 
			this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
			this.prvLineProperties.Name = "prvLineProperties";
			// 
			// chkWithSymbol
			// 
			resources.ApplyResources(this.chkWithSymbol, "chkWithSymbol");
			this.chkWithSymbol.Name = "chkWithSymbol";
			// 
			// btnLoadSymbol
			// 
			this.btnLoadSymbol.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
			resources.ApplyResources(this.btnLoadSymbol, "btnLoadSymbol");
			this.btnLoadSymbol.Name = "btnLoadSymbol";
			this.btnLoadSymbol.Click += new System.EventHandler(this.btnLoadSymbol_Click);
			// 
			// view2DControl
			// 
			this.view2DControl.BackColor = System.Drawing.SystemColors.Control;
			this.view2DControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.view2DControl, "view2DControl");
			this.view2DControl.Name = "view2DControl";
			// 
			// grpDimensions
			// 
			this.grpDimensions.Controls.Add(this.edtHeightAboveRidge);
			this.grpDimensions.Controls.Add(this.edtDepth);
			this.grpDimensions.Controls.Add(this.edtWidth);
			this.grpDimensions.Controls.Add(this.lblDepth);
			this.grpDimensions.Controls.Add(this.lblWidth);
			this.grpDimensions.Controls.Add(this.edtHeightFixed);
			this.grpDimensions.Controls.Add(this.optHeightFixed);
			this.grpDimensions.Controls.Add(this.optHeightAboveRidge);
			this.grpDimensions.Controls.Add(this.lblHeight);
			this.grpDimensions.Controls.Add(this.edtRotation);
			this.grpDimensions.Controls.Add(this.lblRotation);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			// 
			// edtHeightAboveRidge
			// 
			this.edtHeightAboveRidge.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtHeightAboveRidge, "edtHeightAboveRidge");
			this.edtHeightAboveRidge.MaxValue = 10D;
			this.edtHeightAboveRidge.Name = "edtHeightAboveRidge";
			this.edtHeightAboveRidge.Value = 1D;
			this.edtHeightAboveRidge.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// edtDepth
			// 
			this.edtDepth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtDepth, "edtDepth");
			this.edtDepth.Name = "edtDepth";
			this.edtDepth.Value = 1D;
			this.edtDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// edtWidth
			// 
			this.edtWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtWidth, "edtWidth");
			this.edtWidth.Name = "edtWidth";
			this.edtWidth.Value = 1D;
			this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lblDepth
			// 
			resources.ApplyResources(this.lblDepth, "lblDepth");
			this.lblDepth.Name = "lblDepth";
			// 
			// lblWidth
			// 
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Name = "lblWidth";
			// 
			// edtHeightFixed
			// 
			this.edtHeightFixed.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtHeightFixed, "edtHeightFixed");
			this.edtHeightFixed.MinValue = 0.01D;
			this.edtHeightFixed.Name = "edtHeightFixed";
			this.edtHeightFixed.Value = 1D;
			this.edtHeightFixed.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// optHeightFixed
			// 
			resources.ApplyResources(this.optHeightFixed, "optHeightFixed");
			this.optHeightFixed.Name = "optHeightFixed";
			// 
			// optHeightAboveRidge
			// 
			this.optHeightAboveRidge.Checked = true;
			resources.ApplyResources(this.optHeightAboveRidge, "optHeightAboveRidge");
			this.optHeightAboveRidge.Name = "optHeightAboveRidge";
			this.optHeightAboveRidge.TabStop = true;
			// 
			// lblHeight
			// 
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// 
			// edtRotation
			// 
			this.edtRotation.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtRotation, "edtRotation");
			this.edtRotation.MaxValue = 6.283185D;
			this.edtRotation.Name = "edtRotation";
			this.edtRotation.Value = 1D;
			this.edtRotation.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
			// 
			// lblRotation
			// 
			resources.ApplyResources(this.lblRotation, "lblRotation");
			this.lblRotation.Name = "lblRotation";
			// 
			// grpMaterial
			// 
			this.grpMaterial.Controls.Add(this.grpInnerMaterials);
			this.grpMaterial.Controls.Add(this.grpMaterialOutside);
			resources.ApplyResources(this.grpMaterial, "grpMaterial");
			this.grpMaterial.Name = "grpMaterial";
			// 
			// grpInnerMaterials
			// 
			this.grpInnerMaterials.Controls.Add(this.chkAllStories);
			this.grpInnerMaterials.Controls.Add(this.lblSelectStory);
			this.grpInnerMaterials.Controls.Add(this.aecInnerMaterialSelector);
			this.grpInnerMaterials.Controls.Add(this.innerTextureTransformSelector);
			this.grpInnerMaterials.Controls.Add(this.cboStories);
			resources.ApplyResources(this.grpInnerMaterials, "grpInnerMaterials");
			this.grpInnerMaterials.Name = "grpInnerMaterials";
			// 
			// chkAllStories
			// 
			resources.ApplyResources(this.chkAllStories, "chkAllStories");
			this.chkAllStories.Name = "chkAllStories";
			// 
			// lblSelectStory
			// 
			resources.ApplyResources(this.lblSelectStory, "lblSelectStory");
			this.lblSelectStory.Name = "lblSelectStory";
			// 
			// aecInnerMaterialSelector
			// 
			resources.ApplyResources(this.aecInnerMaterialSelector, "aecInnerMaterialSelector");
			this.aecInnerMaterialSelector.Name = "aecInnerMaterialSelector";
			// 
			// innerTextureTransformSelector
			// 
			resources.ApplyResources(this.innerTextureTransformSelector, "innerTextureTransformSelector");
			this.innerTextureTransformSelector.Name = "innerTextureTransformSelector";
			this.innerTextureTransformSelector.TextureTransform = null;
			// 
			// cboStories
			// 
			resources.ApplyResources(this.cboStories, "cboStories");
			this.cboStories.FormattingEnabled = true;
			this.cboStories.Name = "cboStories";
			this.cboStories.SelectedIndexChanged += new System.EventHandler(this.cboStories_SelectedIndexChanged);
			// 
			// grpMaterialOutside
			// 
			this.grpMaterialOutside.Controls.Add(this.aecOuterMaterialSelector);
			this.grpMaterialOutside.Controls.Add(this.outerTextureTransformSelector);
			resources.ApplyResources(this.grpMaterialOutside, "grpMaterialOutside");
			this.grpMaterialOutside.Name = "grpMaterialOutside";
			// 
			// aecOuterMaterialSelector
			// 
			resources.ApplyResources(this.aecOuterMaterialSelector, "aecOuterMaterialSelector");
			this.aecOuterMaterialSelector.Name = "aecOuterMaterialSelector";
			// 
			// outerTextureTransformSelector
			// 
			resources.ApplyResources(this.outerTextureTransformSelector, "outerTextureTransformSelector");
			this.outerTextureTransformSelector.Name = "outerTextureTransformSelector";
			this.outerTextureTransformSelector.TextureTransform = null;
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.chkVentilation);
			this.ultraGroupBox1.Controls.Add(this.edtFlueDimension);
			this.ultraGroupBox1.Controls.Add(this.lblDiameter);
			this.ultraGroupBox1.Controls.Add(this.edtFluesCount);
			this.ultraGroupBox1.Controls.Add(this.label2);
			resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			// 
			// chkVentilation
			// 
			resources.ApplyResources(this.chkVentilation, "chkVentilation");
			this.chkVentilation.Name = "chkVentilation";
			// 
			// edtFlueDimension
			// 
			this.edtFlueDimension.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtFlueDimension, "edtFlueDimension");
			this.edtFlueDimension.MinValue = 0.01D;
			this.edtFlueDimension.Name = "edtFlueDimension";
			this.edtFlueDimension.Value = 1D;
			this.edtFlueDimension.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lblDiameter
			// 
			resources.ApplyResources(this.lblDiameter, "lblDiameter");
			this.lblDiameter.Name = "lblDiameter";
			// 
			// edtFluesCount
			// 
			this.edtFluesCount.BackColor = System.Drawing.Color.Transparent;
			this.edtFluesCount.DecimalPlaces = 0;
			resources.ApplyResources(this.edtFluesCount, "edtFluesCount");
			this.edtFluesCount.MinValue = 1D;
			this.edtFluesCount.Name = "edtFluesCount";
			this.edtFluesCount.Value = 1D;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// ChimneyPropertiesPage
			// 
			this.Controls.Add(this.ultraGroupBox1);
			this.Controls.Add(this.grpMaterial);
			this.Controls.Add(this.grpGlobale);
			this.Controls.Add(this.grpDimensions);
			this.Name = "ChimneyPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.grpGlobale)).EndInit();
			this.grpGlobale.ResumeLayout(false);
			this.grpGlobale.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtHeightAboveRidge)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtDepth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHeightFixed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtRotation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpMaterial)).EndInit();
			this.grpMaterial.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpInnerMaterials)).EndInit();
			this.grpInnerMaterials.ResumeLayout(false);
			this.grpInnerMaterials.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.aecInnerMaterialSelector)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpMaterialOutside)).EndInit();
			this.grpMaterialOutside.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.aecOuterMaterialSelector)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ultraGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtFlueDimension)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFluesCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion Vom System generierter Code

	}
}
