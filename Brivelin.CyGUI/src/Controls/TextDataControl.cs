/*
 * Edits a TextData object in place through font, color, style, alignment and height inputs. The
 * Data setter copies the object's values into the child controls, and each child's change handler
 * writes one property back to that same object and raises DataChanged carrying it. m_inUpdate is
 * set while the control itself changes alignment buttons or the height combo's selection, so the
 * guarded handlers do not treat those changes as user edits. Height comes from a preset combo item
 * or from typed text normalised to the current culture's decimal separator, while the scaled check
 * box switches input to a world-height editor. Data must hold a non-null object before the user
 * edits anything, because the handlers use m_textData without a null check.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// Supplies a control used to set the properties of a <see cref="TextData"/> object.
	/// </summary>
	public partial class TextDataControl : UserControl
	{
		/// <summary>
		/// The object being edited; handlers change it in place and every DataChanged event carries
		/// this same reference.
		/// </summary>
		private TextData			m_textData;
		/// <summary>
		/// Set while the control changes alignment buttons or the height selection itself, so the
		/// guarded handlers return at once instead of writing back and raising DataChanged again.
		/// </summary>
		private bool				m_inUpdate					= false;
		/// <summary>
		/// Decimal separator GetCurrentHeight normalises typed heights to; read once in the
		/// constructor, so a later culture change is not picked up.
		/// </summary>
		private string				m_decimalSeparator			= ".";

		/// <summary>
		/// Initializes a new instance of the <see cref="TextDataControl"/> class.
		/// </summary>
		public TextDataControl()
			: base()
		{
			// Must run first, since it creates cboHeight and the other children used below.
			this.InitializeComponent();

			// text heights
			this.cboHeight.Items.Add(new ItemSize("1.2 mm",1.2f));
			this.cboHeight.Items.Add(new ItemSize("1.8 mm",1.8f));
			this.cboHeight.Items.Add(new ItemSize("2.5 mm",2.5f));
			this.cboHeight.Items.Add(new ItemSize("3.5 mm",3.5f));
			this.cboHeight.Items.Add(new ItemSize("5.0 mm",5.0f));
			this.cboHeight.Items.Add(new ItemSize("7.0 mm",7.0f));
			this.cboHeight.Items.Add(new ItemSize("10.0 mm",10.0f));
			this.cboHeight.Items.Add(new ItemSize("14.0 mm",14.0f));
			this.cboHeight.Items.Add(new ItemSize("20.0 mm",20.0f));

			this.m_decimalSeparator = Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		}

		#region Events

		/// <summary>
		/// Occurs when the user changed the text settings.
		/// </summary>
		[Description("Occurs when the user changed the text settings.")]
		public event TextDataChangedEventHandler			DataChanged;

		#endregion

		#region Public Properties

		/// <summary>
		/// Sets or gets the text data this control is to modify.
		/// </summary>
		public TextData Data
		{
			set
			{
				// The field is assigned before the children are updated because setting the font
				// name, color, style and scaled controls runs their change handlers, which read
				// m_textData and write the same values back, possibly raising DataChanged. A null
				// value is stored but leaves the children showing the previous settings.
				this.m_textData = value;

				if (this.m_textData != null)
				{
					this.fontNameEditor.Value = this.m_textData.FamilyName;
					this.colorSelector.Color = this.m_textData.Color;
					this.toolBold.Checked = this.m_textData.Bold;
					this.toolItalic.Checked = this.m_textData.Italic;
					this.toolUnderline.Checked = this.m_textData.Underline;
					this.chkScaled.Checked = this.m_textData.Scaled;

					// Selects the matching preset or shows the height as text, guarding its own
					// combo change.
					this.OnDisplayCurrentHeight();

					this.numWorldHeight.Value = this.m_textData.WorldHeight;
					// Called directly because OnScaledChanged, which also does this, runs only
					// when the check state actually changed.
					this.EnableWorldUnitText();

					// Setting each button's Checked raises CheckedChanged, and without the guard
					// the alignment handlers would rewrite HAlign or VAlign from a half-updated
					// button row.
					this.m_inUpdate = true;
					this.OnDisplayHorizAlignment();
					this.OnDisplayVertAlignment();
					this.m_inUpdate = false;
				}
			}

			get
			{
				return this.m_textData;
			}
		}

		/// <summary>
		/// Sets or gets whether the text position controls are enabled or not.
		/// </summary>
		[Browsable(false)]
		public bool TextPositionControlsEnabled
		{
			get
			{
				// Reading one button is enough because the setter always enables or disables all
				// six together.
				return this.toolAlignLeft.Enabled;
			}
			set
			{
				this.toolAlignCenter.Enabled = value;
				this.toolAlignLeft.Enabled = value;
				this.toolAlignRight.Enabled = value;

				this.toolVAlignBottom.Enabled = value;
				this.toolVAlignCenter.Enabled = value;
				this.toolVAlignTop.Enabled = value;
			}
		}

		#endregion

		#region Private/Internal/Protected Methods

		/// <summary>
		/// Called by subclasses to fire the <see cref="DataChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void FireTextDataChanged(TextDataChangedEventArgs e)
		{
			// DataChanged is null when nothing has subscribed.
			if (this.DataChanged != null)
			{
				this.DataChanged(this, e);
			}
		}

		private void OnFontNameChanged(Object sender, EventArgs e)
		{
			this.m_textData.FamilyName = (string)this.fontNameEditor.Value;

			this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
		}

		private void OnColorChanged(Object sender, EventArgs e)
		{
			this.m_textData.Color = this.colorSelector.Color;
			this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
		}

		private void OnBoldChanged(Object sender, EventArgs e)
		{
			this.m_textData.Bold = this.toolBold.Checked;
			this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
		}

		private void OnItalicChanged(Object sender, EventArgs e)
		{
			this.m_textData.Italic = this.toolItalic.Checked;
			this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
		}

		private void OnUnderlineChanged(Object sender, EventArgs e)
		{
			this.m_textData.Underline = this.toolUnderline.Checked;
			this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
		}

		private void OnScaledChanged(object sender, EventArgs e)
		{
			this.m_textData.Scaled = this.chkScaled.Checked;

			// Swaps which height input is enabled before subscribers are notified.
			this.EnableWorldUnitText();

			this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
		}

		private void chkAlignLeft_CheckedChanged(object sender, EventArgs e)
		{
			if (this.m_inUpdate)
				return;

			// Kept set while OnDisplayHorizAlignment changes the other buttons' Checked, so their
			// handlers return early.
			this.m_inUpdate = true;
			// CheckOnClick has already toggled the button: checked means Left, and unchecking the
			// active Left button falls back to Center. OnDisplayHorizAlignment then checks exactly
			// one button, e.g. with HAlign Left a click on Left unchecks it, HAlign becomes Center
			// and only the Center button ends up checked.
			this.m_textData.HAlign = this.toolAlignLeft.Checked ? HAlignment.Left : HAlignment.Center;
			this.OnDisplayHorizAlignment();
			this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
			this.m_inUpdate = false;
		}

		private void chkAlignCenter_CheckedChanged(object sender, EventArgs e)
		{
			if (this.m_inUpdate)
				return;

			this.m_inUpdate = true;
			// Unchecking the active Center button falls back to Left.
			this.m_textData.HAlign = this.toolAlignCenter.Checked ? HAlignment.Center : HAlignment.Left;
			this.OnDisplayHorizAlignment();
			this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
			this.m_inUpdate = false;
		}

		private void chkAlignRight_CheckedChanged(object sender, EventArgs e)
		{
			if (this.m_inUpdate)
				return;

			this.m_inUpdate = true;
			// Unchecking the active Right button falls back to Left.
			this.m_textData.HAlign = this.toolAlignRight.Checked ? HAlignment.Right : HAlignment.Left;
			this.OnDisplayHorizAlignment();
			this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
			this.m_inUpdate = false;
		}

		private void chkVAlignTop_CheckedChanged(object sender, EventArgs e)
		{
			if (this.m_inUpdate)
				return;

			this.m_inUpdate = true;
			// Same pattern as horizontal: unchecking the active Top button falls back to Center,
			// after which OnDisplayVertAlignment checks Center alone.
			this.m_textData.VAlign = this.toolVAlignTop.Checked ? VAlignment.Top : VAlignment.Center;
			this.OnDisplayVertAlignment();
			this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
			this.m_inUpdate = false;
		}

		private void chkVAlignCenter_CheckedChanged(object sender, EventArgs e)
		{
			if (this.m_inUpdate)
				return;

			this.m_inUpdate = true;
			// Unchecking the active Center button falls back to Top.
			this.m_textData.VAlign = this.toolVAlignCenter.Checked ? VAlignment.Center : VAlignment.Top;
			this.OnDisplayVertAlignment();
			this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
			this.m_inUpdate = false;
		}

		private void chkVAlignBottom_CheckedChanged(object sender, EventArgs e)
		{
			if (this.m_inUpdate)
				return;

			this.m_inUpdate = true;
			// Unchecking the active Bottom button falls back to Top.
			this.m_textData.VAlign = this.toolVAlignBottom.Checked ? VAlignment.Bottom : VAlignment.Top;
			this.OnDisplayVertAlignment();
			this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
			this.m_inUpdate = false;
		}

		private void comboHeight_SelectedIndexChanged(Object sender, EventArgs e)
		{
			if (this.m_inUpdate)
				return;

			// An index of -1 means no preset is selected; typed heights reach m_textData through
			// comboHeight_TextUpdate instead.
			if (this.cboHeight.SelectedIndex >= 0)
			{
				ItemSize itemSize = this.cboHeight.Items[this.cboHeight.SelectedIndex] as ItemSize;

				if (itemSize != null)
				{
					// The preset's value goes to Height unchanged, e.g. the "3.5 mm" item sets
					// 3.5.
					this.m_textData.Height = itemSize.Size;
					this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
				}
			}
		}

		private void comboHeight_TextUpdate(Object sender, EventArgs e)
		{
			// DataChanged is raised only when the text parsed; on empty or unparsable text Height
			// keeps its last value.
			if (this.GetCurrentHeight())
				this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
		}

		private void comboHeight_KeyDown(Object sender, KeyEventArgs e)
		{
			// Any key outside the digit, separator, deletion and caret-movement set is swallowed
			// so it never reaches the combo's text; both comma and period pass because
			// GetCurrentHeight maps either to the culture separator.
			if (this.IsNumericKey(e.KeyCode) == false)
				e.SuppressKeyPress = true;
		}

		private void numUnitText_ValueChanged(object sender, EventArgs e)
		{
			this.m_textData.WorldHeight = this.numWorldHeight.Value;
			this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
		}

		private void EnableWorldUnitText()
		{
			// The two height inputs are mutually exclusive: scaled text uses the world height,
			// unscaled text the preset or typed height.
			this.cboHeight.Enabled = !this.chkScaled.Checked;
			this.numWorldHeight.Enabled = this.chkScaled.Checked;
		}

		private bool IsNumericKey(Keys keyCode)
		{
			// Digits from the main row and keypad, comma, period and keypad decimal as separators,
			// and Delete, Backspace, Home, End, Left and Right for editing.
			if (keyCode == Keys.D0 ||
				keyCode == Keys.D1 ||
				keyCode == Keys.D2 ||
				keyCode == Keys.D3 ||
				keyCode == Keys.D4 ||
				keyCode == Keys.D5 ||
				keyCode == Keys.D6 ||
				keyCode == Keys.D7 ||
				keyCode == Keys.D8 ||
				keyCode == Keys.D9 ||
				keyCode == Keys.NumPad0 ||
				keyCode == Keys.NumPad1 ||
				keyCode == Keys.NumPad2 ||
				keyCode == Keys.NumPad3 ||
				keyCode == Keys.NumPad4 ||
				keyCode == Keys.NumPad5 ||
				keyCode == Keys.NumPad6 ||
				keyCode == Keys.NumPad7 ||
				keyCode == Keys.NumPad8 ||
				keyCode == Keys.NumPad9 ||
				keyCode == Keys.Oemcomma ||
				keyCode == Keys.OemPeriod ||
				keyCode == Keys.Decimal ||
				keyCode == Keys.Delete ||
				keyCode == Keys.Back ||
				keyCode == Keys.Home ||
				keyCode == Keys.End ||
				keyCode == Keys.Left ||
				keyCode == Keys.Right)
			{
				return true;
			}

			return false;
		}

		private void OnDisplayCurrentHeight()
		{
			// Floats are compared exactly; presets and heights set from them share the same float
			// constants, so a chosen preset is found again.
			for (int i = 0; i < this.cboHeight.Items.Count; i++)
			{
				ItemSize itemSize = this.cboHeight.Items[i] as ItemSize;

				if (itemSize != null)
				{
					if (itemSize.Size == this.m_textData.Height)
					{
						// Guarded so comboHeight_SelectedIndexChanged returns early instead of
						// writing the preset back and raising DataChanged.
						this.m_inUpdate = true;
						this.cboHeight.SelectedIndex = i;
						this.m_inUpdate = false;
						return;
					}
				}
			}

			// No preset matched: the height is shown with one decimal in the current culture, e.g.
			// 12.34 shows as "12.3", and Height itself is not changed.
			this.cboHeight.Text = String.Format("{0:f1}", this.m_textData.Height);
		}

		/// <summary>
		/// Parses the combo text into m_textData.Height and returns true on success; false means
		/// nothing was written.
		/// </summary>
		private bool GetCurrentHeight()
		{
			string strHeight = this.cboHeight.Text;

			if (strHeight.Length == 0)
				return false;

			// Both "." and "," are mapped to the culture separator so either key works, e.g. with
			// separator "," the text "2.5" becomes "2,5".
			if (String.Compare(".", this.m_decimalSeparator) != 0)
				strHeight = strHeight.Replace(".", this.m_decimalSeparator);

			if (String.Compare(",", this.m_decimalSeparator) != 0)
				strHeight = strHeight.Replace(",", this.m_decimalSeparator);

			// Only the first separator survives: Remove cuts everything from each later separator
			// to the end, e.g. "1,2,5" becomes "1,2".
			int iFirst = strHeight.IndexOf(this.m_decimalSeparator);

			if (iFirst >= 0)
			{
				int iLast = 0;

				while ((iLast = strHeight.LastIndexOf(this.m_decimalSeparator)) > iFirst)
				{
					strHeight = strHeight.Remove(iLast);
				}
			}

			if (strHeight.Length == 0)
				return false;

			// A trailing separator is dropped so text still being typed parses, e.g. "3," becomes
			// "3"; a lone separator becomes empty and returns false.
			if (strHeight[strHeight.Length - 1] == this.m_decimalSeparator[0])
				strHeight = strHeight.Remove(strHeight.Length - 1);

			if (strHeight.Length == 0)
				return false;

			// A leading separator gets a zero in front, e.g. ",5" becomes "0,5".
			if (strHeight[0] == this.m_decimalSeparator[0])
				strHeight = strHeight.Insert(0, "0");

			try
			{
				// Convert.ToSingle parses with the current culture, matching the separator
				// normalised above; a failure is logged and leaves Height unchanged.
				this.m_textData.Height = Convert.ToSingle(strHeight);
			}
			catch (System.Exception ex)
			{
				Logging.Log(this, "GetCurrentHeight", ex.Message, LoggingType.Error);
				return false;
			}

			return true;
		}

		private void OnDisplayHorizAlignment()
		{
			// A value matching none of the cases leaves the buttons as they are.
			switch (this.m_textData.HAlign)
			{
				case HAlignment.Left:
					this.toolAlignLeft.Checked = true;
					this.toolAlignCenter.Checked = false;
					this.toolAlignRight.Checked = false;
					break;

				case HAlignment.Center:
					this.toolAlignLeft.Checked = false;
					this.toolAlignCenter.Checked = true;
					this.toolAlignRight.Checked = false;
					break;

				case HAlignment.Right:
					this.toolAlignLeft.Checked = false;
					this.toolAlignCenter.Checked = false;
					this.toolAlignRight.Checked = true;
					break;
			}
		}


		private void OnDisplayVertAlignment()
		{
			// Mirrors OnDisplayHorizAlignment for the vertical buttons; an unmatched value also
			// leaves them unchanged.
			switch (this.m_textData.VAlign)
			{
				case VAlignment.Top:
					this.toolVAlignTop.Checked = true;
					this.toolVAlignCenter.Checked = false;
					this.toolVAlignBottom.Checked = false;
					break;

				case VAlignment.Center:
					this.toolVAlignTop.Checked = false;
					this.toolVAlignCenter.Checked = true;
					this.toolVAlignBottom.Checked = false;
					break;

				case VAlignment.Bottom:
					this.toolVAlignTop.Checked = false;
					this.toolVAlignCenter.Checked = false;
					this.toolVAlignBottom.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Releases the resources used by the control.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// components can be null, so it is checked before disposing.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Helper Classes

		/// <summary>
		/// Names a text size that should be set in a <see cref="TextData"/> object.
		/// </summary>
		private class ItemSize
		{
			/// <summary>
			/// The label shown in the combo box, which displays items through ToString.
			/// </summary>
			private string		m_text;
			/// <summary>
			/// The height written to TextData.Height when this item is selected.
			/// </summary>
			private float		m_size;

			/// <summary>
			/// Assigns text and size to this object.
			/// </summary>
			/// <param name="text"></param>
			/// <param name="size"></param>
			public ItemSize(string text, float size)
			{
				this.m_text = text;
				this.m_size = size;
			}

			/// <summary>
			/// Returns the text contained in this object.
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				return this.m_text;
			}

			/// <summary>
			/// Returns the text contained in this object.
			/// </summary>
			public string Text
			{
				get { return this.m_text; }
			}

			/// <summary>
			/// Returns the size contained in this object.
			/// </summary>
			public float Size
			{
				get { return this.m_size; }
			}
		}

		#endregion
	}
}
