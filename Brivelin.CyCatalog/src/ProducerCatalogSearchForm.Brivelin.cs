/*
 * Runs a tool-window form for searching the producer catalog. The user types a phrase, picks a
 * category from one drop-down tree and picks all or favoured producers from a second drop-down
 * tree. The start button packs those choices into a ProducerCatalogFilterProduct and raises
 * ProducerCatalogSearchClicked. The constructor fills both trees from the catalog database at
 * GlobalConfig.DatabasePath, and the category tree gets an extra first entry with an empty ID that
 * stands for all categories. Mouse and key handlers on the trees copy the chosen node's text and
 * tag into the owning editor and keep the chosen category in _CategoryInfo, which the start button
 * reads. Checking a producer under the preferred companies node updates producerList and saves it
 * through XmlProcessor at once.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Controls.CatalogTreeView;
using Brivelin.PrilaZo;

namespace Brivelin.CyCatalog
{
    public class ProductSearchForm : Form
    {
        /// <summary>
        /// Starts true and is set back to true on Escape; only outside code can clear it, through
        /// UserClosed.
        /// </summary>
        private bool _userClosed = true;
        /// <summary>
        /// Set by OnClosed once the form has closed and reported by BeingClosed; nothing resets it.
        /// </summary>
        private bool _closed;
        private UltraGroupBox grpBackground;
        private CyGroupBox grpControls;
        private Label lblSearchFor;
        private Label lblSearchIn;
        private Label label2;
        private UltraTextEditor edtSearchFor;
        private UltraExpandableGroupBox grpOptions;
        private UltraExpandableGroupBoxPanel optionsPanel;
        private UltraCheckEditor chkTest1;
        private UltraCheckEditor chkTest2;
        private Button btnStartSearch;
        /// <summary>
        /// Category rows from LoadCategories; PopulateCategories inserts the all-entries row at
        /// index 0 and builds the category tree from this list.
        /// </summary>
        private ArrayList _categoryList;
        /// <summary>
        /// Producers checked under the preferred companies node. InitProducerFilter replaces this
        /// empty list with the stored preferred producers, and OnAfterCheck edits and saves it on
        /// each check change.
        /// </summary>
        ArrayList producerList = new ArrayList();
        private UltraTextEditor ultraTextEditorCat;
        private UltraTree ultraTreeCategories;
        /// <summary>
        /// Set by OnMouseDownCategory only for a left press on a node's client area away from its
        /// expansion indicator, and cleared again by OnAfterCheck. The MouseUp handlers of both
        /// trees act only while it is true, so expanding a node is not taken as picking it.
        /// </summary>
        private bool ValueSelected;
        private UltraExpandableGroupBox expGroupPrice;
        private UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel3;
        private NumericEditor numericEditor1;
        private UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel2;
        /// <summary>
        /// Category last chosen in the category tree, first set to the first tree node's category;
        /// OnBtnStartSearch searches in it and does nothing while it is null.
        /// </summary>
        private Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory _CategoryInfo;
        private Label label1;
        private UltraTextEditor ultraTextEditorCategories;
        private CheckBox chkNoPrice;
        private NumericEditor numericEditor2;
        private CheckBox checkBox1;
        /// <summary>
        /// Form heights with the price group collapsed and expanded, computed once in the
        /// constructor.
        /// </summary>
        private int _nNormalHeight;
        private UltraTree ultraTreeCatAndProd;
        private Panel pnlPrice;
        private CheckBox checkBox2;
        private int _nExpandedHeight;
        /// <summary>
        /// Text of the synthetic first category that stands for all categories.
        /// </summary>
        string strAllEntries = ResourceHelper.GetString("strAllEntries");
        string strNoEntriesAvailable = ResourceHelper.GetString("strNoEntriesAvailable");
        /// <summary>
        /// Backing delegate for ProducerCatalogSearchClicked; null while no handler is attached.
        /// </summary>
        private Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogSearchHandler _producerCatalogSearchHandler;
        /// <summary>
        /// Tags of the two top-level nodes in the producer tree. The tag of the picked node is
        /// copied to ultraTextEditorCat.Tag and decides whether the search filters by favoured
        /// producers.
        /// </summary>
        enum SelectedProducerNode
        {
            AllProducer,
            FavoredProducer
        }



        /// <summary>
        /// ctor
        /// </summary>
        public ProductSearchForm()
        {
            // The designer code must run first, since every step below reads controls it creates.
            this.InitializeComponent();

            // For example, if the form were 300 high and the collapsed price group 20 high, the
            // expanded height would be 300 + 110 - 20 = 390, where 110 is the group's ExpandedSize
            // height set in InitializeComponent.
            this._nNormalHeight = this.Height;
            this._nExpandedHeight  = this._nNormalHeight + 
                                    this.expGroupPrice.ExpandedSize.Height - 
                                    this.expGroupPrice.Height;

            // Order matters: LoadCategories fills _categoryList, and InitCategories and
            // InitCategoriesAndProductFilters create the two trees, before InitProducerFilter and
            // PopulateCategories add nodes to them.
            this.LoadCategories ();
            this.InitCategories ();
            this.InitCategoriesAndProductFilters();
            this.InitProducerFilter ();
            this.PopulateCategories ();

            // Preselects the first node, which is the all-entries row when categories were loaded,
            // so a search works before the user opens the tree; its empty CategoryID makes
            // OnBtnStartSearch build a text phrase filter.
            if (this.ultraTreeCategories != null && this.ultraTreeCategories.Nodes.Count > 0 )
            {
                EditorButton searchButton = this.ultraTextEditorCategories.ButtonsRight["CategoryTree"];
                this.ultraTextEditorCategories.Value = this.ultraTreeCategories.Nodes[0].Text;
                this.ultraTextEditorCategories.Tag   =  this.ultraTreeCategories.Nodes[0].Tag; 
                this._CategoryInfo = (Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory)this.ultraTreeCategories.Nodes[0].Tag ;

            }

        }



        /// <summary>
        /// Gets or sets the UserClose
        /// </summary>
        public bool UserClosed
        {
            // Plain access to _userClosed; the form itself only sets it to true, on Escape.
            get  {  return this._userClosed;   }
            set  { this._userClosed = value;    }
        }

        /// <summary>
        /// checks if the form is being closed
        /// </summary>
        public bool BeingClosed { get { return this._closed; } }

        /// <summary>
        /// User clicked the start buttom, so search is started
        /// </summary>
        [Category("ProductSearchForm"), Description("Occurs when search buttom has been clicked.")]
        public event Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogSearchHandler ProducerCatalogSearchClicked
        {
            add
            {
                // Handlers are chained with Delegate.Combine, so each one added is called in order
                // when the start button is clicked; Delegate.Remove drops the last matching entry.
                _producerCatalogSearchHandler=(Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogSearchHandler)System.Delegate.Combine(_producerCatalogSearchHandler, value);
            }
            remove
            {
                _producerCatalogSearchHandler=(Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogSearchHandler)System.Delegate.Remove(_producerCatalogSearchHandler, value);
            }
        }

        #region Event handling
        private void OnKeyDownForm(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is turned on in InitializeComponent, so Escape reaches this handler even
            // while a child control has focus.
            if( e.KeyCode == Keys.Escape )
            {
                this._userClosed = true;
                this.Close ();
            }
        }

        private void OnClosed(object sender, EventArgs e)
        {
            // Later Closed events return here, so the flag is set only once.
            if (_closed)
                return;
 
            _closed = true;
        }
  
        private void OnBtnStartSearch(object sender, System.EventArgs e)
        {

            Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory categoryInfo =this._CategoryInfo ;

            // Without a chosen category no filter can be built, so the click does nothing.
            if (categoryInfo == null)
                return;

            string strSearchString = this.edtSearchFor.Text;
            bool bFilteredByFavoredProducers = false;

            // The tag is one of the SelectedProducerNode values, set by InitProducerFilter or
            // copied from a top-level producer node.
            if (  this.ultraTextEditorCat.Tag !=null
                && (SelectedProducerNode)this.ultraTextEditorCat.Tag == SelectedProducerNode.FavoredProducer)
                bFilteredByFavoredProducers = true;
                    
            // Built as a category search first; the branches below then overwrite ID, SearchString
            // and Type.
            Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogFilterProduct productFilter = new Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogFilterProduct(categoryInfo.CategoryID, edtSearchFor.Text, Brivelin.CyCatalog.ProducerCatalog.CatalogFilterEnum.Category, bFilteredByFavoredProducers);
 
            //set the search filter together
            string str = strSearchString.Replace("*", "").Replace("%", "");
            // str is the phrase with '*' and '%' removed. An empty CategoryID, as in the
            // all-entries row, gives a Textphrase filter with the raw phrase, while a set
            // CategoryID gives a Category filter with the stripped phrase. For "*pump%": all
            // entries gives ID "" and "*pump%", and category "A1" gives ID "A1" and "pump". A
            // phrase made only of wildcards, like "**", counts as empty and gives an empty
            // SearchString.
            if (categoryInfo.CategoryID.Length <= 0)
            {
                if (str.Length <= 0)
                {
                    productFilter.ID = "";
                    productFilter.SearchString = string.Empty;
                    productFilter.Type = Brivelin.CyCatalog.ProducerCatalog.CatalogFilterEnum.Textphrase;
                }
                else if (str.Length > 0)
                {
                    productFilter.ID = "";
                    productFilter.SearchString = edtSearchFor.Text;
                    productFilter.Type = Brivelin.CyCatalog.ProducerCatalog.CatalogFilterEnum.Textphrase;
                }
            }
            else if (categoryInfo.CategoryID.Length > 0)
            {
                if (str.Length > 0)
                {
                    productFilter.ID = categoryInfo.CategoryID;
                    productFilter.SearchString = str;
                    productFilter.Type = Brivelin.CyCatalog.ProducerCatalog.CatalogFilterEnum.Category;
                }
                else if (str.Length <= 0)
                {
                    productFilter.ID = categoryInfo.CategoryID;
                    productFilter.SearchString = string.Empty;
                    productFilter.Type = Brivelin.CyCatalog.ProducerCatalog.CatalogFilterEnum.Category;
                }

            }
    
            // if a handler is set, then invoke it
            if (_producerCatalogSearchHandler!=null)
            { 
                // Handlers get this form as sender and the filter wrapped in the event arguments.
                Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogSearchEventArgs producerCatalogSearchEvent= new Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogSearchEventArgs(productFilter);
                _producerCatalogSearchHandler(this, producerCatalogSearchEvent); 
            }

        }

        /// <summary>
        /// User changed button for showing advanced search options
        /// </summary>
        /// <param name="sender"> The event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnExpandedOptions(object sender, EventArgs e)
        {
            // Switches between the two heights from the constructor so the expanded price group
            // fits inside the form.
            if( this.expGroupPrice.Expanded )
                this.Height = this._nExpandedHeight;
            else
                this.Height = this._nNormalHeight;
        }

        /// <summary>
        /// Shows the category tree view
        /// </summary>
        /// <param name="sender">The event sender, mus be the category edit control</param>
        /// <param name="e">Event arguments</param>
        void OnBeforeEditorButtonDropDown(Object sender, Infragistics.Win.UltraWinEditors.BeforeEditorButtonDropDownEventArgs e)
        {

            // Only the category editor's button is handled: the drop-down tree is made as wide as
            // the editor and opens fully collapsed each time.
            if( e.Button.Key == "CategoryTree")
            {
                ((DropDownEditorButton)e.Button).Control.Width = ((UltraTextEditor)sender).Width;
                UltraTree utv = ((DropDownEditorButton)e.Button).Control as UltraTree;
                if( utv!= null)
                    utv.CollapseAll();

            }
        }

        /// <summary>
        /// Takes the category under a finished left click as the new search category: the editor
        /// shows its description, keeps it in Tag and in _CategoryInfo, and the drop-down closes.
        /// Nodes with no tag or a producer tag return early and leave the drop-down open; a click
        /// with no selected node just closes it.
        /// </summary>
        private void OnMouseUpCategory(object sender, MouseEventArgs e)
        {
            if (!this.ValueSelected)
                return;

            UltraTree ultraTreeCatLocal = sender as UltraTree;
            DropDownEditorButton ddeb = DropDownEditorButton.FromControl (ultraTreeCatLocal);
            if (ultraTreeCatLocal != null && ddeb != null)
            {
                if (ultraTreeCatLocal.SelectedNodes.Count > 0)
                { 
                    // nodes without category information are not selectable
                    if( ultraTreeCatLocal.SelectedNodes[0].Tag == null 
                        ||ultraTreeCatLocal.SelectedNodes[0].Tag is CatalogTreeNodeProducerInfo)
                            return;

                    Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory categoryInfo = (Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory)ultraTreeCatLocal.SelectedNodes[0].Tag;
                    ddeb.Editor.Value = categoryInfo.CategoryDescription;
                    ddeb.Editor.Tag = categoryInfo;
                    this._CategoryInfo = categoryInfo; // stores the category information
                }

                 ddeb.CloseUp();
            }
        }

        /// <summary>
        /// Runs for both trees. Every press clears ValueSelected, and only a left press on a node's
        /// client area but not on its expansion indicator sets it, so the following MouseUp handler
        /// knows whether to treat the click as a choice.
        /// </summary>
        private void OnMouseDownCategory(object sender, MouseEventArgs e)
        {
            this.ValueSelected = false;
            if (e.Button == System.Windows.Forms.MouseButtons.Left) 
            {
                UltraTree tree = sender as UltraTree;

                if (tree != null) 
                {
                    UIElement element = tree.UIElement.ElementFromPoint (e.Location);

                    //Only return true, if clicked anything but the expansion.
                    if (element != null && !(element is ExpansionIndicatorUIElement) && 
                        element.GetAncestor(typeof(NodeClientAreaUIElement)) != null)
                        this.ValueSelected = true;
                }
            }
        }

        /// <summary>
        /// Wired to KeyDown of the category tree: Return takes the selected node as a click does,
        /// and the key is marked handled so it goes no further. A selected node without a tag
        /// returns early and keeps the drop-down open.
        /// </summary>
        private void OnMouseKeyUpCategory(object sender, KeyEventArgs e)
        {
            
            if (e.KeyData == Keys.Return )
            {
                UltraTree ultraTreeCatLocal = sender as UltraTree;
                DropDownEditorButton ddeb = DropDownEditorButton.FromControl(ultraTreeCatLocal);

                if (ultraTreeCatLocal != null && ddeb != null)
                {
                    
                    if (ultraTreeCatLocal.SelectedNodes.Count > 0 )
                    {
                         // nodes without category information are not selectable
                         if(  ultraTreeCatLocal.SelectedNodes[0].Tag == null ) 
                            return;

                        Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory categoryInfo = (Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory)ultraTreeCatLocal.SelectedNodes[0].Tag;
                        ddeb.Editor.Value = categoryInfo.CategoryDescription;
                        ddeb.Editor.Tag = categoryInfo;
                        this._CategoryInfo = categoryInfo; // stores the category information
                    }
                    ddeb.CloseUp();
                    e.Handled = true;
                }
                
             }
        }

        /// <summary>
        /// Runs on CheckedChanged of chkNoPrice: the price range panel is enabled only while that
        /// box is unchecked.
        /// </summary>
        private void OnChangeWidth(object sender, EventArgs e)
        {
           this.pnlPrice.Enabled = !chkNoPrice.Checked;
        }

        /// <summary>
        /// suppresses typing into the drop down editors
        /// </summary>
        private void OnKeyPressEditor(object sender, KeyPressEventArgs e)
        {
            // Replacing the typed character with '\0' discards it, so the two drop-down editors
            // get their text only from tree choices.
            e.KeyChar = '\0';
        }

        private void OnShownForm(object sender, EventArgs e)
        {
            // When SystemConfig reports desktop composition on, the form is repainted after it is
            // shown and after each resize.
            if (SystemConfig.IsDwmCompositionEnabled)
                this.Refresh();
        }

        private void OnSizeChangedForm(object sender, EventArgs e)
        {
            if (SystemConfig.IsDwmCompositionEnabled)
                this.Refresh();
        }

        #endregion



 
        /// <summary>
        /// initialize the category tree control
        /// </summary>
        private void InitCategories ()
        {
            // The tree is created hidden at 379 by 200, added to the form and then handed to the
            // drop-down button, which shows it as its drop-down.
            this.ultraTreeCategories = new UltraTree ();
            this.ultraTreeCategories.Visible = false;
            this.ultraTreeCategories.Size = new Size(379, 200);
            this.ultraTreeCategories.MouseUp += new MouseEventHandler(OnMouseUpCategory);
            this.ultraTreeCategories.MouseDown += new MouseEventHandler(OnMouseDownCategory);
            // Return is handled on KeyDown, through the handler named for key up.
            this.ultraTreeCategories.KeyDown  += new KeyEventHandler(OnMouseKeyUpCategory); 
            this.Controls.Add(this.ultraTreeCategories);
            
            // The as cast relies on InitializeComponent creating the CategoryTree button as a
            // DropDownEditorButton; any other type would give null here.
            DropDownEditorButton db = this.ultraTextEditorCategories.ButtonsRight["CategoryTree"] as DropDownEditorButton;
            db.Control = this.ultraTreeCategories;

        }


        /// <summary>
        /// initialize the products and categories
        /// </summary>
        private void InitCategoriesAndProductFilters()
        {
            
            // Same setup for the producer tree. It shares the MouseDown handler, so ValueSelected
            // gates both trees, and its MouseUp handler picks top-level nodes only.
            this.ultraTreeCatAndProd = new UltraTree();
            this.ultraTreeCatAndProd.Visible = false;
            this.ultraTreeCatAndProd.Size = new Size(379, 200);
            // AfterCheck keeps the preferred producer list in step with the checkboxes.
            this.ultraTreeCatAndProd.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(OnAfterCheck);
            this.ultraTreeCatAndProd.MouseDown +=  new MouseEventHandler(OnMouseDownCategory);
            this.ultraTreeCatAndProd.MouseUp += new MouseEventHandler(OnProducerAndCategoriesClicked); 
            this.Controls.Add(this.ultraTreeCatAndProd);
            
            DropDownEditorButton db = this.ultraTextEditorCat.ButtonsRight["ProducerAndCategoriesTree"] as DropDownEditorButton;
            db.Control = this.ultraTreeCatAndProd;

        }

        /// <summary>
        /// node for producer tree and categories has been selected
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event arguments</param>
        private void OnProducerAndCategoriesClicked (object sender, MouseEventArgs e)
        {
 
            // Only a finished left click on a node's client area gets past this check.
            if (!this.ValueSelected)
                return;

            UltraTree ultraTreeCatLocal = sender as UltraTree;
            DropDownEditorButton.FromControl (ultraTreeCatLocal);
            if (ultraTreeCatLocal != null)
            {
                // Only the two top-level nodes can be picked: their text and SelectedProducerNode
                // tag go into ultraTextEditorCat, and all of its drop-downs close. Clicks on the
                // producer nodes below them return here and leave the drop-down open.
                if (ultraTreeCatLocal.SelectedNodes.Count == 0)
                    return;
                // only the top level nodes can be selected
                if( ultraTreeCatLocal.SelectedNodes[0].Parent !=null)
                        return; 

                if (ultraTreeCatLocal.SelectedNodes.Count > 0)
                { 
                    this.ultraTextEditorCat.Text = ultraTreeCatLocal.SelectedNodes[0].Text;
                    this.ultraTextEditorCat.Tag = ultraTreeCatLocal.SelectedNodes[0].Tag;
                    this.ultraTextEditorCat.CloseEditorButtonDropDowns ();
                  }

            }
        }

        void OnAfterCheck(object sender, NodeEventArgs e)
        {
            // Clearing the flag means a MouseUp that follows a check change is not taken as
            // picking the node.
            this.ValueSelected = false;
            // Only producer nodes directly under the node keyed with the preferred companies
            // string, as created in InitProducerFilter, are tracked. A newly checked producer not
            // yet in producerList is added; otherwise Remove is called for it, which does nothing
            // when it isn't listed. The whole list is then saved on each change.
            if( e.TreeNode.Parent !=null
                && e.TreeNode.Parent.Key == ResourceHelper.GetString("strPreferredCompanies") )
                if ( e.TreeNode.Tag is CatalogTreeNodeProducerInfo) 
                {
                    if ( e.TreeNode.CheckedState== CheckState.Checked
                         && !this.producerList.Contains(e.TreeNode.Tag))
                        this.producerList.Add( e.TreeNode.Tag as CatalogTreeNodeProducerInfo);
                    else
                        this.producerList.Remove( e.TreeNode.Tag  as CatalogTreeNodeProducerInfo);

                    // store checked nodes to database
                    Brivelin.Catalog.Database.XmlProcessor.savePreferredProducers (this.producerList);
                    

                }
        }


        /// <summary>
        /// get the first level categories from the database
        /// </summary>
        private void LoadCategories()
        {
            // Copies the first-level categories into a new list; a null result from the manager
            // leaves an empty list, so _categoryList is not null after this runs.
            ArrayList alTVI = new ArrayList();
            Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategoryManager dbAccess = new Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategoryManager(GlobalConfig.DatabasePath);

            ArrayList arrObject = dbAccess.GetBrivelinFirstLevelCategoriesFiltered();
            if (arrObject != null)
            {
                foreach (object o in arrObject)
                {
                    Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory categoryInfo = (Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory)o;
                    alTVI.Add(categoryInfo);
                }
            }
            
            this._categoryList = alTVI;
        }

        /// <summary>
        /// Init the populate data to the ui treeview
        /// </summary>
        private void PopulateCategories()
        {
 
            if (this._categoryList!= null)
            {

                // The synthetic all-entries row gets an empty ID and is put first, so it becomes
                // tree node 0, which the constructor preselects.
                Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory _categoryInfo = new Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory (); 
                _categoryInfo.CategoryID = "";
                _categoryInfo.CategoryDescription = strAllEntries;
                _categoryInfo.ItemType = Brivelin.CyCatalog.ProducerCatalog.CategoryItemType.TopLevel;
                this._categoryList.Insert (0,_categoryInfo);

                

                foreach (Object obj in this._categoryList)
                {
                    Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory categoryInfo = (Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory)obj;
                    UltraTreeNode parentNode = new UltraTreeNode ();
                    parentNode.Text = categoryInfo.CategoryDescription;
                    parentNode.Tag = categoryInfo;
                    // Only real top-level categories get children; the all-entries row is skipped
                    // by its empty ID. Subcategories are fetched once per parent with a new
                    // manager and added one level deep. For rows [A, B] the tree becomes all
                    // entries, then A with its subcategories, then B with its subcategories.
                    if ( categoryInfo.ItemType == Brivelin.CyCatalog.ProducerCatalog.CategoryItemType.TopLevel
                         && categoryInfo.CategoryID.Length >0)
                    {
                        Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategoryManager dbAccess = new Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategoryManager(GlobalConfig.DatabasePath);
                        ArrayList arrObject = dbAccess.GetAllBrivelinSubCategoriesFiltered (categoryInfo.CategoryID);
                        if (arrObject != null)
                        {
                            foreach (object o in arrObject)
                            {
                                Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory categoryInfoChild = (Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogCategory)o;
                                UltraTreeNode node = new UltraTreeNode ();
                                node.Text = categoryInfoChild.CategoryDescription;
                                node.Tag = categoryInfoChild;
                                parentNode.Nodes.Add (node);
                            }
                        }

                    }

                    this.ultraTreeCategories.Nodes.Add (parentNode);
                }
            
            } // end if  this._categoryList != null
            else
            {

                // A single untagged placeholder node; the tree handlers return early on nodes with
                // a null tag.
                UltraTreeNode utn = new UltraTreeNode();
                utn.Text = strNoEntriesAvailable;
                this.ultraTreeCategories.Nodes.Add(utn);
            }
 
        }

        /// <summary>
        /// Init the producer id and checkstate
        /// </summary>
        private void InitProducerFilter()
        {
            // Reads all producers in ascending order for the nodes and, with the true argument,
            // the list used as the checked set.
            Brivelin.Catalog.Database.XmlProcessor producerCatalogDBHandler = new Brivelin.Catalog.Database.XmlProcessor (GlobalConfig.DatabasePath);
            ArrayList alTVI = producerCatalogDBHandler.GetProducerAscending ();
            this.producerList = producerCatalogDBHandler.GetProducerAscending (true);


            // The two top-level nodes are tagged with SelectedProducerNode so OnBtnStartSearch can
            // tell which one was picked. OnAfterCheck finds the preferred node by the same
            // resource string passed here.
            UltraTreeNode parentNode = new UltraTreeNode (ResourceHelper.GetString ("strProducerTreeName"));
            UltraTreeNode PrefCompaniesNode = new UltraTreeNode ( ResourceHelper.GetString ("strPreferredCompanies"));
            this.ultraTreeCatAndProd.Nodes.Add (parentNode);
            this.ultraTreeCatAndProd.Nodes.Add (PrefCompaniesNode);
            parentNode.Tag = SelectedProducerNode.AllProducer;
            PrefCompaniesNode.Tag = SelectedProducerNode.FavoredProducer;

            foreach ( CatalogTreeNodeProducerInfo tcProd in alTVI)
            {
                UltraTreeNode _ultraTreeNode = new UltraTreeNode();
                _ultraTreeNode.Text = tcProd.PreviewDescription;
                _ultraTreeNode.Override.NodeStyle = NodeStyle .CheckBox  ;
                
                // ArrayList.IndexOf compares with Equals, so whether a producer shows as checked
                // depends on how CatalogTreeNodeProducerInfo defines equality.
                if ( this.producerList.IndexOf(tcProd) >-1 )
                    _ultraTreeNode.CheckedState = CheckState.Checked;
                else
                    _ultraTreeNode.CheckedState = CheckState.Unchecked;


                _ultraTreeNode.Tag =  tcProd;
                
                PrefCompaniesNode .Nodes .Add (_ultraTreeNode);
            }

            // The editor starts on the all-producers choice, so a search filters by favoured
            // producers only after the user picks that node.
            this.ultraTextEditorCat.Text = ResourceHelper.GetString ("strProducerTreeName");
            this.ultraTextEditorCat.Tag = SelectedProducerNode.AllProducer;
  
 

        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-generated layout: builds the controls, applies sizes and texts from the form's
        /// resources, and wires the events. The ExpandedSize height of expGroupPrice, 110, feeds
        /// the height computation in the constructor. The drop-down button keys set here are the
        /// ones that InitCategories and InitCategoriesAndProductFilters look up.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductSearchForm));
            Infragistics.Win.UltraWinEditors.DropDownEditorButton dropDownEditorButton1 = new Infragistics.Win.UltraWinEditors.DropDownEditorButton("ProducerAndCategoriesTree");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.DropDownEditorButton dropDownEditorButton2 = new Infragistics.Win.UltraWinEditors.DropDownEditorButton("CategoryTree");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
            this.grpControls = new Brivelin.CyGUI.Controls.CyGroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ultraTextEditorCat = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnStartSearch = new System.Windows.Forms.Button();
            this.expGroupPrice = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel3 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.pnlPrice = new System.Windows.Forms.Panel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.numericEditor1 = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numericEditor2 = new Brivelin.CyGUI.Controls.NumericEditor();
            this.chkNoPrice = new System.Windows.Forms.CheckBox();
            this.ultraTextEditorCategories = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.grpOptions = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.optionsPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.chkTest2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkTest1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.edtSearchFor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblSearchIn = new System.Windows.Forms.Label();
            this.lblSearchFor = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.ultraExpandableGroupBoxPanel2 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
            this.grpBackground.SuspendLayout();
            this.grpControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorCat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expGroupPrice)).BeginInit();
            this.expGroupPrice.SuspendLayout();
            this.ultraExpandableGroupBoxPanel3.SuspendLayout();
            this.pnlPrice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorCategories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOptions)).BeginInit();
            this.grpOptions.SuspendLayout();
            this.optionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtSearchFor)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBackground
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(139, 169, 229);
            appearance1.BackColor2 = System.Drawing.Color.FromArgb(100, 135, 220);
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.grpBackground.Appearance = appearance1;
            this.grpBackground.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            this.grpBackground.Controls.Add(this.grpControls);
            resources.ApplyResources(this.grpBackground, "grpBackground");
            this.grpBackground.Name = "grpBackground";
            // 
            // grpControls
            // 
            resources.ApplyResources(this.grpControls, "grpControls");
            this.grpControls.BackgroundColor = System.Drawing.Color.FromArgb(214, 223, 247);
            this.grpControls.BorderColor = System.Drawing.Color.White;
            this.grpControls.BorderWidth = 1F;
            this.grpControls.Controls.Add(this.label2);
            this.grpControls.Controls.Add(this.ultraTextEditorCat);
            this.grpControls.Controls.Add(this.btnStartSearch);
            this.grpControls.Controls.Add(this.expGroupPrice);
            this.grpControls.Controls.Add(this.ultraTextEditorCategories);
            this.grpControls.Controls.Add(this.grpOptions);
            this.grpControls.Controls.Add(this.edtSearchFor);
            this.grpControls.Controls.Add(this.lblSearchIn);
            this.grpControls.Controls.Add(this.lblSearchFor);
            this.grpControls.Controls.Add(this.label1);
            this.grpControls.CornerRadius = 6;
            this.grpControls.GroupTitle = "";
            this.grpControls.Name = "grpControls";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ultraTextEditorCat
            // 
            dropDownEditorButton1.Key = "ProducerAndCategoriesTree";
            this.ultraTextEditorCat.ButtonsRight.Add(dropDownEditorButton1);
            resources.ApplyResources(this.ultraTextEditorCat, "ultraTextEditorCat");
            this.ultraTextEditorCat.Name = "ultraTextEditorCat";
            this.ultraTextEditorCat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressEditor);
            // 
            // btnStartSearch
            // 
            resources.ApplyResources(this.btnStartSearch, "btnStartSearch");
            this.btnStartSearch.Name = "btnStartSearch";
            this.btnStartSearch.UseVisualStyleBackColor = true;
            this.btnStartSearch.Click += new System.EventHandler(this.OnBtnStartSearch);
            // 
            // expGroupPrice
            // 
            resources.ApplyResources(this.expGroupPrice, "expGroupPrice");
            this.expGroupPrice.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            appearance2.BackColor = System.Drawing.Color.FromArgb(214, 223, 247);
            this.expGroupPrice.ContentAreaAppearance = appearance2;
            this.expGroupPrice.Controls.Add(this.ultraExpandableGroupBoxPanel3);
            this.expGroupPrice.Expanded = false;
            this.expGroupPrice.ExpandedSize = new System.Drawing.Size(311, 110);
            this.expGroupPrice.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.Near;
            appearance3.BackColor = System.Drawing.Color.FromArgb(214, 223, 247);
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance3.BorderColor = System.Drawing.Color.FromArgb(214, 223, 247);
            this.expGroupPrice.HeaderAppearance = appearance3;
            this.expGroupPrice.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.expGroupPrice.Name = "expGroupPrice";
            this.expGroupPrice.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.XP;
            this.expGroupPrice.ExpandedStateChanged += new System.EventHandler(this.OnExpandedOptions);
            // 
            // ultraExpandableGroupBoxPanel3
            // 
            this.ultraExpandableGroupBoxPanel3.Controls.Add(this.pnlPrice);
            this.ultraExpandableGroupBoxPanel3.Controls.Add(this.chkNoPrice);
            resources.ApplyResources(this.ultraExpandableGroupBoxPanel3, "ultraExpandableGroupBoxPanel3");
            this.ultraExpandableGroupBoxPanel3.Name = "ultraExpandableGroupBoxPanel3";
            // 
            // pnlPrice
            // 
            this.pnlPrice.Controls.Add(this.checkBox1);
            this.pnlPrice.Controls.Add(this.checkBox2);
            this.pnlPrice.Controls.Add(this.numericEditor1);
            this.pnlPrice.Controls.Add(this.numericEditor2);
            resources.ApplyResources(this.pnlPrice, "pnlPrice");
            this.pnlPrice.Name = "pnlPrice";
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // numericEditor1
            // 
            this.numericEditor1.BackColor = System.Drawing.Color.Transparent;
            this.numericEditor1.DecimalPlaces = 2;
            resources.ApplyResources(this.numericEditor1, "numericEditor1");
            this.numericEditor1.MaxValue = 100000D;
            this.numericEditor1.Name = "numericEditor1";
            // 
            // numericEditor2
            // 
            this.numericEditor2.BackColor = System.Drawing.Color.Transparent;
            this.numericEditor2.DecimalPlaces = 2;
            resources.ApplyResources(this.numericEditor2, "numericEditor2");
            this.numericEditor2.MaxValue = 1000000D;
            this.numericEditor2.Name = "numericEditor2";
            // 
            // chkNoPrice
            // 
            resources.ApplyResources(this.chkNoPrice, "chkNoPrice");
            this.chkNoPrice.Checked = true;
            this.chkNoPrice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNoPrice.Name = "chkNoPrice";
            this.chkNoPrice.UseVisualStyleBackColor = true;
            this.chkNoPrice.CheckedChanged += new System.EventHandler(this.OnChangeWidth);
            // 
            // ultraTextEditorCategories
            // 
            dropDownEditorButton2.Key = "CategoryTree";
            this.ultraTextEditorCategories.ButtonsRight.Add(dropDownEditorButton2);
            resources.ApplyResources(this.ultraTextEditorCategories, "ultraTextEditorCategories");
            this.ultraTextEditorCategories.Name = "ultraTextEditorCategories";
            this.ultraTextEditorCategories.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressEditor);
            this.ultraTextEditorCategories.BeforeEditorButtonDropDown += new Infragistics.Win.UltraWinEditors.BeforeEditorButtonDropDownEventHandler(this.OnBeforeEditorButtonDropDown);
            // 
            // grpOptions
            // 
            resources.ApplyResources(this.grpOptions, "grpOptions");
            this.grpOptions.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            appearance4.BackColor = System.Drawing.Color.FromArgb(214, 223, 247);
            this.grpOptions.ContentAreaAppearance = appearance4;
            this.grpOptions.Controls.Add(this.optionsPanel);
            this.grpOptions.ExpandedSize = new System.Drawing.Size(309, 85);
            this.grpOptions.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.Near;
            appearance5.BackColor = System.Drawing.Color.FromArgb(214, 223, 247);
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance5.BorderColor = System.Drawing.Color.FromArgb(214, 223, 247);
            this.grpOptions.HeaderAppearance = appearance5;
            this.grpOptions.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.XP;
            // 
            // optionsPanel
            // 
            this.optionsPanel.Controls.Add(this.chkTest2);
            this.optionsPanel.Controls.Add(this.chkTest1);
            resources.ApplyResources(this.optionsPanel, "optionsPanel");
            this.optionsPanel.Name = "optionsPanel";
            // 
            // chkTest2
            // 
            appearance6.FontData.BoldAsString = resources.GetString("resource.BoldAsString");
            this.chkTest2.Appearance = appearance6;
            resources.ApplyResources(this.chkTest2, "chkTest2");
            this.chkTest2.Name = "chkTest2";
            // 
            // chkTest1
            // 
            appearance7.FontData.BoldAsString = resources.GetString("resource.BoldAsString1");
            appearance7.FontData.Name = resources.GetString("resource.Name");
            this.chkTest1.Appearance = appearance7;
            resources.ApplyResources(this.chkTest1, "chkTest1");
            this.chkTest1.Name = "chkTest1";
            // 
            // edtSearchFor
            // 
            resources.ApplyResources(this.edtSearchFor, "edtSearchFor");
            this.edtSearchFor.Name = "edtSearchFor";
            // 
            // lblSearchIn
            // 
            resources.ApplyResources(this.lblSearchIn, "lblSearchIn");
            this.lblSearchIn.Name = "lblSearchIn";
            // 
            // lblSearchFor
            // 
            resources.ApplyResources(this.lblSearchFor, "lblSearchFor");
            this.lblSearchFor.Name = "lblSearchFor";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            resources.ApplyResources(this.ultraExpandableGroupBoxPanel1, "ultraExpandableGroupBoxPanel1");
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            // 
            // ultraExpandableGroupBoxPanel2
            // 
            resources.ApplyResources(this.ultraExpandableGroupBoxPanel2, "ultraExpandableGroupBoxPanel2");
            this.ultraExpandableGroupBoxPanel2.Name = "ultraExpandableGroupBoxPanel2";
            // 
            // ProductSearchForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "ProductSearchForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.SizeChanged += new System.EventHandler(this.OnSizeChangedForm);
            this.Closed += new System.EventHandler(this.OnClosed);
            this.Shown += new System.EventHandler(this.OnShownForm);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownForm);
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
            this.grpBackground.ResumeLayout(false);
            this.grpControls.ResumeLayout(false);
            this.grpControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorCat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expGroupPrice)).EndInit();
            this.expGroupPrice.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel3.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel3.PerformLayout();
            this.pnlPrice.ResumeLayout(false);
            this.pnlPrice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorCategories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOptions)).EndInit();
            this.grpOptions.ResumeLayout(false);
            this.optionsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtSearchFor)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
 
    }
}
