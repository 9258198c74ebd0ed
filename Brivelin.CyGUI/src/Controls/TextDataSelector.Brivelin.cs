/*
 * Creates a borderless drop-down button and a popup container, owned by components, whose Opening
 * and Opened events the other class part handles.
 */
namespace Brivelin.CyGUI.Controls
{
	partial class TextDataSelector
	{
		private System.ComponentModel.IContainer						components = null;
		private Infragistics.Win.Misc.UltraDropDownButton				dropDownButton;
		private Infragistics.Win.Misc.UltraPopupControlContainer		popupContainer;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextDataSelector));
			this.dropDownButton = new Infragistics.Win.Misc.UltraDropDownButton();
			this.popupContainer = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
			this.SuspendLayout();
			// 
			// dropDownButton
			// 
			this.dropDownButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
			resources.ApplyResources(this.dropDownButton, "dropDownButton");
			this.dropDownButton.Name = "dropDownButton";
			this.dropDownButton.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
			this.dropDownButton.WrapText = false;
			// 
			// popupContainer
			// 
			this.popupContainer.Opening += new System.ComponentModel.CancelEventHandler(this.popupControlContainer_Opening);
			this.popupContainer.Opened += new System.EventHandler(this.popupControlContainer_Opened);
			// 
			// TextDataSelector
			// 
			this.Controls.Add(this.dropDownButton);
			this.Name = "TextDataSelector";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}

		#endregion
	}
}
