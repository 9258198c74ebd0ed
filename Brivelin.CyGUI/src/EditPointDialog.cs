/*
 * Lets the user edit either a 2D or a 3D vector in X, Y and Z numeric fields without touching the
 * caller's vector until OK. Each vector constructor keeps the caller's vector as the work point
 * and a clone as the edit copy. Field changes are written into the clone through UpdateDialogData.
 * On OK, the clone's values are copied back into the work point. The Point2D and Point3D setters
 * leave at most one edit copy non-null, and that choice decides which branch UpdateDialogData
 * takes and whether Z is enabled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System.Resources;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;

namespace Brivelin.CyGUI
{
    /// <summary>
    /// Dialog for editing point values in 2D or 3D space.
    /// </summary>
    public class EditPointDialog : CyDialog
    {
        /// <summary>
        /// Caller's vector, written only when the dialog finishes with OK; stays null after the
        /// parameterless or 3D constructor.
        /// </summary>
        private Vector2 workPoint2D;
        /// <summary>
        /// Edit copy that the fields read from and write into; a non-null value marks the dialog as
        /// editing a 2D point.
        /// </summary>
        private Vector2 vector2DToEditValues;
        private Vector3 workPoint3D;
        private Vector3 vector3DToEditValues;
        private UltraGroupBox grpCoordinates;
        private NumericEditor numX;
        private Label lblX;
        private NumericEditor numY;
        private NumericEditor numZ;
        private Label lblY;
        private Label lblZ;
        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditPointDialog"/> class.
        /// </summary>
        public EditPointDialog() : base(DialogCreateFlags.HelpButton)
        {
            InitializeComponent();
            this.initiallyFocusedControl = this.numX;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditPointDialog"/> class.
        /// </summary>
        /// <param name="point">The point.</param>
        public EditPointDialog(Vector2 point) : this()
        {
            this.workPoint2D = point;
            // Cloning means a Cancel leaves the caller's vector unchanged, because the fields
            // write into this copy as they change.
            this.vector2DToEditValues = (Vector2)point.Clone();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditPointDialog"/> class.
        /// </summary>
        /// <param name="point">The point.</param>
        public EditPointDialog(Vector3 point) : this()
        {
            this.workPoint3D = point;
            this.vector3DToEditValues = (Vector3)point.Clone();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="EditPointDialog"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets dialog title.
        /// </summary>
        public string Title
        {
            set { Text = value; }
        }

        /// <summary>
        /// Gets or sets 2D point to edit.
        /// </summary>
        /// <value></value>
        public Vector2 Point2D
        {
            get { return vector2DToEditValues; }
            set
            {
                this.vector2DToEditValues = value;
                if (this.vector2DToEditValues != null)
                {
                    // A non-null 2D point clears the 3D copy so only one branch of
                    // UpdateDialogData runs. Assigning null clears nothing. The work point is not
                    // replaced, so on OK the assigned vector's values are copied into the vector
                    // given to the constructor, if there was one.
                    vector3DToEditValues = null;
                }

            }
        }

        /// <summary>
        /// Gets or sets 3D point to edit.
        /// </summary>
        /// <value></value>
        public Vector3 Point3D
        {
            get { return vector3DToEditValues; }
            set
            {
                this.vector3DToEditValues = value;
                if (this.vector3DToEditValues != null)
                {
                    vector2DToEditValues = null;
                }
            }
        }

        /// <summary>
        /// Updates the dialog data.
        /// </summary>
        /// <param name="updateDialogData"><c>true</c> if the edited point is to be updated from the dialog; <c>false</c> if the dialog control data are to be updated.</param>
        /// <returns>
        /// Indicates whether operation was performed or validation succeeded.
        /// </returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Returns NoOperation for a nested call made while an update is already running, or
            // when neither edit copy is set. In the second case OnFinishingDialog cancels closing
            // on OK.
            if (updatingDialogData ||
                (vector2DToEditValues == null &&
                vector3DToEditValues == null))
            {
                return UpdateDialogDataResult.NoOperation;
            }

            // If setting a field value below raises ValueChanged, the nested UpdateDialogData call
            // hits the guard above and returns, so half-filled fields are never read back.
            this.updatingDialogData = true;
            UpdateDialogDataResult result;

            if (updateDialogData)
            {
                if (this.vector2DToEditValues != null)
                {
                    this.vector2DToEditValues.x = this.numX.Value;
                    this.vector2DToEditValues.y = this.numY.Value;
                }
                else if (this.vector3DToEditValues != null)
                {
                    this.vector3DToEditValues.x = this.numX.Value;
                    this.vector3DToEditValues.y = this.numY.Value;
                    this.vector3DToEditValues.z = this.numZ.Value;
                }

                // Nothing is range-checked here, so this direction always reports success unless
                // the guard above returned first.
                result = UpdateDialogDataResult.DataValidated;
            }
            else
            {
                if (this.vector2DToEditValues != null)
                {
                    this.numX.Value = this.vector2DToEditValues.x;
                    this.numY.Value = this.vector2DToEditValues.y;
                }
                else if (this.vector3DToEditValues != null)
                {
                    this.numX.Value = this.vector3DToEditValues.x;
                    this.numY.Value = this.vector3DToEditValues.y;
                    this.numZ.Value = this.vector3DToEditValues.z;
                }

                // Fields are filled before Z is enabled or disabled, so a 2D point leaves Z
                // showing its old value but not editable.
                UpdateControlStates();
                result = UpdateDialogDataResult.DialogUpdated;
            }

            this.updatingDialogData = false;
            return result;
        }

        /// <summary>
        /// Called when the dialog box finishes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CyFinishDialogEventArgs" /> instance containing the event data.</param>
        protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
        {
            base.OnFinishingDialog(sender, e);
            if (e.Result != DialogResult.OK)
            {
                return;
            }

            // For example, editing a clone of (1, 2) to (3, 2) and pressing OK writes 3 and 2 into
            // the clone, then copies them into the caller's vector.
            UpdateDialogDataResult result = UpdateDialogData(true);
            if (result == UpdateDialogDataResult.DataValidated)
            {
                if (this.workPoint2D != null && this.vector2DToEditValues != null)
                {
                    this.workPoint2D.CopyValuesFrom(this.vector2DToEditValues);
                }

                if (this.workPoint3D != null && this.vector3DToEditValues != null)
                {
                    // The cast selects the CopyValuesFrom overload that takes IGeo3D.
                    this.workPoint3D.CopyValuesFrom((IGeo3D)this.vector3DToEditValues);
                }
            }
            else
            {
                // Any result other than DataValidated, including NoOperation, keeps the dialog
                // open.
                e.Cancel = true;
                return;
            }
        }

        private void numCoordChanged(object sender, EventArgs e)
        {
            // Every field edit goes straight into the edit copy, so the Point2D and Point3D
            // getters return live values even before OK.
            UpdateDialogData(true);
        }

        private void UpdateControlStates()
        {
            // Z starts disabled and is enabled only when a 3D copy exists.
            this.numZ.Enabled = false;
            if (this.vector3DToEditValues != null)
            {
                this.numZ.Enabled = true;
            }
        }

        /// <summary>
        /// Each numeric field allows −1000 to 1000 and starts at 1 until UpdateDialogData(false)
        /// overwrites it from the edit copy. All three fields share the numCoordChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(EditPointDialog));
            this.grpCoordinates = new UltraGroupBox();
            this.lblZ = new Label();
            this.lblY = new Label();
            this.numZ = new NumericEditor();
            this.numY = new NumericEditor();
            this.numX = new NumericEditor();
            this.lblX = new Label();
            ((ISupportInitialize)(this.grpCoordinates)).BeginInit();
            this.grpCoordinates.SuspendLayout();
            ((ISupportInitialize)(this.numZ)).BeginInit();
            ((ISupportInitialize)(this.numY)).BeginInit();
            ((ISupportInitialize)(this.numX)).BeginInit();
            this.SuspendLayout();
            //
            // grpCoordinates
            //
            this.grpCoordinates.AccessibleDescription = resources.GetString("grpCoordinates.AccessibleDescription");
            this.grpCoordinates.AccessibleName = resources.GetString("grpCoordinates.AccessibleName");
            this.grpCoordinates.Anchor = ((AnchorStyles)(resources.GetObject("grpCoordinates.Anchor")));
            this.grpCoordinates.BackgroundImage = ((Image)(resources.GetObject("grpCoordinates.BackgroundImage")));
            this.grpCoordinates.Controls.Add(this.lblZ);
            this.grpCoordinates.Controls.Add(this.lblY);
            this.grpCoordinates.Controls.Add(this.numZ);
            this.grpCoordinates.Controls.Add(this.numY);
            this.grpCoordinates.Controls.Add(this.numX);
            this.grpCoordinates.Controls.Add(this.lblX);
            this.grpCoordinates.Dock = ((DockStyle)(resources.GetObject("grpCoordinates.Dock")));
            this.grpCoordinates.Enabled = ((bool)(resources.GetObject("grpCoordinates.Enabled")));
            this.grpCoordinates.Font = ((Font)(resources.GetObject("grpCoordinates.Font")));
            this.grpCoordinates.ImeMode = ((ImeMode)(resources.GetObject("grpCoordinates.ImeMode")));
            this.grpCoordinates.Location = ((Point)(resources.GetObject("grpCoordinates.Location")));
            this.grpCoordinates.Name = "grpCoordinates";
            this.grpCoordinates.RightToLeft = ((RightToLeft)(resources.GetObject("grpCoordinates.RightToLeft")));
            this.grpCoordinates.Size = ((Size)(resources.GetObject("grpCoordinates.Size")));
            this.grpCoordinates.SupportThemes = false;
            this.grpCoordinates.TabIndex = ((int)(resources.GetObject("grpCoordinates.TabIndex")));
            this.grpCoordinates.Text = resources.GetString("grpCoordinates.Text");
            this.grpCoordinates.Visible = ((bool)(resources.GetObject("grpCoordinates.Visible")));
            //
            // lblZ
            //
            this.lblZ.AccessibleDescription = resources.GetString("lblZ.AccessibleDescription");
            this.lblZ.AccessibleName = resources.GetString("lblZ.AccessibleName");
            this.lblZ.Anchor = ((AnchorStyles)(resources.GetObject("lblZ.Anchor")));
            this.lblZ.AutoSize = ((bool)(resources.GetObject("lblZ.AutoSize")));
            this.lblZ.Dock = ((DockStyle)(resources.GetObject("lblZ.Dock")));
            this.lblZ.Enabled = ((bool)(resources.GetObject("lblZ.Enabled")));
            this.lblZ.Font = ((Font)(resources.GetObject("lblZ.Font")));
            this.lblZ.Image = ((Image)(resources.GetObject("lblZ.Image")));
            this.lblZ.ImageAlign = ((ContentAlignment)(resources.GetObject("lblZ.ImageAlign")));
            this.lblZ.ImageIndex = ((int)(resources.GetObject("lblZ.ImageIndex")));
            this.lblZ.ImeMode = ((ImeMode)(resources.GetObject("lblZ.ImeMode")));
            this.lblZ.Location = ((Point)(resources.GetObject("lblZ.Location")));
            this.lblZ.Name = "lblZ";
            this.lblZ.RightToLeft = ((RightToLeft)(resources.GetObject("lblZ.RightToLeft")));
            this.lblZ.Size = ((Size)(resources.GetObject("lblZ.Size")));
            this.lblZ.TabIndex = ((int)(resources.GetObject("lblZ.TabIndex")));
            this.lblZ.Text = resources.GetString("lblZ.Text");
            this.lblZ.TextAlign = ((ContentAlignment)(resources.GetObject("lblZ.TextAlign")));
            this.lblZ.Visible = ((bool)(resources.GetObject("lblZ.Visible")));
            //
            // lblY
            //
            this.lblY.AccessibleDescription = resources.GetString("lblY.AccessibleDescription");
            this.lblY.AccessibleName = resources.GetString("lblY.AccessibleName");
            this.lblY.Anchor = ((AnchorStyles)(resources.GetObject("lblY.Anchor")));
            this.lblY.AutoSize = ((bool)(resources.GetObject("lblY.AutoSize")));
            this.lblY.Dock = ((DockStyle)(resources.GetObject("lblY.Dock")));
            this.lblY.Enabled = ((bool)(resources.GetObject("lblY.Enabled")));
            this.lblY.Font = ((Font)(resources.GetObject("lblY.Font")));
            this.lblY.Image = ((Image)(resources.GetObject("lblY.Image")));
            this.lblY.ImageAlign = ((ContentAlignment)(resources.GetObject("lblY.ImageAlign")));
            this.lblY.ImageIndex = ((int)(resources.GetObject("lblY.ImageIndex")));
            this.lblY.ImeMode = ((ImeMode)(resources.GetObject("lblY.ImeMode")));
            this.lblY.Location = ((Point)(resources.GetObject("lblY.Location")));
            this.lblY.Name = "lblY";
            this.lblY.RightToLeft = ((RightToLeft)(resources.GetObject("lblY.RightToLeft")));
            this.lblY.Size = ((Size)(resources.GetObject("lblY.Size")));
            this.lblY.TabIndex = ((int)(resources.GetObject("lblY.TabIndex")));
            this.lblY.Text = resources.GetString("lblY.Text");
            this.lblY.TextAlign = ((ContentAlignment)(resources.GetObject("lblY.TextAlign")));
            this.lblY.Visible = ((bool)(resources.GetObject("lblY.Visible")));
            //
            // numZ
            //
            this.numZ.AccessibleDescription = resources.GetString("numZ.AccessibleDescription");
            this.numZ.AccessibleName = resources.GetString("numZ.AccessibleName");
            this.numZ.Anchor = ((AnchorStyles)(resources.GetObject("numZ.Anchor")));
            this.numZ.AutoScroll = ((bool)(resources.GetObject("numZ.AutoScroll")));
            this.numZ.AutoScrollMargin = ((Size)(resources.GetObject("numZ.AutoScrollMargin")));
            this.numZ.AutoScrollMinSize = ((Size)(resources.GetObject("numZ.AutoScrollMinSize")));
            this.numZ.BackColor = Color.Transparent;
            this.numZ.BackgroundImage = ((Image)(resources.GetObject("numZ.BackgroundImage")));
            this.numZ.Dock = ((DockStyle)(resources.GetObject("numZ.Dock")));
            this.numZ.Enabled = ((bool)(resources.GetObject("numZ.Enabled")));
            this.numZ.Font = ((Font)(resources.GetObject("numZ.Font")));
            this.numZ.ImeMode = ((ImeMode)(resources.GetObject("numZ.ImeMode")));
            this.numZ.Location = ((Point)(resources.GetObject("numZ.Location")));
            this.numZ.MaxValue = 1000d;
            this.numZ.MinValue = -1000d;
            this.numZ.Name = "numZ";
            this.numZ.RightToLeft = ((RightToLeft)(resources.GetObject("numZ.RightToLeft")));
            this.numZ.Size = ((Size)(resources.GetObject("numZ.Size")));
            this.numZ.TabIndex = ((int)(resources.GetObject("numZ.TabIndex")));
            this.numZ.Value = 1d;
            this.numZ.ValueType = NumericValueType.Length;
            this.numZ.Visible = ((bool)(resources.GetObject("numZ.Visible")));
            this.numZ.ValueChanged += new EventHandler(this.numCoordChanged);
            //
            // numY
            //
            this.numY.AccessibleDescription = resources.GetString("numY.AccessibleDescription");
            this.numY.AccessibleName = resources.GetString("numY.AccessibleName");
            this.numY.Anchor = ((AnchorStyles)(resources.GetObject("numY.Anchor")));
            this.numY.AutoScroll = ((bool)(resources.GetObject("numY.AutoScroll")));
            this.numY.AutoScrollMargin = ((Size)(resources.GetObject("numY.AutoScrollMargin")));
            this.numY.AutoScrollMinSize = ((Size)(resources.GetObject("numY.AutoScrollMinSize")));
            this.numY.BackColor = Color.Transparent;
            this.numY.BackgroundImage = ((Image)(resources.GetObject("numY.BackgroundImage")));
            this.numY.Dock = ((DockStyle)(resources.GetObject("numY.Dock")));
            this.numY.Enabled = ((bool)(resources.GetObject("numY.Enabled")));
            this.numY.Font = ((Font)(resources.GetObject("numY.Font")));
            this.numY.ImeMode = ((ImeMode)(resources.GetObject("numY.ImeMode")));
            this.numY.Location = ((Point)(resources.GetObject("numY.Location")));
            this.numY.MaxValue = 1000d;
            this.numY.MinValue = -1000d;
            this.numY.Name = "numY";
            this.numY.RightToLeft = ((RightToLeft)(resources.GetObject("numY.RightToLeft")));
            this.numY.Size = ((Size)(resources.GetObject("numY.Size")));
            this.numY.TabIndex = ((int)(resources.GetObject("numY.TabIndex")));
            this.numY.Value = 1d;
            this.numY.ValueType = NumericValueType.Length;
            this.numY.Visible = ((bool)(resources.GetObject("numY.Visible")));
            this.numY.ValueChanged += new EventHandler(this.numCoordChanged);
            //
            // numX
            //
            this.numX.AccessibleDescription = resources.GetString("numX.AccessibleDescription");
            this.numX.AccessibleName = resources.GetString("numX.AccessibleName");
            this.numX.Anchor = ((AnchorStyles)(resources.GetObject("numX.Anchor")));
            this.numX.AutoScroll = ((bool)(resources.GetObject("numX.AutoScroll")));
            this.numX.AutoScrollMargin = ((Size)(resources.GetObject("numX.AutoScrollMargin")));
            this.numX.AutoScrollMinSize = ((Size)(resources.GetObject("numX.AutoScrollMinSize")));
            this.numX.BackColor = Color.Transparent;
            this.numX.BackgroundImage = ((Image)(resources.GetObject("numX.BackgroundImage")));
            this.numX.Dock = ((DockStyle)(resources.GetObject("numX.Dock")));
            this.numX.Enabled = ((bool)(resources.GetObject("numX.Enabled")));
            this.numX.Font = ((Font)(resources.GetObject("numX.Font")));
            this.numX.ImeMode = ((ImeMode)(resources.GetObject("numX.ImeMode")));
            this.numX.Location = ((Point)(resources.GetObject("numX.Location")));
            this.numX.MaxValue = 1000d;
            this.numX.MinValue = -1000d;
            this.numX.Name = "numX";
            this.numX.RightToLeft = ((RightToLeft)(resources.GetObject("numX.RightToLeft")));
            this.numX.Size = ((Size)(resources.GetObject("numX.Size")));
            this.numX.TabIndex = ((int)(resources.GetObject("numX.TabIndex")));
            this.numX.Value = 1d;
            this.numX.ValueType = NumericValueType.Length;
            this.numX.Visible = ((bool)(resources.GetObject("numX.Visible")));
            this.numX.ValueChanged += new EventHandler(this.numCoordChanged);
            //
            // lblX
            //
            this.lblX.AccessibleDescription = resources.GetString("lblX.AccessibleDescription");
            this.lblX.AccessibleName = resources.GetString("lblX.AccessibleName");
            this.lblX.Anchor = ((AnchorStyles)(resources.GetObject("lblX.Anchor")));
            this.lblX.AutoSize = ((bool)(resources.GetObject("lblX.AutoSize")));
            this.lblX.Dock = ((DockStyle)(resources.GetObject("lblX.Dock")));
            this.lblX.Enabled = ((bool)(resources.GetObject("lblX.Enabled")));
            this.lblX.Font = ((Font)(resources.GetObject("lblX.Font")));
            this.lblX.Image = ((Image)(resources.GetObject("lblX.Image")));
            this.lblX.ImageAlign = ((ContentAlignment)(resources.GetObject("lblX.ImageAlign")));
            this.lblX.ImageIndex = ((int)(resources.GetObject("lblX.ImageIndex")));
            this.lblX.ImeMode = ((ImeMode)(resources.GetObject("lblX.ImeMode")));
            this.lblX.Location = ((Point)(resources.GetObject("lblX.Location")));
            this.lblX.Name = "lblX";
            this.lblX.RightToLeft = ((RightToLeft)(resources.GetObject("lblX.RightToLeft")));
            this.lblX.Size = ((Size)(resources.GetObject("lblX.Size")));
            this.lblX.TabIndex = ((int)(resources.GetObject("lblX.TabIndex")));
            this.lblX.Text = resources.GetString("lblX.Text");
            this.lblX.TextAlign = ((ContentAlignment)(resources.GetObject("lblX.TextAlign")));
            this.lblX.Visible = ((bool)(resources.GetObject("lblX.Visible")));
            //
            // EditPointDialog
            //
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.grpCoordinates);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((Font)(resources.GetObject("$this.Font")));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "EditPointDialog";
            this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Controls.SetChildIndex(this.grpCoordinates, 0);
            ((ISupportInitialize)(this.grpCoordinates)).EndInit();
            this.grpCoordinates.ResumeLayout(false);
            ((ISupportInitialize)(this.numZ)).EndInit();
            ((ISupportInitialize)(this.numY)).EndInit();
            ((ISupportInitialize)(this.numX)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
