/*
 * Shows a dialog that lists entries from UpdateManager.UpdateInformation, filtered by the
 * DialogScenario given to the constructor, and writes the user's choice back into each entry's
 * status when the dialog is closed with OK. InitUI sets the title, texts, checkbox display and
 * timer for the scenario, and OnInitDialog then fills the list through InitCommonInfoList. For
 * entries that have a tooltip URL, one shared WebClient downloads preview images one at a time
 * into temp files and queues the rest, and the hover handler shows those images. In the status
 * scenario, a timer refreshes download progress from the jobs returned by
 * UpdateManager.GetDownloadJob, and a right-click menu suspends, resumes or removes a job. Once
 * every listed download is installable, the dialog switches itself to the install scenario, and
 * InstallNowId reports the entry chosen there.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.PrilaZo;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using Brivelin.PrilaZo.Update;
using Brivelin.PrilaZo.Bits;
using System.Collections.Generic;
using System.Net;
using System.IO;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Update
{
    public class CommonInfoDialog : CyDialog
    {
        /// <summary>
        /// Selects which entries InitCommonInfoList shows and how InitUI, OnFinishingDialog and the
        /// timer behave; the three New*Available values share one filtering path.
        /// </summary>
        public enum DialogScenario
        {
            NewUpdatesAvailable,
            NewAddOnsAvailable,
            NewPlugInsAvailable,
            ShowUpdateStatus,
            NewDownloadsInstallable
        }

        /// <summary>
        /// Can change after construction: updateTimer_Tick switches it to NewDownloadsInstallable
        /// when every listed download is installable.
        /// </summary>
        DialogScenario mDialogScenario = DialogScenario.NewUpdatesAvailable;
        /// <summary>
        /// Stays null unless the dialog is closed with OK in the NewDownloadsInstallable scenario
        /// and an installable entry is found.
        /// </summary>
        String mInstallNowId = null;

        /// <summary>
        /// The parameterless form opens the dialog for new component updates.
        /// </summary>
        public CommonInfoDialog()
            : this(DialogScenario.NewUpdatesAvailable)
        {
        }
        public CommonInfoDialog(DialogScenario dialogScenario)
            : base(DialogCreateFlags.HelpButton)
        {
            // InitUI writes to the labels, list box and timer, so it must run after
            // InitializeComponent has created them.
            InitializeComponent();

            mDialogScenario = dialogScenario;
            InitUI();

            this.initiallyFocusedControl = this.infoListBox;
            // This handler loads each downloaded preview and starts the next queued download;
            // OnFinishingDialog detaches it again when the dialog actually closes.
            mWebClient.DownloadFileCompleted += new AsyncCompletedEventHandler(DownLoadFileCompleted);
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Temp preview files are deleted while the list items still exist, before the
                    // base class disposes the controls that hold them.
                    ReleaseToolTipFiles();
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// The status timer ticks every 1000 ms but is only started for ShowUpdateStatus, and the
        /// context menu is only shown by infoListBox_MouseDown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonInfoDialog));
            this.infoListBox = new CommonInfoListBox();
            this.lblDesc = new System.Windows.Forms.Label();
            this.lblHint = new System.Windows.Forms.Label();
            this.ultraToolTipMgr = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.lnkMoreInfo = new Brivelin.CyGUI.Controls.CyLinkLabel();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.suspendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resumeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu.SuspendLayout();
            this.mUpdateDownloadStatusTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // infoListBox
            // 
            this.infoListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.infoListBox.FormattingEnabled = true;
            resources.ApplyResources(this.infoListBox, "infoListBox");
            this.infoListBox.Name = "infoListBox";
            this.infoListBox.ShowCheckBoxes = true;
            this.infoListBox.MouseHover += new System.EventHandler(this.infoListBox_MouseHover);
            this.infoListBox.SelectedIndexChanged += new System.EventHandler(this.infoListBox_SelectedIndexChanged);
            this.infoListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.infoListBox_MouseDown);
            this.infoListBox.MouseLeave += new System.EventHandler(this.infoListBox_MouseLeave);
            // 
            // lblDesc
            // 
            resources.ApplyResources(this.lblDesc, "lblDesc");
            this.lblDesc.Name = "lblDesc";
            // 
            // lblHint
            // 
            resources.ApplyResources(this.lblHint, "lblHint");
            this.lblHint.Name = "lblHint";
            // 
            // ultraToolTipMgr
            // 
            this.ultraToolTipMgr.ContainingControl = this;
            this.ultraToolTipMgr.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Office2007;
            // 
            // lnkMoreInfo
            // 
            resources.ApplyResources(this.lnkMoreInfo, "lnkMoreInfo");
            this.lnkMoreInfo.Name = "lnkMoreInfo";
            this.lnkMoreInfo.TabStop = true;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.suspendToolStripMenuItem,
                this.resumeToolStripMenuItem,
                this.removeToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // suspendToolStripMenuItem
            // 
            resources.ApplyResources(this.suspendToolStripMenuItem, "toolMenuSuspend");
            this.suspendToolStripMenuItem.Name = "toolMenuSuspend";
            this.suspendToolStripMenuItem.Click += new System.EventHandler(this.suspendToolStripMenuItem_Click);
            // 
            // resumeToolStripMenuItem
            // 
            resources.ApplyResources(this.resumeToolStripMenuItem, "toolMenuResume");
            this.resumeToolStripMenuItem.Name = "toolMenuResume";
            this.resumeToolStripMenuItem.Click += new System.EventHandler(this.resumeToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            resources.ApplyResources(this.removeToolStripMenuItem, "toolMenuRemove");
            this.removeToolStripMenuItem.Name = "toolMenuRemove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // mUpdateDownloadStatusTimer
            // 
            this.mUpdateDownloadStatusTimer.Interval = 1000;
            this.mUpdateDownloadStatusTimer.Tick += new System.EventHandler(this.updateTimer_Tick);
            // 
            // CommonInfoDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lnkMoreInfo);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.infoListBox);
            this.Name = "CommonInfoDialog";
            this.ShowInTaskbar = true;
            this.Controls.SetChildIndex(this.infoListBox, 0);
            this.Controls.SetChildIndex(this.lblDesc, 0);
            this.Controls.SetChildIndex(this.lblHint, 0);
            this.Controls.SetChildIndex(this.lnkMoreInfo, 0);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Dialog Event Handler

        protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
        {
            base.OnInitDialog(sender, e);

            // Clearing first lets this list be built the same way as the rebuild after a removal.
            infoListBox.Items.Clear();
            InitCommonInfoList();
            if (infoListBox.Items.Count > 0)
            {
                // Selecting the first entry raises SelectedIndexChanged, which sets the more-info
                // link and, when installing, the hint text.
                infoListBox.SelectedIndex = 0;
            }

            if (mDialogScenario == DialogScenario.ShowUpdateStatus)
            {
                mUpdateDownloadStatusTimer.Start();
            }
        }

        protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
        {
            // Only OK changes any status; any other result just falls through to detaching the
            // WebClient.
            if (e.Result == System.Windows.Forms.DialogResult.OK)
            {
                mInstallNowId = null;
                if (mDialogScenario == DialogScenario.NewDownloadsInstallable)
                {
                    UpdateInfo selectedInfo = null;
                    // The selected entry is preferred if it is installable; otherwise the first
                    // installable entry in list order is used.
                    CommonInfoListBoxItem item = infoListBox.SelectedItem as CommonInfoListBoxItem;
                    if (item != null)
                    {
                        UpdateInfo info = item.CommonInfo as UpdateInfo;
                        if (info != null && info.Status.DownloadInstallable == true)
                        {
                            selectedInfo = info;
                        }
                    }
                    if (selectedInfo == null)
                    {
                        foreach (CommonInfoListBoxItem item2 in infoListBox.Items)
                        {
                            if (item2 != null)
                            {
                                UpdateInfo info = item2.CommonInfo as UpdateInfo;
                                if (info != null && info.Status.DownloadInstallable == true)
                                {
                                    selectedInfo = info;
                                    break;
                                }
                            }
                        }
                    }
                    if (selectedInfo != null)
                    {
                        if (selectedInfo.ShutDownAppToInstall == true)
                        {
                            // Entries that need the application to shut down ask for confirmation
                            // first; answering Cancel keeps the dialog open and leaves
                            // mInstallNowId null.
                            if (MessageBox.Show(Application.MDIWindow, ResourceHelper.GetString("msgWarningApplicationExit"),
                                ResourceHelper.GetString("strUpdateManager"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                            {
                                // Cancelling the warning keeps the dialog open. No status has been
                                // set yet.
                                e.Cancel = true;
                                return;
                            }
                        }
                        // InstallNowId is set after the shutdown warning was accepted.
                        mInstallNowId = selectedInfo.UniqueStatusID;
                        selectedInfo.Status.UpdateStatus = UpdateStatusType.InstallAfterDownload;
                    }
                    // The timer is stopped in both branches so it cannot switch the scenario or
                    // close the form after OK.
                    mUpdateDownloadStatusTimer.Stop();
                }
                else
                {
                    mUpdateDownloadStatusTimer.Stop();
                    // UpdateStatus only changes entries in the three New*Available scenarios, but
                    // the status is written in every non-install scenario, including
                    // ShowUpdateStatus.
                    UpdateStatus();
                    UpdateManager.WriteUpdateStatus();
                }
            }
            // A cancelled close, such as a declined shutdown warning, keeps the WebClient attached
            // so previews keep loading.
            if (e.Cancel == false)
            {
                try
                {
                    // The handler is detached before CancelAsync because cancelling raises
                    // DownloadFileCompleted, and the handler would otherwise load a file and start
                    // the next queued download while the dialog closes.
                    mWebClient.DownloadFileCompleted -= DownLoadFileCompleted;
                    if (mWebClient.IsBusy == true)
                    {
                        mWebClient.CancelAsync();
                    }
                }
                catch (WebException)
                {
                }
                catch (Exception ex)
                {
                    // A WebException during cancellation is ignored, and any other exception is
                    // logged without stopping the close.
                    Logging.Log(this, ex);
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Read by the caller after the dialog closes; it holds the UniqueStatusID of the entry to
        /// install now, or null.
        /// </summary>
        public String InstallNowId
        {
            get
            {
                return mInstallNowId;
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Called from the constructor and again from updateTimer_Tick, so it first resets the
        /// link, checkboxes and timer to their defaults before the scenario case overrides them.
        /// </summary>
        private void InitUI()
        {
            lnkMoreInfo.SetLink(String.Empty);
            lnkMoreInfo.Enabled = false;
            infoListBox.ShowCheckBoxes = true;
            mUpdateDownloadStatusTimer.Enabled = false;
            switch (mDialogScenario)
            {
                case DialogScenario.NewUpdatesAvailable:
                    this.Text = ResourceHelper.GetString("strNewUpdatesAvailableTitle");
                    lblDesc.Text = ResourceHelper.GetString("strNewComponentsAvailableText");
                    lblHint.Text = ResourceHelper.GetString("strNewComponentsAvailableHint");
                    break;
                case DialogScenario.NewAddOnsAvailable:
                    this.Text = ResourceHelper.GetString("strNewAddOnsAvailableTitle");
                    lblDesc.Text = ResourceHelper.GetString("strNewComponentsAvailableText");
                    lblHint.Text = ResourceHelper.GetString("strNewComponentsAvailableHint");
                    break;
                case DialogScenario.NewPlugInsAvailable:
                    this.Text = ResourceHelper.GetString("strNewPlugInsAvailableTitle");
                    lblDesc.Text = ResourceHelper.GetString("strNewComponentsAvailableText");
                    lblHint.Text = ResourceHelper.GetString("strNewComponentsAvailableHint");
                    break;
                case DialogScenario.ShowUpdateStatus:
                    this.Text = ResourceHelper.GetString("strShowUpdateStatusTitle");
                    lblDesc.Text = ResourceHelper.GetString("strShowUpdateStatusText");
                    lblHint.Text = ResourceHelper.GetString("strShowUpdateStatusHint");
                    infoListBox.ShowCheckBoxes = false;
                    // Only the status scenario polls download progress; every other case leaves
                    // the timer disabled.
                    mUpdateDownloadStatusTimer.Enabled = true;
                    break;
                case DialogScenario.NewDownloadsInstallable:
                    this.Text = ResourceHelper.GetString("strNewDownloadsInstallableTitle");
                    lblDesc.Text = ResourceHelper.GetString("strNewComponentsAvailableText");
                    lblHint.Text = ResourceHelper.GetString("strNewDownloadsInstallableHint");
                    // The install scenario hides checkboxes because OnFinishingDialog installs a
                    // single entry instead of reading check marks.
                    infoListBox.ShowCheckBoxes = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds one checked list item per matching UpdateInfo, appending to whatever is already
        /// in the list, so callers clear the list first.
        /// </summary>
        private void InitCommonInfoList()
        {
            foreach (UpdateCategory category in UpdateManager.UpdateInformation.Categories)
            {
                // The three nested tests limit each New*Available scenario to its own category
                // type (Component, AddOn or PlugIn); ShowUpdateStatus and NewDownloadsInstallable
                // pass every category.
                if (mDialogScenario != DialogScenario.NewUpdatesAvailable || category.CategoryType == UpdateCategoryType.Component)
                {
                    if (mDialogScenario != DialogScenario.NewAddOnsAvailable || category.CategoryType == UpdateCategoryType.AddOn)
                    {
                        if (mDialogScenario != DialogScenario.NewPlugInsAvailable || category.CategoryType == UpdateCategoryType.PlugIn)
                        {
                            foreach (UpdateInfo info in category.Infos)
                            {
                                // In a New*Available scenario, component entries are listed only
                                // if they update an installed component; non-component entries and
                                // the other two scenarios skip this test.
                                if (category.CategoryType != UpdateCategoryType.Component
                                    || (mDialogScenario != DialogScenario.NewUpdatesAvailable
                                    && mDialogScenario != DialogScenario.NewAddOnsAvailable
                                    && mDialogScenario != DialogScenario.NewPlugInsAvailable)
                                    || info.IsUpdateOfInstalledComponent == true)
                                {
                                    // New*Available scenarios list only entries with no status
                                    // yet. For example, an AddOn entry in NewAddOnsAvailable with
                                    // status Undefined passes every test and is added.
                                    if ((mDialogScenario != DialogScenario.NewUpdatesAvailable
                                    && mDialogScenario != DialogScenario.NewAddOnsAvailable
                                    && mDialogScenario != DialogScenario.NewPlugInsAvailable)
                                    || info.Status.UpdateStatus == UpdateStatusType.Undefined)
                                    {
                                        // The status scenario lists entries with status
                                        // information available, and the install scenario lists
                                        // only entries whose download is installable.
                                        switch (mDialogScenario)
                                        {
                                            case DialogScenario.NewUpdatesAvailable:
                                            case DialogScenario.NewAddOnsAvailable:
                                            case DialogScenario.NewPlugInsAvailable:
                                                if (info.Status.UpdateStatus != UpdateStatusType.Undefined)
                                                {
                                                    continue;
                                                }
                                                break;
                                            case DialogScenario.ShowUpdateStatus:
                                                if (info.Status.UpdateStatusAvailable == false)
                                                {
                                                    continue;
                                                }
                                                break;
                                            case DialogScenario.NewDownloadsInstallable:
                                                if (info.Status.DownloadInstallable == false)
                                                {
                                                    continue;
                                                }
                                                break;
                                        }

                                        CommonInfoListBoxItem item = new CommonInfoListBoxItem(info);
                                        item.ItemChecked = true;
                                        try
                                        {
                                            if (String.IsNullOrEmpty(item.CommonInfo.ToolTipURL) == false)
                                            {
                                                // The temp file is created even when the download is
                                                // queued, so ReleaseToolTipFiles has a path to
                                                // delete for every item that has a tooltip URL.
                                                item.ToolTipFile = Path.GetTempFileName();
                                                // A WebClient runs only one asynchronous download at
                                                // a time, so items that arrive while it is busy wait
                                                // in mWebClientItemQueue for DownLoadFileCompleted
                                                // to start them.
                                                if (mWebClient.IsBusy == true)
                                                {
                                                    mWebClientItemQueue.Add(item);
                                                }
                                                else
                                                {
                                                    mWebClient.DownloadFileAsync(new Uri(item.CommonInfo.ToolTipURL, UriKind.Absolute), item.ToolTipFile, item);
                                                }
                                            }
                                            if (mDialogScenario == DialogScenario.ShowUpdateStatus)
                                            {
                                                BitsJob job = UpdateManager.GetDownloadJob(info.UniqueStatusID);
                                                if (job != null)
                                                {
                                                    // Sets the item's suspended flag from the current
                                                    // job state so the list shows paused downloads from
                                                    // the start.
                                                    item.SuspendedDownload = job.State == JobState.Suspended;
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failed preview setup or job lookup is only logged;
                                            // the item is still added to the list.
                                            Logging.Log(this, ex);
                                        }
                                        infoListBox.Items.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns each checked entry that still has no status into a background download; unchecked
        /// entries and entries that already have a status are left alone.
        /// </summary>
        private void UpdateStatus()
        {
            if (mDialogScenario == DialogScenario.NewUpdatesAvailable ||
                mDialogScenario == DialogScenario.NewAddOnsAvailable ||
                mDialogScenario == DialogScenario.NewPlugInsAvailable)
            {
                foreach (CommonInfoListBoxItem item in infoListBox.Items)
                {
                    if (item != null)
                    {
                        UpdateInfo info = item.CommonInfo as UpdateInfo;
                        if (info == null)
                        {
                            continue;
                        }
                        if (info.Status.UpdateStatus == UpdateStatusType.Undefined)
                        {
                            if (item.ItemChecked == true)
                            {
                                info.Status.UpdateStatus = UpdateStatusType.DownloadBackground;
                            }
                        }
                    }
                }
            }
        }

        private void HideToolTip()
        {
            ultraToolTipMgr.HideToolTip();
            // The tooltip is disabled as well as hidden, and the index reset lets the next hover
            // show the same item again.
            ultraToolTipMgr.GetUltraToolTip(this).Enabled = DefaultableBoolean.False;
            mOwnerDrawnItemIndex = -1;
        }

        /// <summary>
        /// Disposes the loaded previews and deletes their temp files for all listed items, and
        /// drops items still waiting for a preview.
        /// </summary>
        private void ReleaseToolTipFiles()
        {
            // The queue is cleared first so DownLoadFileCompleted starts no further downloads into
            // files that are about to be deleted.
            mWebClientItemQueue.Clear();
            foreach (CommonInfoListBoxItem item in infoListBox.Items)
            {
                if (item == null)
                {
                    continue;
                }
                IDisposable image = item.ToolTipImage;
                if (image != null)
                {
                    item.ToolTipImage = null;
                    // The image is disposed before File.Delete because an Image loaded with
                    // Image.FromFile keeps its file locked.
                    image.Dispose();
                }
                if (String.IsNullOrEmpty(item.ToolTipFile) == false)
                {
                    try
                    {
                        File.Delete(item.ToolTipFile);
                    }
                    catch (Exception ex)
                    {
                        // A file that cannot be deleted is logged, and the loop goes on to the
                        // remaining items.
                        Logging.Log(this, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Entries that are not UpdateInfo are ignored, and an empty list counts as all
        /// installable, so updateTimer_Tick checks for an empty list before calling this.
        /// </summary>
        private Boolean AllDownloadsInstallable()
        {
            foreach (CommonInfoListBoxItem item in infoListBox.Items)
            {
                if (item != null)
                {
                    UpdateInfo info = item.CommonInfo as UpdateInfo;
                    if (info == null)
                    {
                        continue;
                    }
                    if (info.Status.DownloadInstallable == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        #region Private EventHandler

        private void DownLoadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            CommonInfoListBoxItem item = null;
            // On an error the item stays null, so no image is loaded, but the queue below is still
            // advanced.
            if (e.Error != null)
            {
                Logging.Log(this, e.Error);
            }
            else
            {
                item = e.UserState as CommonInfoListBoxItem;
            }
            if (item != null)
            {
                try
                {
                    if (File.Exists(item.ToolTipFile))
                    {
                        item.ToolTipImage = Image.FromFile(item.ToolTipFile);
                    }
                }
                catch (Exception)
                {
                    // A file that is not a valid image leaves the item without a preview, so
                    // hovering over it shows nothing.
                    item.ToolTipImage = null;
                }
            }

            if (mWebClientItemQueue.Count > 0)
            {
                // Queued items start from the end of the list, so the item queued last is
                // downloaded first.
                Int32 index = mWebClientItemQueue.Count - 1;
                try
                {
                    CommonInfoListBoxItem nextItem = mWebClientItemQueue[index];
                    mWebClient.DownloadFileAsync(new Uri(nextItem.CommonInfo.ToolTipURL, UriKind.Absolute), nextItem.ToolTipFile, nextItem);
                    // The item leaves the queue only after its download has started; if starting
                    // throws, the error is logged and the item stays queued.
                    mWebClientItemQueue.RemoveAt(index);
                }
                catch (Exception ex)
                {
                    Logging.Log(this, ex);
                }
            }
        }

        private void infoListBox_MouseHover(object sender, EventArgs e)
        {
            // The cursor position is mapped into list coordinates because MouseHover gives no
            // location.
            Int32 itemIndex = infoListBox.IndexFromPoint(infoListBox.PointToClient(Form.MousePosition));

            // Nothing happens if the hovered item is the one whose tooltip is already shown, or if
            // it has no loaded preview yet.
            if (itemIndex >= 0 && itemIndex < infoListBox.Items.Count
                && itemIndex != mOwnerDrawnItemIndex)
            {
                CommonInfoListBoxItem item = infoListBox.Items[itemIndex] as CommonInfoListBoxItem;
                if (item != null && item.ToolTipImage != null)
                {
                    UltraToolTipInfo info = ultraToolTipMgr.GetUltraToolTip(this);
                    info.Appearance.Image = item.ToolTipImage;
                    info.ToolTipImage = ToolTipImage.Custom;
                    info.Enabled = DefaultableBoolean.True;

                    ultraToolTipMgr.ShowToolTip(this);
                    mOwnerDrawnItemIndex = itemIndex;
                }
            }
        }

        private void infoListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            CommonInfoListBoxItem item = infoListBox.SelectedItem as CommonInfoListBoxItem;
            if (item == null)
            {
                return;
            }

            UpdateInfo info = item.CommonInfo as UpdateInfo;
            // In the install scenario, the hint tells whether installing the selected entry will
            // shut down the application.
            if (mDialogScenario == DialogScenario.NewDownloadsInstallable && info != null)
            {
                if (info.ShutDownAppToInstall == true)
                {
                    lblHint.Text = ResourceHelper.GetString("strNewDownloadsInstallableHint");
                }
                else
                {
                    lblHint.Text = ResourceHelper.GetString("strNewDownloadsInstallableHintNoShutDown");
                }
            }

            // The link is disabled whenever the entry has no more-info URL, so it never points at
            // a previously selected entry.
            if (String.IsNullOrEmpty(item.CommonInfo.MoreInfoURL) == true)
            {
                lnkMoreInfo.SetLink(String.Empty);
                lnkMoreInfo.Enabled = false;
            }
            else
            {
                lnkMoreInfo.SetLink(item.CommonInfo.MoreInfoURL);
                lnkMoreInfo.Enabled = true;
            }
        }

        private void infoListBox_MouseLeave(object sender, EventArgs e)
        {
            HideToolTip();
        }

        private void infoListBox_MouseDown(object sender, MouseEventArgs e)
        {
            HideToolTip();
            // Every click hides the tooltip, but the job menu appears only on a right-click in the
            // status scenario.
            if (e.Button != MouseButtons.Right || mDialogScenario != DialogScenario.ShowUpdateStatus)
            {
                return;
            }

            // The context fields are reset before any early return so the menu handlers never act
            // on an item from an earlier right-click.
            mDownloadContextItem = null;
            mDownloadJob = null;
            Int32 itemIndex = infoListBox.IndexFromPoint(e.Location);
            if (itemIndex < 0 || itemIndex >= infoListBox.Items.Count)
            {
                return;
            }

            mDownloadContextItem = infoListBox.Items[itemIndex] as CommonInfoListBoxItem;
            if (mDownloadContextItem == null)
            {
                return;
            }

            UpdateInfo info = mDownloadContextItem.CommonInfo as UpdateInfo;
            if (info == null)
            {
                return;
            }

            mDownloadJob = UpdateManager.GetDownloadJob(info.UniqueStatusID);
            if (mDownloadJob == null)
            {
                return;
            }

            // Jobs in these states cannot be suspended or resumed, so no menu is shown for them.
            if (mDownloadJob.State == JobState.Completed
                || mDownloadJob.State == JobState.Error
                || mDownloadJob.State == JobState.Undefined
                || mDownloadJob.State == JobState.Transferred
                || mDownloadJob.State == JobState.TransientError)
            {
                return;
            }

            // Suspend is shown only while transferring and Resume only while suspended; Remove is
            // never hidden by this code, so in any other state only Remove is visible.
            suspendToolStripMenuItem.Visible = mDownloadJob.State == JobState.Transferring;
            resumeToolStripMenuItem.Visible = mDownloadJob.State == JobState.Suspended;
            contextMenu.Show(infoListBox, e.Location);
        }

        private void suspendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mDownloadJob == null)
            {
                return;
            }
            // Only the item flag changes here; the list is repainted so the item can be drawn as
            // suspended.
            mDownloadJob.Suspend();
            if (mDownloadContextItem != null)
            {
                mDownloadContextItem.SuspendedDownload = true;
                infoListBox.Invalidate();
            }
        }

        private void resumeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mDownloadJob == null)
            {
                return;
            }
            mDownloadJob.Resume();
            if (mDownloadContextItem != null)
            {
                mDownloadContextItem.SuspendedDownload = false;
                infoListBox.Invalidate();
            }
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mDownloadJob == null || mDownloadContextItem == null)
            {
                return;
            }

            UpdateInfo info = mDownloadContextItem.CommonInfo as UpdateInfo;
            if (info == null)
            {
                return;
            }

            // The entry's status and progress are reset and written out before the job is
            // cancelled, so the stored status no longer refers to the download.
            info.Status.UpdateStatus = UpdateStatusType.Undefined;
            info.Status.DownloadProgress = 0;
            UpdateManager.WriteUpdateStatus();
            UpdateManager.CancelDownloadJob(mDownloadJob);

            // Previews are released before the list is cleared, because ReleaseToolTipFiles walks
            // the current items to find their images and temp files.
            ReleaseToolTipFiles();
            infoListBox.Items.Clear();
            InitCommonInfoList();
            if (infoListBox.Items.Count > 0)
            {
                infoListBox.SelectedIndex = 0;
            }
        }

        private void updateTimer_Tick(object sender, EventArgs e)
        {
            // Loops by index so the changed item's rectangle can be invalidated alone instead of
            // repainting the whole list.
            for (Int32 i = 0; i < infoListBox.Items.Count; i++)
            {
                CommonInfoListBoxItem item = infoListBox.Items[i] as CommonInfoListBoxItem;
                if (item != null)
                {
                    UpdateInfo info = item.CommonInfo as UpdateInfo;
                    if (info != null && info.Status.UpdateStatusAvailable == true)
                    {
                        BitsJob job = UpdateManager.GetDownloadJob(info.UniqueStatusID);
                        if (job != null)
                        {
                            if (job.State == JobState.Transferring || job.State == JobState.Transferred || job.State == JobState.Acknowledged)
                            {
                                Double progress = info.Status.DownloadProgress;
                                // Progress is a fraction of the total: 512 of 2048 bytes gives
                                // 0.25. The cast makes the division floating point.
                                info.Status.DownloadProgress = (Double)job.Progress.BytesTransferred / job.Progress.BytesTotal;

                                // The item is repainted only when the progress has changed by more
                                // than Util.NearEqual's tolerance.
                                if (Util.NearEqual(progress, info.Status.DownloadProgress) == false)
                                {
                                    Rectangle bound = infoListBox.GetItemRectangle(i);
                                    infoListBox.Invalidate(bound);
                                }
                            }
                        }
                    }
                }
            }

            // An empty list, for example after the last download was removed, closes the dialog.
            if (infoListBox.Items.Count == 0)
            {
                this.Close();
                return;
            }

            if (this.AllDownloadsInstallable())
            {
                mUpdateDownloadStatusTimer.Stop();
                // When every download can be installed, the dialog switches to the install
                // scenario; InitUI also disables the timer and resets the more-info link.
                mDialogScenario = DialogScenario.NewDownloadsInstallable;
                InitUI();
            }
        }

        #endregion

        #region Private Fields

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblDesc;
        private CommonInfoListBox infoListBox;
        private System.Windows.Forms.Label lblHint;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipMgr;
        private Brivelin.CyGUI.Controls.CyLinkLabel lnkMoreInfo;
        private System.Windows.Forms.Timer mUpdateDownloadStatusTimer;
        /// <summary>
        /// Index of the item whose preview tooltip is shown, or -1 when none is; HideToolTip resets
        /// it.
        /// </summary>
        private Int32 mOwnerDrawnItemIndex = -1;
        /// <summary>
        /// One client serves every preview download; its completion handler is attached in the
        /// constructor.
        /// </summary>
        private readonly System.Net.WebClient mWebClient = new System.Net.WebClient();
        /// <summary>
        /// Holds items whose preview download is waiting for the busy WebClient;
        /// DownLoadFileCompleted takes items from the end.
        /// </summary>
        private readonly List<CommonInfoListBoxItem> mWebClientItemQueue = new List<CommonInfoListBoxItem>();
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem suspendToolStripMenuItem;
        private ToolStripMenuItem resumeToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;
        /// <summary>
        /// Set by a right-click in infoListBox_MouseDown and read by the Suspend, Resume and Remove
        /// menu handlers.
        /// </summary>
        private CommonInfoListBoxItem mDownloadContextItem = null;
        private BitsJob mDownloadJob = null;
        #endregion
    }
}
