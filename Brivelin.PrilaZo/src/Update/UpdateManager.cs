/*
 * Checks for, downloads and installs components and picks news to show, all through one private
 * singleton that static members reach. Initialize reads the update and news URLs, loads saved
 * options, makes sure the BITS service runs and resumes the current user's stalled jobs.
 * CheckForUpdates or CheckLocally loads the component list from latest.info, lays the saved
 * per-component status from status.xml over it, recomputes each status and writes the file back.
 * Confirmed components download as BITS jobs named by their UniqueStatusID, and the BITS event
 * handlers use that name to find the component again and update its status. News follows a
 * parallel path through latestNews.info and statusNews.xml.
 */
namespace Brivelin.PrilaZo.Update
{
    using System;
    using System.Text;
    using System.Diagnostics;
    using System.Collections.Generic;

    using System.IO;
    using System.Net;
    using System.Windows.Forms;
    using System.Security.Cryptography;
	using System.ServiceProcess;

    using Brivelin.PrilaZo.Bits;
    using Brivelin.PrilaZo.Net;
    using Brivelin.PrilaZo.Configuration;

    /// <summary>
    /// Sealed, with a private constructor and one eager static instance, so every public static
    /// member works on the same update list, news list and BITS manager.
    /// </summary>
    public sealed class UpdateManager
    {
        #region Fields
        
        /// <summary>
        /// Created when the type is first used, so the options object exists before Initialize
        /// runs.
        /// </summary>
        private static readonly UpdateManager instance = new UpdateManager();
        /// <summary>
        /// Name of the category inside options.xml that holds the update options, used both when
        /// reading and when writing them.
        /// </summary>
        private const string CategoryName = "Options";
        private readonly UpdateOptions options;
        /// <summary>
        /// Stays null until Initialize gets past the BITS service check, and the download-related
        /// internal methods return early while it is null.
        /// </summary>
        private BitsManager bitsMgr;
        /// <summary>
        /// A null or empty value makes IsAvailable false, and Initialize sets it to null when its
        /// outer try block fails.
        /// </summary>
        private string updateInfoURL;
        /// <summary>
        /// Null until an update info file is read or downloaded, so every method that walks the
        /// categories checks it first.
        /// </summary>
        private UpdateInfoFile update;
        private string newsInfoURL;
        private NewsInfoFile news;
        /// <summary>
        /// Set by InstallComponent when the installer it launches needs the host application
        /// closed, and reset to false at the start of each install.
        /// </summary>
        private bool shutdownApp;

        #endregion

        #region Constructors

        private UpdateManager()
        {
            this.options = new UpdateOptions();
        }
        #endregion

        #region Properties       
        
        /// <summary>
        /// Reports only whether an update URL is set, not whether BITS started, because a failed
        /// service check returns from Initialize without clearing the URL.
        /// </summary>
        public static bool IsAvailable
        {
            get
            {
                return !string.IsNullOrEmpty(instance.updateInfoURL);
            }
        }
        public static UpdateOptions Options
        {
            get
            {
                return instance.options;
            }
        }
        public static UpdateInfoFile UpdateInformation
        {
            get
            {
                return instance.update;
            }
        }
        /// <summary>
        /// Meant to be read right after InstallComponent, where true means the update tray was
        /// closed for an installer that requires the application to exit.
        /// </summary>
        public static bool ShutDownApp
        {
            get
            {
                return UpdateManager.instance.shutdownApp;
            }
        }
        
        /* News */
        public static bool NewsAvailable
        {
            get
            {
                return !string.IsNullOrEmpty(instance.newsInfoURL);
            }
        }
        public static NewsInfoFile NewsInformation
        {
            get
            {
                return instance.news;
            }
        }
        public static bool NewUpdatesAvailable
        {
            get
            {
                return instance.NewComponentsAvailable(UpdateCategoryType.Updates);
            }
        }
        public static bool NewAddOnsAvailable
        {
            get
            {
                return instance.NewComponentsAvailable(UpdateCategoryType.AddOns);
            }
        }
        public static bool NewPlugInsAvailable
        {
            get
            {
                return instance.NewComponentsAvailable(UpdateCategoryType.PlugIns);
            }
        }
        /// <summary>
        /// Scans every component of every category and stops at the first whose status reports
        /// UpdateStatusAvailable, and is false when no update info is loaded.
        /// </summary>
        public static bool AnyDownloadsInProgress
        {
            get
            {
                if (instance.update == null)
                {
                    return false;
                }
                foreach (UpdateCategory category in instance.update.Categories)
                {
                    foreach (UpdateInfo info in category.Infos)
                    {
                        if (info.Status.UpdateStatusAvailable)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// DownloadCompleted and DownloadValidated come from a finished transfer or a passed hash
        /// check, and InstallationConfirmed comes from ValidateInstalledComponents when a started
        /// installation left the component uninstalled, so that one is offered for installing
        /// again.
        /// </summary>
        public static bool NewDownloadsInstallable
        {
            get
            {
                if (instance.update == null)
                {
                    return false;
                }
                foreach (UpdateCategory category in instance.update.Categories)
                {
                    foreach (UpdateInfo info in category.Infos)
                    {
                        if (info.Status.UpdateStatus == UpdateStatusType.DownloadCompleted ||
                            info.Status.UpdateStatus == UpdateStatusType.DownloadValidated ||
                            info.Status.UpdateStatus == UpdateStatusType.InstallationConfirmed)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Must run before the check and download methods, because it sets the URLs and creates the
        /// BITS manager they depend on.
        /// </summary>
        public static void Initialize()
        {
            instance.InitializeInternal();
        }
        /// <summary>
        /// Stores the current options in the Options category of options.xml and returns whether
        /// the write succeeded.
        /// </summary>
        public static bool WriteDefaults()
        {
            return instance.WriteDefaultsInternal();
        }
        public static bool WriteUpdateStatus()
        {
            return instance.WriteUpdateStatusInternal();
        }
        public static bool WriteNewsStatus()
        {
            return instance.WriteNewsStatusInternal();
        }

        /// <summary>
        /// Starts the tray only when some download is active, and ShowUpdateTray also declines to
        /// start a second tray process.
        /// </summary>
        public static void ShowUpdateTrayIfNecessary()
        {
            if (UpdateManager.AnyDownloadsInProgress)
            {
                instance.ShowUpdateTray();
            }
        }
        /// <summary>
        /// Downloads a fresh latest.info and then rebuilds component status in a fixed order, with
        /// saved status overlaid only after the list is loaded and recomputed only after it is
        /// restored.
        /// </summary>
        public static void CheckForUpdates(bool onStartup)
        {
            bool update = instance.TransferUpdateInfo();
            // When the download fails at startup the cached latest.info is read instead, while on
            // a manual check with a failed download the list already in memory is kept.
            if (onStartup && !update)
            {
                instance.ReadUpdateInfo();
            }
            // Restoring must follow loading, because saved entries are matched against the
            // components that are currently loaded.
            instance.ReadUpdateStatus();
            if (onStartup)
            {
                // Resolves components that InstallComponent left in InstallationInitialized into
                // InstallationCompleted or InstallationConfirmed.
                instance.ValidateInstalledComponents();
            }
            instance.DetermineUpdateStatus();
            // Persists the recomputed statuses, so status.xml always mirrors the current component
            // list.
            instance.WriteUpdateStatusInternal();
        }
        /// <summary>
        /// Same sequence as CheckForUpdates without the network step, so it works only from the
        /// cached latest.info.
        /// </summary>
        public static void CheckLocally(bool onStartup)
        {
            instance.ReadUpdateInfo();
            instance.ReadUpdateStatus();
            if (onStartup)
            {
                instance.ValidateInstalledComponents();
            }
            instance.DetermineUpdateStatus();
            instance.WriteUpdateStatusInternal();
        }
        /// <summary>
        /// Loads the news list, restores per-item flags from statusNews.xml, then marks news about
        /// already installed components as not to be shown again. Nothing is written here, so that
        /// flag lasts only until WriteNewsStatus is called.
        /// </summary>
        public static void CheckForNews(bool onStartup)
        {
            bool news = instance.TransferNewsInfo();
            if (onStartup && !news)
            {
                instance.ReadNewsInfo();
            }
            instance.ReadNewsStatus();
            // Works on the news just loaded, so it must come after both reads.
            instance.CreateUpdateInfoFromNewsInfo();
        }

        /// <summary>
        /// Sums the Size of every component in Confirmed status, and returns 0 when BITS or the
        /// update info is unavailable.
        /// </summary>
        public static long GetConfirmedDownloadSize()
        {
            return instance.GetConfirmedDownloadSizeInternal();
        }
        /// <summary>
        /// Fills in the local target file for each Confirmed component so the path is known before
        /// any download starts.
        /// </summary>
        public static void UpdateConfirmedDownloadPath()
        {
            instance.UpdateConfirmedDownloadPathInternal();
        }
        /// <summary>
        /// Writing afterwards stores each component's outcome, DownloadInitialized or
        /// DownloadFailed.
        /// </summary>
        public static void DownloadConfirmedComponents()
        {
            instance.DownloadConfirmedComponentsInternal();
            instance.WriteUpdateStatusInternal();
        }
        /// <summary>
        /// Confirmed components go back to Undefined, which makes NewComponentsAvailable count them
        /// as new again.
        /// </summary>
        public static void ResetConfirmedComponents()
        {
            instance.ResetConfirmedComponentsInternal();
            instance.WriteUpdateStatusInternal();
        }

        /// <summary>
        /// Jobs are found by display name, which StartDownloadProcess sets to the component's
        /// UniqueStatusID, compared without regard to case.
        /// </summary>
        public static void CancelDownloadJob(string id)
        {
            UpdateManager.CancelDownloadJob(GetBitsJob(id));
        }
        public static void CancelDownloadJob(BitsJob job)
        {
            if (job == null)
            {
                return;
            }
            job.Cancel();
            // Enumerating again refreshes bitsMgr.Jobs after the cancellation.
            instance.bitsMgr.EnumJobs(JobOwner.CurrentUser);
        }

        public static BitsJob GetDownloadJob(string id)
        {
            return UpdateManager.GetBitsJob(id);
        }

        /// <summary>
        /// Checks the downloaded file, records the result in status.xml and, if the component is
        /// still installable, runs the file as its installer. Missing info, a status that is not
        /// installable or a missing file ends with an error box and no status change.
        /// </summary>
        public static void InstallComponent(string id)
        {
            instance.shutdownApp = false;
            UpdateInfo info = instance.GetUpdateInfo(id);

            if (info == null || !info.Status.DownloadInstallable || !File.Exists(info.Status.LocalFile))
            {
                MessageBox.Show(ResourceHelper.GetString("msgNoUpdateToInstall"),
                    ResourceHelper.GetString("strUpdateManager"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
            // MD5 gives 16 bytes, which become 32 lowercase hex characters. The ordinal comparison
            // is case-sensitive, so info.Md5 must also be lowercase hex to match.
            string hash = GenerateMD5Hash(info.Status.LocalFile);
            if (string.CompareOrdinal(hash, info.Md5) != 0)
            {
                // Yes deletes the file and returns the component to Confirmed so the next
                // DownloadConfirmedComponents fetches it again; No marks it DownloadFailed and
                // keeps the file.
                if (MessageBox.Show(ResourceHelper.GetString("msgValidationError"),
                    ResourceHelper.GetString("strUpdateManager"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    File.Delete(info.Status.LocalFile);
                    info.Status.UpdateStatus = UpdateStatusType.Confirmed;
                }
                else
                {
                    info.Status.UpdateStatus = UpdateStatusType.DownloadFailed;
                }
            }
            else
            {
                info.Status.UpdateStatus = UpdateStatusType.DownloadValidated;
            }
            // The hash outcome is saved before any installer runs.
            instance.WriteUpdateStatusInternal();
            // Checked again after the status was changed above, so whether the installer starts
            // depends on the new status.
            if (info.Status.DownloadInstallable)
            {
                try
                {
                    // Recorded before launching so that ValidateInstalledComponents at the next
                    // startup can tell whether the installation took effect.
                    info.Status.UpdateStatus = UpdateStatusType.InstallationInitialized;
                    instance.WriteUpdateStatusInternal();
                    // The tray process is killed and the flag is set for the caller to read
                    // through ShutDownApp.
                    if (info.ShutDownAppToInstall)
                    {
                        instance.CloseUpdateTray();
                        instance.shutdownApp = true;
                    }
                    // The downloaded file itself is started. If starting fails, the error is only
                    // logged and the status stays InstallationInitialized.
                    Process proc = new Process();
                    proc.StartInfo.FileName = info.Status.LocalFile;
                    proc.Start();
                }
                catch (Exception error)
                {
                    Logging.Log(null, error);
                }
            }
        }
        public static void ValidateInstallation()
        {
            instance.ValidateInstalledComponents();
        }

        /// <summary>
        /// Rotates through the news: starting after the item shown most recently, it returns the
        /// next item not flagged DontShowAgain, wrapping past the end once. It returns null when no
        /// news is loaded or every item is flagged.
        /// </summary>
        public static NewsInfo GetNextNews()
        {
            if (instance.news == null)
            {
                return null;
            }
            DateTime latestDate = DateTime.MinValue;
            NewsInfo result = null;
            NewsInfo nextInfo = null;            
            // Finds the item with the latest LastShown. The strict comparison keeps the earlier
            // index on ties and ignores items whose LastShown is still DateTime.MinValue.
            foreach (NewsInfo info in instance.news.News)
            {
                if (info.LastShown > latestDate)
                {
                    latestDate = info.LastShown;
                    result = info;
                }
            }
            // When nothing has been shown yet, the first item not flagged DontShowAgain is chosen.
            if (result == null)
            {
                foreach (NewsInfo newsInfo in instance.news.News)
                {
                    if (!newsInfo.DontShowAgain)
                    {
                        nextInfo = newsInfo;
                        break;
                    }
                }
            }
            else
            {
                // Example with 3 items where index 1 was shown last and index 2 is flagged: the
                // walk goes 2, skips it, wraps to 0 and returns item 0 unless it is flagged, then
                // tries 1. Passing the end a second time returns null.
                bool overflow = false;
                int resultIndex = instance.news.News.IndexOf(result);
                do
                {
                    resultIndex++;
                    if ((resultIndex < 0) ||
                        (resultIndex >= instance.news.News.Count))
                    {
                        if (!overflow)
                        {
                            resultIndex = 0;
                            overflow = true;
                        }
                        else
                        {
                            nextInfo = null;
                            break;
                        }
                    }
                    nextInfo = instance.news.News[resultIndex];
                }
                while (nextInfo.DontShowAgain);
            }
            return nextInfo;
        }


        /// <summary>
        /// Hashes the file's full contents and returns the digest as a lowercase hex string.
        /// </summary>
        private static string GenerateMD5Hash(string pathOfFile)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            FileStream file = System.IO.File.OpenRead(pathOfFile);
            byte[] hash = md5.ComputeHash(file);
            file.Close();

            StringBuilder result = new StringBuilder(hash.Length * 2);
            foreach (byte hashChar in hash)
            {
                // x2 writes each byte as exactly two lowercase hex digits with a leading zero, so
                // 0x0A becomes 0a.
                result.Append(hashChar.ToString("x2"));
            }
            return result.ToString();
        }
        #endregion

        #region Utility properties
        
        /* Updates */
        string UpdateInfoFilePath
        {
            get
            {
                // All five update and news files live in GlobalConfig.UpdatePath, which Initialize
                // also sets as the default download path.
                return Path.Combine(GlobalConfig.UpdatePath, "latest.info");
            }
        }
        string UpdateStatusFilePath
        {
            get
            {
                return Path.Combine(GlobalConfig.UpdatePath, "status.xml");
            }
        }
        string UpdateOptionsFilePath
        {
            get
            {
                return Path.Combine(GlobalConfig.UpdatePath, "options.xml");
            }
        }

        /* News */
        string NewsInfoFilePath
        {
            get
            {
                return Path.Combine(GlobalConfig.UpdatePath, "latestNews.info");
            }
        }
        string NewsStatusFilePath
        {
            get
            {
                return Path.Combine(GlobalConfig.UpdatePath, "statusNews.xml");
            }
        }

        #endregion


        /// <summary>
        /// Reads the URLs, loads options, starts BITS when needed, attaches the job event handlers
        /// and resumes the user's stalled jobs.
        /// </summary>
        private void InitializeInternal()
        {
            try
            {
                VersionResources.ReadOpen();
                // An empty default for either URL makes the related feature report itself
                // unavailable.
                this.newsInfoURL = VersionResources.ReadValue<string>("strNewsInfoURL", string.Empty);
                this.updateInfoURL = VersionResources.ReadValue<string>("strUpdateInfoURL", string.Empty);
                VersionResources.ReadClose();

                // Set before options.xml is read, so a stored value wins if ReadDefaults sets this
                // option.
                Options.DownloadPath = GlobalConfig.UpdatePath;

                string updateOptionsPath = this.UpdateOptionsFilePath;
                if (File.Exists(updateOptionsPath))
                {
                    CyConfig config = new CyConfig(updateOptionsPath);
                    this.options.ReadDefaults(config.Categories[CategoryName]);
                }

                ServiceController sc;
                try
                {
                    // Any failure here, including a refused start, is logged and ends
                    // initialization with bitsMgr still null while both URLs stay set.
                    sc = new ServiceController("BITS");
                    if (sc.Status != ServiceControllerStatus.Running)
                    {
                        Logging.Log(this, "Init", string.Format("{0} was {1}. Service will be started now.", sc.DisplayName, sc.Status), LoggingType.Information);
                        sc.Start();
                    }
                }
                catch (Exception error)
                {
                    Logging.Log(this, error);
                    return;
                }

                this.bitsMgr = new BitsManager();
                // Each handler finds its component by the job's display name through
                // GetUpdateInfo.
                this.bitsMgr.OnInterfaceError += new EventHandler<BitsInterfaceNotificationEventArgs>(this.OnBitsInterfaceError);
                this.bitsMgr.OnJobAdded += new EventHandler<NotificationEventArgs>(this.OnBitsJobAdded);
                this.bitsMgr.OnJobRemoved += new EventHandler<NotificationEventArgs>(this.OnBitsJobRemoved);
                this.bitsMgr.OnJobError += new EventHandler<ErrorNotificationEventArgs>(this.OnBitsJobError);
                this.bitsMgr.OnJobModified += new EventHandler<NotificationEventArgs>(this.OnBitsJobModified);
                this.bitsMgr.OnJobTransferred += new EventHandler<NotificationEventArgs>(this.OnBitsJobTransferred);
                // Fills bitsMgr.Jobs with the current user's jobs, including ones left from
                // earlier runs.
                this.bitsMgr.EnumJobs(JobOwner.CurrentUser);
                
                foreach (KeyValuePair<Guid, BitsJob> bitsJob in this.bitsMgr.Jobs)
                {
                    BitsJob job = bitsJob.Value;
                    if (job != null)
                    {
                        // Only suspended jobs and jobs with a transient error are resumed. Jobs in
                        // any other state are left as they are.
                        if (job.State == JobState.Suspended ||
                            job.State == JobState.TransientError)
                        {
                            job.Resume();
                        }
                    }
                }
            }
            catch (Exception error)
            {
                Logging.Log(this, error);
                // Only the update URL is cleared, so news can still be reported as available after
                // this failure.
                this.updateInfoURL = null;
            }
        }

        /// <summary>
        /// Downloads the update list into a temp file and returns true only if a non-empty file
        /// arrived and was put in place as latest.info.
        /// </summary>
        bool TransferUpdateInfo()
        {
            // GetTempFileName creates an empty file, so after a failed download the file is still
            // there but has zero length, and the length check below treats that as failure.
            string fileName = Path.GetTempFileName();
            try
            {
                CustomWebClient client = new CustomWebClient();
                client.TimeOut = 6000;
                client.DownloadFile(this.updateInfoURL, fileName);
            }
            catch (WebException)
            {
            }
            catch (Exception error)
            {
                Logging.Log(this, error);
            }
            FileInfo fileInfo = null;
            if (File.Exists(fileName))
            {
                fileInfo = new FileInfo(fileName);
            }
            // On failure the existing latest.info and the loaded list are left untouched.
            if (fileInfo == null || fileInfo.Length == 0)
            {
                return false;
            }
            string latestInfoFileName = this.UpdateInfoFilePath;
            // Rotation: any old latest.bak is deleted, the current latest.info becomes latest.bak
            // and the temp file becomes latest.info, so one previous copy is kept.
            string oldInfoFileName = Path.ChangeExtension(latestInfoFileName, ".bak");
            if (File.Exists(oldInfoFileName))
            {
                File.Delete(oldInfoFileName);
            }
            if (File.Exists(latestInfoFileName))
            {
                File.Move(latestInfoFileName, oldInfoFileName);
            }
            File.Move(fileName, latestInfoFileName);
            // Reading into the existing object keeps any reference already returned by
            // UpdateInformation pointing at the new data.
            if (this.update == null)
            {
                this.update = new UpdateInfoFile(latestInfoFileName);
            }
            else
            {
                this.update.Path = latestInfoFileName;
                this.update.Read();
            }
            // The search date is remembered only after a successful download.
            this.options.RememberLastUpdateSearchDate();
            return true;
        }
        /// <summary>
        /// Without a cached file the result is an empty list rather than null, so the status steps
        /// that follow still run over an existing object.
        /// </summary>
        void ReadUpdateInfo()
        {
            string latestInfoFileName = this.UpdateInfoFilePath;
            if (File.Exists(latestInfoFileName))
            {
                if (this.update == null)
                {
                    this.update = new UpdateInfoFile(latestInfoFileName);
                }
                else
                {
                    this.update.Path = latestInfoFileName;
                    this.update.Read();
                }
            }
            else
            {
                if (this.update == null)
                {
                    this.update = new UpdateInfoFile();
                }
                else
                {
                    this.update.Path = latestInfoFileName;
                    this.update.Categories.Clear();
                }
            }
        }

        /// <summary>
        /// Mirrors TransferUpdateInfo for news, except that network errors are logged only at the
        /// Verbose level and no search date is recorded.
        /// </summary>
        bool TransferNewsInfo()
        {
            string fileName = Path.GetTempFileName();
            try
            {
                CustomWebClient client = new CustomWebClient();
                client.TimeOut = 6000;
                client.DownloadFile(this.newsInfoURL, fileName);
            }
            catch (WebException error)
            {
                if (GlobalConfig.LoggingLevel == LoggingLevelType.Verbose)
                {
                    Logging.Log(this, error);
                }
            }
            catch (Exception error)
            {
                Logging.Log(this, error);
            }
            FileInfo fileInfo = null;
            if (File.Exists(fileName))
            {
                fileInfo = new FileInfo(fileName);
            }
            if (fileInfo == null || fileInfo.Length == 0)
            {
                return false;
            }
            string latestInfoFileName = this.NewsInfoFilePath;
            string oldInfoFileName = Path.ChangeExtension(latestInfoFileName, ".bak");
            if (File.Exists(oldInfoFileName))
            {
                File.Delete(oldInfoFileName);
            }
            if (File.Exists(latestInfoFileName))
            {
                File.Move(latestInfoFileName, oldInfoFileName);
            }
            File.Move(fileName, latestInfoFileName);
            if (this.news == null)
            {
                this.news = new NewsInfoFile(latestInfoFileName);
            }
            else
            {
                this.news.Path = latestInfoFileName;
                this.news.Read();
            }
            return true;
        }
        /// <summary>
        /// Mirrors ReadUpdateInfo, so a missing cache file leaves an empty news list.
        /// </summary>
        void ReadNewsInfo()
        {
            string latestInfoFileName = this.NewsInfoFilePath;
            if (File.Exists(latestInfoFileName))
            {
                if (this.news == null)
                {
                    this.news = new NewsInfoFile(latestInfoFileName);
                }
                else
                {
                    this.news.Path = latestInfoFileName;
                    this.news.Read();
                }
            }
            else
            {
                if (this.news == null)
                {
                    this.news = new NewsInfoFile();
                }
                else
                {
                    this.news.Path = latestInfoFileName;
                    this.news.News.Clear();
                }
            }
        }

        /// <summary>
        /// Copies saved values onto each loaded component whose UniqueStatusID has an entry in
        /// status.xml. Components without an entry keep their current status, and entries for
        /// components no longer listed disappear at the next write.
        /// </summary>
        void ReadUpdateStatus()
        {
            if (this.update == null)
            {
                return;
            }
            string updateStatusPath = this.UpdateStatusFilePath;
            if (File.Exists(updateStatusPath))
            {
                StatusInfoFile status = new StatusInfoFile(updateStatusPath);
                foreach (UpdateCategory category in this.update.Categories)
                {
                    foreach (UpdateInfo infoToRestore in category.Infos)
                    {
                        StatusInfo infoToUse = status.Infos[infoToRestore.UniqueStatusID];
                        if (infoToUse != null)
                        {
                            infoToRestore.Status.CopyValuesFrom(infoToUse);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// News entries are matched by their Date, and only the DontShowAgain and LastShown values
        /// are restored.
        /// </summary>
        void ReadNewsStatus()
        {
            if (this.news == null)
            {
                return;
            }
            string newsStatusPath = this.NewsStatusFilePath;
            if (File.Exists(newsStatusPath))
            {
                StatusInfoFile status = new StatusInfoFile(newsStatusPath);
                foreach (NewsInfo infoToRestore in this.news.News)
                {
                    NewsStatus statusToUse = status.NewsStats[infoToRestore.Date];
                    if (statusToUse != null)
                    {
                        infoToRestore.DontShowAgain = statusToUse.DontShowAgain;
                        infoToRestore.LastShown = statusToUse.LastShown;
                    }
                }
            }
        }

        /// <summary>
        /// Asks each component to recompute its own status. BITS modification events trigger the
        /// same call for a single component.
        /// </summary>
        void DetermineUpdateStatus()
        {
            if (this.update == null)
            {
                return;
            }
            foreach (UpdateCategory category in this.update.Categories)
            {
                foreach (UpdateInfo info in category.Infos)
                {
                    info.UpdateStatus();
                }
            }
        }
        /// <summary>
        /// Only components in InstallationInitialized change: installed ones become
        /// InstallationCompleted and the rest become InstallationConfirmed, which
        /// NewDownloadsInstallable counts as ready to install again.
        /// </summary>
        void ValidateInstalledComponents()
        {
            if (this.update == null)
            {
                return;
            }
            foreach (UpdateCategory category in this.update.Categories)
            {
                foreach (UpdateInfo info in category.Infos)
                {
                    if (info.Status.UpdateStatus == UpdateStatusType.InstallationInitialized)
                    {
                        if (info.IsAlreadyInstalled)
                        {
                            info.Status.UpdateStatus = UpdateStatusType.InstallationCompleted;
                        }
                        else
                        {
                            info.Status.UpdateStatus = UpdateStatusType.InstallationConfirmed;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds status.xml from scratch out of the in-memory statuses. It returns false without
        /// touching the file when no update info is loaded.
        /// </summary>
        bool WriteUpdateStatusInternal()
        {
            if (this.update == null)
            {
                return false;
            }
            string updateStatusPath = this.UpdateStatusFilePath;
            if (File.Exists(updateStatusPath))
            {
                // The old file is deleted first, so the new file holds only the current component
                // list.
                File.Delete(updateStatusPath);
            }
            StatusInfoFile status = new StatusInfoFile();
            status.Path = updateStatusPath;
            foreach (UpdateCategory category in this.update.Categories)
            {
                foreach (UpdateInfo info in category.Infos)
                {
                    status.Infos.Add(info.Status);
                }
            }
            return status.Write();
        }
        /// <summary>
        /// Same rebuild for news, with one NewsStatus per item keyed by its Date.
        /// </summary>
        bool WriteNewsStatusInternal()
        {
            if (this.news == null)
            {
                return false;
            }
            string newsStatusPath = this.NewsStatusFilePath;
            if (File.Exists(newsStatusPath))
            {
                File.Delete(newsStatusPath);
            }
            StatusInfoFile status = new StatusInfoFile();
            status.Path = newsStatusPath;
            foreach (NewsInfo info in this.news.News)
            {
                NewsStatus infoState = new NewsStatus(info.Date);
                infoState.DontShowAgain = info.DontShowAgain;
                infoState.LastShown = info.LastShown;
                status.NewsStats.Add(infoState);
            }
            return status.Write();
        }
        /// <summary>
        /// Opens options.xml, or creates a config named after the file, which is options.
        /// </summary>
        bool WriteDefaultsInternal()
        {
            CyConfig config;
            string path = this.UpdateOptionsFilePath;
            if (File.Exists(path))
            {
                config = new CyConfig(path);
            }
            else
            {
                config = new CyConfig(new CyConfigBase(Path.GetFileNameWithoutExtension(path)));
                config.Path = path;
            }
            // The true argument gets the category or creates it when it is missing. Clearing it
            // first means options that are no longer written do not linger in the file.
            CyConfigCategory category = config.Categories[CategoryName, true];
            category.Options.Clear();
            return this.options.WriteDefaults(category);
        }

        /// <summary>
        /// A component counts as new while its status is Undefined. In the Updates category it must
        /// also be an update of an installed component, while AddOns and PlugIns count any
        /// Undefined entry. Example: an Undefined add-on returns true, but an Undefined update for
        /// something not installed does not.
        /// </summary>
        bool NewComponentsAvailable(UpdateCategoryType category)
        {
            if (UpdateManager.instance.update == null)
            {
                return false;
            }
            foreach (UpdateCategory infoCat in UpdateManager.instance.update.Categories)
            {
                if (infoCat.CategoryType == category)
                {
                    foreach (UpdateInfo info in infoCat.Infos)
                    {
                        if (category == UpdateCategoryType.Updates
                            ? info.IsUpdateOfInstalledComponent
                            : true)
                        {
                            if (info.Status.UpdateStatus == UpdateStatusType.Undefined)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Example: Confirmed components of 1000 and 2500 in Size give 3500, while components in
        /// any other status add nothing.
        /// </summary>
        long GetConfirmedDownloadSizeInternal()
        {
            if (this.bitsMgr == null ||
                this.update == null)
            {
                return 0;
            }
            long result = 0;
            foreach (UpdateCategory category in this.update.Categories)
            {
                foreach (UpdateInfo info in category.Infos)
                {
                    if (info.Status.UpdateStatus == UpdateStatusType.Confirmed)
                    {
                        result += info.Size;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Also called from StartDownloadProcess, which assigns the same path per component.
        /// </summary>
        void UpdateConfirmedDownloadPathInternal()
        {
            if (this.bitsMgr == null ||
                this.update == null)
            {
                return;
            }
            foreach (UpdateCategory category in this.update.Categories)
            {
                foreach (UpdateInfo info in category.Infos)
                {
                    if (info.Status.UpdateStatus == UpdateStatusType.Confirmed)
                    {
                        info.Status.LocalFile = info.GetLocalPath();
                    }
                }
            }
        }
        void ResetConfirmedComponentsInternal()
        {
            if (this.bitsMgr == null ||
                this.update == null)
            {
                return;
            }
            foreach (UpdateCategory category in this.update.Categories)
            {
                foreach (UpdateInfo info in category.Infos)
                {
                    if (info.Status.UpdateStatus == UpdateStatusType.Confirmed)
                    {
                        info.Status.UpdateStatus = UpdateStatusType.Undefined;
                    }
                }
            }
        }
        /// <summary>
        /// Starts a download for every Confirmed component and opens the tray if at least one was
        /// attempted, even if that start failed.
        /// </summary>
        void DownloadConfirmedComponentsInternal()
        {
            if (this.bitsMgr == null ||
                this.update == null)
            {
                return;
            }
            bool update = false;
            foreach (UpdateCategory category in this.update.Categories)
            {
                foreach (UpdateInfo info in category.Infos)
                {
                    if (info.Status.UpdateStatus == UpdateStatusType.Confirmed)
                    {
                        StartDownloadProcess(info);
                        update = true;
                    }
                }
            }
            if (update)
            {
                this.ShowUpdateTray();
            }
        }
        /// <summary>
        /// Creates a foreground BITS job named by the component's UniqueStatusID so the event
        /// handlers can find the component. The status becomes DownloadInitialized only when the
        /// job was resumed, and DownloadFailed otherwise.
        /// </summary>
        void StartDownloadProcess(UpdateInfo info)
        {
            // Progress starts at 0 here, and OnBitsJobTransferred sets it to 1 when the transfer
            // finishes.
            info.Status.DownloadProgress = 0;
            try
            {
                BitsJob job = this.bitsMgr.CreateJob(info.UniqueStatusID, JobType.Download);
                job.Priority = JobPriority.ForeGround;
                info.Status.LocalFile = info.GetLocalPath();
                // If the file cannot be added, the job is cancelled so no empty job stays queued.
                if (job.AddFile(info.Url, info.Status.LocalFile))
                {
                    job.Resume();
                }
                else
                {
                    Logging.Log(this, "DownloadComponent(UpdateInfo)", "Failed to launch BitsJob. Download failed!", LoggingType.Warning);
                    job.Cancel();
                    info.Status.UpdateStatus = UpdateStatusType.DownloadFailed;
                    return;
                }
            }
            catch (Exception error)
            {
                Logging.Log(this, error);
                info.Status.UpdateStatus = UpdateStatusType.DownloadFailed;
                return;
            }
            info.Status.UpdateStatus = UpdateStatusType.DownloadInitialized;
        }

        /// <summary>
        /// Returns the first component whose UniqueStatusID equals the id without regard to case,
        /// or null when there is no match or no update info is loaded.
        /// </summary>
        UpdateInfo GetUpdateInfo(string id)
        {
            if (UpdateManager.instance.update == null)
            {
                return null;
            }
            foreach (UpdateCategory category in UpdateManager.instance.update.Categories)
            {
                foreach (UpdateInfo info in category.Infos)
                {
                    if (string.Compare(info.UniqueStatusID, id, true) == 0)
                    {
                        return info;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first job whose display name equals the id without regard to case, or null
        /// when BITS was never initialized.
        /// </summary>
        static BitsJob GetBitsJob(string id)
        {
            if (instance == null ||
                instance.bitsMgr == null)
            {
                return null;
            }
            foreach (KeyValuePair<Guid, BitsJob> bitsJob in instance.bitsMgr.Jobs)
            {
                BitsJob job = bitsJob.Value;
                if (job != null)
                {
                    if (string.Compare(job.DisplayName, id, true) == 0)
                    {
                        return job;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Starts UpdateTray.exe from the application's startup folder unless a process with that
        /// name already runs. A failure to start is only logged.
        /// </summary>
        void ShowUpdateTray()
        {
            Process[] processes = Process.GetProcessesByName("UpdateTray");
            if (processes.Length > 0)
            {
                return;
            }
            try
            {
				string updaterExe = Path.Combine(Application.StartupPath, "UpdateTray.exe");

                Process proc = new Process();
                proc.StartInfo.FileName = updaterExe;
                proc.Start();
            }
            catch (Exception error)
            {
                Logging.Log(null, error);
            }
        }
        /// <summary>
        /// Kills processes named UpdateTray one at a time, waits for each to exit, and lists them
        /// again until none is left.
        /// </summary>
        void CloseUpdateTray()
        {
            Process[] processes = Process.GetProcessesByName("UpdateTray");
            while (processes.Length > 0)
            {
                processes[0].Kill();
                processes[0].WaitForExit();
                processes = Process.GetProcessesByName("UpdateTray");
            }
        }

        /// <summary>
        /// For each news item that names a component, builds a temporary UpdateInfo just to ask
        /// IsAlreadyInstalled, and flags the news DontShowAgain when it is installed. The temporary
        /// objects and categories are not kept anywhere.
        /// </summary>
        void CreateUpdateInfoFromNewsInfo()
        {
            if (this.news == null)
            {
                return;
            }
            UpdateInfoCollection infos = new UpdateInfoCollection();
            UpdateCategory addOns = new UpdateCategory(UpdateCategoryType.AddOns);
            UpdateCategory plugIns = new UpdateCategory(UpdateCategoryType.PlugIns);
            UpdateCategory updates = new UpdateCategory(UpdateCategoryType.Updates);
            foreach (NewsInfo info in this.news.News)
            {
                if (info == null ||
                    info.InfoType == NewsInfoType.None)
                {
                    continue;
                }
                // Add-on news goes under the AddOns category, plug-in news under PlugIns, and
                // every other typed item under Updates.
                if (info.InfoType == NewsInfoType.AddOn)
                {
                    infos.Parent = addOns;
                }
                else if (info.InfoType == NewsInfoType.PlugIn)
                {
                    infos.Parent = plugIns;
                }
                else
                {
                    infos.Parent = updates;
                }
                UpdateInfo tempInfo = new UpdateInfo();
                tempInfo.Parent = infos;
                tempInfo.Guid = info.Guid;
				tempInfo.Identifier = info.Identifier;
                tempInfo.Version = info.Version;
                if (tempInfo.IsAlreadyInstalled)
                {
                    info.DontShowAgain = true;
                }
            }
        }

        /// <summary>
        /// Errors in the BITS interface itself are only logged and change no component status.
        /// </summary>
        void OnBitsInterfaceError(object sender, BitsInterfaceNotificationEventArgs e)
        {
            Logging.Log(
                this,
                string.Format("BITS-interface error: {0} ({1}){2}-> {3}.", e.Description, e.HResult, Environment.NewLine, e.Message),
                LoggingType.Warning
                );
        }
        /// <summary>
        /// A job that matches a component moves it to DownloadInProgress and saves the status at
        /// once.
        /// </summary>
        void OnBitsJobAdded(object sender, NotificationEventArgs e)
        {
            Logging.Log(this, string.Format("New BITS-job {0} created.", e.Job.DisplayName), LoggingType.Information);
            UpdateInfo info = this.GetUpdateInfo(e.Job.DisplayName);

            if (info != null)
            {
                info.Status.UpdateStatus = UpdateStatusType.DownloadInProgress;
                this.WriteUpdateStatusInternal();
            }
        }
        /// <summary>
        /// Logs the job's error text and marks the matching component DownloadFailed.
        /// </summary>
        void OnBitsJobError(object sender, ErrorNotificationEventArgs e)
        {
            StringBuilder errorText = new StringBuilder();
            errorText.AppendFormat("BITS-job {0} caused the following error:{1}", e.Job.DisplayName, Environment.NewLine);
            errorText.AppendFormat("-> {0} ({1}){2}", e.Error.Description, e.Error.ContextDescription, Environment.NewLine);
            errorText.AppendFormat("-> {0}{1}", e.Error.Protocol, Environment.NewLine);
            Logging.Log(this, errorText.ToString(), LoggingType.Warning);

            UpdateInfo info = this.GetUpdateInfo(e.Job.DisplayName);
            if (info != null)
            {
                info.Status.UpdateStatus = UpdateStatusType.DownloadFailed;
                this.WriteUpdateStatusInternal();
            }
        }
        /// <summary>
        /// Recomputes the status in memory only. It is written at the next status write.
        /// </summary>
        void OnBitsJobModified(object sender, NotificationEventArgs e)
        {
            UpdateInfo info = this.GetUpdateInfo(e.Job.DisplayName);
            if (info != null)
            {
                info.UpdateStatus();
            }
        }
        /// <summary>
        /// A removed job, whether cancelled or finished, returns its component to Undefined, so it
        /// counts as new again until its status is recomputed.
        /// </summary>
        void OnBitsJobRemoved(object sender, NotificationEventArgs e)
        {
            Logging.Log(this, string.Format("BITS-job {0} removed.", e.Job.DisplayName), LoggingType.Information);

            UpdateInfo info = this.GetUpdateInfo(e.Job.DisplayName);
            if (info != null)
            {
                info.Status.UpdateStatus = UpdateStatusType.Undefined;
                this.WriteUpdateStatusInternal();
            }
        }
        void OnBitsJobTransferred(object sender, NotificationEventArgs e)
        {
            // Completing the job hands the downloaded file over to its local name under BITS,
            // before the component is marked DownloadCompleted.
            e.Job.Complete();
            Logging.Log(this, string.Format("BITS-job {0} transferred successfully.", e.Job.DisplayName), LoggingType.Information);

            UpdateInfo info = this.GetUpdateInfo(e.Job.DisplayName);
            if (info != null)
            {
                info.Status.UpdateStatus = UpdateStatusType.DownloadCompleted;
                info.Status.DownloadProgress = 1;
                this.WriteUpdateStatusInternal();
            }
        }
    }
}
