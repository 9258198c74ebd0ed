/*
 * Shows and edits a BaseTerrainProperties object held in Data through a dialog page of numeric
 * editors, material selectors, texture transform selectors and a line style preview. The
 * constructor builds the controls and then subscribes to their change events. OnInitDialogPage
 * hands the material list, line properties and both texture transforms to their selectors.
 * UpdateDialogData copies the numeric and check box values in either direction, with a guard flag
 * against reentry. Edits are reported to the base class as visual or non-visual changes, and the
 * two adjust buttons rewrite a texture transform in Data directly.
 */
using System;
using System.Text;
using System.Windows.Forms;

using System.Resources;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Controls;

using Brivelin.CyCore;

using Brivelin.CyMath;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Terrain;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Settings page for a BaseTerrainProperties object held in Data. It covers footprint size,
	/// offset, height, segment count, base and top materials, texture transforms and outline line
	/// style.
	/// </summary>
	public class BaseTerrainPropertiesPage : CyUserDialogPage
	{
		public BaseTerrainPropertiesPage()
		{
			// Must run first because the handlers attach to controls it creates. It also assigns
			// designer values such as Value 10 and 100 and the checked box before any handler
			// exists, so those assignments raise no change notifications.
			InitializeComponent();
			InitializeEventHandling();
		}
		
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container owns the tooltip, which was created with it, so disposing
			// it releases the tooltip.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Called whether or not disposing is true.
			base.Dispose( disposing );
		}

        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            // The selectors receive the objects held by data, so edits they make act on those
            // objects.
            BaseTerrainProperties data = Data as BaseTerrainProperties;
            // Material index 0 feeds the base selector and index 1 the top selector. With fewer
            // than two materials both selectors keep their designer state.
            if (data != null && data.Materials.Count > 1)
            {
                aecMaterialSelectorBase.InitializeSelection(data.Materials, 0);
                aecMaterialSelectorTop.InitializeSelection(data.Materials, 1);
            }
            if (data != null)
            {
                // When Data is not a BaseTerrainProperties, the three controls keep the state set
                // in InitializeComponent, where both transforms are null.
                prvLineProperties.LineProperties = data.LineProps;
                textureTransformSelectorTop.TextureTransform = data.TextureTransformTop;
                textureTransformSelectorBase.TextureTransform = data.TextureTransformBase;
            }
            // The base call comes after the selectors are filled.
            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// With false, values are copied from props into the editors; with true, from the editors
        /// into props. Setting editor values raises their change events. The updatingDialogData
        /// flag makes any nested call that comes back here return Unchanged, so props are not
        /// overwritten halfway through loading.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (this.updatingDialogData)
            {
                return UpdateDialogDataResult.Unchanged;
            }
            BaseTerrainProperties props = Data as BaseTerrainProperties;
            if (props == null)
            {
                // Failed is returned only when Data is not a BaseTerrainProperties; the flag stays
                // untouched in that case.
                return UpdateDialogDataResult.Failed;
            }
            this.updatingDialogData = true;
            UpdateDialogDataResult result;
            try
            {
                if (!updateDialogData)
                {
                    // Each assignment raises ValueChanged and so a change notification. The
                    // designer ranges are: width and depth 1 to 100000, height at least 0.1, and X
                    // and Y -1000 to 1000.
                    numWidth.Value = props.Width;
                    numDepth.Value = props.Depth;
                    numHeight.Value = props.Height;
                    numX.Value = props.TranslationX;
                    numY.Value = props.TranslationY;
                    // The box is set before UnlockDialogItems reads it below, so the height
                    // editor's enabled state matches the loaded value.
                    chkAutoHeight.Checked = props.AutoHeight;
                    numSegments.Value = props.Segments;
                    result = UpdateDialogDataResult.Synchronized;
                }
                else
                {
                    // Editor values are written back to props in the same order as they were
                    // loaded.
                    props.Width = numWidth.Value;
                    props.Depth = numDepth.Value;
                    props.Height = numHeight.Value;
                    props.TranslationX = numX.Value;
                    props.TranslationY = numY.Value;
                    props.AutoHeight = chkAutoHeight.Checked;
                    // The cast truncates, but numSegments allows no decimals and has a minimum of
                    // 1.
                    props.Segments = (int)numSegments.Value;
                    result = UpdateDialogDataResult.Updated;
                }
                // Runs in both directions, so the height editor's enabled state always follows the
                // auto-height box.
                UnlockDialogItems();
            }
            finally
            {
                // Cleared in finally so that an exception thrown by an assignment cannot leave
                // every later call stuck returning Unchanged.
                this.updatingDialogData = false;
            }
            // The value is always set in try when no exception occurs: Synchronized for loading,
            // Updated for saving.
            return result;
        }
        /// <summary>
        /// Height can only be typed in while automatic height is off.
        /// </summary>
        private void UnlockDialogItems()
        {
            // unlocking 
            numHeight.Enabled = !chkAutoHeight.Checked;
        }
        /// <summary>
        /// Any change to the outline style is reported as a non-visual change.
        /// </summary>
        private void OnPropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            // The sender and arguments from the preview are passed on unchanged.
            this.OnNonVisualParamChanged(sender, e);
        }

        /// <summary>
        /// Fits one texture repeat to the block footprint. Reset comes first so earlier adjustments
        /// do not accumulate. Scale is 1/Width by 1/Depth, and the offset moves the block's lower
        /// corner, shifted by the translation, to the texture origin. With Width 100 and
        /// TranslationX 20: scale 0.01, x offset (-50 - 20) / 100 = -0.7.
        /// </summary>
        private void btnAdjustBase_Click(object sender, EventArgs e)
        {
            // Width, depth and translation are read from Data, not from the editors. Values that
            // came through the editors have a width and depth of at least 1, so the divisions are
            // finite.
            BaseTerrainProperties props = this.Data as BaseTerrainProperties;
            if (props == null)
            {
                return;
            }
            props.TextureTransformBase.Reset();
            props.TextureTransformBase.Scale(1 / props.Width, 1 / props.Depth);
            // Depth 100 with TranslationY 0 gives a y scale of 0.01 and a y offset of (-50 - 0) /
            // 100 = -0.5.
            props.TextureTransformBase.Move(
                (-0.5 * props.Width - props.TranslationX) / props.Width,
                (-0.5 * props.Depth - props.TranslationY) / props.Depth);
            // Sender is the page and the arguments are null, as in the top button.
            OnVisualSubParamChanged(this, null);
        }

        /// <summary>
        /// Same computation as the base button, applied to the top transform; keep the two in step.
        /// </summary>
        private void btnAdjustTop_Click(object sender, EventArgs e)
        {
            BaseTerrainProperties props = this.Data as BaseTerrainProperties;
            if (props == null)
            {
                return;
            }
            // These are the same three steps as the base button, applied to TextureTransformTop.
            props.TextureTransformTop.Reset();
            props.TextureTransformTop.Scale(1 / props.Width, 1 / props.Depth);
            props.TextureTransformTop.Move(
                (-0.5 * props.Width - props.TranslationX) / props.Width,
                (-0.5 * props.Depth - props.TranslationY) / props.Depth);
            OnVisualSubParamChanged(this, null);
        }
        /// <summary>
        /// Size changes and material or texture changes go to the visual handler. Offset, auto
        /// height, segment count and line style go to the non-visual one.
        /// </summary>
        private void InitializeEventHandling()
        {
            // The buttons' Click handlers are wired in InitializeComponent instead, so each event
            // has exactly one subscription.
            this.textureTransformSelectorTop.TextureTransformed += new EventHandler(this.OnVisualSubParamChanged);
            this.aecMaterialSelectorTop.MaterialChanged += new EventHandler(this.OnVisualSubParamChanged);
            this.textureTransformSelectorBase.TextureTransformed += new EventHandler(this.OnVisualSubParamChanged);
            this.aecMaterialSelectorBase.MaterialChanged += new EventHandler(this.OnVisualSubParamChanged);
            this.prvLineProperties.PropertiesChanged += new PropertiesChangedEventHandler(this.OnPropertiesChanged);
            // Moving the footprint with X or Y is reported as non-visual, while width, height and
            // depth below are reported as visual.
            this.numY.ValueChanged += new EventHandler(this.OnNonVisualParamChanged);
            this.numX.ValueChanged += new EventHandler(this.OnNonVisualParamChanged);
            this.numHeight.ValueChanged += new EventHandler(this.OnVisualParamChanged);
            this.numDepth.ValueChanged += new EventHandler(this.OnVisualParamChanged);
            this.numWidth.ValueChanged += new EventHandler(this.OnVisualParamChanged);
            this.chkAutoHeight.CheckedChanged += new EventHandler(this.OnNonVisualParamChanged);
            this.numSegments.ValueChanged += new EventHandler(this.OnNonVisualParamChanged);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Disposed in Dispose. It holds the tooltip, which was created with this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraGroupBox grpRepresentation;
        private Label lblLineProperties;
        private LinePropertiesPreview prvLineProperties;
        private CyCore.Graphics3D.TextureTransformSelector textureTransformSelectorBase;
        private Brivelin.CyAEC.Materials.AECMaterialSelector aecMaterialSelectorBase;
        private Infragistics.Win.Misc.UltraGroupBox grpDimensions;
        private Label lblWidth;
        private Label lblDepth;
        private Label lblHeight;
        private CheckBox chkAutoHeight;
        private Label lblX;
        private Label lblY;
        private Label lblBase;
        private Label lblTop;
        private Brivelin.CyAEC.Materials.AECMaterialSelector aecMaterialSelectorTop;
        private CyCore.Graphics3D.TextureTransformSelector textureTransformSelectorTop;
        /// <summary>
        /// Designer range is 1 to 100000 with a start value of 100. The adjust buttons divide by
        /// the matching property.
        /// </summary>
        private NumericEditor numWidth;
        private NumericEditor numDepth;
        private NumericEditor numHeight;
        private NumericEditor numX;
        private NumericEditor numY;
        private Label lblSegments;
        /// <summary>
        /// Designer settings are zero decimal places, a minimum of 1 and a start value of 10, which
        /// keeps the integer cast in UpdateDialogData exact.
        /// </summary>
        private NumericEditor numSegments;
        private Button btnAdjustBase;
        private Button btnAdjustTop;
        /// <summary>
        /// The two adjust buttons get their tooltip texts from the form's resources.
        /// </summary>
        private ToolTip tooltipTool;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseTerrainPropertiesPage));
            this.grpRepresentation = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnAdjustTop = new System.Windows.Forms.Button();
            this.btnAdjustBase = new System.Windows.Forms.Button();
            this.textureTransformSelectorTop = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
            this.aecMaterialSelectorTop = new Brivelin.CyAEC.Materials.AECMaterialSelector();
            this.lblTop = new System.Windows.Forms.Label();
            this.lblBase = new System.Windows.Forms.Label();
            this.textureTransformSelectorBase = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
            this.aecMaterialSelectorBase = new Brivelin.CyAEC.Materials.AECMaterialSelector();
            this.lblLineProperties = new System.Windows.Forms.Label();
            this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
            this.numSegments = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblSegments = new System.Windows.Forms.Label();
            this.numY = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numX = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numDepth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblY = new System.Windows.Forms.Label();
            this.lblX = new System.Windows.Forms.Label();
            this.chkAutoHeight = new System.Windows.Forms.CheckBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblDepth = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.tooltipTool = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).BeginInit();
            this.grpRepresentation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelectorTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelectorBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).BeginInit();
            this.grpDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSegments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpRepresentation
            // 
            this.grpRepresentation.Controls.Add(this.btnAdjustTop);
            this.grpRepresentation.Controls.Add(this.btnAdjustBase);
            this.grpRepresentation.Controls.Add(this.textureTransformSelectorTop);
            this.grpRepresentation.Controls.Add(this.aecMaterialSelectorTop);
            this.grpRepresentation.Controls.Add(this.lblTop);
            this.grpRepresentation.Controls.Add(this.lblBase);
            this.grpRepresentation.Controls.Add(this.textureTransformSelectorBase);
            this.grpRepresentation.Controls.Add(this.aecMaterialSelectorBase);
            this.grpRepresentation.Controls.Add(this.lblLineProperties);
            this.grpRepresentation.Controls.Add(this.prvLineProperties);
            resources.ApplyResources(this.grpRepresentation, "grpRepresentation");
            this.grpRepresentation.Name = "grpRepresentation";
            // 
            // btnAdjustTop
            // 
            resources.ApplyResources(this.btnAdjustTop, "btnAdjustTop");
            this.btnAdjustTop.Name = "btnAdjustTop";
            this.tooltipTool.SetToolTip(this.btnAdjustTop, resources.GetString("btnAdjustTop.ToolTip"));
            this.btnAdjustTop.UseVisualStyleBackColor = true;
            this.btnAdjustTop.Click += new System.EventHandler(this.btnAdjustTop_Click);
            // 
            // btnAdjustBase
            // 
            resources.ApplyResources(this.btnAdjustBase, "btnAdjustBase");
            this.btnAdjustBase.Name = "btnAdjustBase";
            this.tooltipTool.SetToolTip(this.btnAdjustBase, resources.GetString("btnAdjustBase.ToolTip"));
            this.btnAdjustBase.UseVisualStyleBackColor = true;
            this.btnAdjustBase.Click += new System.EventHandler(this.btnAdjustBase_Click);
            // 
            // textureTransformSelectorTop
            // 
            resources.ApplyResources(this.textureTransformSelectorTop, "textureTransformSelectorTop");
            this.textureTransformSelectorTop.Name = "textureTransformSelectorTop";
            this.textureTransformSelectorTop.TextureTransform = null;
            // 
            // aecMaterialSelectorTop
            // 
            resources.ApplyResources(this.aecMaterialSelectorTop, "aecMaterialSelectorTop");
            this.aecMaterialSelectorTop.Name = "aecMaterialSelectorTop";
            // 
            // lblTop
            // 
            resources.ApplyResources(this.lblTop, "lblTop");
            this.lblTop.Name = "lblTop";
            // 
            // lblBase
            // 
            resources.ApplyResources(this.lblBase, "lblBase");
            this.lblBase.Name = "lblBase";
            // 
            // textureTransformSelectorBase
            // 
            resources.ApplyResources(this.textureTransformSelectorBase, "textureTransformSelectorBase");
            this.textureTransformSelectorBase.Name = "textureTransformSelectorBase";
            this.textureTransformSelectorBase.TextureTransform = null;
            // 
            // aecMaterialSelectorBase
            // 
            resources.ApplyResources(this.aecMaterialSelectorBase, "aecMaterialSelectorBase");
            this.aecMaterialSelectorBase.Name = "aecMaterialSelectorBase";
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
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add(this.numSegments);
            this.grpDimensions.Controls.Add(this.lblSegments);
            this.grpDimensions.Controls.Add(this.numY);
            this.grpDimensions.Controls.Add(this.numX);
            this.grpDimensions.Controls.Add(this.numHeight);
            this.grpDimensions.Controls.Add(this.numDepth);
            this.grpDimensions.Controls.Add(this.numWidth);
            this.grpDimensions.Controls.Add(this.lblY);
            this.grpDimensions.Controls.Add(this.lblX);
            this.grpDimensions.Controls.Add(this.chkAutoHeight);
            this.grpDimensions.Controls.Add(this.lblHeight);
            this.grpDimensions.Controls.Add(this.lblDepth);
            this.grpDimensions.Controls.Add(this.lblWidth);
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Name = "grpDimensions";
            // 
            // numSegments
            // 
            this.numSegments.BackColor = System.Drawing.Color.Transparent;
            this.numSegments.DecimalPlaces = 0;
            resources.ApplyResources(this.numSegments, "numSegments");
            this.numSegments.MinValue = 1;
            this.numSegments.Name = "numSegments";
            this.numSegments.Value = 10;
            // 
            // lblSegments
            // 
            resources.ApplyResources(this.lblSegments, "lblSegments");
            this.lblSegments.Name = "lblSegments";
            // 
            // numY
            // 
            this.numY.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numY, "numY");
            this.numY.MaxValue = ((double)(1000));
            this.numY.MinValue = ((double)(-1000));
            this.numY.Name = "numY";
            this.numY.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthLinear;
            // 
            // numX
            // 
            this.numX.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numX, "numX");
            this.numX.MaxValue = ((double)(1000));
            this.numX.MinValue = ((double)(-1000));
            this.numX.Name = "numX";
            this.numX.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthLinear;
            // 
            // numHeight
            // 
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.MinValue = 0.1;
            this.numHeight.Name = "numHeight";
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthLinear;
            // 
            // numDepth
            // 
            this.numDepth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numDepth, "numDepth");
            this.numDepth.MaxValue = ((double)(100000));
            this.numDepth.MinValue = ((double)(1));
            this.numDepth.Name = "numDepth";
            this.numDepth.Value = ((double)(100));
            this.numDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthLinear;
            // 
            // numWidth
            // 
            this.numWidth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numWidth, "numWidth");
            this.numWidth.MaxValue = ((double)(100000));
            this.numWidth.MinValue = ((double)(1));
            this.numWidth.Name = "numWidth";
            this.numWidth.Value = ((double)(100));
            this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthLinear;
            // 
            // lblY
            // 
            resources.ApplyResources(this.lblY, "lblY");
            this.lblY.Name = "lblY";
            // 
            // lblX
            // 
            resources.ApplyResources(this.lblX, "lblX");
            this.lblX.Name = "lblX";
            // 
            // chkAutoHeight
            // 
            resources.ApplyResources(this.chkAutoHeight, "chkAutoHeight");
            this.chkAutoHeight.Checked = true;
            this.chkAutoHeight.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoHeight.Name = "chkAutoHeight";
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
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
            // BaseTerrainPropertiesPage
            // 
            this.Controls.Add(this.grpRepresentation);
            this.Controls.Add(this.grpDimensions);
            this.Name = "BaseTerrainPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).EndInit();
            this.grpRepresentation.ResumeLayout(false);
            this.grpRepresentation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelectorTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelectorBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
            this.grpDimensions.ResumeLayout(false);
            this.grpDimensions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSegments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
	}
}
