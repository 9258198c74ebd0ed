using System;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Represents event arguments for a CancelEventHandler delegate that processes the event when a view
	/// is processed that can be cancelled.
	/// </summary>
	public class ViewCancelEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Constructor for ViewCancelEventArgs
		/// </summary>
        /// <param name="view">The view</param>
		public ViewCancelEventArgs(IView view)
		{
			// The view may be null; it is stored as given.
			this.view = view;
		}
		private IView view;

		/// <summary>
		/// Gets the view associated with the event
		/// </summary>
		public IView View
		{
			get { return view; }
		}
	}

	/// <summary>
	/// Represents event arguments for an EventHandler delegate that processes events 
	/// attached to IView instances.
	/// </summary>
	public class ViewEventArgs : System.EventArgs
	{
		/// <summary>
		/// Constructor for ViewEventArgs
		/// </summary>
		/// <param name="view">The view</param>
		public ViewEventArgs(IView view)
		{
			// The view may be null; it is stored as given.
			this.view = view;
		}
		private IView view;

		/// <summary>
		/// Gets the view of the event
		/// </summary>
		public IView View
		{
			get { return view; }
		}
	}
}
