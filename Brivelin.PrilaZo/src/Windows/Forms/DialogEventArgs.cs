using System;
using System.Windows.Forms;

namespace Brivelin.PrilaZo.Windows.Forms
{
	/// <summary>
	/// Contains event data via a dialog.
	/// </summary>
	public class DialogEventArgs : EventArgs
	{
		private DialogResult dialogResult;

		#region Ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="DialogEventArgs"/> class.
		/// </summary>
		public DialogEventArgs()
		{
			// Defaults to Cancel, so a handler that never sets DialogResult reports the dialog as
			// cancelled.
			dialogResult = DialogResult.Cancel;
		}
		#endregion

		/// <summary>
		/// Gets or sets the dialoges result as DialogResult.
		/// </summary>
		public DialogResult DialogResult
		{
			get { return dialogResult; }
			set { dialogResult = value; }
		}
	}
}
