using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinTree;
using Brivelin.CyGUI.Base.Design;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Base
{
  /// <summary>
  /// A UserControl tree that is used for CyDialog navigation.
  /// </summary>
  [DesignTimeVisible(true),
   DesignerSerializer(typeof(CyDialogTreeSerializer), typeof(CodeDomSerializer)),
   Designer(typeof(CyDialogTreeDesigner))]
   [DefaultEvent("PageDeactivating")]
  public class CyDialogTree : CyDialogPageContainer
  {
    #region Construction and Destruction

    /// <summary>
    /// Constructs a new instance of a <see cref="CyDialogTree"/>.
    /// </summary>
    public CyDialogTree() :
      base()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    #endregion

    #region Class Properties

    /// <summary>
    /// Gets or sets the currently selected page node.
    /// </summary>
    [Browsable(false)]
    public override CyPageNode SelectedPageNode
    {
      get
      {
        // Only the first selected tree node counts; with no selection the getter returns null
        // instead of looking up the table.
        UltraTreeNode selectedTreeNode =
          (this.treeView.SelectedNodes.Count > 0)
          ? this.treeView.SelectedNodes[0]
          : null;
        if (selectedTreeNode == null)
        {
          return null;
        }

        // The cast assumes every tree node was registered in pageNodeTable when it was inserted; a
        // node missing from the table yields null.
        CyPageNode selectedPageNode =
          (CyPageNode)this.pageNodeTable[selectedTreeNode];
        return selectedPageNode;
      }
      set
      {
        CyPageNode selectedPageNode = value;
        // While the parent dialog is hidden the node is flagged forceSelected, so the choice is
        // remembered for when the dialog is shown.
        if (value != null &&
            this.ParentPageDialog != null &&
            !this.ParentPageDialog.Visible)
        {
          value.forceSelected = true;
        }

        // DoSelectPage runs the deactivating and activating events first; the tree selection
        // changes only if no handler cancelled.
        bool cancel = this.DoSelectPage(selectedPageNode);
        if (!cancel)
        {
          // The lock makes OnBeforeTreeNodeSelected skip its handling, so clearing and reselecting
          // here does not start a second page change.
          this.selectionLocked = true;
          this.treeView.SelectedNodes.Clear();
          if (value != null)
          {
            value.TreeNode.Selected = true;
          }

          this.selectionLocked = false;
        }
      }
    }

    /// <summary>
    /// Gets the page header.
    /// </summary>
    [Browsable(false)]
    public override CyPageHeader PageHeader
    {
      get
      {
        return this.pageTitleLabel;
      }
    }

    /// <summary>
    /// Gets or sets the default image for all nodes.
    /// </summary>
    [
      Category("Behavior"),
      Description("The default image for all nodes."),
      DefaultValue(null)
    ]
    public Image
    Image
    {
      get
      {
        return (Image)this.treeView.Override.NodeAppearance.Image;
      }

      set
      {
        this.treeView.Override.NodeAppearance.Image = value;
      }
    }

    /// <summary>
    /// Gets or sets the indentation of child nodes. Determines the amount (in
    /// pixels) by which child nodes are indented relative to their parents.
    /// </summary>
    [
      Description("The indentation of child nodes in pixels"),
      Category("Behavior")
    ]
    public int
    Indent
    {
      get
      {
        return this.treeView.Indent;
      }

      set
      {
        this.treeView.Indent = value;
      }
    }

    /// <summary>
    /// Gets or sets the default image for selected nodes.
    /// </summary>
    [
      Category("Behavior"),
      Description("The default image for selected nodes."),
      DefaultValue(null)
    ]
    public Image
    SelectedImage
    {
      get
      {
        return (Image)this.treeView.Override.SelectedNodeAppearance.Image;
      }

      set
      {
        this.treeView.Override.SelectedNodeAppearance.Image = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to display lines between nodes
    /// for the <see cref="CyDialogTree"/>.
    /// </summary>
    [
      Description(
        "Indicates whether lines are displayed between " +
        "sibling nodes and between parent and child nodes"),
      Category("Behavior")
    ]
    public bool
    ShowLines
    {
      get
      {
        return this.treeView.ShowLines;
      }

      set
      {
        this.treeView.ShowLines = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to display lines between root
    /// nodes.
    /// </summary>
    [
      Category("Behavior"),
      Description("Indicates whether lines are displayed between root nodes")
    ]
    public bool
    ShowRootLines
    {
      get
      {
        return this.treeView.ShowRootLines;
      }

      set
      {
        this.treeView.ShowRootLines = value;
      }
    }

    internal UltraTree treeViewInternal
    {
      get
      {
        return this.treeView;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to automatically ensure only
    /// leaf nodes are selectable.
    /// </summary>
    [
      Description("Ensure that only leaf nodes can be selected.")
      , DefaultValue(false)
      , Category("Behavior")
    ]
    public bool
    AutoNavigate
    {
      get
      {
        return autoNavigate;
      }

      set
      {
        this.autoNavigate = value;

        // Turning auto-navigation off clears the image list and the per-node folder and arrow
        // images.
        if (!value)
        {
          this.ImageList = null;
          foreach (UltraTreeNode treeNode in this.treeView.Nodes)
          {
            UpdateTreeNodeImage(treeNode);
            UpdateChildrenImages(treeNode);
          }
        }
        else
        {
          // Turning it on collapses the branches beside the current selection so that only its
          // ancestor path stays open, then swaps in the folder and arrow images and hides the
          // lines.
          if (this.SelectedPageNode != null)
          {
            this.ExpandAncestorsAndCollapseSiblingsOfNode(
              this.SelectedPageNode.TreeNode);
          }

          UpdateNodes();
          this.ShowLines = false;
          this.ShowRootLines = false;
        }
      }
    }

    /// <summary>
    /// Gets or sets value indication whether the page header should be visible.
    /// </summary>
    [Category("Appearance"), DefaultValue(true)]
    public bool
    PageHeaderVisible
    {
      get
      {
        return pageTitleLabel.Visible;
      }

      set
      {
        pageTitleLabel.Visible = value;
      }
    }

    /// <summary>
    /// Gets or sets the distance from the left edge of the dialog where the
    /// splitter should appear.
    /// </summary>
    [Category("Appearance")]
    public int
    SplitterLeft
    {
      get
      {
        return this.splitter.Left;
      }

      set
      {
        // The tree width and the splitter position are set to the same value, so the page area
        // starts just right of the splitter.
        this.treeView.Width = value;
        this.splitter.Left = value;
        this.ResizePageContainer();
      }
    }

    /// <summary>
    /// Gets or sets the color of the splitter bar that appears between the
    /// <see cref="T:Brivelin.CyGUI.Base.CyDialogTree"/> and the panel it
    /// contains.
    /// </summary>
    [Category("Appearance")]
    public Color
    SplitterColor
    {
      get
      {
        return this.splitter.BackColor;
      }

      set
      {
        this.splitter.BackColor = value;
      }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// This is the core of this class. It displays the customizer page for a
    /// given page node instance after checking that properties are valid.
    /// </summary>
    /// <param name="newPageNode">The page node to display its page for.</param>
    /// <returns>
    /// False if the next page was selected successfully else true.
    /// </returns>
    protected bool
    DoSelectPage(CyPageNode newPageNode)
    {
      // With auto-navigation on, choosing a node that has children redirects to a leaf under it.
      // This call returns true ("cancelled") because the redirected selection re-enters through
      // SelectTreeNode and does the real page change.
      if (this.autoNavigate &&
          newPageNode != null &&
          newPageNode.TreeNode.Nodes.Count > 0
         )
      {
        // Auto navigate. Ensure that a leaf node is always selected.
        newPageNode = this.FindNextLeafPrimary(newPageNode.TreeNode);
        this.SelectTreeNode(newPageNode.TreeNode);

        return true;
      }

      var oldPageNode = this.SelectedPageNode;             // Current page node.
      var e = new CyPageSelectionEventArgs(oldPageNode, newPageNode); // Event args
      // Several nodes can share one DialogPage. In that case the page is neither hidden nor shown
      // again, only reactivated for the new node.
      bool samePage = false; // Is either old or new page shared?
      if (oldPageNode != null && newPageNode != null)
      {
        samePage = oldPageNode.DialogPage == newPageNode.DialogPage;
      }

      // Fire the two page deactivating events.
      this.FirePageDeactivating(e);
      // The container event fires before the page's own handler, and both share one args object,
      // so either can set Cancel.
      if (oldPageNode != null)
      {
        oldPageNode.DialogPage.OnPageDeactivating(this, e);
      }

      // If either event indicated an abort, return true.
      if (e.Cancel)
      {
        // Abort if page is changing.
        return true;
      }

      // Indicate we are going to change pages.
      ISupportPreInitialize supportsPreInitialize = null;
      if (newPageNode != null)
      {
        supportsPreInitialize = newPageNode.DialogPage as ISupportPreInitialize;
      }

      // A pre-initialized page gets its deferred initialization and the dialog's configuration
      // before its activating event sees it. This assumes ParentPageDialog is set.
      if (supportsPreInitialize != null && supportsPreInitialize.PreInitialized)
      {
        supportsPreInitialize.PostInitialize();
        newPageNode.DialogPage.OnInitializeDialog(this.ParentPageDialog.initEventArgs);
        newPageNode.DialogPage.ApplySettings(this.ParentPageDialog.Configuration);
      }

      FirePageActivating(e);
      if (newPageNode != null)
      {
        newPageNode.DialogPage.OnPageActivating(this, e);
      }

      // If either event indicated an abort, return true.
      if (e.Cancel)
      {
        return true;
      }

      // Turn off events from the tree while we're changing states.
      this.selectionLocked = true;

      // Ensure the tree reflects the new selection.
      if (newPageNode != null && newPageNode.TreeNode != null &&
          !newPageNode.TreeNode.Selected)
      {
        // The tree is updated under the selection lock, so the BeforeSelect handler returns early
        // and does not recurse into DoSelectPage.
        this.treeView.SelectedNodes.Clear();
        newPageNode.TreeNode.Selected = true;
      }

      this.selectionLocked = false;

      // Hide the previous page, if it was different.
      if (oldPageNode != null && !samePage)
      {
        // The order matters: the old page is hidden, then the deactivated events fire, then the
        // new page is shown and the activated events fire.
        oldPageNode.DialogPage.Hide();
      }

      // Fire the two page deactivated events.
      FirePageDeactivated(e);
      if (oldPageNode != null)
      {
        oldPageNode.DialogPage.OnPageDeactivated(this, e);
      }

      // Show next page
      if (newPageNode != null && !samePage)
      {
        this.ShowPageNode(newPageNode);
      }

      if (newPageNode != null)
      {
        // A shared page is told which node instance it now stands for before its activated event
        // fires.
        if (newPageNode.IsShared)
        {
          var sharedPage = newPageNode.DialogPage as CySharedDialogPage;
          if (sharedPage != null)
          {
            sharedPage.OnPageInstanceChanged(newPageNode);
          }
        }

        newPageNode.DialogPage.OnPageActivated(this, e);
        this.pageTitleLabel.Text = newPageNode.Text;
      }
      else
      {
        this.pageTitleLabel.Text = String.Empty;
      }

      FirePageActivated(e);

      return false;
    }

    /// <summary>
    /// Resize a page to fit in the page container.
    /// </summary>
    /// <param name="page">The page to be resized.</param>
    protected void ResizePage(CyDialogPage page)
    {
      Point pageLocation = this.pageContainer.Location;
      // The page sits one pixel below the title header, measured inside the page container.
      pageLocation.Y += this.pageTitleLabel.Bottom + 1;

      Size pageSize = new Size();
      pageSize.Width = this.pageContainer.Width;
      // The height is the control's full height minus the header bottom and the one-pixel gap.
      pageSize.Height = this.Height - this.pageTitleLabel.Bottom - 1;

      page.Location = pageLocation;
      page.Size = pageSize;
    }

    /// <summary>
    /// Indicates whether the splitter color differs from the default color.
    /// </summary>
    public bool
    ShouldSerializeSplitterColor()
    {
      // DarkGray is treated as the default that the designer does not serialize, even though the
      // designer code sets AppWorkspace.
      return this.splitter.BackColor != Color.DarkGray;
    }

    /// <summary>
    /// Resets splitter color to default color.
    /// </summary>
    public void
    ResetSplitterColor()
    {
      this.splitter.BackColor = Color.DarkGray;
    }

    /// <summary>
    /// Return the page nodes ordered in order of tree appearance.
    /// </summary>
    protected virtual CyPageNode[] GetOrderedPageNodes()
    {
      // Depth-first pre-order, with each parent before its children, which is the order in which
      // the tree shows them.
      var orderedNodes = new ArrayList();
      foreach (CyPageNode pageNode in this.PageNodes)
      {
        GetOrderedNodes(pageNode, orderedNodes);
      }

      var pageNodes = new CyPageNode[orderedNodes.Count];
      orderedNodes.CopyTo(pageNodes);

      return pageNodes;
    }

    /// <summary>
    /// Return the page node whose bounds intersect a given point.
    /// </summary>
    public CyPageNode
    GetPageNodeAt(Point pnt)
    {
      var nodeAtPoint = this.treeView.GetNodeFromPoint(pnt);
      if (nodeAtPoint == null)
      {
        return null;
      }

      return this.pageNodeTable[nodeAtPoint] as CyPageNode;
    }
    #endregion

    #region Private Methods

    private void
    OnDialogPageTabOut(object sender, CyPageTabOutEventArgs e)
    {
      // The sender is the page node whose page raised the tab-out, not the page control itself.
      var pageNode = this.GetNextPageNode((CyPageNode)sender, e.Forward);

      if (pageNode != null)
      {
        // Selecting through the property runs the full, cancellable page change before focus is
        // placed on the first or last control.
        this.SelectedPageNode = pageNode;
        pageNode.DialogPage.Select();

        // Tabbing forward lands on the page's first control and tabbing backward on its last; with
        // no such control the tab-out is reported as failed.
        var boundaryControl = this.GetBoundaryControl(pageNode.DialogPage, e.Forward);

        if (boundaryControl != null)
        {
          pageNode.DialogPage.ActiveControl = boundaryControl;
          e.Success = true;
        }
        else
        {
          e.Success = false;
        }
      }
      else
      {
        e.Success = false;
      }
    }

    internal void
    SelectTreeNode(UltraTreeNode treeNode)
    {
      this.treeView.SelectedNodes.Clear();
      treeNode.Selected = true;
    }

    internal CyPageNode
    FindNextLeafPrimary(UltraTreeNode treeNode)
    {
      UltraTreeNode leafTreeNode;
      CyPageNode leafPageNode;

      // Find first node that is a leaf.
      foreach (UltraTreeNode childTreeNode in treeNode.Nodes)
      {
        if (childTreeNode.Nodes.Count == 0)
        {
          leafPageNode =
            (CyPageNode)this.pageNodeTable[childTreeNode];
          return leafPageNode;
        }
        else
        {
          leafPageNode = this.FindNextLeafPrimary(childTreeNode);
          return leafPageNode;
        }
      }

      // All children are parents, so get the node whose children we just
      // checked.
      leafPageNode = (CyPageNode)this.pageNodeTable[treeNode];
      return leafPageNode;
    }

    internal void
    UpdateNodes()
    {
      if (!autoNavigate)
      {
        return;
      }

      foreach (UltraTreeNode treeNode in this.treeView.Nodes)
      {
        UpdateTreeNodeImage(treeNode);
        UpdateChildrenImages(treeNode);
      }
    }

    internal void
    UpdateChildrenImages(UltraTreeNode treeNode)
    {
      foreach (UltraTreeNode childNode in treeNode.Nodes)
      {
        UpdateTreeNodeImage(childNode);
        UpdateChildrenImages(childNode);
      }
    }

    internal void
    UpdateTreeNodeImage(UltraTreeNode treeNode)
    {
      if (!this.autoNavigate)
      {
        // When not auto-navigating, the per-node images are cleared so the tree's default images
        // apply.
        treeNode.Override.NodeAppearance.Image = null;
        treeNode.Override.SelectedNodeAppearance.Image = null;
      }
      else if (treeNode.Nodes.Count == 0)
      {
        treeNode.Override.NodeAppearance.Image = blank;
        treeNode.Override.SelectedNodeAppearance.Image = arrow;
      }
      else if (treeNode.Expanded)
      {
        treeNode.Override.NodeAppearance.Image = open;
        treeNode.Override.SelectedNodeAppearance.Image = open;
      }
      else
      {
        treeNode.Override.NodeAppearance.Image = closed;
        treeNode.Override.SelectedNodeAppearance.Image = closed;
      }
    }

    internal void
    ExpandAncestorsAndCollapseSiblingsOfNode(UltraTreeNode expandNode)
    {
      // For a root node the siblings are the tree's top-level nodes.
      TreeNodesCollection treeNodes =
        (expandNode.Parent == null)
        ? this.treeView.Nodes
        : expandNode.Parent.Nodes;

      // Collapse all siblings of expandNode that have children.
      foreach (UltraTreeNode sibling in treeNodes)
      {
        // Leaf siblings are skipped because there is nothing to collapse.
        if (!sibling.Equals(expandNode) && sibling.Nodes.Count > 0)
        {
          sibling.CollapseAll();
        }
      }

      // Repeat for the ancestors of expandNode.
      if (expandNode.Parent != null)
      {
        this.ExpandAncestorsAndCollapseSiblingsOfNode(expandNode.Parent);
      }
    }

    private void
    GetOrderedNodes(CyPageNode pageNode, ArrayList pageNodes)
    {
      pageNodes.Add(pageNode);
      foreach (CyPageNode childPageNode in pageNode.PageNodes)
      {
        this.GetOrderedNodes(childPageNode, pageNodes);
      }
    }

    /// <summary>
    /// Get the next CyPageNode in the order of the CyDialogTree.
    /// </summary>
    /// <remarks>
    /// This is intended to be used by a <see cref="CyDialogPage"/> when the Tab
    /// key or Shift-Tab is pressed and focus is on the last or first logical
    /// <see cref="Control"/> of the <see cref="CyDialogPage"/>, respectively.
    /// </remarks>
    private CyPageNode
    GetNextPageNode(CyPageNode pageNode, bool forward)
    {
      var pageNodes = this.GetOrderedPageNodes();
      CyPageNode prevPageNode = null;

      // For a list A,B,C and the node B: backward returns A and forward returns C. At the ends it
      // returns null, and it also returns null when the node is not in the list.
      for (int i = 0; i < pageNodes.Length; ++i)
      {
        var nextCandidatePageNode = prevPageNode;
        var candidatePageNode = pageNodes[i];
        prevPageNode = candidatePageNode;
        CyPageNode postCandidatePageNode;
        if (i < pageNodes.Length - 1)
        {
          postCandidatePageNode = pageNodes[i + 1];
        }
        else
        {
          postCandidatePageNode = null;
        }

        if (candidatePageNode == pageNode)
        {
          if (!forward)
          {
            return nextCandidatePageNode;
          }
          else
          {
            return postCandidatePageNode;
          }
        }
      }

      return null;
    }

    internal override void
    AddUIControl
    (
      CyPageNode parentPageNode,
      CyPageNode pageNode
    )
    {
      int index = pageNode.Index;
      TreeNodesCollection treeNodes;

      // A node under the root collection goes into the tree's top level. Before the tree exists,
      // or before the parent has its tree node, insertion is skipped.
      if (parentPageNode == this.rootPageNode)
      {
        if (this.treeView == null)
        {
          return;
        }

        treeNodes = this.treeView.Nodes;
      }
      else
      {
        if (parentPageNode.TreeNode == null)
        {
          return;
        }

        treeNodes = parentPageNode.TreeNode.Nodes;
      }

      // An index of -1 means append at the end.
      if (index == -1)
      {
        index = treeNodes.Count;
      }

      // A GUID key keeps the tree node keys unique even when page texts repeat.
      var apnew = new UltraTreeNode(Guid.NewGuid().ToString(), pageNode.Text);
      if (pageNode.TreeImage != null)
      {
        apnew.LeftImages.Add(pageNode.TreeImage);
      }

      if (pageNode.DialogPage != null)
      {
        apnew.Override.NodeStyle = (pageNode.DialogPage.IsCheckable
                                    ? NodeStyle.CheckBox
                                    : NodeStyle.Standard);
        apnew.CheckedState =
          (CheckState)(pageNode.DialogPage.IsChecked
                       ? CheckState.Checked
                       : CheckState.Unchecked);
      }

      treeNodes.Insert(index, apnew);
      pageNode.TreeNode = apnew;
      // The table maps tree nodes back to page nodes, and every selection and event lookup uses
      // it.
      this.pageNodeTable[pageNode.TreeNode] = pageNode;

      if (pageNode.IsShared)
      {
        // Each shared node gets its own instance of the shared page type, created after the tree
        // node exists.
        pageNode.PageInstance = this.GetSharedTreeListPage(pageNode.SharedPageType);
      }

      // This subscription is undone in OnPageNodeRemoved so that a removed page no longer moves
      // focus between pages.
      pageNode.DialogPage.TabOut += this.OnDialogPageTabOut;
    }

    private void
    RemoveTreeNode(UltraTreeNode treeNode, TreeNodesCollection treeNodes)
    {
      // The tree node may sit at any depth, so it is searched for recursively through the nested
      // collections.
      if (treeNodes.Contains(treeNode))
      {
        treeNodes.Remove(treeNode);
      }
      else
      {
        foreach (UltraTreeNode childTreeNode in treeNodes)
        {
          if (childTreeNode.HasNodes)
          {
            this.RemoveTreeNode(treeNode, childTreeNode.Nodes);
          }
        }
      }
    }

    internal override void
    RemoveUIControl(CyPageNode pageNode)
    {
      this.pageNodeTable.Remove(pageNode.TreeNode);
      if (pageNode.TreeNode.Control != null)
      {
        this.RemoveTreeNode(pageNode.TreeNode,
          pageNode.TreeNode.Control.Nodes);
      }

      pageNode.TreeNode = null;
      pageNode.DialogPage.TabOut -= this.OnDialogPageTabOut;
    }

    internal override void
    InitializeLayout()
    {
      this.treeView.ExpandAll();

      var treeBounds = this.GetTreeViewBoundingBox();
      // The tree width follows its content once expanded, capped at 256 pixels.
      this.treeView.Width = (treeBounds.Width < 256) ? treeBounds.Width : 256;
    }

    internal override void
    AdjustLayout()
    {
      //Determine new dimensions we would like the dialog to be.
      Size adjustedSize = this.GetMaxPageExtent();
      // The dialog is sized to the largest page, plus the tree, the splitter and the header
      // height.
      adjustedSize.Width += this.treeView.Width;
      adjustedSize.Width += this.splitter.Width;
      adjustedSize.Height += this.pageTitleLabel.Height;

      this.Size = adjustedSize;
    }

    private void
    ResizePageContainer()
    {
      // The page container starts one pixel right of the splitter and fills the remaining width.
      this.pageContainer.Left = this.splitter.Right + 1;
      this.pageContainer.Width = this.Width - this.splitter.Right - 1;

      foreach (Control c in this.Controls)
      {
        if (c is CyDialogPage)
        {
          this.ResizePage((CyDialogPage)c);
        }
      }
    }

    /// <summary>
    /// Finds the minimum boundary rectangle needed for the current treeView.
    /// </summary>
    private Rectangle
    GetTreeViewBoundingBox()
    {
      int width = 0;
      int height = 0;

      foreach (UltraTreeNode treeNode in this.treeView.Nodes)
      {
        this.GetLargestBounds(treeNode, ref width, ref height);
      }

      // Four pixels are added to the widest node's right edge as a margin.
      return new Rectangle(0, 0, width + 4, height);
    }

    private void
    GetLargestBounds
    (
      UltraTreeNode node,
      ref int width,
      ref int height
    )
    {
      if (height < node.Bounds.Bottom)
      {
        height = node.Bounds.Bottom;
      }

      if (width < node.Bounds.Right)
      {
        width = node.Bounds.Right;
      }

      foreach (UltraTreeNode childNode in node.Nodes)
      {
        this.GetLargestBounds(childNode, ref width, ref height);
      }
    }

    private void
    OnBeforeTreeNodeSelected(object sender, BeforeSelectEventArgs e)
    {
      // Ignore the event if the tree selection is locked.
      if (this.selectionLocked)
      {
        // This early return also skips auto-navigation collapsing for selections made in code
        // under the lock.
        e.Cancel = false;
        return;
      }

      // Get the user's selected page node.
      if (e.NewSelections.Count == 0)
      {
        //PreSelect code auto-selects first node, so we would step on it.
        return;
      }

      var newPageNode = (CyPageNode)this.pageNodeTable[e.NewSelections[0]];

      // If a page is selected, go to it.
      e.Cancel = this.DoSelectPage(newPageNode);

      // Select/Deselect with AutoNavigate.
      if (!e.Cancel && this.autoNavigate)
      {
        this.ExpandAncestorsAndCollapseSiblingsOfNode(e.NewSelections[0]);
      }
    }

    private void
    OnTreeNodeExpanded(object sender, NodeEventArgs e)
    {
      var pageNode = pageNodeTable[e.TreeNode] as CyPageNode;
      if (pageNode != null)
      {
        pageNode.forceExpanded = true;
      }

      if (this.autoNavigate && e.TreeNode.Nodes.Count > 0)
      {
        // Only the normal image changes here. The selected image is left alone until
        // UpdateTreeNodeImage runs again.
        e.TreeNode.Override.NodeAppearance.Image = open;
      }
    }

    private void
    OnTreeNodeCollapsed(object sender, NodeEventArgs e)
    {
      var pageNode = this.pageNodeTable[e.TreeNode] as CyPageNode;
      if (pageNode == null)
      {
        return;
      }

      pageNode.forceExpanded = false;

      if (this.autoNavigate && e.TreeNode.Nodes.Count > 0)
      {
        e.TreeNode.Override.NodeAppearance.Image = closed;
      }
    }

    private void
    OnPageContainerResize(object sender, SplitterEventArgs e)
    {
      this.ResizePageContainer();
      if (this.ParentPageDialog != null)
      {
        this.ParentPageDialog.ResizeDialog();
      }
    }

    /// <summary>
    /// Overridden event for adding controls to the dialog.
    /// Makes sure to resize the new <see cref="Control"/>.
    /// </summary>
    protected override void
    OnControlAdded(ControlEventArgs e)
    {
      base.OnControlAdded(e);

      if (e.Control is CyDialogPage)
      {
        var dialogPage = (CyDialogPage)e.Control;
        dialogPage.ParentPageContainer = this;
        this.ResizePage(dialogPage);
      }
    }

    /// <summary>
    /// Make sure to resize ourselves when we get a resize event.
    /// </summary>
    protected override void
    OnResize(EventArgs e)
    {
      base.OnResize(e);
      this.ResizePageContainer();
    }

    /// <summary>
    /// Inform the CyDialogPage that a page check changed.
    /// </summary>
    private void
    OnTreeNodeChecked(object sender, NodeEventArgs e)
    {
      var oldPageNode = this.SelectedPageNode;
      var newPageNode = this.PageNodes.FindByTreeNode(e.TreeNode);
      var args = new CyPageSelectionEventArgs(oldPageNode, newPageNode);
      this.FirePageCheckedChanged(args);

      if (newPageNode != null)
      {
        // The page's checked flag follows the tree check box after the container's checked-changed
        // event has fired.
        newPageNode.DialogPage.IsChecked =
          e.TreeNode.CheckedState == CheckState.Checked;
        newPageNode.DialogPage.OnPageCheckedChanged(this, args);
      }
    }
    #endregion

    #region Initializing Code

    private static readonly Image blank =
      ResourceHelper.LoadBitmap("imgAutoNavBlank");
    private static readonly Image arrow =
      ResourceHelper.LoadBitmap("imgAutoNavArrow");
    
    private static readonly Image closed =
      ResourceHelper.LoadBitmap("imgAutoNavClosedFolder");
    
    private static readonly Image open =
      ResourceHelper.LoadBitmap("imgAutoNavOpenFolder");

    private const int IDR_FORM = 4;

    private UltraTree treeView;
    private Panel pageContainer;
    private System.ComponentModel.IContainer components;
    private Splitter splitter;
    private bool autoNavigate;
    // Set while the tree selection is changed by code, so OnBeforeTreeNodeSelected lets it through.
    private bool selectionLocked;

    internal UltraTree TreeControl
    {
      get { return this.treeView; }
    }

    internal CyPageNode RootPageNode
    {
      get { return this.rootPageNode; }
    }

    /// <summary>
    /// Selects the page node that owns <paramref name="treeNode"/>; a tree node of no page is ignored.
    /// </summary>
    internal void SelectPageNodeFrom(UltraTreeNode treeNode)
    {
      CyPageNode pageNode = this.PageNodes.FindByTreeNode(treeNode);
      if (pageNode != null)
      {
        this.SelectedPageNode = pageNode;
      }
    }
    private CyPageHeader pageTitleLabel;
    private const int PAGECONTAINER_MINWIDTH = 256;

    private void
    InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();

      var resources =
        new System.ComponentModel.ComponentResourceManager(typeof(CyDialogTree));
      this.pageContainer = new System.Windows.Forms.Panel();
      this.pageTitleLabel = new CyPageHeader();
      this.splitter = new System.Windows.Forms.Splitter();
      this.treeView = new Infragistics.Win.UltraWinTree.UltraTree();
      this.pageContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.treeView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // pageContainer
      // 
      this.pageContainer.Controls.Add(this.pageTitleLabel);
      resources.ApplyResources(this.pageContainer, "pageContainer");
      this.pageContainer.Name = "pageContainer";
      // 
      // pageTitleLabel
      // 
      resources.ApplyResources(this.pageTitleLabel, "pageTitleLabel");
      this.pageTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(100)))));
      this.pageTitleLabel.Name = "pageTitleLabel";
      // 
      // splitter
      // 
      this.splitter.BackColor = System.Drawing.SystemColors.AppWorkspace;
      resources.ApplyResources(this.splitter, "splitter");
      this.splitter.Name = "splitter";
      this.splitter.TabStop = false;
      this.splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.OnPageContainerResize);
      // 
      // treeView
      // 
      resources.ApplyResources(this.treeView, "treeView");
      this.treeView.HideSelection = false;
      this.treeView.Name = "treeView";
      this.treeView.BeforeSelect += new Infragistics.Win.UltraWinTree.BeforeNodeSelectEventHandler(this.OnBeforeTreeNodeSelected);
      this.treeView.AfterCollapse += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.OnTreeNodeCollapsed);
      this.treeView.AfterExpand += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.OnTreeNodeExpanded);
      this.treeView.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.OnTreeNodeChecked);
      // 
      // CyDialogTree
      // 
      this.Name = "CyDialogTree";
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.pageContainer);
      this.Controls.Add(this.splitter);
      this.Controls.Add(this.treeView);
      this.pageContainer.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.treeView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion


  }
}
