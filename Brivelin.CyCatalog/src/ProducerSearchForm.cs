/*
 * Collects a search text and optional postal-code bounds, and on the search button click wraps
 * them in a ProducerCatalogFilterProducer that is raised through ProducerCatalogSearchClicked. The
 * constructor records two form heights after designer setup; these are the only heights used when
 * the postal group box is expanded or collapsed. It then loads the top-level categories, creates a
 * hidden category tree and fills it with those categories and their sub-categories, in an order
 * the fill step depends on. Escape closes the form and marks it user-closed.
 */
using System;
using System.ComponentModel;
using Brivelin.CyGUI.Controls;
using Brivelin.CyCatalog.ProducerCatalog;
using Brivelin.PrilaZo;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;

namespace Brivelin.CyCatalog
{
	/// <summary>
	/// Search dialog that builds a producer filter from the text box and optional postal-code
	/// bounds and hands it to subscribers of ProducerCatalogSearchClicked.
	/// </summary>
	public class ProducerSearchForm : Form
	{
		/// <summary>
		/// Set by the Closed handler and exposed read-only through BeingClosed; nothing in this
		/// form resets it to false.
		/// </summary>
		private bool beingClosed;
		private UltraGroupBox grpBackground;
		private CyGroupBox grpControls;
		private Label label1;
		private Label lblSearchFor;
		private UltraTextEditor edtSearchFor;
		private Button btnStartSearch;
		private ArrayList topLevelCategories;
		private UltraTree categoryTree;
		private UltraExpandableGroupBox expGroupPostalArea;
		private UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel3;
		private CheckBox chkUpperPostalCode;
		private CheckBox chkLowerPostalCode;
		private NumericEditor edtUpperPostalCode;
		private NumericEditor edtLowerPostalCode;
		/// <summary>
		/// Both heights are computed once in the constructor from the designer layout, so later
		/// changes to the group box's ExpandedSize are not reflected.
		/// </summary>
		private int expandedHeight;
		private Panel pnlPostalCodes;
		private CheckBox chkWithPostalCodeFilter;
		private int collapsedHeight;
		/// <summary>
		/// Starts true, and Escape sets it true again; this form itself never sets it false, so
		/// only callers using the setter can change it.
		/// </summary>
		private bool userClosed = true;

		/// <summary>
		/// Field initializers run before the constructor body, so both strings are ready when
		/// FillCategoryTree uses them.
		/// </summary>
		private string strAllEntries = ResourceHelper.GetString("strAllEntries");
		private string strNoEntriesAvailable = ResourceHelper.GetString("strNoEntriesAvailable");

		public ProducerSearchForm()
		{
			InitializeComponent();

			// Read after InitializeComponent because the resources apply the form size there; the
			// designer also sets Expanded to false, so this starting height is the collapsed one.
			collapsedHeight = this.Height;
			// The form grows by exactly the group box's expanded-minus-current height, e.g. a 122
			// pixel expanded size over a 20 pixel header adds 102 pixels.
			expandedHeight = collapsedHeight + this.expGroupPostalArea.ExpandedSize.Height - this.expGroupPostalArea.Height;

			// LoadTopLevelCategories must run before FillCategoryTree, and CreateCategoryTree must
			// run before FillCategoryTree, because the fill step adds nodes to categoryTree and
			// would hit a null tree otherwise.
			LoadTopLevelCategories();
			CreateCategoryTree();
			FillCategoryTree();
		}

		public bool UserClosed
		{
			get { return userClosed; }
			set { userClosed = value; }
		}

		public bool BeingClosed
		{
			get { return beingClosed; }
		}

		/// <summary>
		/// Raised synchronously from btnStartSearch_Click, so subscribers run before the click
		/// handler returns.
		/// </summary>
		[Description("Occurs when search buttom has been clicked.")]
		[Category("ProductSearchForm")]
		public event ProducerCatalogSearchHandler ProducerCatalogSearchClicked;

		/// <summary>
		/// Handles the KeyDown event of the ProducerSearchForm control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
		private void ProducerSearchForm_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is set in InitializeComponent, so the form gets Escape even while a child
			// control has focus.
			if (e.KeyCode == Keys.Escape)
			{
				userClosed = true;
				Close();
			}
		}

		/// <summary>
		/// Handles the Closed event of the ProducerSearchForm control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ProducerSearchForm_Closed(object sender, EventArgs e)
		{
			if (beingClosed)
			{
				return;
			}

			// Closed can fire more than once; the flag records only the first close.
			beingClosed = true;
		}

		// Suche starten
		private void btnStartSearch_Click(object sender, EventArgs e)
		{
			// Input is lowercased and "%" and "*" are stripped, so users cannot inject wildcards;
			// an empty string is passed on as is.
			ProducerCatalogFilterProducer filter = new ProducerCatalogFilterProducer("", edtSearchFor.Text.ToLower().Replace("%", "").Replace("*", ""));

			// check the post postal filter is switched on
			if (!chkWithPostalCodeFilter.Checked)
			{
				// Each bound is independent; for example, with the lower box checked at 1 and the
				// upper box unchecked, Type gains only LowerPostalCode. Each flag is ORed onto the
				// Type that the constructor set.
				if (chkLowerPostalCode.Checked)
				{
					filter.Type |= ProducerFilterType.LowerPostalCode;
					// The editor value is passed as its string form, e.g. 1 becomes "1" with no
					// zero padding.
					filter.LowerPostalCode = edtLowerPostalCode.Value.ToString();
				}
	
				if (chkUpperPostalCode.Checked)
				{
					filter.Type |= ProducerFilterType.UpperPostalCode;
					// The designer default is 99999, so checking the upper box without editing
					// yields "99999".
					filter.UpperPostalCode = edtUpperPostalCode.Value.ToString();
				}				
			}

			// Without a subscriber the click builds the filter and discards it.
			if (ProducerCatalogSearchClicked != null)
			{
				ProducerCatalogSearchEventArgs producerCatalogSearchEventArgs = new ProducerCatalogSearchEventArgs(filter);
				ProducerCatalogSearchClicked(this, producerCatalogSearchEventArgs);
			}
		}

		// Erweiterten Suchbereich umschalten
		private void expGroupPostalArea_ExpandedStateChanged(object sender, EventArgs e)
		{
			// Expanding sets the height to expandedHeight, and collapsing restores the exact
			// height recorded at construction.
			if (this.expGroupPostalArea.Expanded)
			{
				Height = expandedHeight;
			}
			else
			{
				Height = collapsedHeight;
			}
		}

		private void ProducerSearchForm_Shown(object sender, EventArgs e)
		{
			if (SystemConfig.IsDwmCompositionEnabled)
			{
				Refresh();
			}
		}

		/// <summary>
		/// Expanding or collapsing changes Height, so this refresh also runs on each toggle when
		/// DWM composition is enabled.
		/// </summary>
		private void ProducerSearchForm_SizeChanged(object sender, EventArgs e)
		{
			if (SystemConfig.IsDwmCompositionEnabled)
			{
				Refresh();
			}
		}

		private void CreateCategoryTree()
		{
			// The tree is built in code rather than by the designer; adding it to Controls ties
			// its disposal to the form.
			categoryTree = new UltraTree();
			categoryTree.Visible = false;
			// The tree is created hidden and sized here; it is not shown by this form itself.
			categoryTree.Size = new System.Drawing.Size(379, 200);
			this.Controls.Add(categoryTree);
		}

		private void LoadTopLevelCategories()
		{
			ArrayList topLevelCategoryArrayList = new ArrayList();

			ProducerCatalogCategoryManager databaseReader = new ProducerCatalogCategoryManager(GlobalConfig.DatabasePath);
			// Each element is cast to ProducerCatalogCategory below, so an element of another type
			// throws InvalidCastException.
			ArrayList arrayList = databaseReader.GetBrivelinFirstLevelCategoriesFiltered();

			if (arrayList != null)
			{
				foreach (object obj in arrayList)
				{
					ProducerCatalogCategory data = (ProducerCatalogCategory) obj;
					topLevelCategoryArrayList.Add(data);
				}
			}
			
			// Never null after this call, even when the reader returns null, so the "no entries"
			// branch in FillCategoryTree is not reached through this path.
			topLevelCategories = topLevelCategoryArrayList;
		}

		private void FillCategoryTree()
		{
			// adding all entries category
			if (topLevelCategories != null)
			{
				// Pseudo-category with an empty ID at index 0 stands for all entries; the empty ID
				// also stops sub-category loading for it.
				ProducerCatalogCategory categoryRootData = new ProducerCatalogCategory();
				categoryRootData.CategoryID = "";
				categoryRootData.CategoryDescription = strAllEntries;
				categoryRootData.ItemType = CategoryItemType.TopLevel;
				// Inserting at index 0 puts the all-entries node first; for example, categories A
				// and B become All, A, B in the tree.
				topLevelCategories.Insert(0, categoryRootData);

				foreach (object obj in topLevelCategories)
				{
					ProducerCatalogCategory data = (ProducerCatalogCategory) obj;
					UltraTreeNode treeNode = new UltraTreeNode();
					treeNode.Text = data.CategoryDescription;
					treeNode.Tag = data;

					// One database reader is opened per top-level category to fetch its
					// sub-categories.
					if (data.ItemType == CategoryItemType.TopLevel && data.CategoryID.Length > 0)
					{
						ProducerCatalogCategoryManager databaseReader = new ProducerCatalogCategoryManager(GlobalConfig.DatabasePath);
						ArrayList subCategories = databaseReader.GetAllBrivelinSubCategoriesFiltered(data.CategoryID);

						if (subCategories != null)
						{
							foreach (object subCategory in subCategories)
							{
								ProducerCatalogCategory catalogCategoryData = (ProducerCatalogCategory)subCategory;
								UltraTreeNode node = new UltraTreeNode();
								node.Text = catalogCategoryData.CategoryDescription;
								node.Tag = catalogCategoryData;
								// Sub-categories become direct children only, so the tree has at
								// most two levels.
								treeNode.Nodes.Add(node);
							}
						}
					}
					categoryTree.Nodes.Add(treeNode);
				}
			}
			else
			{
				// there are no top level categories available
				UltraTreeNode node = new UltraTreeNode();
				// Unlike the category nodes, this placeholder node gets no Tag.
				node.Text = strNoEntriesAvailable;
				categoryTree.Nodes.Add(node);
			}
		}

		/// <summary>
		/// Postleitzahlen Zusatzfilter aktiv
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void chkWithPostalCodeFilter_CheckedChanged(object sender, EventArgs e)
		{
			// Checked means no postal restriction, so the bound inputs are disabled.
			pnlPostalCodes.Enabled = !chkWithPostalCodeFilter.Checked;
		}

		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ProducerSearchForm));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			this.grpBackground = new UltraGroupBox();
			this.grpControls = new CyGroupBox();
			this.expGroupPostalArea = new UltraExpandableGroupBox();
			this.ultraExpandableGroupBoxPanel3 = new UltraExpandableGroupBoxPanel();
			this.pnlPostalCodes = new Panel();
			this.chkLowerPostalCode = new CheckBox();
			this.edtUpperPostalCode = new NumericEditor();
			this.chkUpperPostalCode = new CheckBox();
			this.edtLowerPostalCode = new NumericEditor();
			this.chkWithPostalCodeFilter = new CheckBox();
			this.btnStartSearch = new Button();
			this.edtSearchFor = new UltraTextEditor();
			this.lblSearchFor = new Label();
			this.label1 = new Label();
			((ISupportInitialize)(this.grpBackground)).BeginInit();
			this.grpBackground.SuspendLayout();
			this.grpControls.SuspendLayout();
			((ISupportInitialize)(this.expGroupPostalArea)).BeginInit();
			this.expGroupPostalArea.SuspendLayout();
			this.ultraExpandableGroupBoxPanel3.SuspendLayout();
			this.pnlPostalCodes.SuspendLayout();
			((ISupportInitialize)(this.edtUpperPostalCode)).BeginInit();
			((ISupportInitialize)(this.edtLowerPostalCode)).BeginInit();
			((ISupportInitialize)(this.edtSearchFor)).BeginInit();
			this.SuspendLayout();
			// 
			// grpBackground
			// 
			appearance1.BackColor = System.Drawing.Color.FromArgb(139, 169, 229);
			appearance1.BackColor2 = System.Drawing.Color.FromArgb(100, 135, 220);
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this.grpBackground.Appearance = appearance1;
			this.grpBackground.BorderStyle = GroupBoxBorderStyle.None;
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
			this.grpControls.Controls.Add(this.expGroupPostalArea);
			this.grpControls.Controls.Add(this.btnStartSearch);
			this.grpControls.Controls.Add(this.edtSearchFor);
			this.grpControls.Controls.Add(this.lblSearchFor);
			this.grpControls.Controls.Add(this.label1);
			this.grpControls.CornerRadius = 6;
			this.grpControls.GroupTitle = "";
			this.grpControls.Name = "grpControls";
			// 
			// expGroupPostalArea
			// 
			resources.ApplyResources(this.expGroupPostalArea, "expGroupPostalArea");
			this.expGroupPostalArea.BorderStyle = GroupBoxBorderStyle.None;
			appearance2.BackColor = System.Drawing.Color.FromArgb(214, 223, 247);
			this.expGroupPostalArea.ContentAreaAppearance = appearance2;
			this.expGroupPostalArea.Controls.Add(this.ultraExpandableGroupBoxPanel3);
			this.expGroupPostalArea.Expanded = false;
			this.expGroupPostalArea.ExpandedSize = new System.Drawing.Size(315, 122);
			this.expGroupPostalArea.ExpansionIndicator = GroupBoxExpansionIndicator.Near;
			appearance3.BackColor = System.Drawing.Color.FromArgb(214, 223, 247);
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			appearance3.BorderColor = System.Drawing.Color.FromArgb(214, 223, 247);
			this.expGroupPostalArea.HeaderAppearance = appearance3;
			this.expGroupPostalArea.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.expGroupPostalArea.Name = "expGroupPostalArea";
			this.expGroupPostalArea.ViewStyle = GroupBoxViewStyle.Office2003;
			this.expGroupPostalArea.ExpandedStateChanged += new EventHandler(this.expGroupPostalArea_ExpandedStateChanged);
			// 
			// ultraExpandableGroupBoxPanel3
			// 
			this.ultraExpandableGroupBoxPanel3.Controls.Add(this.pnlPostalCodes);
			this.ultraExpandableGroupBoxPanel3.Controls.Add(this.chkWithPostalCodeFilter);
			resources.ApplyResources(this.ultraExpandableGroupBoxPanel3, "ultraExpandableGroupBoxPanel3");
			this.ultraExpandableGroupBoxPanel3.Name = "ultraExpandableGroupBoxPanel3";
			// 
			// pnlPostalCodes
			// 
			this.pnlPostalCodes.Controls.Add(this.chkLowerPostalCode);
			this.pnlPostalCodes.Controls.Add(this.edtUpperPostalCode);
			this.pnlPostalCodes.Controls.Add(this.chkUpperPostalCode);
			this.pnlPostalCodes.Controls.Add(this.edtLowerPostalCode);
			resources.ApplyResources(this.pnlPostalCodes, "pnlPostalCodes");
			this.pnlPostalCodes.Name = "pnlPostalCodes";
			// 
			// chkLowerPostalCode
			// 
			resources.ApplyResources(this.chkLowerPostalCode, "chkLowerPostalCode");
			this.chkLowerPostalCode.Name = "chkLowerPostalCode";
			this.chkLowerPostalCode.UseVisualStyleBackColor = true;
			// 
			// edtUpperPostalCode
			// 
			this.edtUpperPostalCode.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtUpperPostalCode, "edtUpperPostalCode");
			this.edtUpperPostalCode.MaxValue = 99999D;
			this.edtUpperPostalCode.Name = "edtUpperPostalCode";
			this.edtUpperPostalCode.Value = 99999D;
			// 
			// chkUpperPostalCode
			// 
			resources.ApplyResources(this.chkUpperPostalCode, "chkUpperPostalCode");
			this.chkUpperPostalCode.Name = "chkUpperPostalCode";
			this.chkUpperPostalCode.UseVisualStyleBackColor = true;
			// 
			// edtLowerPostalCode
			// 
			this.edtLowerPostalCode.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtLowerPostalCode, "edtLowerPostalCode");
			this.edtLowerPostalCode.MaxValue = 99999D;
			this.edtLowerPostalCode.Name = "edtLowerPostalCode";
			this.edtLowerPostalCode.Value = 1D;
			// 
			// chkWithPostalCodeFilter
			// 
			resources.ApplyResources(this.chkWithPostalCodeFilter, "chkWithPostalCodeFilter");
			this.chkWithPostalCodeFilter.Name = "chkWithPostalCodeFilter";
			this.chkWithPostalCodeFilter.UseVisualStyleBackColor = true;
			this.chkWithPostalCodeFilter.CheckedChanged += new EventHandler(this.chkWithPostalCodeFilter_CheckedChanged);
			// 
			// btnStartSearch
			// 
			resources.ApplyResources(this.btnStartSearch, "btnStartSearch");
			this.btnStartSearch.Name = "btnStartSearch";
			this.btnStartSearch.UseVisualStyleBackColor = true;
			this.btnStartSearch.Click += new EventHandler(this.btnStartSearch_Click);
			// 
			// edtSearchFor
			// 
			resources.ApplyResources(this.edtSearchFor, "edtSearchFor");
			this.edtSearchFor.Name = "edtSearchFor";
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
			// ProducerSearchForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.grpBackground);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.Name = "ProducerSearchForm";
			this.ShowInTaskbar = false;
			this.SizeChanged += new EventHandler(this.ProducerSearchForm_SizeChanged);
			this.Closed += new EventHandler(this.ProducerSearchForm_Closed);
			this.Shown += new EventHandler(this.ProducerSearchForm_Shown);
			this.KeyDown += new KeyEventHandler(this.ProducerSearchForm_KeyDown);
			((ISupportInitialize)(this.grpBackground)).EndInit();
			this.grpBackground.ResumeLayout(false);
			this.grpControls.ResumeLayout(false);
			this.grpControls.PerformLayout();
			((ISupportInitialize)(this.expGroupPostalArea)).EndInit();
			this.expGroupPostalArea.ResumeLayout(false);
			this.ultraExpandableGroupBoxPanel3.ResumeLayout(false);
			this.pnlPostalCodes.ResumeLayout(false);
			this.pnlPostalCodes.PerformLayout();
			((ISupportInitialize)(this.edtUpperPostalCode)).EndInit();
			((ISupportInitialize)(this.edtLowerPostalCode)).EndInit();
			((ISupportInitialize)(this.edtSearchFor)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
