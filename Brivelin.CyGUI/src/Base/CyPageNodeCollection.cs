/*
 * Holds the ordered children of one CyPageNode in an ArrayList and keeps each child's Index equal
 * to its position in the list. Every add goes through InsertCyPageNode, which uses the node's
 * preset index or appends when it is -1. It then shifts the later siblings and makes the owner
 * node the parent, which registers the node with the dialog container. Removal undoes these steps.
 * The page overloads wrap a page instance in a new node, while the shared-page overloads take a
 * page type and shared data instead. Positional insert and setting through the indexer are
 * refused.
 */
using System;
using System.Collections;
using System.Drawing;
using Infragistics.Win.UltraWinTree;

using Brivelin.PrilaZo;


namespace Brivelin.CyGUI.Base
{
	public sealed class CyPageNodeCollection : IList, ICollection, IEnumerable
	{
		private readonly ArrayList list;
		/// <summary>
		/// The node that owns these children; it becomes the parent of each node added.
		/// </summary>
		private readonly CyPageNode parent;


		//----------------------------------------------------------------------
		// Constructors
		//----------------------------------------------------------------------

		internal CyPageNodeCollection(CyPageNode parent)
		{
			list = new ArrayList();
			this.parent = parent;
		}


		//----------------------------------------------------------------------
		// Public Methods
		//----------------------------------------------------------------------

		// observers
		public CyPageNode Parent
		{
			get { return parent; }
		}


		// mutators
		internal void CopyNodesTo(CyPageNodeCollection toCol)
		{
			// Each node is re-added to toCol with its current Index. This passes InsertCyPageNode
			// only while this collection's owner is a root node.
			foreach (CyPageNode pageNode in this) {
				toCol.Add(pageNode);
			}
		}



		//----------------------------------------------------------------------
		// Internal Methods
		//----------------------------------------------------------------------

		// observers
		internal CyPageNode FindByTreeNode(UltraTreeNode treeNode)
		{
			// Searches depth first, checking each node before its children, and returns the first
			// match or null.
			foreach (CyPageNode pageNode in list) {
				if (pageNode != null) {
					if (pageNode.TreeNode == treeNode) {
						return pageNode;
					} else if (pageNode.PageNodes != null && pageNode.PageNodes.Count > 0) {
						CyPageNode childPageNode = pageNode.PageNodes.FindByTreeNode(treeNode);
						if (childPageNode != null) {
							return childPageNode;
						}
					}
				}
			}
			return null;
		}



		//----------------------------------------------------------------------
		// Private Methods
		//----------------------------------------------------------------------

		// mutators
		private void InsertCyPageNode(CyPageNode pageNode)
		{
			int index = pageNode.Index;

			if (pageNode.Parent != null) {
				// A node whose parent is not a root node must be removed by hand first. A node
				// under a root node is released automatically.
				if (pageNode.Parent.IsRootNode == false) {
					throw new BaseInvalidOperationException("The CyPageNode named '" + pageNode.Text +
						"' cannot be added to this PageCollection because it has already been added to another PageCollection.");
				}

				// remove page node from current collection
				pageNode.OwnerNode = null;
			}

			// For example, with three nodes present, index -1 becomes 3 and the node goes to the
			// end.
			if (index == -1) {
				index = list.Count;
				pageNode.CollectionIndex = index;
			}

			// ArrayList.Insert throws ArgumentOutOfRangeException for an index below 0 or above
			// Count.
			list.Insert(index, pageNode);
			// Inserting at 1 into nodes indexed 0, 1 and 2 moves the old 1 and 2 up to 2 and 3.
			SyncIndexBy(pageNode, index, true);

			// The parent is set last, so that by the time the container registers the node, the
			// node is already in the list with its final index.
			pageNode.OwnerNode = Parent;
		}


		private void RemoveCyPageNode(CyPageNode pageNode)
		{
			// Removing the node at 1 from nodes indexed 0, 1 and 2 leaves the old 2 at index 1.
			// The removed node keeps its old Index.
			list.Remove(pageNode);
			pageNode.OwnerNode = null;
			SyncIndexBy(pageNode, pageNode.Index, false);
		}


		private void SyncIndexBy(CyPageNode newPageNode, int indexOfNew, bool increment)
		{
			foreach (CyPageNode pageNode in list) {
				// The node being inserted or removed is skipped, so its own index is not shifted.
				if (pageNode == newPageNode) continue;

				if (pageNode.Index >= indexOfNew) {
					pageNode.CollectionIndex += (increment ? 1 : -1);
				}
			}
		}



		//----------------------------------------------------------------------
		// IList - ICollection - IEnumerable Implementations
		//----------------------------------------------------------------------

		public void RemoveAt(int index)
		{
			// A bad index throws from the ArrayList indexer before the null check is reached.
			CyPageNode pageNode = this[index];

			if (pageNode == null) {
				throw new BaseArgumentOutOfRangeException("index", index, "No CyPageNode exists at this index");
			}

			RemoveCyPageNode(pageNode);
		}


		void IList.Insert(int index, object value)
		{
			throw new BaseNotSupportedException("Insert() is not supported. Set CyPageNode.Index and use Add() instead.");
		}


		void IList.Remove(object value)
		{
			if ((value is CyPageNode) == false) {
				throw new BaseArgumentException("The CyPageNodeCollection can only operate on PageNodes", "value");
			}
			Remove((CyPageNode)value);
		}


		public void Remove(CyPageNode pageNode)
		{
			// Only a member can be removed; a node from another collection throws here.
			if (Contains(pageNode) == false) {
				throw new BaseArgumentException("Cannot remove CyPageNode from collection because it is not a member of this collection", "pageNode");
			}
			RemoveCyPageNode(pageNode);
		}


		bool IList.Contains(object value)
		{
			return Contains((CyPageNode)value);
		}


		public bool Contains(CyPageNode pageNode)
		{
			return list.Contains(pageNode);
		}


		public void Clear()
		{
			// The nodes are copied first because removing them one by one changes the list, and an
			// ArrayList enumerator throws on such changes.
			CyPageNode[] pageNodeArray = new CyPageNode[list.Count];
			list.CopyTo(pageNodeArray);
			foreach (CyPageNode pagenode in pageNodeArray) {
				Remove(pagenode);
			}
		}


		int IList.IndexOf(object value)
		{
			if ((value is CyPageNode) == false) {
				throw new BaseArgumentException("The CyPageNodeCollection can only operate on PageNodes", "value");
			}
			return IndexOf((CyPageNode)value);
		}


		public int IndexOf(CyPageNode pageNode)
		{
			return list.IndexOf(pageNode);
		}


		int IList.Add(Object value)
		{
			if ((value is CyPageNode) == false) {
				throw new BaseArgumentException("The CyPageNodeCollection can only operate on PageNodes", "value");
			}
			// After the insert, Index equals the node's position in the list.
			return Add((CyPageNode)value).Index;
		}


		public CyPageNode Add(CyPageNode pageNode)
		{
			InsertCyPageNode(pageNode);
			return pageNode;
		}


		public CyPageNode Add(CyDialogPage page)
		{
			return Add(page, -1, null, null);
		}


		public CyPageNode Add(CyDialogPage page, int index, Image listImage, Image treeImage)
		{
			// The same image is used for both the normal and the selected state.
			return Add(page, index, listImage, listImage, treeImage, treeImage);
		}


		public CyPageNode Add(CyDialogPage page, int index, Image listImage, Image listSelectedImage, Image treeImage, Image treeSelectedImage)
		{
			// Shared pages are added only by type, through the overloads that take a System.Type.
			if (typeof(CySharedDialogPage).IsAssignableFrom(page.GetType())) {
				throw new BaseArgumentException("You cannot add a CySharedDialogPage instance. You must instead specify the System.Type of " +
					"your CySharedDialogPage in one of the other CyPageNodeCollection.Add() method overloads.", "page");
			}

			ISupportPreInitialize preInitPage = page as ISupportPreInitialize;
			if (preInitPage != null && preInitPage.PreInitialized) {
				// A pre-initialized page is scaled to the screen dpi before the node reads its
				// text.
				preInitPage.AdjustPreInitSizeToScreenDpi();
			}

			CyPageNode pageNode = new CyPageNode(page);
			pageNode.CollectionIndex = index;
			if (listImage != null) pageNode.ListImage = listImage;
			if (listSelectedImage != null) pageNode.ListSelectedImage = listSelectedImage;
			if (treeImage != null) pageNode.TreeImage = treeImage;
			if (treeSelectedImage != null) pageNode.TreeSelectedImage = treeSelectedImage;

			InsertCyPageNode(pageNode);
			return pageNode;
		}


		public CyPageNode Add(Type sharedPageType, string title, int index, Image listImage, Image listSelectedImage, Image treeImage, Image treeSelectedImage,
			CySharedPageData pageData)
		{
			// IsSubclassOf is false for CySharedDialogPage itself, so only derived types pass.
			if (sharedPageType.IsSubclassOf(typeof(CySharedDialogPage)) == false) {
				throw new BaseArgumentException("The type '" + sharedPageType.FullName + "' is not a subclass of CySharedDialogPage.", "sharedPageType");
			}
			CyPageNode pageNode = new CyPageNode(sharedPageType, pageData);
			pageNode.Text = title;
			pageNode.CollectionIndex = index;
			pageNode.ListImage = listImage;
			pageNode.ListSelectedImage = listSelectedImage;
			pageNode.TreeImage = treeImage;
			pageNode.TreeSelectedImage = treeSelectedImage;
			InsertCyPageNode(pageNode);
			return pageNode;
		}


		public CyPageNode Add(System.Type sharedPageType, string title, CySharedPageData pageData)
		{
			return Add(sharedPageType, title, -1, null, null, null, null, pageData);
		}


		public bool IsReadOnly
		{
			get { return false; }
		}


		object IList.this[int index]
		{
			get { return list[index]; }
			// Order is controlled only through Index and Add.
			set { throw new BaseNotSupportedException("Setting via indexer is not supported for CyPageNodeCollection"); }
		}


		public CyPageNode this[int index]
		{
			get { return (CyPageNode)list[index]; }
		}


		public bool IsFixedSize
		{
			get { return false; }
		}


		void ICollection.CopyTo(Array array, int index)
		{
			list.CopyTo(array, index);
		}


		public bool IsSynchronized
		{
			get { return list.IsSynchronized; }
		}


		public int Count
		{
			get { return list.Count; }
		}


		public object SyncRoot
		{
			get { return list.SyncRoot; }
		}


		public IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}
}
