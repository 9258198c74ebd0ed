using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyGUI
{
    /// <summary>
    /// Dialog for editing string values.
    /// </summary>
    public class EditTextDialog : CyDialog
    {
        private Label lblValue;
        private TextBox txtValue;
        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditTextDialog"/> class.
        /// </summary>
        public EditTextDialog()
            : base(DialogCreateFlags.HelpButton)
        {
            InitializeComponent();
            this.initiallyFocusedControl = this.txtValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditTextDialog"/> class.
        /// </summary>
        /// <param name="initialValue">The initial value.</param>
        public EditTextDialog(string initialValue)
            : this()
        {
            this.txtValue.Text = initialValue;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="EditTextDialog"/> and optionally releases the managed resources.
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
        /// Gets current value.
        /// </summary>
        public string CurrentValue
        {
            get { return this.txtValue.Text; }
        }

        /// <summary>
        /// Updates the dialog data.
        /// </summary>
        /// <param name="updateDialogData"><c>true</c> if the value is to be updated from the dialog; <c>false</c> if the dialog control data are to be updated.</param>
        /// <returns>
        /// Indicates whether operation was performed or validation succeeded.
        /// </returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // There is nothing to validate or load here; the text is read directly from the text
            // box through CurrentValue, so both directions simply report success.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.NoOperation;
            }

            updatingDialogData = true;
            UpdateDialogDataResult result;
            if (updateDialogData)
            {
               result = UpdateDialogDataResult.DataValidated;
            }
            else
            {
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
            // A result other than DataValidated, such as NoOperation during a re-entrant call,
            // keeps the dialog open.
            if (result != UpdateDialogDataResult.DataValidated)
            {
                e.Cancel = true;
                return;
            }
        }

        private void EditTextDialog_Activated(object sender, EventArgs e)
        {
            // Focusing and selecting only when the box is not already focused avoids reselecting
            // the text each time the window is reactivated while the user is typing.
            if (!this.txtValue.Focused)
            {
                this.txtValue.Focus();
                this.txtValue.SelectAll();
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditTextDialog));
            this.lblValue = new Label();
            this.txtValue = new TextBox();
            this.SuspendLayout();
            //
            // lblValue
            //
            resources.ApplyResources(this.lblValue, "lblValue");
            this.lblValue.Name = "lblValue";
            //
            // txtValue
            //
            resources.ApplyResources(this.txtValue, "txtValue");
            this.txtValue.Name = "txtValue";
            //
            // EditTextDialog
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.lblValue);
            this.Name = "EditTextDialog";
            this.Activated += new EventHandler(this.EditTextDialog_Activated);
            this.Controls.SetChildIndex(this.lblValue, 0);
            this.Controls.SetChildIndex(this.txtValue, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
