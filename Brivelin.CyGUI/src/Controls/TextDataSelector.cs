using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// Provides a button control that the user may press to show a <see cref="TextDataControl"/> control
	/// in which the text format settings may be specified.
	/// </summary>
	[ToolboxItem(true),
	DefaultEvent("TextDataChanged")]
	public partial class TextDataSelector : UserControl
	{
		private TextData					m_textData;
		private TextDataControl				m_control;
		private bool						m_textPosControlsEnabled	= true;
		private Font						m_buttonFont;

		/// <summary>
		/// Initializes a new instance of the <see cref="TextDataSelector"/> class.
		/// </summary>
		public TextDataSelector()
			: base()
		{
			this.InitializeComponent();

			this.dropDownButton.PopupItem = this.popupContainer;
		}

		/// <summary>
		/// Releases the resources used by the control.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Events

		/// <summary>
		/// Occurs when the user changed the text settings.
		/// </summary>
		[Description("Occurs when the user changed the text settings.")]
		public event TextDataChangedEventHandler			TextDataChanged;

		#endregion

		#region Public Properties

		/// <summary>
		/// Sets or gets the text data this control is to display and modify.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public TextData TextData
		{
			// Refreshes the button font and sample text from the new value. It raises
			// TextDataChanged only after the popup has been opened at least once.
			set
			{
				this.m_textData = value;

				if (this.dropDownButton != null)
				{
					Font oldFont = this.m_buttonFont;
					this.m_buttonFont = this.m_textData.CreateFont();
					this.dropDownButton.Font = this.m_buttonFont;
					if (oldFont != null)
						oldFont.Dispose();
					this.dropDownButton.Text = this.m_textData.CreateSampleText();
				}

				if (this.m_control != null)
				{
					this.FireTextDataChanged(new TextDataChangedEventArgs(this.m_textData));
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
				return this.m_textPosControlsEnabled;
			}
			set
			{
				// Stored so that each newly built popup control gets it. It is also passed on to a
				// control that already exists.
				if (this.m_textPosControlsEnabled != value)
				{
					this.m_textPosControlsEnabled = value;

					if (this.m_control != null)
					{
						this.m_control.TextPositionControlsEnabled = value;
					}
				}
			}
		}

		#endregion

		#region Event Handling

		/// <summary>
		/// A new TextDataControl is built for every opening and the previous one is disposed. Data
		/// is assigned before DataChanged is subscribed, so filling the editors is not passed on to
		/// subscribers.
		/// </summary>
		private void popupControlContainer_Opening(object sender, CancelEventArgs e)
		{
			if (this.m_control != null)
			{
				this.m_control.Dispose();
			}

			this.m_control = new TextDataControl();
			this.m_control.Data = this.m_textData;
			this.m_control.BorderStyle = BorderStyle.FixedSingle;
			this.m_control.TextPositionControlsEnabled = this.m_textPosControlsEnabled;
			this.m_control.KeyDown += new KeyEventHandler(OnControlKeyDown);
			this.m_control.DataChanged += new TextDataChangedEventHandler(OnControlDataChanged);
			this.popupContainer.PopupControl = this.m_control;
		}

		/// <summary>
		/// Focus is moved into the popup so its KeyDown, and with it Escape, reaches
		/// OnControlKeyDown. With DWM composition enabled the popup is repainted explicitly.
		/// </summary>
		private void popupControlContainer_Opened(Object sender, EventArgs e)
		{
			Infragistics.Win.Misc.UltraPopupControlContainer container = sender as Infragistics.Win.Misc.UltraPopupControlContainer;

			if (container != null && container.PopupControl != null)
			{
				if (container.PopupControl.ContainsFocus == false)
					container.PopupControl.Focus();

				if (SystemConfig.IsDwmCompositionEnabled == true)
					container.PopupControl.Refresh();
			}
		}

		/// <summary>
		/// Going through the TextData setter refreshes the button sample and raises
		/// TextDataChanged on every edit.
		/// </summary>
		private void OnControlDataChanged(Object sender, TextDataChangedEventArgs e)
		{
			this.TextData = e.TextData;
		}

		private void OnControlKeyDown(Object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				this.popupContainer.Close();
		}

		#endregion

		#region Private/Internal/Protected Methods

		/// <summary>
		/// Called by subclasses to fire the <see cref="TextDataChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void FireTextDataChanged(TextDataChangedEventArgs e)
		{
			if (this.TextDataChanged != null)
			{
				this.TextDataChanged(this, e);
			}
		}

		#endregion
	}
}
