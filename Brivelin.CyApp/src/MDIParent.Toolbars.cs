using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyVisu;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Appearance = Infragistics.Win.Appearance;

namespace Brivelin.CyApp
{
    /// <summary>
    /// Description of MDIParent.
    /// </summary>
    public partial class MDIParent : Form, IMDIParent
    {
        #region IMDIParent Members

        /// <param name="categoryName">Category name</param>
        /// <param name="categoryImageIndex">Category</param>
        /// <param name="categoryImages">Category images</param>
        /// <param name="tool">Tool</param>
        public void ModificationToolbarAddTool(
            string categoryName,
            int categoryImageIndex,
            ImageList categoryImages,
            ToolsData tool)
        {
            // A null or negative category argument returns before any change. A null tool, checked
            // further down, still creates the category.
            if (categoryName == null || categoryImageIndex < 0 || categoryImages == null)
            {
                return;
            }
            StateButtonTool programmedModificationCategory = null;
            ToolDataPairList mapToolsToMenuEntries = null;
            // Categories are matched by key, which is the category name. The map of tools found in
            // m_modificationCategories is reused, so tools added later under the same name go into the same map.
            foreach (ToolBase toolBase in t_Modifications.Tools)
            {
                if (toolBase.Key == categoryName)
                {
                    programmedModificationCategory = toolBase as StateButtonTool;
                    foreach (var toolbar in m_modificationCategories)
                    {
                        if (toolbar.Key.Key == toolBase.Key)
                        {
                            mapToolsToMenuEntries = toolbar.Value;
                            break;
                        }
                    }

                    if (mapToolsToMenuEntries == null)
                    {
                        throw new BaseInvalidOperationException("No Map-Informations for the tool found");
                    }
                    break;
                }
            }

            if (programmedModificationCategory == null)
            {

                programmedModificationCategory = new StateButtonTool(categoryName);
                Appearance ap = new Appearance();
                // The index is not range-checked here, so an index outside the image list throws
                // out of this method.
                ap.Image = categoryImages.Images[categoryImageIndex];
                programmedModificationCategory.SharedProps.AppearancesSmall.Appearance.Image = ap.Image;
                programmedModificationCategory.SharedProps.Caption = categoryName;
                programmedModificationCategory.SharedProps.CustomizerCaption = categoryName;
                MainToolbarsManager.Tools.Add(programmedModificationCategory);

                // A new category is registered in three places: the manager's tools, t_Modifications's tools
                // and a pairing in m_modificationCategories with an empty map. The lookup above expects all three
                // together, and throws when the pairing in m_modificationCategories is missing.
                t_Modifications.Tools.AddTool(programmedModificationCategory.Key);
                mapToolsToMenuEntries = new ToolDataPairList();
                m_modificationCategories.Add(new KeyValuePair<ToolBase, ToolDataPairList>(programmedModificationCategory, mapToolsToMenuEntries));
            }

            if (tool == null)
            {
                return;
            }

            Appearance e = new Appearance();
            ToolBase modificationTool = new StateButtonTool(tool.ToolID.ToString());
            // Unlike ToolbarAddTools, this reads tool.ToolImageIndex without a range check.
            e.Image = categoryImages.Images[tool.ToolImageIndex];
            modificationTool.SharedProps.AppearancesSmall.Appearance = e;
            modificationTool.SharedProps.Caption = tool.ToolName;
            modificationTool.SharedProps.CustomizerCaption = tool.ToolName;
            // New modification tools start disabled and hidden on m_objModificationToolbar. Something else has to enable
            // and show them.
            modificationTool.SharedProps.Enabled = false;

            if (tool.DisplayStyle == ToolsData.ToolStyle.Text)
            {
                modificationTool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;

            }
            MainToolbarsManager.Tools.Add(modificationTool);
            m_objModificationToolbar.Tools.AddTool(modificationTool.Key);
            var @object = m_objModificationToolbar.Tools[modificationTool.Key];
            @object.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;

            // The ToolBase/ToolsData pair is kept in the category's map so the tool can be traced
            // back to its data.
            mapToolsToMenuEntries.Add(new KeyValuePair<ToolBase, ToolsData>(modificationTool, tool));
        }

        /// <param name="categoryName">Category name</param>
        public void ModificationToolbarSelectCategory(
            string categoryName)
        {
            // Only a category that is not already checked is changed. A key that is missing, or
            // that belongs to a tool that is not a StateButtonTool, changes nothing.
            if (string.IsNullOrEmpty(categoryName))
            {
                return;
            }
            foreach (ToolBase toolsCollectionBaseBase in t_Modifications.Tools)
            {
                if (toolsCollectionBaseBase.Key != categoryName)
                {
                    continue;
                }
                StateButtonTool toolstateCurrentCategoryModification = toolsCollectionBaseBase as StateButtonTool;
                if (toolstateCurrentCategoryModification == null)
                {
                    break;
                }
                if (!toolstateCurrentCategoryModification.Checked)
                {
                    toolstateCurrentCategoryModification.Checked = true;
                }
                break;
            }
        }

        #endregion

        #region Toolbar Members

        /// <param name="toolbarToolsData">Toolbar tools data</param>
        public void ToolbarAddTools(
            ToolbarToolsData toolbarToolsData)
        {
            try
            {
                foreach (ToolsData tool in toolbarToolsData.ToolbarTools)
                {
                    // The images are collected flat: the top-level tool's image comes first, then
                    // its sub-tools' images depth-first, down to four levels. AddToolsData reads
                    // them back starting at index 1, so index 0 always belongs to the top-level
                    // tool.
                    List<Image> toolImages = new List<Image>();
                    // First Level
                    if (toolbarToolsData.ToolbarToolsImageList != null)
                        if (tool.ToolImageIndex >= 0 && tool.ToolImageIndex < toolbarToolsData.ToolbarToolsImageList.Images.Count)
                        {
                            toolImages.Add(toolbarToolsData.ToolbarToolsImageList.Images[tool.ToolImageIndex]);
                        }
                    // Sub-tool images are gathered only for popups that have an image list. Other
                    // tools get just their own image, or none at all.
                    if (tool.ToolType == ToolsData.TypeOfTool.Popup &&
                        tool.SubOrHowTools != null && toolbarToolsData.ToolbarToolsImageList != null)
                    {

                        // Second Level
                        foreach (ToolsData tool1 in tool.SubOrHowTools)
                        {

                            if (tool1.ToolImageIndex >= 0 && tool1.ToolImageIndex < toolbarToolsData.ToolbarToolsImageList.Images.Count)
                            {
                                toolImages.Add(toolbarToolsData.ToolbarToolsImageList.Images[tool1.ToolImageIndex]);
                            }

                            // Third Level
                            if (tool1.SubOrHowTools != null)
                            {
                                foreach (ToolsData tool2 in tool1.SubOrHowTools)
                                {

                                    if (tool2.ToolImageIndex >= 0 && tool2.ToolImageIndex < toolbarToolsData.ToolbarToolsImageList.Images.Count)
                                    {
                                        toolImages.Add(toolbarToolsData.ToolbarToolsImageList.Images[tool2.ToolImageIndex]);
                                    }

                                    // Fourth Level
                                    if (tool2.SubOrHowTools != null)
                                    {
                                        foreach (ToolsData tool3 in tool2.SubOrHowTools)
                                        {
                                            if (tool3.ToolImageIndex >= 0 && tool3.ToolImageIndex < toolbarToolsData.ToolbarToolsImageList.Images.Count)
                                            {
                                                toolImages.Add(toolbarToolsData.ToolbarToolsImageList.Images[tool3.ToolImageIndex]);
                                            }
                                        }
                                    }
                                }
                            }


                        }
                    }

                    // The position is -1, so every tool is appended at the end of the toolbar. If
                    // a tool has no usable image, toolImages stays empty and ToolbarAddTool
                    // throws, which is logged before the loop goes on with the next tool.
                    try
                    {
                        ToolbarAddTool(toolbarToolsData.ApplicationToolbar, toolImages, tool, -1);
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(this, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }
        }

        /// <param name="toolbar">Toolbar</param>
        /// <param name="visible">Is toolbar visible?</param>
        /// <param name="checkUserSettings">Do a check of user settings</param>
        public void ToolbarSetVisibility(
            ApplicationToolbars toolbar,
            bool visible,
            bool checkUserSettings)
        {
            // When the user's stored settings disagree with the requested visibility, the call is
            // ignored so the user's choice wins. An option that is missing counts as not visible,
            // so a request to show is dropped whenever a child category exists without a "Visible"
            // option.
            if (checkUserSettings == true)
            {
                CyConfigCategory catcfg = GlobalConfig.UserConfig.Categories["MDIParent", false];
                if (catcfg != null)
                {
                    CyConfigCategory catcfgChild;
                    // The key uses the enum's numeric value, e.g. "Toolbar:2", not its name.
                    string str = "Toolbar:" + (int)toolbar;
                    if (catcfg.Categories != null && catcfg.Categories[str] != null)
                    {
                        catcfgChild = catcfg.Categories[str];
                        bool configVisible = catcfgChild.Options["Visible"] != null &&
                            (bool)catcfgChild.Options["Visible"].Value;
                        if (visible != configVisible)
                        {
                            return;
                        }
                    }
                }
            }


            // m_settingToolbarVisibility is set only while Visible is changed and cleared straight after. This is the only
            // window in which it reads true.
            this.m_settingToolbarVisibility = true;
            // Here the key is the enum name, unlike the numeric key used for the settings lookup
            // above.
            string toolbarKey = toolbar.ToString();
            if (MainToolbarsManager.Toolbars.Exists(toolbarKey))
            {
                MainToolbarsManager.Toolbars[toolbarKey].Visible = visible;
            }

            this.m_settingToolbarVisibility = false;
        }

        /// <param name="toolBar">Tool bar</param>
        /// <param name="toolImages">Tool images</param>
        /// <param name="toolDescriptor">Tool descriptor</param>
        /// <param name="position">Position</param>
        public void ToolbarAddTool(
            ApplicationToolbars toolBar,
            List<Image> toolImages,
            ToolsData toolDescriptor,
            int position)
        {
            // An empty list is rejected because toolImages[0] is read unconditionally further
            // down.
            if (toolImages.Count == 0)
            {
                throw new BaseArgumentNullException("toolImages");
            }
            if (toolDescriptor == null)
            {
                throw new BaseArgumentNullException("toolDescriptor");
            }
            if (toolDescriptor.ToolID == Guid.Empty)
            {
                throw new BaseArgumentException("toolDescriptor.ToolID is empty Guid!");
            }

            bool eloStated = true;
            try
            {
                // suspend cache layouting
                eloStated = this.BeginToolbarUpdate();

                // obtain toolbar
                // Only these five toolbars are mapped. Any other value leaves toolbar null and
                // returns quietly.
                UltraToolbar toolbar = ApplicationToolbar(toolBar);

                // toolbar does not exist
                if (toolbar == null)
                {
                    return;
                }

                ToolBase tool = null;
                Appearance toolAppearance = new Appearance();

                // tools (subtools)
                if (toolDescriptor.ToolType == ToolsData.TypeOfTool.StateButton)
                {
                    tool = new StateButtonTool(toolDescriptor.ToolID.ToString());
                }
                else if (toolDescriptor.ToolType == ToolsData.TypeOfTool.ButtonTool)
                {
                    tool = new ButtonTool(toolDescriptor.ToolID.ToString());

                }
                else if (toolDescriptor.ToolType == ToolsData.TypeOfTool.Popup)
                {
                    tool = new PopupMenuTool(toolDescriptor.ToolID.ToString());

                    // Sub-tools start at image index 1, because index 0 is this popup's own image,
                    // applied further down.
                    this.AddToolsData(
                        (PopupMenuTool)tool,
                        toolDescriptor.SubOrHowTools,
                        toolImages,
                        1); // + recursion
                }

                // A tool type that has no matching branch adds nothing and returns without error.
                if (tool == null)
                {
                    return;
                }

                toolAppearance.Image = toolImages[0];
                tool.SharedProps.AppearancesSmall.Appearance = toolAppearance;
                tool.SharedProps.Caption = toolDescriptor.ToolName;
                tool.SharedProps.CustomizerCaption = toolDescriptor.ToolName;

                if (toolDescriptor.DisplayStyle == ToolsData.ToolStyle.Text)
                {
                    tool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
                }

                // add tool to collection
                this.MainToolbarsManager.Tools.Add(tool);

                // save tool
                this.m_toolbarTools.Add(new KeyValuePair<string, ToolsData>(tool.Key, toolDescriptor));

                // add tool to toolbar
                ToolBase toolref = null;
                // A position outside 0..Count-1, such as -1, appends the tool instead of inserting
                // it.
                if (position >= 0 && position < toolbar.Tools.Count)
                {
                    toolref = toolbar.Tools.InsertTool(position, tool.Key);
                }
                else
                {
                    toolref = toolbar.Tools.AddTool(tool.Key);
                }

                // start a new group with this tool
                if (toolref != null && toolDescriptor.FirstInGroup)
                {
                    toolref.InstanceProps.IsFirstInGroup = true;
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, "ToolbarAddTool", ex, LoggingType.Debug);
            }
            finally
            {
                // resume cache layouting
                this.EndToolbarUpdate(eloStated);
            }
        }

        /// <summary>
        /// The main window's toolbar for Standard, Window, View3D, Taskbar and SimplePlugIn; null
        /// for any other value.
        /// </summary>
        /// <param name="toolBar">Tool bar</param>
        private UltraToolbar ApplicationToolbar(ApplicationToolbars toolBar)
        {
            if (toolBar == ApplicationToolbars.Standard)
            {
                return MainToolbarsManager.Toolbars["Standard"];
            }
            else if (toolBar == ApplicationToolbars.Window)
            {
                return MainToolbarsManager.Toolbars["Window"];
            }
            else if (toolBar == ApplicationToolbars.View3D)
            {
                return MainToolbarsManager.Toolbars["View3D"];
            }
            else if (toolBar == ApplicationToolbars.Taskbar)
            {
                return MainToolbarsManager.Toolbars["Taskbar"];
            }
            else if (toolBar == ApplicationToolbars.SimplePlugIn)
            {
                return MainToolbarsManager.Toolbars["SimplePlugIn"];
            }
            return null;
        }

        /// <param name="toolkeys">Tool keys</param>
        /// <param name="toolbar">Tool bar</param>
        public void ToolbarAddExistingTools(
            List<string> toolkeys,
            ApplicationToolbars toolbar)
        {
            // Only Taskbar and SimplePlugIn are handled. For any other toolbar no tools are added.
            string strToolbar = null;
            switch (toolbar)
            {
                case ApplicationToolbars.Taskbar:
                    strToolbar = "Taskbar";
                    break;

                case ApplicationToolbars.SimplePlugIn:
                    {
                        strToolbar = "SimplePlugin";
                        break;
                    }
            }

            if (!string.IsNullOrEmpty(strToolbar))
            {
                // normal toolbar
                UltraToolbar ultbToolbar = MainToolbarsManager.Toolbars[strToolbar];
                foreach (string key in toolkeys)
                {
                    // Keys not present in the manager are skipped without error.
                    if (MainToolbarsManager.Tools.Exists(key))
                    {
                        ultbToolbar.Tools.Add(MainToolbarsManager.Tools[key]);
                    }

                    // The toolbar is listed in the toolbar list once it holds at least one tool.
                    if (ultbToolbar.Tools.Count > 0)
                    {
                        ultbToolbar.ShowInToolbarList = true;
                    }
                }
            }

            UltraToolbar whatToolbar = MainToolbarsManager.Toolbars["What"];
        }

        /// <param name="parentTool">Parent popup menu tool</param>
        /// <param name="subTools">Sub tools</param>
        /// <param name="toolImages">Tool images</param>
        /// <param name="imageIndex">Index of the next image</param>
        /// <returns>Index of the next image after the sub tools</returns>
        private int AddToolsData(
            ToolBase parentTool,
            ToolsDataList subTools,
            List<Image> toolImages,
            int imageIndex)
        {
            // The parent is cast without a check. parentMenu.Tools is used only when subTools is
            // non-empty, and tools that get sub-tools are always created as PopupMenuTool below.
            PopupMenuTool parentMenu = parentTool as PopupMenuTool;
            if (subTools != null)
            {
                for (int i = 0; i < subTools.Count; i++)
                {
                    ToolsData subTool = subTools[i];
                    ToolBase tool;
                    // A sub-tool becomes a popup only when it has children. Its own ToolType is
                    // not consulted here.
                    if (subTool.SubOrHowTools != null && subTool.SubOrHowTools.Count > 0)
                    {
                        tool = new PopupMenuTool(subTool.ToolID.ToString());
                    }
                    else
                    {
                        tool = new ButtonTool(subTool.ToolID.ToString());
                    }

                    tool.SharedProps.Caption = subTool.ToolName;
                    Appearance toolAppearance = new Appearance();
                    // The shared index advances only when an image is consumed, and the advanced
                    // value is passed into the recursion below, which hands back the index after
                    // the sub-tree's entries, so later siblings continue where the sub-tree ended.
                    // The flat list lines up with the depth-first order built in ToolbarAddTools
                    // only where each entry has an image. Example: images [root, A, A1, B] give A
                    // the index 1, A1 the index 2 and B the index 3.
                    toolAppearance.Image = toolImages.Count > imageIndex ? toolImages[imageIndex++] : null;
                    tool.SharedProps.AppearancesSmall.Appearance = toolAppearance;
                    tool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;

                    this.MainToolbarsManager.Tools.Add(tool);

                    // save tool
                    this.m_toolbarTools.Add(new KeyValuePair<string, ToolsData>(tool.Key, subTool));
                    parentMenu.Tools.Add(tool);

                    // The recursion stops when a level has null SubOrHowTools.
                    imageIndex = this.AddToolsData(tool, subTool.SubOrHowTools, toolImages, imageIndex);
                }
            }
            return imageIndex;
        }

        /// <param name="toolBar">Tool bar</param>
        /// <param name="toolGuid">Tool ID/GUID</param>
        public void ToolbarRemoveTool(
            ApplicationToolbars toolBar,
            Guid toolGuid)
        {
            if (toolGuid == Guid.Empty)
            {
                throw new BaseArgumentException("toolGuid is empty Guid!");
            }

            bool eloStated = true;

            try
            {
                // suspend cache layouting
                eloStated = this.BeginToolbarUpdate();

                string toolKey = toolGuid.ToString();

                // obtain toolbar
                // The same five toolbars as in ToolbarAddTool can be resolved here, so tools on
                // other toolbars cannot be removed through this method.
                UltraToolbar toolbar = ApplicationToolbar(toolBar);

                // toolbar does not exist or toolKey not specified
                if (toolbar == null || string.IsNullOrEmpty(toolKey))
                {
                    return;
                }

                // obtain tool
                ToolBase toolBase = toolbar.Tools[toolKey];

                if (toolBase != null)
                {
                    // remove tool
                    toolbar.Tools.Remove(toolBase);
                    MainToolbarsManager.Tools.Remove(toolBase);

                    // remove tool mapping
                    foreach (KeyValuePair<string, ToolsData> pair in this.m_toolbarTools)
                    {
                        // The m_toolbarTools entry is removed only when its key and its ToolID both match the
                        // tool key. Exactly one entry is removed, and the break also leaves the
                        // foreach before the modified collection is enumerated again.
                        if (pair.Key != null && pair.Key == toolBase.Key)
                        {
                            ToolsData toolData = pair.Value;
                            if (toolData != null)
                            {
                                if (toolData.ToolID.ToString() == toolBase.Key)
                                {
                                    this.m_toolbarTools.Remove(pair);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }
            finally
            {
                // resume cache layouting
                this.EndToolbarUpdate(eloStated);
            }
        }

        /// <param name="toolBar">Tool bar</param>
        /// <param name="toolGuid">Tool ID/GUID</param>
        /// <param name="enable">Enable?</param>
        public void ToolbarEnableTool(
            ApplicationToolbars toolBar,
            Guid toolGuid,
            bool enable)
        {
            if (toolGuid == Guid.Empty)
            {
                throw new BaseArgumentException("toolGuid is empty Guid!");
            }

            bool eloStated = true;

            try
            {
                // suspend cache layouting
                eloStated = this.BeginToolbarUpdate();

                string toolKey = toolGuid.ToString();

                // obtain toolbar
                // As with removal, only the five toolbars known to ToolbarAddTool are resolved.
                UltraToolbar toolbar = ApplicationToolbar(toolBar);

                // toolbar does not exist or toolKey not specified
                if (toolbar == null || string.IsNullOrEmpty(toolKey))
                {
                    return;
                }

                // obtain tool
                ToolBase tool = toolbar.Tools[toolKey];

                // tool found
                if (tool != null)
                {
                    // SharedProps is changed, so every instance of the tool is affected, not only
                    // the one on this toolbar.
                    tool.SharedProps.Enabled = enable;
                }
            }
            catch (Exception ex)
            {
                Logging.Log(
                    this,
                    "ToolbarEnableTool",
                    ex,
                    LoggingType.Debug);
            }
            finally
            {
                // resume cache layouting
                this.EndToolbarUpdate(eloStated);
            }
        }

        /// <param name="toolKey">Tool key</param>
        public void InvokeToolClickEvent(
            string toolKey)
        {
            ToolBase tool = null;
            // The search covers toolbar tools and the first level of popup children only. Deeper
            // entries are not found, and an unknown key does nothing.
            foreach (UltraToolbar toolbar in this.MainToolbarsManager.Toolbars)
            {
                if (toolbar.Tools.Exists(toolKey))
                {
                    tool = toolbar.Tools[toolKey];
                    break;
                }
                else
                {
                    // check sub items of popup menus
                    foreach (ToolBase t in toolbar.Tools)
                    {
                        PopupMenuTool popuptool = t as PopupMenuTool;
                        if (popuptool != null)
                        {
                            if (popuptool.Tools.Exists(toolKey))
                            {
                                tool = popuptool.Tools[toolKey];
                                // This break leaves only the inner loop. The outer loop goes on
                                // scanning the remaining toolbars, so a match on a later toolbar's
                                // own tools replaces this one.
                                break;
                            }
                        }
                    }
                }
            }

            if (tool != null)
            {
                // ToolClick
                this.OnMenuToolClick(this.MainToolbarsManager, new ToolClickEventArgs(tool, null));
            }
        }

        /// <param name="menuID">Menu ID</param>
        /// <param name="menuText">Menu text</param>
        /// <param name="menuImage">Menu image</param>
        public void PlugInMenubarAddMenu(
            Guid menuID,
            string menuText,
            Image menuImage)
        {
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }

            if (string.IsNullOrEmpty(menuText))
            {
                throw new BaseArgumentException("Menu-Text is missing", "menuText");
            }

            // check if given ID is already there
            foreach (MenuToolEntry existingMenu in this.m_Menu)
            {
                if (existingMenu.menuID == menuID)
                {
                    return;
                }
            }

            PopupMenuTool toolMenu = new PopupMenuTool(menuID.ToString());
            toolMenu.DropDownArrowStyle = DropDownArrowStyle.Standard;

            // add new popup button tool
            Appearance @as = new Appearance();
            // The appearance is assigned before its image is set, so setting the image afterwards
            // still affects the tool through the same object.
            toolMenu.SharedProps.AppearancesSmall.Appearance = @as;
            toolMenu.SharedProps.Caption = menuText;
            toolMenu.SharedProps.CustomizerCaption = menuText;
            if (menuImage != null)
            {
                @as.Image = menuImage;
                toolMenu.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            }
            else
            {
                toolMenu.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            }

            this.MainToolbarsManager.Tools.Add(toolMenu);
            this.m_objPlugInMenubar.Tools.AddTool(toolMenu.Key);

            MenuToolEntry plugInMenu = new MenuToolEntry(menuID, menuText, toolMenu);
            m_Menu.Add(plugInMenu);
        }

        /// <param name="menuID">Menu ID</param>
        public void PlugInMenubarRemoveMenu(
            Guid menuID)
        {
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }

            string menuKey = menuID.ToString();
            foreach (MenuToolEntry plugInMenu in this.m_Menu)
            {
                // Menus are matched by key, which is the menu ID string. The break leaves the
                // foreach right after m_Menu.Remove, before the modified list is enumerated again.
                if (menuKey == plugInMenu.tool.Key)
                {
                    this.m_objPlugInMenubar.Tools.Remove(plugInMenu.tool);
                    this.MainToolbarsManager.Tools.Remove(plugInMenu.tool);
                    this.m_Menu.Remove(plugInMenu);
                    break;
                }
            }
        }

        /// <param name="menuID">Menu ID</param>
        /// <param name="entryImages">Entry images</param>
        /// <param name="menuEntryList">Menu entry list</param>
        public void PlugInMenubarAddMenuEntries(
            Guid menuID,
            ImageList entryImages,
            MenuEntryList menuEntryList)
        {
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }

            if (entryImages == null)
            {
                throw new BaseArgumentNullException("entryImages");
            }

            if (menuEntryList == null)
            {
                throw new BaseArgumentNullException("menuEntryList");
            }

            // try find menu ...
            MenuToolEntry plugInMenu = null;
            foreach (MenuToolEntry menu in this.m_Menu)
            {
                if (menuID == menu.menuID)
                {
                    plugInMenu = menu;
                    break;
                }
            }

            // menu not found
            if (plugInMenu == null)
            {
                return;
            }
            PopupMenuTool plugInPopupMenuTool = plugInMenu.tool as PopupMenuTool;
            if (plugInPopupMenuTool == null)
            {
                return;
            }

            // scan for all menu entries
            foreach (MenuEntry entry in menuEntryList)
            {
                // Entries that produce no tool are skipped. The instance's IsFirstInGroup is set
                // on the copy held by the popup, not on the shared tool.
                ToolBase tool = this.AddMenuEntry(entry, entryImages, plugInMenu.toolMenuEntryMap);

                if (tool != null)
                {
                    plugInPopupMenuTool.Tools.AddTool(tool.Key);
                    ToolBase toolbase = plugInPopupMenuTool.Tools[tool.Key];
                    if (toolbase != null && toolbase.InstanceProps != null)
                    {
                        toolbase.InstanceProps.IsFirstInGroup = entry.FirstInGroup;
                    }
                }
            }
        }
        #endregion
    }
}
