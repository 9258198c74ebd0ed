using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Brivelin.PrilaZo;
using Brivelin.Preview;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// Page dialog base class.
	/// </summary>
	public class CyPageDialog : CyBaseDialog
	{
		#region Instance Data

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        #endregion
        #region Constructor, destructor and Dispose

        /// <summary>
        /// Initializes a new instance of the <c>CyPageDialog</c> class.
        /// </summary>
        /// <remarks>
        /// A call to the InitializeComponent method is contained in this constructor.
        /// </remarks>
        public CyPageDialog() : this(DialogCreateFlags.None)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>CyPageDialog</c> class.
        /// </summary>
        /// <remarks>
        /// A call to the InitializeComponent method is contained in this constructor.
        /// </remarks>
        public CyPageDialog(DialogCreateFlags createFlags) : base(createFlags)
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();

			// Only buttons that are present are hooked. Dispose removes each handler again under
			// the same null checks.
			if (btnApply != null)
			{
				btnApply.Click += new EventHandler(btnApply_Click);
			}
			if (btnDefault != null)
			{
				btnDefault.Click += new EventHandler(btnDefault_Click);
			}
			if (btnOptions != null)
			{
				btnOptions.Click += new EventHandler(btnOptions_Click);
			}
			if (btnPreview3D != null)
			{
				btnPreview3D.Click += new EventHandler(btnPreview3D_Click);
			}
			if (btnPresetNew != null)
			{
				btnPresetNew.Click += new EventHandler(btnPresetNew_Click);
			}
			if (btnPresetOpen != null)
			{
				btnPresetOpen.Click += new EventHandler(btnPresetOpen_Click);
			}
			if (btnPresetSave != null)
			{
				btnPresetSave.Click += new EventHandler(btnPresetSave_Click);
			}
			// The handler forwards the finishing event to every page. It is removed again in
			// Dispose.
			FinishingDialog += new CyFinishDialogEventHandler(OnFinishingDialog);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			
				if (btnApply != null)
				{
					// A new delegate for the same instance method compares equal to the one added
					// in the constructor, so this removes it. The null checks mirror the
					// constructor, so only handlers that were attached are removed.
					btnApply.Click -= new EventHandler(btnApply_Click);
				}
				if (btnDefault != null)
				{
					btnDefault.Click -= new EventHandler(btnDefault_Click);
				}
				if (btnOptions != null)
				{
					btnOptions.Click -= new EventHandler(btnOptions_Click);
				}
				if (btnPreview3D != null)
				{
					btnPreview3D.Click -= new EventHandler(btnPreview3D_Click);
				}
				if (btnPresetNew != null)
				{
					btnPresetNew.Click -= new EventHandler(btnPresetNew_Click);
				}
				if (btnPresetOpen != null)
				{
					btnPresetOpen.Click -= new EventHandler(btnPresetOpen_Click);
				}
				if (btnPresetSave != null)
				{
					btnPresetSave.Click -= new EventHandler(btnPresetSave_Click);
				}
				FinishingDialog -= new CyFinishDialogEventHandler(OnFinishingDialog);
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CyPageDialog));
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "CyPageDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
		}

		#endregion
        #region ShowDialog implementations

        /// <summary>
        /// Shows the dialog modally.
        /// </summary>
        /// <returns>The <see cref="System.Windows.Forms.DialogResult"/> of the dialog.</returns>
        new public DialogResult ShowDialog()
        {
            // The cast decides which three-argument overload is meant. Index 0 preselects the
            // first page.
            return ShowDialog(null, (ICyDialogObject)null, 0);
        }

        /// <summary>
        /// Defines the owner of the dialog. The dialog will be centered on its owner and stacked to its parent. It will
        /// be shown modal to the parent of the owner window.
        /// </summary>
        /// <param name="owner">The window that owns this dialog.</param>
        /// <returns>The <see cref="System.Windows.Forms.DialogResult"/> of the dialog.</returns>
        new public DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
        {
            // The cast picks the ICyDialogObject overload. Index 0 preselects the first page,
            // unlike the owner overloads that take a data object, which pass -1.
            return ShowDialog(owner, (ICyDialogObject)null, 0);
        }

        /// <summary>
        /// Maps the data object to the dialog and shows the dialog modally. Data objects which support the
        /// <see cref="ICyDialogPageProvider"/> interface will present the own dialog pages.
        /// </summary>
        /// <param name="dataObject">The data object represented by this dialog.</param>
        /// <returns>The <see cref="System.Windows.Forms.DialogResult"/> of the dialog.</returns>
        public DialogResult ShowDialog(CyDialogData dataObject)
        {
            // Passing 0 always preselects the first page. The owner overload passes -1, which
            // keeps a page already selected.
            return ShowDialog(null, dataObject, 0);
        }

        /// <summary>
        /// Defines the owner of the dialog. The dialog will be centered on its owner and stacked to its parent. It will
        /// be shown modal to the parent of the owner window. Maps the data object to the dialog and shows the dialog
        /// modally. Data objects which support the <see cref="ICyDialogPageProvider"/> interface will present the own
        /// dialog pages.
        /// </summary>
        /// <param name="owner">The window that owns this dialog.</param>
        /// <param name="dataObject">The data object represented by this dialog.</param>
        /// <returns>The <see cref="System.Windows.Forms.DialogResult"/> of the dialog.</returns>
        new public DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner, CyDialogData dataObject)
        {
            // Passing -1 keeps a selection made while pages were added, and otherwise falls back
            // to the first page.
            return ShowDialog(owner, dataObject, -1);
        }

        /// <summary>
        /// Defines the owner of the dialog. The dialog will be centered on its owner and stacked to its parent. It will
        /// be shown modal to the parent of the owner window. Maps the data object to the dialog and shows the dialog
        /// modally. Data objects which support the <see cref="ICyDialogPageProvider"/> interface will present the own
        /// dialog pages otherwise a present dedicated dialog page can be selected via
        /// <paramref name="preselectPageNode"/>.
        /// </summary>
        /// <param name="owner">The window that owns this dialog.</param>
        /// <param name="dataObject">The data object represented by this dialog.</param>
        /// <param name="preselectPageNode">The index of the preselected page to show. If no preselection is required
        /// set the value to -1.</param>
        /// <returns>The <see cref="System.Windows.Forms.DialogResult"/> of the dialog.</returns>
        public DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner, CyDialogData dataObject,
                                       int preselectPageNode)
        {
            // Clone the data object to decouple the changes.
            CyDialogData dataObjectClone = (CyDialogData)dataObject.Clone();
            Text = dataObjectClone.DialogTitle;
            if(CustomizedDialogTitle != null)
            {
                Text = CustomizedDialogTitle;
            }

            // Initialize the dialog pages of the selected object.
            ICyDialogPageProvider provider = dataObjectClone as ICyDialogPageProvider;
            if (provider != null)
            {
                // The provider adds its pages into this dialog. A null parent node places them at
                // the top level.
                provider.AddDialogPages(new CyDialogPageArgs(this, null, true));
            }

            // Check if the dialog result may be proceeded.
            if (PageContainer.PageNodes.Count == 0)
            {
                // Without pages the call returns Abort before any event is raised or handler
                // hooked, so no event cleanup is needed.
                MessageBox.Show(owner,
                                ResourceHelper.GetString("msgAbortBasePropertiesDialogPagesMissing"),
                                ResourceHelper.GetString("msgAbortBaseObjectDialogTitle"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                dataObjectClone.Dispose();
                return DialogResult.Abort;
            }

            // Initialize the dialog data to the new dialog instance.
            ArrayList dialogDataList = new ArrayList(1);
            dialogDataList.Add(dataObjectClone);
            // Even a single clone gets a one-element list, so pages read DialogDataObjects the
            // same way as with several objects. The list is detached again once the modal loop
            // returns.
            dataObjectClone.DialogDataObjects = dialogDataList;
            initEventArgs = new CyInitDialogEventArgs(dataObjectClone);
            // OnInitDialog runs before the pages initialize, so derived dialogs act first.
            OnInitDialog(initEventArgs);
            foreach (CyPageNode pageNode in PageContainer.PageNodes)
            {
                InitializeDialogData(pageNode, initEventArgs);
            }
            // The request handler is hooked so pages can be inserted or removed while the dialog
            // is open. FinalizeDialogEvents unhooks it through the finish arguments, which are
            // built from the same clone.
            InitializeDialogEvents(initEventArgs);
            // Prepare the finished event.
            finishEventArgs = new CyFinishDialogEventArgs(dataObjectClone, DialogResult.Cancel);

            // Define the preselected page to present.
            if ((preselectPageNode >= 0) && (preselectPageNode < PageContainer.PageNodes.Count))
            {
                // Only an index from 0 to Count-1 is honoured. A value of -1 or an out-of-range
                // index keeps a page already selected by a provider, or else falls back to the
                // first page. With three pages, 2 selects the last page and 5 behaves like -1.
                PageContainer.SelectedPageNode = PageContainer.PageNodes[preselectPageNode];
            }
            else if (PageContainer.SelectedPageNode == null)
            {
                PageContainer.SelectedPageNode = PageContainer.PageNodes[0];
            }

            // Perform the dialog.
            DialogResult result = base.ShowDialog(owner);
            dataObjectClone.DialogDataObjects = null;

            // On positive dialog result update the replacement object with the new values.
            if (result == DialogResult.OK)
            {
                // All edits were made on the clone only. Copying back and committing happen only
                // for OK, so Cancel, Abort or any other result leaves the caller's object as it
                // was. Values are copied before CommitChanges so that the commit sees the edited
                // state.
                dataObject.CopyValuesFrom(dataObjectClone);
                dataObject.CommitChanges();
            }

            // Finalize the finished dialog event.
            OnFinishedDialog();
            // Pages are finalized after the commit and before disposal, so they still reach the
            // data objects.
            foreach (CyPageNode pageNode in PageContainer.PageNodes)
            {
                FinalizeDialogData(pageNode, finishEventArgs);
            }
            FinalizeDialogEvents(finishEventArgs);

            // The clone is disposed last, after the pages and handlers are done with it.
            dataObjectClone.Dispose();
            // A page that finds the finished data unusable answers with another result (Abort).
            return finishEventArgs.Result;
        }

        /// <summary>
        /// Maps the data object list to the dialog and shows the dialog modally. The first data object defines
        /// the dialog type, so if only one data object is in the list the call is redirected to
        /// <see cref="ShowDialog(CyDialogData)"/>. The dialog pages remain case sensitive to the contained data
        /// objects.
        /// </summary>
        /// <param name="dataObjects">The list of data object to be represented by this dialog.</param>
        /// <returns>The <see cref="System.Windows.Forms.DialogResult"/> of the dialog.</returns>
        new public DialogResult ShowDialog(System.Collections.IList dataObjects)
        {
            // The cast routes to the owner and IList overload rather than to another overload with
            // reference parameters.
            return ShowDialog((System.Windows.Forms.IWin32Window)null, dataObjects);
        }

        /// <summary>
        /// Defines the owner of the dialog. The dialog will be centered on its owner and stacked to its parent. It will
        /// be shown modal to the parent of the owner window. Maps the data object list to the dialog and shows the
        /// dialog modally. The first data object defines the dialog type, so if only one data object is in the
        /// list the call is redirected to <see cref="ShowDialog(System.Windows.Forms.IWin32Window,CyDialogData)"/>.
        /// The dialog pages remain case sensitive to the contained data objects.
        /// </summary>
        /// <param name="owner">The window that owns this dialog.</param>
        /// <param name="dataObjects">The list of data object to be represented by this dialog.</param>
        /// <returns>The <see cref="System.Windows.Forms.DialogResult"/> of the dialog.</returns>
        new public DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner, System.Collections.IList dataObjects)
        {
            if (dataObjects.Count == 1)
            {
                // A single element takes the single-object path, so it is cloned there and uses
                // preselection -1.
                return ShowDialog(owner, dataObjects[0] as CyDialogData);
            }

            // Clone the data objects to decouple the changes.
            ArrayList dataObjectClones = new ArrayList(dataObjects.Count);
            // The foreach casts each element, so every element must be a CyDialogData. Otherwise
            // an InvalidCastException is thrown before any page is built.
            foreach(CyDialogData data in dataObjects)
            {
                dataObjectClones.Add(data.Clone());
            }

            // Initialize the dialog pages of the selected objects.
            ICyDialogService service = dataObjectClones[0] as ICyDialogService;
            // The title comes only from the first clone.
            if(service != null)
            {
                Text = service.DialogTitle;
            }
            if(CustomizedDialogTitle != null)
            {
                Text = CustomizedDialogTitle;
            }
            foreach(CyDialogData data in dataObjectClones)
            {
                ICyDialogPageProvider pageProvider = data as ICyDialogPageProvider;
                if(pageProvider != null)
                {
                    // Each clone adds its pages in list order, so pages of several objects appear
                    // one after another.
                    pageProvider.AddDialogPages(new CyDialogPageArgs(this, null, true));
                }
            }
            // The same Abort applies when none of the objects added a page.
            if(PageContainer.PageNodes.Count == 0)
            {
                MessageBox.Show(owner,
                                ResourceHelper.GetString("msgAbortBasePropertiesDialogPagesMissing"),
                                ResourceHelper.GetString("msgAbortBaseObjectDialogTitle"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                foreach (CyDialogData data in dataObjectClones)
                {
                    data.Dispose();
                }
                return DialogResult.Abort;
            }

            // Initialize the dialog data to the new dialog instance
            foreach(CyDialogData data in dataObjectClones)
            {
                // All clones share one list, so each page can reach the other edited objects.
                data.DialogDataObjects = dataObjectClones;
            }
            initEventArgs = new CyInitDialogEventArgs(dataObjectClones);
            OnInitDialog(initEventArgs);
            foreach (CyPageNode pageNode in PageContainer.PageNodes)
            {
                InitializeDialogData(pageNode, initEventArgs);
            }
            InitializeDialogEvents(initEventArgs);
            // Prepare the finished event
            finishEventArgs = new CyFinishDialogEventArgs(dataObjectClones, DialogResult.Cancel);

            // Define the preselected page to present.
            PageContainer.SelectedPageNode = PageContainer.PageNodes[0];

            // Perform the dialog.
            DialogResult result = base.ShowDialog(owner);
            foreach (CyDialogData data in dataObjectClones)
            {
                data.DialogDataObjects = null;
            }

            // On positive dialog result update the replacement objects with the new values.
            if (result == DialogResult.OK)
            {
                for(int i=0; i<dataObjects.Count; i++)
                {
                    CyDialogData data = dataObjects[i] as CyDialogData;
                    if (data != null)
                    {
                        // Each original and its clone share an index, because the clones were
                        // added in list order. An original that is not a CyDialogData is skipped,
                        // and its clone's edits are dropped.
                        data.CopyValuesFrom(dataObjectClones[i] as CyDialogData);
                        data.CommitChanges();
                    }
                }
            }

            // Finalize the finished dialog event.
            OnFinishedDialog();
            foreach (CyPageNode pageNode in PageContainer.PageNodes)
            {
                FinalizeDialogData(pageNode, finishEventArgs);
            }
            FinalizeDialogEvents(finishEventArgs);

            // Clean up the data object clones.
            foreach (object data in dataObjectClones)
            {
                // The clones are disposed only after the pages are finalized and the handlers
                // removed.
                CyDialogData dataObject = data as CyDialogData;
                if (dataObject != null)
                {
                    dataObject.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Maps the <see cref="ICyDialogObject"/> to the dialog and shows the dialog modally.
        /// </summary>
        /// <param name="dialogObject">The dialog page provider which is to be shown in this dialog.</param>
        /// <returns>The <see cref="System.Windows.Forms.DialogResult"/> of the dialog.</returns>
        public DialogResult ShowDialog(ICyDialogObject dialogObject)
        {
            // Index 0 preselects the first page. The owner overload passes -1 instead.
            return ShowDialog(null, dialogObject, 0);
        }

        /// <summary>
        /// Defines the owner of the dialog. The dialog will be centered on its owner and stacked to its parent. It will
        /// be shown modal to the parent of the owner window. Maps the <see cref="ICyDialogObject"/> to the dialog
        /// and shows the dialog modally.
        /// </summary>
        /// <param name="owner">The window that owns this dialog.</param>
        /// <param name="dialogObject">The dialog page provider which is to be shown in this dialog.</param>
        /// <returns>The <see cref="System.Windows.Forms.DialogResult"/> of the dialog.</returns>
        new public DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner, ICyDialogObject dialogObject)
        {
            // Passing -1 keeps any selection made by PreparePageDialog, and otherwise falls back
            // to the first page.
            return ShowDialog(owner, dialogObject, -1);
        }

        /// <summary>
        /// Defines the owner of the dialog. The dialog will be centered on its owner and stacked to its parent. It will
        /// be shown modal to the parent of the owner window. Maps the <see cref="ICyDialogObject"/> to the dialog
        /// and shows the dialog modally.
        /// </summary>
        /// <param name="owner">The window that owns this dialog.</param>
        /// <param name="dialogObject">The dialog page provider which is to be shown in this dialog.</param>
        /// <param name="preselectPageNode">The index of the preselected page to show. If no preselection is required
        /// set the value to -1.</param>
        /// <returns>The <see cref="System.Windows.Forms.DialogResult"/> of the dialog.</returns>
        public DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner, ICyDialogObject dialogObject,
                                       int preselectPageNode)
        {
            // Initialize the dialog pages of the selected objects.
            if (dialogObject != null)
            {
                Text = dialogObject.DialogTitle;
            }
            if(CustomizedDialogTitle != null)
            {
                Text = CustomizedDialogTitle;
            }
            IList dataObjectList;
            if (dialogObject != null)
            {
                dataObjectList = dialogObject.PreparePageDialog(new CyDialogPageArgs(this, null, true));
            }
            else
            {
                throw new BaseArgumentException("No dialog object provided!", "dialogObject");
            }

            // A null or empty list from PreparePageDialog aborts with its own message, before the
            // page count check.
            if (dataObjectList == null || dataObjectList.Count == 0)
            {
                // No data object providing dialog pages
                MessageBox.Show(owner,
                                ResourceHelper.GetString("msgAbortBaseObjectPropertiesMissing"),
                                ResourceHelper.GetString("msgAbortBaseObjectDialogTitle"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return DialogResult.Abort;
            }

            // Check if the dialog result may be proceeded.
            if (PageContainer.PageNodes.Count == 0)
            {
                // Abort when the list exists but no page was added.
                MessageBox.Show(owner,
                                ResourceHelper.GetString("msgAbortBaseObjectDialogPagesMissing"),
                                ResourceHelper.GetString("msgAbortBaseObjectDialogTitle"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return DialogResult.Abort;
            }

            // Initialize the dialog data to the new dialog instance.
            foreach (CyDialogData data in dataObjectList)
            {
                // Every data object shares the returned list as its DialogDataObjects.
                data.DialogDataObjects = dataObjectList;
            }
            initEventArgs = new CyInitDialogEventArgs(dataObjectList);
            OnInitDialog(initEventArgs);
            foreach (CyPageNode pageNode in PageContainer.PageNodes)
            {
                InitializeDialogData(pageNode, initEventArgs);
            }
            InitializeDialogEvents(initEventArgs);
            // Prepare the finished event.
            finishEventArgs = new CyFinishDialogEventArgs(dataObjectList, DialogResult.Cancel);

            // Define the preselected page to present.
            if ((preselectPageNode >= 0) && (preselectPageNode < PageContainer.PageNodes.Count))
            {
                // The same preselection rule applies: an out-of-range index keeps an existing
                // selection or falls back to the first page.
                PageContainer.SelectedPageNode = PageContainer.PageNodes[preselectPageNode];
            }
            else if (PageContainer.SelectedPageNode == null)
            {
                PageContainer.SelectedPageNode = PageContainer.PageNodes[0];
            }

            // Perform the dialog.
            DialogResult result = base.ShowDialog(owner);
            foreach (CyDialogData dataObject in dataObjectList)
            {
                dataObject.DialogDataObjects = null;
            }

            // On positive dialog result update the replacement object with the new values.
            if (result == DialogResult.OK)
            {
                // Update the data separately, to allow independent data management in the object.
                bool updateFlag = dialogObject.InitializeUpdate();
                // Commits run only when ApplyDataToObject returns true. FinalizeUpdate always runs
                // with the flag from InitializeUpdate.
                if (dialogObject.ApplyDataToObject(dataObjectList, null))
                {
                    foreach (CyDialogData dataObject in dataObjectList)
                    {
                        dataObject.CommitChanges(dialogObject);
                    }
                }
                dialogObject.FinalizeUpdate(updateFlag);
            }

            // Finalize the finished dialog event.
            OnFinishedDialog();
            foreach (CyPageNode pageNode in PageContainer.PageNodes)
            {
                FinalizeDialogData(pageNode, finishEventArgs);
            }
            FinalizeDialogEvents(finishEventArgs);

            // Clean up the data objects.
            foreach (object data in dataObjectList)
            {
                // These data objects come from PreparePageDialog and are disposed here, after
                // finalization.
                CyDialogData dataObject = data as CyDialogData;
                if (dataObject != null)
                {
                    dataObject.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Maps the <see cref="ICyDialogObject"/> and additionally the fellow objects to the dialog and shows the
        /// dialog modally.
        /// </summary>
        /// <param name="dialogObject">The dialog page provider which is to be shown in this dialog.</param>
        /// <param name="objectList">The list of additional fellow objects to be represented by the dialog pages
        /// of <paramref name="dialogObject"/>.</param>
        /// <returns>The <see cref="System.Windows.Forms.DialogResult"/> of the dialog.</returns>
        /// <remarks>The dialog pages remain case independent to the contained data objects. All dialog pages of
        /// <paramref name="dialogObject"/> will be handled first.</remarks>
        public DialogResult ShowDialog(ICyDialogObject dialogObject, IList objectList)
        {
            return ShowDialog(null, dialogObject, objectList);
        }

        /// <summary>
        /// Defines the owner of the dialog. The dialog will be centered on its owner and stacked to its parent. It will
        /// be shown modal to the parent of the owner window. Maps the <see cref="ICyDialogObject"/> and
        /// additionally the fellow objects to the dialog and shows the dialog modally.
        /// </summary>
        /// <param name="owner">The window that owns this dialog.</param>
        /// <param name="dialogObject">The dialog page provider which is to be shown in this dialog.</param>
        /// <param name="objectList">The list of additional fellow objects to be represented by the dialog pages
        /// of <paramref name="dialogObject"/>.</param>
        /// <returns>The <see cref="System.Windows.Forms.DialogResult"/> of the dialog.</returns>
        /// <remarks>The dialog pages remain case independent to the contained data objects. All dialog pages of
        /// <paramref name="dialogObject"/> will be handled first.</remarks>
        public DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner, ICyDialogObject dialogObject,
                                       IList objectList)
        {
            // If provided, the fellow objects highly depend on an additional dialog object provider for the dialog.
            CyDialogFellowObjectList list = objectList as CyDialogFellowObjectList;
            // Two combinations are accepted: a CyDialogFellowObjectList together with a dialog
            // object, or any other IList with no dialog object. A fellow list without a dialog
            // object is rejected here.
            if ((list != null) && (dialogObject == null))
            {
                throw new BaseArgumentException("Providing a list of fellow objects but no dialog object!",
                                                "dialogObject");
            }
            // If not provided, the fellow objects are independent and have no inter-dependencies probably.
            else if ((list == null) && (dialogObject != null))
            {
                // A plain list combined with a dialog object is rejected as well. For example, a
                // dialog object plus an ArrayList throws, while null plus an ArrayList proceeds.
                throw new BaseArgumentException("Providing a list of independent objects and a dialog object!",
                                                "dialogObject");
            }

            // If no fellow object is in the list the call is redirected to <see cref="ShowDialog(ICyDialogObject)"/>.
            if ((dialogObject != null) && (objectList.Count == 0))
            {
                // A fellow list with no entries falls back to the single dialog object path. That
                // path selects pages with -1 and uses its own update sequence.
                return ShowDialog(owner, dialogObject);
            }

            // Initialize the dialog pages of the selected objects.
            if (dialogObject != null)
            {
                Text = dialogObject.DialogTitle;
            }
            else
            {
                // Without a dialog object, the title comes from the first object if it is an
                // ICyDialogService.
                ICyDialogService service = objectList[0] as ICyDialogService;
                if (service != null)
                {
                    Text = service.DialogTitle;
                }
            }
            if (CustomizedDialogTitle != null)
            {
                Text = CustomizedDialogTitle;
            }

            // The primary list stays null without a dialog object, and the loops below check for
            // that.
            IList primaryObjectList = null;
            IList secondaryObjectList = new ArrayList(objectList.Count);
            if (dialogObject != null)
            {
                primaryObjectList = dialogObject.PreparePageDialog(new CyDialogPageArgs(this, null, true));

                // The primary object must deliver data. Otherwise the call aborts before any
                // fellow page is added.
                if ((primaryObjectList == null) || (primaryObjectList.Count == 0))
                {
                    // No data object providing dialog pages
                    MessageBox.Show(owner,
                                    ResourceHelper.GetString("msgAbortBaseObjectPropertiesMissing"),
                                    ResourceHelper.GetString("msgAbortBaseObjectDialogTitle"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return DialogResult.Abort;
                }
            }

            // Add dialog pages of the fellow objects and create the data page infrastructure
            CyPageNode pageNode;
            foreach (object dataObject in objectList)
            {
                ICyDialogObject dialogObjectProvider = dataObject as ICyDialogObject;
                if (dialogObjectProvider != null)
                {
                    // Each fellow gets its own top-level node of type DefaultDialogObjectPage,
                    // titled with its DialogTitle and appended after the primary pages. Passing
                    // that node to AddDialogPages nests the fellow's pages under it. The returned
                    // list holds the data objects those pages edit.
                    pageNode = new CyPageNode(typeof(DefaultDialogObjectPage), null);
                    pageNode.Text = dialogObjectProvider.DialogTitle;
                    PageContainer.PageNodes.Add(pageNode);
                    secondaryObjectList.Add(dialogObjectProvider.AddDialogPages(new CyDialogPageArgs(this, pageNode, true)));
                }
                else
                {
                    // A null entry keeps secondaryObjectList aligned by index with objectList. The
                    // update loops rely on this when they read secondaryObjectList[i] for
                    // objectList[i].
                    secondaryObjectList.Add(null);
                }
            }

            // Check if the dialog result may be proceeded.
            if (PageContainer.PageNodes.Count == 0)
            {
                // Reached when neither the primary object nor any fellow added a page.
                MessageBox.Show(owner,
                                ResourceHelper.GetString("msgAbortBaseObjectsDialogPagesMissing"),
                                ResourceHelper.GetString("msgAbortBaseObjectDialogTitle"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return DialogResult.Abort;
            }

            // Initialize the dialog data to the new dialog instance. The primary list has to initialized, even if none
            // is provided.
            if (primaryObjectList != null)
            {
                // The primary list may contain null entries, which are skipped.
                foreach (CyDialogData data in primaryObjectList)
                {
                    if (data != null)
                    {
                        data.DialogDataObjects = primaryObjectList;
                    }
                }
            }
            // Initialize the secondary list independent from provision.
            foreach (IList subList in secondaryObjectList)
            {
                // Each fellow's data objects get their own sublist, so they see only their own
                // group.
                if (subList == null)
                {
                    continue;
                }
                foreach (CyDialogData data in subList)
                {
                    if (data != null)
                    {
                        data.DialogDataObjects = subList;
                    }
                }
            }
            initEventArgs = new CyInitDialogEventArgs(primaryObjectList, secondaryObjectList);
            OnInitDialog(initEventArgs);
            foreach (CyPageNode page in PageContainer.PageNodes)
            {
                InitializeDialogData(page, initEventArgs);
            }
            InitializeDialogEvents(initEventArgs);
            // Prepare the finished event
            finishEventArgs = new CyFinishDialogEventArgs(primaryObjectList, secondaryObjectList, DialogResult.Cancel);

            // Define the preselected page to present.
            PageContainer.SelectedPageNode = PageContainer.PageNodes[0];

            // Perform the dialog.
            DialogResult result = base.ShowDialog(owner);
            // Shared lists are detached from all data objects once the modal loop returns, before
            // any commit.
            if (primaryObjectList != null)
            {
                foreach (CyDialogData data in primaryObjectList)
                {
                    if (data != null)
                    {
                        data.DialogDataObjects = null;
                    }
                }
            }
            foreach (IList subList in secondaryObjectList)
            {
                if (subList == null)
                {
                    continue;
                }
                foreach (CyDialogData data in subList)
                {
                    if (data != null)
                    {
                        data.DialogDataObjects = null;
                    }
                }
            }

            // On positive dialog result update the replacement objects with the new values.
            if (result == DialogResult.OK)
            {
                // The earlier redirect returns whenever a dialog object comes with an empty list.
                // So a dialog object that reaches this point always has fellows, and the else
                // branch below runs only without a dialog object.
                if (dialogObject != null && objectList.Count > 0)
                {
                    // Update primary object and fellows together.
                    ICyDialogObject[] updateProviders = new ICyDialogObject[objectList.Count + 1];
                    // Slot 0 holds the primary dialog object and slot i+1 holds the fellow at
                    // index i, paired with secondaryObjectList[i]. With two fellows the array has
                    // three slots, and slot 2 pairs objectList[1] with secondaryObjectList[1]. A
                    // fellow that is not an ICyDialogObject leaves a null slot, which both loops
                    // below skip.
                    updateProviders[0] = dialogObject;
                    for (int i=0; i<objectList.Count; i++)
                    {
                        updateProviders[i+1] = objectList[i] as ICyDialogObject;
                    }
                    // Update all data objects at once.
                    bool[] updateFlags = new bool[objectList.Count + 1];
                    for (int i=0; i<updateProviders.Length; i++)
                    {
                        if (updateProviders[i] != null)
                        {
                            // Every provider is initialized and applied before any provider is
                            // finalized, so all of them are inside their update at the same time.
                            // If one provider's ApplyDataToObject returns false, only that
                            // provider's commits are skipped. Its FinalizeUpdate still runs later
                            // with its own flag.
                            updateFlags[i] = updateProviders[i].InitializeUpdate();
                            IList dataObjects = (i == 0) ? primaryObjectList : secondaryObjectList[i-1] as IList;
                            if (updateProviders[i].ApplyDataToObject(dataObjects, null) && (dataObjects != null))
                            {
                                foreach (CyDialogData dataObject in dataObjects)
                                {
                                    dataObject.CommitChanges(updateProviders[i]);
                                }
                            }
                        }
                    }
                    // Finalize the updates in reverse order.
                    for (int i=updateProviders.Length-1; i>=0; i--)
                    {
                        if (updateProviders[i] != null)
                        {
                            // Finalization runs from the last slot down to slot 0, the reverse of
                            // initialization. With three slots, the order is initialize 0, 1, 2
                            // and then finalize 2, 1, 0, so the primary dialog object ends its
                            // update last.
                            updateProviders[i].FinalizeUpdate(updateFlags[i]);
                        }
                    }
                }
                else
                {
                    // Update the data separately, to allow independent data management in the object.
                    if (dialogObject != null)
                    {
                        bool updateFlag = dialogObject.InitializeUpdate();
                        if (dialogObject.ApplyDataToObject(primaryObjectList, null))
                        {
                            foreach (CyDialogData dataObject in primaryObjectList)
                            {
                                dataObject.CommitChanges(dialogObject);
                            }
                        }
                        dialogObject.FinalizeUpdate(updateFlag);
                    }
                    for (int i=0; i<objectList.Count; i++)
                    {
                        ICyDialogObject provider = objectList[i] as ICyDialogObject;
                        if (provider != null)
                        {
                            bool updateFlag = provider.InitializeUpdate();
                            if (provider.ApplyDataToObject(secondaryObjectList[i] as IList, null))
                            {
                                IList dataObjects = secondaryObjectList[i] as IList;
                                if (dataObjects != null)
                                {
                                    foreach (CyDialogData dataObject in dataObjects)
                                    {
                                        dataObject.CommitChanges(provider);
                                    }
                                }
                            }
                            provider.FinalizeUpdate(updateFlag);
                        }
                    }
                }
            }

            // Finalize the finished dialog event.
            OnFinishedDialog();
            foreach (CyPageNode page in PageContainer.PageNodes)
            {
                FinalizeDialogData(page, finishEventArgs);
            }
            FinalizeDialogEvents(finishEventArgs);

            // Clean up the data objects.
            if (primaryObjectList != null)
            {
                // Data objects are disposed only after the pages have finished with them.
                foreach (object data in primaryObjectList)
                {
                    CyDialogData dataObject = data as CyDialogData;
                    if (dataObject != null)
                    {
                        dataObject.Dispose();
                    }
                }
            }
            // Clean up the data objects of the fellow objects.
            foreach (IList subList in secondaryObjectList)
            {
                if (subList == null)
                {
                    continue;
                }
                foreach (object data in subList)
                {
                    CyDialogData dataObject = data as CyDialogData;
                    if (dataObject != null)
                    {
                        dataObject.Dispose();
                    }
                }
            }
            return result;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets the dialog page container. The method has no function here, it is just defined to have a 
        /// common interface with the <c>CyPageDockableWindow</c>.
        /// </summary>
        /// <value>The page layout.</value>
        public virtual CyDialogPageContainer PageContainer
		{
			get
			{
				// This returns null here. Every method of this class reads PageContainer.PageNodes
				// or SelectedPageNode, so a derived class has to override this property before
				// ShowDialog, the buttons or page requests are used.
				return null;
			}
		}

        /// <summary>
        /// Gets or sets the type of data object handling for the data events. 
        /// </summary>
        public PageEventHandlingType DataEventHandling
        {
            get { return dataEventHandling; }
            set { dataEventHandling = value; }
        }
        /// <summary>
        /// By default, apply handles each distinct data object once. The other modes default to the
        /// selected page's data.
        /// </summary>
        private PageEventHandlingType dataEventHandling = PageEventHandlingType.EachDataObjectOnce;

        /// <summary>
        /// Gets or sets the type of data object handling for the defaults event. 
        /// </summary>
        public PageEventHandlingType DefaultsEventHandling
        {
            get { return defaultsEventHandling; }
            set { defaultsEventHandling = value; }
        }
        private PageEventHandlingType defaultsEventHandling = PageEventHandlingType.SelectedPageDataObject;

        /// <summary>
        /// Gets or sets the data object handling for the preset event. 
        /// </summary>
        public PageEventHandlingType PresetEventHandling
        {
            get { return presetEventHandling; }
            set { presetEventHandling = value; }
        }
        private PageEventHandlingType presetEventHandling = PageEventHandlingType.SelectedPageDataObject;

        /// <summary>
        /// Gets or sets the data object handling for the preview event. 
        /// </summary>
        public PageEventHandlingType PreviewEventHandling
        {
            get { return previewEventHandling; }
            set { previewEventHandling = value; }
        }
        private PageEventHandlingType previewEventHandling = PageEventHandlingType.SelectedPageDataObject;

        #endregion
        #region Overridables

        /// <summary>
        /// Overridable event handling for a changed page node selection event. Provides an updated 3D preview window
        /// to the page node.
        /// </summary>
        /// <param name="pageNode">The selected page node.</param>
        /// <param name="pageContainer">The page container storing the selected page node.</param>
        /// <param name="eventArgs">The value of the event.</param>
        /// <remarks>In contrast to the standard data event handling for a selected page node the
        /// preview is handled via <see cref="PreviewEventHandling"/>.</remarks>
        virtual internal void OnPageSelectionChanged(CyDialogPage pageNode, CyDialogPageContainer pageContainer,
                                                     CyPageSelectionEventArgs eventArgs)
        {
            // Handle the preview to be refreshed.
            if (previewWindow != null)
            {
                // Handle at least some data.
                CyDialogData selectedData = GetDialogDataForSelectedPage(pageNode.PageNode, previewEventHandling);
                // If the newly selected data has neither a provider nor an updater, the open panel
                // is closed instead of showing data from another page.
                if ((selectedData == null) ||
                    ((!(selectedData is ICyDialogPreviewProvider)) && (!(selectedData is ICyDialogPreviewUpdater))))
                {
                    previewWindow.Close();
                }
                // Select the provider.
                else
                {
                    ICyDialogPreviewProvider provider = null;
                    // A data object that is itself a provider wins over one that only refers to a
                    // provider.
                    if (selectedData is ICyDialogPreviewProvider)
                    {
                        provider = selectedData as ICyDialogPreviewProvider;
                    }
                    else if (selectedData is ICyDialogPreviewUpdater)
                    {
                        ICyDialogPreviewUpdater updater = selectedData as ICyDialogPreviewUpdater;
                        provider = updater.PreviewProvider;
                    }
                    // Update the provider.
                    if ((provider != null) && (!object.ReferenceEquals(provider, previewWindow.PreviewProvider)))
                    {
                        PresentPreviewWindow(provider);
                    }
                }
            }
        }

        #endregion
        #region UI event handling

        /// <summary>
        /// Updates the button state of the dialog pages within the hierarchy whose data parent matches.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObject">The parent data object to match.</param>
        private static void SetNodeCancelVisibility(CyPageNode current, object dataObject)
        {
            // Handle the current page if the parent matches the selected object.
            if (ReferenceEquals(dataObject, current.DataObject.Parent))
            {
                // The parent is compared by reference, so only pages whose data object has exactly
                // this parent are handled. The walk continues into the children whether or not the
                // current page matched.
                current.DialogPage.ShowButton(false);
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodeCancelVisibility(child, dataObject);
            }
        }

        /// <summary>
        /// Updates the button state of the dialog pages within the hierarchy.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObjects">The already handled data objects, or <b>null</b> to handle every page.</param>
        private static void SetNodeCancelVisibility(CyPageNode current, ArrayList dataObjects)
        {
            // Handle each data object only once if a list is provided.
            if (dataObjects != null)
            {
                // ArrayList.Contains compares with Equals, so data objects that are equal count as
                // already handled. A skipped page's children are still walked.
                if (!dataObjects.Contains(current.DataObject))
                {
                    current.DialogPage.ShowButton(false);
                    dataObjects.Add(current.DataObject);
                }
            }
            else
            {
                current.DialogPage.ShowButton(false);
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodeCancelVisibility(child, dataObjects);
            }
        }
        
        
        /// <summary>
        /// Event handler implementation to commit any data applied to the data objects of the dialog data.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments, here empty.</param>
        private void btnApply_Click(object sender, EventArgs e)
		{
			try
			{
				// Finish Editing
				PageContainer.SelectedPageNode.DialogPage.FinishControlEditing();

                // Editing in the selected page has already been ended, so a value still held in a
                // control takes part in the apply.
                switch (dataEventHandling)
                {
                    // Handle at least the first page data object.
                    case PageEventHandlingType.FirstPageDataObject:
					{
                        // Only the first page is applied, whichever page is selected.
                        PageContainer.PageNodes[0].DialogPage.ShowButton(true);
						break;
					}
					// Handle all page data objects belonging to the first page data parent.
                    case PageEventHandlingType.FirstPageDataParent:
					{
                        // The cancel flag of the reference page is saved before the walk and
                        // restored after it. The walk may also call ShowButton(false) on that
                        // page, and restoring keeps its cancel state as it was before.
                        bool showCancel = PageContainer.PageNodes[0].DialogPage.GetShowButtonCancel();
                        foreach (CyPageNode current in PageContainer.PageNodes)
                        {
                            SetNodeCancelVisibility(current, PageContainer.PageNodes[0].DialogPage.Data.Parent);
                        }
                        PageContainer.PageNodes[0].DialogPage.SetShowButtonCancel(showCancel);
                        break;
					}
					// Handle the selected data objects.
                    case PageEventHandlingType.SelectedPageDataObject:
					{
                        PageContainer.SelectedPageNode.DialogPage.ShowButton(true);
						break;
					}
					// Handle all page data objects belonging to the selected page data parent.
                    case PageEventHandlingType.SelectedPageDataParent:
					{
                        // The selected page's cancel flag is saved and restored around the walk
                        // for the same reason.
                        bool showCancel = PageContainer.SelectedPageNode.DialogPage.GetShowButtonCancel();
                        foreach (CyPageNode current in PageContainer.PageNodes)
                        {
                            SetNodeCancelVisibility(current, PageContainer.SelectedPageNode.DialogPage.Data.Parent);
                        }
                        PageContainer.SelectedPageNode.DialogPage.SetShowButtonCancel(showCancel);
                        break;
					}
					// Handle the data objects of all pages.
                    case PageEventHandlingType.AllPages:
					{
                        // The first page's cancel flag is saved and restored, because the walk
                        // also reaches the first page.
                        bool showCancel = PageContainer.PageNodes[0].DialogPage.GetShowButtonCancel();
                        foreach (CyPageNode current in PageContainer.PageNodes)
                        {
                            // The null literal binds to the ArrayList overload, because ArrayList
                            // is more specific than object. So this walks every page without
                            // skipping duplicates. It does not match pages whose data parent is
                            // null.
                            SetNodeCancelVisibility(current, null);
                        }
                        PageContainer.PageNodes[0].DialogPage.SetShowButtonCancel(showCancel);
                        break;
					}
					// Handle the data objects of all pages avoiding double handlings.
                    case PageEventHandlingType.EachDataObjectOnce:
					{
                        bool showCancel = PageContainer.PageNodes[0].DialogPage.GetShowButtonCancel();
                        // This record of handled data objects lives for a single click. Each data
                        // object is applied once, no matter how many pages show it.
                        ArrayList dataObjects = new ArrayList();
                        foreach (CyPageNode current in PageContainer.PageNodes)
                        {
                            SetNodeCancelVisibility(current, dataObjects);
                        }
                        PageContainer.PageNodes[0].DialogPage.SetShowButtonCancel(showCancel);
                        break;
					}
				}

			}
			catch(Exception ex)
			{
                // Errors are logged and swallowed, so a failing page leaves the dialog open and
                // the other handlers keep working.
                Logging.Log(this, "btnApply_Click", ex.Message, LoggingType.Error);
			}
		}

        /// <summary>
        /// Resets the dialog pages within the hierarchy whose data parent matches to their defaults.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObject">The parent data object to match.</param>
        /// <param name="eventArgs">The event arguments to be handled.</param>
        private static void SetNodeDefaults(CyPageNode current, object dataObject, CyDialogDefaultsEventArgs eventArgs)
        {
            // Handle the current page if the parent matches the selected object.
            if (ReferenceEquals(dataObject, current.DataObject.Parent))
            {
                // Reference match on the data parent. Children are visited even when this page
                // does not match.
                current.DialogPage.ShowButtonDefaults(eventArgs);
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodeDefaults(child, dataObject, eventArgs);
            }
        }

        /// <summary>
        /// Resets the dialog pages within the hierarchy to their defaults.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObjects">The already handled data objects, or <b>null</b> to handle every page.</param>
        /// <param name="eventArgs">The event arguments to be handled.</param>
        private static void SetNodeDefaults(CyPageNode current, ArrayList dataObjects, CyDialogDefaultsEventArgs eventArgs)
        {
            // Handle each data object only once if a list is provided.
            if (dataObjects != null)
            {
                // The data object is recorded after its page is reset, so a later page with an
                // equal data object is skipped.
                if (!dataObjects.Contains(current.DataObject))
                {
                    current.DialogPage.ShowButtonDefaults(eventArgs);
                    dataObjects.Add(current.DataObject);
                }
            }
            else
            {
                current.DialogPage.ShowButtonDefaults(eventArgs);
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodeDefaults(child, dataObjects, eventArgs);
            }
        }
        
        /// <summary>
        /// Event handler implementation to reset the page content to the default configuration.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments, here empty.</param>
		private void btnDefault_Click(object sender, EventArgs e)
		{
			// Persistence of the user configuration is suppressed while defaults are written. The
			// finally block turns it back on and writes pending changes once, even when a page
			// throws. There is no catch, so the exception still reaches the caller after that.
			try
			{
                // Avoid default preset on global storage.
                GlobalConfig.UserConfig.SuppressPersistence = true;
                // Prepare the defaults event.
                CyDialogDefaultsEventArgs eventArgs =
                    new CyDialogDefaultsEventArgs(PageContainer.SelectedPageNode.DialogPage);
                // In every mode the defaults event arguments are built from the selected page,
                // even when other pages are the ones being reset.
                switch(defaultsEventHandling)
                {
                    // Handle at least the first page data object.
                    case PageEventHandlingType.FirstPageDataObject:
					{
                        PageContainer.PageNodes[0].DialogPage.ShowButtonDefaults(eventArgs);
						break;
					}
					// Handle all page data object of the initial page data parent.
                    case PageEventHandlingType.FirstPageDataParent:
					{
                        foreach (CyPageNode current in PageContainer.PageNodes)
                        {
                            SetNodeDefaults(current, PageContainer.PageNodes[0].DialogPage.Data.Parent, eventArgs);
                        }
                        break;
					}
					// Handle the data objects of the selected page.
                    case PageEventHandlingType.SelectedPageDataObject:
					{
                        PageContainer.SelectedPageNode.DialogPage.ShowButtonDefaults(eventArgs);
						break;
					}
					// Handle all page data object of the selected page data parent.
                    case PageEventHandlingType.SelectedPageDataParent:
					{
                        foreach (CyPageNode current in PageContainer.PageNodes)
                        {
                            SetNodeDefaults(current, PageContainer.SelectedPageNode.DialogPage.Data.Parent, eventArgs);
                        }
                        break;
					}
					// Handle the data objects of all pages.
                    case PageEventHandlingType.AllPages:
					{
                        foreach (CyPageNode current in PageContainer.PageNodes)
                        {
                            // The null literal selects the ArrayList overload, so every page in
                            // the hierarchy gets its defaults reset, with no duplicate check.
                            SetNodeDefaults(current, null, eventArgs);
                        }
                        break;
					}
					// Handle the data objects of all pages avoiding double handlings.
                    case PageEventHandlingType.EachDataObjectOnce:
					{
                        ArrayList dataObjects = new ArrayList();
                        foreach (CyPageNode current in PageContainer.PageNodes)
                        {
                            SetNodeDefaults(current, dataObjects, eventArgs);
                        }
                        break;
					}
				}
			}
			finally
			{
                GlobalConfig.UserConfig.SuppressPersistence = false;
                // Pending changes are written only when the reset actually produced some, so a
                // reset that changes nothing causes no write.
                if (GlobalConfig.UserConfig.HasUnpersistedChanges)
                {
                    GlobalConfig.UserConfig.PersistChanges();
                }
			}
		}

        /// <summary>
        /// Fills the options window with the dialog pages within the hierarchy whose data parent matches.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObject">The parent data object to match.</param>
        private void SetNodeProperties(CyPageNode current, object dataObject)
        {
            // Handle the current page if the parent matches the selected object.
            if (ReferenceEquals(dataObject, current.DataObject.Parent))
            {
                current.DialogPage.FillOptionsWindow(optionsWindow.PropertyGrid);
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodeProperties(child, dataObject);
            }
        }

        /// <summary>
        /// Fills the options window with the dialog pages within the hierarchy.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObjects">The already handled data objects, or <b>null</b> to handle every page.</param>
        private void SetNodeProperties(CyPageNode current, ArrayList dataObjects)
        {
            // Handle each data object only once if a list is provided.
            if (dataObjects != null)
            {
                if (!dataObjects.Contains(current.DataObject))
                {
                    current.DialogPage.FillOptionsWindow(optionsWindow.PropertyGrid);
                    dataObjects.Add(current.DataObject);
                }
            }
            else
            {
                current.DialogPage.FillOptionsWindow(optionsWindow.PropertyGrid);
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodeProperties(child, dataObjects);
            }
        }

        /// <summary>
        /// Event handler implementation to show or hide the <see cref="OptionsToolWindow"/>.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments, here empty.</param>
        private void btnOptions_Click(object sender, EventArgs e)
		{
            // Lazy initialization of the options window
            if (optionsWindow == null)
            {
                // The window is created on first use and discarded by optionsWindow_Closed. The
                // next click after closing builds a fresh window and hooks its events again.
                optionsWindow = new OptionsToolWindow(this);
                optionsWindow.SlideDirection = CySlideDialog.SlideDirectionType.Right;
                optionsWindow.OptionChanged += new OptionsEventHandler(optionsWindow_OptionChanged);
                optionsWindow.Closed += new EventHandler(optionsWindow_Closed);
            }

            // The grid is filled only while the window is not expanded. Slide is called in both
            // states. The options window follows PresetEventHandling, not a setting of its own.
            if (!optionsWindow.IsExpanded)
            {
                switch(presetEventHandling)
                {
                    // Handle at least the first page data object.
                    case PageEventHandlingType.FirstPageDataObject:
                    {
                        PageContainer.PageNodes[0].DialogPage.FillOptionsWindow(optionsWindow.PropertyGrid);
                        break;
                    }
                    // Handle all page data object of the initial page data parent.
                    case PageEventHandlingType.FirstPageDataParent:
                    {
                        foreach (CyPageNode current in PageContainer.PageNodes)
                        {
                            SetNodeProperties(current, PageContainer.PageNodes[0].DialogPage.Data.Parent);
                        }
                        break;
                    }
                    // Handle the data objects of the selected page.
                    case PageEventHandlingType.SelectedPageDataObject:
                    {
                        PageContainer.SelectedPageNode.DialogPage.FillOptionsWindow(optionsWindow.PropertyGrid);
                        break;
                    }
                    // Handle all page data object of the selected page data parent.
                    case PageEventHandlingType.SelectedPageDataParent:
                    {
                        foreach (CyPageNode current in PageContainer.PageNodes)
                        {
                            SetNodeProperties(current, PageContainer.SelectedPageNode.DialogPage.Data.Parent);
                        }
                        break;
                    }
                    // Handle the data objects of all pages.
                    case PageEventHandlingType.AllPages:
                    {
                        foreach (CyPageNode current in PageContainer.PageNodes)
                        {
                            // The null literal selects the ArrayList overload, so every page in
                            // the hierarchy fills the options grid, even pages that share a data
                            // object.
                            SetNodeProperties(current, null);
                        }
                        break;
                    }
                    // Handle the data objects of all pages avoiding double handlings.
                    case PageEventHandlingType.EachDataObjectOnce:
                    {
                        ArrayList dataObjects = new ArrayList();
                        foreach (CyPageNode current in PageContainer.PageNodes)
                        {
                            SetNodeProperties(current, dataObjects);
                        }
                        break;
                    }
                }
            }

            optionsWindow.Slide();
        }
   
        /// <summary>
        /// Event handler implementation to discard the options window object.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments, here empty.</param>
        private void optionsWindow_Closed(object sender, EventArgs e)
        {
            // Stop receiving property changed events.
            optionsWindow.OptionChanged -= new OptionsEventHandler(optionsWindow_OptionChanged);
            // Both events are unhooked so the closed window no longer calls into this dialog.
            // Clearing the field makes the next click create a new window.
            optionsWindow.Closed -= new EventHandler(optionsWindow_Closed);
            // Finally discard the toolwindow.
            optionsWindow = null;
        }

        /// <summary>
        /// Fills the preview with the dialog pages within the hierarchy whose data parent matches.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObject">The parent data object to match.</param>
        /// <param name="previewWindow">The preview control to fill.</param>
        private static void SetNodePreview(CyPageNode current, object dataObject, BrivelinPreview previewWindow)
        {
            // Handle the current page if the parent matches the selected object.
            if (ReferenceEquals(dataObject, current.DataObject.Parent))
            {
                current.DialogPage.FillPreviewWindow(previewWindow);
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodePreview(child, dataObject, previewWindow);
            }
        }

        /// <summary>
        /// Fills the preview with the dialog pages within the hierarchy.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObjects">The already handled data objects, or <b>null</b> to handle every page.</param>
        /// <param name="previewWindow">The preview control to fill.</param>
        private static void SetNodePreview(CyPageNode current, ArrayList dataObjects, BrivelinPreview previewWindow)
        {
            // Handle each data object only once if a list is provided.
            if (dataObjects != null)
            {
                if (!dataObjects.Contains(current.DataObject))
                {
                    current.DialogPage.FillPreviewWindow(previewWindow);
                    dataObjects.Add(current.DataObject);
                }
            }
            else
            {
                current.DialogPage.FillPreviewWindow(previewWindow);
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodePreview(child, dataObjects, previewWindow);
            }
        }
        
        /// <summary>
        /// Fills the preview information of the dialog pages within the hierarchy whose data parent matches.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObject">The parent data object to match.</param>
        private static void SetNodePreviewInfo(CyPageNode current, object dataObject)
        {
            // Handle the current page if the parent matches the selected object.
            if (ReferenceEquals(dataObject, current.DataObject.Parent))
            {
                current.DialogPage.FillPreviewInfo();
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodePreviewInfo(child, dataObject);
            }
        }

        /// <summary>
        /// Fills the preview information of the dialog pages within the hierarchy.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObjects">The already handled data objects, or <b>null</b> to handle every page.</param>
        private static void SetNodePreviewInfo(CyPageNode current, ArrayList dataObjects)
        {
            // Handle each data object only once if a list is provided.
            if (dataObjects != null)
            {
                if (!dataObjects.Contains(current.DataObject))
                {
                    current.DialogPage.FillPreviewInfo();
                    dataObjects.Add(current.DataObject);
                }
            }
            else
            {
                current.DialogPage.FillPreviewInfo();
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodePreviewInfo(child, dataObjects);
            }
        }

        /// <summary>
        /// Searches the hierarchy of a page node for the first data object providing a preview.
        /// </summary>
        /// <param name="node">The root for the tree traversal.</param>
        /// <returns>The first preview provider found, otherwise <b>null</b>.</returns>
        private static ICyDialogPreviewProvider FindNodePreviewProvider(CyPageNode node)
        {
            // Pre-order search: a node's own data object wins over its children. If a node and its
            // child both provide a preview, the node's object is returned.
            if ((node.DataObject != null) && (node.DataObject is ICyDialogPreviewProvider))
            {
                return node.DataObject as ICyDialogPreviewProvider;
            }
            foreach (CyPageNode child in node.PageNodes)
            {
                ICyDialogPreviewProvider provider = FindNodePreviewProvider(child);
                if (provider != null)
                {
                    return provider;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches all pages of the container for the first data object providing a preview.
        /// </summary>
        /// <returns>The first preview provider found, otherwise <b>null</b>.</returns>
        private ICyDialogPreviewProvider FindPreviewProvider()
        {
            foreach (CyPageNode pageNode in PageContainer.PageNodes)
            {
                ICyDialogPreviewProvider provider = FindNodePreviewProvider(pageNode);
                if (provider != null)
                {
                    return provider;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects the distinct data objects within the hierarchy of a page node.
        /// </summary>
        /// <param name="node">The root for the tree traversal.</param>
        /// <param name="dataObjects">The list receiving the data objects.</param>
        private static void CollectNodeDataObjects(CyPageNode node, IList dataObjects)
        {
            // Nodes without a data object are skipped. Contains keeps each equal data object only
            // once, at its first position in tree order.
            if ((node.DataObject != null) && (!dataObjects.Contains(node.DataObject)))
            {
                dataObjects.Add(node.DataObject);
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in node.PageNodes)
            {
                CollectNodeDataObjects(child, dataObjects);
            }
        }

        /// <summary>
        /// Gets the distinct data objects of all pages of the container.
        /// </summary>
        /// <returns>The list of data objects.</returns>
        private IList GetAllDataObjects()
        {
            ArrayList dataObjects = new ArrayList();
            foreach (CyPageNode pageNode in PageContainer.PageNodes)
            {
                CollectNodeDataObjects(pageNode, dataObjects);
            }
            return dataObjects;
        }

        /// <summary>
        /// Fills the preview window according to the preview event handling and passes the provider to all data
        /// objects updating the preview.
        /// </summary>
        /// <param name="provider">The preview provider to present.</param>
        private void PresentPreviewWindow(ICyDialogPreviewProvider provider)
        {
            // Data objects are collected up front from all pages. Updaters on any page receive the
            // provider, whichever pages the handling mode fills.
            IList allDataObjects = GetAllDataObjects();
            switch (previewEventHandling)
            {
                // Handle at least the first page data object.
                case PageEventHandlingType.FirstPageDataObject:
                {
                    PageContainer.PageNodes[0].DialogPage.FillPreviewWindow(previewWindow.PreviewControl);
                    PageContainer.PageNodes[0].DialogPage.FillPreviewInfo();
                    break;
                }
                // Handle all page data object of the initial page data parent.
                case PageEventHandlingType.FirstPageDataParent:
                {
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        SetNodePreview(current, PageContainer.PageNodes[0].DialogPage.Data.Parent, previewWindow.PreviewControl);
                        SetNodePreviewInfo(current, PageContainer.PageNodes[0].DialogPage.Data.Parent);
                    }
                    break;
                }
                // Handle the data objects of the selected page.
                case PageEventHandlingType.SelectedPageDataObject:
                {
                    PageContainer.SelectedPageNode.DialogPage.FillPreviewWindow(previewWindow.PreviewControl);
                    PageContainer.SelectedPageNode.DialogPage.FillPreviewInfo();
                    break;
                }
                // Handle all page data object of the selected page data parent.
                case PageEventHandlingType.SelectedPageDataParent:
                {
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        SetNodePreview(current, PageContainer.SelectedPageNode.DialogPage.Data.Parent, previewWindow.PreviewControl);
                        SetNodePreviewInfo(current, PageContainer.SelectedPageNode.DialogPage.Data.Parent);
                    }
                    break;
                }
                // Handle the data objects of all pages.
                case PageEventHandlingType.AllPages:
                {
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        // The null literal selects the ArrayList overload in both calls, so every
                        // page fills the preview and its info, with no duplicate check.
                        SetNodePreview(current, null, previewWindow.PreviewControl);
                        SetNodePreviewInfo(current, null);
                    }
                    break;
                }
                // Handle the data objects of all pages avoiding double handlings.
                case PageEventHandlingType.EachDataObjectOnce:
                {
                    ArrayList dataObjects = new ArrayList();
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        SetNodePreview(current, dataObjects, previewWindow.PreviewControl);
                    }
                    // The preview pass and the info pass share one record of handled data objects,
                    // so it is emptied in between. Without this the info pass would find every
                    // data object already listed and skip them all. Example: pages A and B both
                    // hold d1. The preview pass fills A only. After clearing, the info pass also
                    // handles A only, instead of nothing.
                    dataObjects.Clear();
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        SetNodePreviewInfo(current, dataObjects);
                    }
                    break;
                }
            }
            // Pass the provider to all preview updaters.
            foreach (object data in allDataObjects)
            {
                // Every updater gets the same provider, including a null one.
                if (data is ICyDialogPreviewUpdater)
                {
                    (data as ICyDialogPreviewUpdater).PreviewProvider = provider;
                }
            }
        }

        /// <summary>
        /// Event handler implementation to discard the 3d preview window object.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments, here empty.</param>
        private void previewWindow_Closed(object sender, EventArgs e)
        {
            // The field is cleared before the reset, so a later click creates a new window. The
            // reset then detaches the preview from the data objects.
            previewWindow.Closed -= new EventHandler(previewWindow_Closed);
            previewWindow = null;

            ResetPreviewWindow();
        }

        /// <summary>
        /// Detaches the 3D preview from all data objects providing a preview.
        /// </summary>
        private void ResetPreviewWindow()
        {
            IList dataObjects = GetAllDataObjects();
            foreach (object data in dataObjects)
            {
                ICyDialogPreviewProvider provider = data as ICyDialogPreviewProvider;
                if (provider != null)
                {
                    // Preview3D is cleared on every provider across all pages, not only the ones
                    // that filled the preview, so none of them keeps the closed preview.
                    provider.Preview3D = null;
                }
            }
        }
        
        /// <summary>
        /// Event handler implementation to show or hide the <see cref="PreviewToolWindow"/>.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments, here empty.</param>
        private void btnPreview3D_Click(object sender, EventArgs e)
		{
            // Lazy initialization of the preview window
            if (previewWindow == null)
            {
                // The window is created on first use. Its Closed handler clears the field, so a
                // later click builds a new one.
                previewWindow = new PreviewToolWindow(this);
                previewWindow.SlideDirection = CySlideDialog.SlideDirectionType.Right;
                previewWindow.Closed += new EventHandler(previewWindow_Closed);
            }

            if (!previewWindow.IsExpanded)
            {
                // The first provider in page order is used, searched depth first. It may be null,
                // and PresentPreviewWindow still hands that null to every updater.
                ICyDialogPreviewProvider provider = FindPreviewProvider();
                PresentPreviewWindow(provider);
            }

            previewWindow.Slide();
        }

        /// <summary>
        /// Creates a new preset for the dialog pages within the hierarchy whose data parent matches.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObject">The parent data object to match.</param>
        private static void SetNodePreset(CyPageNode current, object dataObject)
        {
            // Handle the current page if the parent matches the selected object.
            if (ReferenceEquals(dataObject, current.DataObject.Parent))
            {
                current.DialogPage.FillPresetWindow();
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodePreset(child, dataObject);
            }
        }

        /// <summary>
        /// Creates a new preset for the dialog pages within the hierarchy.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObjects">The already handled data objects, or <b>null</b> to handle every page.</param>
        private static void SetNodePreset(CyPageNode current, ArrayList dataObjects)
        {
            // Handle each data object only once if a list is provided.
            if (dataObjects != null)
            {
                if (!dataObjects.Contains(current.DataObject))
                {
                    current.DialogPage.FillPresetWindow();
                    dataObjects.Add(current.DataObject);
                }
            }
            else
            {
                current.DialogPage.FillPresetWindow();
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodePreset(child, dataObjects);
            }
        }
        

        /// <summary>
        /// Event handler implementation to create a new preset on current settings.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments, here empty.</param>
		private void btnPresetNew_Click(object sender, EventArgs e)
		{
            switch (presetEventHandling)
            {
                // Handle at least the first page data object.
                case PageEventHandlingType.FirstPageDataObject:
                {
                    PageContainer.PageNodes[0].DialogPage.FillPresetWindow();
                    break;
                }
                // Handle all page data object of the initial page data parent.
                case PageEventHandlingType.FirstPageDataParent:
                {
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        SetNodePreset(current, PageContainer.PageNodes[0].DialogPage.Data.Parent);
                    }
                    break;
                }
                // Handle the data objects of the selected page.
                case PageEventHandlingType.SelectedPageDataObject:
                {
                    PageContainer.SelectedPageNode.DialogPage.FillPresetWindow();
                    break;
                }
                // Handle all page data object of the selected page data parent.
                case PageEventHandlingType.SelectedPageDataParent:
                {
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        SetNodePreset(current, PageContainer.SelectedPageNode.DialogPage.Data.Parent);
                    }
                    break;
                }
                // Handle the data objects of all pages.
                case PageEventHandlingType.AllPages:
                {
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        // The null literal selects the ArrayList overload, so every page in the
                        // hierarchy is asked for a new preset.
                        SetNodePreset(current, null);
                    }
                    break;
                }
                // Handle the data objects of all pages avoiding double handlings.
                case PageEventHandlingType.EachDataObjectOnce:
                {
                    ArrayList dataObjects = new ArrayList();
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        SetNodePreset(current, dataObjects);
                    }
                    break;
                }
            }

        }

        /// <summary>
        /// Opens a preset for the dialog pages within the hierarchy whose data parent matches.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObject">The parent data object to match.</param>
        private static void SetNodePresetOpen(CyPageNode current, object dataObject)
        {
            // Handle the current page if the parent matches the selected object.
            if (ReferenceEquals(dataObject, current.DataObject.Parent))
            {
                current.DialogPage.FillPresetOpenWindow();
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodePresetOpen(child, dataObject);
            }
        }

        /// <summary>
        /// Opens a preset for the dialog pages within the hierarchy.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObjects">The already handled data objects, or <b>null</b> to handle every page.</param>
        private static void SetNodePresetOpen(CyPageNode current, ArrayList dataObjects)
        {
            // Handle each data object only once if a list is provided.
            if (dataObjects != null)
            {
                if (!dataObjects.Contains(current.DataObject))
                {
                    current.DialogPage.FillPresetOpenWindow();
                    dataObjects.Add(current.DataObject);
                }
            }
            else
            {
                current.DialogPage.FillPresetOpenWindow();
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodePresetOpen(child, dataObjects);
            }
        }
        
        /// <summary>
        /// Event handler implementation to open a preset and apply it to the currently selected data type.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments, here empty.</param>
		private void btnPresetOpen_Click(object sender, EventArgs e)
		{
            switch (presetEventHandling)
            {
                // Handle at least the first page data object.
                case PageEventHandlingType.FirstPageDataObject:
                {
                    PageContainer.PageNodes[0].DialogPage.FillPresetOpenWindow();
                    break;
                }
                // Handle all page data object of the initial page data parent.
                case PageEventHandlingType.FirstPageDataParent:
                {
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        SetNodePresetOpen(current, PageContainer.PageNodes[0].DialogPage.Data.Parent);
                    }
                    break;
                }
                // Handle the data objects of the selected page.
                case PageEventHandlingType.SelectedPageDataObject:
                {
                    PageContainer.SelectedPageNode.DialogPage.FillPresetOpenWindow();
                    break;
                }
                // Handle all page data object of the selected page data parent.
                case PageEventHandlingType.SelectedPageDataParent:
                {
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        SetNodePresetOpen(current, PageContainer.SelectedPageNode.DialogPage.Data.Parent);
                    }
                    break;
                }
                // Handle the data objects of all pages.
                case PageEventHandlingType.AllPages:
                {
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        // The null literal selects the ArrayList overload, so every page in the
                        // hierarchy is asked to open a preset.
                        SetNodePresetOpen(current, null);
                    }
                    break;
                }
                // Handle the data objects of all pages avoiding double handlings.
                case PageEventHandlingType.EachDataObjectOnce:
                {
                    ArrayList dataObjects = new ArrayList();
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        SetNodePresetOpen(current, dataObjects);
                    }
                    break;
                }
            }

        }

        /// <summary>
        /// Saves a preset for the dialog pages within the hierarchy whose data parent matches.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObject">The parent data object to match.</param>
        private static void SetNodePresetSave(CyPageNode current, object dataObject)
        {
            // Handle the current page if the parent matches the selected object.
            if (ReferenceEquals(dataObject, current.DataObject.Parent))
            {
                current.DialogPage.FillPresetSaveWindow();
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodePresetSave(child, dataObject);
            }
        }

        /// <summary>
        /// Saves a preset for the dialog pages within the hierarchy.
        /// </summary>
        /// <param name="current">The current node in the hierarchy.</param>
        /// <param name="dataObjects">The already handled data objects, or <b>null</b> to handle every page.</param>
        private static void SetNodePresetSave(CyPageNode current, ArrayList dataObjects)
        {
            // Handle each data object only once if a list is provided.
            if (dataObjects != null)
            {
                if (!dataObjects.Contains(current.DataObject))
                {
                    current.DialogPage.FillPresetSaveWindow();
                    dataObjects.Add(current.DataObject);
                }
            }
            else
            {
                current.DialogPage.FillPresetSaveWindow();
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in current.PageNodes)
            {
                SetNodePresetSave(child, dataObjects);
            }
        }
        
        /// <summary>
        /// Event handler implementation to save a new preset under a unique name.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments, here empty.</param>
		private void btnPresetSave_Click(object sender, EventArgs e)
		{
            switch (presetEventHandling)
            {
                // Handle at least the first page data object.
                case PageEventHandlingType.FirstPageDataObject:
                {
                    PageContainer.PageNodes[0].DialogPage.FillPresetSaveWindow();
                    break;
                }
                // Handle all page data object of the initial page data parent.
                case PageEventHandlingType.FirstPageDataParent:
                {
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        SetNodePresetSave(current, PageContainer.PageNodes[0].DialogPage.Data.Parent);
                    }
                    break;
                }
                // Handle the data objects of the selected page.
                case PageEventHandlingType.SelectedPageDataObject:
                {
                    PageContainer.SelectedPageNode.DialogPage.FillPresetSaveWindow();
                    break;
                }
                // Handle all page data object of the selected page data parent.
                case PageEventHandlingType.SelectedPageDataParent:
                {
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        SetNodePresetSave(current, PageContainer.SelectedPageNode.DialogPage.Data.Parent);
                    }
                    break;
                }
                // Handle the data objects of all pages.
                case PageEventHandlingType.AllPages:
                {
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        // The null literal selects the ArrayList overload, so every page in the
                        // hierarchy is asked to save a preset.
                        SetNodePresetSave(current, null);
                    }
                    break;
                }
                // Handle the data objects of all pages avoiding double handlings.
                case PageEventHandlingType.EachDataObjectOnce:
                {
                    ArrayList dataObjects = new ArrayList();
                    foreach (CyPageNode current in PageContainer.PageNodes)
                    {
                        SetNodePresetSave(current, dataObjects);
                    }
                    break;
                }
            }

        }

        #endregion
        #region Dialog event handling

        /// <summary>
        ///  Event handling method for the finishing dialog event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments to be handled.</param>
        private void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
        {
            foreach (CyPageNode pageNode in PageContainer.PageNodes)
            {
                // The stored finishEventArgs of the running ShowDialog call is passed rather than
                // e. Pages therefore receive the same arguments that are later used for
                // finalization.
                FinishDialogData(pageNode, finishEventArgs);
            }
        }

        #endregion
        #region Dialog request handling

        /// <summary>
        /// Handles the adding or removal of dynamic dialog pages. An insert request adds the dialog page to its
        /// container, a remove request removes the dialog page and selects a nearby page or the common parent.
        /// </summary>
        /// <param name="sender">The dialog page sending the request.</param>
        /// <param name="e">The request for handling the request.</param>
        private void OnDialogRequest(object sender, CyDialogRequestEventArgs e)
        {
            // Ignore empty dialog pages.
            if (e.DialogPage == null)
            {
                // Requests without a page are ignored.
                return;
            }
            // Handle different container types.
            CyPageNodeCollection container = PageContainer.PageNodes;
            // Pages go into the given parent node's children, otherwise into the top level of the
            // container.
            if (e.ParentNode != null)
            {
                container = e.ParentNode.PageNodes;
            }
            switch(e.RequestType)
            {
                // Add the new dialog page.
                case DialogRequestType.InsertDialogPage:
                {
                    // The page is inserted at the index given by the request.
                    container.Add(e.DialogPage, e.PageIndex, null, null);
                    break;
                }
                // Remove the dialog page return and select the nearby page or the common parent.
                case DialogRequestType.RemoveDialogPage:
                {
                    // If the page's node is not in the expected collection, the collection of the
                    // node's own parent is used instead.
                    if (!container.Contains(e.DialogPage.PageNode))
                    {
                        container = e.DialogPage.PageNode.Parent.PageNodes;
                    }
                    if (container.Contains(e.DialogPage.PageNode))
                    {
                        container.Remove(e.DialogPage.PageNode);
                        if (container.Count > 0)
                        {
                            // After removal the last remaining sibling is selected. With siblings
                            // A, B and C, removing B selects C. When no siblings remain, the
                            // parent node of that collection is selected.
                            PageContainer.SelectedPageNode = container[container.Count-1];
                        }
                        else
                        {
                            PageContainer.SelectedPageNode = container.Parent;
                        }
                    }
                    break;
                }
            }
        }
        
        #endregion
        #region Helpers

        /// <summary>
        /// Gets the data object for the selected page in the container according the page event handling.
        /// </summary>
        /// <param name="pageNode">The currently selected page node.</param>
        /// <param name="pageEventType">The type of page event handling for the dialog data retrieval.</param>
        /// <returns>The data object for the selected page.</returns>
        private CyDialogData GetDialogDataForSelectedPage(CyPageNode pageNode, PageEventHandlingType pageEventType)
        {
            // A null node falls back to the container's selection. If nothing is selected, null is
            // returned.
            if (pageNode == null)
            {
                pageNode = PageContainer.SelectedPageNode;
                if (pageNode == null)
                {
                    return null;
                }
            }
            switch (pageEventType)
            {
                // Handle at least the first page data object.
                case PageEventHandlingType.FirstPageDataObject:
                {
                    // Both first-page modes return the first page's data, and the other modes
                    // return the given node's data. The parent modes do not resolve the parent
                    // here.
                    return PageContainer.PageNodes[0].DialogPage.Data;
                }
                // Handle the data objects of the initial page data parent.
                case PageEventHandlingType.FirstPageDataParent:
                {
                    return PageContainer.PageNodes[0].DialogPage.Data;
                }
                // Handle the data objects of the selected page.
                case PageEventHandlingType.SelectedPageDataObject:
                {
                    return pageNode.DialogPage.Data;
                }
                // Handle the selected data objects.
                case PageEventHandlingType.SelectedPageDataParent:
                {
                    return pageNode.DialogPage.Data;
                }
                // Handle the data objects of all pages.
                case PageEventHandlingType.AllPages:
                {
                    return pageNode.DialogPage.Data;
                }
                // Handle the data objects of all pages avoiding double handlings.
                case PageEventHandlingType.EachDataObjectOnce:
                {
                    return pageNode.DialogPage.Data;
                }
            }
            // Values outside the enum members fall through to null.
            return null;
        }

        /// <summary>
        /// Updates the standard buttons of the page dialog. Hides all individualizable buttons except
        /// Ok and Cancel if the data object of the selected page does not provide the functionality.
        /// </summary>
        /// <param name="dialogUpdateArgs">Additional dialog update information.</param>
        internal override void OnDialogUpdate(CyDialogUpdateEventArgs dialogUpdateArgs)
        {
            // Nothing is updated while the dialog is hidden.
            if (!Visible)
            {
                return;
            }
			// The options and preset buttons follow PresetEventHandling, Defaults follows
			// DefaultsEventHandling, and the 3D button follows PreviewEventHandling. Each button
			// asks the data of the page its mode designates.
			CyDialogData dataObject = GetDialogDataForSelectedPage(dialogUpdateArgs.SelectedPageNode, presetEventHandling);
			if (btnOptions != null)
            {
				// Options is also shown when the dialog itself implements
				// ICyDialogOptionsProvider, whatever the page data is.
				btnOptions.Visible = ((dataObject != null) && (dataObject is ICyDialogOptionsProvider))
										|| (this is ICyDialogOptionsProvider);
            }
			if (btnPresetNew != null)
            {
				btnPresetNew.Visible = (dataObject != null) && (dataObject is ICyDialogPresetProvider);
            }
			if (btnPresetOpen != null)
            {
				btnPresetOpen.Visible = (dataObject != null) && (dataObject is ICyDialogPresetProvider);
            }
			if (btnPresetSave != null)
            {
				btnPresetSave.Visible = (dataObject != null) && (dataObject is ICyDialogPresetProvider);
            }
			dataObject = GetDialogDataForSelectedPage(dialogUpdateArgs.SelectedPageNode, defaultsEventHandling);
			if (btnDefault != null)
			{
				btnDefault.Visible = (dataObject != null) && (dataObject is ICyDialogDefaultsProvider);
			}
			dataObject = GetDialogDataForSelectedPage(dialogUpdateArgs.SelectedPageNode, previewEventHandling);
			if (btnPreview3D != null)
            {
				// Only an ICyDialogPreviewProvider shows this button, whereas selection changes
				// also accept updaters.
				btnPreview3D.Visible = (dataObject != null) && (dataObject is ICyDialogPreviewProvider);
            }
            // Relocate the dynamic buttons.
            RelocateDynamicButtons();
            // An explicit Refresh follows when DWM composition is enabled.
            if (SystemConfig.IsDwmCompositionEnabled)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Whether the pages show their help tool tips; handed to pre-initialized pages when they are completed.
        /// </summary>
        internal bool showDynamicHelpTips = true;

        internal bool Configuration
        {
            get { return showDynamicHelpTips; }
        }

        /// <summary>
        /// Brings the Apply button in line with the changed state of the page data.
        /// </summary>
        internal void SyncFromChildPageDialogs()
        {
            OnLayoutComplete();
        }

        /// <summary>
        /// Called by a page that was activated in one of this dialog's containers.
        /// </summary>
        internal void OnChildPageDialogPageActivated(CyDialogPage page, CyDialogPageContainer container, CyPageSelectionEventArgs psea)
        {
            SyncFromChildPageDialogs();
        }

        /// <summary>
        /// Lays the dialog out again around its page container after the container changed its size.
        /// </summary>
        internal void ResizeDialog()
        {
            AdjustLayout();
        }

        /// <summary>
        /// Enables the apply button if any data object of the dialog pages has changed.
        /// </summary>
        internal override void OnLayoutComplete()
        {
			if (btnApply != null)
			{
                // Focus on the data object changes.
                if (HasChangedData(PageContainer.PageNodes))
                {
                    // Apply is enabled exactly when some page's data reports Changed.
                    btnApply.Enabled = true;
                }
                else
                {
                    btnApply.Enabled = false;
                }
			}
        }

        /// <summary>
        /// Accesses the dialog page of the selected page node.
        /// </summary>
        internal override void ActivateFirstControl()
        {
            CyPageNode node = PageContainer.SelectedPageNode;
            if (node != null)
            {
                CyDialogPage page = node.DialogPage;
            }
        }

        /// <summary>
        /// Passes the initialization event to the <see cref="CyDialogPage"/> hierarchy, skipping pre-initialized
        /// pages.
        /// </summary>
        /// <param name="node">The root for the tree traversal.</param>
        /// <param name="eventArgs">The event arguments to use for initialization.</param>
        private static void InitializeDialogData(CyPageNode node, CyInitDialogEventArgs eventArgs)
        {
            ISupportPreInitialize pageInitializer = node.DialogPage as ISupportPreInitialize;
            // Pages that implement ISupportPreInitialize and are already PreInitialized are
            // skipped, but their children are still visited.
            if(pageInitializer == null || !pageInitializer.PreInitialized)
            {
                node.DialogPage.OnInitializeDialog(eventArgs);
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in node.PageNodes)
            {
                InitializeDialogData(child, eventArgs);
            }
        }

        /// <summary>
        /// Passes the finished event to the <see cref="CyDialogPage"/> hierarchy, skipping pre-initialized pages.
        /// </summary>
        /// <param name="node">The root for the tree traversal.</param>
        /// <param name="eventArgs">The event arguments to use for finalization.</param>
        private static void FinalizeDialogData(CyPageNode node, CyFinishDialogEventArgs eventArgs)
        {
            ISupportPreInitialize pageInitializer = node.DialogPage as ISupportPreInitialize;
            // The same pre-initialized pages are skipped on finalization, so those pages receive
            // neither event from this dialog.
            if(pageInitializer == null || !pageInitializer.PreInitialized)
            {
                node.DialogPage.OnFinishDialog(eventArgs);
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in node.PageNodes)
            {
                FinalizeDialogData(child, eventArgs);
            }
        }

        /// <summary>
        /// Passes the finishing event to the <see cref="CyDialogPage"/> hierarchy, skipping pre-initialized pages.
        /// </summary>
        /// <param name="node">The root for the tree traversal.</param>
        /// <param name="eventArgs">The event arguments to use.</param>
        private static void FinishDialogData(CyPageNode node, CyFinishDialogEventArgs eventArgs)
        {
            ISupportPreInitialize pageInitializer = node.DialogPage as ISupportPreInitialize;
            // The same skipping rule applies for the finishing event.
            if(pageInitializer == null || !pageInitializer.PreInitialized)
            {
                node.DialogPage.OnFinishingDialog(eventArgs);
            }
            // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
            foreach (CyPageNode child in node.PageNodes)
            {
                FinishDialogData(child, eventArgs);
            }
        }

        /// <summary>
        /// Recursive search for any changes in the data in any <see cref="CyDialogPage"/>.
        /// </summary>
        /// <param name="pageNodeCollection">The root page node collection for tree traversal.</param>
        /// <returns><b>True</b> for any changes in data, otherwise <b>false</b>.</returns>
        private static bool HasChangedData(CyPageNodeCollection pageNodeCollection)
        {
            bool isEnabled = false;
            foreach(CyPageNode pageNode in pageNodeCollection)
            {
                // Test for data change.
                if (pageNode.DialogPage.Data != null)
                {
                    // Pages without data are skipped.
                    isEnabled |= pageNode.DialogPage.Data.Changed;
                }
                // End tree traversal on any change.
                if(isEnabled)
                {
                    // The search returns on the first change found. A change found in a subtree is
                    // returned at the next loop check or at the end.
                    return isEnabled;
                }
                // Proceed recursive, but don't alter the type of <see cref="PageNode"/>.
                isEnabled |= HasChangedData(pageNode.PageNodes);
            }
            return isEnabled;
        }

        /// <summary>
        /// Adds the dialog request handling to all data objects of the dialog.
        /// </summary>
        private void InitializeDialogEvents(CyInitDialogEventArgs eventArgs)
        {
            // This covers the three argument shapes: a single Data object, one DataList, and
            // DataLists of sublists. Null entries are skipped. Each subscription has a matching
            // removal in FinalizeDialogEvents.
            if (eventArgs.Data != null)
            {
                eventArgs.Data.DialogRequest += new CyDialogRequestEventHandler(OnDialogRequest);
            }
            if (eventArgs.DataList != null)
            {
                foreach(CyDialogData data in eventArgs.DataList)
                {
                    if (data != null)
                    {
                        data.DialogRequest += new CyDialogRequestEventHandler(OnDialogRequest);
                    }
                }
            }
            if (eventArgs.DataLists != null)
            {
                foreach (IList dataList in eventArgs.DataLists)
                {
                    if (dataList == null)
                    {
                        continue;
                    }
                    foreach (CyDialogData data in dataList)
                    {
                        if (data != null)
                        {
                            data.DialogRequest += new CyDialogRequestEventHandler(OnDialogRequest);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the dialog request handling from all data objects of the dialog.
        /// </summary>
        private void FinalizeDialogEvents(CyFinishDialogEventArgs eventArgs)
        {
            // This mirrors InitializeDialogEvents. The finish arguments must hold the same objects
            // as the init arguments, or handlers would stay attached.
            if (eventArgs.Data != null)
            {
                eventArgs.Data.DialogRequest -= new CyDialogRequestEventHandler(OnDialogRequest);
            }
            if (eventArgs.DataList != null)
            {
                foreach (CyDialogData data in eventArgs.DataList)
                {
                    if (data != null)
                    {
                        data.DialogRequest -= new CyDialogRequestEventHandler(OnDialogRequest);
                    }
                }
            }
            if (eventArgs.DataLists != null)
            {
                foreach (IList dataList in eventArgs.DataLists)
                {
                    if (dataList == null)
                    {
                        continue;
                    }
                    foreach (CyDialogData data in dataList)
                    {
                        if (data != null)
                        {
                            data.DialogRequest -= new CyDialogRequestEventHandler(OnDialogRequest);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
