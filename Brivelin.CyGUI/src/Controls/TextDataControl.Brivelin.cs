/*
 * Builds the control's layout. A font style group holds a flow-layout tool strip of checkable
 * bold, italic, underline and alignment buttons, plus a font name editor and a color selector. A
 * font size group holds a height combo box, a scaled check box and a numeric world-height editor.
 * Each child's change event is wired to a handler in the other part of the class, and sizes,
 * positions and images come from the resource file.
 */
namespace Brivelin.CyGUI.Controls
{
	partial class TextDataControl
	{
		private System.ComponentModel.IContainer						components = null;
		private System.Windows.Forms.GroupBox							grpFontStyle;
		private Infragistics.Win.UltraWinEditors.UltraFontNameEditor	fontNameEditor;
		private Brivelin.CyGUI.Controls.ColorSelection.ColorSelector	colorSelector;
		private System.Windows.Forms.GroupBox							grpFontSize;
		private NumericEditor											numWorldHeight;
		private System.Windows.Forms.CheckBox							chkScaled;
		private System.Windows.Forms.ComboBox							cboHeight;
		private System.Windows.Forms.Panel								toolStripPanel;
		private System.Windows.Forms.ToolStrip							toolStrip;
		private System.Windows.Forms.ToolStripButton					toolBold;
		private System.Windows.Forms.ToolStripButton					toolItalic;
		private System.Windows.Forms.ToolStripButton					toolUnderline;
		private System.Windows.Forms.ToolStripSeparator					toolStripSeparator;
		private System.Windows.Forms.ToolStripButton					toolAlignLeft;
		private System.Windows.Forms.ToolStripButton					toolAlignCenter;
		private System.Windows.Forms.ToolStripButton					toolAlignRight;
		private System.Windows.Forms.ToolStripSeparator					toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton					toolVAlignTop;
		private System.Windows.Forms.ToolStripButton					toolVAlignCenter;
		private System.Windows.Forms.ToolStripButton					toolVAlignBottom;

		#region Component Designer generated code

		/// <summary>
		/// Layout is suspended and the font name and numeric editors are put into BeginInit before
		/// any child is configured, then all are resumed at the end so layout runs after every
		/// resource is applied.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextDataControl));
			this.grpFontStyle = new System.Windows.Forms.GroupBox();
			this.toolStripPanel = new System.Windows.Forms.Panel();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.toolBold = new System.Windows.Forms.ToolStripButton();
			this.toolItalic = new System.Windows.Forms.ToolStripButton();
			this.toolUnderline = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.toolAlignLeft = new System.Windows.Forms.ToolStripButton();
			this.toolAlignCenter = new System.Windows.Forms.ToolStripButton();
			this.toolAlignRight = new System.Windows.Forms.ToolStripButton();
			this.fontNameEditor = new Infragistics.Win.UltraWinEditors.UltraFontNameEditor();
			this.colorSelector = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
			this.grpFontSize = new System.Windows.Forms.GroupBox();
			this.numWorldHeight = new NumericEditor();
			this.chkScaled = new System.Windows.Forms.CheckBox();
			this.cboHeight = new System.Windows.Forms.ComboBox();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolVAlignTop = new System.Windows.Forms.ToolStripButton();
			this.toolVAlignCenter = new System.Windows.Forms.ToolStripButton();
			this.toolVAlignBottom = new System.Windows.Forms.ToolStripButton();
			this.grpFontStyle.SuspendLayout();
			this.toolStripPanel.SuspendLayout();
			this.toolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fontNameEditor)).BeginInit();
			this.grpFontSize.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numWorldHeight)).BeginInit();
			this.SuspendLayout();
			// 
			// grpFontStyle
			// 
			this.grpFontStyle.Controls.Add(this.toolStripPanel);
			this.grpFontStyle.Controls.Add(this.fontNameEditor);
			this.grpFontStyle.Controls.Add(this.colorSelector);
			resources.ApplyResources(this.grpFontStyle, "grpFontStyle");
			this.grpFontStyle.Name = "grpFontStyle";
			this.grpFontStyle.TabStop = false;
			// 
			// toolStripPanel
			// 
			this.toolStripPanel.Controls.Add(this.toolStrip);
			resources.ApplyResources(this.toolStripPanel, "toolStripPanel");
			this.toolStripPanel.Name = "toolStripPanel";
			// 
			// toolStrip
			// 
			this.toolStrip.AllowMerge = false;
			resources.ApplyResources(this.toolStrip, "toolStrip");
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolBold,
				this.toolItalic,
				this.toolUnderline,
				this.toolStripSeparator,
				this.toolAlignLeft,
				this.toolAlignCenter,
				this.toolAlignRight,
				this.toolStripSeparator1,
				this.toolVAlignTop,
				this.toolVAlignCenter,
				this.toolVAlignBottom});
			this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			// 
			// toolBold
			// 
			this.toolBold.CheckOnClick = true;
			this.toolBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolBold, "toolBold");
			this.toolBold.Name = "toolBold";
			this.toolBold.CheckedChanged += new System.EventHandler(this.OnBoldChanged);
			// 
			// toolItalic
			// 
			this.toolItalic.CheckOnClick = true;
			this.toolItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolItalic, "toolItalic");
			this.toolItalic.Name = "toolItalic";
			this.toolItalic.CheckedChanged += new System.EventHandler(this.OnItalicChanged);
			// 
			// toolUnderline
			// 
			this.toolUnderline.CheckOnClick = true;
			this.toolUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolUnderline, "toolUnderline");
			this.toolUnderline.Name = "toolUnderline";
			this.toolUnderline.CheckedChanged += new System.EventHandler(this.OnUnderlineChanged);
			// 
			// toolStripSeparator
			// 
			this.toolStripSeparator.Name = "toolStripSeparator";
			resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
			// 
			// toolAlignLeft
			// 
			this.toolAlignLeft.CheckOnClick = true;
			this.toolAlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolAlignLeft, "toolAlignLeft");
			this.toolAlignLeft.Name = "toolAlignLeft";
			this.toolAlignLeft.CheckedChanged += new System.EventHandler(this.chkAlignLeft_CheckedChanged);
			// 
			// toolAlignCenter
			// 
			this.toolAlignCenter.CheckOnClick = true;
			this.toolAlignCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolAlignCenter, "toolAlignCenter");
			this.toolAlignCenter.Name = "toolAlignCenter";
			this.toolAlignCenter.CheckedChanged += new System.EventHandler(this.chkAlignCenter_CheckedChanged);
			// 
			// toolAlignRight
			// 
			this.toolAlignRight.CheckOnClick = true;
			this.toolAlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolAlignRight, "toolAlignRight");
			this.toolAlignRight.Name = "toolAlignRight";
			this.toolAlignRight.CheckedChanged += new System.EventHandler(this.chkAlignRight_CheckedChanged);
			// 
			// fontNameEditor
			// 
			this.fontNameEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			resources.ApplyResources(this.fontNameEditor, "fontNameEditor");
			this.fontNameEditor.Name = "fontNameEditor";
			this.fontNameEditor.ValueChanged += new System.EventHandler(this.OnFontNameChanged);
			// 
			// colorSelector
			// 
			this.colorSelector.Color = System.Drawing.Color.White;
			resources.ApplyResources(this.colorSelector, "colorSelector");
			this.colorSelector.Name = "colorSelector";
			this.colorSelector.ColorChanged += new System.EventHandler(this.OnColorChanged);
			// 
			// grpFontSize
			// 
			this.grpFontSize.Controls.Add(this.numWorldHeight);
			this.grpFontSize.Controls.Add(this.chkScaled);
			this.grpFontSize.Controls.Add(this.cboHeight);
			resources.ApplyResources(this.grpFontSize, "grpFontSize");
			this.grpFontSize.Name = "grpFontSize";
			this.grpFontSize.TabStop = false;
			// 
			// numWorldHeight
			// 
			this.numWorldHeight.BackColor = System.Drawing.Color.Transparent;
			this.numWorldHeight.LabelWidth = 28;
			resources.ApplyResources(this.numWorldHeight, "numWorldHeight");
			this.numWorldHeight.Name = "numWorldHeight";
			this.numWorldHeight.Value = 1d;
			this.numWorldHeight.ValueType = NumericValueType.Length;
			this.numWorldHeight.ValueChanged += new System.EventHandler(this.numUnitText_ValueChanged);
			// 
			// chkScaled
			// 
			resources.ApplyResources(this.chkScaled, "chkScaled");
			this.chkScaled.Name = "chkScaled";
			this.chkScaled.UseVisualStyleBackColor = true;
			this.chkScaled.CheckedChanged += new System.EventHandler(this.OnScaledChanged);
			// 
			// cboHeight
			// 
			this.cboHeight.FormattingEnabled = true;
			resources.ApplyResources(this.cboHeight, "cboHeight");
			this.cboHeight.Name = "cboHeight";
			this.cboHeight.SelectedIndexChanged += new System.EventHandler(this.comboHeight_SelectedIndexChanged);
			this.cboHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboHeight_KeyDown);
			this.cboHeight.TextUpdate += new System.EventHandler(this.comboHeight_TextUpdate);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// toolVAlignTop
			// 
			this.toolVAlignTop.CheckOnClick = true;
			this.toolVAlignTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolVAlignTop, "toolVAlignTop");
			this.toolVAlignTop.Name = "toolVAlignTop";
			this.toolVAlignTop.CheckedChanged += new System.EventHandler(this.chkVAlignTop_CheckedChanged);
			// 
			// toolVAlignCenter
			// 
			this.toolVAlignCenter.CheckOnClick = true;
			this.toolVAlignCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolVAlignCenter, "toolVAlignCenter");
			this.toolVAlignCenter.Name = "toolVAlignCenter";
			this.toolVAlignCenter.CheckedChanged += new System.EventHandler(this.chkVAlignCenter_CheckedChanged);
			// 
			// toolVAlignBottom
			// 
			this.toolVAlignBottom.CheckOnClick = true;
			this.toolVAlignBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolVAlignBottom, "toolVAlignBottom");
			this.toolVAlignBottom.Name = "toolVAlignBottom";
			this.toolVAlignBottom.CheckedChanged += new System.EventHandler(this.chkVAlignBottom_CheckedChanged);
			// 
			// TextDataControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpFontSize);
			this.Controls.Add(this.grpFontStyle);
			this.Name = "TextDataControl";
			this.grpFontStyle.ResumeLayout(false);
			this.grpFontStyle.PerformLayout();
			this.toolStripPanel.ResumeLayout(false);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.fontNameEditor)).EndInit();
			this.grpFontSize.ResumeLayout(false);
			this.grpFontSize.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numWorldHeight)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
