/*
 * Shows a search dialog with four checkbox trees, for occupation names, categories, main
 * categories and federal states, each opened from a drop-down button on a text editor. A search
 * turns the checked nodes plus the name and postal-code settings into an AddressDataFilter and
 * raises it through the AddressSearchClicked event. The constructor loads segments and lookup
 * tables from an AddressDataHandler and builds each tree with nodes pre-checked from the filter
 * passed in. Display texts are mapped back to keys through the handler's lookup tables both when
 * pre-checking and when searching, so a node's text must match a table value. Expanding the
 * postal-area group grows the form by a height difference computed once at construction.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;

namespace Brivelin.CyCatalog.Addresses
{
	public partial class AddressSearchForm : Form
	{
		#region Members

		/// <summary>
		/// Multicast delegate backing the AddressSearchClicked event; it stays null while nobody is
		/// subscribed.
		/// </summary>
		private AddressCatalogSearchHandler	m_AddressSearchHandler;
		private UltraTree					m_BusinessCategoriesTree;
		private UltraTree					m_MainCategoriesTree;
		private UltraTree					m_FederalStatesTree;
		private UltraTree					m_SubCategoriesTree;
		private System.Windows.Forms.ListView	m_HistoryListView;
		/// <summary>
		/// Set by Tree_MouseDown only when the left button lands inside a node's client area and
		/// not on an expansion indicator; read in Tree_MouseUp.
		/// </summary>
		private bool						m_EnableTreeNodesCheck;
		/// <summary>
		/// Loaded once in the constructor; the three business trees are all filled from these
		/// segments.
		/// </summary>
		private List<BusinessSegmentInfo>	m_Segments;
		private AddressDataHandler			m_DataHandler;
		/// <summary>
		/// Starts as the filter passed to the constructor and is used to pre-check nodes; each
		/// search replaces it with a new filter.
		/// </summary>
		private AddressDataFilter			m_Filter;
		/// <summary>
		/// Form heights with the postal group collapsed and expanded, both computed once in the
		/// constructor after InitializeComponent has sized the controls.
		/// </summary>
		private int							m_NormalHeight;
		private int							m_FullHeight;
		#endregion
		#region Events

		[System.ComponentModel.Category("SearchAddressForm")]
		[System.ComponentModel.Description("Occurs when search buttom has been clicked.")]
		public event AddressCatalogSearchHandler AddressSearchClicked
		{
			add { m_AddressSearchHandler += value; }
			remove { m_AddressSearchHandler -= value; }
		}

		#endregion
		#region Constructor + Init
		public AddressSearchForm( AddressDataFilter filter ) : base()
		{
			InitializeComponent();

			m_NormalHeight = Height;
			// Adds the gap between the group's expanded and collapsed heights, e.g. a 300-pixel
			// form with the group at 20 collapsed and 122 expanded gives 402.
			m_FullHeight = m_NormalHeight + expGroupPostalArea.ExpandedSize.Height - expGroupPostalArea.Height;
			m_Filter = filter;

			m_DataHandler = new AddressDataHandler();
			// The segments must be loaded before the Fill calls below, which iterate over them and
			// read m_Filter.
			m_Segments = m_DataHandler.GetBusinessSegments();

			m_BusinessCategoriesTree = new Infragistics.Win.UltraWinTree.UltraTree();
			m_BusinessCategoriesTree.Width = ultraTextEditorNames.Width;
			FillMainCategories();
			FillCategories();
			FillSubCategories();
			FillFederalStates();

			m_HistoryListView = new System.Windows.Forms.ListView();
			m_HistoryListView.Width = ultraTextEditCategories.Width;
		}

		/// <summary>
		/// Builds the federal-state tree from the handler's dictionary values, checking a node when
		/// its key is in the filter's FederaleStates. A node whose key already exists in the tree
		/// is skipped.
		/// </summary>
		private void FillFederalStates()
		{		
			m_FederalStatesTree = new Infragistics.Win.UltraWinTree.UltraTree();
			m_FederalStatesTree.MouseDown += new MouseEventHandler(Tree_MouseDown);
			m_FederalStatesTree.MouseUp += new MouseEventHandler(Tree_MouseUp);

			Brivelin.CyCore.Collections.StringObjectDictionary federalStates = m_DataHandler.GetFederalStates();

			foreach (object key in federalStates.Values)
			{
				UltraTreeNode node = new UltraTreeNode(key.ToString());
				node.Override.NodeStyle = NodeStyle.CheckBox;

				// Maps the node text to its key by finding the value's index in FederalStates and
				// taking the key at that index, the same lookup btnStartSearch_Click uses.
				if (m_Filter.FederaleStates.Contains(m_DataHandler.FederalStates.GetKey(m_DataHandler.FederalStates.IndexOfValue(node.Text))))
				{
					node.CheckedState = CheckState.Checked;
				}
				if (!m_FederalStatesTree.Nodes.Exists(node.Key))
				{
					m_FederalStatesTree.Nodes.Add(node);
				}
			}

			DropDownEditorButton ddFederaleStates = (ultraTextEditFederalStates.ButtonsRight["FederaleStates"]) as DropDownEditorButton;
			if (ddFederaleStates != null)
			{
				ddFederaleStates.Control = m_FederalStatesTree;
				ddFederaleStates.Control.Width = ultraTextEditFederalStates.Width;
				ddFederaleStates.Tag = ultraTextEditFederalStates;
				ddFederaleStates.AfterCloseUp += new EditorButtonEventHandler(Editor_AfterCloseUp);
				// The drop-down is made 16 pixels tall per node, e.g. 9 states give 144.
				ddFederaleStates.Control.Height = 16 * m_FederalStatesTree.Nodes.Count;
			}
			// Shows the checked states, or the all-categories resource text when none is checked.
			ultraTextEditFederalStates.Text = GetTreeText(m_FederalStatesTree);
		}

		/// <summary>
		/// Fills m_BusinessCategoriesTree with every segment's Names and attaches it to the
		/// CategoryTree button of ultraTextEditorNames. Nodes are pre-checked against
		/// BusinessFilter.Names through the Occupations table and are added without a duplicate
		/// check.
		/// </summary>
		private void FillSubCategories()
		{
			m_BusinessCategoriesTree = new Infragistics.Win.UltraWinTree.UltraTree();
			m_BusinessCategoriesTree.MouseDown += new MouseEventHandler(Tree_MouseDown);
			m_BusinessCategoriesTree.MouseUp += new MouseEventHandler(Tree_MouseUp);

			foreach (BusinessSegmentInfo segment in m_Segments)
			{
				foreach (string key in segment.Names)
				{
					UltraTreeNode node = new UltraTreeNode(key);
					node.Override.NodeStyle = NodeStyle.CheckBox;
					if (m_Filter.BusinessFilter.Names.Contains(m_DataHandler.Occupations.GetKey(m_DataHandler.Occupations.IndexOfValue(node.Text))))
					{
						node.CheckedState = CheckState.Checked;
					}
					m_BusinessCategoriesTree.Nodes.Add(node);
				}
			}

			DropDownEditorButton ddCategories = (ultraTextEditorNames.ButtonsRight["CategoryTree"]) as DropDownEditorButton;
			if (ddCategories != null)
			{
				ddCategories.Control = m_BusinessCategoriesTree;
				ddCategories.Control.Width = ultraTextEditorNames.Width;
				ddCategories.Control.Height = 16 * m_BusinessCategoriesTree.Nodes.Count;
				// The Tag holds the editor so Editor_AfterCloseUp can write the checked list back
				// into it.
				ddCategories.Tag = ultraTextEditorNames;
				ddCategories.AfterCloseUp += new EditorButtonEventHandler(Editor_AfterCloseUp);
			}
			ultraTextEditorNames.Text = GetTreeText(m_BusinessCategoriesTree);
		}

		/// <summary>
		/// Fills m_MainCategoriesTree with each segment's Categories, pre-checked through the
		/// Categories table, and attaches it to the ActivitiesList button of
		/// ultraTextEditCategories.
		/// </summary>
		private void FillMainCategories()
		{
			m_MainCategoriesTree = new Infragistics.Win.UltraWinTree.UltraTree();
			m_MainCategoriesTree.MouseDown += new MouseEventHandler(Tree_MouseDown);
			m_MainCategoriesTree.MouseUp += new MouseEventHandler(Tree_MouseUp);

			foreach( BusinessSegmentInfo segment in m_Segments)
			{
				foreach( string key in segment.Categories)
				{
					UltraTreeNode node = new UltraTreeNode(key);
					node.Override.NodeStyle = NodeStyle.CheckBox;
					if( m_Filter.BusinessFilter.Categories.Contains(m_DataHandler.Categories.GetKey(m_DataHandler.Categories.IndexOfValue(key))))
					{
						node.CheckedState = CheckState.Checked;
					}
					m_MainCategoriesTree.Nodes.Add(node);
				}
			}

			DropDownEditorButton ddActivities = (ultraTextEditCategories.ButtonsRight["ActivitiesList"]) as DropDownEditorButton;
			if (ddActivities != null)
			{
				ddActivities.Control = m_MainCategoriesTree;
				ddActivities.Control.Width = ultraTextEditCategories.Width;
				ddActivities.AfterCloseUp += new EditorButtonEventHandler(Editor_AfterCloseUp);
				ddActivities.Tag = ultraTextEditCategories;
				ddActivities.Control.Height = 16 * m_MainCategoriesTree.Nodes.Count;
			}
			ultraTextEditCategories.Text = GetTreeText(m_MainCategoriesTree);
		}

		/// <summary>
		/// Fills m_SubCategoriesTree with each segment's MainCategories, pre-checked through the
		/// MainCategories table, and attaches it to the ActivitiesList button of
		/// ultraTextEditMainCategories.
		/// </summary>
		private void FillCategories()
		{
			m_SubCategoriesTree = new Infragistics.Win.UltraWinTree.UltraTree();
			m_SubCategoriesTree.MouseDown += new MouseEventHandler(Tree_MouseDown);
			m_SubCategoriesTree.MouseUp += new MouseEventHandler(Tree_MouseUp);
			
			foreach (BusinessSegmentInfo segment in m_Segments)
			{
				foreach (string key in segment.MainCategories)
				{
					UltraTreeNode node = new UltraTreeNode(key);
					node.Override.NodeStyle = NodeStyle.CheckBox;
					if (m_Filter.BusinessFilter.MainCategories.Contains(m_DataHandler.MainCategories.GetKey(m_DataHandler.MainCategories.IndexOfValue(node.Text))))
					{
						node.CheckedState = CheckState.Checked;
					}
					m_SubCategoriesTree.Nodes.Add(node);
				}
			}

			DropDownEditorButton ddMainCategories = (ultraTextEditMainCategories.ButtonsRight["ActivitiesList"]) as DropDownEditorButton;
			if (ddMainCategories != null)
			{
				ddMainCategories.Control = m_SubCategoriesTree;
				ddMainCategories.Control.Width = ultraTextEditMainCategories.Width;
				ddMainCategories.AfterCloseUp += new EditorButtonEventHandler(Editor_AfterCloseUp);
				ddMainCategories.Tag = ultraTextEditMainCategories;

				ddMainCategories.Control.Height = 16 * m_SubCategoriesTree.Nodes.Count;
			}
			ultraTextEditMainCategories.Text = GetTreeText(m_SubCategoriesTree);
		}

		/// <summary>
		/// Joins the texts of checked top-level nodes with ", " and then removes the trailing two
		/// characters, so checking A and C gives "A, C". With nothing checked it returns the
		/// resource string instead of an empty text.
		/// </summary>
		private string GetTreeText(UltraTree tree)
		{
			string text = String.Empty;
			for (int i = 0; i < tree.Nodes.Count; i++)
			{
				UltraTreeNode node = tree.Nodes[i];
				if (node.CheckedState == CheckState.Checked)
				{
					text += node.Text + ", ";
				}
			}
			if (!string.IsNullOrEmpty(text))
			{
				text = text.Remove(text.Length-2);
			}
			else
			{
				text = Brivelin.CyCatalog.ResourceHelper.GetString("strAddressAllCategories");
			}
			return text;
		}
		#endregion
		#region Event handling

		private void btnStartSearch_Click(object sender, EventArgs e)
		{
			// A fresh filter keeps earlier selections from carrying over; each checked node's text
			// is turned back into its key with the same index lookup used for pre-checking.
			m_Filter = new AddressDataFilter();

			foreach (UltraTreeNode node in m_BusinessCategoriesTree.Nodes)
			{
				if (node.CheckedState == CheckState.Checked)
				{
				 	string key = m_DataHandler.Occupations.GetKey(m_DataHandler.Occupations.IndexOfValue(node.Text));
					m_Filter.BusinessFilter.Names.Add(key);
				}
			}

			foreach (UltraTreeNode node in m_MainCategoriesTree.Nodes)
			{
				if (node.CheckedState == CheckState.Checked)
				{
					string key = m_DataHandler.Categories.GetKey(m_DataHandler.Categories.IndexOfValue(node.Text));
					m_Filter.BusinessFilter.Categories.Add(key);
				}
			}

			foreach (UltraTreeNode node in m_SubCategoriesTree.Nodes)
			{
				if (node.CheckedState == CheckState.Checked)
				{
					string key = m_DataHandler.MainCategories.GetKey(m_DataHandler.MainCategories.IndexOfValue(node.Text));
					m_Filter.BusinessFilter.MainCategories.Add(key);
				}
			}

			foreach (UltraTreeNode node in m_FederalStatesTree.Nodes)
			{
				if (node.CheckedState == CheckState.Checked)
				{
					string key = m_DataHandler.FederalStates.GetKey(m_DataHandler.FederalStates.IndexOfValue(node.Text));
					m_Filter.FederaleStates.Add(key);
				}
			}

			// When this box is checked the option is All; otherwise it is LowerUpperLimit, and
			// each bound is set only if its own checkbox is ticked.
			if (chkWithPostalCodeFilter.Checked)//No filter
			{
				m_Filter.PostalCodeSearchOptions = PostalCodeSearchOption.All;
			}
			else
			{
				m_Filter.PostalCodeSearchOptions = PostalCodeSearchOption.LowerUpperLimit;
				if( chkUpperPostalCode.Checked )
				{
					// The editor's numeric value is stored in the filter as a string.
					m_Filter.PostalCodeMax = edtUpperPostalCode.Value.ToString();
				}
				if( chkLowerPostalCode.Checked )
				{
					m_Filter.PostalCodeMin = edtLowerPostalCode.Value.ToString();
				}
			}

			m_Filter.Name = txtName.Text;
			AddressCatalogSearchEventArgs catalogSearchEventArgs = new AddressCatalogSearchEventArgs( m_Filter );
			// Subscribers are called synchronously with the new filter; with none, the click only
			// replaces m_Filter.
			if (m_AddressSearchHandler != null)
			{
				m_AddressSearchHandler.Invoke(this, catalogSearchEventArgs);
			}
		}

		#region TreeView - Tree_MouseUp
		/// <summary>
		/// Handles the MouseUp event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private void Tree_MouseUp(object sender, MouseEventArgs e)
		{
			// Proceeds only when the matching mouse-down hit a node's client area.
			if (this.m_EnableTreeNodesCheck)
			{
				UltraTree tree = sender as UltraTree;
				DropDownEditorButton ddb = DropDownEditorButton.FromControl(tree);

				if (tree != null)
				{
					int numberOfSelectedNodes = tree.SelectedNodes.Count;
				}
			}
		}
		#endregion
		#region TreeView - Tree_MouseDown
		/// <summary>
		/// Handles the MouseDown event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private void Tree_MouseDown(object sender, MouseEventArgs e)
		{
			// Reset on every press so a true value from an earlier click never carries into this
			// one.
			this.m_EnableTreeNodesCheck = false;
			// check this tree for a node under the mouse
			if (e.Button == MouseButtons.Left)
			{
				UltraTree clickedTree = sender as UltraTree;
				if (clickedTree != null)
				{
					Infragistics.Win.UIElement elem = clickedTree.UIElement.ElementFromPoint(new Point(e.X, e.Y));
					// Clicks on an expansion indicator are excluded; only elements inside a
					// NodeClientAreaUIElement enable the check.
					if (elem != null && !(elem is ExpansionIndicatorUIElement))
					{
						Infragistics.Win.UIElement nodeArea = elem.GetAncestor(typeof(NodeClientAreaUIElement));
						if (nodeArea != null)
							this.m_EnableTreeNodesCheck = true;
					}
				}
			}
		}
		#endregion
		#region On drop down closed
		/// <summary>
		/// Shared by all four drop-down buttons. It finds the editor through the button's Tag and
		/// the tree through its Control, then refreshes the editor text. A button lacking either is
		/// ignored.
		/// </summary>
		private void Editor_AfterCloseUp(object sender, EditorButtonEventArgs e)
		{
			DropDownEditorButton ddButon = sender as DropDownEditorButton;
			if (ddButon != null)
			{
				UltraTextEditor textEditor = ddButon.Tag as UltraTextEditor;
				if (textEditor != null)
				{
					// check the treeview
					UltraTree tree = ddButon.Control as UltraTree;
					if (tree != null)
					{
						textEditor.Text = GetTreeText(tree);
					}
				}
			}
		}
		#endregion
		#region On expansion indicator click
		/// <summary>
		/// Runs before the state flips, so Expanded still holds the old value: a collapsed group is
		/// about to open, and the form grows to m_FullHeight.
		/// </summary>
		private void expGroupPostalArea_ExpandedStateChanging(object sender, CancelEventArgs e)
		{
			if (!expGroupPostalArea.Expanded)
			{
				Height = m_FullHeight;
			}
			else
			{
				Height = m_NormalHeight;
			}
		}
		#endregion

		#region PostalCodes

		/// <summary>
		/// Checking the filter box disables both bound checkboxes and editors, matching
		/// btnStartSearch_Click, which then ignores them.
		/// </summary>
		private void chkWithPostalCodeFilter_CheckedChanged(object sender, EventArgs e)
		{
			chkLowerPostalCode.Enabled = !chkWithPostalCodeFilter.Checked;
			chkUpperPostalCode.Enabled = !chkWithPostalCodeFilter.Checked;
			edtLowerPostalCode.Enabled = !chkWithPostalCodeFilter.Checked;
			edtUpperPostalCode.Enabled = !chkWithPostalCodeFilter.Checked;
		}

		#endregion PostalCodes
		#endregion
	}
}
