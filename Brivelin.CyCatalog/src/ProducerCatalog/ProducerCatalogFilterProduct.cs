/*
 * Describes a product catalog filter. The base filter takes the ID and search string, and the
 * constructor adds a filter kind plus a producer list read at once from the XML database under
 * GlobalConfig.DatabasePath, passing filterCompanies through. MinPrice and MaxPrice start at 0
 * until set.
 */
using System.Collections;
using Brivelin.PrilaZo;

namespace Brivelin.CyCatalog.ProducerCatalog
{
	public class ProducerCatalogFilterProduct : ProducerCatalogFilter
	{
		private CatalogFilterEnum type;
		private ArrayList producerList;
		private double maxPrice;
		private double minPrice;

		public ProducerCatalogFilterProduct(string ID, string searchString, CatalogFilterEnum Enum, bool filterCompanies) : base (ID, searchString)
		{
			this.Type = Enum;
            // Each construction opens a new processor and rereads the list.
            Brivelin.Catalog.Database.XmlProcessor lProducerCache = new Brivelin.Catalog.Database.XmlProcessor(GlobalConfig.DatabasePath);
			this.ProducerList = lProducerCache.GetProducerAscending(filterCompanies);
		}

		public CatalogFilterEnum Type
		{
			get { return type; }
			set { type = value; }
		}

		public ArrayList ProducerList
		{
			get { return producerList; }
			set { producerList = value; }
		}

		public double MaxPrice
		{
			get { return maxPrice; }
			set { maxPrice = value; }
		}

		public double MinPrice
		{
			get { return minPrice; }
			set { minPrice = value; }
		}
	}
}
