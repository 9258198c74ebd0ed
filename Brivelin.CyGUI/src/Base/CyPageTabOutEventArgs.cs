/*
 * Tells handlers the tab direction when focus leaves a page.
 */
using System;
using System.Windows.Forms;


namespace Brivelin.CyGUI.Base
{

	public class CyPageTabOutEventArgs : EventArgs
	{
		private bool forward;
		private bool success;


		internal CyPageTabOutEventArgs(bool forward)
		{
			this.forward = forward;
			success = false;
		}


		public bool Forward
		{
			get { return forward; }
		}


		public bool Success
		{
			get { return success; }
			// Success only accumulates, so after it is set to true it stays true.
			set { success |= value; }
		}
	}

}
