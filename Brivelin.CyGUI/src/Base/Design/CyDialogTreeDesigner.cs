using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using Brivelin.CyGUI;
using Brivelin.CyMath;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;

namespace Brivelin.CyGUI.Base.Design
{
	//--------------------------------------------------------------------------------------------------//
	//                                 CyDialogTreeDesigner                                             //

	/// <summary>
	/// Designer class for CyDialogTree.
	/// </summary>
	public class CyDialogTreeDesigner : ControlDesigner
	{
		#region DesignerVerbCollection
		/// <summary>
		/// The DesignerVerbCollection of this <see cref="CyDialogTreeDesigner"/>.
		/// </summary>
		private DesignerVerbCollection mDesignerVerbs = null;
		#endregion

		#region Properties
		/// <summary>
		/// mDragOverNode tracks toolbox drags over the tree; mDragNode and mDropTargetNode track
		/// in-tree mouse drags.
		/// </summary>
		private CyDialogTree mDialogTree = null;
		private IDesignerHost mDesignerHost;
		private ISelectionService mSelectionService;
		private IToolboxService mToolboxService;
		private IMenuCommandService mMenuCommandService;
		private CyPageNode mDragOverNode = null;
		private bool mMouseIsDown = false;
		private bool mIsDragging;
		private CyPageNode mDragNode;
		private CyPageNode mDropTargetNode;
		private Point mMouseDownLocation;
		#endregion

		#region (Constructor)
		/// <summary>
		/// Initializes a new <see cref="CyDialogTreeDesigner"/>.
		/// </summary>
		public CyDialogTreeDesigner()
		{
			// We must generate an object of a designer verb collection for the 'Verbs' property
			// A DesignerVerbCollection-object contains multiple DesignerVerb objects.
			// A DesignerVerb-objects is a clickable menu item.
			// For each menu item that we want to add we must give it a name and an event.
			// In the inherited property 'Verbs', we will give this DesignerVerbCollection to the
			// VS2003 designer.
			this.mDesignerVerbs = new DesignerVerbCollection();
			// UpdateMenuCommands addresses these verbs by index (0 add, 1 add child, 2 remove), so
			// their order must stay fixed.
			this.mDesignerVerbs.Add(new DesignerVerb("Add CyDialogPage", new EventHandler(OnAddPage)));
			this.mDesignerVerbs.Add(new DesignerVerb("Add CyDialogPage as child", new EventHandler(OnAddPageAsChild)));
			this.mDesignerVerbs.Add(new DesignerVerb("Remove CyDialogPage", new EventHandler(OnRemovePage)));

			// Set intial values
			mDesignerVerbs[2].Enabled = false;
			mMouseIsDown = false;
			mIsDragging = false;
			mDragNode = null;
			mDropTargetNode = null;
			// Placeholder far outside any client area until the first left-button press records a
			// real position.
			mMouseDownLocation = new Point(-10000, -10000);
		}
		#endregion

		#region (Overridden Properties)
		/// <summary>
		/// Every descendant page, depth-first with parents before children, so the designer treats
		/// the pages as belonging to the tree.
		/// </summary>
		public override ICollection AssociatedComponents
		{
			get
			{
				ArrayList components = new ArrayList();
				CyPageNode[] pagenodes = GetDescendingPageNodes(this.mDialogTree.RootPageNode);
				foreach (CyPageNode pagenode in pagenodes)
				{
					components.Add(pagenode.DialogPage);
				}
				return components;
			}
		}
		/// <summary>
		/// Gets the designer verbs.
		/// </summary>
		/// <remarks>This is the property that we inherit.</remarks>
		public override DesignerVerbCollection Verbs
		{
			get
			{
				return this.mDesignerVerbs;
			}
		}
		#endregion

		#region (Overridden Methods)
		/// <summary>
		/// Initializes the CyDialogTreeDesigner. The designer services are requested from the host.
		/// </summary>
		/// <param name="component">The comonent this Designer must design.</param>
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
			// Services and drag-drop are set up only when the control is a CyDialogTree.
			if (this.Control is CyDialogTree)
			{
				this.mDialogTree = (CyDialogTree)this.Control;
				this.mDialogTree.PageActivated += new CyDialogPageContainer.PageActivatedEventHandler(this.OnPageActivated);

				// Get the services
				this.mDesignerHost = (IDesignerHost)this.GetService(typeof(IDesignerHost));
				this.mSelectionService = (ISelectionService)this.GetService(typeof(ISelectionService));
				this.mToolboxService = (IToolboxService)this.GetService(typeof(IToolboxService));
				this.mMenuCommandService = (IMenuCommandService)this.GetService(typeof(IMenuCommandService));

				// Lets toolbox items be dropped onto the tree.
				this.mDialogTree.AllowDrop = true;
				this.EnableDragDrop(true);
			}
		}

		public override SelectionRules SelectionRules
		{
			get
			{
				//Make the control sizeable and movable.
				return SelectionRules.Moveable
					| SelectionRules.Visible
					| SelectionRules.TopSizeable
					| SelectionRules.BottomSizeable
					| SelectionRules.LeftSizeable
					| SelectionRules.RightSizeable;
			}
		}
		#endregion

		#region (Verb Callbacks)
		/// <summary>
		/// Adds a sibling of the selected node; with no selection, or a top-level selection whose
		/// Parent is null, the page goes into the tree's top-level collection.
		/// </summary>
		public void OnAddPage(object sender, EventArgs e)
		{
			string name = this.GenerateNewPageName();
			CyPageNode currentNode = this.mDialogTree.SelectedPageNode;
			CyPageNode addToNode = null;
			if (currentNode != null)
			{
				addToNode = currentNode.Parent;
			}

			// Get a new CyDialogPage, give it a name, and add it
			CyDialogPage newChild = this.mDesignerHost.CreateComponent(typeof(CyDialogPage), name) as CyDialogPage;
			newChild.Text = name;
			CyPageNode newPageNode = null;
			if (addToNode == null)
			{
				// Then we are looking at the root node
				newPageNode = this.mDialogTree.PageNodes.Add(newChild);
			}
			else
			{
				newPageNode = addToNode.PageNodes.Add(newChild);
			}
            this.mDialogTree.SelectedPageNode = newPageNode;
		}

		/// <summary>
		/// Adds the new page as the last child of the selected node, or at top level when nothing
		/// is selected.
		/// </summary>
		public void OnAddPageAsChild(object sender, EventArgs e)
		{
			string name = this.GenerateNewPageName();
			CyPageNode currentNode = this.mDialogTree.SelectedPageNode;

			// Get a new CyDialogPage, give it a name, and add it
			CyDialogPage newChild = this.mDesignerHost.CreateComponent(typeof(CyDialogPage), name) as CyDialogPage;
			newChild.Text = name;
			CyPageNode newPageNode = null;
			if (currentNode == null)
			{
				// Then we are looking at the root node
				newPageNode = this.mDialogTree.PageNodes.Add(newChild);
			}
			else
			{
				newPageNode = currentNode.PageNodes.Add(newChild);
			}
			this.mDialogTree.SelectedPageNode = newPageNode;
		}

		/// <summary>
		/// Destroys the pages of all descendants, then the node's own page, then detaches the node
		/// from its parent. The remove verb is enabled only while a node is selected.
		/// </summary>
		public void OnRemovePage(object sender, EventArgs e)
		{
			CyPageNode pageNode = this.mDialogTree.SelectedPageNode;

			//Detroy all descendants
			CyPageNode[] pageDescendants = GetDescendingPageNodes(pageNode);
			foreach (CyPageNode node in pageDescendants)
			{
				this.mDesignerHost.DestroyComponent(node.DialogPage);
			}
			//Detroy PageNode itself
			this.mDesignerHost.DestroyComponent(pageNode.DialogPage);
			pageNode.Parent.PageNodes.Remove(pageNode);
		}
		#endregion

		#region (CyDialogTree Callbacks)
		/// <summary>
		/// Verb availability depends on the selection, so it is refreshed whenever another page
		/// becomes active.
		/// </summary>
		public void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
		{
			this.UpdateMenuCommands();
		}
		#endregion

		#region (Drag & drop Methods)
		/// <summary>
		/// Returns <b>true</b> if the target node is a member of the drag nodes
		/// children collection.
		/// </summary>
		/// <param name="drag">Dragged node (the UltraTreeNode that initiated the drag).</param>
		/// <param name="target">Potential target (the UltraTreeNode that is under the mouse cursor).</param>
		/// <returns></returns>
		/// <remarks>
		/// 1. Checks the target nodes parent, if it is sucessful then we will check the
		/// success/failure of the target's parent node.
		/// 2. This function will return true if the drag node is anywhere in the target
		/// nodes lineage.
		/// </remarks>
		protected bool IsParent(UltraTreeNode drag, UltraTreeNode target)
		{
			// Walks up from target; true when drag is any ancestor of target, false at the top
			// level. A node is not treated as its own parent.
			if (target.Parent != null)
			{
				if (target.Parent == drag)
				{
					return true;
				}
				return IsParent(drag, target.Parent);
			}
			return false;
		}

		/// <summary>
		/// Moves dragPageNode within the tree. As a child it goes to index 0 of the target's
		/// children; otherwise it takes the target's current index in the target's parent
		/// collection.
		/// </summary>
		protected void DoDragDrop(CyPageNode dragPageNode, CyPageNode dropTargetNode, bool dropAsChild)
		{
			if ((dragPageNode == null) || (dropTargetNode == null))
			{
				return;
			}
            // Dropping a node onto itself does nothing.
            if (dragPageNode == dropTargetNode)
			{
				return;
			}
			else if (IsParent(dragPageNode.TreeNode, dropTargetNode.TreeNode))
			{
				MessageBox.Show("Cannot drop " + dragPageNode.Text + " onto " + dropTargetNode.Text + ".\n\n" +
					dragPageNode.Text + " is an ancestor of " + dropTargetNode.Text + ".",
					"Drag-drop error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}

            // Add to new tree
            int newIndex;
            CyPageNodeCollection newPageNodeCollection;
			if (dropAsChild)
			{
				newPageNodeCollection = dropTargetNode.PageNodes;
				newIndex = 0;
			}
			else
			{
				newPageNodeCollection = dropTargetNode.Parent.PageNodes;
				// The index is read before the dragged node is removed from its old collection.
				newIndex = dropTargetNode.Index;
			}

			// The node is detached first so it is never in two collections at once.
			dragPageNode.Parent.PageNodes.Remove(dragPageNode);
			dragPageNode.CollectionIndex = newIndex;
			newPageNodeCollection.Add(dragPageNode);
			this.mDialogTree.SelectedPageNode = dragPageNode;

			// Update CyDialogTre.PageNodes-property
			RaiseComponentChanging(TypeDescriptor.GetProperties(typeof(CyDialogTree))["PageNodes"]);
			RaiseComponentChanged(TypeDescriptor.GetProperties(typeof(CyDialogTree))["PageNodes"], null, null);
		}

		private void SelectDialogTree()
		{
			// Selects the tree only when it is not already selected, so no selection change is
			// raised for nothing.
			if (!this.mSelectionService.GetComponentSelected(this.mDialogTree))
			{
				ArrayList components = new ArrayList();
				components.Add(this.mDialogTree);
				this.mSelectionService.SetSelectedComponents(components, SelectionTypes.Replace);
			}
		}

		/// <summary>
		/// Handles CyDialogTree mouse message.
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			// Messages are intercepted only once the tree control has a handle, for both the inner
			// tree control and the container.
			if (this.mDialogTree.TreeControl.Created)
			{
				if (m.HWnd == this.mDialogTree.TreeControl.Handle || m.HWnd == this.mDialogTree.Handle)
				{
					switch (m.Msg)
					{
						case 0x201: // WM_LBUTTONDOWN
							IntPtr pos = m.LParam;
							// LParam holds the client x in its low 16 bits and y in its high 16
							// bits, e.g. 0x00200010 gives (16, 32).
							Point pt = new Point(pos.ToInt32());
							UltraTreeNode n = this.mDialogTree.TreeControl.GetNodeFromPoint(pt);
							SelectDialogTree();
							if (n != null)
							{
								this.mDialogTree.SelectPageNodeFrom(n);
								// The designer takes the click, so the expander has to be toggled
								// here.
								if (IsTreeNodeExpanderHit(pt))
								{
									// If node is expanded, then collapse it. If it
									// is collapsed, then expand it.
									n.Toggle();
								}
								mIsDragging = false;
								mMouseIsDown = true;
								// The drag source is the node the click has just selected.
								this.mDragNode = this.mDialogTree.SelectedPageNode;
								this.mMouseDownLocation = new Point(m.LParam.ToInt32());
							}
							// BaseWndProc passes the click directly to the control instead of
							// through the designer's own mouse handling.
							this.BaseWndProc(ref m);
							return;

						case 0x200: // WM_MOUSEMOVE
							if (mMouseIsDown)
							{
								if (this.mDragNode != null)
								{
									// Any movement away from the press point starts a drag; there
									// is no distance threshold.
									if (!this.mMouseDownLocation.Equals(new Point(m.LParam.ToInt32())))
									{
										mIsDragging = true;

										CyPageNode hitNode = this.mDialogTree.GetPageNodeAt(new Point(m.LParam.ToInt32()));
										// The highlight moves only when the node under the cursor
										// changes; a null hit clears it.
										if (hitNode != this.mDropTargetNode)
										{
											if (this.mDropTargetNode != null)
											{
												DropHilite(this.mDropTargetNode, false);
											}
											if (hitNode != null)
											{
												DropHilite(hitNode, true);
											}

											this.mDropTargetNode = hitNode;
										}
									}
								}
							}
							base.WndProc(ref m);
							return;

						case 0x202: // WM_LBUTTONUP
							if (mIsDragging)
							{
								IntPtr keyState = m.WParam;
								// Bit 0x8 of WParam is MK_CONTROL: with Ctrl held the node is
								// dropped as the target's first child, otherwise as its sibling.
								bool ctrlIsDown = ((keyState.ToInt32() & 0x8) != 0);
								DoDragDrop(this.mDragNode, this.mDropTargetNode, ctrlIsDown);

								if (this.mDropTargetNode != null)
								{
									DropHilite(this.mDropTargetNode, false);
								}
							}
							// Drag state is reset on every left-button release, whether or not a
							// drag happened.
							mMouseIsDown = false;
							mIsDragging = false;
							this.mDragNode = null;
							this.mDropTargetNode = null;
							base.WndProc(ref m);
							return;

						case 0x204: // WM_RBUTTONDOWN
							this.BaseWndProc(ref m);
							return;
						case 0x205: // WM_RBUTTONUP
							// pt and n are the locals declared in the WM_LBUTTONDOWN section;
							// switch sections share one scope.
							pt = new Point(m.LParam.ToInt32());
							Point screenPos = this.mDialogTree.PointToScreen(pt);
							n = this.mDialogTree.TreeControl.GetNodeFromPoint(pt);
							// The node under the cursor is selected before the menu opens, so the
							// verbs act on it.
							this.mDialogTree.SelectPageNodeFrom(n);
							SelectDialogTree();
							// Shows the standard selection menu, which carries this designer's
							// verbs, at screen coordinates.
							this.mMenuCommandService.ShowContextMenu(MenuCommands.SelectionMenu, screenPos.X, screenPos.Y);
							this.BaseWndProc(ref m);
							return;
						default:
							base.WndProc(ref m);
							return;
					}
				}
			}
			base.WndProc(ref m);
		}

		protected void SelectPage(CyPageNode page)
		{
			object[] components = { page.DialogPage };
			this.mSelectionService.SetSelectedComponents(components, SelectionTypes.Replace);
		}

		protected void UpdateMenuCommands()
		{
			CyPageNode pagenode = this.mDialogTree.SelectedPageNode;
			// MenuCommands[0] = Add page
			// MenuCommands[1] = Add child
			// MenuCommands[2] = Remove page

			if (pagenode == null)
			{
				//It is the RootNode => Cannot add to or remove this node
				Verbs[0].Enabled = true;
				Verbs[1].Enabled = false;
				Verbs[2].Enabled = false;
				return;
			}

			Verbs[0].Enabled = true;
			Verbs[1].Enabled = true;
			Verbs[2].Enabled = true;
		}

		/// <summary>
		/// Returning true sends mouse messages at this screen point to the control instead of the
		/// designer; only the tree control's area qualifies.
		/// </summary>
		protected override bool GetHitTest(Point point)
		{
			// Convert to client coords
			Point pos = this.mDialogTree.TreeControl.PointToClient(point);
			// Decide if we contain this mouse position
			return this.mDialogTree.TreeControl.Bounds.Contains(pos);
		}

		protected override void OnDragDrop(DragEventArgs de)
		{
			base.OnDragDrop(de);
			// A toolbox drop creates a new page; where it goes depends on the node last hovered in
			// OnDragOver.
			if (this.mToolboxService.IsToolboxItem(de.Data, this.mDesignerHost))
			{
				// We can add a CyDialogPage, CyPanelPage, CyGroupBoxPage or CyTabPage,
				// which means the drop location can specify the treenode where we will insert.
				CyPageNodeCollection addToNodeCollection = null;
				// A drop outside any node adds the page at top level.
				if (mDragOverNode == null)
				{
					addToNodeCollection = this.mDialogTree.PageNodes;
				}
				else
				{
                    // KeyState bit 0x8 is the Ctrl key: Ctrl adds the page as a child of the
                    // hovered node, otherwise into the hovered node's own collection.
                    bool ctrlIsDown = ((de.KeyState & 0x8) != 0);
					if (ctrlIsDown)
					{
						// Add as child
						addToNodeCollection = mDragOverNode.PageNodes;
					}
					else
					{
						// Replace at same level
						addToNodeCollection = mDragOverNode.Parent.PageNodes;
					}

					// Remove drop hilite, changing it to the extracted version
					DropHilite(mDragOverNode, false);
				}

				// Turn this toolbox item data into an IComponent
				ToolboxItem item = this.mToolboxService.DeserializeToolboxItem(de.Data, this.mDesignerHost);
				// A type that cannot be resolved comes back null, fails IsAssignableFrom and ends
				// at the first message.
				Type type = System.Type.GetType(item.TypeName);
				if (!typeof(CyDialogPage).IsAssignableFrom(type))
				{
					MessageBox.Show("You can only add classes that derive from CyDialogPage to the CyDialogTree.");
					return;
				}
				else if (typeof(CySharedDialogPage).IsAssignableFrom(type))
				{
					MessageBox.Show("You cannot add classes that derive from CySharedDialogPage to the CyDialogTree at design-time.");
					return;
				}

				// Get a new CyDialogPage, give it a name, and add it
				string name = this.GenerateNewPageName();
				IComponent component = mDesignerHost.CreateComponent(type, name);
				CyDialogPage newChild = component as CyDialogPage;
				newChild.Text = name;

				CyPageNode newPageNode = addToNodeCollection.Add(newChild);
                this.mDialogTree.SelectedPageNode = newPageNode;

				// Tell the ToolboxService that we've used the ToolboxItem that was
				// dragged onto the designer.
				mToolboxService.SelectedToolboxItemUsed();

				// Update CyDialogTree.PageNodes-property
				RaiseComponentChanging(TypeDescriptor.GetProperties(typeof(CyDialogTree))["PageNodes"]);
				RaiseComponentChanged(TypeDescriptor.GetProperties(typeof(CyDialogTree))["PageNodes"], null, null);
			}

			// Make sure we clear this reference - otherwise, we might not update colors
			mDragOverNode = null;
		}

		protected override void OnDragEnter(DragEventArgs de)
		{
			// We can add a CyDialogPage, CyPanelPage, CyGroupBoxPage or CyTabPage.
			base.OnDragEnter(de);
			IDataObject deData = de.Data;

			// Copy marks the drag as accepted and None as refused.
			if (!this.mToolboxService.IsToolboxItem(deData))
			{
				// Nope, we are not interested in this object
				de.Effect = DragDropEffects.None;
				return;
			}

			// Convert this toolbox item into a Type object
			ToolboxItem tbi = this.mToolboxService.DeserializeToolboxItem(deData);
			Type type = System.Type.GetType(tbi.TypeName);
			if (type == null)
			{
				de.Effect = DragDropEffects.None;
				return;
			}
			// Same acceptance rule as the drop handler: a CyDialogPage that is not a
			// CySharedDialogPage.
			if (typeof(CyDialogPage).IsAssignableFrom(type) &&
				!typeof(CySharedDialogPage).IsAssignableFrom(type))
			{
				//We are interested in this object
				de.Effect = DragDropEffects.Copy;
				return;
			}

			// Nope, we are not interested in this object
			de.Effect = DragDropEffects.None;
		}

		protected override void OnDragOver(DragEventArgs de)
		{
			// We can insert after or as child at a certain node
			// We must visually display where we will drop the toolboxitem.
			// We have to use TreeNode.BackColor and TreeNode.ForeColor for this.
			// First, we must calculate at which node we are currently.
			base.OnDragOver(de);
			// de.X and de.Y are screen coordinates and are converted to tree client coordinates.
			Point clientPoint = this.mDialogTree.TreeControl.PointToClient(new Point(de.X, de.Y));
			CyPageNode newDragOverNode = this.mDialogTree.GetPageNodeAt(clientPoint);

			// If we are allowed to change it
			if (newDragOverNode != mDragOverNode)
			{
				// Color new node
				if (newDragOverNode != null)
				{
					DropHilite(newDragOverNode, true);
				}
				// unColor old node
				if (mDragOverNode != null)
				{
					DropHilite(mDragOverNode, false);
				}
			}

			// Stored even when null, so a drop outside any node goes to top level.
			this.mDragOverNode = newDragOverNode;
		}

		protected void DropHilite(CyPageNode pageNode, bool hilite)
		{
			// Page nodes without a tree node are ignored.
			if (pageNode.TreeNode != null)
			{
				if (hilite)
				{
					// Hilite
					pageNode.TreeNode.Override.NodeAppearance.BackColor = SystemColors.Highlight;
					pageNode.TreeNode.Override.NodeAppearance.ForeColor = SystemColors.HighlightText;
				}
				else
				{
					// Unhilite
					pageNode.TreeNode.Override.NodeAppearance.BackColor = this.mDialogTree.TreeControl.BackColor;
					pageNode.TreeNode.Override.NodeAppearance.ForeColor = this.mDialogTree.TreeControl.ForeColor;
				}
			}
		}

        /// <summary>
        /// Tries dlgPage1, dlgPage2 and so on, returning the first name with no existing reference;
        /// with only dlgPage2 present, dlgPage1 is returned.
        /// </summary>
        protected string GenerateNewPageName()
		{
			// Go thru and create a new child type of CyDialogPage
			int i = 1;
			bool typeExists = false;
			IReferenceService refService = this.GetService(typeof(IReferenceService)) as IReferenceService;
			string name = String.Empty;
			do
			{
                name = "dlgPage" + i;
                typeExists = refService.GetReference(name) != null;
				i++;
			}
			while (typeExists);
			return name;
		}

		[Flags]
		private enum NodePart
		{
			/// <summary>
			/// Nowhere
			/// </summary>
			Nowhere =                    0x00000001,
			/// <summary>
			/// Item (excluding check box if any), combination of OnItemButton, OnItemIcon,
			/// OnItemIndent, OnItemLabel, OnItemStateIcon and OnItemRight flags.
			/// </summary>
			OnItem =		             0x00000046,
			/// <summary>
			/// On item expansion button (i.e. plus/minus sign)
			/// </summary>
			OnItemButton =               0x00000010,
			/// <summary>
			/// On item image
			/// </summary>
			/// <remarks>If there are per-level images (5.1 and above) then those will have this flag</remarks>
			OnItemIcon =                 0x00000002,
			/// <summary>
			/// Area within item that indents the item  (i.e. area between item left border and image)
			/// </summary>
			OnItemIndent =        	     0x00000008,
			/// <summary>
			/// On item's label
			/// </summary>
			OnItemLabel =                0x00000004,
			/// <summary>
			/// On item state image
			/// </summary>
			OnItemStateIcon =            0x00000040,
			/// <summary>
			/// Right of last item
			/// </summary>
			OnItemRight =                0x00000020,

			/// <summary>
			/// Above client area
			/// </summary>
			Above =       			     0x00000100,
			/// <summary>
			/// Below client area
			/// </summary>
			Below =						 0x00000200,
			/// <summary>
			/// To the right of the client area
			/// </summary>
			ToRight =                    0x00000400,
			/// <summary>
			/// To the left of the client area
			/// </summary>
			ToLeft =                     0x00000800,
		}

		/// <summary>
		/// Flat list of all descendants, parents before children, without the ancestor itself;
		/// empty when it has no children.
		/// </summary>
		private CyPageNode[] GetDescendingPageNodes(CyPageNode ancestor)
		{
			ArrayList pageNodes = new ArrayList();
			GetDescendingPageNodes(ancestor, pageNodes);
			CyPageNode[] pageNodesArray = new CyPageNode[pageNodes.Count];
			pageNodes.CopyTo(pageNodesArray);
			return pageNodesArray;
		}
		private void GetDescendingPageNodes(CyPageNode ancestor, ArrayList addTo)
		{
			foreach (CyPageNode pageNode in ancestor.PageNodes)
			{
				addTo.Add(pageNode);
				GetDescendingPageNodes(pageNode, addTo);
			}
		}
		/// <summary>
		/// Only refreshes verb states; the menu itself is opened from WndProc on right-button
		/// release.
		/// </summary>
		protected override void OnContextMenu(int x, int y)
		{
			this.UpdateMenuCommands();
		}
        /// <summary>
        /// Native TVM_HITTEST on the tree control; location is in client coordinates and the result
        /// is true only on a plus/minus button.
        /// </summary>
        private bool IsTreeNodeExpanderHit(Point location)
        {
            User32Api.TVHITTESTINFO info = new User32Api.TVHITTESTINFO();
            info.pt.x = location.X;
            info.pt.y = location.Y;
            User32Api.SendMessage(this.mDialogTree.TreeControl.Handle, User32Api.TVM_HITTEST, 0, ref info);
            return (info.flags & User32Api.TVHT_ONITEMBUTTON) != 0;
        }
		#endregion
	}
}
