/*
 * Links one entry of a page dialog's page hierarchy to either a page instance or, for shared
 * pages, a page type plus shared data, and to the tree node and list bar item that display it.
 * Setters for text, images and expansion store the value and then push it to whichever of those
 * views already exist. Attaching a tree node or list item registers the children with the dialog
 * container, and detaching unregisters them. The container is found by walking up the parents, and
 * Index orders the nodes for CompareTo.
 */
using System;
using System.Drawing;
using Infragistics.Win.UltraWinTree;

using Brivelin.PrilaZo;


namespace Brivelin.CyGUI.Base
{
	public class CyPageNode : IComparable
	{
		/// <summary>
		/// Set only by the shared-page constructor; DataObject reads it for shared nodes.
		/// </summary>
		CySharedPageData sharedPageData;
		private Type sharedPageType;
		private bool isShared;
		/// <summary>
		/// This is the position in the owning collection, which CyPageNodeCollection keeps in step.
		/// A value of -1 tells the collection to append the node.
		/// </summary>
		private int index;
		private Image listImage;
		private Image listSelectedImage;
		private Image treeImage;
		private Image treeSelectedImage;
		private bool expanded;
		private string text;
		private bool isBasePageNode;
		private UltraTreeNode ultraTreeNode = null;
		private CyListBarItem controlBarItem = null;
		private CyDialogPage page = null;
		private CyDialogPageContainer pageContainer;
		private CyPageNode parent = null;
		private CyPageNodeCollection pageNodes;
		internal bool isUpdating;
		// Set once the page was scaled to the screen dpi, so it is not scaled twice.
		internal bool pageScaled;
		// Set by the tree while it expands or selects the node itself, so its own events are not taken for user actions.
		internal bool forceExpanded;
		internal bool forceSelected;
		// True for a node that a page made for itself (the page constructor), which gives up its children to a later node.
		private bool createdPageNode;


		//----------------------------------------------------------------------
		// Constructors
		//----------------------------------------------------------------------

		internal CyPageNode(CyDialogPageContainer pageContainer)
		{
			// Only this constructor sets a container; every other node reaches one through its
			// parent chain.
			this.pageContainer = pageContainer;

			page = null;
			isShared = false;
			text = string.Empty;
			pageNodes = new CyPageNodeCollection(this);
		}


		internal CyPageNode()
		{
			pageContainer = null;

			page = null;
			isShared = false;
			text = string.Empty;
			pageNodes = new CyPageNodeCollection(this);
			// Marks a root node; a collection may take children away from a root node but from no
			// other parent.
			isBasePageNode = true;
		}


		internal CyPageNode(CyDialogPage page)
		{
			this.page = page;
			// A pre-initialized page supplies its title through PreInitText instead of page.Text.
			ISupportPreInitialize preInitPage = page as ISupportPreInitialize;
			if (preInitPage != null && preInitPage.PreInitialized) {
				text = preInitPage.PreInitText;
			} else {
				text = page.Text;
			}

			sharedPageData = null;
			isShared = false;
			pageNodes = new CyPageNodeCollection(this);
			createdPageNode = true;
			// Links the page back to this node, so page and node refer to each other.
			this.page.CyPageNode = this;
		}


		internal CyPageNode(System.Type sharedPageType, CySharedPageData sharedData)
		{
			page = null;
			isShared = true;
			this.sharedPageType = sharedPageType;
			sharedPageData = sharedData;
			// Makes the collection append the node unless an index is set before it is added.
			index = -1;

			pageNodes = new CyPageNodeCollection(this);
		}



		//----------------------------------------------------------------------
		// Public Properties
		//----------------------------------------------------------------------

		public bool IsShared
		{
			get { return isShared; }
		}


		public CyDialogPage DialogPage
		{
			get { return page; }
		}


		internal CyDialogPage PageInstance
		{
			get { return page; }
			set { page = value; }
		}


		public CySharedPageData PageData
		{
			get { return sharedPageData; }
		}


		public CyDialogData DataObject
		{
			// Shared nodes read their data from the shared data and other nodes from their page;
			// if the needed source is missing, the result is null.
			get
			{
				if (isShared && sharedPageData != null) {
					return sharedPageData.Data;
				} else if (isShared == false && page != null) {
					return page.Data;
				} else {
					return null;
				}
			}
		}


		public int Index
		{
			get { return index; }
		}


		internal int CollectionIndex
		{
			get { return index; }
			set { index = value; }
		}


		public Image ListImage
		{
			get { return listImage; }
			set
			{
				listImage = value;
				// Images reach the list item only here; attaching a list item later copies its
				// text but not the images.
				if (controlBarItem != null) {
					controlBarItem.Images.NormalImage = listImage;
				}
			}
		}


		public Image ListSelectedImage
		{
			get { return listSelectedImage; }
			set
			{
				listSelectedImage = value;
				if (controlBarItem != null) {
					controlBarItem.Images.SelectedImage = listSelectedImage;
				}
			}
		}


		public Image TreeImage
		{
			get { return treeImage; }
			set
			{
				treeImage = value;
				if (ultraTreeNode != null) {
					ultraTreeNode.Override.NodeAppearance.Image = treeImage;
				}
			}
		}


		public Image TreeSelectedImage
		{
			get { return treeSelectedImage; }
			set
			{
				treeSelectedImage = value;
				if (ultraTreeNode != null) {
					ultraTreeNode.Override.SelectedNodeAppearance.Image = treeSelectedImage;
				}
			}
		}


		public bool Expanded
		{
			get { return expanded; }
			set
			{
				expanded = value;
				SyncTreeExpanded();
			}
		}


		/// <summary>
		/// Changes only the flag, whereas Expanded also expands or collapses the tree node.
		/// </summary>
		internal bool ExpandedState
		{
			get { return expanded; }
			set { expanded = value; }
		}


		public string Text
		{
			get { return text; }
			set
			{ 
				// The text goes to the page, to the container header if this node is selected, to
				// the list item and to the tree node.
				text = value;
				SyncPageText();
				SyncListText();
				SyncTreeText();
			}
		}


		internal UltraTreeNode TreeNode
		{
			get { return ultraTreeNode; }
			set
			{
				// Only a change from null to a node, or from a node to null, triggers any work;
				// swapping one tree node for another just stores it.
				UltraTreeNode oldTreeNode = ultraTreeNode;
				ultraTreeNode = value; 

				// register child nodes once a tree node is attached
				if (oldTreeNode == null && ultraTreeNode != null) {
					foreach (CyPageNode subPageNode in pageNodes) {
						DialogPageContainer.RegisterPageNode(this, subPageNode);
					}
					SyncTreeExpanded();
					SyncTreeText();
				} else if (oldTreeNode != null && ultraTreeNode == null) {
					foreach (CyPageNode childPageNode in pageNodes) {
						DialogPageContainer.UnRegisterPageNode(childPageNode);
					}
				}
			}
		}


		internal CyListBarItem ListItem
		{
			get { return controlBarItem; }
			set
			{
				// As with TreeNode, attaching an item registers the children and detaching it
				// unregisters them; only the text is copied to the new item.
				CyListBarItem oldControlBarItem = controlBarItem; 
				controlBarItem = value;

				// set listbar item if not null
				if (oldControlBarItem == null && controlBarItem != null) {
					foreach (CyPageNode childPageNode in pageNodes) {
						DialogPageContainer.RegisterPageNode(this, childPageNode);
					}
					SyncListText();
				} else if (oldControlBarItem != null && controlBarItem == null) {
					foreach (CyPageNode childPageNode in pageNodes) {
						DialogPageContainer.UnRegisterPageNode(childPageNode);
					}
				}
			}
		}


		internal bool CreatedPageNode
		{
			get { return createdPageNode; }
		}


		/// <summary>
		/// The tree node that shows the check box of a checkable page, or null.
		/// </summary>
		internal UltraTreeNode CheckBox
		{
			get { return ultraTreeNode; }
		}


		public CyPageNode Parent
		{
			get { return parent; }
		}


		internal CyPageNode OwnerNode
		{
			get { return parent; }
			set
			{
				// Setting null detaches the node from the old parent's container when it is
				// attached, and null over null changes nothing. Giving the node a second parent
				// without first clearing the old one throws.
				CyPageNode oldParent = parent;
				CyPageNode newParent = value;

				if (newParent == null) {
					if (oldParent != null) {
						if (IsAttached) {
							oldParent.DialogPageContainer.UnRegisterPageNode(this);	
						}
						parent = value;
					}
				} else {
					if (oldParent != null) {
						throw new BaseInvalidOperationException("Attempted to set CyPageNode.TreeNode to a non-null value when it " +
							"was already set at a non-null value.  You must manually remove the CyPageNode from its CyPageNodeCollection " +
							"before you can add it to another one.");
					} else {
						parent = value;

						// Once parent is set, DialogPageContainer resolves through the new parent.
						// Registration is skipped when the node already has a tree node or list
						// item, or while that container is constructing.
						if (IsAttached == false && DialogPageContainer != null && DialogPageContainer.IsConstructing == false) {
							newParent.DialogPageContainer.RegisterPageNode(newParent, this);
						}
					}
				}
			}
		}


		public CyPageNodeCollection PageNodes
		{
			get { return pageNodes; }
		}


		public CyDialogPageContainer DialogPageContainer
		{
			get
			{
				// Walks up the parents until one holds a container. For example, a grandchild of
				// the node built with a container gets that container after two recursive steps.
				if (pageContainer != null) {
					return pageContainer;
				}
				if (Parent != null) {
					return Parent.DialogPageContainer;
				}
				return null;
			}
		}


		public Type SharedPageType
		{
			get { return sharedPageType; }
		}


		internal bool IsAttached
		{
			// A node counts as attached only if it has a tree node or list item and a container
			// can also be reached.
			get { return (ultraTreeNode != null || controlBarItem != null) && DialogPageContainer != null; }
		}


		public bool Selected
		{
			get { return DialogPageContainer != null && object.ReferenceEquals(DialogPageContainer.SelectedPageNode, this); }
		}


		internal bool IsRootNode
		{
			get { return isBasePageNode; }
		}


		//----------------------------------------------------------------------
		// Private Methods
		//----------------------------------------------------------------------

		private void SyncPageText()
		{
			// Writes the page text only when it differs, so an unchanged text makes no call to the
			// page setter.
			if (page != null && page.Text != text) {
				page.Text = text;
			}
			if (Selected) {
				DialogPageContainer.PageHeader.Text = text;
			}
		}


		private void SyncListText()
		{
			if (controlBarItem != null) {
				controlBarItem.Text = text;
			}
		}


		private void SyncTreeText()
		{
			if (ultraTreeNode != null) {
				ultraTreeNode.Text = text;
			}
		}


		protected void SyncTreeExpanded()
		{
			if (ultraTreeNode != null) {
				if (expanded) {
					// ExpandAll and CollapseAll act on the whole subtree under the tree node, so
					// the children follow this node's flag.
					ultraTreeNode.ExpandAll();
				} else {
					ultraTreeNode.CollapseAll();
				}
			}
		}



		//----------------------------------------------------------------------
		// IComparable Public Methods
		//----------------------------------------------------------------------

		public int CompareTo(object other)
		{
			// A non-CyPageNode argument throws InvalidCastException. Indexes 2 and 5 give -3, so
			// nodes sort by Index.
			CyPageNode otherPageNode = (CyPageNode)other;
			return Index - otherPageNode.Index;
		}
	}
}
