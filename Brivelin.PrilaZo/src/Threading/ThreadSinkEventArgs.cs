/*
 * Immutable event data that pairs the last status tick arguments with a flag telling whether the
 * work was aborted.
 */
using System;

namespace Brivelin.PrilaZo.Threading
{
    public class ThreadSinkEventArgs : EventArgs
    {
		private readonly StatusTickEventArgs statusArgs;
		private readonly bool aborted;

		/// <summary>
		/// Both values are fixed here; statusArgs is stored as given, even if null.
		/// </summary>
		public ThreadSinkEventArgs(StatusTickEventArgs statusArgs, bool aborted)
		{
			this.statusArgs = statusArgs;
			this.aborted = aborted;
		}

		public StatusTickEventArgs StatusEventArgs
		{
			get { return statusArgs; }
		}

		public bool Aborted
		{
			get { return aborted; }
		}
    }
}
