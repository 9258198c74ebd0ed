using System;

using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// Provides data for the <see cref="TextDataControl.DataChanged"/> event.
	/// </summary>
	public class TextDataChangedEventArgs : EventArgs
	{
		private TextData			m_textData;

		/// <summary>
		/// Initializes a new <see cref="TextDataChangedEventArgs"/> using the specified text data.
		/// </summary>
		/// <param name="textData"></param>
		internal TextDataChangedEventArgs(TextData textData)
		{
			this.m_textData = textData;
		}

		#region Public Properties

		/// <summary>
		/// Returns the text data object.
		/// </summary>
		public TextData TextData
		{
			get
			{
				return m_textData;
			}
		}

		#endregion
	}
}
