/*
 * Holds process-wide application settings as static state: folders, configuration objects, render
 * timeouts, feature flags and unit descriptions. Initialize reads the storage type, may switch the
 * thread culture from a registry value, and then builds the unit table. ReadExeConfigFile reads
 * App.config appSettings, derives the catalog and database folders, and registers them as
 * read-only default paths in IOManager. It then calls InitializeUser to set per-user folders and
 * create any that are missing. The user, preset and solar configurations are built lazily on first
 * access, and GetLocalStoragePath supplies the root for the user, licenses and temp folders.
 */
#region Using directives

using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Configuration;
using System.Text;

using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;
using Brivelin.PrilaZo.Configuration;

#endregion

namespace Brivelin.PrilaZo
{
	/// <summary>
	/// GlobalConfig.
	/// </summary>
    public sealed class GlobalConfig
    {
		// Constants

        public const string CyViewerInteropMessage = "BriveLinCyViewerInterop";

        public const int DefaultLCID = 1031;
        public const int FallbackLCID = 2057;

        public const string LanguageKey = "Language";
        public const string LanguageDefault = "de-DE";

		// Fields

        private static CyConfig userConfig = null;
        /// <summary>
        /// Selects the root folder that GetLocalStoragePath(bool) uses. It is replaced by the
        /// ConfigStorageType appSetting, which is parsed as an integer and cast to the enum.
        /// </summary>
        private static CyConfigStorageType configStorageType = CyConfigStorageType.LocalUserAppData;
        /// <summary>
        /// Replaced by the LoggingLevel appSetting; in this class only the Verbose level changes
        /// behaviour, by logging custom render timings.
        /// </summary>
        private static LoggingLevelType loggingLevel = LoggingLevelType.Release;

        /// <summary>
        /// Stays null while the preset file is missing, so every PresetConfig access checks for the
        /// file again.
        /// </summary>
        private static CyConfig presetConfig = null;
        private static CyConfig solarConfig = null;

        private static bool defaultTabbedMdiManagerState = true;

        /// <summary>
        /// Fixed at type initialization as the "Data" folder under the startup directory, and not
        /// affected by any appSetting.
        /// </summary>
        private static readonly string appDataPath = Path.Combine(Application.StartupPath, "Data");
        /// <summary>
        /// These four folders stay null until ReadExeConfigFile, InitializeUser or InitLicensesPath
        /// assigns them.
        /// </summary>
        private static string catalogPath;
        private static string databasePath;
        private static string userUpdatePath;
        private static string licensesPath;

        /// <summary>
        /// Filled by ReadExeConfigFile. Its first entry is also added to the Object file type's
        /// default paths.
        /// </summary>
        private static readonly PathList aecPaths = new PathList();

        /// <summary>
        /// Null until InitializeUnits runs; afterwards each slot is indexed by (int)UnitType.
        /// </summary>
        private static Unit[] units = null;

        /// <summary>
        /// Captured when the type is initialized and refreshed at the start of ReadExeConfigFile;
        /// the culture switch in Initialize alone does not update it.
        /// </summary>
        private static int currentLCID = Thread.CurrentThread.CurrentUICulture.LCID;

        /// <summary>
        /// These three timeouts are in milliseconds, as the verbose log message shows. The
        /// RenderTimings appSetting replaces them together as "draw,fast,abort".
        /// </summary>
        private static int renderDrawTimeOut = 600;
        private static int renderDrawFastTimeOut = 120;
        private static int renderAbortTimeOut = 40;

        /// <summary>
        /// A bit set that holds the AppFlags appSetting; BackupSolids and DisableUndoRedo each test
        /// one bit of it.
        /// </summary>
        private static GlobalConfigFlags appFlags = GlobalConfigFlags.None;

		// RelativePath Char *

        public static char RelativePathAsteriskChar = '*';

        #region Constructor

        /// <summary>
        /// The constructor is private and every member is static, so the class is used only through
        /// its static members.
        /// </summary>
        private GlobalConfig()
        {
        }

        #endregion

		// Initialize

        public static void Initialize()
        {
            // Runs first so the storage type is set before anything resolves a local storage path;
            // a non-numeric value makes int.Parse throw out of Initialize.
            ReadConfigStorageType();

            try
            {
                // Reads the registry value named by LanguageKey, passing the current UI culture
                // name as the second argument; an empty result leaves the culture unchanged.
                string column = RegistryAccess.GetStringRegistryValue(GlobalConfig.LanguageKey, Thread.CurrentThread.CurrentUICulture.Name);
                if ((!string.IsNullOrEmpty(column)))
                {
                    // Sets both the formatting culture and the UI culture. An unknown name makes
                    // the CultureInfo constructor throw, which is logged, and startup keeps the
                    // previous culture. This must happen before InitializeUnits, because
                    // AppCulturePath follows Application.CurrentCulture, the current thread's
                    // culture.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(column);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(column);
                }
            }
            catch (Exception exception)
            {
                Logging.Log(null, exception);
            }

            // Initialize Unit

            InitializeUnits();
        }

        /// <summary>
        /// Built on first access from the resource name strUserConfigName, and reused for the rest
        /// of the process.
        /// </summary>
        public static CyConfig UserConfig
        {
            get
            {
                if (userConfig == null)
                {
                    lock (typeof(CyConfig))
                    {
                        userConfig = new CyConfig(ResourceHelper.GetString("strUserConfigName"), true);
                    }
                }

                return userConfig;
            }
        }

        /// <summary>
        /// Reading this property creates UserConfig if it does not exist yet.
        /// </summary>
        public static CyConfigCategoryCollection Categories
        {
            get { return UserConfig.Categories; }
        }

        public static CyConfigStorageType StorageType
        {
            get { return configStorageType; }
        }

        public static LoggingLevelType LoggingLevel
        {
            get { return loggingLevel; }
        }

        public static bool DefaultTabbedMdiManagerState
        {
            get { return defaultTabbedMdiManagerState; }
        }

        // Preset Config (file ends with .Preset.Cfg)
        public static CyConfig PresetConfig
        {
            get
            {
                if (presetConfig == null)
                {
                    // Looks for the file in the culture folder, e.g. for culture de-DE:
                    // StartupPath\de-DE\ plus the resource name plus
                    // CyConfig.DefaultConfigExtension.
                    string presetConfigFileName = Path.Combine(AppCulturePath, ResourceHelper.GetString("strPresetConfigName") + CyConfig.DefaultConfigExtension);
                    if (File.Exists(presetConfigFileName))
                    {
                        lock (typeof(CyConfig))
                        {
                            presetConfig = new CyConfig(presetConfigFileName);
                            // The preset configuration is marked read-only as soon as it is
                            // loaded.
                            presetConfig.ReadOnly = true;
                        }
                    }
                }

                // Returns null while no culture-specific preset file exists.
                return presetConfig;
            }
        }

        public static int CurrentLCID
        {
            get { return currentLCID; }
        }

        public static string AppDataPath
        {
            get { return appDataPath; }
        }

        /// <summary>
        /// Computed on every call, so it follows later culture changes. For example, culture en-GB
        /// gives StartupPath\en-GB.
        /// </summary>
        public static string AppCulturePath
        {
            get { return Path.Combine(Application.StartupPath, Application.CurrentCulture.Name); }
        }

        public static string AppPlugInPath
        {
            // The plug-in folder name comes from the dirPlugIns resource, so it may differ between
            // cultures.
            get { return Path.Combine(Application.StartupPath, ResourceHelper.GetString("dirPlugIns")); }
        }

        public static string AppPlugInCulturePath
        {
            get { return Path.Combine(AppPlugInPath, Application.CurrentCulture.Name); }
        }

        public static string TempDataPath
        {
            // Always the system temp folder plus the config sub folder, whatever storage type is
            // configured. The folder is not created here.
            get { return GetLocalStoragePath(CyConfigStorageType.TempPath, true); }
        }

        /// <summary>
        /// Null until ReadExeConfigFile has run.
        /// </summary>
        public static string CatalogPath
        {
            get { return catalogPath; }
        }

        public static string DatabasePath
        {
            get { return databasePath; }
        }

        // CACAD.chm from App.Config, if exists, otherwise CACAD.chm must be located in StartupPath 
        public static string HelpFilePath
        {
            get
            {
                // An empty or missing HelpFileName appSetting falls back to CACAD.chm.
                string helpFileName = ConfigurationManager.AppSettings["HelpFileName"];
                if ((string.IsNullOrEmpty(helpFileName)))
                    helpFileName = "CACAD.chm";

                // The culture folder is tried first. For example, with culture de-DE and no
                // setting, StartupPath\de-DE\CACAD.chm is returned if it exists, otherwise
                // StartupPath\CACAD.chm. The second path is returned without checking whether it
                // exists.
                string helpFile = Path.Combine(AppCulturePath, helpFileName);
                if ((!File.Exists(helpFile)))
                    helpFile = Path.Combine(Application.StartupPath, helpFileName);

                return helpFile;
            }
        }

        /// <summary>
        /// Set by InitializeUser, which also creates the folder.
        /// </summary>
        public static string UpdatePath
        {
            get { return userUpdatePath; }
        }

        /// <summary>
        /// Set only by InitLicensesPath; it stays null until that method is called.
        /// </summary>
        public static string LicensesPath
        {
            get { return licensesPath; }
        }

        public static PathList AECPaths
        {
            get { return aecPaths; }
        }

        /// <summary>
        /// Null before Initialize; afterwards it has one Unit per UnitType value, each with at
        /// least one description.
        /// </summary>
        public static Unit[] Units
        {
            get { return units; }
        }

        // Solar Config
        public static CyConfig SolarConfig
        {
            get
            {
                // The culture-specific file is preferred. Otherwise the configuration is opened by
                // name with AppPath storage. If construction throws, the exception is logged, the
                // field stays null, and the next access tries again.
                if (solarConfig == null)
                {
                    lock (typeof(CyConfig))
                    {
                        try
                        {
                            string solarConfigFileName = Path.Combine(AppCulturePath, ResourceHelper.GetString("strSolarConfigName") + CyConfig.DefaultConfigExtension);
                            if (File.Exists(solarConfigFileName))
                            {
                                solarConfig = new CyConfig(solarConfigFileName);
                            }
                            else
                            {
                                solarConfig = new CyConfig(ResourceHelper.GetString("strSolarConfigName"), false, CyConfigStorageType.AppPath);
                            }
                        }
                        catch (Exception exception)
                        {
                            Logging.Log(null, exception);
                        }
                    }
                }

                return solarConfig;
            }
        }

        #region Draw Time-Outs (Actual values from App.Config)

        /// <summary>
        /// The draw timeout in milliseconds: 600 by default, or the first RenderTimings value.
        /// </summary>
        public static int RenderDrawTimeOut
        {
            get { return renderDrawTimeOut; }
        }

        /// <summary>
        /// The fast draw timeout in milliseconds: 120 by default, or the second RenderTimings
        /// value.
        /// </summary>
        public static int RenderDrawFastTimeOut
        {
            get { return renderDrawFastTimeOut; }
        }

        /// <summary>
        /// The abort timeout in milliseconds: 40 by default, or the third RenderTimings value.
        /// </summary>
        public static int RenderAbortTimeOut
        {
            get { return renderAbortTimeOut; }
        }

        #endregion

        #region AppFlags

        public static bool BackupSolids
        {
            // True only when every bit of the BackupSolids flag is set in appFlags.
            get { return ((appFlags & GlobalConfigFlags.BackupSolids) == GlobalConfigFlags.BackupSolids); }
        }

        public static bool DisableUndoRedo
        {
            // True only when every bit of the DisableUndoRedo flag is set in appFlags.
            get { return ((appFlags & GlobalConfigFlags.DisableUndoRedo) == GlobalConfigFlags.DisableUndoRedo); }
        }

        #endregion

        #region ReadExeConfigFile

        // Aufuf der Methode nur im Hauptexe zulsessig, d.h. im Cacad.exe 

        public static void ReadExeConfigFile()
        {
            // Same as calling the overload with true.
            ReadExeConfigFile(true);
        }

        // Aufuf der Methode nur im Hauptexe zulsessig, d.h. im Cacad.exe 

        public static void ReadExeConfigFile(bool throwOnBadConfig)
        {
            // Refreshed here so it reflects any culture set earlier, for example by the registry
            // language in Initialize.
            currentLCID = Thread.CurrentThread.CurrentUICulture.LCID;

            // ConfigStorageType

            string column = ConfigurationManager.AppSettings["ConfigStorageType"];
            if ((!string.IsNullOrEmpty(column)))
            {
                // int.Parse throws on a non-numeric value, and that exception leaves this method.
                // The cast does not check that the number is a defined member: for example, "7"
                // becomes a value that GetLocalStoragePath does not match, so it resolves to the
                // temp folder.
                configStorageType = (CyConfigStorageType)(int.Parse(column));
            }

            // LoggingLevel

            column = ConfigurationManager.AppSettings["LoggingLevel"];
            if ((!string.IsNullOrEmpty(column)))
            {
                // Parsed like ConfigStorageType; a non-numeric value throws out of this method.
                loggingLevel = (LoggingLevelType)(int.Parse(column));
            }

            // RenderTimings

            column = ConfigurationManager.AppSettings["RenderTimings"];
            if ((!string.IsNullOrEmpty(column)))
            {
                try
                {
                    // For example, "800,200,50" sets 800, 200 and 50 ms. A list with any count
                    // other than three, such as "800,200", is ignored and the defaults stay. In
                    // "800,x,50" the draw timeout becomes 800 before the parse fails; the failure
                    // is logged and the other two keep their defaults.
                    string[] s = column.Split(new char[] { ',' });
                    if ((s.Length == 3))
                    {
                        renderDrawTimeOut = int.Parse(s[0]);
                        renderDrawFastTimeOut = int.Parse(s[1]);
                        renderAbortTimeOut = int.Parse(s[2]);

                        // The custom timings are logged only at Verbose level.
                        if ((loggingLevel == LoggingLevelType.Verbose))
                            Logging.Log(null, string.Format("*** Using custom render timings: {0}ms, {1}ms, {2}ms", renderDrawTimeOut, renderDrawFastTimeOut, renderAbortTimeOut), LoggingType.Information);
                    }
                }
                catch (Exception exception)
                {
                    Logging.Log(null, exception);
                }
            }

            // AppFlags

            column = ConfigurationManager.AppSettings["AppFlags"];
            if ((!string.IsNullOrEmpty(column)))
            {
                // The whole decimal value replaces all flags at once, and a non-numeric value
                // throws.
                appFlags = (GlobalConfigFlags)(int.Parse(column));
            }

            column = ConfigurationManager.AppSettings["DefaultTabbedMdiManagerState"];
            if ((!string.IsNullOrEmpty(column)))
            {
                // bool.Parse accepts "true" or "false" in any letter case; any other text throws
                // FormatException out of this method.
                defaultTabbedMdiManagerState = bool.Parse(column);
            }

            // Catalog

            catalogPath = ConfigurationManager.AppSettings["Catalog-DataPath"];
            // The configured catalog folder is used only if it is set and exists.
            bool pathNotExist = (string.IsNullOrEmpty(catalogPath) || (!Directory.Exists(catalogPath)));
            if ((pathNotExist))
            {
                // The fallback is the parent of the executable's folder. For example, an
                // executable in C:\Prog\App\bin gives C:\Prog\App.
                catalogPath = Path.GetDirectoryName(Application.ExecutablePath);
                catalogPath = Path.GetDirectoryName(catalogPath);
            }

            // By default this is the catalog folder plus "Database"; the Catalog-SubPathDatabase
            // appSetting overrides the sub folder.
            databasePath = Path.Combine(catalogPath, GetExeConfigValue("Catalog-SubPathDatabase", "Database"));
            // Registers the AEC sub folder of the catalog in aecPaths as read-only.
            aecPaths.AddSplittedPath(catalogPath, GetExeConfigValue("Catalog-SubPathAEC", "AEC"), PathFlags.ReadOnly);

            // Each file type, and the two categories below, gets its catalog sub folder registered
            // as a read-only default path. The sub folder name can be overridden by the matching
            // Catalog-SubPath appSetting.
            IOManager.IORegistry[CyFileType.Object].DefaultPaths.AddSplittedPath(catalogPath, GetExeConfigValue("Catalog-SubPathObjects", "Objects"), PathFlags.ReadOnly);
            IOManager.IORegistry[CyFileType.Image].DefaultPaths.AddSplittedPath(catalogPath, GetExeConfigValue("Catalog-SubPathTextures", "Textures"), PathFlags.ReadOnly);
            IOManager.IORegistry[CyFileType.Material].DefaultPaths.AddSplittedPath(catalogPath, GetExeConfigValue("Catalog-SubPathMaterials", "Materials"), PathFlags.ReadOnly);
            IOManager.IORegistry[CyFileType.Document].DefaultPaths.AddSplittedPath(catalogPath, GetExeConfigValue("Catalog-SubPathProjects", "Projects"), PathFlags.ReadOnly);
            IOManager.IORegistry[CyFileType.Graphics2D].DefaultPaths.AddSplittedPath(catalogPath, GetExeConfigValue("Catalog-SubPathGraphics2D", "Graphics2D"), PathFlags.ReadOnly);
            IOManager.IORegistry[CyFileType.Pattern].DefaultPaths.AddSplittedPath(catalogPath, GetExeConfigValue("Catalog-SubPathPatterns", "Patterns"), PathFlags.ReadOnly);
            IOManager.IORegistry[CyFileType.ReportTemplate].DefaultPaths.AddSplittedPath(catalogPath, GetExeConfigValue("Catalog-SubPathReportTemplates", "Templates"), PathFlags.ReadOnly);

            IOManager.IOCategories[FileTypeCategoryType.Backgrounds].DefaultPaths.AddSplittedPath(catalogPath, GetExeConfigValue("Catalog-SubPathBackgrounds", "Backgrounds"), PathFlags.ReadOnly);
            IOManager.IOCategories[FileTypeCategoryType.NormalMaps].DefaultPaths.AddSplittedPath(catalogPath, GetExeConfigValue("Catalog-SubPathNormalMaps", "NormalMaps"), PathFlags.ReadOnly);

            // The first AEC path is added to the object paths after the catalog Objects folder and
            // before the database folder.
            if ((aecPaths.Count > 0))
                IOManager.IORegistry[CyFileType.Object].DefaultPaths.Add(aecPaths[0]);

            // The database folder is also a read-only default path for objects, images and
            // materials.
            IOManager.IORegistry[CyFileType.Object].DefaultPaths.AddPath(databasePath, PathFlags.ReadOnly);
            IOManager.IORegistry[CyFileType.Image].DefaultPaths.AddPath(databasePath, PathFlags.ReadOnly);
            IOManager.IORegistry[CyFileType.Material].DefaultPaths.AddPath(databasePath, PathFlags.ReadOnly);

            // Runs last because it sets user folders on the same IORegistry entries and depends on
            // the configStorageType read above.
            InitializeUser();
        }

        // Gibt die Default App.Config Werte zurck.
        //
        // Aufuf der Methode nur im Hauptexe zulsessig, d.h. im Cacad.exe 

        public static string GetExeConfigValue(string key, string defaultValue)
        {
            // An empty value is treated like a missing key. For example, an absent
            // Catalog-SubPathAEC returns "AEC".
            string column = ConfigurationManager.AppSettings[key];
            if ((string.IsNullOrEmpty(column)))
                column = defaultValue;

            return column;
        }

        #endregion

		// Configuration

        #region IsEmbeddedCategory, CreateSubCategory

        public static bool IsEmbeddedCategory(CyConfigCategory configCategory, object dataObject)
        {
            // A null category counts as not embedded.
            if ((configCategory == null))
                return false;

            Type dataObjectType = dataObject.GetType();
            // True when the category's ItemName starts with neither the short nor the full type
            // name of dataObject. For example, for type A.B.Wall, an ItemName of "Wall" gives
            // false and "Settings" gives true.
            return ((!configCategory.ItemName.StartsWith(dataObjectType.Name)) && (!configCategory.ItemName.StartsWith(dataObjectType.FullName)));
        }

        public static CyConfigCategory CreateSubCategory(CyConfigCategory configCategory, object dataObject)
        {
            // -1 selects the branch below that uses no prefix.
            return CreateSubCategory(configCategory, dataObject, -1);
        }

        public static CyConfigCategory CreateSubCategory(CyConfigCategory configCategory, object dataObject, int prefixIndex)
        {
            if ((dataObject == null))
                return null;

            CyConfigCategory subSubCategory = null;
            if ((prefixIndex >= 0))
            {
                // The key is the index, the separator and the short type name; for example, index
                // 2 and type Wall give "2", CyConfig.DefaultPrefixIndexSeparator, "Wall".
                subSubCategory = configCategory.Categories[string.Format("{0}{1}{2}", prefixIndex, CyConfig.DefaultPrefixIndexSeparator, dataObject.GetType().Name), true]; // Typensektion
            }
            else
            {
                // Without a prefix, the key is just the short type name of dataObject.
                subSubCategory = configCategory.Categories[dataObject.GetType().Name, true]; // Typensektion
            }

            return subSubCategory;
        }

        #endregion

        public static string GetCategoryName(CyConfigCategoryType type, object dataObject)
        {
            // Passes a null objectType and subtype 0, so the name depends only on dataObject's
            // type.
            return GetCategoryName(type, null, 0, dataObject.GetType());
        }

        public static string GetCategoryName(CyConfigCategoryType type, Type objectType, int objectSubType, object dataObject)
        {
            return GetCategoryName(type, objectType, objectSubType, dataObject.GetType());
        }

        public static string GetCategoryName(CyConfigCategoryType type, Type objectType, int objectSubType, Type dataObjectType)
        {
            switch ((type))
            {
                case CyConfigCategoryType.DefaultDialogData:
                    // Without objectType the name is "DefaultDialogData", a path separator and the
                    // data type's full name. With objectType, the objectType full name, the
                    // subtype and the data type's full name are joined by the configured
                    // separators.
                    if ((objectType == null))
                        return string.Format("DefaultDialogData{0}{1}", CyConfig.DefaultPathSeparator, dataObjectType.FullName).ToString();
                    else
                        return string.Format("DefaultDialogData{0}{1}{2}{3}{4}{5}", CyConfig.DefaultPathSeparator, objectType.FullName, CyConfig.DefaultTypeSubTypeSeparator, objectSubType, CyConfig.DefaultPathSeparator, dataObjectType.FullName).ToString();
                case CyConfigCategoryType.DefaultData:
                    // The short name of objectType takes precedence over the data type's short
                    // name; if both are null the method returns null.
                    if ((objectType != null))
                        return string.Format("DefaultData{0}{1}", CyConfig.DefaultPathSeparator, objectType.Name).ToString();
                    else if ((dataObjectType != null))
                        return string.Format("DefaultData{0}{1}", CyConfig.DefaultPathSeparator, dataObjectType.Name).ToString();
                    else
                        return null;
                case CyConfigCategoryType.PlugIn:
                    // Plug-in categories always use the short name of the data type under
                    // "PlugIns".
                    return string.Format("PlugIns{0}{1}", CyConfig.DefaultPathSeparator, dataObjectType.Name).ToString();
                default:
                    // Any other category type is named after the object type, or else after the
                    // data object's type (the overloads that take only a data object).
                    return (objectType ?? dataObjectType).FullName;
            }
        }

        // ...aber Achtung, die Config-Datei wird auch im GlobalConfig.TempDataPath gespeichert

        public static string GetLocalStoragePath(bool useConfigSubPath)
        {
            // Uses the storage type read from App.config, or LocalUserAppData if none was set.
            return GetLocalStoragePath(configStorageType, useConfigSubPath);
        }

        // overload

        public static string GetLocalStoragePath(CyConfigStorageType localStorageType, bool useConfigSubPath)
        {
            // Stays empty for any storage type that no case matches, and then falls back to the
            // temp folder below.
            string path = string.Empty;
            switch ((localStorageType))
            {
                case CyConfigStorageType.LocalUserAppData:
                    // LocalUserAppData maps to the Personal (documents) special folder of the
                    // current user.
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    break;
                case CyConfigStorageType.AllUsersAppData:
                    // 260 characters is the classic Windows MAX_PATH buffer that SHGetFolderPath
                    // writes into. A return of 0 (S_OK) means success; any other result falls back
                    // to the current user's documents folder.
                    StringBuilder text = new StringBuilder(260);
                    if ((Shell32Api.SHGetFolderPath(IntPtr.Zero, Shell32Api.CSIDL.CSIDL_COMMON_DOCUMENTS, IntPtr.Zero, 0, text) == 0))
                        path = text.ToString();
                    else
                        path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    break;
                case CyConfigStorageType.TempPath:
                    path = Path.GetTempPath();
                    break;
                case CyConfigStorageType.AppPath:
                    path = Application.StartupPath;
                    break;
                default:
                    break;
            }

            // An empty folder, from an unmatched type or an empty special folder, becomes the
            // system temp folder.
            if ((path.Length == 0))
                path = Path.GetTempPath();

            // Take care we use a additonal sub-Path for this application, default "Brivelin"
            //   and sub-Sub-Path from App.config/ConfigSubPath, e.g. "CyCADSecXX"

            if ((useConfigSubPath))
            {
                // A null or empty ConfigSubPath appSetting uses CyConfig.DefaultSubPath instead.
                string configSubPath = ConfigurationManager.AppSettings["ConfigSubPath"];
                if ((configSubPath == null || configSubPath.Length == 0))
                    configSubPath = CyConfig.DefaultSubPath;

                // For example, a documents root with ConfigSubPath "AppSub" gives
                // <documents>\AppSub.
                path = Path.Combine(path, configSubPath);
            }

            return path;
        }

        public static void InitLicensesPath()
        {
            // The licenses folder sits under the configured storage root plus the config sub
            // folder.
            string path = GetLocalStoragePath(true);

            string confiKey = ConfigurationManager.AppSettings["User-LicensesPath"];
            if ((string.IsNullOrEmpty(confiKey)))
                confiKey = "Licenses";

            // Defaults to <root>\Licenses. Directory.CreateDirectory also creates any missing
            // parent folders.
            licensesPath = Path.Combine(path, confiKey);
            if ((!Directory.Exists(licensesPath)))
                Directory.CreateDirectory(licensesPath);
        }

        #region Private methods

        private static void ReadConfigStorageType()
        {
            // The same parse as in ReadExeConfigFile, so that Initialize has the storage type
            // before App.config is fully read; a non-numeric value throws.
            string column = ConfigurationManager.AppSettings["ConfigStorageType"];
            if ((!string.IsNullOrEmpty(column)))
            {
                configStorageType = (CyConfigStorageType)(int.Parse(column));
            }
        }

        private static void InitializeUnits()
        {
            // Indexing by (int)unitType requires the UnitType values to run from 0 to the count
            // minus one.
            Array unitTypes = Enum.GetValues(typeof(UnitType));
            units = new Unit[unitTypes.Length];

            CyConfig unitConfig = null;
            try
            {
                // Prefers the culture-specific unit file; otherwise opens the configuration by
                // name with AppPath storage. A failure is logged, and every unit then falls back
                // to the built-in description below.
                string unitConfigFileName = Path.Combine(AppCulturePath, ResourceHelper.GetString("strUnitConfigName") + CyConfig.DefaultConfigExtension);
                if (File.Exists(unitConfigFileName))
                {
                    unitConfig = new CyConfig(unitConfigFileName);
                }
                else
                {
                    unitConfig = new CyConfig(ResourceHelper.GetString("strUnitConfigName"), false, CyConfigStorageType.AppPath);
                }
            }
            catch (Exception exception)
            {
                Logging.Log(null, "InitializeUnits", exception.ToString(), LoggingType.ExceptionCaught);
            }

            // Read Descriptions from unit config

            if ((unitConfig != null))
            {
                // Only when a unit configuration was loaded is each Unit created here and asked to
                // read its descriptions from it.
                foreach (UnitType unitType in unitTypes)
                {
                    units[(int)unitType] = new Unit(unitType);
                    units[(int)unitType].ReadDescriptions(unitConfig);
                }
            }

            // Check Descriptions

            foreach (UnitType unitType in unitTypes)
            {
                // Slots are still null when no unit configuration was loaded.
                if ((units[(int)unitType] == null))
                    units[(int)unitType] = new Unit(unitType);

                // Only a unit with no descriptions receives one built-in description; descriptions
                // read from the configuration are never replaced.
                if ((units[(int)unitType].Descriptions.Count == 0))
                {
                    UnitDescription unitDescription;
                    switch ((unitType))
                    {
                        case UnitType.Angle:
                            unitDescription = new UnitDescription(0, "Radians", "arc", 1, 4);
                            break;
                        case UnitType.Common:
                            unitDescription = new UnitDescription(0, "None", "-", 1, 0);
                            break;
                        case UnitType.Length:
                            unitDescription = new UnitDescription(0, "Meter", "m", 1, 3);
                            break;
                        case UnitType.Percentage:
                            unitDescription = new UnitDescription(0, "None", "-", 1, 3);
                            break;
                        case UnitType.Density:
                            unitDescription = new UnitDescription(0, "kg/m³", "kg/m³", 1, 3);
                            break;
                        case UnitType.WeightDensity:
                            unitDescription = new UnitDescription(0, "kN/m³", "kN/m³", 1, 2);
                            break;
                        case UnitType.ThermalConductivity:
                            unitDescription = new UnitDescription(0, "W/(m·K)", "W/(m·K)", 1, 3);
                            break;
                        case UnitType.ThermalCapacity:
                            unitDescription = new UnitDescription(0, "J/(kg·K)", "J/(kg·K)", 1, 2);
                            break;
                        case UnitType.Stress:
                            unitDescription = new UnitDescription(0, "KN/m²", "KN/m²", 1000, 2);
                            break;
                        case UnitType.Ratio:
                            unitDescription = new UnitDescription(0, "None", "-", 1, 3);
                            break;
                        case UnitType.Area:
                            unitDescription = new UnitDescription(0, "SquareMeter", "m²", 1, 2);
                            break;
                        case UnitType.Volume:
                            unitDescription = new UnitDescription(0, "CubicMeter", "m³", 1, 2);
                            break;
                        case UnitType.Power:
                            unitDescription = new UnitDescription(0, "Watt", "W", 1, 2);
                            break;
                        case UnitType.PeakPower:
                            unitDescription = new UnitDescription(0, "Watt", "Wp", 1, 2);
                            break;
                        case UnitType.Currency:
                            unitDescription = new UnitDescription(0, "Euro", "€", 1, 2);
                            break;
                        case UnitType.Energy:
                            unitDescription = new UnitDescription(0, "WattHour", "Wh", 1, 2);
                            break;
                        default:
                            unitDescription = new UnitDescription(0, "Unknown", "-", 1, 0);
                            break;
                    }

                    units[(int)unitType].Descriptions.Add(unitDescription);
                }
            }
        }

        // Vorladen inklusive durch die Configuration - Personalisierung in action

        private static void InitializeUser()
        {
            // The root for every user folder below: the configured storage folder plus the config
            // sub folder.
            string path = GetLocalStoragePath(true);

            // Change default user project- and object-path if configured in App.Config

            string projectsPath = ConfigurationManager.AppSettings["User-ProjectsPath"];
            if ((string.IsNullOrEmpty(projectsPath)))
                projectsPath = ResourceHelper.GetString("strDefaultProjectsPath");

            IOManager.IORegistry[CyFileType.Document].DefaultPaths.UserPath = Path.Combine(path, projectsPath);

            string objectsPath = ConfigurationManager.AppSettings["User-ObjectsPath"];
            if ((string.IsNullOrEmpty(objectsPath)))
                objectsPath = ResourceHelper.GetString("strDefaultObjectsPath");

            IOManager.IORegistry[CyFileType.Object].DefaultPaths.UserPath = Path.Combine(path, objectsPath);

            // Images-Path (Bitmaps, Textures, Covers, etc.)

            string imagesPath = ConfigurationManager.AppSettings["User-ImagesPath"];
            if ((string.IsNullOrEmpty(imagesPath)))
                imagesPath = ResourceHelper.GetString("strDefaultImagesPath");

            IOManager.IORegistry[CyFileType.Image].DefaultPaths.UserPath = Path.Combine(path, imagesPath);

            // Materials-Path (Dos Materials)

            string materialsPath = ConfigurationManager.AppSettings["User-MaterialsPath"];
            if ((string.IsNullOrEmpty(materialsPath)))
                materialsPath = ResourceHelper.GetString("strDefaultMaterialsPath");

            IOManager.IORegistry[CyFileType.Material].DefaultPaths.UserPath = Path.Combine(path, materialsPath);

            // Graphics2D-Path (2D-Symbols)

            string symbolsPath = ConfigurationManager.AppSettings["User-SymbolsPath"];
            if ((string.IsNullOrEmpty(symbolsPath)))
                symbolsPath = ResourceHelper.GetString("strDefaultSymbolsPath");

            IOManager.IORegistry[CyFileType.Graphics2D].DefaultPaths.UserPath = Path.Combine(path, symbolsPath);

            // Video-Path (Dos Clips)

            string videosPath = ConfigurationManager.AppSettings["User-VideosPath"];
            if ((string.IsNullOrEmpty(videosPath)))
                videosPath = ResourceHelper.GetString("strDefaultVideosPath");

            IOManager.IORegistry[CyFileType.Video].DefaultPaths.UserPath = Path.Combine(path, videosPath);

            // Ensure users default paths exists

            Array cyFileTypes = Enum.GetValues(typeof(CyFileType));
            // Walks every CyFileType value and skips entries with no register or no DefaultPaths.
            // It creates each missing user folder, including any set outside this method.
            foreach (object cyFileTypeValue in cyFileTypes)
            {
                IORegister ioRegister = IOManager.IORegistry[(CyFileType)cyFileTypeValue];
                if ((ioRegister != null) && (ioRegister.DefaultPaths != null))
                {
                    string userPath = ioRegister.DefaultPaths.UserPath;

                    if ((!string.IsNullOrEmpty(userPath)) && (!Directory.Exists(userPath)))
                    {
                        Directory.CreateDirectory(userPath);
                    }
                }
            }

            // Set user path...

            // ...for Backgrounds

            string backgroundsPath = ConfigurationManager.AppSettings["User-BackgroundsPath"];
            if ((string.IsNullOrEmpty(backgroundsPath)))
                backgroundsPath = ResourceHelper.GetString("strDefaultBackgroundsPath");

            // Category user folders follow the same rule: the root plus the appSetting, or the
            // resource default.
            IOManager.IOCategories[FileTypeCategoryType.Backgrounds].DefaultPaths.UserPath = Path.Combine(path, backgroundsPath);

            // ...for NormalMaps

            string normalMapsPath = ConfigurationManager.AppSettings["User-NormalMapsPath"];
            if ((string.IsNullOrEmpty(normalMapsPath)))
                normalMapsPath = ResourceHelper.GetString("strDefaultNormalMapsPath");

            IOManager.IOCategories[FileTypeCategoryType.NormalMaps].DefaultPaths.UserPath = Path.Combine(path, normalMapsPath);

            // Ensure users default paths exists

            foreach (IFileTypeCategory fileTypeCategory in IOManager.IOCategories)
            {
                if ((fileTypeCategory != null) && (fileTypeCategory.DefaultPaths != null))
                {
                    string categoryUserPath = fileTypeCategory.DefaultPaths.UserPath;

                    if ((!string.IsNullOrEmpty(categoryUserPath)) && (!Directory.Exists(categoryUserPath)))
                    {
                        Directory.CreateDirectory(categoryUserPath);
                    }
                }
            }

            // Change update path if set App.Config to assure we can use the same update path for all versions

            string updatePath = ConfigurationManager.AppSettings["User-UpdatePath"];
            // Defaults to <root>\Update. Pointing User-UpdatePath at a fixed folder lets different
            // installations share it.
            if ((string.IsNullOrEmpty(updatePath)))
                updatePath = "Update";

            userUpdatePath = Path.Combine(path, updatePath);
            if ((!Directory.Exists(userUpdatePath)))
                Directory.CreateDirectory(userUpdatePath);
        }

        #endregion
    }
}
