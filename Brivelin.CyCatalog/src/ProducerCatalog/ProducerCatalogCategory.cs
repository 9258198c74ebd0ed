/*
 * Holds one category's ID, culture-specific caption and level; the category manager fills these
 * from the XML file and marks each as TopLevel or Sublevel.
 */
using System.Windows.Forms;
using System.Xml.XPath;
using Brivelin.PrilaZo;


namespace Brivelin.CyCatalog.ProducerCatalog
{
	/// <summary>
	/// Used to describe one producer catalog category.
	/// </summary>
	class ProducerCatalogCategory
	{
		private CategoryItemType _itemType;

		public string CategoryID
		{
			get { return this._categoryID; }
			set { this._categoryID= value; }
		}

		public string CategoryDescription
		{
			get { return this._categoryDescription; }
			set { this._categoryDescription = value; }
		}

		public CategoryItemType ItemType
		{
			get { return this._itemType; }
			set { this._itemType = value; }
		}

		/// <summary>
		/// Both strings start empty, so an unset category returns empty text rather than null.
		/// </summary>
		private string _categoryID = string.Empty;
		private string _categoryDescription = string.Empty;

		public ProducerCatalogCategory()
		{
		}
	}
}
