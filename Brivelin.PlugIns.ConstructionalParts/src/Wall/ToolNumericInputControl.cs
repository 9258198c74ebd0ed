/*
 * A WinForms options panel for entering a run of walls by number: it has length and angle editors,
 * a Left/Center/Right side choice, and buttons to step between walls, close the run, cancel or
 * finish. Each editor change and button click goes to the owning NumInputWallTool, which is read
 * from ParentTool. The tool in turn pushes its current values back through the write-only
 * properties. Whether the close-run button is enabled is worked out at construction and again
 * after each step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyAEC;
using Brivelin.CyGUI.Controls;
using Brivelin.CyAEC.Elements;
using Infragistics.Win.UltraWinEditors;
using Brivelin.CyCore.Tools;


namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    public class ToolNumericInputControl : ToolOptionsControl
    {
        private System.Windows.Forms.Label lblLength;
        private Brivelin.CyGUI.Controls.NumericEditor edtLength;
        private System.Windows.Forms.GroupBox grpReference;
        private System.Windows.Forms.Button btnNext;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optWallSide;
        private System.Windows.Forms.Button btnCancelAll;
        private Brivelin.CyGUI.Controls.NumericEditor edtAngle;
        private System.Windows.Forms.Label lblAngle;
        private System.Windows.Forms.Button btnConstraint;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnPrevious;

        /// <summary>
        /// True only while the constructor runs; optWallSide_ValueChanged is the only code that
        /// reads it.
        /// </summary>
        private bool bInit;

        /// <summary>
        /// With no tool attached, the side stays at the designer default index 1 and the close-run
        /// button's enabled state is never computed.
        /// </summary>
        public ToolNumericInputControl()
            : this(null)
        {

        }

        public ToolNumericInputControl(NumInputWallTool parentTool)
            : base(parentTool)
        {

            // bInit suppresses optWallSide_ValueChanged while the designer defaults and the
            // initial side are applied, so the tool is not sent its own value back.
            bInit = true;
            InitializeComponent();

            // The wall side enum is one-based and the option index zero-based. The items are Left,
            // Center and Right, so side 2 gives index 1, which is Center. The same offset is
            // applied in reverse in optWallSide_ValueChanged.
            if (parentTool != null)
            {
                int wallIndex = (int)parentTool.CurrentWallSide;
                optWallSide.CheckedIndex = wallIndex - 1;
                ConstraintButtonVisibility();
            }
            bInit = false;
        }

        public double CurrentLength
        {
            set
            {
                edtLength.Value = value;
            }
        }
        
        public double CurrentAngle
        {
            set
            {
                edtAngle.Value = value;
            }
        }

        /// <summary>
        /// Sets the index directly; no conversion from the one-based side is done here.
        /// </summary>
        public int WallSideLine
        {
            set
            {
                optWallSide.CheckedIndex = value;
            }

        }


        /// <summary>
        /// Yields null when ParentTool is missing or is another tool type, which is why each event
        /// handler tests it first.
        /// </summary>
        private NumInputWallTool currentInitTool
        {
            get
            {
                return ParentTool as NumInputWallTool;
            }
        }

        /// <summary>
        /// Closing the run needs at least three walls, and it is offered only while the first or
        /// the last wall is current. Example: with 4 walls, indices 0 and 3 enable the button;
        /// indices 1 and 2 disable it.
        /// </summary>
        private void ConstraintButtonVisibility()
        {
            bool bEnable = true;
            if (currentInitTool.OwnerTool.Walls.Count < 3)
                bEnable = false;
            if ((currentInitTool.CurrentIndex > 0) && (currentInitTool.CurrentIndex < currentInitTool.OwnerTool.Walls.Count - 1))
                bEnable = false;
            btnConstraint.Enabled = bEnable;
        }

        private void edtLength_ValueChanging(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The designer gives this editor bounds of 0.01 to 10000 and a length value type.
        /// </summary>
        private void edtLength_ValueChanged(object sender, System.EventArgs e)
        {
            if (currentInitTool != null)
                currentInitTool.SetCurrentLength(edtLength.Value);
        }

        private void edtAngle_ValueChanging(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The designer bounds this editor to plus or minus two pi, with rounding turned off.
        /// </summary>
        private void edtAngle_ValueChanged(object sender, System.EventArgs e)
        {
            if (currentInitTool != null)
                currentInitTool.SetCurrentAngle(edtAngle.Value);
        }

        /// <summary>
        /// Turns the zero-based index back into the one-based side; for example index 2 (Right)
        /// becomes side 3.
        /// </summary>
        private void optWallSide_ValueChanged(object sender, System.EventArgs e)
        {
            if (bInit)
                return;

            if (currentInitTool != null)
                currentInitTool.SetCurrentWallSide((WallSideNumInput)(optWallSide.CheckedIndex + 1));
        }

        /// <summary>
        /// The enabled state is recomputed after stepping because the first-or-last test depends on
        /// the new CurrentIndex.
        /// </summary>
        private void btnNext_Click(object sender, System.EventArgs e)
        {
            if (currentInitTool != null)
                currentInitTool.SetCurrentIndex(true);

            ConstraintButtonVisibility();

            // Focus goes back to the length field after stepping, so the next value can be typed
            // at once.
            edtLength.Focus(); 
        }

        private void btnPrevious_Click(object sender, System.EventArgs e)
        {
            if (currentInitTool != null)
                currentInitTool.SetCurrentIndex(false);

            ConstraintButtonVisibility();

            edtLength.Focus();
        }

        /// <summary>
        /// Enablement is not recomputed here; only stepping and construction refresh it.
        /// </summary>
        private void btnConstraint_Click(object sender, System.EventArgs e)
        {
            if (currentInitTool != null)
                currentInitTool.ConnectLastWithFirst();

            edtLength.Focus();
        }

        /// <summary>
        /// The designer also sets this button's DialogResult to Cancel.
        /// </summary>
        private void btnCancelAll_Click(object sender, System.EventArgs e)
        {
            if (currentInitTool != null)
                currentInitTool.CancelAll();
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (currentInitTool != null)
            {
                // After finishing, the run is cancelled so the tool state is reset; the result of
                // Finish is not checked.
                currentInitTool.Finish(false);
                currentInitTool.CancelAll();
             }
        }

        /// <summary>
        /// Designer-built layout: the texts and positions come from the resource file, and the
        /// BeginInit/EndInit and SuspendLayout/ResumeLayout pairs bracket the setup. The close-run
        /// button is looked up under the key and name btnCloseWalls, not btnConstraint. The OK
        /// button is looked up under btnOK.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolNumericInputControl));
            Infragistics.Win.ValueListItem ValueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem6 = new Infragistics.Win.ValueListItem();
            this.lblLength = new System.Windows.Forms.Label();
            this.edtLength = new Brivelin.CyGUI.Controls.NumericEditor();
            this.grpReference = new System.Windows.Forms.GroupBox();
            this.optWallSide = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnCancelAll = new System.Windows.Forms.Button();
            this.edtAngle = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblAngle = new System.Windows.Forms.Label();
            this.btnConstraint = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.edtLength)).BeginInit();
            this.grpReference.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optWallSide)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAngle)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLength
            // 
            resources.ApplyResources(this.lblLength, "lblLength");
            this.lblLength.Name = "lblLength";
            // 
            // edtLength
            // 
            this.edtLength.BackColor = System.Drawing.Color.Transparent;
            this.edtLength.LabelVisibility = Brivelin.CyGUI.Controls.LabelVisibility.Hidden;
            this.edtLength.LabelWidth = 24;
            resources.ApplyResources(this.edtLength, "edtLength");
            this.edtLength.MaxValue = 10000;
            this.edtLength.MinValue = 0.01;
            this.edtLength.Name = "edtLength";
            this.edtLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.edtLength.ValueChanging += new System.EventHandler(this.edtLength_ValueChanging);
            this.edtLength.ValueChanged += new System.EventHandler(this.edtLength_ValueChanged);
            // 
            // grpReference
            // 
            this.grpReference.Controls.Add(this.optWallSide);
            resources.ApplyResources(this.grpReference, "grpReference");
            this.grpReference.Name = "grpReference";
            this.grpReference.TabStop = false;
            // 
            // optWallSide
            // 
            this.optWallSide.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optWallSide.CheckedIndex = 1;
            ValueListItem4.DataValue = "Left";
            resources.ApplyResources(ValueListItem4, "valueListItem4");
            ValueListItem5.DataValue = "Center";
            resources.ApplyResources(ValueListItem5, "valueListItem5");
            ValueListItem6.DataValue = "Right";
            resources.ApplyResources(ValueListItem6, "valueListItem6");
            this.optWallSide.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            ValueListItem4,
            ValueListItem5,
            ValueListItem6});
            this.optWallSide.ItemSpacingVertical = 4;
            resources.ApplyResources(this.optWallSide, "optWallSide");
            this.optWallSide.Name = "optWallSide";
            this.optWallSide.ValueChanged += new System.EventHandler(this.optWallSide_ValueChanged);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            resources.ApplyResources(this.btnPrevious, "btnPrevious");
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnCancelAll
            // 
            this.btnCancelAll.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancelAll, "btnCancelAll");
            this.btnCancelAll.Name = "btnCancelAll";
            this.btnCancelAll.Click += new System.EventHandler(this.btnCancelAll_Click);
            // 
            // edtAngle
            // 
            this.edtAngle.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.edtAngle, "edtAngle");
            this.edtAngle.LabelVisibility = Brivelin.CyGUI.Controls.LabelVisibility.Hidden;
            this.edtAngle.LabelWidth = 24;
            this.edtAngle.MaxValue = 6.2831853071795862;
            this.edtAngle.MinValue = -6.2831853071795862;
            this.edtAngle.Name = "edtAngle";
            this.edtAngle.RoundValue = false;
            this.edtAngle.Tag = "";
            this.edtAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
            this.edtAngle.ValueChanging += new System.EventHandler(this.edtAngle_ValueChanging);
            this.edtAngle.ValueChanged += new System.EventHandler(this.edtAngle_ValueChanged);
            // 
            // lblAngle
            // 
            resources.ApplyResources(this.lblAngle, "lblAngle");
            this.lblAngle.Name = "lblAngle";
            // 
            // btnConstraint
            // 
            resources.ApplyResources(this.btnConstraint, "btnCloseWalls");
            this.btnConstraint.Name = "btnCloseWalls";
            this.btnConstraint.Click += new System.EventHandler(this.btnConstraint_Click);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOK");
            this.btnOk.Name = "btnOK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ToolNumericInputControl
            // 
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnConstraint);
            this.Controls.Add(this.edtAngle);
            this.Controls.Add(this.lblAngle);
            this.Controls.Add(this.btnCancelAll);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.grpReference);
            this.Controls.Add(this.edtLength);
            this.Controls.Add(this.lblLength);
            this.Name = "ToolNumericInputControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.edtLength)).EndInit();
            this.grpReference.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optWallSide)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAngle)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
