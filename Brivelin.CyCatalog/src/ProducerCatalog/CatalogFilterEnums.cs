namespace Brivelin.CyCatalog.ProducerCatalog
{
	/// <summary>
	/// A flag enumeration to create catalog filters.
	/// </summary>
	public enum CatalogFilterEnum
	{
		/// <summary>Returns no products or categories.</summary>
		None = 0,
		/// <summary>Create a solr Textphrase filter.</summary>
		Textphrase,
		/// <summary>Create a solr Category filter.</summary>
		Category,
		/// <summary>Create a solr Producer filter.</summary>
		Producer,
		/// <summary>Create a solr Product filter.</summary>
		Product
	}

	/// <summary>
	/// Available catalog filters to narrow down search results.
	/// </summary>
	public enum CatalogFilter
	{
		/// <summary>Filter products by textphrase.</summary>
		Textphrase,
		/// <summary>Filter products by maximum price.</summary>
		MaxPrice,
		/// <summary>Filter products by minimum price.</summary>
		MinPrice
	};
}
