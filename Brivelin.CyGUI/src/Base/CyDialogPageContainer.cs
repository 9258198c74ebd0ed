using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using Brivelin.PrilaZo;
using Brivelin.CyMath;

using Brivelin.CyGUI.Base.Design;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// Represents the abstract base class for controls that house
    /// <see cref="CyDialogPage"/> type controls.
    /// </summary>
    public class CyDialogPageContainer : UserControl, ISupportInitialize
    {
        #region Event Argument Types

        /// <summary>
        /// Represents the method that handles the 
        /// <see cref="CyDialogPageContainer.PageActivating">PageActivating</see> event
        /// of a <see cref="CyDialogPageContainer"/>.
        /// </summary>
        public delegate void PageActivatingEventHandler(CyDialogPageContainer sender, CyPageSelectionEventArgs psea);
        /// <summary>
        /// Represents the method that handles the 
        /// <see cref="CyDialogPageContainer.PageActivated">PageActivated</see> event
        /// of a <see cref="CyDialogPageContainer"/>.
        /// </summary>
        public delegate void PageActivatedEventHandler(CyDialogPageContainer sender, CyPageSelectionEventArgs psea);

        /// <summary>
        /// Represents the method that handles the 
        /// <see cref="CyDialogPageContainer.PageDeactivating">PageDeactivating</see> event
        /// of a <see cref="CyDialogPageContainer"/>.
        /// </summary>
        public delegate void PageDeactivatingEventHandler(CyDialogPageContainer sender, CyPageSelectionEventArgs psea);
        /// <summary>
        /// Represents the method that handles the 
        /// <see cref="CyDialogPageContainer.PageDeactivated">PageDeactivated</see> event
        /// of a <see cref="CyDialogPageContainer"/>.
        /// </summary>
        public delegate void PageDeactivatedEventHandler(CyDialogPageContainer sender, CyPageSelectionEventArgs psea);

        /// <summary>
        /// Represents the method that handles the 
        /// <see cref="CyDialogPageContainer.PageCheckedChanged">PageCheckedChanged</see> event
        /// of a <see cref="CyDialogPageContainer"/>.
        /// </summary>
        public delegate void PageCheckedChangedEventHandler(CyDialogPageContainer sender, CyPageSelectionEventArgs psea);

        #endregion

        // Used to hold a mapping from the UI controls to the associated page node.
        // For example, items in the CyListBar, branches in the CyTreeList, tabs in the CyTabStrip.
        protected Hashtable pageNodeTable;

        // Set between BeginInit and EndInit
        private bool inInitialization = false;

        // Used for CySharedDialogPage instances
        protected Hashtable sharedPagesTable;
        /// <summary>
        /// Set by subclasses while they change the selection in their own UI, so the click handlers
        /// they raise can tell self-made selection from user selection.
        /// </summary>
        internal bool inPageNodeActivation = false;
        internal bool pageContainerFlag;

        /// <summary>
        /// Initializes a new instance of the <see cref="CyDialogPageContainer"/> class.
        /// </summary>
        public CyDialogPageContainer() : base()
        {
            // Page nodes and shared pages are keyed in hashtables; the initial capacity of 10 only
            // presizes them and grows as needed.
            this.pageNodeTable = new Hashtable(10);

            this.sharedPagesTable = new Hashtable(10);

            // The root node is never shown itself; it only owns the top-level page nodes that
            // PageNodes exposes.
            this.rootPageNode = new CyPageNode(this);

            this.subPageControls = new ArrayList();
        }

        /// <summary>
        /// Gets the collection of top-level <see cref="CyPageNode"/> objects.
        /// </summary>
        /// <value>The collection of top-level <see cref="CyPageNode"/> objects.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public CyPageNodeCollection PageNodes
        {
            get
            {
                // Nodes added here before EndInit get their UI items only when EndInit runs
                // InitializeControls.
                return rootPageNode.PageNodes;
            }
        }

        /// <summary>
        /// Gets the collection of controls contained within the control.
        /// </summary>
        /// <value>A <see cref="Control.ControlCollection"/> representing the collection of 
        /// controls contained within the <see cref="Control"/>. </value>
        /// <remarks>We are overriding this because pages are not added to this collection.</remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new Control.ControlCollection Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// Gets a value indicating the currently selected <see cref="CyPageNode"/>.
        /// </summary>
        /// <value>The currently selected <see cref="CyPageNode"/> or <c>null</c> if no
        /// page is selected.</value>
        [Browsable(false)]
        public virtual CyPageNode SelectedPageNode
        {
            get
            {
                // The base container has no selection UI, so it always reports no selection and
                // ignores assignments; subclasses override this.
                return null;
            }
            set { }
        }
        
        CyPageDialog parentPageDialog;

        /// <summary>
        /// The parent CyPageDialog.
        /// </summary>
        public CyPageDialog ParentPageDialog
        {
            get { return parentPageDialog; }
            set { parentPageDialog = value; }
        }

        /// <summary>
        /// CyPageNode instance that is the root node for the specialized PageNode tree.
        /// e.g. for TreeList, this represents the root of PageNode tree.
        /// </summary>
        internal CyPageNode rootPageNode;

        private ArrayList subPageControls;

        /// <summary>
        /// Gets or sets the <see cref="ImageList"/> that will contain the images used
        /// to represent the pages.
        /// </summary>
        /// <value>The <see cref="ImageList"/> that will contain the images used
        /// to represent the pages.</value>
        [Browsable(false)]
        public virtual ImageList ImageList
        {
            get
            {
                return null;
            }
            set { }
        }

        /// <summary>
        /// Gets the <see cref="CyPageHeader"/> control.
        /// </summary>
        /// <value>The <see cref="CyPageHeader"/> control.</value>
        [Browsable(false)]
        public virtual CyPageHeader PageHeader
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// PRIVATE
        /// </summary>
        internal bool InInitialization
        {
            get { return this.inInitialization; }
        }

        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        public void BeginInit()
        {
            this.inInitialization = true;
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        public void EndInit()
        {
            // The flag is cleared before the UI controls are built, so code that checks
            // InInitialization sees initialization as finished while AddUIControl runs.
            this.inInitialization = false;

            // Only top-level nodes are passed here; child nodes get UI controls only if an
            // overriding AddUIControl adds them itself.
            InitializeControls();
        }

        /// <summary>
        /// Initializes the controls.
        /// </summary>
        void InitializeControls()
        {
            // Initialize pre-registered pages.
            foreach (CyPageNode curNode in rootPageNode.PageNodes)
                AddUIControl(rootPageNode, curNode);
        }

        /// <summary>
        /// PRIVATE
        /// </summary>
        /// <summary>
        /// True while the container is between BeginInit and EndInit; page nodes added then get their UI
        /// controls in EndInit.
        /// </summary>
        internal bool IsConstructing
        {
            get { return this.inInitialization; }
        }

        /// <summary>
        /// Gives a page node that joined <paramref name="parent"/> its UI control (list item, tree node).
        /// </summary>
        internal void RegisterPageNode(CyPageNode parent, CyPageNode pageNode)
        {
            AddUIControl(parent, pageNode);
        }

        internal void UnRegisterPageNode(CyPageNode pageNode)
        {
            RemoveUIControl(pageNode);
        }

        internal virtual void AddUIControl(CyPageNode parent, CyPageNode pageNode)
        {
        }

        /// <summary>
        /// PRIVATE
        /// </summary>
        internal virtual void RemoveUIControl(CyPageNode pageNode)
        {
        }

        /// <summary>
        /// Gets the first or last <see cref="CyDialogPage"/> Control.  If 'front' is true,
        /// it gets the first control, otherwise gets the last.  It travels recursively
        /// into child controls starting from page.ActiveControl.
        /// </summary>
        /// <param name="page">The page to check.</param>
        /// <param name="front">If true, gets first child control.  Otherwise, gets last child control.</param>
        /// <returns>The child control.</returns>
        protected Control GetBoundaryControl(CyDialogPage page, bool front)
        {
            // Walks from the page's active control through GetNextControl until it returns null;
            // the last non-null control reached is the boundary. With front true it walks backward
            // and ends on the first control in tab order, otherwise it walks forward and ends on
            // the last. If the page has no active control, the result is null.
            Control child = page.ActiveControl;
            Control boundaryControl = child;
            for (; child != null; child = page.GetNextControl(child, !front))
                boundaryControl = child;
            return boundaryControl;
        }

        /// <summary>
        /// Shows the specified page node.
        /// </summary>
        /// <param name="pageNode">The page node.</param>
        protected void ShowPageNode(CyPageNode pageNode)
        {
            if (pageNode != null)
            {
                // A page is added to the container and scaled only the first time it is shown;
                // later calls only show it and bring it forward.
                if (!Controls.Contains(pageNode.DialogPage))
                {
                    // Layout is suspended so the scaling, adding and resizing below cause a single
                    // layout pass in PerformLayout.
                    pageNode.DialogPage.SuspendLayout();
                    // pageScaled stops a page from being scaled twice; SelectedPageNode sets it
                    // for pages chosen before the dialog is visible.
                    if (!pageNode.pageScaled)
                    {
                        // <HACK>
                        // force generated subcontrols to scale to 96 dpi: some controls such as maskedtextbox are not scaling at 96 dpi.
                        // </HACK>
                        pageNode.DialogPage.AutoScaleDimensions = new SizeF(96f, 96f);
                        // Declaring the page as designed at 96 dpi makes PerformAutoScale scale it
                        // by the ratio of the current dpi to 96. For example, at 120 dpi a 300x200
                        // page scales by 1.25 to 375x250.
                        pageNode.DialogPage.AutoScaleMode = AutoScaleMode.Dpi;
                        pageNode.DialogPage.PerformAutoScale();
                    }

                    // Control seems to become a bit taller in PerformAutoScale, even if dpi didn't change,
                    // just set back to what it was; controls appear too tall otherwise.
                    Size size;
                    // The size is read after scaling and put back after Controls.Add, because
                    // adding the page can change its height.
                    Size pageSize = pageNode.DialogPage.Size;
                    size = new Size(pageSize.Width, pageNode.DialogPage.Size.Height);

                    // Adding the page raises OnControlAdded, where a subclass can position and
                    // size it.
                    Controls.Add(pageNode.DialogPage);

                    pageNode.DialogPage.Size = size;
                    pageNode.DialogPage.ResumeLayout(false);
                    pageNode.DialogPage.PerformLayout();
                }
                // Show and BringToFront run on every call, so a page added earlier but hidden is
                // made visible again and placed on top of the other pages.
                pageNode.DialogPage.Show();
                pageNode.DialogPage.BringToFront();
            }
        }

        internal virtual void InitializeLayout()
        {
            // Layout is left to each subclass; calling these on the base class throws.
            throw new BaseNotImplementedException(
                "Override 'CyDialogPageContainer.InitializeLayout' to provide basic layout mechanisms!");
            
        }

        internal virtual void AdjustLayout()
        {
            throw new BaseNotImplementedException(
                "Override 'CyDialogPageContainer.AdjustLayout' to provide basic layout mechanisms!");
        }

        /// <summary>
        /// The minimum size required for a single page to be shown.
        /// </summary>
        /// <returns>the maximum size of a page so that all pages will be contained.</returns>
        protected Size GetMaxPageExtent()
        {
            // Starts at 0x0 and grows to the largest width and the largest height found. The two
            // can come from different pages: a 300x100 page and a 200x250 page give 300x250.
            Size maxPageSize = new Size();

            ICollection pageNodes = rootPageNode.PageNodes;

            foreach (CyPageNode pageNode in pageNodes)
            {
                // Top-level nodes are passed as possible only-child pages; every deeper node is
                // passed with false.
                FindMaxPageSize(pageNode, true, ref maxPageSize);
            }

            return maxPageSize;
        }

        /// <summary>
        /// Grows the given size to the largest page size found in the page node and its children.
        /// </summary>
        private static void FindMaxPageSize(CyPageNode currentPageNode,
            bool currentPageIsOnlyChildPage, ref Size maxPageSize)
        {
            if (currentPageNode.DialogPage != null)
            {
                int width = 0;
                int height = 0;

                // Pages with deferred initialization are sized from their stored design-time size,
                // because their controls may not be built yet.
                ISupportPreInitialize sp = currentPageNode.DialogPage as ISupportPreInitialize;

                // Fix float errors in height / width of dialog pages
                // to make page sizes look more natural
                if (sp != null && sp.PreInitialized)
                {
                    // Deferred instantiation dialog pages return the default size calculated at design time.
                    // This is adequate for these originally intended dialogs, which display UI
                    // according to system dpi settings.
                    Size preInitSize = sp.PreInitSize;
                    width = preInitSize.Width;
                    height = sp.PreInitSize.Height;
                }
                // to account for scaling issues, we have to scale the design time control size separately from the precalculated design-time size.
                else if (currentPageIsOnlyChildPage && currentPageNode.Parent.PageNodes.Count == 1 && currentPageNode.PageNodes.Count == 0)
                {
                    // Handle the limit case where there is only one child page
                    // that has no other children. I.e. the designer generated
                    // class's size and the actual size are the same.
                    // 
                    // In this case, bring in the designer-generated size
                    // attribute, which is written in original designed-for
                    // dpi and not changed based on actual pc dpi
                    ResourceManager r = new ResourceManager(currentPageNode.DialogPage.GetType());
                    // The cast throws if the resource is missing or is not a Size.
                    Size ds = (Size)r.GetObject("$this.Size");

                    // The design-time size is scaled only when the screen dpi differs from the
                    // page's design-time dpi.
                    if (!Util.NearEqual(SystemConfig.ScreenDpi, currentPageNode.DialogPage.DesignTimeDpi))
                    {
                        // The horizontal screen dpi is divided by the design width dpi and the
                        // vertical screen dpi by the design height dpi. For example, 120 / 96 =
                        // 1.25, so a 400x300 design size becomes 500x375.
                        float scaleX = SystemConfig.ScreenDpiX / currentPageNode.DialogPage.DesignTimeDpi.Width;
                        float scaleY = SystemConfig.ScreenDpiY / currentPageNode.DialogPage.DesignTimeDpi.Height;
                        width = Util.RoundToInt(scaleX * ds.Width);
                        height = Util.RoundToInt(scaleY * ds.Height);
                    }
                    else
                    {
                        width = ds.Width;
                        height = ds.Height;
                    }
                    // The dialog's font scaling (Mono scales a page's width by its font) can leave
                    // the page larger than its design size: the page is shown whole.
                    width = Math.Max(width, currentPageNode.DialogPage.Width);
                    height = Math.Max(height, currentPageNode.DialogPage.Height);
                }
                // In this case, the user has created new dialog pages programmatically
                // and nested them as desired. Use the actual sizes.
                else
                {
                    // Account for the actual designer size being different than the
                    // DesignTimeDpi size.
                    if (!Util.NearEqual(SystemConfig.ScreenDpi, currentPageNode.DialogPage.DesignTimeDpi)
                        && !currentPageNode.pageScaled)
                    {
                        float scaleX = SystemConfig.ScreenDpiX / currentPageNode.DialogPage.DesignTimeDpi.Width;
                        float scaleY = SystemConfig.ScreenDpiY / currentPageNode.DialogPage.DesignTimeDpi.Height;
                        width = Util.RoundToInt(scaleX * currentPageNode.DialogPage.Width);
                        height = Util.RoundToInt(scaleY * currentPageNode.DialogPage.Height);
                    }
                    else
                    {
                        width = currentPageNode.DialogPage.Width;
                        height = currentPageNode.DialogPage.Height;
                    }
                }

                // The height and width are maximized separately, as in the example in
                // GetMaxPageExtent.
                if (maxPageSize.Height < height)
                {
                    maxPageSize.Height = height;
                }
                if (maxPageSize.Width < width)
                {
                    maxPageSize.Width = width;
                }
            }
                
            // Children are visited even when a node has no DialogPage, so nodes without a page
            // still pass their children's sizes up.
            foreach (CyPageNode subPageNode in currentPageNode.PageNodes)
            {
                FindMaxPageSize(subPageNode, false, ref maxPageSize);
            }
        }

        /// <summary>
        /// Occurs before a page is activated.
        /// </summary>
        [Category("Page Selection"), Description("Fired before a page is activated.")]
        public event PageActivatingEventHandler PageActivating;

        /// <summary>
        /// Occurs after a page is activated.
        /// </summary>
        [Category("Page Selection"), Description("Fired after a page is activated.")]
        public event PageActivatedEventHandler PageActivated;

        /// <summary>
        /// Occurs before a page is deactivated.
        /// </summary>
        [Category("Page Selection"), Description("Fired before a page is deactivated.")]
        public event PageDeactivatingEventHandler PageDeactivating;

        /// <summary>
        /// Occurs after a page is deactivated.
        /// </summary>
        [Category("Page Selection"), Description("Fired after a page is deactivated.")]
        public event PageDeactivatedEventHandler PageDeactivated;

        /// <summary>
        /// Occurs after the checked state of any page has changed.
        /// </summary>
        [Category("Page Checkbox"), Description("Fired after a page's checked state has changed.")]
        public event PageCheckedChangedEventHandler PageCheckedChanged;

        /// <summary>
        /// PRIVATE
        /// </summary>
        protected virtual void FirePageActivating(CyPageSelectionEventArgs psea)
        {
            // Raising an event with no subscribers does nothing.
            if (PageActivating != null)
                PageActivating(this, psea);
        }

        /// <summary>
        /// PRIVATE
        /// </summary>
        protected virtual void FirePageActivated(CyPageSelectionEventArgs psea)
        {
            // Update the DialogUpdateEvent, so that dialog type (e.g. file, persistent)
            // can update updatedDataKey
            //
            if (this.ParentPageDialog != null)
            {
                // The parent dialog is told about the new page node before the PageActivated
                // handlers run.
                ParentPageDialog.OnDialogUpdate(new CyDialogUpdateEventArgs(psea.NewPageNode));
            }

            if (PageActivated != null)
                PageActivated(this, psea);
        }

        /// <summary>
        /// PRIVATE
        /// </summary>
        protected virtual void FirePageDeactivating(CyPageSelectionEventArgs psea)
        {
            if (PageDeactivating != null)
                PageDeactivating(this, psea);
        }

        /// <summary>
        /// PRIVATE
        /// </summary>
        protected virtual void FirePageDeactivated(CyPageSelectionEventArgs psea)
        {
            if (PageDeactivated != null)
                PageDeactivated(this, psea);
        }

        /// <summary>
        /// PRIVATE
        /// </summary>
        protected virtual void FirePageCheckedChanged(CyPageSelectionEventArgs psea)
        {
            if (PageCheckedChanged != null)
                PageCheckedChanged(this, psea);
        }

        // To preload a page, call GetShared...Page(pageType) until you have as
        // many copies as you want, and then call FreeShared...Page as needed.
        // A page typically becomes preloaded when it is required on dialog startup.

        private struct SharedPageInstance
        {
            /// <summary>
            /// SharedPageInstance is a struct, so each change to RefCount must be stored back into
            /// the table, or it is lost.
            /// </summary>
            public CySharedDialogPage Instance;
            public int RefCount;
            public SharedPageInstance(CySharedDialogPage pageInstance)
            {
                Instance = pageInstance;
                RefCount = 0;
            }
        }

        internal CySharedDialogPage GetSharedTreeListPage(Type pageType)
        {
            SharedPageInstance pageInstance;
            if (!sharedPagesTable.Contains(pageType))
            {
                // The first request creates the page through its public parameterless constructor;
                // the page type must have one and must derive from CySharedDialogPage, or this
                // throws.
                CySharedDialogPage page = (CySharedDialogPage)Activator.CreateInstance(pageType);
                pageInstance = new SharedPageInstance(page);
                sharedPagesTable[pageType] = pageInstance;
            }
            else
                pageInstance = (SharedPageInstance)sharedPagesTable[pageType];

            // The reference count for a CySharedDialogPage is tied to the number
            // of page nodes that reference it.  It is a count of the number of
            // page nodes it is associated with.
            pageInstance.RefCount += 1;
            // Writes the changed copy back, because the struct read from the table is a copy.
            sharedPagesTable[pageType] = pageInstance;

            return pageInstance.Instance;
        }

        /// <summary>
        /// Each call must match an earlier Get; freeing a type that is not in the table throws.
        /// </summary>
        internal void FreeSharedTreeListPage(Type pageType)
        {
            if (!sharedPagesTable.Contains(pageType))
                throw new BaseArgumentException("Cannot free CySharedDialogPage type '" + pageType.FullName +
                    "' because no instances of it are currently in use.");

            SharedPageInstance pageInstance = (SharedPageInstance)sharedPagesTable[pageType];
            pageInstance.RefCount -= 1;
            // When the last reference is freed, the page is taken off the container and dropped
            // from the table, so the next Get creates a fresh instance.
            if (pageInstance.RefCount == 0)
            {
                Controls.Remove(pageInstance.Instance);
                pageInstance.Instance.Dispose();
                sharedPagesTable.Remove(pageType);
            }
            else
                sharedPagesTable[pageType] = pageInstance;
        }

        internal bool IsSharedTreeListPageAssociated(Type pageType)
        {
            if (!sharedPagesTable.Contains(pageType))
                return false;

            // An entry is removed when its count reaches 0, so a present entry normally has a
            // count above 0; the check covers both cases.
            return ((SharedPageInstance)sharedPagesTable[pageType]).RefCount > 0;
        }

        /// <summary>
        /// Loads this control's design-time properties from its resources; every key read here must
        /// exist, or the casts fail.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CyDialogPageContainer));
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "CyDialogPageContainer";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
        }
    }
}
