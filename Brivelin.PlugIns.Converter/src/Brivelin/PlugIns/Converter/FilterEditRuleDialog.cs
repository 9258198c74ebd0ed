/*
 * Defines a dialog that holds a group box with two labeled text boxes, all sized, placed and
 * captioned from the resource file rather than in code. RuleName and RuleExtension read and write
 * those text boxes directly, so the dialog keeps no copy of the rule. The constructor must finish
 * building the controls before either property is used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.Misc;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyPlugIn;

using Brivelin.PrilaZo;


namespace Brivelin.PlugIns.Converter
{
	/// <summary>
	/// Modal dialog that edits one file filter rule as a name and an extension. Callers set both
	/// properties before showing it and read them back after it closes.
	/// </summary>
	public class FilterEditRuleDialog : CyDialog 
	{
		#region Controls

		private Infragistics.Win.Misc.UltraGroupBox grpCustomFilterProperties;
		private Infragistics.Win.Misc.UltraLabel lblCustomFilterExtension;
		private Infragistics.Win.Misc.UltraLabel lblCustomFilterName;
		private System.Windows.Forms.TextBox txtCustomFilterExtension;
		private System.Windows.Forms.TextBox txtCustomFilterName;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructor
		public FilterEditRuleDialog( )
		{
			// Must run before RuleName or RuleExtension is touched, because both dereference the
			// text boxes created here.
			InitializeComponent( );
		}
		#endregion

		#region Clean up resources

		/// <summary>
		/// Releases the designer container only on an explicit dispose, then lets the base dialog
		/// release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // InitializeComponent never assigns components, so it stays null and this check
                // prevents a NullReferenceException.
                if ( this.components != null )
				    this.components.Dispose( );
			}
			// Runs whether or not disposing is true, so the base dialog cleans up on both the
			// explicit and the finalizer path.
			base.Dispose( disposing );
		}
		#endregion 
		#region Windows Form Designer generated code


		/// <summary>
		/// Every visual property is read from the resource file by control name, so renaming a
		/// control also means renaming its resource keys. The form's own keys use the "$this"
		/// prefix.
		/// </summary>
		private void InitializeComponent( )
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof( FilterEditRuleDialog ));
            this.grpCustomFilterProperties = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblCustomFilterExtension = new Infragistics.Win.Misc.UltraLabel();
            this.lblCustomFilterName = new Infragistics.Win.Misc.UltraLabel();
            this.txtCustomFilterExtension = new System.Windows.Forms.TextBox();
            this.txtCustomFilterName = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.grpCustomFilterProperties)).BeginInit();
            this.grpCustomFilterProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpCustomFilterProperties
            // 
            this.grpCustomFilterProperties.AccessibleDescription = resources.GetString("grpCustomFilterProperties.AccessibleDescription");
            this.grpCustomFilterProperties.AccessibleName = resources.GetString("grpCustomFilterProperties.AccessibleName");
            this.grpCustomFilterProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpCustomFilterProperties.Anchor")));
            this.grpCustomFilterProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpCustomFilterProperties.BackgroundImage")));
            this.grpCustomFilterProperties.Controls.Add(this.lblCustomFilterExtension);
            this.grpCustomFilterProperties.Controls.Add(this.lblCustomFilterName);
            this.grpCustomFilterProperties.Controls.Add(this.txtCustomFilterExtension);
            this.grpCustomFilterProperties.Controls.Add(this.txtCustomFilterName);
            this.grpCustomFilterProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpCustomFilterProperties.Dock")));
            this.grpCustomFilterProperties.Enabled = ((bool)(resources.GetObject("grpCustomFilterProperties.Enabled")));
            this.grpCustomFilterProperties.Font = ((System.Drawing.Font)(resources.GetObject("grpCustomFilterProperties.Font")));
            this.grpCustomFilterProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpCustomFilterProperties.ImeMode")));
            this.grpCustomFilterProperties.Location = ((System.Drawing.Point)(resources.GetObject("grpCustomFilterProperties.Location")));
            this.grpCustomFilterProperties.Name = "grpCustomFilterProperties";
            this.grpCustomFilterProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpCustomFilterProperties.RightToLeft")));
            this.grpCustomFilterProperties.Size = ((System.Drawing.Size)(resources.GetObject("grpCustomFilterProperties.Size")));
            this.grpCustomFilterProperties.SupportThemes = false;
            this.grpCustomFilterProperties.TabIndex = ((int)(resources.GetObject("grpCustomFilterProperties.TabIndex")));
            this.grpCustomFilterProperties.Text = resources.GetString("grpCustomFilterProperties.Text");
            this.grpCustomFilterProperties.Visible = ((bool)(resources.GetObject("grpCustomFilterProperties.Visible")));
            // 
            // lblCustomFilterExtension
            // 
            this.lblCustomFilterExtension.AccessibleDescription = resources.GetString("lblCustomFilterExtension.AccessibleDescription");
            this.lblCustomFilterExtension.AccessibleName = resources.GetString("lblCustomFilterExtension.AccessibleName");
            this.lblCustomFilterExtension.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCustomFilterExtension.Anchor")));
            this.lblCustomFilterExtension.AutoSize = ((bool)(resources.GetObject("lblCustomFilterExtension.AutoSize")));
            this.lblCustomFilterExtension.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lblCustomFilterExtension.BackgroundImage")));
            this.lblCustomFilterExtension.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCustomFilterExtension.Dock")));
            this.lblCustomFilterExtension.Enabled = ((bool)(resources.GetObject("lblCustomFilterExtension.Enabled")));
            this.lblCustomFilterExtension.Font = ((System.Drawing.Font)(resources.GetObject("lblCustomFilterExtension.Font")));
            this.lblCustomFilterExtension.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCustomFilterExtension.ImeMode")));
            this.lblCustomFilterExtension.Location = ((System.Drawing.Point)(resources.GetObject("lblCustomFilterExtension.Location")));
            this.lblCustomFilterExtension.Name = "lblCustomFilterExtension";
            this.lblCustomFilterExtension.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCustomFilterExtension.RightToLeft")));
            this.lblCustomFilterExtension.Size = ((System.Drawing.Size)(resources.GetObject("lblCustomFilterExtension.Size")));
            this.lblCustomFilterExtension.TabIndex = ((int)(resources.GetObject("lblCustomFilterExtension.TabIndex")));
            this.lblCustomFilterExtension.Text = resources.GetString("lblCustomFilterExtension.Text");
            this.lblCustomFilterExtension.Visible = ((bool)(resources.GetObject("lblCustomFilterExtension.Visible")));
            // 
            // lblCustomFilterName
            // 
            this.lblCustomFilterName.AccessibleDescription = resources.GetString("lblCustomFilterName.AccessibleDescription");
            this.lblCustomFilterName.AccessibleName = resources.GetString("lblCustomFilterName.AccessibleName");
            this.lblCustomFilterName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCustomFilterName.Anchor")));
            this.lblCustomFilterName.AutoSize = ((bool)(resources.GetObject("lblCustomFilterName.AutoSize")));
            this.lblCustomFilterName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lblCustomFilterName.BackgroundImage")));
            this.lblCustomFilterName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCustomFilterName.Dock")));
            this.lblCustomFilterName.Enabled = ((bool)(resources.GetObject("lblCustomFilterName.Enabled")));
            this.lblCustomFilterName.Font = ((System.Drawing.Font)(resources.GetObject("lblCustomFilterName.Font")));
            this.lblCustomFilterName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCustomFilterName.ImeMode")));
            this.lblCustomFilterName.Location = ((System.Drawing.Point)(resources.GetObject("lblCustomFilterName.Location")));
            this.lblCustomFilterName.Name = "lblCustomFilterName";
            this.lblCustomFilterName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCustomFilterName.RightToLeft")));
            this.lblCustomFilterName.Size = ((System.Drawing.Size)(resources.GetObject("lblCustomFilterName.Size")));
            this.lblCustomFilterName.TabIndex = ((int)(resources.GetObject("lblCustomFilterName.TabIndex")));
            this.lblCustomFilterName.Text = resources.GetString("lblCustomFilterName.Text");
            this.lblCustomFilterName.Visible = ((bool)(resources.GetObject("lblCustomFilterName.Visible")));
            // 
            // txtCustomFilterExtension
            // 
            this.txtCustomFilterExtension.AccessibleDescription = resources.GetString("txtCustomFilterExtension.AccessibleDescription");
            this.txtCustomFilterExtension.AccessibleName = resources.GetString("txtCustomFilterExtension.AccessibleName");
            this.txtCustomFilterExtension.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtCustomFilterExtension.Anchor")));
            this.txtCustomFilterExtension.AutoSize = ((bool)(resources.GetObject("txtCustomFilterExtension.AutoSize")));
            this.txtCustomFilterExtension.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtCustomFilterExtension.BackgroundImage")));
            this.txtCustomFilterExtension.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtCustomFilterExtension.Dock")));
            this.txtCustomFilterExtension.Enabled = ((bool)(resources.GetObject("txtCustomFilterExtension.Enabled")));
            this.txtCustomFilterExtension.Font = ((System.Drawing.Font)(resources.GetObject("txtCustomFilterExtension.Font")));
            this.txtCustomFilterExtension.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtCustomFilterExtension.ImeMode")));
            this.txtCustomFilterExtension.Location = ((System.Drawing.Point)(resources.GetObject("txtCustomFilterExtension.Location")));
            this.txtCustomFilterExtension.MaxLength = ((int)(resources.GetObject("txtCustomFilterExtension.MaxLength")));
            this.txtCustomFilterExtension.Multiline = ((bool)(resources.GetObject("txtCustomFilterExtension.Multiline")));
            this.txtCustomFilterExtension.Name = "txtCustomFilterExtension";
            this.txtCustomFilterExtension.PasswordChar = ((char)(resources.GetObject("txtCustomFilterExtension.PasswordChar")));
            this.txtCustomFilterExtension.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtCustomFilterExtension.RightToLeft")));
            this.txtCustomFilterExtension.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtCustomFilterExtension.ScrollBars")));
            this.txtCustomFilterExtension.Size = ((System.Drawing.Size)(resources.GetObject("txtCustomFilterExtension.Size")));
            this.txtCustomFilterExtension.TabIndex = ((int)(resources.GetObject("txtCustomFilterExtension.TabIndex")));
            this.txtCustomFilterExtension.Text = resources.GetString("txtCustomFilterExtension.Text");
            this.txtCustomFilterExtension.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtCustomFilterExtension.TextAlign")));
            this.txtCustomFilterExtension.Visible = ((bool)(resources.GetObject("txtCustomFilterExtension.Visible")));
            this.txtCustomFilterExtension.WordWrap = ((bool)(resources.GetObject("txtCustomFilterExtension.WordWrap")));
            // 
            // txtCustomFilterName
            // 
            this.txtCustomFilterName.AccessibleDescription = resources.GetString("txtCustomFilterName.AccessibleDescription");
            this.txtCustomFilterName.AccessibleName = resources.GetString("txtCustomFilterName.AccessibleName");
            this.txtCustomFilterName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtCustomFilterName.Anchor")));
            this.txtCustomFilterName.AutoSize = ((bool)(resources.GetObject("txtCustomFilterName.AutoSize")));
            this.txtCustomFilterName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtCustomFilterName.BackgroundImage")));
            this.txtCustomFilterName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtCustomFilterName.Dock")));
            this.txtCustomFilterName.Enabled = ((bool)(resources.GetObject("txtCustomFilterName.Enabled")));
            this.txtCustomFilterName.Font = ((System.Drawing.Font)(resources.GetObject("txtCustomFilterName.Font")));
            this.txtCustomFilterName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtCustomFilterName.ImeMode")));
            this.txtCustomFilterName.Location = ((System.Drawing.Point)(resources.GetObject("txtCustomFilterName.Location")));
            this.txtCustomFilterName.MaxLength = ((int)(resources.GetObject("txtCustomFilterName.MaxLength")));
            this.txtCustomFilterName.Multiline = ((bool)(resources.GetObject("txtCustomFilterName.Multiline")));
            this.txtCustomFilterName.Name = "txtCustomFilterName";
            this.txtCustomFilterName.PasswordChar = ((char)(resources.GetObject("txtCustomFilterName.PasswordChar")));
            this.txtCustomFilterName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtCustomFilterName.RightToLeft")));
            this.txtCustomFilterName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtCustomFilterName.ScrollBars")));
            this.txtCustomFilterName.Size = ((System.Drawing.Size)(resources.GetObject("txtCustomFilterName.Size")));
            this.txtCustomFilterName.TabIndex = ((int)(resources.GetObject("txtCustomFilterName.TabIndex")));
            this.txtCustomFilterName.Text = resources.GetString("txtCustomFilterName.Text");
            this.txtCustomFilterName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtCustomFilterName.TextAlign")));
            this.txtCustomFilterName.Visible = ((bool)(resources.GetObject("txtCustomFilterName.Visible")));
            this.txtCustomFilterName.WordWrap = ((bool)(resources.GetObject("txtCustomFilterName.WordWrap")));
            // 
            // DlgFilterEditRule
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.grpCustomFilterProperties);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "DlgFilterEditRule";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Controls.SetChildIndex(this.grpCustomFilterProperties, 0);
            ((System.ComponentModel.ISupportInitialize)(this.grpCustomFilterProperties)).EndInit();
            this.grpCustomFilterProperties.ResumeLayout(false);
            this.ResumeLayout(false);
        }

		#endregion
		#region Properties		

		/// <summary>
		/// Returns the raw text box content with no trimming or validation, so it may be empty.
		/// </summary>
		public string	RuleName
		{
			get { return this.txtCustomFilterName.Text; }
			// Assigning null leaves the box empty, so the getter then returns an empty string
			// rather than null.
			set	{ this.txtCustomFilterName.Text = value; }
		}

		/// <summary>
		/// Same as RuleName: the extension is stored exactly as typed.
		/// </summary>
		public string	RuleExtension
		{
			get { return this.txtCustomFilterExtension.Text; }
			set	{ this.txtCustomFilterExtension.Text = value; }
		}

		#endregion
	}
}
