/*
 * Reads a catalog database laid out as one folder per producer and turns its XML into tree nodes
 * and producer objects for the catalog tree view; each folder holds categories.xml, cc_xml.xml and
 * a media folder. GetProducerAscending scans the directory set through the constructor or the
 * DataBaseDirectory property, and its producer list is the starting point for the search, category
 * and filter methods. Browsing goes down by ids: GetItemsForProducer lists the top children of
 * CATALOG, GetItemsForCategory the children of one PRODUCT_CATEGORY, and GetItemsForProduct the
 * children of one ASSEMBLY, each mapping elements through GetData or GetDataAssembly. Producer
 * address data and images are written to and read back from an XML file named after the producer
 * folder. A list of preferred producers is kept in PreferredCompanies.xml under
 * GlobalConfig.DatabasePath.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

using Brivelin.PrilaZo;
using Brivelin.CyCatalog;
using Brivelin.CyCatalog.ProducerCatalog;
using Brivelin.CyGUI.Controls.CatalogTreeView;



namespace Brivelin.Catalog.Database
{
    #region Class XmlProcessor

    /// <summary>
    /// The Class loads an reads xml data form brivelin catalogs
    /// </summary>
    class XmlProcessor
    {
        #region Fields

        /// <summary>
        /// <value>true once a database directory has been set</value>
        /// </summary>
        private bool m_DataBaseDirectorySet;

        /// <summary>
        /// <value>database directory</value>
        /// </summary>
        private String m_DataBaseDirectory = String.Empty;

        /// <summary>
        /// <value>for special xml search in database</value>
        /// </summary>
        private readonly String CATEGORIES_TAG = @"categories.xml";

        /// <summary>
        /// <value>for special xml search in database</value>
        /// </summary>
        private readonly String CYCATALOG_TAG = @"cc_xml.xml";

        /// <summary>
        /// <value>for special xml search in database</value>
        /// </summary>
        private readonly String INFO_TAG = @"info.zip";

        /// <summary>
        /// <value>for special xml search in database</value>
        /// </summary>
        private readonly string PRODUCER_LOGO = @"logo.gif";

        /// <summary>
        /// <value>for special xml search in database</value>
        /// </summary>
        private readonly string MEDIA_TAG = @"media";

        /// <summary>
        /// XPath for all producers
        /// </summary>
        private readonly string XPATH_ALL_PRODUCT = @"/WEB2CAD/ORGANISATION/CATALOG/*";

        /// <summary>
        /// get items in producers organization which have a certain category
        /// </summary>
        private readonly string XPATH_GETPRODUCTCATEGORYSYNONYM = @"//PRODUCT_CATEGORY[@id='$']//*[contains(@synonyms,'§;')]";

        /// <summary>
        /// get items in producers organization which have a certain name
        /// </summary>
        private readonly string XPATH_GETPRODUCTSBYNAME =
           @"/WEB2CAD/ORGANISATION/CATALOG//*[contains( translate(@name,'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz'),'$')]";

        ///<summary>_! R3.0.0 !_</summary>
        ///<value>get an item corresponding to the category-filter</value>
        private readonly string XPATH_PRODUCTCATEGORYFILTER = @"/WEB2CAD/ORGANISATION/CATALOG//*[contains(@synonyms,'$;')]";

        /// <summary>
        /// get items in producers organization which have a certain name
        /// </summary>
        private readonly string XPATH_GETPRODUCTSBYNAME_CATEGORY = @"/WEB2CAD/ORGANISATION/CATALOG//*[contains(@synonyms,'$;') and contains( translate(@name,'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz'),'§')]";

        /// <summary>
        /// get all childs of a product category
        /// </summary>
        private readonly string XPATH_BROWSINGCATEGORY = @"//PRODUCT_CATEGORY[@id='$']/*";

        /// <summary>
        /// get assembly infortmations for an assemlby
        /// </summary>
        private readonly string XPATH_GETPRODUCTFORASSEMBLY = @"//ASSEMBLY[@id='$']/*";

        /// <summary>
        /// get items in producers organization which have a certain category
        /// </summary>
        private readonly string XPATH_GETPRODUCTASSEMBLYCATEGORYSYNONYM = @"//ASSEMBLY[@id='$']//*[contains(@synonyms,'§;')]";

        /// <summary>
        ///  Search for the specific category
        /// </summary>
        private readonly string XPATH_CATEGORYSEARCHCATEGORIES = @"//Category[@categoryID='$']/Caption";

        /// <summary>
        /// Xml elements name
        /// </summary>
        private readonly string XMLELEMENT_ASSEMBLYIMAGE = @"drawing3d";

        /// <summary>
        /// Xml elements name
        /// </summary>
        private readonly string XMLELEMENT_NODE_CATEGORY = @"PRODUCT_CATEGORY";

        /// <summary>
        /// Xml elements name
        /// </summary>
        private readonly string XMLELEMENT_NODE_ASSEMBLY = @"ASSEMBLY";

        /// <summary>
        /// Xml elements name
        /// </summary>
        private readonly string XMLELEMENT_ATTRIBUTE_SYNONYM = @"synonyms";

        /// <summary>
        /// Xml elements name
        /// </summary>
        private readonly string XMLELEMENT_ATTRIBUTE_NAME = @"name";

        /// <summary>
        /// Xml elements name
        /// </summary>
        private readonly string XMLELEMENT_ATTRIBUTE_ID = @"id";


        #endregion

        #region Constructors

        /// <summary>
        /// standard constructor
        /// </summary>
        public XmlProcessor()
        {
        }

        /// <summary>
        /// overloaded constructor
        /// </summary>
        /// <param name="DataBaseDirectory">Path to the database</param>
        public XmlProcessor(String DataBaseDirectory)
        {
            // An empty string leaves the directory unset, so GetProducerAscending and
            // GetProducerForBrivelinCategory, which test m_DataBaseDirectorySet, return empty
            // lists. A null argument is not equal to String.Empty, so it is stored and the flag is
            // set.
            if (DataBaseDirectory != String.Empty)
            {
                // The path and the flag change together; later methods test the flag, not the
                // string.
                m_DataBaseDirectory = DataBaseDirectory;
                m_DataBaseDirectorySet = true;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// property for the database directory
        /// </summary>
        public String DataBaseDirectory
        {
            // Same rule as the constructor: assigning an empty string is ignored and the previous
            // directory is kept. Nothing in this class ever clears the flag once it is set.
            set
            {
                if (value != String.Empty)
                {
                    m_DataBaseDirectory = value;
                    m_DataBaseDirectorySet = true;
                }
            }

            get
            {
                // Returns String.Empty until a directory has been set.
                return m_DataBaseDirectory;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Get hit list data for a search, different to old the return value is a treenode
        /// </summary>
        /// <param name="theFilter">filter object</param>
        /// <param name="structured">Not in use!</param>
        /// <returns>a tree node still with the producer information with for all producer with its adequate products</returns>
        public TreeNode GetHitListForTextSearch(ProducerCatalogFilterProduct theFilter, bool structured)
        {
            // Builds one XPath for the filter and runs it against every producer in
            // theFilter.ProducerList. The result is an unlabelled root node whose children are the
            // producers with at least one hit, each holding its hit nodes. A null filter returns
            // the empty root.
            TreeNode treeNode = new TreeNode();
            String lXPath = String.Empty;

            if (theFilter != null)
            {
                if (theFilter.Type == CatalogFilterEnum.Textphrase)
                {
                    String lseaString = theFilter.SearchString.ToLower();
                    // The search string is written as an XPath string literal, built with concat
                    // when it holds a single quote. The name
                    // attribute is lowercased in XPath with translate, which covers A-Z only, and
                    // the search text is lowercased with ToLower to match.
                    lXPath = XPATH_GETPRODUCTSBYNAME.Replace("'$'", ToXPathLiteral(lseaString));
                }
                else if (theFilter.Type == CatalogFilterEnum.Category)
                {
                    // Category filter: the id is put into XPATH_PRODUCTCATEGORYFILTER, which
                    // matches any element under CATALOG whose synonyms contain "<id>;". For id 12
                    // the test is contains(@synonyms,'12;'). For any filter type other than text
                    // phrase or category, lXPath stays empty.
                    lXPath = XPATH_PRODUCTCATEGORYFILTER.Replace("$", theFilter.ID);
                    // When search text is given as well, the query is replaced by one that needs
                    // both the synonym entry and the lowercased name match. The id goes in at $
                    // and the quoted search literal at '§'.
                    if (theFilter.SearchString.Length > 0)
                    {
                        String lseaString = theFilter.SearchString.ToLower();
                        lXPath = XPATH_GETPRODUCTSBYNAME_CATEGORY.Replace("$", theFilter.ID).Replace("'§'", ToXPathLiteral(lseaString));
                    }
                }


                TreeNode pNode;
                // Producers are queried one after another, each against its own cc_xml.xml.
                // Entries are cast with as, so an entry of another type arrives as null.
                foreach (Object objProducer in theFilter.ProducerList)
                {
                    pNode = this.GetProductHitListForTextSearch(objProducer as CatalogTreeNodeProducerInfo, lXPath);

                    // A producer node is added only when the query found something in its catalog.
                    // Producers without hits, or whose file failed to load, are left out of the
                    // result.
                    if ((pNode.Nodes.Count > 0))
                    {
                        treeNode.Nodes.Add(pNode);
                    }
                }

            }

            return treeNode;


        }

        /// <summary>
        /// THIS IS A NEW IMPLEMENTATION CONSIDIRING THE CATEGORYFYLTER SINCE R3.5.10
        /// </summary>
        /// <param name="theCTNP">a producer</param>
        /// <param name="XPath">xpath string</param>
        /// <returns>a treenode</returns>
        private TreeNode GetProductHitListForTextSearch(CatalogTreeNodeProducerInfo theCTNP, String XPath)
        {
            // The producer node is created first, with image 1 and the producer info as Tag, so it
            // can be returned even when loading or querying fails.
            TreeNode pTN = new TreeNode(theCTNP.PreviewDescription);
            pTN.ImageIndex = 1;
            pTN.SelectedImageIndex = pTN.ImageIndex;
            pTN.Tag = theCTNP;
            try
            {
                // The producer's whole cc_xml.xml is loaded on every call; no document is kept
                // between producers or calls.
                String sPathName = Path.Combine(theCTNP.RootDirectory, CYCATALOG_TAG);
                XPathDocument pXPD = new XPathDocument(sPathName);
                XPathNavigator pXPN = pXPD.CreateNavigator();
                // The XPath is evaluated from the document root. Each matched element is then
                // checked by local name, and matches that are neither PRODUCT_CATEGORY nor
                // ASSEMBLY are skipped.
                XPathNodeIterator pNodeIterator = pXPN.Select(XPath);

                while (pNodeIterator.MoveNext())
                {

                    CatalogTreeNode pCTN = null;
                    if (pNodeIterator.Current.LocalName.Equals(XMLELEMENT_NODE_CATEGORY))
                    {

                        // Categories become child nodes with image 0. GetData reads the name and
                        // id from the iterator's current element.
                        pCTN = GetData(pNodeIterator, theCTNP.RootDirectory);
                        if (pCTN != null)
                        {
                            TreeNode node = new TreeNode(pCTN.PreviewDescription);
                            node.Tag = pCTN;
                            pTN.Nodes.Add(node);
                            node.ImageIndex = 0;
                            node.SelectedImageIndex = node.ImageIndex;
                        }

                    }
                    else if (pNodeIterator.Current.LocalName.Equals(XMLELEMENT_NODE_ASSEMBLY))
                    {

                        // Assemblies use image 4. GetDataAssembly also reads any pdf of the
                        // assembly and the producer data file, so each assembly hit costs extra
                        // file reads.
                        pCTN = GetDataAssembly(pNodeIterator, theCTNP.RootDirectory);

                        if (pCTN != null)
                        {
                            TreeNode node = new TreeNode(pCTN.PreviewDescription);
                            node.Tag = pCTN;
                            node.ImageIndex = 4;
                            node.SelectedImageIndex = node.ImageIndex;
                            pTN.Nodes.Add(node);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the scan for this producer only. Nodes added before the
                // failure stay on the returned node, and other producers are still queried.
                Logging.Log(this, "GetProductHitListForTextSearch", ex.ToString(), LoggingType.Error);
            }


            return pTN;
        }

        /// <summary>
        /// Get all producer for a certain category
        /// </summary>
        /// <param name="theCategoryID">category id</param>
        /// <param name="producerList">a list of producers</param>
        /// <returns>list of producers</returns>
        public ArrayList GetProducerForBrivelinCategory(String theCategoryID, ArrayList producerList)
        {
            // Returns the producers whose categories.xml lists the given category. Nothing is
            // checked unless the category id is non-null and non-empty and a database directory
            // has been set; otherwise the result is an empty list.
            ArrayList alCTNP = new ArrayList();

            if ((theCategoryID != null) && (m_DataBaseDirectorySet) && (theCategoryID.Length > 0))
            {
                if (producerList == null)
                {
                    // A null list means all producers of the database, read in sorted order
                    // through GetProducerAscending.
                    producerList = this.GetProducerAscending();
                }

                // The foreach casts each entry to CatalogTreeNodeProducerInfo, so the list may
                // hold only that type. The result keeps the order of the input list.
                foreach (CatalogTreeNodeProducerInfo pCTNPToCheck in producerList)
                {
                    if (this.SupportProducerCategory(pCTNPToCheck, theCategoryID))
                    {
                        alCTNP.Add(pCTNPToCheck);
                    }
                }
            }

            return alCTNP;
        }

        /// <summary>
        /// This methods checks if a this producer supports the given category
        /// </summary>
        /// <param name="theCTNP">treenode product</param>
        /// <param name="sCategoryID">category to check</param>
        /// <returns>true or false</returns>
        public bool SupportProducerCategory(CatalogTreeNodeProducerInfo theCTNP, String sCategoryID)
        {
            // Looks up //Category[@categoryID='<id>']/Caption in the producer's categories.xml.
            // The category counts as supported when at least one Caption matches; for id 17 the
            // query is //Category[@categoryID='17']/Caption. A null producer is not supported.
            bool bRetValue = false;

            if (theCTNP != null)
            {
                try
                {
                    String sPathName = Path.Combine(theCTNP.RootDirectory, CATEGORIES_TAG);

                    XPathDocument pXPD = new XPathDocument(sPathName);
                    XPathNavigator pXPN = pXPD.CreateNavigator();

                    XPathNodeIterator pNodeIterator = pXPN.Select(XPATH_CATEGORYSEARCHCATEGORIES.Replace("$", sCategoryID));
                    if (pNodeIterator.Count > 0)
                    {
                        pXPD = null;
                        pXPN = null;
                        pNodeIterator = null;
                        bRetValue = true;
                    }
                    else
                    {
                        bRetValue = false;
                    }
                }
                catch (Exception ex)
                {
                    // A missing or unreadable categories.xml is logged and treated as not
                    // supported. The exception stays inside this method, so
                    // GetProducerForBrivelinCategory goes on with the next producer.
                    Logging.Log(this, "SupportProducerCategory", ex.ToString(), LoggingType.Error);
                    bRetValue = false;
                }
            }
            return bRetValue;
        }

        /// <summary>
        /// This methods loads all producer in this database
        /// </summary>
        /// <returns>an array of treenode products</returns>
        public ArrayList GetProducerAscending()
        {
            // Returns all producers, preferred or not.
            return this.GetProducerAscending(false);
        }

        /// <summary>
        /// Gets an ArrayList with all producers sorted by ir=ts Name
        /// </summary>
        /// <param name="preferredOnly">returns only preferred companies?</param>
        /// <returns>an array of treenode products</returns>
        public ArrayList GetProducerAscending(bool preferredOnly)
        {
            // Each subfolder of the database directory becomes one producer entry when it holds
            // categories.xml, cc_xml.xml and a media folder; folders without all three are
            // skipped. The entry takes the folder name as its description and the full folder path
            // as its root directory, which every later method uses to find the producer's files.
            ArrayList databasecontents = new ArrayList();
            if ((m_DataBaseDirectorySet))
            {
                try
                {
                    if (System.IO.Directory.Exists(m_DataBaseDirectory))
                    {
                        // Only direct subfolders are read. Files in the database directory itself
                        // and deeper folders are not scanned, and a missing database directory
                        // gives an empty list.
                        String[] directories = System.IO.Directory.GetDirectories(m_DataBaseDirectory);
                        if (directories.Length > 0)
                        {

                            foreach (String directory in directories)
                            {
                                DirectoryInfo pDI = new DirectoryInfo(directory);
                                if (pDI.Exists)
                                {
                                    FileInfo pFI = new FileInfo(Path.Combine(directory, CATEGORIES_TAG));
                                    FileInfo pFIXML = new FileInfo(Path.Combine(directory, CYCATALOG_TAG));
                                    FileInfo pFIZIP = new FileInfo(Path.Combine(directory, INFO_TAG));
                                    FileInfo pInfo = new FileInfo(Path.Combine(directory, INFO_TAG));
                                    DirectoryInfo pDIMedia = new DirectoryInfo(Path.Combine(directory, MEDIA_TAG));
                                    // The logo is a regular file, so it is checked with a
                                    // FileInfo.
                                    FileInfo pDILogo = new FileInfo(Path.Combine(Path.Combine(directory, MEDIA_TAG), PRODUCER_LOGO));
                                    if ((pFI.Exists) && (pFIXML.Exists) && (pDIMedia.Exists))
                                    {
                                        CatalogTreeNodeProducerInfo pNode = new CatalogTreeNodeProducerInfo();
                                        pNode.PreviewDescription = pDI.Name;
                                        pNode.RootDirectory = pDI.FullName;
                                        // info.zip and media\logo.gif are optional. When a file is
                                        // absent, PathToHTMLInfo or PreviewImagePath keeps the
                                        // value the new CatalogTreeNodeProducerInfo starts with.
                                        if (pFIZIP.Exists)
                                        {
                                            pNode.PathToHTMLInfo = pFIZIP.FullName;
                                        }

                                        if (pDILogo.Exists)
                                        {
                                            pNode.PreviewImagePath = pDILogo.FullName;
                                        }
                                        // With preferredOnly, the folder name is looked up in
                                        // PreferredCompanies.xml. Path.GetFileName of the root
                                        // directory gives the same name that
                                        // savePreferredProducers writes. isPreferred reads that
                                        // file again for every folder.
                                        if (!preferredOnly || isPreferred(Path.GetFileName(pNode.RootDirectory)))
                                        {
                                            databasecontents.Add(pNode);
                                        }
                                    }
                                }
                            }

                        }
                    }

                }
                catch (Exception ex)
                {

                    // The exception is logged, not rethrown, so callers see a failed scan as a
                    // shorter or empty list.
                    Logging.Log(this, "GetProducerAscending", ex.ToString(), LoggingType.Error);

                }

                // Sorting with CatalogTreeNodeSorter is outside the try, so the list is sorted
                // even when the scan ended early after a logged failure.
                databasecontents.Sort(new CatalogTreeNodeSorter());
            }

            return databasecontents;
        }

        private bool isPreferred(string producerEntry)
        {
            // Reports whether the folder name appears as the Name attribute of a child of the
            // PreferredProducer root in PreferredCompanies.xml, the file that
            // savePreferredProducers writes.
            ArrayList alPP = new ArrayList();
            // Without that file every producer counts as preferred, so preferredOnly has no effect
            // until a list has been saved.
            if (!File.Exists(Path.Combine(GlobalConfig.DatabasePath, "PreferredCompanies.xml")))
            {
                return true;
            }
            // Parsing errors are not caught here. When this is called from GetProducerAscending,
            // such an error ends the folder scan through that method's catch.
            XPathDocument pDoc = new XPathDocument(Path.Combine(GlobalConfig.DatabasePath, "PreferredCompanies.xml"));
            XPathNavigator pNavigator = pDoc.CreateNavigator();
            // The navigator moves to the root element and then to its first child. The loop below
            // walks the siblings with MoveToNext until one has a matching Name.
            pNavigator.MoveToChild("PreferredProducer", "");
            pNavigator.MoveToFirstChild();
            if (pNavigator.GetAttribute("Name", "") == producerEntry)
            {
                return true;
            }
            do
            {
                if (pNavigator.GetAttribute("Name", "") == producerEntry)
                {
                    return true;
                }
            }
            while (pNavigator.MoveToNext());
            {
                // Reached only after MoveToNext finds no further sibling and no Name matched.
                return false;
            }
        }

        /// <summary>
        /// gets all products for a producing company
        /// </summary>
        /// <param name="theCTNP">producer object</param>
        /// <param name="theFilter"> the filter</param>
        /// <returns>Arraylist with products for a company</returns>
        public ArrayList GetItemsForProducer(CatalogTreeNodeProducerInfo theCTNP, ProducerCatalogFilterProduct theFilter)
        {

            // Lists the direct children of CATALOG in the producer's cc_xml.xml. PRODUCT_CATEGORY
            // elements become category nodes and ASSEMBLY elements become product nodes, sorted
            // with CatalogTreeNodeSorter. A null producer gives an empty list.
            ArrayList alCTNP = new ArrayList();
            bool bHasFilter = false;

            if ((theCTNP != null))
            {
                if (theFilter != null)
                {
                    bHasFilter = true;
                }

                try
                {
                    CatalogTreeNode pCTN = null;
                    String sPathName = Path.Combine(theCTNP.RootDirectory, CYCATALOG_TAG);

                    XPathDocument pXPD = new XPathDocument(sPathName);
                    XPathNavigator pXPN = pXPD.CreateNavigator();

                    // XPATH_ALL_PRODUCT selects only the direct children of
                    // /WEB2CAD/ORGANISATION/CATALOG. Deeper elements are reached by later calls to
                    // GetItemsForCategory or GetItemsForProduct with the ids stored on these
                    // nodes.
                    XPathNodeIterator pNodeIterator = pXPN.Select(XPATH_ALL_PRODUCT);
                    while (pNodeIterator.MoveNext())
                    {
                        pCTN = null;
                        if (pNodeIterator.Current.LocalName.Equals(XMLELEMENT_NODE_CATEGORY))
                        {
                            // A category filter with an id keeps the element if it, or any element
                            // below it, carries the id. A filter with an id and any other type
                            // keeps nothing. A filter with an empty id keeps every element here
                            // and leaves the decision to the text test further down.
                            if (bHasFilter && theFilter.ID.Length > 0)
                            {
                                if (theFilter.Type == CatalogFilterEnum.Category)
                                {
                                    // The id is matched as a whole ";"-terminated entry of
                                    // synonyms. The XPath below, which looks into descendants,
                                    // requires "<id>;".
                                    if ((";" + pNodeIterator.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_SYNONYM, "")).Contains(";" + theFilter.ID + ";"))
                                    {
                                        // Example: synonyms "12;34;" becomes ";12;34;", which
                                        // contains ";34;" for id 34 but not ";3;" for id 3, so id
                                        // 3 goes on to the descendant test.
                                        pCTN = this.GetData(pNodeIterator, theCTNP.RootDirectory);
                                    }
                                    else
                                    {

                                        //go one further for test
                                        XPathNavigator pXPNCategory = pNodeIterator.Current;
                                        String lXPath = XPATH_GETPRODUCTCATEGORYSYNONYM;
                                        lXPath = lXPath.Replace("$", pNodeIterator.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_ID, "").ToString());
                                        lXPath = lXPath.Replace("§", theFilter.ID.ToString());
                                        XPathNodeIterator iter = pXPNCategory.Select(lXPath);

                                        // One matching element anywhere below the category is
                                        // enough to list the category.
                                        if (iter.Count > 0)
                                        {
                                            pCTN = this.GetData(pNodeIterator, theCTNP.RootDirectory);
                                        }
                                    }

                                }
                            }
                            else
                            {
                                pCTN = this.GetData(pNodeIterator, theCTNP.RootDirectory);
                            }
                        }
                        else if (pNodeIterator.Current.LocalName.Equals(XMLELEMENT_NODE_ASSEMBLY))
                        {
                            // Assemblies follow the same filter rules, using the ASSEMBLY form of
                            // the descendant query and GetDataAssembly.
                            if (bHasFilter && theFilter.ID.Length > 0)
                            {
                                if (theFilter.Type == CatalogFilterEnum.Category)
                                {
                                    if ((";" + pNodeIterator.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_SYNONYM, "")).Contains(";" + theFilter.ID + ";"))
                                    {
                                        pCTN = this.GetDataAssembly(pNodeIterator, theCTNP.RootDirectory);
                                    }
                                    else
                                    {
                                        //go one further for test
                                        XPathNavigator pXPNCategory = pNodeIterator.Current;
                                        String lXPath = XPATH_GETPRODUCTASSEMBLYCATEGORYSYNONYM;
                                        lXPath = lXPath.Replace("$", pNodeIterator.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_ID, ""));
                                        lXPath = lXPath.Replace("§", theFilter.ID);
                                        XPathNodeIterator iter = pXPNCategory.Select(lXPath);

                                        if (iter.Count > 0)
                                        {
                                            pCTN = this.GetDataAssembly(pNodeIterator, theCTNP.RootDirectory);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                pCTN = this.GetDataAssembly(pNodeIterator, theCTNP.RootDirectory);
                            }
                        }


                        // Items are added only when a filter was passed. With a null filter the
                        // loop still maps elements, but the returned list stays empty.
                        if (pCTN != null && bHasFilter)
                        {
                            // Text filter: a case-insensitive substring test on the node's name. A
                            // search for "Bolt" keeps "Hex bolt M8" because "hex bolt m8" contains
                            // "bolt". Other filter types add whatever passed the tests above.
                            if (bHasFilter && (theFilter.Type == CatalogFilterEnum.Textphrase) && (!pCTN.PreviewDescription.ToLower().Contains(theFilter.SearchString.ToLower())))
                            {
                                continue;
                            }
                            alCTNP.Add(pCTN);
                        }

                    }
                    // Sorting and returning happen inside the try, so after an exception the list
                    // built so far is returned unsorted.
                    alCTNP.Sort(new CatalogTreeNodeSorter());
                    return alCTNP;
                }
                catch (Exception exp)
                {

                    // Loading and query failures are logged, not rethrown.
                    Logging.Log(this, "GetItemsForProducer", exp.ToString(), LoggingType.Error);
                    return alCTNP;
                }

            }
            else
                return alCTNP;

        }

        /// <summary>
        /// gets all products for a selected category
        /// </summary>
        /// <param name="theCTNP">category that is selected</param>
        /// <param name="theFilter">the filter</param>
        /// <returns>Arraylist with products for a selected category</returns>
        public ArrayList GetItemsForCategory(CatalogTreeNodeCategory theCTNP, ProducerCatalogFilterProduct theFilter)
        {
            // Uses the same filter and text rules as GetItemsForProducer. The elements are the
            // children of the PRODUCT_CATEGORY whose id is the node's CategoryDBID, read from the
            // cc_xml.xml in the node's RootDirectory.
            ArrayList alCTNP = new ArrayList();
            bool bHasFilter = false;
            if ((CatalogTreeNode)theCTNP != null)
            {
                if (theFilter != null)
                {
                    bHasFilter = true;
                }

                try
                {
                    CatalogTreeNode pCTN = null;
                    String sPathName = Path.Combine(theCTNP.RootDirectory, CYCATALOG_TAG);
                    string sDBCatalogID = XPATH_BROWSINGCATEGORY.Replace("$", theCTNP.CategoryDBID);

                    XPathDocument pXPD = new XPathDocument(sPathName);
                    XPathNavigator pXPN = pXPD.CreateNavigator();
                    // The leading // searches the whole document, so if several categories share
                    // the id, the children of all of them are listed.
                    XPathNodeIterator pNodeIterator = pXPN.Select(sDBCatalogID);

                    while (pNodeIterator.MoveNext())
                    {
                        pCTN = null;
                        if (pNodeIterator.Current.LocalName.Equals(XMLELEMENT_NODE_CATEGORY))
                        {
                            // Category, assembly and filter cases below match GetItemsForProducer
                            // one for one, including the descendant query that starts at the
                            // document root.
                            if (bHasFilter && theFilter.ID.Length > 0)
                            {
                                if (theFilter.Type == CatalogFilterEnum.Category)
                                {
                                    if ((";" + pNodeIterator.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_SYNONYM, "")).Contains(";" + theFilter.ID + ";"))
                                    {
                                        pCTN = this.GetData(pNodeIterator, theCTNP.RootDirectory);
                                    }
                                    else
                                    {

                                        //go one further for test
                                        XPathNavigator pXPNCategory = pNodeIterator.Current;
                                        String lXPath = XPATH_GETPRODUCTCATEGORYSYNONYM;
                                        lXPath = lXPath.Replace("$", pNodeIterator.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_ID, ""));
                                        lXPath = lXPath.Replace("§", theFilter.ID);
                                        XPathNodeIterator iter = pXPNCategory.Select(lXPath);

                                        if (iter.Count > 0)
                                        {
                                            pCTN = this.GetData(pNodeIterator, theCTNP.RootDirectory);
                                        }
                                    }

                                }
                            }
                            else
                            {
                                pCTN = this.GetData(pNodeIterator, theCTNP.RootDirectory);
                            }
                        }
                        else if (pNodeIterator.Current.LocalName.Equals(XMLELEMENT_NODE_ASSEMBLY))
                        {
                            if (bHasFilter && theFilter.ID.Length > 0)
                            {
                                if (theFilter.Type == CatalogFilterEnum.Category)
                                {
                                    if ((";" + pNodeIterator.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_SYNONYM, "")).Contains(";" + theFilter.ID + ";"))
                                    {
                                        pCTN = this.GetDataAssembly(pNodeIterator, theCTNP.RootDirectory);
                                    }
                                    else
                                    {
                                        //go one further for test
                                        XPathNavigator pXPNCategory = pNodeIterator.Current;
                                        String lXPath = XPATH_GETPRODUCTASSEMBLYCATEGORYSYNONYM;
                                        lXPath = lXPath.Replace("$", pNodeIterator.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_ID, ""));
                                        lXPath = lXPath.Replace("§", theFilter.ID);
                                        XPathNodeIterator iter = pXPNCategory.Select(lXPath);

                                        if (iter.Count > 0)
                                        {
                                            pCTN = this.GetDataAssembly(pNodeIterator, theCTNP.RootDirectory);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                pCTN = this.GetDataAssembly(pNodeIterator, theCTNP.RootDirectory);
                            }
                        }


                        // As in GetItemsForProducer, items reach the list only when a filter was
                        // passed, and a text-phrase filter also needs a name match.
                        if (pCTN != null && bHasFilter)
                        {
                            if (bHasFilter && (theFilter.Type == CatalogFilterEnum.Textphrase) && (!pCTN.PreviewDescription.ToLower().Contains(theFilter.SearchString.ToLower())))
                            {
                                continue;
                            }
                            alCTNP.Add(pCTN);
                        }

                    }
                    alCTNP.Sort(new CatalogTreeNodeSorter());
                    return alCTNP;
                }
                catch (Exception exp)
                {

                    // After a failure, whatever was collected before it is returned unsorted.
                    Logging.Log(this, "GetItemsForCategory", exp.ToString(), LoggingType.Error);
                    return alCTNP;
                }

            }
            else
                return alCTNP;
        }

        /// <summary>
        /// gets all products for a assembly
        /// </summary>
        /// <param name="theCTNP">selected product</param>
        /// <param name="theFilter">must be null, filter is valid for category filters and text filters in the leaves</param>
        /// <returns>Arraylist with products for an assembly</returns>
        public ArrayList GetItemsForProduct(CatalogTreeNodeProduct theCTNP, ProducerCatalogFilterProduct theFilter)
        {
            ArrayList alCTNP = new ArrayList();
            bool bHasFilter = false;
            if ((CatalogTreeNode)theCTNP != null)
            {
                if (theFilter != null)
                {
                    bHasFilter = true;
                }

                try
                {
                    CatalogTreeNode pCTN = null;
                    String sPathName = Path.Combine(theCTNP.RootDirectory, CYCATALOG_TAG);
                    string sDBCatalogID = XPATH_GETPRODUCTFORASSEMBLY.Replace("$", theCTNP.AssemblyDBID);
                    XPathDocument pXPD = new XPathDocument(sPathName);
                    XPathNavigator pXPN = pXPD.CreateNavigator();
                    XPathNodeIterator pNodeIterator = pXPN.Select(sDBCatalogID);

                    while (pNodeIterator.MoveNext())
                    {
                        pCTN = null;
                        if (pNodeIterator.Current.LocalName.Equals(XMLELEMENT_NODE_CATEGORY))
                        {
                            if (bHasFilter && theFilter.ID.Length > 0)
                            {
                                if (theFilter.Type == CatalogFilterEnum.Category)
                                {
                                    if ((";" + pNodeIterator.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_SYNONYM, "")).Contains(";" + theFilter.ID + ";"))
                                    {
                                        pCTN = this.GetData(pNodeIterator, theCTNP.RootDirectory);
                                    }
                                    else
                                    {

                                        //go one further for test
                                        XPathNavigator pXPNCategory = pNodeIterator.Current;
                                        String lXPath = XPATH_GETPRODUCTCATEGORYSYNONYM;
                                        lXPath = lXPath.Replace("$", pNodeIterator.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_ID, ""));
                                        lXPath = lXPath.Replace("§", theFilter.ID);
                                        XPathNodeIterator iter = pXPNCategory.Select(lXPath);

                                        if (iter.Count > 0)
                                        {
                                            pCTN = this.GetData(pNodeIterator, theCTNP.RootDirectory);
                                        }
                                    }

                                }
                            }
                            else
                            {
                                pCTN = this.GetData(pNodeIterator, theCTNP.RootDirectory);
                            }
                        }
                        else if (pNodeIterator.Current.LocalName.Equals(XMLELEMENT_NODE_ASSEMBLY))
                        {
                            if (bHasFilter && theFilter.ID.Length > 0)
                            {
                                if (theFilter.Type == CatalogFilterEnum.Category)
                                {
                                    if ((";" + pNodeIterator.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_SYNONYM, "")).Contains(";" + theFilter.ID + ";"))
                                    {
                                        pCTN = this.GetDataAssembly(pNodeIterator, theCTNP.RootDirectory);
                                    }
                                    else
                                    {
                                        //go one further for test
                                        XPathNavigator pXPNCategory = pNodeIterator.Current;
                                        String lXPath = XPATH_GETPRODUCTASSEMBLYCATEGORYSYNONYM;
                                        lXPath = lXPath.Replace("$", pNodeIterator.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_ID, ""));
                                        lXPath = lXPath.Replace("§", theFilter.ID);
                                        XPathNodeIterator iter = pXPNCategory.Select(lXPath);

                                        if (iter.Count > 0)
                                        {
                                            pCTN = this.GetDataAssembly(pNodeIterator, theCTNP.RootDirectory);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                pCTN = this.GetDataAssembly(pNodeIterator, theCTNP.RootDirectory);
                            }
                        }


                        // Every mapped element is added here, with or without a filter, and no
                        // text-phrase test is made. This differs from GetItemsForProducer and
                        // GetItemsForCategory.
                        if (pCTN != null)
                        {
                            alCTNP.Add(pCTN);
                        }

                    }
                    // Sorted with CatalogTreeNodeSorter; after an exception the partial list is
                    // returned unsorted.
                    alCTNP.Sort(new CatalogTreeNodeSorter());
                    return alCTNP;
                }
                catch (Exception exp)
                {

                    Logging.Log(this, "GetItemsForProduct", exp.ToString(), LoggingType.Error);
                    return alCTNP;
                }

            }
            else
                return alCTNP;

        }

        /// <summary>
        /// gets a list of producers for a text serach on producer info
        /// </summary>
        /// <param name="theFilter">the filter that uses an SearchString as Filter</param>
        /// <returns>a list of producers that match the SearchString</returns>
        public ArrayList GetHitlistforProducerSearch(ProducerCatalogFilterProduct theFilter)
        {

            // Matches the search string against each producer's folder name with a case-sensitive
            // Contains, so "alpha" does not find "Alpha". The order of GetProducerAscending is
            // kept, and with no database directory set the result is empty.
            ArrayList ours = GetProducerAscending();
            ArrayList hitlist = new ArrayList();

            foreach (Object o in ours)
            {
                CatalogTreeNodeProducerInfo producer = (CatalogTreeNodeProducerInfo)o;
                if (producer.PreviewDescription.Contains(theFilter.SearchString))
                {
                    hitlist.Add(producer);
                }
            }
            return hitlist;
        }

        /// <summary>
        /// Saves the producer data
        /// </summary>
        /// <param name="producer">producer info tree node</param>
        public void SaveProducerData(CatalogTreeNodeProducer producer)
        {
            //create an XmlDocument

            XmlDocument pXmlDocument = new XmlDocument();

            // Writes a ProducerData document: an AddressData element carrying the address fields
            // as attributes, then an optional SmallIcon and an optional Logo, each holding a
            // base64 PNG. GetProducerData reads these children by position, so the order they are
            // appended in must stay as it is.
            XmlElement node = pXmlDocument.CreateElement("ProducerData");
            pXmlDocument.AppendChild(node);

            XmlElement pSubNode = pXmlDocument.CreateElement("AddressData");
            // The declaration is inserted before the root after the root has been appended. Null
            // encoding and standalone leave both out, giving version 1.0 only.
            XmlDeclaration pXmlDeclaration = pXmlDocument.CreateXmlDeclaration("1.0", null, null);
            pXmlDocument.InsertBefore(pXmlDeclaration, node);
            pSubNode.SetAttribute("Name", producer.Name);
            pSubNode.SetAttribute("Address1", producer.Address1);
            pSubNode.SetAttribute("Address2", producer.Address2);
            pSubNode.SetAttribute("Address2", producer.Address2);
            pSubNode.SetAttribute("PostalCode", producer.PostalCode);
            pSubNode.SetAttribute("Town", producer.Town);
            pSubNode.SetAttribute("Country", producer.Country);
            pSubNode.SetAttribute("Url", producer.Url);
            pSubNode.SetAttribute("Phone", producer.Phone);
            pSubNode.SetAttribute("MailAddress", producer.MailAddress);
            pSubNode.SetAttribute("Fax", producer.Fax);
            node.AppendChild(pSubNode);


            // Images are saved as PNG into memory and base64 encoded so they fit in XML text.
            // ToArray copies all written bytes no matter where the stream position is.
            MemoryStream memThumb = new MemoryStream();

            if (producer.SmallIcon != null)
            {
                producer.SmallIcon.Save(memThumb, System.Drawing.Imaging.ImageFormat.Png);
                string b64Image = Convert.ToBase64String(memThumb.ToArray());

                XmlElement pSubNodeSmallIcon = pXmlDocument.CreateElement("SmallIcon");
                // The small icon goes into a Picture attribute; GetProducerData loads that
                // attribute back into LargeIcon.
                pSubNodeSmallIcon.SetAttribute("Picture", b64Image);
                node.AppendChild(pSubNodeSmallIcon);
                memThumb.Close();

            }

            if (producer.Logo != null)
            {
                // The logo gets a new stream. Its text goes into a child value element rather than
                // an attribute, and the type attribute records the runtime type name of the logo
                // object.
                memThumb = new MemoryStream();
                producer.Logo.Save(memThumb, System.Drawing.Imaging.ImageFormat.Png);
                string b64Logo = Convert.ToBase64String(memThumb.ToArray());

                XmlElement pSubNodeLogo = pXmlDocument.CreateElement("Logo");
                XmlNode pSubNodeLogoValue = pXmlDocument.CreateElement("value");
                pSubNodeLogoValue.InnerText = b64Logo;
                pSubNodeLogo.AppendChild(pSubNodeLogoValue);
                pSubNodeLogo.SetAttribute("PictureName", "Logo");
                pSubNodeLogo.SetAttribute("type", producer.Logo.GetType().ToString());
                node.AppendChild(pSubNodeLogo);


                memThumb.Close();

            }
            // The file is named after the producer folder and saved inside it: root "...\Alpha"
            // gives "...\Alpha\Alpha.xml". Saving replaces any earlier file.
            String producerFile = Path.GetFileName(producer.RootDirectory) + ".xml";
            pXmlDocument.Save(Path.Combine(producer.RootDirectory, producerFile));

        }

        /// <summary>
        /// Asks for the dirctory of the company !!!
        /// </summary>
        /// <param name="directory">Directory</param>
        /// <returns>data from a xml file</returns>
        public CatalogTreeNodeProducer GetProducerData(String directory)
        {
            // Builds a producer object for the folder and fills it from the folder's producer data
            // file when that file exists. Without the file, only PreviewDescription (the
            // strInformation resource text) and RootDirectory are set.
            CatalogTreeNodeProducer producer = new CatalogTreeNodeProducer();
            producer.PreviewDescription = Brivelin.CyCatalog.ResourceHelper.GetString("strInformation");
            producer.RootDirectory = directory;

            // Uses the same path rule as SaveProducerData and GetProducerFiltered: the folder name
            // plus ".xml", inside the folder.
            String producerFile = Path.Combine(directory, Path.GetFileName(directory) + ".xml");

            if (File.Exists(producerFile))
            {

                XPathDocument pDoc = new XPathDocument(producerFile);
                XPathNavigator pNavigator = pDoc.CreateNavigator();
                // The XML declaration is not a node in the XPath model, so the first move reaches
                // the root element and the second reaches its first child, AddressData as
                // SaveProducerData writes it.
                pNavigator.MoveToFirstChild();
                pNavigator.MoveToFirstChild();
                producer.Name = pNavigator.GetAttribute("Name", "");
                producer.Address1 = pNavigator.GetAttribute("Address1", "");
                producer.Address2 = pNavigator.GetAttribute("Address2", "");
                producer.PostalCode = pNavigator.GetAttribute("PostalCode", "");
                producer.Town = pNavigator.GetAttribute("Town", "");
                producer.Country = pNavigator.GetAttribute("Country", "");
                producer.Url = pNavigator.GetAttribute("Url", "");
                producer.Phone = pNavigator.GetAttribute("Phone", "");
                producer.MailAddress = pNavigator.GetAttribute("MailAddress", "");
                producer.Fax = pNavigator.GetAttribute("Fax", "");

                MemoryStream ms = null;

                // The next sibling is expected to be SmallIcon. If it is absent, the navigator is
                // on Logo or stays on AddressData; neither has a Picture attribute, so content is
                // empty and no image is made.
                pNavigator.MoveToNext();
                String content = pNavigator.GetAttribute("Picture", "");
                try
                {
                    // An empty attribute decodes to zero bytes and is skipped by the length test.
                    // Text that is not valid base64 throws, and the exception is logged.
                    ms = new MemoryStream(Convert.FromBase64String(content));
                    if (ms.Length > 0)
                    {
                        // The image is copied into a Bitmap, so it does not depend on the stream
                        // that the finally block closes.
                        producer.LargeIcon = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(ms));
                    }
                }
                catch (Exception exp)
                {
                    Logging.Log(this, "GetProducerData", exp, LoggingType.Error);
                }
                finally
                {
                    if (ms != null)
                    {
                        ms.Close();
                    }

                }

                // The next sibling is expected to be Logo, whose first child value holds the
                // base64 text. When there is no Logo, these moves fail, the navigator stays on an
                // element without text, Value is empty and no logo is set.
                pNavigator.MoveToNext();
                pNavigator.MoveToFirstChild();
                String content1 = pNavigator.Value;

                try
                {
                    ms = new MemoryStream(Convert.FromBase64String(content1));
                    if (ms.Length > 0)
                    {
                        producer.Logo = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(ms));
                    }
                }
                catch (Exception exp)
                {
                    Logging.Log(this, "GetProducerData", exp, LoggingType.Error);
                }
                finally
                {
                    if (ms != null)
                    {
                        ms.Close();
                    }
                }

            }
            return producer;

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Conatains the database PRODUCT_CATEGORY element
        /// </summary>
        /// <param name="pExistingPart">an Excisting Category</param>
        /// <param name="theRootDirectory">Theroot directory of the company</param>
        /// <returns>Null if the element is invalid or a tree node implementation</returns>
        private CatalogTreeNodeCategory GetData(XPathNodeIterator pExistingPart, String theRootDirectory)
        {

            // Maps the iterator's current PRODUCT_CATEGORY element to a folder-type category node.
            // The name attribute becomes the shown text and id becomes CategoryDBID, which
            // GetItemsForCategory later uses to list its children. A missing attribute gives an
            // empty string, and a null iterator gives null.
            if (pExistingPart != null)
            {
                CatalogTreeNodeCategory pCategory = new CatalogTreeNodeCategory();
                pCategory.NodeType = CatalogTreeNodeType.Category;
                pCategory.PreviewDescription = pExistingPart.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_NAME, "");
                pCategory.RootDirectory = theRootDirectory;
                pCategory.CategoryDBID = pExistingPart.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_ID, "");
                pCategory.CategoryType = CatalogTreeNodeCategoryType.Folder;

                return pCategory;

            }
            return null;

        }

        /// <summary>
        /// Conatains the database ASSEMBLY element
        /// </summary>
        /// <param name="pExistingPart">an Excisting Category</param>
        /// <param name="theRootDirectory">Theroot directory of the company</param>
        /// <returns>Null if the element is invalid or a tree node implementation</returns>
        private CatalogTreeNodeProduct GetDataAssembly(XPathNodeIterator pExistingPart, String theRootDirectory)
        {
            // Maps the iterator's current ASSEMBLY element to a product node carrying its name,
            // its id (used later by GetItemsForProduct), its drawing path, any pdf data and the
            // company details.
            if (pExistingPart != null)
            {
                CatalogTreeNodeProduct pCategory = new CatalogTreeNodeProduct();
                pCategory.NodeType = CatalogTreeNodeType.Product;
                pCategory.PreviewDescription = pExistingPart.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_NAME, "");
                pCategory.RootDirectory = theRootDirectory;
                pCategory.AssemblyDBID = pExistingPart.Current.GetAttribute(XMLELEMENT_ATTRIBUTE_ID, "");
                // drawing3d holds a relative path with forward slashes. Under root R,
                // "media/part.gif" becomes R\media\part.gif, and a missing attribute gives R
                // itself.
                pCategory.AssemblyDrawingPath = Path.Combine(theRootDirectory, pExistingPart.Current.GetAttribute(XMLELEMENT_ASSEMBLYIMAGE, "").Replace("/", "\\"));


                // A clone is walked so that stepping through PRODUCT_INFO children leaves the
                // iterator's position alone.
                XPathNavigator node = pExistingPart.Current.Clone();
                bool hasInfo = node.MoveToChild("PRODUCT_INFO", "");
                while (hasInfo)
                {
                    XPathNavigator media = node.Clone();
                    // Only the first MEDIA child of each PRODUCT_INFO is checked. It is reached
                    // through a further clone, so node can still step to the next PRODUCT_INFO
                    // sibling.
                    if (media.MoveToChild("MEDIA", ""))
                    {
                        // The src path is joined to the root, and media/ becomes media\. The file
                        // must exist and its extension must end in lowercase pdf, so a .PDF file
                        // is not read.
                        String path = Path.Combine(theRootDirectory, media.GetAttribute("src", ""));
                        path = path.Replace("media/", "media\\");
                        if (File.Exists(path) && Path.GetExtension(path).EndsWith("pdf"))
                        {
                            FileInfo pFISource = new FileInfo(path);
                            Stream pSourceStream = pFISource.OpenRead();
                            BinaryReader pReader = new BinaryReader(pSourceStream);
                            // The whole file is read into PdfData. When several PRODUCT_INFO
                            // entries point to pdf files, the last one read is kept.
                            pCategory.PdfData = new byte[pSourceStream.Length];
                            pReader.Read(pCategory.PdfData, 0, (int)pSourceStream.Length);
                            pSourceStream.Close();
                        }
                    }
                    hasInfo = node.MoveToNext("PRODUCT_INFO", "");
                }

                // The producer data file is read again for each assembly. Its Name fills Company,
                // and its Url fills both CompanyLink and CompanyLinkText.
                CatalogTreeNodeProducer pProducerData = this.GetProducerData(theRootDirectory);
                if ((CatalogTreeNode)pProducerData != null)
                {
                    pCategory.Company = pProducerData.Name;
                    pCategory.CompanyLink = pProducerData.Url;
                    pCategory.CompanyLinkText = pProducerData.Url;
                }
                return pCategory;

            }
            return null;

        }

        /// <summary>
        /// Builds an XPath string literal for a value, using concat when it holds a single quote
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            // A value without a single quote is simply wrapped: "bolt" becomes 'bolt'. XPath 1.0
            // literals have no escape, so a quote splits the value into parts: "o'ring" becomes
            // concat('o', "'", 'ring').
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        #endregion

        #region STATIC PUBLIC METHODS

        /// <summary>
        /// saves preferred producers
        /// </summary>
        /// <param name="producers">array of preferred producers</param>
        internal static void savePreferredProducers(ArrayList producers)
        {
            //create an XmlDocument

            XmlDocument pXmlDocument = new XmlDocument();

            // Replaces PreferredCompanies.xml under GlobalConfig.DatabasePath with a
            // PreferredProducer root holding one Company element per producer. Each element is
            // named by the producer's folder name, the key that isPreferred and
            // GetPreferredCompanies compare against.
            XmlElement node = pXmlDocument.CreateElement("PreferredProducer");
            pXmlDocument.AppendChild(node);

            XmlDeclaration pXmlDeclaration = pXmlDocument.CreateXmlDeclaration("1.0", null, null);
            pXmlDocument.InsertBefore(pXmlDeclaration, node);

            for (int i = 0; i < producers.Count; i++)
            {
                // Entries of any other type come out of the as cast as null and are skipped. An
                // empty list writes a root with no children.
                CatalogTreeNodeProducerInfo cti = producers[i] as CatalogTreeNodeProducerInfo;
                if (cti != null)
                {
                    string name = Path.GetFileName(cti.RootDirectory);
                    XmlElement pSubNode = pXmlDocument.CreateElement("Company");
                    pSubNode.SetAttribute("Name", name);
                    node.AppendChild(pSubNode);
                }
            }
            String producerFile = Path.Combine(GlobalConfig.DatabasePath, "PreferredCompanies.xml");
            pXmlDocument.Save(producerFile);

        }

        /// <summary>
        /// gets array of preferred producers
        /// </summary>
        /// <returns>array with preferred producers</returns>
        public ArrayList GetPreferredCompanies()
        {
            // Returns the Name attributes of the children of PreferredProducer in file order,
            // skipping empty or missing names. A missing file gives an empty list, while
            // isPreferred treats the same case as every producer being preferred.
            ArrayList alPP = new ArrayList();

            if (!File.Exists(Path.Combine(GlobalConfig.DatabasePath, "PreferredCompanies.xml")))
            {
                return new ArrayList();
            }
            XPathDocument pDoc = new XPathDocument(Path.Combine(GlobalConfig.DatabasePath, "PreferredCompanies.xml"));
            XPathNavigator pNavigator = pDoc.CreateNavigator();
            pNavigator.MoveToChild("PreferredProducer", "");
            pNavigator.MoveToFirstChild();
            if (pNavigator.GetAttribute("Name", "") != string.Empty)
            {
                alPP.Add(pNavigator.GetAttribute("Name", ""));
            }
            while (pNavigator.MoveToNext())
            {
                if (pNavigator.GetAttribute("Name", "") != string.Empty)
                {
                    alPP.Add(pNavigator.GetAttribute("Name", ""));
                }

            }
            return alPP;
        }

        /// <summary>
        /// Gets an ArrayList with all producers sorted by ir=ts Name + filter information (Type,Postalcode,...)
        /// </summary>
        /// <param name="filter">filter to be applied</param>
        /// <returns>an array of treenode products</returns>
        public ArrayList GetProducerFiltered(ProducerCatalogFilterProducer filter)
        {
            // Starts from all producers in sorted order. A producer is kept when its folder name
            // contains the search text and its stored postal code lies within whichever bounds the
            // filter's Type flags switch on.
            ArrayList ours = GetProducerAscending();
            ArrayList yours = new ArrayList();

            foreach (CatalogTreeNodeProducerInfo producerInfo in ours)
            {
                // keeping starts true, and each enabled bound check can only clear it.
                bool keeping = true;
                // Gives the same file name as SaveProducerData writes: a folder "Acme" maps to
                // "Acme\Acme.xml". The extension is appended, so a dot in the folder name is
                // kept.
                String pathName = Path.Combine(producerInfo.RootDirectory, Path.GetFileName(producerInfo.RootDirectory) + ".xml");
                CatalogTreeNodeProducer m_ProducerData = new CatalogTreeNodeProducer();
                m_ProducerData.PreviewDescription = Brivelin.CyCatalog.ResourceHelper.GetString("strInformation");
                m_ProducerData.RootDirectory = producerInfo.RootDirectory;

                if (File.Exists(pathName))
                {

                    XPathDocument pDoc = new XPathDocument(pathName);
                    XPathNavigator pNavigator = pDoc.CreateNavigator();
                    pNavigator.MoveToFirstChild();
                    pNavigator.MoveToFirstChild();

                    // The producer name and filter.SearchString are both lowercased.
                    // A producer with no producer data file is never added, even when its name
                    // matches.
                    if (producerInfo.PreviewDescription.ToLower().Contains(filter.SearchString.ToLower()))
                    {
                        // Only PostalCode is read from AddressData; m_ProducerData is local to the
                        // loop and is not returned.
                        m_ProducerData.PostalCode = pNavigator.GetAttribute("PostalCode", "");
                        // Lower bound: characters are compared left to right by code, and the
                        // first difference decides. With lower bound 40000, 45000 stops at the
                        // second character ('0' < '5') and is kept, while 38500 is dropped at the
                        // first ('4' > '3').
                        if ((filter.Type & ProducerFilterType.LowerPostalCode) == ProducerFilterType.LowerPostalCode)
                        {
                            // The loop runs over the producer's code and skips positions past the
                            // end of the bound. So when one string is a prefix of the other, the
                            // code passes: 4 against lower bound 40000 is kept, and an empty
                            // postal code passes both bounds.
                            for (int i = 0; i < m_ProducerData.PostalCode.Length; i++)
                            {
                                if (filter.LowerPostalCode.Length > i)
                                {
                                    if (filter.LowerPostalCode[i] < m_ProducerData.PostalCode[i])
                                    {
                                        break;
                                    }
                                    else if (filter.LowerPostalCode[i] > m_ProducerData.PostalCode[i])
                                    {
                                        keeping = false;
                                        break;
                                    }
                                }

                            }
                        }
                        // The upper bound mirrors the lower one. With upper bound 50000, 49999 is
                        // kept at the first character, while 52000 is dropped at the second ('0' <
                        // '2').
                        if ((filter.Type & ProducerFilterType.UpperPostalCode) == ProducerFilterType.UpperPostalCode)
                        {
                            for (int i = 0; i < m_ProducerData.PostalCode.Length; i++)
                            {

                                if (filter.UpperPostalCode.Length > i)
                                {
                                    if (filter.UpperPostalCode[i] > m_ProducerData.PostalCode[i])
                                    {
                                        break;

                                    }
                                    else if (filter.UpperPostalCode[i] < m_ProducerData.PostalCode[i])
                                    {
                                        keeping = false;
                                        break;
                                    }
                                }
                            }
                        }
                        // A producer is dropped if either enabled bound fails. With neither flag
                        // set, every name match that has a producer data file is kept.
                        if (keeping)
                        {
                            yours.Add(producerInfo);
                        }
                    }




                }
            }
            return yours;

        }

        #endregion

    }
    #endregion

}
