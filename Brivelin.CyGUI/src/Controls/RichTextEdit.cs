/*
 * Builds an editor control from a rich text box and two toolbars: file and edit buttons with a
 * variable picker, and a format picker with an angle editor. Toolbar clicks are dispatched by tool
 * key to actions on the shared text box. SetText pushes text and formatting in. Formats picked
 * later are applied through UpdateTextProperties, either to the whole box or to the selection,
 * depending on PropsForWholeText. Both typed edits and format changes come out as the one
 * TextValueChanged event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Brivelin.CyGUI.Drawing;
using System.Windows.Forms;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// A rich text editor control.
	/// </summary>
	[DefaultEvent("TextChanged")]
	public class RichTextEdit : UserControl
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public RichTextEdit()
		{
			// This must run first because it creates textBox and every other child control and
			// wires their events; touching textBox before it would throw NullReferenceException.
			InitializeComponent();
			textBox.Settings.KeywordColor = Color.Green;
		}

		#endregion

		#region Overriden functions

		/// <summary>
		/// Cleans up all allocated resources.
		/// </summary>
		/// <param name="disposing">If true, then dispose resources.</param>
		protected override void Dispose(bool disposing)
		{
			// components owns the toolbars manager and image list, which were constructed with it;
			// child controls in Controls are disposed by base.Dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Event delegates

		/// <summary>
		/// Occurs if text changes.
		/// </summary>
		[Description("Occurs if the text has changed.")]
		public event EventHandler TextValueChanged;

		#endregion

		#region Properties

		/// <summary>
		/// Indirect access to the text box.
		/// </summary>
		[Browsable(false)]
		public TextVariableRichTextBox TextBox
		{
			get
			{
				return textBox;
			}
		}

		/// <summary>
		/// Gets or sets the text angle.
		/// </summary>
		[Browsable(false)]
		public double TextAngle
		{
			// Until set, this returns 1, the value InitializeComponent assigns to edtAngle.
			get
			{
				// The designer caps edtAngle at 2π (6.2832).
				return edtAngle.Value;
			}
			set
			{
				// There is no range check here; the value goes straight to edtAngle, so any limits
				// are whatever the NumericEditor enforces.
				edtAngle.Value = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the text box can be modified.
		/// </summary>
		[Browsable(false)]
		public bool TextBoxReadOnly
		{
			get
			{
				return textBox.ReadOnly;
			}
			set
			{
				textBox.ReadOnly = value;
				// A read-only box gets the control background so it looks locked.
				textBox.BackColor = value ? SystemColors.Control : SystemColors.Window;
			}
		}

		/// <summary>
		/// Gets or sets whether the text position controls are enabled.
		/// </summary>
		[Browsable(false)]
		public bool TextPositionControlsEnabled
		{
			get
			{
				return mTextPositionControlsEnabled;
			}
			set
			{
				// Child controls are only touched when the value actually changes.
				if (mTextPositionControlsEnabled != value)
				{
					mTextPositionControlsEnabled = value;
					// Both children read the same field, so the angle editor and the selector's
					// position controls stay in step.
					edtAngle.Enabled = mTextPositionControlsEnabled;
					textDataSelector.TextPositionControlsEnabled = mTextPositionControlsEnabled;
				}
			}
		}

		/// <summary>
		/// Indicating whether the text properties apply to the whole text.
		/// </summary>
		[Category("TextEditor"), Description("Indicating whether the text properties apply to the whole text."), DefaultValue(true)]
		public bool PropsForWholeText
		{
			get { return mPropsForWholeText; }
			// Only UpdateTextProperties reads this, on the next format change; changing it does
			// not reformat text already in the box.
			set { mPropsForWholeText = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sets the text.
		/// </summary>
		/// <param name="text">The text to set.</param>
		/// <param name="textData">The text data.</param>
		public void SetText(string text, TextData textData)
		{
			// Colour and font are applied before the text. Setting the text raises
			// TextValueChanged. textData must not be null.
			textBox.ForeColor = textData.Color;
			// A fresh font is built from textData and replaces the box font for all text.
			textBox.Font = textData.CreateFont();
			textBox.Text = text;
			// The selector gets the same TextData, so later format changes start from these
			// values.
			textDataSelector.TextData = textData;
		}

		/// <summary>
		/// ToolClick action.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		void ultraToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
		{
			// The keys must match the tool keys in InitializeComponent. Unknown keys do nothing.
			switch (e.Tool.Key)
			{
				case "tbbNew":
					// Clear empties the text; the control-wide Font and ForeColor set by SetText
					// stay.
					textBox.Clear();
					break;

				case "tbbOpen":
					// The dialog is restricted to the text file type, and it picks the loader that
					// matches the chosen file.
					CyOpenFileDialog openDlg = new CyOpenFileDialog(CyFileType.Text);
					if (openDlg.ShowDialog(this) == DialogResult.OK)
					{
						ITextLoader loader = openDlg.ChosenLoader as ITextLoader;
						// Without a matching loader the text is left unchanged and only an error
						// is logged.
						if (loader != null)
						{
							// The loader fills the text box directly, so the change reaches
							// TextValueChanged through textBox_TextChanged like a typed edit.
							loader.Load(this.textBox, openDlg.ChosenFile);
						}
						else
						{
							Logging.Log(this, "No text loader available!", LoggingType.Error);
						}
					}
					break;

				case "tbbSave":
					CySaveFileDialog saveDlg = new CySaveFileDialog(CyFileType.Text);
					if (saveDlg.ShowDialog(this) == DialogResult.OK)
					{
						ITextWriter writer = saveDlg.ChosenWriter as ITextWriter;
						// Without a matching writer nothing is written and only an error is
						// logged.
						if (writer != null)
						{
							writer.Write(this.textBox, saveDlg.ChosenFile);
						}
						else
						{
							Logging.Log(this, "No text writer available!", LoggingType.Error);
						}
					}
					break;

				case "tbbUndo":
					// The CanUndo check turns a click with nothing to undo into a no-op; Redo is
					// guarded the same way.
					if (textBox.CanUndo)
					{
						textBox.Undo();
					}
					break;

				case "tbbRedo":
					if (textBox.CanRedo)
					{
						textBox.Redo();
					}
					break;

				case "tbbCut":
					textBox.Cut();
					break;

				case "tbbCopy":
					textBox.Copy();
					break;

				case "tbbPaste":
					textBox.Paste();
					break;

				case "tbbNewLine":
					// Unlike typing Enter over a selection, this keeps the selected text (see
					// InsertNewlineAtCaretPosition).
					InsertNewlineAtCaretPosition();
					break;
			}
		}

		/// <summary>
		/// Text changed action.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		void textBox_TextChanged(object sender, EventArgs e)
		{
			// The null check covers the case of no subscriber; the sender passed on is the text
			// box.
			if (TextValueChanged != null)
			{
				TextValueChanged(sender, e);
			}
		}

		/// <summary>
		/// TextDataChanged action.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void textDataSelector_TextDataChanged(object sender, TextDataChangedEventArgs e)
		{
			// The font is applied before the event is raised, so listeners see the updated text
			// box.
			UpdateTextProperties();
			if (TextValueChanged != null)
			{
				// Here the sender is the selector, not the text box as in textBox_TextChanged, so
				// handlers must not rely on the sender type.
				TextValueChanged(sender, e);
			}
		}

		private void textVariableSelector_TextVariableInsert(object sender, TextVariableInsertEventArgs e)
		{
			// This replaces any selection with the variable key. The caret is then moved past it
			// with nothing selected, and focus goes back to the box so typing can continue.
			textBox.SelectedText = e.TextVariable.Key;
			// Whatever SelectionStart and SelectionLength the box reports after the insert are
			// summed; for example, start 2 and length 3 put the caret at 5.
			textBox.SelectionStart = textBox.SelectionStart + textBox.SelectionLength;
			textBox.SelectionLength = 0;
			textBox.Focus();
		}

		/// <summary>
		/// Inserts a newline character at the current caret position.
		/// </summary>
		private void InsertNewlineAtCaretPosition()
		{
			// At the end of the text, appending keeps the caret at the end. Elsewhere the text is
			// rebuilt, so the caret has to be restored. For example, "abc" with the caret at 1
			// becomes "a\nbc" with the caret at 2. Any selection is kept as text, and the newline
			// goes in at its start.
			if (textBox.SelectionStart == textBox.Text.Length)
			{
				textBox.AppendText("\n");
			}
			else
			{
				int caretPos = textBox.SelectionStart;
				// caretPos is at most Text.Length, so both Substring calls stay in range; the
				// second takes everything from caretPos to the end.
				string textBeforeCaret = textBox.Text.Substring(0, caretPos);
				string textAfterCaret = textBox.Text.Substring(caretPos, textBox.Text.Length - caretPos);
				// Assigning Text raises TextChanged, so TextValueChanged fires for this insert as
				// well.
				textBox.Text = textBeforeCaret + "\n" + textAfterCaret;
				textBox.SelectionStart = caretPos + 1;
			}
		}

		/// <summary>
		/// Updates the text that is selected (or all if nothing is selected) with the chosen properties.
		/// </summary>
		private void UpdateTextProperties()
		{
			// For the whole text, the selection is collapsed and the control font is replaced.
			// Otherwise only the selection, or the insertion point if nothing is selected, gets
			// the new font.
			if (mPropsForWholeText)
			{
				textBox.SelectionLength = 0;
				// The font comes from the selector's current TextData, so the whole box matches
				// what the selector shows.
				textBox.Font = textDataSelector.TextData.CreateFont();
			}
			else
			{
				textBox.SelectionFont = textDataSelector.TextData.CreateFont();
			}
			// Highlighting is reapplied because the font was just replaced.
			textBox.UpdateSyntaxHighlighting();
		}

		#endregion

		#region Other Member Variables

		#region Designer generated code

		/// <summary>
		/// The four dock areas host the toolbars on each side; the manager docks within this
		/// control.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RichTextEdit_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RichTextEdit_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RichTextEdit_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RichTextEdit_Toolbars_Dock_Area_Bottom;
		/// <summary>
		/// The single text box that every handler, loader and writer in this class reads from or
		/// writes to.
		/// </summary>
		private TextVariableRichTextBox textBox;
		/// <summary>
		/// Routes every toolbar button click to ultraToolbarsManager_ToolClick by tool key.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager;
		private ImageList imageList;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The angle editor on the Format toolbar; its value is exposed as TextAngle.
		/// </summary>
		private NumericEditor edtAngle;
		private TextVariableSelector textVariableSelector;
		/// <summary>
		/// The format picker whose TextData supplies the fonts applied by UpdateTextProperties.
		/// </summary>
		private TextDataSelector textDataSelector;
		/// <summary>
		/// Starts true, matching edtAngle's default enabled state; because the setter skips equal
		/// values, setting true first does nothing.
		/// </summary>
		bool mTextPositionControlsEnabled = true;
		/// <summary>
		/// This default must stay in line with the DefaultValue(true) attribute on
		/// PropsForWholeText.
		/// </summary>
		bool mPropsForWholeText = true;

		#endregion

		#endregion

		#region Code generated by visual studio designer

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RichTextEdit));
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("RichTextEditToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbNew");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbOpen");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbSave");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbCut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbCopy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbPaste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbNewLine");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbUndo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbRedo");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("lblAutotext");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("TextVariables");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Format");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("tbbTextData");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("lblAngle");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool3 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("tbbAngle");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbNew");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbOpen");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbSave");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbUndo");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbRedo");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbCut");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbCopy");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbPaste");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbbNewLine");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool4 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("tbbAngle");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool3 = new Infragistics.Win.UltraWinToolbars.LabelTool("lblAngle");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool5 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("tbbTextData");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool4 = new Infragistics.Win.UltraWinToolbars.LabelTool("lblAutotext");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool6 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("TextVariables");
			this.textVariableSelector = new TextVariableSelector();
			this.textDataSelector = new TextDataSelector();
			this.edtAngle = new NumericEditor();
			this.textBox = new TextVariableRichTextBox();
			this.ultraToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this._RichTextEdit_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._RichTextEdit_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._RichTextEdit_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._RichTextEdit_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.edtAngle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).BeginInit();
			this.SuspendLayout();
			//
			// textVariableSelector
			//
			resources.ApplyResources(this.textVariableSelector, "textVariableSelector");
			this.textVariableSelector.Name = "textVariableSelector";
			this.textVariableSelector.TextVariableInsert += new Brivelin.CyGUI.Controls.TextVariableInsertEventHandler(this.textVariableSelector_TextVariableInsert);
			//
			// textDataSelector
			//
			resources.ApplyResources(this.textDataSelector, "textDataSelector");
			this.textDataSelector.Name = "textDataSelector";
			this.textDataSelector.TextDataChanged += new Brivelin.CyGUI.Controls.TextDataChangedEventHandler(this.textDataSelector_TextDataChanged);
			//
			// edtAngle
			//
			this.edtAngle.BackColor = System.Drawing.Color.Transparent;
			this.edtAngle.LabelWidth = 24;
			resources.ApplyResources(this.edtAngle, "edtAngle");
			this.edtAngle.MaxValue = 6.2831853071795862;
			this.edtAngle.Name = "edtAngle";
			this.edtAngle.Value = 1;
			this.edtAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
			//
			// textBox
			//
			this.textBox.AutoWordSelection = true;
			this.textBox.CausesValidation = false;
			resources.ApplyResources(this.textBox, "textBox");
			this.textBox.Name = "textBox";
			this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			//
			// ultraToolbarsManager
			//
			this.ultraToolbarsManager.AlwaysShowMenusExpanded = Infragistics.Win.DefaultableBoolean.True;
			this.ultraToolbarsManager.DesignerFlags = 1;
			this.ultraToolbarsManager.DockWithinContainer = this;
			this.ultraToolbarsManager.ImageListSmall = this.imageList;
			this.ultraToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
			this.ultraToolbarsManager.ShowFullMenusDelay = 500;
			this.ultraToolbarsManager.ShowQuickCustomizeButton = false;
			//
			// ultraToolbar1
			//
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.IsMainMenuBar = true;
			resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
			buttonTool4.InstanceProps.IsFirstInGroup = true;
			buttonTool7.InstanceProps.IsFirstInGroup = true;
			buttonTool8.InstanceProps.IsFirstInGroup = true;
			labelTool1.InstanceProps.IsFirstInGroup = true;
			controlContainerTool1.Control = this.textVariableSelector;
			ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            labelTool1,
            controlContainerTool1});
			//
			// ultraToolbar2
			//
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 1;
			resources.ApplyResources(ultraToolbar2, "ultraToolbar2");
			controlContainerTool2.Control = this.textDataSelector;
			controlContainerTool2.InstanceProps.IsFirstInGroup = true;
			labelTool2.InstanceProps.IsFirstInGroup = true;
			controlContainerTool3.Control = this.edtAngle;
			controlContainerTool3.InstanceProps.Width = 98;
			ultraToolbar2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            controlContainerTool2,
            labelTool2,
            controlContainerTool3});
			//
			// ultraToolbarsManager
			//
			this.ultraToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
			this.ultraToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this.ultraToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager_ToolClick);
			appearance1.Image = 0;
			buttonTool10.SharedProps.AppearancesSmall.Appearance = appearance1;
			buttonTool10.SharedProps.Caption = resources.GetString("resource.Caption");
			buttonTool10.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			buttonTool10.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText");
			appearance2.Image = 1;
			buttonTool11.SharedProps.AppearancesSmall.Appearance = appearance2;
			buttonTool11.SharedProps.Caption = resources.GetString("resource.Caption1");
			buttonTool11.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			buttonTool11.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText1");
			appearance3.Image = 2;
			buttonTool12.SharedProps.AppearancesSmall.Appearance = appearance3;
			buttonTool12.SharedProps.Caption = resources.GetString("resource.Caption2");
			buttonTool12.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			buttonTool12.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText2");
			appearance4.Image = 6;
			buttonTool13.SharedProps.AppearancesSmall.Appearance = appearance4;
			buttonTool13.SharedProps.Caption = resources.GetString("resource.Caption3");
			buttonTool13.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			buttonTool13.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText3");
			appearance5.Image = 7;
			buttonTool14.SharedProps.AppearancesSmall.Appearance = appearance5;
			buttonTool14.SharedProps.Caption = resources.GetString("resource.Caption4");
			buttonTool14.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
			buttonTool14.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText4");
			appearance6.Image = 8;
			buttonTool15.SharedProps.AppearancesSmall.Appearance = appearance6;
			buttonTool15.SharedProps.Caption = resources.GetString("resource.Caption5");
			buttonTool15.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			buttonTool15.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText5");
			appearance7.Image = 9;
			buttonTool16.SharedProps.AppearancesSmall.Appearance = appearance7;
			buttonTool16.SharedProps.Caption = resources.GetString("resource.Caption6");
			buttonTool16.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			buttonTool16.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText6");
			appearance8.Image = 10;
			buttonTool17.SharedProps.AppearancesSmall.Appearance = appearance8;
			buttonTool17.SharedProps.Caption = resources.GetString("resource.Caption7");
			buttonTool17.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			buttonTool17.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText7");
			appearance9.Image = 11;
			buttonTool18.SharedProps.AppearancesSmall.Appearance = appearance9;
			buttonTool18.SharedProps.Caption = resources.GetString("resource.Caption8");
			buttonTool18.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText8");
			controlContainerTool4.Control = this.edtAngle;
			controlContainerTool4.SharedProps.Caption = resources.GetString("resource.Caption9");
			controlContainerTool4.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText9");
			controlContainerTool4.SharedProps.Width = 98;
			appearance10.Image = 12;
			labelTool3.SharedProps.AppearancesSmall.Appearance = appearance10;
			labelTool3.SharedProps.Caption = resources.GetString("resource.Caption10");
			labelTool3.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			labelTool3.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText10");
			controlContainerTool5.Control = this.textDataSelector;
			controlContainerTool5.SharedProps.Caption = resources.GetString("resource.Caption11");
			controlContainerTool5.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText11");
			resources.ApplyResources(appearance11, "appearance11");
			labelTool4.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance11;
			labelTool4.SharedProps.Caption = resources.GetString("resource.Caption12");
			controlContainerTool6.Control = this.textVariableSelector;
			controlContainerTool6.SharedProps.Caption = resources.GetString("resource.Caption13");
			controlContainerTool6.SharedProps.CustomizerCaption = resources.GetString("resource.CustomizerCaption");
			this.ultraToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            buttonTool17,
            buttonTool18,
            controlContainerTool4,
            labelTool3,
            controlContainerTool5,
            labelTool4,
            controlContainerTool6});
			//
			// imageList
			//
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Magenta;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			//
			// _RichTextEdit_Toolbars_Dock_Area_Left
			//
			this._RichTextEdit_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._RichTextEdit_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._RichTextEdit_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._RichTextEdit_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this._RichTextEdit_Toolbars_Dock_Area_Left, "_RichTextEdit_Toolbars_Dock_Area_Left");
			this._RichTextEdit_Toolbars_Dock_Area_Left.Name = "_RichTextEdit_Toolbars_Dock_Area_Left";
			this._RichTextEdit_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager;
			//
			// _RichTextEdit_Toolbars_Dock_Area_Right
			//
			this._RichTextEdit_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._RichTextEdit_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._RichTextEdit_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._RichTextEdit_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this._RichTextEdit_Toolbars_Dock_Area_Right, "_RichTextEdit_Toolbars_Dock_Area_Right");
			this._RichTextEdit_Toolbars_Dock_Area_Right.Name = "_RichTextEdit_Toolbars_Dock_Area_Right";
			this._RichTextEdit_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager;
			//
			// _RichTextEdit_Toolbars_Dock_Area_Top
			//
			this._RichTextEdit_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._RichTextEdit_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._RichTextEdit_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._RichTextEdit_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this._RichTextEdit_Toolbars_Dock_Area_Top, "_RichTextEdit_Toolbars_Dock_Area_Top");
			this._RichTextEdit_Toolbars_Dock_Area_Top.Name = "_RichTextEdit_Toolbars_Dock_Area_Top";
			this._RichTextEdit_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager;
			//
			// _RichTextEdit_Toolbars_Dock_Area_Bottom
			//
			this._RichTextEdit_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._RichTextEdit_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._RichTextEdit_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._RichTextEdit_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this._RichTextEdit_Toolbars_Dock_Area_Bottom, "_RichTextEdit_Toolbars_Dock_Area_Bottom");
			this._RichTextEdit_Toolbars_Dock_Area_Bottom.Name = "_RichTextEdit_Toolbars_Dock_Area_Bottom";
			this._RichTextEdit_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager;
			//
			// RichTextEdit
			//
			this.Controls.Add(this.textVariableSelector);
			this.Controls.Add(this.textDataSelector);
			this.Controls.Add(this.edtAngle);
			this.Controls.Add(this.textBox);
			this.Controls.Add(this._RichTextEdit_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._RichTextEdit_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._RichTextEdit_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._RichTextEdit_Toolbars_Dock_Area_Bottom);
			this.Name = "RichTextEdit";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.edtAngle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
