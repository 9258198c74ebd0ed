/*
 * Holds the views of a document, finds a view by its ViewGuid, and walks the views with an
 * IIViewEnumerator that reads the list by index.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
	/// <summary>The views of a document.</summary>
	[Serializable]
	public class ViewCollList : UniqueList<IView>, IIViewCollection
	{
		/// <summary>Enumerates the views as <see cref="IIViewEnumerator"/>.</summary>
		public new IIViewEnumerator GetEnumerator() { return new Enumerator(items); }

		public void CopyTo(IView[] array, int arrayIndex) { items.CopyTo(array, arrayIndex); }

		/// <summary>The view with the given guid, or null.</summary>
		public IView this[Guid viewGuid]
		{
			get
			{
				// A linear scan that returns the first view with a matching ViewGuid.
				foreach (IView view in items)
					if (view.ViewGuid == viewGuid)
						return view;
				return null;
			}
		}

		private sealed class Enumerator : IIViewEnumerator, IEnumerator
		{
			private readonly List<IView> views;
			/// <summary>
			/// Starts before the first view, so Current is valid only after MoveNext returns true;
			/// with two views MoveNext gives true, true, false.
			/// </summary>
			private int index = -1;

			public Enumerator(List<IView> views) { this.views = views; }

			/// <summary>
			/// Reads the live list, so a view added or removed during a walk shows up instead of
			/// raising an error.
			/// </summary>
			public IView Current { get { return views[index]; } }
			object IEnumerator.Current { get { return Current; } }
			public bool MoveNext() { return ++index < views.Count; }
			public void Reset() { index = -1; }
		}
	}
}
