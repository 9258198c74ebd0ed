/*
 * Lets the user type the X/Y offset of the tool's current point from its reference point, and
 * moves the point as the values change. OnToolInit, run on the dialog's InitDialog event, loads
 * the tool's relative translation into numX and numY, saves it in deltaSAV and works out
 * lastScaleY from the reference plane matrix. Edits in numX or numY go through OnDeltaChanged to
 * SetCurrentPoint and are mirrored into numYg. Edits in numYg are divided back into numY. DeltaX
 * and DeltaY give the final values back to the caller.
 */
namespace Brivelin.CyCore.Tools.Relative
{
    using Brivelin.CyCore.Tools.Relative;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyMath;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog for entering a point's X/Y offset from the tool's reference point; numYg mirrors numY
    /// scaled by the reference plane's Y axis length.
    /// </summary>
    public class DlgTranslationsXY : CyDialog
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the starting offset copied in OnToolInit; if that fails or gives no vector, it
        /// keeps its constructed value and the Delta getters compare against that.
        /// </summary>
        protected Vector2 deltaSAV = new Vector2();
        private bool inFocus = false;
        /// <summary>
        /// Starts at 1.0, so until OnToolInit runs numYg simply equals numY; OnToolInit sets it to
        /// 0.0 when the plane's Y axis has no length in XY.
        /// </summary>
        private double lastScaleY = 1.0;
        private Label label2;
        private Label lbX;
        private Label lbY;
        private Label lbYg;
        private Button btToggleRefPoint;
        private Brivelin.CyGUI.Controls.NumericEditor numX;
        private Brivelin.CyGUI.Controls.NumericEditor numY;
        private Brivelin.CyGUI.Controls.NumericEditor numYg;
        protected NestToolPointRelativeTo theTool;

        public DlgTranslationsXY()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// allowToggle only sets whether the reference-point toggle button is visible; theTool is
        /// the tool that every handler moves and redraws.
        /// </summary>
        public DlgTranslationsXY(NestToolPointRelativeTo theTool, bool allowToggle = true)
        {
            this.InitializeComponent();
            this.btToggleRefPoint.Visible = allowToggle;
            this.theTool = theTool;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager manager = new System.ComponentModel.ComponentResourceManager(typeof(Brivelin.CyCore.Tools.Relative.DlgTranslationsXY));
            this.numX = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lbX = new System.Windows.Forms.Label();
            this.lbY = new System.Windows.Forms.Label();
            this.numY = new Brivelin.CyGUI.Controls.NumericEditor();
            this.btToggleRefPoint = new System.Windows.Forms.Button();
            this.lbYg = new System.Windows.Forms.Label();
            this.numYg = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)this.numX).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numY).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numYg).BeginInit();
            base.SuspendLayout();
            this.numX.BackColor = System.Drawing.Color.Transparent;
            manager.ApplyResources(this.numX, "numX");
            this.numX.MaxValue = 10000.0;
            this.numX.MinValue = -10000.0;
            this.numX.Name = "numX";
            this.numX.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numX.ValueChanged += new System.EventHandler(this.OnDeltaChanged);
            this.numX.Enter += new System.EventHandler(this.OnControlEnter);
            manager.ApplyResources(this.lbX, "lbX");
            this.lbX.Name = "lbX";
            manager.ApplyResources(this.lbY, "lbY");
            this.lbY.Name = "lbY";
            this.numY.BackColor = System.Drawing.Color.Transparent;
            manager.ApplyResources(this.numY, "numY");
            this.numY.MaxValue = 10000.0;
            this.numY.MinValue = -10000.0;
            this.numY.Name = "numY";
            this.numY.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numY.ValueChanged += new System.EventHandler(this.OnDeltaChanged);
            this.numY.Enter += new System.EventHandler(this.OnControlEnter);
            manager.ApplyResources(this.btToggleRefPoint, "btToggleRefPoint");
            this.btToggleRefPoint.Name = "btToggleRefPoint";
            this.btToggleRefPoint.UseVisualStyleBackColor = true;
            this.btToggleRefPoint.Click += new System.EventHandler(this.OnToggleRefPointClicked);
            manager.ApplyResources(this.lbYg, "lbYg");
            this.lbYg.Name = "lbYg";
            this.numYg.BackColor = System.Drawing.Color.Transparent;
            manager.ApplyResources(this.numYg, "numYg");
            this.numYg.MaxValue = 10000.0;
            this.numYg.MinValue = -10000.0;
            this.numYg.Name = "numYg";
            this.numYg.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numYg.ValueChanged += new System.EventHandler(this.numYg_ValueChanged);
            manager.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.label2);
            base.Controls.Add(this.lbYg);
            base.Controls.Add(this.numYg);
            base.Controls.Add(this.btToggleRefPoint);
            base.Controls.Add(this.lbY);
            base.Controls.Add(this.numY);
            base.Controls.Add(this.lbX);
            base.Controls.Add(this.numX);
            base.Name = "DlgTranslationsXY";
            base.InitDialog += new CyInitDialogEventHandler(this.OnToolInit);
            base.Enter += new System.EventHandler(this.OnControlEnter);
            base.Controls.SetChildIndex(this.numX, 0);
            base.Controls.SetChildIndex(this.lbX, 0);
            base.Controls.SetChildIndex(this.numY, 0);
            base.Controls.SetChildIndex(this.lbY, 0);
            base.Controls.SetChildIndex(this.btToggleRefPoint, 0);
            base.Controls.SetChildIndex(this.numYg, 0);
            base.Controls.SetChildIndex(this.lbYg, 0);
            base.Controls.SetChildIndex(this.label2, 0);
            ((System.ComponentModel.ISupportInitialize)this.numX).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numY).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numYg).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void numYg_ValueChanged(object sender, EventArgs e)
        {
            // A scale of zero marks a plane whose Y axis has no length in XY; the scaled field is
            // then disabled and edits are ignored to avoid dividing by zero.
            if (Math.Abs(this.lastScaleY) > 1E-05)
            {
                // Example: with lastScaleY 2.0, typing 10 in numYg gives numY 5.
                double newY = this.numYg.Value / this.lastScaleY;
                // Skipping tiny differences stops the numY and numYg change handlers from updating
                // each other in a loop.
                if (Math.Abs(newY - this.numY.Value) > 1E-05)
                {
                    this.numY.Value = newY;
                    // The point is set from numY after it has taken the rescaled value, so the
                    // move follows the numYg edit; the cursor is redrawn only when SetCurrentPoint
                    // reports success.
                    if (this.theTool.SetCurrentPoint(this.numX.Value, this.numY.Value))
                    {
                        this.theTool.ShowCursorInAllViews();
                    }
                }
            }
        }

        private void OnControlEnter(object sender, EventArgs e)
        {
            // Only the first focus entry shows the cursor; inFocus is never reset here.
            if (!this.inFocus)
            {
                this.inFocus = true;
                this.theTool.ShowCursorInAllViews();
            }
        }

        private void OnDeltaChanged(object sender, EventArgs e)
        {
            // The parameterless constructor leaves theTool null, so edits then neither move the
            // point nor update numYg.
            if (this.theTool != null)
            {
                if (this.theTool.SetCurrentPoint(this.numX.Value, this.numY.Value))
                {
                    this.theTool.ShowCursorInAllViews();
                }
                // Example: numY 5 with lastScaleY 2.0 shows 10 in numYg.
                this.numYg.Value = this.numY.Value * this.lastScaleY;
            }
        }

        private void OnToggleRefPointClicked(object sender, EventArgs e)
        {
            try
            {
                if (this.theTool != null)
                {
                    // Failures from switching the input mode are swallowed so the dialog stays
                    // open.
                    this.theTool.ToggleInputMode();
                    this.theTool.ShowCursorInAllViews();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Any exception is swallowed, so a failed load leaves the editors at their designer values
        /// and lastScaleY at 1.0.
        /// </summary>
        private void OnToolInit(object sender, CyInitDialogEventArgs e)
        {
            Vector2 vector;
            try
            {
                vector = this.theTool.GetRelativeTranslation();
                if (vector != null)
                {
                    this.numX.Value = vector.x;
                    this.numY.Value = vector.y;
                    // The starting offset is kept so the Delta properties can ignore drift below
                    // 0.0001.
                    this.deltaSAV.CopyValuesFrom(vector);
                    Vector3 point = new Vector3(vector.x, vector.y, 0.0);
                    point = this.theTool.ReferencePlaneMatrix.MultNormalNotNormalize(point);
                    // Transforming the unit Y direction without normalizing keeps the plane
                    // matrix's scale in its length.
                    Vector3 theVect = this.theTool.ReferencePlaneMatrix.MultNormalNotNormalize(new Vector3(0.0, 1.0, 0.0));
                    // Length of the plane's Y axis projected onto XY; this is the factor between
                    // numY and numYg.
                    double scaleY = Math.Sqrt((theVect.x * theVect.x) + (theVect.y * theVect.y));
                    // Example: if the transformed axis is (0, 0.5, 0.866), scaleY is sqrt(0 +
                    // 0.25) = 0.5, so a numY of 4 shows 2 in numYg.
                    if (scaleY > 1E-05)
                    {
                        this.lastScaleY = scaleY;
                        this.numYg.Value = vector.y * this.lastScaleY;
                    }
                    else
                    {
                        // Here the plane's Y axis points almost straight along Z, so no XY value
                        // could map back to numY; the field and its label are disabled.
                        this.numYg.Enabled = false;
                        this.lbYg.Enabled = false;
                        this.lastScaleY = 0.0;
                        this.numYg.Value = 0.0;
                    }
                }
            }
            catch
            {
            }
        }

        public double DeltaX
        {
            get
            {
                // Returns the editor value only when it differs from the saved start by more than
                // 0.0001, so rounding in the editor does not alter an untouched value.
                if (Math.Abs(this.numX.Value - this.deltaSAV.x) > 0.0001)
                {
                    return this.numX.Value;
                }
                return this.deltaSAV.x;
            }
            set
            {
                // The setter writes the editor but leaves deltaSAV alone, so the getter still
                // compares the new value against the original start.
                this.numX.Value = value;
            }
        }

        public double DeltaY
        {
            get
            {
                // Same tolerance as DeltaX: with a start of 3.0 and the editor showing 3.00004,
                // the getter returns 3.0.
                if (Math.Abs(this.numY.Value - this.deltaSAV.y) > 0.0001)
                {
                    return this.numY.Value;
                }
                return this.deltaSAV.y;
            }
            set
            {
                this.numY.Value = value;
            }
        }
    }
}
