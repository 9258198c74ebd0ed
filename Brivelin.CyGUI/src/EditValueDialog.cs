using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyGUI
{
    /// <summary>
    /// Dialog for editing double values.
    /// </summary>
    public class EditValueDialog : CyDialog
    {
        private double currentValue;
        private NumericEditor numValue;
        private Label lblValue;
        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditValueDialog"/> class.
        /// </summary>
        public EditValueDialog()
            : base(DialogCreateFlags.HelpButton)
        {
            InitializeComponent();
            this.initiallyFocusedControl = this.numValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditValueDialog"/> class.
        /// </summary>
        /// <param name="initialValue">The initial value.</param>
        public EditValueDialog(double initialValue)
            : this()
        {
            // The value is stored but not yet shown; it reaches the editor when the dialog
            // controls are updated from the data.
            currentValue = initialValue;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="EditValueDialog"/> and optionally releases the managed resources.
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
        /// Sets item description.
        /// </summary>
        public string Description
        {
            set { this.lblValue.Text = value; }
        }

        /// <summary>
        /// Gets or sets value type.
        /// </summary>
        public NumericValueType ValueType
        {
            get { return this.numValue.ValueType; }
            set { this.numValue.ValueType = value; }
        }

        /// <summary>
        /// Gets current value.
        /// </summary>
        public double CurrentValue
        {
            get { return this.currentValue; }
        }

        /// <summary>
        /// Updates the dialog data.
        /// </summary>
        /// <param name="updateDialogData"><c>true</c> if the current value is to be updated from the dialog; <c>false</c> if the dialog control data are to be updated.</param>
        /// <returns>
        /// Indicates whether operation was performed or validation succeeded.
        /// </returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.NoOperation;
            }

            // Setting the editor value below raises ValueChanged, which calls this method again;
            // the flag turns that nested call into NoOperation.
            updatingDialogData = true;
            UpdateDialogDataResult result;
            if (updateDialogData)
            {
                // The editor range is -1000 to 1000, so CurrentValue stays within those limits
                // after any edit.
                currentValue = this.numValue.Value;
                result = UpdateDialogDataResult.DataValidated;
            }
            else
            {
                this.numValue.Value = currentValue;
                result = UpdateDialogDataResult.DialogUpdated;
            }

            updatingDialogData = false;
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

            UpdateDialogDataResult result = UpdateDialogData(true);
            if (result != UpdateDialogDataResult.DataValidated)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Each edit updates currentValue at once, so CurrentValue reflects the editor even before
        /// OK.
        /// </summary>
        private void numValue_ValueChanged(object sender, EventArgs e)
        {
            UpdateDialogData(true);
        }

        private void EditValueDialog_Activated(object sender, EventArgs e)
        {
            if (!this.numValue.Focused)
            {
                this.numValue.Focus();
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditValueDialog));
            this.numValue = new NumericEditor();
            this.lblValue = new Label();
            ((ISupportInitialize)(this.numValue)).BeginInit();
            this.SuspendLayout();
            //
            // numValue
            //
            this.numValue.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numValue, "numValue");
            this.numValue.MaxValue = 1000d;
            this.numValue.MinValue = -1000d;
            this.numValue.Name = "numValue";
            this.numValue.Value = 1d;
            this.numValue.ValueType = NumericValueType.Length;
            this.numValue.ValueChanged += new EventHandler(this.numValue_ValueChanged);
            //
            // lblValue
            //
            resources.ApplyResources(this.lblValue, "lblValue");
            this.lblValue.Name = "lblValue";
            //
            // EditValueDialog
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.numValue);
            this.Controls.Add(this.lblValue);
            this.Name = "EditValueDialog";
            this.Activated += new EventHandler(this.EditValueDialog_Activated);
            this.Controls.SetChildIndex(this.lblValue, 0);
            this.Controls.SetChildIndex(this.numValue, 0);
            ((ISupportInitialize)(this.numValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
