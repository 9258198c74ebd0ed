/*
 * A property page that edits a support's width, depth, height, auto or fixed height choice, line
 * style, material and texture transform, all held in a BaseSupportProperties object found in Data.
 * OnInitDialogPage hands the materials, line properties and texture transform to their selector
 * controls. UpdateDialogData copies the four dimension values in one direction or the other,
 * guarded by updatingDialogData. Edits in the numeric fields, the auto-height option and the line
 * preview go to the base page's non-visual change handler, while material and texture changes go
 * to their own base handlers. After each transfer, the fixed-height option and the height field
 * are brought in line with the auto-height option.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Support;
using Brivelin.CyAEC.Materials;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Windows.Forms;

namespace Brivelin.PlugIns.ConstructionalParts.Support
{
    /// <summary>
    /// CyUserControl to handle support properties.
    /// </summary>
    public class SupportPropertyPage : CyUserDialogPage
    {
        /// <summary>
        /// Receives support.LineProps in OnInitDialogPage; edits made in it are reported as
        /// non-visual parameter changes.
        /// </summary>
        LinePropertiesPreview leftColLineStyle;
        private System.ComponentModel.Container cmpContainer = null;
        private System.Windows.Forms.GroupBox grpDimensions;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.Label lblDepth;
        private Brivelin.CyGUI.Controls.NumericEditor edtWidth;
        private Brivelin.CyGUI.Controls.NumericEditor edtDepth;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.GroupBox grpRepresentation;
        private System.Windows.Forms.Label lblLineProperties;
        private Brivelin.CyGUI.Controls.NumericEditor edtHeight;
        private System.Windows.Forms.Label lblHeightFixed;
        private System.Windows.Forms.RadioButton optHeightFixed;
        private System.Windows.Forms.RadioButton optHeightAuto;
        private CyCore.Graphics3D.TextureTransformSelector textureTransformSelector;
        private AECMaterialSelector aecMaterialSelector;

        public SupportPropertyPage()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent so the controls exist; the line style is wired
            // in the designer code.
            this.edtWidth.ValueChanged += new EventHandler( base.OnNonVisualParamChanged );
            this.edtDepth.ValueChanged += new EventHandler( base.OnNonVisualParamChanged );
            this.edtHeight.ValueChanged += new EventHandler( base.OnNonVisualParamChanged );
            // Only the auto option is watched, because both radio buttons sit in grpDimensions and
            // checking the fixed one unchecks this one and raises the same event.
            this.optHeightAuto.CheckedChanged += new EventHandler( base.OnNonVisualParamChanged );
            this.aecMaterialSelector.MaterialChanged += new EventHandler( base.OnMaterialChanged );
            this.textureTransformSelector.TextureTransformed += new EventHandler( base.OnTextureTransformed );
        }
        
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( cmpContainer != null )
                {
                    cmpContainer.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        protected override void OnInitDialogPage( Object sender, CyInitDialogEventArgs e )
        {
            BaseSupportProperties support = Data as BaseSupportProperties;
            if ( support != null )
            {
                // With no materials, the selector keeps its own initial state.
                if ( support.Materials.Count > 0 )
                {
                    // Selection starts at index 0, the first material in the list.
                    aecMaterialSelector.InitializeSelection( support.Materials, 0 );
                }
            }
            if ( support != null )
            {
                leftColLineStyle.LineProperties = support.LineProps;
                textureTransformSelector.TextureTransform = support.TextureTransform;
            }
            base.OnInitDialogPage( sender, e );
        }

        protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
        {
            // This guard stops re-entry, since setting the controls below can raise change events
            // that call back here.
            if ( updatingDialogData )
            {
                // The nested call reports success, so the outer call alone decides the real
                // result.
                return UpdateDialogDataResult.Success;
            }

            BaseSupportProperties support = Data as BaseSupportProperties;
            if ( support == null )
            {
                // Data that is null or of another type leaves both the controls and the flag
                // untouched.
                return UpdateDialogDataResult.Error;
            }

            updatingDialogData = true;

            // Apply values do dialog or vice-vera
            UpdateDialogDataResult result;
            if ( updateDialogData )
            {
                // When true, the controls are written to the data; when false, the data is written
                // to the controls.
                support.AutoHeight = optHeightAuto.Checked;
                // The height is stored even when auto height is checked, so a field value of 2.5
                // still sets Height to 2.5.
                support.Width = edtWidth.Value;
                support.Depth = edtDepth.Value;
                support.Height = edtHeight.Value;
                result = UpdateDialogDataResult.ApplyDialogDataToData;
            }
            else
            {
                optHeightAuto.Checked = support.AutoHeight;
                edtWidth.Value = support.Width;
                edtDepth.Value = support.Depth;
                edtHeight.Value = support.Height;
                result = UpdateDialogDataResult.DataChanged;
            }

            // Update controls
            OptHeightCheckedChanged();

            // Reset flag
            updatingDialogData = false;
            return result;
        }

        private void LeftColLineStylePropertiesChanged( object sender, PropertiesPreviewEventArgs e )
        {
            // The line style change is treated like a numeric edit, so it follows the same change
            // path in the base page.
            OnNonVisualParamChanged( sender, e );
        }

        /// <summary>
        /// Runs after every transfer in either direction: with auto checked, fixed becomes
        /// unchecked and edtHeight is disabled, so a stored height of 3.0 stays visible but cannot
        /// be edited.
        /// </summary>
        private void OptHeightCheckedChanged()
        {
            optHeightFixed.Checked = !optHeightAuto.Checked;
            // A typed height only applies when fixed height is chosen.
            edtHeight.Enabled = optHeightFixed.Checked;
        }

        /// <summary>
        /// Texts and layout come from the resource file by control name; the line preview is looked
        /// up as prvLineProperties rather than by its field name, and the auto-height option starts
        /// checked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SupportPropertyPage ) );
            this.lblLineProperties = new System.Windows.Forms.Label();
            this.leftColLineStyle = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.grpDimensions = new System.Windows.Forms.GroupBox();
            this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.optHeightFixed = new System.Windows.Forms.RadioButton();
            this.optHeightAuto = new System.Windows.Forms.RadioButton();
            this.lblHeight = new System.Windows.Forms.Label();
            this.edtDepth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.edtWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblDepth = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.grpRepresentation = new System.Windows.Forms.GroupBox();
            this.textureTransformSelector = new CyCore.Graphics3D.TextureTransformSelector();
            this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
            this.grpDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
            this.grpRepresentation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLineProperties
            // 
            resources.ApplyResources( this.lblLineProperties, "lblLineProperties" );
            this.lblLineProperties.Name = "lblLineProperties";
            // 
            // leftColLineStyle
            // 
            this.leftColLineStyle.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources( this.leftColLineStyle, "prvLineProperties" );
            this.leftColLineStyle.Name = "prvLineProperties";
            this.leftColLineStyle.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler( this.LeftColLineStylePropertiesChanged );
            // 
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add( this.edtHeight );
            this.grpDimensions.Controls.Add( this.optHeightFixed );
            this.grpDimensions.Controls.Add( this.optHeightAuto );
            this.grpDimensions.Controls.Add( this.lblHeight );
            this.grpDimensions.Controls.Add( this.edtDepth );
            this.grpDimensions.Controls.Add( this.edtWidth );
            this.grpDimensions.Controls.Add( this.lblDepth );
            this.grpDimensions.Controls.Add( this.lblWidth );
            resources.ApplyResources( this.grpDimensions, "grpDimensions" );
            this.grpDimensions.Name = "grpDimensions";
            // 
            // edtHeight
            // 
            this.edtHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources( this.edtHeight, "edtHeight" );
            this.edtHeight.Name = "edtHeight";
            this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // optHeightFixed
            // 
            resources.ApplyResources( this.optHeightFixed, "optHeightFixed" );
            this.optHeightFixed.Name = "optHeightFixed";
            // 
            // optHeightAuto
            // 
            this.optHeightAuto.Checked = true;
            resources.ApplyResources( this.optHeightAuto, "optHeightAuto" );
            this.optHeightAuto.Name = "optHeightAuto";
            this.optHeightAuto.TabStop = true;
            // 
            // lblHeight
            // 
            resources.ApplyResources( this.lblHeight, "lblHeight" );
            this.lblHeight.Name = "lblHeight";
            // 
            // edtDepth
            // 
            this.edtDepth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources( this.edtDepth, "edtDepth" );
            this.edtDepth.Name = "edtDepth";
            this.edtDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // edtWidth
            // 
            this.edtWidth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources( this.edtWidth, "edtWidth" );
            this.edtWidth.Name = "edtWidth";
            this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblDepth
            // 
            resources.ApplyResources( this.lblDepth, "lblDepth" );
            this.lblDepth.Name = "lblDepth";
            // 
            // lblWidth
            // 
            resources.ApplyResources( this.lblWidth, "lblWidth" );
            this.lblWidth.Name = "lblWidth";
            // 
            // grpRepresentation
            // 
            this.grpRepresentation.Controls.Add( this.textureTransformSelector );
            this.grpRepresentation.Controls.Add( this.aecMaterialSelector );
            this.grpRepresentation.Controls.Add( this.lblLineProperties );
            this.grpRepresentation.Controls.Add( this.leftColLineStyle );
            resources.ApplyResources( this.grpRepresentation, "grpRepresentation" );
            this.grpRepresentation.Name = "grpRepresentation";
            // 
            // textureTransformSelector
            // 
            resources.ApplyResources( this.textureTransformSelector, "textureTransformSelector" );
            this.textureTransformSelector.Name = "textureTransformSelector";
            this.textureTransformSelector.TextureTransform = null;
            // 
            // aecMaterialSelector
            // 
            resources.ApplyResources( this.aecMaterialSelector, "aecMaterialSelector" );
            this.aecMaterialSelector.Name = "aecMaterialSelector";
            // 
            // SupportPropertyPage
            // 
            this.Controls.Add( this.grpRepresentation );
            this.Controls.Add( this.grpDimensions );
            this.Name = "SupportPropertyPage";
            resources.ApplyResources( this, "$this" );
            this.grpDimensions.ResumeLayout( false );
            this.grpDimensions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
            this.grpRepresentation.ResumeLayout( false );
            this.grpRepresentation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout( false );
        }
    }
}
