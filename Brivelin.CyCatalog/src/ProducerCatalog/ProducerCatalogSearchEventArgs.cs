using System;

namespace Brivelin.CyCatalog.ProducerCatalog
{
	/// <summary>
	/// Event data that carries the search filter to the handlers of a producer catalog search.
	/// </summary>
	public class ProducerCatalogSearchEventArgs : EventArgs
	{
		private ProducerCatalogFilter _filter;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="filter"></param>
		public ProducerCatalogSearchEventArgs(ProducerCatalogFilter filter)
		{
			this._filter = filter;
		}

		/// <summary>
		/// Gets/Sets the search filter
		/// </summary>
		public ProducerCatalogFilter Filter
		{
			get { return this._filter; }
			// The filter can be replaced by a handler, so a raiser that reads it back after the
			// event sees the replacement.
			set { this._filter = value; }
		}
	}
}
