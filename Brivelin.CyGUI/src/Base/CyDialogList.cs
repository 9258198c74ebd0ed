using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.Runtime.InteropServices;
using Brivelin.PrilaZo;
using Brivelin.CyMath;

using Brivelin.CyGUI.Base.Design;


namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// Dialog page container that selects its pages from a list bar.
    /// </summary>
    [Designer(typeof(CyDialogListDesigner))]
    [System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(CyDialogListCodeDomSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
    [DefaultEvent("PageDeactivating")]
    [DesignTimeVisible(true)]
    public class CyDialogList : CyDialogPageContainer
    {
        /// <summary>
        /// Designer-generated layout. The page container is added to Controls first so that, with
        /// docking, the splitter and list bar docked after it claim the left edge and the container
        /// fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pageContainer = new System.Windows.Forms.Panel();
            this.pageTitleLabel = new Brivelin.CyGUI.Base.CyPageHeader();
            this.listBar = new Brivelin.CyGUI.Base.CyListBar();
            this.splitter = new System.Windows.Forms.Splitter();
            this.pageContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // pageContainer
            // 
            this.pageContainer.Controls.Add(this.pageTitleLabel);
            this.pageContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageContainer.Location = new System.Drawing.Point(94, 0);
            this.pageContainer.Name = "pageContainer";
            this.pageContainer.Size = new System.Drawing.Size(162, 256);
            this.pageContainer.TabIndex = 2;
            // 
            // pageTitleLabel
            // 
            this.pageTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pageTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pageTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(100)));
            this.pageTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.pageTitleLabel.Name = "pageTitleLabel";
            this.pageTitleLabel.Size = new System.Drawing.Size(162, 20);
            this.pageTitleLabel.TabIndex = 2;
            // 
            // listBar
            // 
            this.listBar.BackColor = System.Drawing.Color.White;
            this.listBar.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(157)), ((System.Byte)(185)));
            this.listBar.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.listBar.Dock = System.Windows.Forms.DockStyle.Left;
            this.listBar.DockPadding.All = 4;
            this.listBar.ImageList = null;
            this.listBar.ItemBorderStyles.Focus = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.listBar.ItemBorderStyles.Normal = System.Windows.Forms.ButtonBorderStyle.None;
            this.listBar.ItemBorderStyles.Selected = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.listBar.ItemColors.Background = System.Drawing.Color.White;
            this.listBar.ItemColors.BorderColor = System.Drawing.Color.Black;
            this.listBar.ItemColors.Divider = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(157)), ((System.Byte)(185)));
            this.listBar.ItemColors.FocusBackground = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(232)), ((System.Byte)(246)));
            this.listBar.ItemColors.FocusBorder = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(180)), ((System.Byte)(226)));
            this.listBar.ItemColors.FocusText = System.Drawing.Color.Black;
            this.listBar.ItemColors.SelectedBackground = System.Drawing.Color.FromArgb(((System.Byte)(193)), ((System.Byte)(210)), ((System.Byte)(238)));
            this.listBar.ItemColors.SelectedBorder = System.Drawing.Color.FromArgb(((System.Byte)(49)), ((System.Byte)(106)), ((System.Byte)(197)));
            this.listBar.ItemColors.SelectedText = System.Drawing.Color.Black;
            this.listBar.ItemColors.Text = System.Drawing.Color.Black;
            this.listBar.Location = new System.Drawing.Point(0, 0);
            this.listBar.MaxSelectedItems = 1;
            this.listBar.Name = "listBar";
            this.listBar.Padding.Horizontal = 2;
            this.listBar.Padding.Vertical = 2;
            this.listBar.SelectButton = Brivelin.CyGUI.Base.MouseButtonType.Left;
            this.listBar.Size = new System.Drawing.Size(92, 256);
            this.listBar.Style = Brivelin.CyGUI.Base.ListBarStyle.Vertical;
            this.listBar.TabIndex = 0;
            this.listBar.Theme = false;
            this.listBar.Toggle = false;
            this.listBar.ItemClick += new Brivelin.CyGUI.Base.CyListBarItemClickEventHandler(this.listBar_ItemClick);
            // 
            // splitter
            // 
            this.splitter.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.splitter.Location = new System.Drawing.Point(92, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(2, 256);
            this.splitter.TabIndex = 1;
            this.splitter.TabStop = false;
            this.splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter_SplitterMoved);
            // 
            // CyDialogList
            // 
            this.Controls.Add(this.pageContainer);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.listBar);
            this.Name = "CyDialogList";
            this.Size = new System.Drawing.Size(256, 256);
            this.pageContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here; the child controls are
            // disposed through base.Dispose.
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        CyListBar listBar;

        IContainer components = null;

        System.Windows.Forms.Panel pageContainer;
        System.Windows.Forms.Splitter splitter;
        CyPageHeader pageTitleLabel;

        // The page node that was selected before the current selection change.
        CyPageNode oldPageNode;

        /// <summary>
        /// Initializes a new instance of the <see cref="CyDialogList"/> class.
        /// </summary>
        public CyDialogList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the currently selected <see cref="CyPageNode"/>.
        /// </summary>
        /// <value>The currently selected <see cref="CyPageNode"/> or <c>null</c> if no
        /// page is selected.</value>
        [Browsable(false)]
        public override CyPageNode SelectedPageNode
        {
            get
            {
                if (listBar.SelectedItems == 0)
                    return null;

                CyListBarItem selectedItem = listBar.SelectedItem();
                if (selectedItem == null)
                    return null;

                CyPageNode pageNode = (CyPageNode)pageNodeTable[selectedItem];

                return pageNode;
            }
            set
            {
                // The current selection is stored before the change, because DoSelectPage reads
                // the old node from oldPageNode.
                oldPageNode = SelectedPageNode;

                // Pages selected before the dialog is visible are not rescaled when shown.
                if (value != null && ParentPageDialog != null && ParentPageDialog.Visible == false)
                {
                    // The page is marked as scaled so ShowPageNode skips dpi scaling for it.
                    value.pageScaled = true;
                }

                // DoSelectPage returns true when a handler cancels the change; the list bar is
                // then left as it was.
                bool cancel = DoSelectPage(value);
                if (!cancel)
                {
                    // The flag keeps listBar_ItemClick from running DoSelectPage a second time
                    // when the item is selected below.
                    this.inPageNodeActivation = true;

                    listBar.ClearSelection();
                    if (value != null)
                    {
                        listBar.SelectItem(value.ListItem);
                    }
                    this.inPageNodeActivation = false;
                }
            }

        }

        /// <summary>
        /// Gets or sets the <see cref="ImageList"/> that will contain the images used
        /// to represent the pages.
        /// </summary>
        /// <value>The <see cref="ImageList"/> that will contain the images used
        /// to represent the pages.</value>
        [Category("Behavior"), Description("The ImageList control from which images are taken.")]
        public override ImageList ImageList
        {
            get
            {
                return listBar.ImageList;
            }
            set
            {
                listBar.ImageList = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="CyPageHeader"/> control.
        /// </summary>
        /// <value>The <see cref="CyPageHeader"/> control.</value>
        [Browsable(false)]
        public override CyPageHeader PageHeader
        {
            get
            {
                return pageTitleLabel;
            }
        }

        /// <summary>
        /// Gets or sets a value controlling whether the <see cref="CyPageHeader"/> is visible.
        /// </summary>
        /// <value><c>true</c> if the <see cref="CyPageHeader"/> is visible; otherwise, <c>false</c>.</value>
        [Category("Appearance"), DefaultValue(true)]
        public bool PageHeaderVisible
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
        /// Gets or sets the position of the splitter.
        /// </summary>
        [Category("Appearance")]
        public int SplitterLeft
        {
            get
            {
                return splitter.Left;
            }
            set
            {
                // The list bar width and the splitter position are set together so the page
                // container can be laid out to the right of the splitter.
                listBar.Width = value;
                splitter.Left = value;
                AdjustPageContainerSizeAndLocation();
            }
        }

        /// <summary>
        /// Gets or sets the background <see cref="Color"/> of the splitter.
        /// </summary>
        /// <value>The <see cref="Color"/> to use as the background color for the splitter.</value>
        [Category("Appearance")]
        public Color SplitterColor
        {
            get
            {
                return splitter.BackColor;
            }
            set
            {
                splitter.BackColor = value;
            }
        }
        /// <summary>
        /// Gets or sets the visibility of the splitter.
        /// </summary>
        /// <value>The visibility of the splitter.</value>
        [Category("Appearance")]
        public bool SplitterVisible
        {
            get
            {
                return splitter.Visible;
            }
            set
            {
                splitter.Visible = value;
            }
        }

        /// <summary>
        /// PRIVATE
        /// </summary>
        internal CyListBar ListBar
        {
            get { return listBar; }
        }

        /// <summary>
        /// Occurs when the user tabs away from the pages.
        /// </summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="tabOutEvent">A <see cref="CyPageTabOutEventArgs"/> containing the event data.</param>
        void OnPageTabOut(object sender, CyPageTabOutEventArgs tabOutEvent)
        {
            // Tabbing past the last control of a page moves to the next page in display order, and
            // tabbing back past the first control moves to the previous one. At either end no page
            // is found and the tab-out is marked as failed.
            CyPageNode pageNode = GetNextSibling((CyPageNode)sender, tabOutEvent.Forward);
            if (pageNode != null)
            {
                // If the selection change is cancelled, the focus still moves to the found page.
                SelectedPageNode = pageNode;
                // Focus the dialog page.
                pageNode.DialogPage.Select();
                // This is what'll get focus on the page.
                Control ctrl = GetBoundaryControl(pageNode.DialogPage, tabOutEvent.Forward);
                if (ctrl != null)
                {
                    pageNode.DialogPage.ActiveControl = ctrl;
                    tabOutEvent.Success = true;
                }
                else
                    tabOutEvent.Success = false;
            }
            else
                tabOutEvent.Success = false;
        }

        /// <summary>
        /// Programatically select a page.
        /// </summary>
        /// <param name="listBarItem">The list bar item to select.</param>
        internal void SelectListBarItem(CyListBarItem listBarItem)
        {
            if (listBarItem != null)
            {
                listBar.SelectItem(listBarItem);
            }
        }

        /// <summary>
        /// Adds the page node and all its descendants to the list in display order.
        /// </summary>
        void GetPageInOrder(CyPageNode pageNode, ArrayList pageList)
        {
            // Order is depth first, with the parent before its children; for example, A(B, C), D
            // gives A, B, C, D.
            pageList.Add(pageNode);
            foreach (CyPageNode curNode in pageNode.PageNodes)
                GetPageInOrder(curNode, pageList);
        }

        /// <summary>
        /// Gets the page node before or after the given one in display order.
        /// </summary>
        /// <param name="pageNode">The page node to start from.</param>
        /// <param name="forward">If true, gets the next page node; otherwise, the previous one.</param>
        /// <returns>Returns null if no previous/next page node is found.</returns>
        CyPageNode GetNextSibling(CyPageNode pageNode, bool forward)
        {
            
            // The whole tree is flattened on every call, so each tab-out costs time in proportion
            // to the number of pages.
            CyPageNode[] nodes = GetOrderedPageNodes();

            CyPageNode trackPrevNode = null, trackCurrNode = null, trackNextNode = null;

            for (int index = 0; index < nodes.Length; ++index)
            {
                trackPrevNode = trackCurrNode;
                trackCurrNode = nodes[index];

                if (index < nodes.Length - 1)
                {
                    trackNextNode = nodes[index + 1];
                }
                else
                {
                    trackNextNode = null;
                }

                if (trackCurrNode == pageNode)
                {
                    if (forward == false)
                        return trackPrevNode;
                    else
                        return trackNextNode;
                }
            }

            // Didn't find it!
            return null;

        }

        internal override void AddUIControl(CyPageNode parent, CyPageNode pageNode)
        {
            // An Index of -1 means the item is appended to the end of the list bar.
            int insertIdx = pageNode.Index;
            CyListBar.CyListBarItemCollection items = listBar.Items;

            if (insertIdx == -1)
                insertIdx = items.Count;

            CyListBarItem listItem = 
                (pageNode.ListImage != null) ?
                new CyListBarItem(pageNode.Text, pageNode.ListImage, pageNode.ListSelectedImage) :
                new CyListBarItem(pageNode.Text, (Image)null);
            items.Insert(insertIdx, listItem);
            pageNode.ListItem = listItem;
            // The table maps a list item back to its page node for clicks and lookups by position.
            pageNodeTable[pageNode.ListItem] = pageNode;
            // Each shared node adds one reference to its shared page; RemoveUIControl does not
            // free that reference.
            if (pageNode.IsShared)
                pageNode.PageInstance = GetSharedTreeListPage(pageNode.SharedPageType);
            // The handler added here is removed in RemoveUIControl; the delegates are equal
            // because they have the same target and method.
            pageNode.DialogPage.TabOut += new CyPageTabOutHandler(OnPageTabOut);
        }

        internal override void RemoveUIControl(CyPageNode pageNode)
        {
            pageNodeTable.Remove(pageNode.ListItem);
            // The item may already have been removed from its list bar, which leaves ListBar null.
            if (pageNode.ListItem.ListBar != null)
                pageNode.ListItem.ListBar.Items.Remove(pageNode.ListItem);
            pageNode.ListItem = null;
            pageNode.DialogPage.TabOut -= new CyPageTabOutHandler(OnPageTabOut);
        }

        private void AdjustPageContainerSizeAndLocation()
        {
            // The container starts one pixel to the right of the splitter and fills the rest of
            // the width.
            pageContainer.Left = splitter.Right + 1;
            pageContainer.Width = this.Width - splitter.Right - 1;

            // Pages are direct children of this control, not of pageContainer, so they are resized
            // here one by one.
            foreach (Control ctrl in this.Controls)
                if (ctrl is CyDialogPage)
                    ResizePage((CyDialogPage)ctrl);
        }

        /// <summary>
        /// Selects the specified page node.
        /// </summary>
        /// <param name="newPageNode">The <see cref="CyPageNode"/> to select.</param>
        /// <returns><c>true</c> if the page change was cancelled; otherwise, <c>false</c>.</returns>
        protected bool DoSelectPage(CyPageNode newPageNode)
        {
            Boolean pageIsSame = false;

            CyPageNode oldNode = oldPageNode;

            // The same arguments object goes to all four phases, so a Cancel set in the
            // deactivating phase is seen before activation starts.
            CyPageSelectionEventArgs psea = new CyPageSelectionEventArgs(oldNode, newPageNode);
            // Two nodes that share one DialogPage count as the same page, so the page is not
            // hidden and shown again.
            if (oldNode != null && newPageNode != null)
                pageIsSame = oldNode.DialogPage == newPageNode.DialogPage;

            FirePageDeactivating(psea);
            if (oldNode != null)
                oldNode.DialogPage.OnPageDeactivating(this, psea);
            // A cancel in the deactivating phase stops the change before the new page is
            // initialized.
            if (psea.Cancel)
                return true;

            // Work on pages that haven't been lazily initialized yet.
            ISupportPreInitialize preInit = null;
            if (newPageNode != null)
                preInit = newPageNode.DialogPage as ISupportPreInitialize;
            // Deferred pages finish initializing before PageActivating runs, so handlers see their
            // controls. This requires ParentPageDialog to be set.
            if (preInit != null && preInit.PreInitialized == true)
            {
                // Complete the deferred initialization of the page now.
                preInit.PostInitialize();
                newPageNode.DialogPage.OnInitializeDialog(this.ParentPageDialog.initEventArgs);
                newPageNode.DialogPage.ApplyDynamicHelpTipsInternal(this.ParentPageDialog.showDynamicHelpTips);
            }

            FirePageActivating(psea);
            if (newPageNode != null)
                newPageNode.DialogPage.OnPageActivating(this, psea);
            // A cancel in the activating phase returns after the new page is initialized but
            // before anything is hidden or shown.
            if (psea.Cancel)
                return true;

            // this next bit of code will trigger an itemClick event
            // listBar doesn't support the ability to select an item without firing an event,
            // so we have to use an inPageNodeActivation flag to prevent infinite call loops.
            inPageNodeActivation = true;

            // A node that has no item in the list bar clears the selection instead.
            if (newPageNode != null && listBar.Items.Contains(newPageNode.ListItem))
                listBar.SelectItem(newPageNode.ListItem);
            else
                listBar.ClearSelection();

            inPageNodeActivation = false;

            // now that we're all in agreement, deactivate the old page (if it exists).
            if (oldNode != null && !pageIsSame)
                oldNode.DialogPage.Hide();
            // The old page is hidden before the new one is shown, so two pages are never visible
            // at once.
            if (oldNode != null)
                oldNode.DialogPage.OnPageDeactivated(this, psea);
            FirePageDeactivated(psea);

            if (newPageNode != null && !pageIsSame)
                ShowPageNode(newPageNode);
            // Update the pageTitleLabel.Text with this new pageNode.

            if(newPageNode != null)
            {
                // Shared pages are told which page node they are now showing.
                if (newPageNode.IsShared)
                {
                    CySharedDialogPage sharedPage = newPageNode.DialogPage as CySharedDialogPage;
                    if (sharedPage != null)
                        sharedPage.OnPageInstanceChanged(newPageNode);
                }
                newPageNode.DialogPage.OnPageActivated(this, psea);

                // The header shows the node's text; when no page is selected it is emptied.
                pageTitleLabel.Text = newPageNode.Text;
            }
            else
                pageTitleLabel.Text = string.Empty;

            FirePageActivated(psea);

            return false;

        }

        // This code is used to resize pages when the listbar or tree is resized (changing
        // the size & location of the page container.
        /// <summary>
        /// Resizes the specified page.
        /// </summary>
        /// <param name="page">The page.</param>
        protected void ResizePage(CyDialogPage page)
        {
            // The page is placed by pageContainer's position in this control's coordinates,
            // because the page is a child of this control.
            Point pageLocation = pageContainer.Location;

            // Place the page below the docked page header.
            pageLocation.Y += pageTitleLabel.Bottom + 1;

            Size pageSize = new Size(0, 0);

            pageSize.Width = pageContainer.Width;
            // The page height is the control height minus the header bottom and one pixel; it can
            // be negative if the header is taller than the control.
            pageSize.Height = this.Height - pageTitleLabel.Bottom - 1;
            page.Location = pageLocation;
            page.Size = pageSize;


        }

        /// <summary>
        /// Determines whether the Splitter.BackColor property will be serialized.
        /// </summary>
        /// <returns><c>true</c> if the value will be serialized; otherwise, <c>false</c>.</returns>
        /// <remarks>The <see cref="Splitter.BackColor"/> will be serialized unless
        /// it is equal to <see cref="Color.DarkGray"/>.</remarks>
        public bool ShouldSerializeSplitterColor()
        {
            // This default must match the color ResetSplitterColor sets, or designer serialization
            // and reset will disagree.
            return splitter.BackColor != System.Drawing.Color.DarkGray;
        }

        /// <summary>
        /// Resets the Splitter.BackColor property to its default value.
        /// </summary>
        /// <remarks>The <see cref="Splitter.BackColor"/> will be set to
        /// the default value, which is <see cref="Color.DarkGray"/>.</remarks>
        public void ResetSplitterColor()
        {
            splitter.BackColor = System.Drawing.Color.DarkGray;
        }

        /// <summary>
        /// Returns the pages in the order they are shown in the UI sub-control-order-specific manner.
        /// eg visually arranging List vs Tree in TreeList control.
        /// In other words, it returns a flattened version of the tree or list.
        /// This information is used, for example, to go to the next or previous page when tabbing.
        /// WARNING: This causes performance issues when there are a large number of pages.
        /// </summary>
        protected virtual CyPageNode[] GetOrderedPageNodes()
        {
            ArrayList pages = new ArrayList();
            foreach (CyPageNode curNode in rootPageNode.PageNodes)
                GetPageInOrder(curNode, pages);
            CyPageNode[] pageArray = new CyPageNode[pages.Count];
            pages.CopyTo(pageArray);

            return pageArray;
        }

        /// <summary>
        /// Gets the CyPageNode at the specified location in client coordinates.
        /// </summary>
        /// <param name="pnt">The location in client coordinates.</param>
        /// <returns>The <see cref="CyPageNode"/> at the specified location or <c>null</c>
        /// if no page was found at the location.</returns>
        public CyPageNode GetPageNodeAt(Point pnt)
        {
            CyListBarItem item = listBar.GetItemAt(pnt.X, pnt.Y);
            if (item == null)
                return null;

            // An item not in the table gives null instead of throwing.
            CyPageNode pageNode = pageNodeTable[item] as CyPageNode;

            return pageNode;
        }

        internal override void InitializeLayout()
        {
            // CyDialogList doesn't need to do anything here.
        }

        /// <summary>
        /// PRIVATE
        /// </summary>
        internal override void AdjustLayout()
        {
            // The control is sized to the largest page plus the list bar and splitter widths and
            // the header height. For example, a 400x300 page with a 92 pixel list bar, a 2 pixel
            // splitter and a 20 pixel header gives 494x320.
            Size maxPageSize = GetMaxPageExtent();

            // The width of the dialog includes the list bar and the splitter.
            maxPageSize.Width += listBar.Width;
            maxPageSize.Width += splitter.Width;
            maxPageSize.Height += pageTitleLabel.Height;

            this.Size = maxPageSize;
        }

        private void listBar_ItemClick(object sender, CyListBarItemClickEventArgs e)
        {
            // Selection changes made by this control itself are ignored here.
            if (inPageNodeActivation)
                return;

            // Remember the current page for the PageDeactivated/PageActivated events.
            oldPageNode = SelectedPageNode;

            // An item not found in the table gives a null node, which deselects and clears the
            // header.
            CyPageNode pageNode = (CyPageNode)pageNodeTable[e.ListBarItem];
            DoSelectPage(pageNode);
        }

        /// <summary>
        /// Occurs when the splitter in the dialog has been moved.
        /// </summary>
        private void splitter_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // The parent dialog is relaid out after the pages are moved, because the total width
            // depends on the splitter position.
            AdjustPageContainerSizeAndLocation();

            if (ParentPageDialog != null)
                ParentPageDialog.AdjustLayout();
        }

        /// <summary>
        /// Called when a child control has been added.  This override ensures that a
        /// <see cref="Base.CyDialogPage"/> is resized and moved appropriately after it has been added.
        /// </summary>
        /// <param name="e">A <see cref="ControlEventArgs"/> containing the event data.</param>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            if (e.Control is CyDialogPage)
            {
                CyDialogPage page = e.Control as CyDialogPage;
                // The page keeps a reference to its container; ResizePage then fits it to the
                // current page area.
                page.dialogPageContainer = this;
                // Position and size it.
                ResizePage(page);
            }
        }

        /// <summary>
        /// Performs the work of the <see cref="Control.OnResize"/> method.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> containing the event data.</param>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            if (splitter != null)
                AdjustPageContainerSizeAndLocation();
        }

    }
}
