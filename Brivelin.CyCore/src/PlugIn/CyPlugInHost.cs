using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.PlugIn;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>
    /// This class is the implementation of the IPlugInHost interface in the CyApplication.
    /// </summary>
    public class CyPlugInHost : IPlugInHost
    {
        #region Fields

        /// <summary>
        /// Static plugIn data collection of all loaded PlugIns.
        /// </summary>
        private static readonly PlugInDataList plugIns = new PlugInDataList();
        /// <summary>
        /// Exception stack if an Exception occurs while loading the PlugIns.
        /// </summary>
        private static readonly ExceptionStack loadExceptionStack = new ExceptionStack();

        #endregion

        #region Properties

        /// <summary>
        /// Static plug-In list of all loaded PlugIns.
        /// </summary>
        /// <remarks>
        /// This object should be used for any internal use or synchronisation purpose, 
        /// but should not be given away as the modification of such an object
        /// is not intended. Use 'PlugIns.L_GetReadableList()' method instead for read-only access.
        /// </remarks>
        public static PlugInDataList PlugIns
        {
            get
            {
                // Returns the live static list rather than a copy, so changes made through it
                // affect every later Initialize, Finalize and startup pass.
                return CyPlugInHost.plugIns;
            }
        }

        /// <summary>
        /// Exception stack if an Exception occurs while loading the PlugIns.
        /// </summary>
        public static ExceptionStack LoadExceptionStack
        {
            get
            {
                return CyPlugInHost.loadExceptionStack;
            }
        }
        #endregion

        #region Methods

        #region Initialize

        /// <summary>
        /// Collects the PlugIns listed in the xml data file and found in the PlugIn folder.
        /// </summary>
        public void CollectPlugIns()
        {
            string plugInsXmlFileName = ResourceHelper.GetString("filPlugInsXmlFile");
            // Clearing first means a second call replaces the list instead of adding the same
            // plug-ins twice.
            CyPlugInHost.PlugIns.Clear();

            //xmlFile-loading:
            IPlugInProvider xmlFileProvider = new XmlFilePlugInProvider(Path.Combine(GlobalConfig.AppPlugInPath, plugInsXmlFileName));
            // The list file is read before the folder scan, and that order becomes the order in
            // which plug-ins are initialized, disposed and shown at startup. Nothing here removes
            // a plug-in that both providers return.
            xmlFileProvider.LoadPlugIns();
            CyPlugInHost.PlugIns.AddRange(xmlFileProvider.LoadedPlugIns);
            
            //dynamic assembly find loading:
            IPlugInProvider dynamicProvider = new DynamicFindPlugInProvider(GlobalConfig.AppPlugInPath);
            dynamicProvider.LoadPlugIns();
            CyPlugInHost.PlugIns.AddRange(dynamicProvider.LoadedPlugIns);
        }


        /// <summary>
        /// Does IPlugIn.Initialize(this) for every plugIn in the PlugIn list.
        /// </summary>
        /// <remarks>
        /// Exceptions are caught and logged. Exceptions should be handled 'silently' 
        /// in the concrete implementation layer instead.
        /// </remarks>
        public void InitializePlugIns()
        {
            // This is set on every call before any plug-in's Initialize runs, even when the list
            // holds no plug-ins.
            Application.BaseProps.IsUnique = true;

            if (CyPlugInHost.PlugIns != null)
            {
                IPlugIn plugIn;
                foreach (PlugInData i in CyPlugInHost.PlugIns)
                {
                    plugIn = i.PlugIn;
                    if (plugIn != null)
                    {
                        // Each plug-in has its own try block, so one failing Initialize does not
                        // stop the plug-ins after it.
                        try
                        {
                            plugIn.Initialize(this);
                        }
                        catch (LicenseExpiredException ex)
                        {
                            // An expired licence is logged with its message only, and only when
                            // logging is not switched off. Other failures fall through to the
                            // general catch below.
                            if (GlobalConfig.LoggingLevel != LoggingLevelType.LogNothing)
                            {
                                Logging.Log(this, "InitializePlugIns", ex.Message, LoggingType.Error);
                            }
                        }
                        catch (Exception ex)
                        {
                            // This is logged at every logging level. Example text: "Bad config" +
                            // newline + "(from X)", where X is the plug-in's ToString().
                            Logging.Log(this, "InitializePlugIns", string.Format("{0}{1}(from {2})", ex.Message, Environment.NewLine, plugIn), LoggingType.Error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does IPlugIn.Dispose() for every plugIn in the PlugIn list.
        /// </summary>
        /// <remarks>
        /// Exceptions are caught and logged. Exceptions should be handled 'silently' 
        /// in the concrete implementation layer instead.
        /// </remarks>
        public void FinalizePlugIns()
        {
            if (CyPlugInHost.PlugIns != null)
            {
                IPlugIn plugIn;
                foreach (PlugInData i in CyPlugInHost.PlugIns)
                {
                    plugIn = i.PlugIn;
                    if (plugIn != null)
                    {
                        try
                        {
                            // Disposal runs in list order, the same order as initialization, not
                            // in reverse.
                            plugIn.Dispose();
                        }
                        catch (FileLoadException ex)
                        {
                            // A FileLoadException is logged only when logging is not switched off.
                            // Every other exception is always logged together with the plug-in.
                            if (GlobalConfig.LoggingLevel != LoggingLevelType.LogNothing)
                            {
                                Logging.Log(this, "InitializePlugIns", ex.Message, LoggingType.Error);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Log(this, "InitializePlugIns", string.Format("{0}{1}(from {2})", ex.Message, Environment.NewLine, plugIn), LoggingType.Error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports load problems if StartupException collection > 0.
        /// </summary>
        public void ReportPlugInsLoadErrors()
        {
            //collect and check for PlugIn loading exceptions:
            if (LoadExceptionStack.Exceptions.Count > 0)
            {
                // The stack is only read here and never cleared, so calling this again shows the
                // same failures again.
                string msgCaption = ResourceHelper.GetString("strPlugInLoadFailedCaption");
                string msgText = ResourceHelper.GetString("strPlugInLoadFailed");

                PlugInLoadException ex;
                foreach (Exception i in LoadExceptionStack.Exceptions)
                {
                    // Entries that are not PlugInLoadException still trigger the message box but
                    // add no name to it.
                    ex = i as PlugInLoadException;
                    if (ex != null && ex.PlugInName != null)
                    {
                        // Each name is followed by "\n", so failures "A" and "B" produce base text
                        // + "A\nB\n". Any separator between the base text and the first name must
                        // come from the resource string.
                        msgText += ex.PlugInName + "\n";
                    }
                }

                // The box is modal and blocks until the user closes it.
                MessageBox.Show(msgText,
                                msgCaption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// When this operation runs all startup PlugIns are called (if ShowOnStartup returns true).
        /// </summary>
        /// <remarks>
        /// Exceptions are caught and logged. Exceptions should be handled 'silently' 
        /// in the concrete implementation layer instead.
        /// </remarks>
        public void ShowStartupPlugIns()
        {
            if (CyPlugInHost.PlugIns != null)
            {
                IStartupPlugIn startupPlugIn;
                foreach (PlugInData i in CyPlugInHost.PlugIns)
                {
                    startupPlugIn = i.PlugIn as IStartupPlugIn;
                    if (startupPlugIn != null)
                    {
                        try
                        {
                            // The ShowOnStartup getter is read inside the try, so an exception it
                            // throws is also caught and logged.
                            if (startupPlugIn.ShowOnStartup)
                            {
                                startupPlugIn.OnStartup();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Unlike the other loops, this passes the whole exception to the log
                            // rather than just its message.
                            Logging.Log(this, "ShowStartupPlugIns", ex, LoggingType.Error);
                        }
                    }
                }
            }
        }

        #endregion

        #region ApplicationClosing

        /// <summary>
        /// Event raised, when application is closing.
        /// </summary>
        public event ApplicationClosingEventHandler ApplicationClosing;
        
        /// <summary>
        /// Function raising the event.
        /// </summary>
        /// <param name="e">The arguments allowing to cancel the closing.</param>
        internal void OnApplicationClosing(CancelEventArgs e)
        {
            // With no subscribers nothing happens, and e keeps whatever Cancel value the caller
            // passed in. Subscribers signal a cancel by changing e, which the caller reads
            // afterwards.
            if (this.ApplicationClosing != null)
            {
                this.ApplicationClosing(e);
            }
        }
        #endregion

        #region CategoryTools

        /// <summary>
        /// A dynamic category is created and added to the Application.
        /// </summary>
        /// <param name="categoryToolData">
        /// Type: CategoryToolsData. Informations of category including tools.
        /// </param>
        public void CategoryAddTools(object categoryToolData)
        {
            // A null argument and an argument of the wrong type both raise the same exception.
            CategoryToolsData categoryToolsData = categoryToolData as CategoryToolsData;
            if (categoryToolsData == null)
            {
                throw new BaseArgumentException(ResourceHelper.GetString("strExcCategoryToolsDataInvalid"));
            }

            Application.MDIParent.CategoryAddTools(categoryToolsData);
        }
    
        /// <summary>
        /// A previous added category tool will be updated in the UI.
        /// </summary>
        /// <param name="toolsData">
        /// Type: ToolsData.
        /// </param>
        public void CategoryUpdateTool(object toolsData)
        {
            ToolsData data = toolsData as ToolsData;
            if (data == null)
            {
                throw new BaseArgumentException(ResourceHelper.GetString("strExcToolsDataInvalid"));
            }
            
            Application.MDIParent.CategoryUpdateTool(data);
        }

        /// <summary>
        /// A Application CategoryTool is added and shown in the UI immediately.
        /// </summary>
        /// <param name="categoryID">
        /// Type: Guid.
        /// </param>
        /// <param name="parentToolID">
        /// Typ: Guid.
        /// </param>
        /// <param name="toolImages">
        /// Type: ImageList.
        /// </param>
        /// <param name="toolData">
        /// Type: ToolsData.
        /// </param>
        public void CategoryAddTool(Guid categoryID, Guid parentToolID, object toolImages, object toolData)
        {
            // toolImages is checked before toolData, so if both are wrong the exception names
            // toolImages. The two ids are passed on without any check for Guid.Empty.
            ImageList imageList = toolImages as ImageList;
            ToolsData newToolData =  toolData as ToolsData;

            if (imageList == null)
            {
                throw new BaseArgumentException("Wrong object type delivered.", "toolImages");
            }
            if (newToolData == null)
            {
                throw new BaseArgumentException("Wrong object type delivered.", "toolData");
            }

            Application.MDIParent.CategoryAddTool(categoryID, parentToolID, imageList, newToolData);
        }

        #endregion

        #region Toolbars

        /// <summary>
        /// Sets the visibility state of the respective toolbar.
        /// </summary>
        /// <param name="toolbarData">
        /// Type: ApplicationToolbars. Describes the toolbar of the application.
        /// </param>
        /// <param name="visible">
        /// The visibility state.
        /// </param>
        /// <param name="checkUserSettings">
        /// Determines whether user settings supposed to overwrite given 'visible' value.
        /// </param>
        public void ToolbarSetVisiblity(object toolbarData, bool visible, bool checkUserSettings)
        {
            try
            {
                // Any failure inside the try, whether from the cast or from ToolbarSetVisibility
                // itself, is replaced by the same argument exception and the original is
                // discarded.
                ApplicationToolbars apptb = (ApplicationToolbars)toolbarData;
                Application.MDIParent.ToolbarSetVisibility(apptb, visible, checkUserSettings);
            }
            catch (Exception)
            {
                throw new BaseArgumentException(ResourceHelper.GetString("strExcCategoryToolsDataInvalid"));
            }
        }

        /// <summary>
        /// A CategoryTool is added to a toolbar.
        /// </summary>
        /// <param name="toolbarToolsData">
        /// Type: ToolbarToolsData.
        /// </param>
        public void ToolbarAddTools(object toolbarToolsData)
        {
            ToolbarToolsData toolbarData = toolbarToolsData as ToolbarToolsData;
            if (toolbarData == null)
            {
                throw new BaseArgumentException(ResourceHelper.GetString("strExcCategoryToolsDataInvalid"));
            }

            Application.MDIParent.ToolbarAddTools(toolbarData);
        }

        /// <summary>
        /// The toolkeys of the given toolbar are cached for synchronization with state of loaded plugins.
        /// </summary>
        /// <param name="toolkeys">The key-list of tools loaded by PlugIns.</param>
        /// <param name="toolbar">A reference to an ApplicationToolbars instance as object.</param>
        public void ToolbarAddExistingTools(List<string> toolkeys, object toolbar)
        {
            // An argument that is not an ApplicationToolbars is ignored without an exception,
            // unlike the other toolbar methods. toolkeys is passed on unchecked.
            if (toolbar is ApplicationToolbars)
            {
                Application.MDIParent.ToolbarAddExistingTools(toolkeys, (ApplicationToolbars)toolbar);
            }
        }
        #endregion

        #region MenuEntries

        /// <summary>
        /// A PlugIn PlugInMenuEntry is added.
        /// </summary>
        /// <param name="plugInMenuEntry">
        /// Type: PlugInMenuEntry.
        /// </param>
        public void MenuAddEntry(object plugInMenuEntry)
        {
            // A null argument and an argument of the wrong type both raise the same exception.
            PlugInMenuEntry entry = plugInMenuEntry as PlugInMenuEntry;
            if (entry == null)
            {
                throw new BaseArgumentException(ResourceHelper.GetString("strExcPlugInMenuEntryInvalid"));
            }

            Application.AddPlugInMenuEntry(entry);
        }

        /// <summary>
        /// Adds or returns an already registered imagge for menu entries.
        /// </summary>
        /// <param name="menuImage">The image of the menu entry.</param>
        /// <param name="transparentColor">The transparent color of the image.</param>
        /// <returns>
        /// The efficient index to access the image containing list.
        /// </returns>
        public int MenuAddImage(Image menuImage, Color transparentColor)
        {
            // Only the image is checked; transparentColor is passed on as given. The returned
            // index comes from Application.
            if (menuImage == null)
            {
                throw new BaseArgumentNullException("menuImage");
            }

            return Application.AddPlugInMenuImage(menuImage, transparentColor);
        }
        #endregion

        #region Modification Tools

        /// <summary>
        /// A PlugIn ModificationTool is added.
        /// </summary>
        /// <param name="categoryName">
        /// The name of the category.
        /// </param>
        /// <param name="categoryImageIndex">
        /// The image index of the category.
        /// </param>
        /// <param name="categoryImages">
        /// Type: ImageList.
        /// </param>
        /// <param name="tool">
        /// Type: ToolsData.
        /// </param>
        public void ModificationToolbarAddTool(string categoryName, int categoryImageIndex, object categoryImages, object tool)
        {
            // Null arguments raise an argument-null exception, while non-null arguments of the
            // wrong type raise an invalid-cast exception. categoryName and categoryImageIndex are
            // not checked.
            if (categoryImages == null)
            {
                throw new Brivelin.PrilaZo.BaseArgumentNullException("categoryImages");
            }
            if (tool == null)
            {
                throw new Brivelin.PrilaZo.BaseArgumentNullException("tool");
            }

            ImageList categoryImageList = categoryImages as ImageList;
            ToolsData toolsData = tool as ToolsData;

            if (categoryImageList == null)
            {
                throw new Brivelin.PrilaZo.BaseInvalidCastException("categoryImages could not be converted to a ImageList.");
            }
            if (toolsData == null)
            {
                throw new Brivelin.PrilaZo.BaseInvalidCastException("tool could not be converted to a ToolsData-instance.");
            }

            Application.ModificationToolbarAddTool(categoryName, categoryImageIndex, categoryImageList, toolsData);
        }
        #endregion

        #region Base Object Data

        #region BaseProperties

        /// <summary>
        /// Registers the base properties known and used by Application.
        /// </summary>
        /// <param name="baseProperties">
        /// A generic object. Type: BaseProperties
        /// </param>
        public void RegisterBasePropertiesObject(object baseProperties)
        {
            // A null argument and an argument of the wrong type both raise the same exception.
            BaseProperties baseprops = baseProperties as BaseProperties;
            if (baseprops == null)
            {
                throw new BaseArgumentException(ResourceHelper.GetString("strExcBasePropertiesInvalid"));
            }

            Application.RegisterBasePropertiesObject(baseprops);
        }
        #endregion

        #region RegisterConfigCategory

        /// <summary>
        /// Registers a configuration category for the current plug-ins.
        /// Since plug-in names are unique, the category names are also unique.
        /// Thus, plug-ins can set and read configuration values to and from disk
        /// (global.plugins.xml).
        /// </summary>
        /// <param name="plugIn">A reference to the calling plug-in.</param>
        /// <returns>The requested configuration category.</returns>
        public object RegisterConfigCategory(IPlugIn plugIn)
        {
            // The plug-in is checked before GetCategoryName uses it to build the category name.
            if (plugIn == null)
            {
                throw new BaseArgumentNullException("plugIn");
            }

            string categoryName = GlobalConfig.GetCategoryName(CyConfigCategoryType.PlugIns, plugIn);
            return GlobalConfig.Categories[categoryName, true];
        }
        #endregion

        /// <summary>
        /// A own BaseObject type is registered and accessable.
        /// </summary>
        /// <param name="category">
        /// The name of the category.
        /// </param>
        /// <param name="baseObjectType">
        /// The type of the BaseObject.
        /// </param>
        /// <param name="baseObjectName">
        /// The name of the BaseObject.
        /// </param>
        /// <param name="isVisible">
        /// Determines whether the type is visible.
        /// </param>
        public void RegisterBaseObjectType(string category, Type baseObjectType, string baseObjectName, bool isVisible = true)
        {
            // Nothing is checked here; every argument goes to Application as given.
            Application.RegisterBaseObjectType(category, baseObjectType, baseObjectName, isVisible);
        }

        /// <summary>
        /// A own BaseObject type is registered and accessable.
        /// </summary>
        /// <param name="baseObjectCategory">
        /// Type: BaseObjectCategory.
        /// </param>
        /// <param name="baseObjectType">
        /// The type of the BaseObject.
        /// </param>
        /// <param name="baseObjectName">
        /// The name of the BaseObject.
        /// </param>
        /// <param name="isVisible">
        /// Determines whether the type is visible.
        /// </param>
        public void RegisterBaseObjectType(object baseObjectCategory, Type baseObjectType, string baseObjectName, bool isVisible = true)
        {
            // Overload resolution sends string arguments to the overload above, so any other value
            // that reaches this one, including a string typed as object, must be a
            // BaseObjectCategory.
            BaseObjectCategory category = baseObjectCategory as BaseObjectCategory;
            if (category == null)
            {
                throw new BaseArgumentException("Parameter should have the typ 'BaseObjectCategory'.", "baseObjectCategory");
            }
            
            Application.RegisterBaseObjectType(category, baseObjectType, baseObjectName, isVisible);
        }
        #endregion

        #region PlugIn-Menubars

        /// <summary>
        /// Adds a menu to the PlugIn-Menubar.
        /// </summary>
        /// <param name="menuID">A unique id of the menu.</param>
        /// <param name="menuText">The menu text.</param>
        /// <param name="menuImage">The menu image.</param>
        public void PlugInMenubarAddMenu(Guid menuID, string menuText, object menuImage)
        {
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }
            if (String.IsNullOrEmpty(menuText))
            {
                throw new BaseArgumentException("Menu-Text is missing", "menuText");
            }

            // A menuImage that is not an Image is passed on as null rather than rejected.
            Application.PlugInMenubarAddMenu(menuID, menuText, (menuImage as Image));
        }

        /// <summary>
        /// Removes a menu from the PlugIn-Menubar.
        /// </summary>
        /// <param name="menuID">The id of the menu that should be removed.</param>
        public void PlugInMenubarRemoveMenu(Guid menuID)
        {
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }

            Application.PlugInMenubarRemoveMenu(menuID);
        }

        /// <summary>
        /// Adds MenuEntries to a menu in the PlugIn-Menubar.
        /// </summary>
        /// <param name="menuID">The id of the menu where the entries should be added.</param>
        /// <param name="entryImages">The images of the entries.</param>
        /// <param name="menuEntryList">The list of the entries that should be added.</param>
        public void PlugInMenubarAddMenuEntries(Guid menuID, object entryImages, object menuEntryList)
        {
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }

            // The id is checked first, then the images, then the entries, and the first failure
            // decides which parameter the exception names.
            ImageList imageList = entryImages as ImageList;
            if (imageList == null)
            {
                throw new BaseArgumentException("Wrong object type delivered.", "entryImages");
            }
            MenuEntryList menuEntries = menuEntryList as MenuEntryList;
            if (menuEntries == null)
            {
                throw new BaseArgumentException("Wrong object type delivered.", "menuEntryList");
            }
            
            Application.PlugInMenubarAddMenuEntries(menuID, imageList, menuEntries);
        }

        /// <summary>
        /// Removes an entry from a menu in the PlugIn-Menubar.
        /// </summary>
        /// <param name="menuID">The id of the menu where the entry should be removed from.</param>
        /// <param name="menuEntryID">The id of the entry that should be removed.</param>
        public void PlugInMenubarRemoveEntry(Guid menuID, Guid menuEntryID)
        {
            // Both ids must be non-empty; the menu id is checked first.
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }
            if (menuEntryID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuEntryID");
            }
            
            Application.PlugInMenubarRemoveEntry(menuID, menuEntryID);
        }

        /// <summary>
        /// Enables/disables a menu entry in the PlugIn-Menubar.
        /// </summary>
        /// <param name="menuID">The id of the menu containing the entry.</param>
        /// <param name="menuEntryID">The id of the entry.</param>
        /// <param name="enable">The enabled state of the entry.</param>
        public void PlugInMenubarEnableEntry(Guid menuID, Guid menuEntryID, bool enable)
        {
            // Both ids must be non-empty; the menu id is checked first.
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }
            if (menuEntryID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuEntryID");
            }
            
            Application.PlugInMenubarEnableEntry(menuID, menuEntryID, enable);
        }
        #endregion

        #region HelpFiles

        /// <summary>
        /// Determines the full name of a helpfile and returns it.
        /// The culture specific PlugIn folder is searched first, afterwards the PlugIn folder.
        /// </summary>
        /// <param name="fileName">The file name of the Help file.</param>
        /// <returns>The locically concatenated full name of the file, or null if it does not exist.</returns>
        public string GetHelpFilePath(string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                throw new BaseArgumentException("Filename is 'null' or empty.", "fileName");
            }
            
            // Lookup example for "a.chm": AppPlugInCulturePath\a.chm is tried first, then
            // AppPlugInPath\a.chm, and null is returned if neither exists. Because Path.Combine
            // returns a rooted fileName unchanged, an absolute path skips both folders.
            string path = Path.Combine(GlobalConfig.AppPlugInCulturePath, fileName);
            if (!File.Exists(path))
            {
                path = Path.Combine(GlobalConfig.AppPlugInPath, fileName);
            }
            if (!File.Exists(path))
            {
                return null;
            }

            return path;
        }

        #endregion

        /// <summary>
        /// Unpins the DockManger.
        /// </summary>
        public void UnPinDockManager()
        {
            Application.MDIParent.UnPinDockManager();
        }
        #endregion
    }
}
