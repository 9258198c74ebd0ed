/*
 * Lets a dialog edit a form-height point through three numeric editors bound to Point.x, Point.y
 * and Point.z, and binds the label's TextData to the text selector when the page is initialized.
 * UpdateDialogData moves values between the properties object in Data and the editors, in the
 * direction its flag chooses. A re-entry flag stops the editors' ValueChanged events from starting
 * a second transfer partway through.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;

using Infragistics.Win.Misc;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Text;

namespace Brivelin.Plugins.Terrain
{
    /// <summary>
    /// Dialog page for TerrainFormHeightPointProperties. It edits the point's x, y and height (z)
    /// and the label's text data.
    /// </summary>
    public class TerrainFormHeightPointPropertiesPage : CyUserDialogPage
    {
        private UltraGroupBox grpDimensions;

        /// <summary>
        /// In the designer, numX and numY take any plan coordinate (-1000000..1000000). numHeight
        /// gets a minimum of -100 and keeps the default maximum of 100.
        /// </summary>
        private NumericEditor numX;
        private Label lblX;
        private NumericEditor numY;
        private Label lblY;
        private NumericEditor numHeight;
        private Label lblHeight;
        private IContainer components;
        private TextDataSelector textDataSelector;
        private Label label1;

        public TerrainFormHeightPointPropertiesPage()
        {
            // InitializeComponent must run first, because SetupHandlers subscribes to editors that
            // exist only after it has created them.
            InitializeComponent();
            SetupHandlers();
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not when called from a
            // finalizer with disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            // Text data is bound only when Data is a form-height point. Any other type leaves the
            // selector unset.
            TerrainFormHeightPointProperties props = Data as TerrainFormHeightPointProperties;
            if (props != null)
            {
                this.textDataSelector.TextData = props.TextProps.TextData;
            }
            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// Example: with Data holding the point (12.5, -3, 4.2), a call with false sets numX to
        /// 12.5, numY to -3 and numHeight to 4.2, then returns InitControls. If the user then types
        /// 5 into numHeight, a call with true stores z = 5 and returns OKCancel.
        /// </summary>
        override protected UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Setting the editors' values raises ValueChanged. A nested call during that returns
            // Cancel instead of loading or storing half-updated values.
            if (updatingDialogData)
                return UpdateDialogDataResult.Cancel;
            updatingDialogData = true;

            TerrainFormHeightPointProperties props = Data as TerrainFormHeightPointProperties;
            // When Data is of another type, the method returns FatalError and changes neither the
            // controls nor the properties.
            if (props == null)
            {
                // The flag must be reset on every exit, or every later update would be cancelled.
                updatingDialogData = false;
                return UpdateDialogDataResult.FatalError;
            }

            // Doing the update
            UpdateDialogDataResult result = UpdateDialogDataResult.New;

            // false loads props into the controls. true writes the controls back into props.
            if (updateDialogData == false)
            {
                numX.Value = props.Point.x;
                numY.Value = props.Point.y;
                numHeight.Value = props.Point.z;
                // The returned value tells the caller which direction of transfer ran.
                result = UpdateDialogDataResult.InitControls;
            }
            else
            {
                // Each component is written into the existing Point one at a time, so the other
                // members of props, including its text settings, are left unchanged.
                props.Point.x = numX.Value;
                props.Point.y = numY.Value;
                props.Point.z = numHeight.Value;
                result = UpdateDialogDataResult.OKCancel;
            }
        
            UpdateHelpIDs();

            updatingDialogData = false;
            return result;
        }

        private void UpdateHelpIDs() { }
        
        private void SetupHandlers()
        {
            // Any change to X, Y or height is reported through VisualParamChanged.
            numHeight.ValueChanged += new EventHandler(VisualParamChanged);
            numY.ValueChanged += new EventHandler(VisualParamChanged);
            numX.ValueChanged += new EventHandler(VisualParamChanged);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerrainFormHeightPointPropertiesPage));
            this.grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
            this.numX = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblX = new System.Windows.Forms.Label();
            this.numY = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblY = new System.Windows.Forms.Label();
            this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblHeight = new System.Windows.Forms.Label();
            this.textDataSelector = new Brivelin.CyGUI.Controls.TextDataSelector();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).BeginInit();
            this.grpDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add(this.label1);
            this.grpDimensions.Controls.Add(this.textDataSelector);
            this.grpDimensions.Controls.Add(this.numX);
            this.grpDimensions.Controls.Add(this.lblX);
            this.grpDimensions.Controls.Add(this.numY);
            this.grpDimensions.Controls.Add(this.lblY);
            this.grpDimensions.Controls.Add(this.numHeight);
            this.grpDimensions.Controls.Add(this.lblHeight);
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Name = "grpDimensions";
            // 
            // numX
            // 
            this.numX.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numX, "numX");
            this.numX.MaxValue = 1000000D;
            this.numX.MinValue = -1000000D;
            this.numX.Name = "numX";
            this.numX.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Real;
            // 
            // lblX
            // 
            resources.ApplyResources(this.lblX, "lblX");
            this.lblX.Name = "lblX";
            // 
            // numY
            // 
            this.numY.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numY, "numY");
            this.numY.MaxValue = 1000000D;
            this.numY.MinValue = -1000000D;
            this.numY.Name = "numY";
            this.numY.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Real;
            // 
            // lblY
            // 
            resources.ApplyResources(this.lblY, "lblY");
            this.lblY.Name = "lblY";
            // 
            // numHeight
            // 
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.MinValue = -100D;
            this.numHeight.Name = "numHeight";
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Real;
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
            // 
            // textDataSelector
            // 
            resources.ApplyResources(this.textDataSelector, "textDataSelector");
            this.textDataSelector.Name = "textDataSelector";
            this.textDataSelector.TextPositionControlsEnabled = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // TerrainFormHeightPointPropertiesPage
            // 
            this.Controls.Add(this.grpDimensions);
            this.Name = "TerrainFormHeightPointPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
            this.grpDimensions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
