using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Brivelin.CyGUI.Controls.Design;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Controls.CatalogTreeView
{
    /// <summary>
    /// Defines a sorter class for a node collection of the catalog tree view.
    /// </summary>
    public class CatalogTreeNodeSorter : IComparer
    {
        /// <summary>
        /// Compares the items of the given array list.
        /// </summary>
        /// <param name="x">The parameter must be an CatalogTreeNodeCategory object or an CatalogTreeNodeProduct object
        ///  or an CatalogTreeNodeProducer object or an CatalogTreeNodeProducerInfo object or an CatalogTreeNodeInfo object. </param>
        /// <param name="y">The parameter must be an CatalogTreeNodeCategory object or an CatalogTreeNodeProduct object
        ///  or an CatalogTreeNodeProducer object or an CatalogTreeNodeProducerInfo object or an CatalogTreeNodeInfo object. </param>
        public int Compare(object x, object y)
        {
            // Both arguments must be CatalogTreeNode or derived from it, or the cast throws
            // InvalidCastException.
            CatalogTreeNode theNode	= (CatalogTreeNode)x;
            CatalogTreeNode node	= (CatalogTreeNode)y;
            // Ignores case and follows the current culture, so "apple" and "Apple" compare equal.
            return new CaseInsensitiveComparer().Compare(theNode.PreviewDescription, node.PreviewDescription);
        }
    }

    /// <summary>
    /// Defines the category node class of the library view.
    /// </summary>
    public class CatalogTreeNodeCategory : CatalogTreeNode
    {
        #region private variables
        /// <summary>
        /// The ids start empty rather than null.
        /// </summary>
        private string m_categoryDBID = string.Empty;
        private string m_catalogDBID = string.Empty;
        private CatalogTreeNodeCategoryType m_categoryType = CatalogTreeNodeCategoryType.CatalogIncluded;
        #endregion private

        #region constructors

        /// <summary>
        /// Creates a new CatalogTreeNodeCategory instance.
        /// </summary>
        public CatalogTreeNodeCategory()
        {
            this.NodeType = CatalogTreeNodeType.Category;
        }
        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets the category id of a node.
        /// </summary>
        public string CategoryDBID
        {
            get { return m_categoryDBID; }
            set { this.m_categoryDBID = value; }
        }
        
        /// <summary>
        /// Gets or sets the category type of a node.
        /// </summary>
        public CatalogTreeNodeCategoryType CategoryType 
        {
            get { return this.m_categoryType; }
            set { this.m_categoryType = value; }
        }

        /// <summary>
        /// Gets or sets the catalog id of a node.
        /// </summary>
        public string CatalogDBID
        {
            get { return m_catalogDBID; }
            set { this.m_catalogDBID = value; }
        }

        #endregion
    }

    /// <summary>
    /// Defines the info node class.
    /// </summary>
    public class CatalogTreeNodeInfo : CatalogTreeNode
    {
        #region private variables
        private string m_infoFile = string.Empty;
        #endregion private

        #region constructors
        /// <summary>
        /// Creates a new CatalogTreeNodeInfo instance.
        /// </summary>
        public CatalogTreeNodeInfo()
        {
            NodeType = CatalogTreeNodeType.Presentation;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the presentation information of a node.
        /// </summary>
        public string InfoFile
        {
            get { return m_infoFile; }
            set { m_infoFile = value; }
        }
        
        #endregion
    }

    /// <summary>
    /// Defines a producer node class for the library view.
    /// </summary>
    public class CatalogTreeNodeProducer:CatalogTreeNode
    {
        #region private variables

        private string m_country;
        private string m_producer;
        private string m_address1;
        private string m_address2;
        private string m_postalCode;
        private string m_town;
        private string m_phone;
        private string m_url;
        private Image m_smallIcon;
        private Image m_largeIcon;
        private Image m_logo;
        /// <summary>
        /// Only PathToHTMLInfo starts as an empty string; the other text and image fields start
        /// null.
        /// </summary>
        private string m_html_info = string.Empty;
        private string m_email;
        private string m_fax;
        
        #endregion

        #region constructors
        /// <summary>
        /// Creates a new CatalogTreeNodeProducer instance.
        /// </summary>
        public CatalogTreeNodeProducer() 
        {
            // Producer nodes carry NodeType Information, while info nodes carry Presentation, and
            // code that checks NodeType sees these values.
            NodeType = CatalogTreeNodeType.Information;
        }
        #endregion

        #region public properties

        /// <summary>
        /// The name of the company.
        /// </summary>
        public string Name 
        {
            get { return m_producer; }
            set { this.m_producer = value; }
        }

        /// <summary>
        /// The first line of the company address.
        /// </summary>
        public string Address1 
        {
            get { return m_address1; }
            set { this.m_address1 = value; }
        }

        /// <summary>
        /// The second line of the company address.
        /// </summary>
        public string Address2
        {
            get { return m_address2; }
            set { this.m_address2 = value; }
        }

        /// <summary>
        /// The postal code of the company.
        /// </summary>
        public string PostalCode
        {
            get { return m_postalCode; }
            set { this.m_postalCode = value; }
        }

        /// <summary>
        /// The town of the company.
        /// </summary>
        public string Town
        {
            get { return m_town; }
            set { this.m_town = value; }
        }

        /// <summary>
        /// The url to the company website.
        /// </summary>
        public string Url
        {
            get { return m_url; }
            set { this.m_url = value; }
        }

        /// <summary>
        /// The phone number of the company.
        /// </summary>
        public string Phone
        {
            get { return m_phone; }
            set { this.m_phone = value; }
        }

        /// <summary>
        /// The fax number of the company.
        /// </summary>
        public string Fax
        {
            get { return m_fax; }
            set { this.m_fax = value; }
        }

        /// <summary>
        /// The large icon of the company.
        /// </summary>
        public Image LargeIcon
        {
            get { return m_largeIcon; }
            set { this.m_largeIcon = value; }
        }

        /// <summary>
        /// The logo of the company.
        /// </summary>
        public Image Logo
        {
            get { return m_logo; }
            set { this.m_logo = value; }
        }

        /// <summary>
        /// The small icon of the company.
        /// </summary>
        public Image SmallIcon
        {
            get { return m_smallIcon; }
            set { this.m_smallIcon = value; }
        }

        /// <summary>
        /// The path to the html file with company information.
        /// </summary>
        public string PathToHTMLInfo
        {
            get { return m_html_info; }
            set { this.m_html_info = value; }
        }

        /// <summary>
        /// The mail address of the company.
        /// </summary>
        public string MailAddress
        {
            get { return m_email; }
            set { this.m_email = value; }
        }

        /// <summary>
        /// The country of the company.
        /// </summary>
        public string Country
        {
            get { return m_country; }
            set { this.m_country = value; }
        }
        #endregion
    }

    /// <summary>
    /// Defines the product node class of the library view.
    /// </summary>
    public class CatalogTreeNodeProduct : CatalogTreeNode, IProductDetails
    {
        #region private variables
        private string           m_productLink;
        private string           m_productLinkText;
        private string           m_companyLink;
        private string           m_companyLinkText;
        private string           m_company;
        private string           m_assemblyDBID       = string.Empty;
        private string           m_catalogDBID        = string.Empty;
        private string           m_assemblyDrawingPath = string.Empty;
        private byte[]           m_3dData;
        private CyFileType       m_typeOfProduct      = CyFileType.Unknown;
        #endregion

        /// <summary>
        /// Creates a new CatalogTreeNodeProduct instance.
        /// </summary>
        public CatalogTreeNodeProduct()
        {
            NodeType = CatalogTreeNodeType.Product;
        }

        #region public properties

        /// <summary>
        /// Gets or sets the name of the product node.
        /// </summary>
        public string Product
        {
            get { 
                // The product name is the PreviewDescription, which AddNode shows as node text and
                // CatalogTreeNodeSorter compares.
                return this.PreviewDescription; 
            }
            set { 
                this.PreviewDescription = value; 
            }
        }

        /// <summary>
        /// Gets or sets the link of the product node.
        /// </summary>
        public string ProductLink
        {
            get { return m_productLink; }
            set { this.m_productLink = value; }
        }

        /// <summary>
        /// Gets or sets the link text of the product node.
        /// </summary>
        public string ProductLinkText
        {
            get { return m_productLinkText; }
            set { this.m_productLinkText = value; }
        }

        /// <summary>
        /// Gets or sets the company name of the product node.
        /// </summary>
        public string Company
        {
            get { return m_company; }
            set { this.m_company = value; }
        }

        /// <summary>
        /// Gets or sets the company link of the product node.
        /// </summary>
        public string CompanyLink
        {
            get { return m_companyLink; }
            set { this.m_companyLink = value; }
        }

        /// <summary>
        /// Gets or sets the company link text of the product node.
        /// </summary>
        public string CompanyLinkText
        {
            get { return m_companyLinkText; }
            set { this.m_companyLinkText = value; }
        }

        /// <summary>
        /// Gets or sets the pdf data of the product node.
        /// </summary>
        public byte[] PdfData
        {
            get { return m_3dData; }
            set { this.m_3dData = value; }
        }

        /// <summary>
        /// Gets or sets the assembly database id of the product node.
        /// </summary>
        public string AssemblyDBID
        {
            get { return this.m_assemblyDBID; }
            set { this.m_assemblyDBID = value; }
        }

        /// <summary>
        /// Gets or sets the assembly drawing path of the product node.
        /// </summary>
        public string AssemblyDrawingPath
        {
            get { return m_assemblyDrawingPath; }
            set { 
                this.m_assemblyDrawingPath = value;
                // ProductType has no setter and changes only here, from the path's file type. It
                // stays CyFileType.Unknown until a path is set.
                this.m_typeOfProduct = IOManager.GetTypeOfFile(m_assemblyDrawingPath);
            }
        }

        /// <summary>
        /// Gets or sets the catalog database id of the product node.
        /// </summary>
        public string CatalogDBID
        {
            get { return this.m_catalogDBID; }
            set { this.m_catalogDBID = value; }
        }

        /// <summary>
        /// Gets the product type of the node.
        /// </summary>
        public CyFileType ProductType
        {
            get { return this.m_typeOfProduct; }
        }
        #endregion
    }

    /// <summary>
    /// Defines a library tree class, to build the library view.
    /// </summary>
    [Designer(typeof(CatalogTreeViewDesigner))]
    public class CatalogTreeView : TreeView
    {        
        #region private variables

        private ImageList          m_treeImages;
        private IContainer         m_components     = null;
        
        #endregion

        #region public events

        /// <summary>
        /// Occurs when an node is double clicked.
        /// </summary>
        [Category("CatalogTreeView")]
        [Description("Occurs when an item is double clicked.")]
        public event TreeNodeEventHandler CatalogTreeNodeDoubleClick;
        #endregion public events

        #region constructors
        /// <summary>
        /// Creates a new CatalogTreeView instance.
        /// </summary>
        public CatalogTreeView() 
        {
            InitializeComponent();
            ImageList = m_treeImages;
        }

        /// <summary>
        /// Creates a new CatalogTreeView instance.
        /// </summary>
        public CatalogTreeView(IContainer container)
        {
            if (container != null) 
            {
                // Adding to the container ties this control's disposal to it.
                container.Add(this);
            }

            InitializeComponent();
            // An empty image list is set here; ShowNodeList replaces it with m_treeImages before
            // adding nodes.
            ImageList = new ImageList();
        }

#endregion
        #region public methods


        /// <summary>
        /// Shows the nodes.
        /// </summary>
        /// <param name="theArrayList"> This method expects a list with the following objects:
        /// CatalogTreeNodeCategory, CatalogTreeNodeProduct, CatalogTreeNodeProducer, CatalogTreeNodeProducerInfo 
        /// or CatalogTreeNodeInfo objects.
        /// </param>
        /// <param name="Sorted"> boolean which means that the nodes are sorted. </param>
        public void ShowNodeList(ArrayList theArrayList, bool Sorted)
        {
            // A null list leaves the current tree unchanged.
            if (theArrayList != null)
            {
                Nodes.Clear();
                // The image list is set before nodes are added, so their indices resolve against
                // it.
                ImageList = m_treeImages;
                foreach (object obj in theArrayList)
                {
                    // Every entry must be a CatalogTreeNode, or the cast throws
                    // InvalidCastException. A null entry casts without error and is skipped below.
                    CatalogTreeNode node = (CatalogTreeNode)obj;

                    if (node != null)
                    {
                        AddNode(node, null);
                    }
                }
                if (Sorted)
                {
                    // Sort() orders the whole tree, not only the new top-level nodes.
                    this.Sort();
                }
            }
        }



        /// <summary>
        /// Shows the nodes.
        /// </summary>
        /// <param name="node"> This method expects a TreeNode object </param>
        /// <param name="Sorted"> boolean which means that the nodes are sorted. </param>
        public void ShowNodeList(TreeNode node, bool Sorted)
        {
            if (node != null)
            {
                ImageList = m_treeImages;
                this.Nodes.Clear();
                foreach (TreeNode theNode in node.Nodes)
                {
                    // Copies of the TreeNode objects are added, so the source nodes stay where they are.
                    this.Nodes.Add((TreeNode)theNode.Clone());
                }
                
                if (Sorted)
                {
                    this.Sort();
                }
            }
            // Runs even when node is null, expanding whatever the tree already holds.
            ExpandAll();
        }

        /// <summary>
        /// Shows the nodes for an parent node.
        /// </summary>
        /// <param name="theArrayList"> This method expects a list with the following objects:
        /// CatalogTreeNodeCategory, CatalogTreeNodeProduct, CatalogTreeNodeProducer or CatalogTreeNodeProducerInfo objects. </param>
        /// <param name="theParentNode"> The parameter must be an TreeNode object. </param>
        /// <param name="Sorted"> boolean which means that the nodes are sorted. </param>
        public void ShowNodeListForParentNode(ArrayList theArrayList, TreeNode theParentNode, bool Sorted)
        {

            if (theArrayList != null && theParentNode != null)
            {

                // Old children are removed first, so repeated calls replace them rather than
                // append.
                if (theParentNode.Nodes.Count > 0)
                {
                    theParentNode.Nodes.Clear();
                }

                foreach (object obj in theArrayList)
                {
                    // Entries must not be null here, because AddNode reads PreviewDescription
                    // without a check.
                    CatalogTreeNode node = (CatalogTreeNode)obj;

                    AddNode(node, theParentNode);
                }

                if (Sorted)
                {
                    // Sorts the whole tree, not only the children of theParentNode.
                    this.Sort();
                }

                theParentNode.Expand();
            }
        }

        /// <summary>
        /// Clears the tree.
        /// </summary>
        public void ClearTree()
        {
            this.Nodes.Clear();
        }

        #endregion

        #region private methods

        private void AddNode(CatalogTreeNode theNode, TreeNode theParentNode)
        {
            TreeNode newNode = new TreeNode();
            // The text is copied once, so later changes to PreviewDescription or Product do not
            // update the shown node.
            newNode.Text = theNode.PreviewDescription;//Benutzer sichtbare Bezeichnung
            // Handlers reach the catalog data of a clicked node through its Tag.
            newNode.Tag = theNode;

            // The indices follow the image order set in InitializeComponent: 0 category16, 1
            // company16, 2 inet16, 3 info16, 4 product16. Changing that order changes the icons
            // here.
            if (theNode is CatalogTreeNodeCategory)
            {
                newNode.ImageIndex = 0;
            }

            if (theNode is CatalogTreeNodeProducer)
            {
                newNode.ImageIndex = 3;
            }

            if (theNode is CatalogTreeNodeProduct)
            {
                newNode.ImageIndex = 4;
            }

            if (theNode is CatalogTreeNodeInfo)
            {
                newNode.ImageIndex = 2;
            }

            // The type checks are not exclusive, and each match overwrites ImageIndex, so the last
            // matching check wins. A node of none of these types keeps the default ImageIndex of
            // -1, so the tree view's own ImageIndex applies.
            if (theNode is CatalogTreeNodeProducerInfo)
            {
                newNode.ImageIndex = 1;
            }


            // Without this, a selected node would show the tree view's SelectedImageIndex icon
            // instead of its own.
            newNode.SelectedImageIndex = newNode.ImageIndex;


            if (theParentNode != null)
            {
                theParentNode.Nodes.Add(newNode);
            }
            else
            {
                this.Nodes.Add(newNode);
            }
        }

        private void OnMouseDblClickInTreeView(object sender, TreeNodeMouseClickEventArgs e)
        {
          // With no subscribers, the double-click is ignored.
          if (CatalogTreeNodeDoubleClick != null)
          {
            CatalogTreeViewEventArgs args = new CatalogTreeViewEventArgs();

            args.Node = e.Node;
            // The position is the one reported by NodeMouseDoubleClick.
            args.ClickPoint = e.Location;

            CatalogTreeNodeDoubleClick(this, args);
          }
        }


        /// <summary>
        /// Fills m_treeImages from the resource stream, owned by m_components; AddNode's indices
        /// depend on this image order. Also sets Sorted, so nodes are ordered by text as they are
        /// added, and hooks the double-click handler.
        /// </summary>
        private void InitializeComponent()
        {
          this.m_components = new Container();

          System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(CatalogTreeView));
          this.m_treeImages = new ImageList(this.m_components);
          this.SuspendLayout();

          // m_treeImages
          this.m_treeImages.ImageStream = ((ImageListStreamer)(resources.GetObject("images.ImageStream")));
          this.m_treeImages.TransparentColor = System.Drawing.Color.Transparent;
          this.m_treeImages.Images.SetKeyName(0, "category16.png");
          this.m_treeImages.Images.SetKeyName(1, "company16.png");
          this.m_treeImages.Images.SetKeyName(2, "inet16.png");
          this.m_treeImages.Images.SetKeyName(3, "info16.png");
          this.m_treeImages.Images.SetKeyName(4, "product16.png");

          this.Sorted = true;
          this.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.OnMouseDblClickInTreeView);
          this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// Defines the class for the event arguments of the CatalogTreeView.
    /// </summary>
    public class CatalogTreeViewEventArgs:EventArgs
    {
        #region private variables

        private TreeNode m_Node;
        private Point m_ClickPoint;

        #endregion

        #region constructors

        /// <summary>
        /// Creates a new CatalogTreeViewEventArgs instance.
        /// </summary>
        public CatalogTreeViewEventArgs() 
        {
            // Node stays null until it is set, and ClickPoint starts at (0,0).
            this.m_Node = null;
        }
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the selected node of the catalog tree view.
        /// </summary>
        public TreeNode Node 
        {
            get 
            {
                return this.m_Node;
            }
            set
            {
                this.m_Node = value;
            }
        }

        /// <summary>
        /// Gets or sets the mouse position of the user.
        /// </summary>
        public Point ClickPoint 
        {
            get
            {
                return this.m_ClickPoint;
            }
            set
            {
                this.m_ClickPoint = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Defines a sorter class for a node collection of the catalog tree view.
    /// </summary>
    public class CatalogTreeViewNodeSorter : IComparer
    {
        /// <summary>
        /// Compares the items of the given collection.
        /// </summary>
        /// <param name="x">The parameter must be an TreeNode object. </param>
        /// <param name="y">The parameter must be an TreeNode object.</param>
        public int Compare(object x, object y)
        { 
            // Both arguments must be TreeNode objects, or the cast throws InvalidCastException.
            TreeNode theNode = (TreeNode)x;
            TreeNode node = (TreeNode)y;
            
            // Unlike CatalogTreeNodeSorter, this comparison is case-sensitive; it uses the current
            // culture.
            return String.Compare(theNode.Text, node.Text);
       }
    }
}
