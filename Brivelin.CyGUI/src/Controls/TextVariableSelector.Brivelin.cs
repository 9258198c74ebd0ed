/*
 * Designer half of the selector: builds the borderless drop-down button and its popup container,
 * wires their click and open/close events, and disposes the shared component container.
 */
namespace Brivelin.CyGUI.Controls
{
	partial class TextVariableSelector
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Runs for both disposing and finalizing calls.
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextVariableSelector));
            this.dropDownButton = new Infragistics.Win.Misc.UltraDropDownButton();
            this.popupControlContainer = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
            this.SuspendLayout();
            // 
            // dropDownButton
            // 
            this.dropDownButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            resources.ApplyResources(this.dropDownButton, "dropDownButton");
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.WrapText = false;
            this.dropDownButton.Click += new System.EventHandler(this.dropDownButton_Click);
            // 
            // popupControlContainer
            // 
            this.popupControlContainer.Opened += new System.EventHandler(this.popupControlContainer_Opened);
            this.popupControlContainer.Opening += new System.ComponentModel.CancelEventHandler(this.popupControlContainer_Opening);
            this.popupControlContainer.Closed += new System.EventHandler(this.popupControlContainer_Closed);
            // 
            // TextVariableSelector
            // 
            this.Controls.Add(this.dropDownButton);
            this.Name = "TextVariableSelector";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}

		#endregion

        /// <summary>
        /// Not created by the designer code; it stays null until the popup first opens and a
        /// handler fills it.
        /// </summary>
        private System.Windows.Forms.ListBox varList;
        private Infragistics.Win.Misc.UltraDropDownButton dropDownButton;
        private Infragistics.Win.Misc.UltraPopupControlContainer popupControlContainer;
	}
}
