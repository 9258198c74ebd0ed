using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml.XPath;
using Brivelin.PrilaZo;


namespace Brivelin.CyCatalog.ProducerCatalog
{
	/// <summary>
	/// Use to manage categories and to filter according to existing producer catalogs.
	/// </summary>
	class ProducerCatalogCategoryManager
	{
		private bool _isInit = false;
		private string _categoryFileName = "categories.xml";
		private string _pathToCategoryFile = string.Empty;
		private string _attribute_categoryID = "categoryID";
		private string _attribute_categoryDescription = "Caption";
		private string _xpath_firstLevelCategory = "/CategoriesFile/Category";
		//XPath to get a certain node e.g. CategoriesFile/Category[@categoryID="29"]/Category wheres $ functions as placeholder whithin the string
		private string _xpath_subCategories = "/CategoriesFile/Category[@categoryID='$']/Category";

		private ArrayList _firstLevelCategoriesUnFiltered;
		private ArrayList _firstLevelCategoriesFiltered;
		private ArrayList _allSupportedSubCategories = null;
		private bool _hadContactFirstLevelCategoriesUnFiltered = false;
		private bool _hadContactFirstLevelCategoriesFiltered = false;
		private bool _hadContactAllSupportedSubCategories = false;

		/// <summary>
		/// Standard constructor
		/// </summary>
		public ProducerCatalogCategoryManager()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="strPathToRoot">Path to root</param>
		public ProducerCatalogCategoryManager(string strPathToRoot)
		{
			//check if string not empty
			if (strPathToRoot != string.Empty)
			{
				this._pathToCategoryFile = strPathToRoot;
				this._isInit = true;
			}
		}

		/// <summary>
		/// Returns whether the instance is initialized.
		/// </summary>
		public bool IsInit
		{
			get { return this._isInit; }
		}

		/// <summary>
		/// Returns the category file name.
		/// </summary>
		public string CategoryFileName
		{
			get { return this._categoryFileName; }
		}

		/// <summary>
		/// gets or sets the path to the category file
		/// </summary>
		public string PathToCategoryFile
		{
			get { return this._pathToCategoryFile; }
			set 
			{
				this._pathToCategoryFile = value;
				// The setter marks the instance initialised even for an empty path, and it
				// resets the cached lists so they are read again for the new path.
				this._isInit = true;
				this._hadContactFirstLevelCategoriesUnFiltered = false;
				this._hadContactFirstLevelCategoriesFiltered = false;
				this._hadContactAllSupportedSubCategories = false;
			}
		}

		/// <summary>
		/// returns an arraylist of all supported subcategories
		/// </summary>
		/// <returns></returns>
		public ArrayList GetAllSupportedBrivelinSubCategories()
		{
			// if we allready had valued news from the catalog
			// don't got to the catalog file again
			// return the already existing valued array list
			if (_hadContactAllSupportedSubCategories == true)
			{
				return _allSupportedSubCategories;
			}

			ArrayList returnValue = new ArrayList();

			ArrayList firstLevelCategories = this.GetBrivelinFirstLevelCategoriesFiltered();
			foreach (ProducerCatalogCategory firstLevelCategory in firstLevelCategories)
			{
				ArrayList subCategories = this.GetAllBrivelinSubCategoriesFiltered(firstLevelCategory.CategoryID);

				foreach (ProducerCatalogCategory subCategory in subCategories)
				{
					// Contains compares references, because the category class does not override
					// Equals; categories with the same ID from different parents are both kept.
					if (!returnValue.Contains(subCategory))
					{
						returnValue.Add(subCategory);
					}
				}
			}

			// set flag that the category news
			// already had been valued
			// and the arraylist "_allSupportedSubCategories" is set
			_hadContactAllSupportedSubCategories = true;

			_allSupportedSubCategories = returnValue;
			return returnValue;
		}

		/// <summary>
		/// Returns all subcategories of a specified category from the xml-file
		/// </summary>
		/// <param name="strCategoryID"></param>
		/// <returns></returns>
		public ArrayList GetAllBrivelinSubCategoriesUnfiltered(string strCategoryID)
		{
			ArrayList returnValue = new ArrayList();

			//get the attribute which is needed in the xpath string
			string strXPathWithPlaceHolder = this._xpath_subCategories;
			string strXPath = string.Empty;
			// The ID is inserted into the query without escaping, so an ID containing a quote
			// makes the XPath invalid and gives an empty list through the catch.
			strXPath = strXPathWithPlaceHolder.Replace("$", strCategoryID);

			if (_isInit)
			{
				//try to get the information from the given node
				try
				{
					//take xml file
					XPathDocument XPodoc = new XPathDocument(System.IO.Path.Combine(this._pathToCategoryFile, this._categoryFileName));
					//open file with XPath-Navigator 
					XPathNavigator Xdoc = XPodoc.CreateNavigator();
					//do XPathString 
					XPathNodeIterator Xnodes = Xdoc.Select(strXPath);
					while (Xnodes.MoveNext())
					{
						string strCategoryID2 = string.Empty;
						string strCategoryDescription = string.Empty;
						
						//get attribute categoryID
						strCategoryID2 = Xnodes.Current.GetAttribute(this._attribute_categoryID, "");
						
						//get xpathstring to the child nodes
						XPathNodeIterator Xnodes2 = Xnodes.Current.Select(this._attribute_categoryDescription + "[@cultureInfoName='" + Application.CurrentCulture.Name + "']");

						if (Xnodes2.MoveNext())
						{
							strCategoryDescription = Xnodes2.Current.Value;
							
							//Add match to array
							ProducerCatalogCategory producerCatalogCategory = new ProducerCatalogCategory();
							producerCatalogCategory.CategoryID = strCategoryID2;
							producerCatalogCategory.CategoryDescription = strCategoryDescription;
							producerCatalogCategory.ItemType = CategoryItemType.Sublevel;
							returnValue.Add(producerCatalogCategory);
						}
					}

					// This list is not cached; each call reads the XML file again.
					return returnValue;
				}
				//in case of error log it
				catch (Exception errObj)
				{
					Logging.Log(this, "GetAllBrivelinSubCategoriesUnfiltered", errObj.ToString(), LoggingType.Error);

					return returnValue;
				}
			}
			else
			{
				return returnValue;
			}
		}

		/// <summary>
		/// Returns all subcategories of a specified category from the xml-file
		/// filtered by those, wich are listed in the database within the "ProducerSupportedCategories"-table
		/// </summary>
		/// <param name="strCategoryID"></param>
		/// <returns></returns>
		public ArrayList GetAllBrivelinSubCategoriesFiltered(string strCategoryID)
		{
			ArrayList arlAllSubCategories = new ArrayList();
			ArrayList arlProducer = new ArrayList();
			ArrayList returnValue = new ArrayList();

			// get all subcategories
			arlAllSubCategories = this.GetAllBrivelinSubCategoriesUnfiltered(strCategoryID);

			// open and read producercatalog-database
			// to get all items which are marked as supported
			Brivelin.Catalog.Database.XmlProcessor producerManager = new Brivelin.Catalog.Database.XmlProcessor(GlobalConfig.DatabasePath);
			arlProducer = producerManager.GetProducerAscending();

			//if there are allSubCategories but
			//if there are some producers in the controllists ...
			if (arlAllSubCategories.Count > 0)
			{
				foreach (object objProducerCatalogCategory in arlAllSubCategories)
				{
					ProducerCatalogCategory producerCatalogCategory = (ProducerCatalogCategory)objProducerCatalogCategory;
					
					//get vars to iterate listed producers
					if (arlProducer.Count > 0)
					{
						foreach (object objProducer in arlProducer)
						{
							CyGUI.Controls.CatalogTreeView.CatalogTreeNodeProducerInfo producer = (CyGUI.Controls.CatalogTreeView.CatalogTreeNodeProducerInfo)objProducer;

							//if there are supported categories
							// and the subcategory is NOT added already
							if ((producerManager.SupportProducerCategory(producer, producerCatalogCategory.CategoryID) == true) && (returnValue.Contains(producerCatalogCategory) == false))
							{
								returnValue.Add(producerCatalogCategory);
							}
						}
					}
				}
			}
			
			return returnValue;

		}
		
		/// <summary>
		/// Returns the listed first level categories from the category
		/// file without any crosscheck to the table "ProducerSupportedCategories"
		/// </summary>
		/// <returns></returns>
		public ArrayList GetBrivelinFirstLevelCategoriesUnFiltered()
		{
			// if we allready had valued news from the catalog
			// don't got to the catalog file again
			// return the already existing valued array list
			if (_hadContactFirstLevelCategoriesUnFiltered == true)
			{
				return this._firstLevelCategoriesUnFiltered;
			}

			// needed to collect category-IDs
			ArrayList returnValue = new ArrayList();

			//if object was properly initialized
			if (_isInit)
			{
				//try to get the information from the first node
				try
				{
					//take xml file
					XPathDocument XPodoc = new XPathDocument(System.IO.Path.Combine(this._pathToCategoryFile,	this._categoryFileName));

					//open file with XPath-Navigator 
					XPathNavigator Xdoc = XPodoc.CreateNavigator();
					
					//do XPath-string 
					XPathNodeIterator Xnodes = Xdoc.Select(this._xpath_firstLevelCategory);
					
					while (Xnodes.MoveNext())
					{
						string strCategoryID = string.Empty;
						string strCategoryDescription = string.Empty;
						
						//get attribute categoryID
						strCategoryID = Xnodes.Current.GetAttribute(this._attribute_categoryID, "");

						// now get xpathstring to the childnodes
						XPathNodeIterator Xnodes2 = Xnodes.Current.Select(this._attribute_categoryDescription + "[@cultureInfoName='" + Application.CurrentCulture.Name + @"']");
						
						// Categories without a caption for the current culture are left out of the
						// result.
						if (Xnodes2.MoveNext())
						{
							//take the caption matching the current culture
							strCategoryDescription = Xnodes2.Current.Value;
							ProducerCatalogCategory producerCatalogCategory = new ProducerCatalogCategory();
							producerCatalogCategory.CategoryID = strCategoryID;
							producerCatalogCategory.CategoryDescription = strCategoryDescription;
							producerCatalogCategory.ItemType = CategoryItemType.TopLevel;
							returnValue.Add(producerCatalogCategory);
						}
					}
				}
				//in case of an error log it
				catch (Exception errObj)
				{
					// After an error the partial list is returned without being cached.
					Logging.Log(this, "GetBrivelinFirstLevelCategoriesUnFiltered", errObj.ToString(), LoggingType.Error);
					return returnValue;
				}
			}

			// set flag that the category-news were already had been valued
			// and the arraylist "_firstLevelCategoriesUnFiltered" is set
			_hadContactFirstLevelCategoriesUnFiltered = true;

			this._firstLevelCategoriesUnFiltered = returnValue;
			return returnValue;
		}

		/// <summary>
		/// Returns the first level categories from the category file
		/// which are also listed in the table "ProducerSupportedCategories"
		/// WITH crosschecking to the table
		/// </summary>
		/// <returns>ArrayList</returns>
		public ArrayList GetBrivelinFirstLevelCategoriesFiltered()
		{
			// if we allready had valued news from the catalog
			// don't got to the catalog file again
			// return the already existing valued array list
			if (_hadContactFirstLevelCategoriesFiltered == true)
			{
				return this._firstLevelCategoriesFiltered;
			}

			// list for first level categories overall
			ArrayList filteredFirstLevelProducerCatalogCategories = new ArrayList();
			// list for first level producercatalog categories
			ArrayList arlFirstLevelProducerCatalogCategories = new ArrayList();
			// list for producer catalogs
			ArrayList arlProducer = new ArrayList();

			//if object was properly initialized
			if (this._isInit)
			{
				//try to get the information from the first node
				try
				{
					// open and read producer catalog-database
					// to get all items which are marked as supported
					Brivelin.Catalog.Database.XmlProcessor producerCatalogDBManager = new Brivelin.Catalog.Database.XmlProcessor(GlobalConfig.DatabasePath);
					// An exception from the database or the XML read is logged, and an empty or
					// partial list is then returned without being cached.
					arlProducer = producerCatalogDBManager.GetProducerAscending();

					arlFirstLevelProducerCatalogCategories = this.GetBrivelinFirstLevelCategoriesUnFiltered();

					// go through first level categories
					if (arlFirstLevelProducerCatalogCategories.Count > 0)
					{
						foreach (object objFirstLevelProducerCatalogCategory in arlFirstLevelProducerCatalogCategories)
						{
							ProducerCatalogCategory firstLevelProducerCatalogCategory = (ProducerCatalogCategory)objFirstLevelProducerCatalogCategory;

							//get vars to iterate listed producers
							if (arlProducer.Count > 0)
							{
								foreach (object objTmpProducer in arlProducer)
								{
									CyGUI.Controls.CatalogTreeView.CatalogTreeNodeProducerInfo producer = (CyGUI.Controls.CatalogTreeView.CatalogTreeNodeProducerInfo)objTmpProducer;

									bool isSupported = producerCatalogDBManager.SupportProducerCategory(producer, firstLevelProducerCatalogCategory.CategoryID);
									bool isAdded = filteredFirstLevelProducerCatalogCategories.Contains(firstLevelProducerCatalogCategory);

									//if there are supported categories
									// and the news category is NOT added already
									// add it then
									if ((isSupported == true) && (isAdded == false))
									{
										filteredFirstLevelProducerCatalogCategories.Add(firstLevelProducerCatalogCategory);
									}
								}
							}
						}
					}
				}
				//in case of an error log it
				catch (Exception errObj)
				{
					Logging.Log(this, "GetBrivelinFirstLevelCategoriesFiltered", errObj.ToString(), LoggingType.Error);
					return filteredFirstLevelProducerCatalogCategories;
				}
			}

			// set flag that the category news were already had been valued
			// and the arraylist "_firstLevelCategoriesFiltered" is set
			_hadContactFirstLevelCategoriesFiltered = true;

			// This cache is independent of the unfiltered one, so both must be built for the same
			// path.
			this._firstLevelCategoriesFiltered = filteredFirstLevelProducerCatalogCategories;
			return filteredFirstLevelProducerCatalogCategories;
		}
	}
}
