/*
 * Edits a ChildTextLabelProperties object held in the page's Data: which parts of a child label's
 * text are shown, what they say, the label type, and its line and fill styles. UpdateDialogData
 * moves values one way or the other, from the properties into the controls or from the controls
 * back into the properties, then calls SetEnableStates so the enabled controls match the values
 * just moved. Every checkbox, text box and the label-type combo reports its changes through
 * OnDialogPageChanged. The two style previews instead work on the live line and fill objects
 * handed to them in OnInitDialogPage.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Text
{
	public class ChildTextLabelPropertiesPage : CyUserDialogPage 
	{
		public ChildTextLabelPropertiesPage()
		{
			InitializeComponent();
			// cboLabelType is only created inside InitializeComponent, so its content can be set
			// up only after that call returns.
			this.cboLabelType.InitializeContent();
		}

		protected override void Dispose(bool disposing) 
		{
			if (disposing && this.components != null)
				this.components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// The previews are bound to the live LineProps and FillProps objects, so edits made
		/// through them change this data directly rather than going through UpdateDialogData.
		/// </summary>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e) 
		{
      // If Data is not a ChildTextLabelProperties, the previews stay unbound, and the fill preview
      // keeps the null the designer code gave it.
      ChildTextLabelProperties labelProps = this.Data as ChildTextLabelProperties;
      if (labelProps != null) {
        this.prvLineProps.LineProperties = labelProps.LineProps;
        this.prvFillProps.FillProperties = labelProps.FillProps;
      }

			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) 
		{
			// Guards against re-entry when setting control values raises events that call back
			// into this method.
			if (this.updatingDialogData)
				return UpdateDialogDataResult.NothingChanged;

			// Data of the wrong type returns Error without touching any control or setting the
			// re-entry flag.
			ChildTextLabelProperties labelProps = this.Data as ChildTextLabelProperties;
			if (labelProps == null)
				return UpdateDialogDataResult.Error;

			this.updatingDialogData = true;
			UpdateDialogDataResult result;
			// True copies the controls into labelProps; false loads labelProps into the controls,
			// where each assignment can raise a change event routed to OnDialogPageChanged while
			// the flag is set.
			if (updateDialogData) 
			{
				labelProps.ShowItemText = this.chkItemText.Checked;
				// Order matters: AutoItemText must be applied before ItemText, because ItemText is
				// ignored while auto is on.
				labelProps.AutoItemText = this.chkAutoItemText.Checked;
				labelProps.ItemText = this.txtItemText.Text;
				labelProps.ShowSeparator = this.chkSeparator.Checked;
				labelProps.Separator = this.txtSeparator.Text;
				labelProps.ShowItemDescription = this.chkItemDescription.Checked;
				labelProps.AutoItemDescription = this.chkAutoItemDescription.Checked;
				labelProps.ItemDescription = this.txtItemDescription.Text;
				// Applied after the auto flags. When checked it clears AutoItemText, overriding
				// the checkbox above; when unchecked it sets AutoItemText.
				labelProps.FreeItemText = this.chkFreeItemText.Checked;
				// The combo index is cast straight to the enum, so the item order must match
				// ChildTextLabelType.
				labelProps.LabelType = (ChildTextLabelType)this.cboLabelType.SelectedIndex;

				result = UpdateDialogDataResult.DataUpdated;
			}
			else 
			{
				this.chkItemText.Checked = labelProps.ShowItemText;
				// Reads the effective text, which is the provider's text when auto is on, not the
				// stored field.
				this.txtItemText.Text = labelProps.ItemText;
				this.chkAutoItemText.Checked = labelProps.AutoItemText;
				this.chkSeparator.Checked = labelProps.ShowSeparator;
				this.txtSeparator.Text = labelProps.Separator;
				this.chkItemDescription.Checked = labelProps.ShowItemDescription;
				this.txtItemDescription.Text = labelProps.ItemDescription;
				this.chkAutoItemDescription.Checked = labelProps.AutoItemDescription;
				this.chkFreeItemText.Checked = labelProps.FreeItemText;
				// The enum value becomes the item index directly, so each ChildTextLabelType value
				// needs an item at the same position in the combo.
				this.cboLabelType.SelectedIndex = (int)labelProps.LabelType;

				result = UpdateDialogDataResult.ControlsUpdated;
			}

			// Runs in both directions, so freshly loaded values, such as a checked free item text
			// box, already set which controls are enabled before the user edits anything.
			this.SetEnableStates();
			
			this.updatingDialogData = false;
			return result;
		}

		/// <summary>
		/// Free item text disables all text controls. Otherwise each text box is editable only when
		/// shown and not auto.
		/// </summary>
		private void SetEnableStates()
		{
			// chkFreeItemText itself stays enabled in both branches, so the user can always
			// uncheck it again.
			if (this.chkFreeItemText.Checked) 
			{
				this.chkItemText.Enabled = false;
				this.txtItemText.Enabled = false;
				this.chkAutoItemText.Enabled = false;
				this.chkSeparator.Enabled = false;
				this.txtSeparator.Enabled = false;
				this.chkItemDescription.Enabled = false;
				this.txtItemDescription.Enabled = false;
				this.chkAutoItemDescription.Enabled = false;
			}
			else 
			{
				this.chkItemText.Enabled = true;
				// Example: with show checked and auto unchecked the box is editable; checking auto
				// or unchecking show disables it.
				this.txtItemText.Enabled = this.chkItemText.Checked && !this.chkAutoItemText.Checked;
				this.chkAutoItemText.Enabled = true;
				this.chkSeparator.Enabled = true;
				// The separator has no auto option, so its box follows only its show checkbox.
				this.txtSeparator.Enabled = this.chkSeparator.Checked;
				this.chkItemDescription.Enabled = true;
				this.txtItemDescription.Enabled = this.chkItemDescription.Checked && !this.chkAutoItemDescription.Checked;
				this.chkAutoItemDescription.Enabled = true;
			}

			// Fill applies only to label types whose index is above 1; the first two types have no
			// fill.
			bool enableLabelTypeProps = this.cboLabelType.SelectedIndex > 1;
			// Example: index 0 or 1 disables the fill controls and index 2 enables them; index -1,
			// meaning no selection, also disables them.
			this.lblFillProps.Enabled = enableLabelTypeProps;
			this.prvFillProps.Enabled = enableLabelTypeProps;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the controls, applies their layout and text from the class's resources under each
		/// control's name, and hooks each editable control to OnDialogPageChanged; labels and
		/// previews get no handler.
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChildTextLabelPropertiesPage));
			this.grpText = new System.Windows.Forms.GroupBox();
			this.chkAutoItemDescription = new System.Windows.Forms.CheckBox();
			this.txtItemDescription = new System.Windows.Forms.TextBox();
			this.chkItemDescription = new System.Windows.Forms.CheckBox();
			this.txtSeparator = new System.Windows.Forms.TextBox();
			this.chkSeparator = new System.Windows.Forms.CheckBox();
			this.txtItemText = new System.Windows.Forms.TextBox();
			this.chkAutoItemText = new System.Windows.Forms.CheckBox();
			this.chkItemText = new System.Windows.Forms.CheckBox();
			this.grpLayout = new System.Windows.Forms.GroupBox();
			this.lblFillProps = new System.Windows.Forms.Label();
			this.lblLineProps = new System.Windows.Forms.Label();
			this.lblLabelType = new System.Windows.Forms.Label();
			this.prvFillProps = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
			this.prvLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.cboLabelType = new LabelTypeComboBox();
			this.chkFreeItemText = new System.Windows.Forms.CheckBox();
			this.grpText.SuspendLayout();
			this.grpLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpText
			// 
			this.grpText.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.chkFreeItemText,
            this.chkAutoItemDescription,
            this.txtItemDescription,
            this.chkItemDescription,
            this.txtSeparator,
            this.chkSeparator,
            this.txtItemText,
            this.chkAutoItemText,
            this.chkItemText});
			resources.ApplyResources(this.grpText, "grpText");
			this.grpText.Name = "grpText";
			this.grpText.TabStop = false;
			// 
			// chkAutoItemDescription
			// 
			resources.ApplyResources(this.chkAutoItemDescription, "chkAutoItemDescription");
			this.chkAutoItemDescription.Name = "chkAutoItemDescription";
			this.chkAutoItemDescription.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.chkAutoItemDescription.UseVisualStyleBackColor = true;
			// 
			// txtItemDescription
			// 
			resources.ApplyResources(this.txtItemDescription, "txtItemDescription");
			this.txtItemDescription.Name = "txtItemDescription";
			this.txtItemDescription.TextChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// chkItemDescription
			// 
			resources.ApplyResources(this.chkItemDescription, "chkItemDescription");
			this.chkItemDescription.Name = "chkItemDescription";
			this.chkItemDescription.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.chkItemDescription.UseVisualStyleBackColor = true;
			// 
			// txtSeparator
			// 
			resources.ApplyResources(this.txtSeparator, "txtSeparator");
			this.txtSeparator.Name = "txtSeparator";
			this.txtSeparator.TextChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// chkSeparator
			// 
			resources.ApplyResources(this.chkSeparator, "chkSeparator");
			this.chkSeparator.Name = "chkSeparator";
			this.chkSeparator.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.chkSeparator.UseVisualStyleBackColor = true;
			// 
			// txtItemText
			// 
			resources.ApplyResources(this.txtItemText, "txtItemText");
			this.txtItemText.Name = "txtItemText";
			this.txtItemText.TextChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// chkAutoItemText
			// 
			resources.ApplyResources(this.chkAutoItemText, "chkAutoItemText");
			this.chkAutoItemText.Name = "chkAutoItemText";
			this.chkAutoItemText.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.chkAutoItemText.UseVisualStyleBackColor = true;
			// 
			// chkItemText
			// 
			resources.ApplyResources(this.chkItemText, "chkItemText");
			this.chkItemText.Name = "chkItemText";
			this.chkItemText.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.chkItemText.UseVisualStyleBackColor = true;
			// 
			// grpLayout
			// 
			this.grpLayout.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblFillProps,
            this.lblLineProps,
            this.lblLabelType,
            this.prvFillProps,
            this.prvLineProps,
            this.cboLabelType});
			resources.ApplyResources(this.grpLayout, "grpLayout");
			this.grpLayout.Name = "grpLayout";
			this.grpLayout.TabStop = false;
			// 
			// lblFillProps
			// 
			resources.ApplyResources(this.lblFillProps, "lblFillProps");
			this.lblFillProps.Name = "lblFillProps";
			// 
			// lblLineProps
			// 
			resources.ApplyResources(this.lblLineProps, "lblLineProps");
			this.lblLineProps.Name = "lblLineProps";
			// 
			// lblLabelType
			// 
			resources.ApplyResources(this.lblLabelType, "lblLabelType");
			this.lblLabelType.Name = "lblLabelType";
			// 
			// prvFillProps
			// 
			this.prvFillProps.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prvFillProps.FillProperties = null;
			resources.ApplyResources(this.prvFillProps, "prvFillProps");
			this.prvFillProps.Name = "prvFillProps";
			// 
			// prvLineProps
			// 
			this.prvLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvLineProps, "prvLineProps");
			this.prvLineProps.Name = "prvLineProps";
			// 
			// cboLabelType
			// 
			this.cboLabelType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cboLabelType.DropDownHeight = 120;
			this.cboLabelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLabelType.FormattingEnabled = true;
			resources.ApplyResources(this.cboLabelType, "cboLabelType");
			this.cboLabelType.Name = "cboLabelType";
			this.cboLabelType.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// chkFreeItemText
			// 
			resources.ApplyResources(this.chkFreeItemText, "chkFreeItemText");
			this.chkFreeItemText.Name = "chkFreeItemText";
			this.chkFreeItemText.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.chkFreeItemText.UseVisualStyleBackColor = true;
			// 
			// ChildTextLabelPropertiesPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.grpLayout,
            this.grpText});
			this.Name = "ChildTextLabelPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpText.ResumeLayout(false);
			this.grpText.PerformLayout();
			this.grpLayout.ResumeLayout(false);
			this.grpLayout.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.GroupBox grpText;
		private System.Windows.Forms.CheckBox chkAutoItemDescription;
		private System.Windows.Forms.TextBox txtItemDescription;
		private System.Windows.Forms.CheckBox chkItemDescription;
		private System.Windows.Forms.TextBox txtSeparator;
		private System.Windows.Forms.CheckBox chkSeparator;
		private System.Windows.Forms.TextBox txtItemText;
		private System.Windows.Forms.CheckBox chkAutoItemText;
		private System.Windows.Forms.CheckBox chkItemText;
		private System.Windows.Forms.GroupBox grpLayout;
		/// <summary>
		/// Its item positions must line up with ChildTextLabelType values, because UpdateDialogData
		/// casts the selected index to and from the enum.
		/// </summary>
		private LabelTypeComboBox cboLabelType;
		private System.Windows.Forms.Label lblLabelType;
		private System.Windows.Forms.Label lblFillProps;
		private System.Windows.Forms.Label lblLineProps;
		/// <summary>
		/// Bound in OnInitDialogPage to the label's live fill object, so edits made through it
		/// bypass UpdateDialogData.
		/// </summary>
		private Brivelin.CyGUI.Drawing.FillPropertiesPreview prvFillProps;
		private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvLineProps;
		private System.Windows.Forms.CheckBox chkFreeItemText;
		private System.ComponentModel.Container components;
	}
}
