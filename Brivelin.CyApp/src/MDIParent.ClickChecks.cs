/*
 * Filters the main window's clicks on toolbars and menus. Each method takes a clicked Infragistics
 * tool and works out where it sits: its owning toolbar, its outermost popup menu or a key prefix.
 * When the tool belongs to its area, the method calls the matching handler and returns whether the
 * click counts as handled. Modification toolbar clicks resolve the checked category through
 * m_modificationCategories and reach ToolsData handlers. Plug-in menubar clicks go to MenuEntry
 * handlers in m_Menu, and plug-in entries of the main menus go to their EventHandler. Toolbar
 * show/hide entries change visibility and persist it, language entries store a culture, and tools
 * in m_toolbarTools get left or right click handlers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Win32;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace Brivelin.CyApp
{
    /// <summary>
    /// IMDIParent-Schnittstelle, zur Verbindung zur Hauptanwendung
    /// </summary>
    public partial class MDIParent : System.Windows.Forms.Form, IMDIParent
    {
        #region Tool/Menu-Handling

        #region ClickChecks

        /// <summary>
        ///   Prüft Clicks der Werkzeugbalken
        /// </summary>
        /// <param name="tool"> Geklicktes Tool </param>
        /// <param name="button"> Maustaste </param>
        /// <returns> Wurde Klick abgefangen </returns>
        private bool CheckModificationToolbarClick(ToolBase tool, MouseButtons button)
        {
            // A null tool is reported as not handled.
            if (tool == null)
                return false;

            // Set only when the tool sits on a toolbar, or in a menu whose outermost tool lies on
            // a toolbar; otherwise it stays null.
            UltraToolbar topParentToolbar = null;

            // Null when no MDI child is active or the active child does not implement IView; that
            // null is passed on to the handlers unchanged.
            IView view = ActiveMdiChild as IView;

            if (tool.OwnerIsToolbar)
            {
                // A tool placed directly on a toolbar has the toolbar itself as its owner.
                topParentToolbar = tool.Owner as UltraToolbar;
            }
            else
                if (tool.OwnerIsMenu)
            {
                // For a menu item, climb through the owning tools while each one is owned by a
                // menu; for item -> popup -> toolbar the loop stops at the popup, whose owner is
                // the toolbar.
                ToolBase curTool = tool;
                while (curTool != null &&
                       ((curTool.Owner != null) &&
                        (curTool.OwnerIsMenu)))
                {
                    curTool = curTool.Owner as ToolBase;
                }
                // curTool ends up null only when an owner is not a ToolBase.
                if (curTool != null)
                    topParentToolbar = curTool.Owner as UltraToolbar;
            }
            else return false;

            if (topParentToolbar == null)
                return false;
            // Only clicks within the toolbar keyed "Modification" are handled here.
            if (topParentToolbar.Key != "Modification")
                return false;

            // A click on the category dropdown itself only opens it, so it is consumed with
            // nothing else done.
            if (tool.Key == "ModificationCategories")
                return true;

            // Choosing an entry in the category dropdown copies its image and caption onto t_Modifications, so
            // the selected category shows on the toolbar.
            if (tool.OwnerIsMenu && ((ToolBase)tool.Owner).Key == "ModificationCategories")
            {
                t_Modifications.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
                t_Modifications.SharedProps.Caption = tool.SharedProps.Caption;
                // m_modificationCategories is scanned in order; the first entry whose key tool has
                // the same key as the chosen entry wins.
                ToolDataPairList newTools = null;
                foreach (KeyValuePair<ToolBase, ToolDataPairList> cur in m_modificationCategories)
                {
                    if (cur.Key.Key == tool.Key)
                    {   
                        newTools = cur.Value;
                        break;
                    }
                }
                // An entry without category data still updates the caption and image and is
                // reported handled.
                if (newTools != null)
                {
                    foreach (KeyValuePair<ToolBase, ToolsData> curData in newTools)
                    {
                        // Tools of the chosen category are looked up in m_objModificationToolbar by key; keys missing
                        // there give null and are skipped. Only visibility is switched on, nothing
                        // is hidden here.
                        ToolBase curTool = m_objModificationToolbar.Tools[curData.Key.Key];
                        if (curTool != null)
                        {
                            curTool.InstanceProps.Visible = DefaultableBoolean.True;
                        }   
                    }
                }
                return true;
            }
            else
            {
                // The checked state button in t_Modifications marks the active category; only tools belonging
                // to that category are dispatched.
                StateButtonTool modCatSelectedTool = null;
                // Only the first checked StateButtonTool counts; tools that are not state buttons
                // are skipped.
                foreach (ToolBase curTool in t_Modifications.Tools)
                {
                    if (curTool is StateButtonTool)
                    {
                        StateButtonTool curSBT = curTool as StateButtonTool;
                        if (curSBT.Checked)
                        {
                            modCatSelectedTool = curSBT;
                            break;
                        }
                    }
                }
                // With no category checked, or no data for the checked one, the click is consumed
                // without calling any handler.
                if (modCatSelectedTool == null)
                    return true;
                ToolDataPairList usedTools = null;
                foreach (KeyValuePair<ToolBase, ToolDataPairList> cur in m_modificationCategories)
                {
                    if (cur.Key.Key == modCatSelectedTool.Key)
                    {
                        usedTools = cur.Value;
                        break;
                    }
                }
                if (usedTools == null)
                    return true;
                ToolsData cyConTool = null;
                // Stays Guid.Empty; no model id is looked up in this method.
                Guid modelId = Guid.Empty;

                #region nach dem entsprechenden Tool suchen

                foreach (KeyValuePair<ToolBase, ToolsData> curData in usedTools)
                {
                    if (curData.Key.Key == tool.Key)
                    {
                        cyConTool = curData.Value;
                        break;
                    }
                }

                #endregion

                // A tool that is not listed in the checked category falls through to false.
                if (cyConTool != null)
                {
                    if (button == MouseButtons.Left)
                    {
                        // Left click: the tool's click handler goes to
                        // PlugInTool_OnDocumentRightClicked together with the view, the empty
                        // model id and the tool data; without a handler nothing is called.
                        if (cyConTool.ToolClickHandler != null)
                            PlugInTool_OnDocumentRightClicked(cyConTool.ToolClickHandler, view, modelId, null, cyConTool);
                    } else
                    if (button == MouseButtons.Right)
                    {
                        // Right click uses the right-click handler if there is one, otherwise
                        // PlugInTool_OnDocumentLoaded with the tool data; any other button calls
                        // nothing.
                        if (cyConTool.ToolRightClickHandler != null)
                            PlugInTool_OnDocumentRightClicked(cyConTool.ToolRightClickHandler, view, modelId, null, cyConTool);
                        else
                            PlugInTool_OnDocumentLoaded(cyConTool, null);
                    }
                }


                // This branch returns false even after a handler ran, unlike the category branches
                // above, which return true.
                return false;
            }
        }

        /// <summary>
        ///   Prüft Clicks der Menues
        /// </summary>
        /// <param name="tool"> Geklicktes Tool </param>
        /// <returns> Wurde Klick behandelt </returns>
        private bool CheckMenuClick(ToolBase tool)
        {
            // A null tool is reported as not handled.
            if (tool == null)
                return false;

            UltraToolbar topParentToolbar = null;

            if (tool.OwnerIsToolbar)
            {
                topParentToolbar = tool.Owner as UltraToolbar;
                // A tool placed directly on toolbar m_objPlugInMenubar counts as handled without calling anything,
                // so the caller stops dispatching it.
                if (topParentToolbar == m_objPlugInMenubar)
                    return true;
                // Tools on any other toolbar are not treated as menu clicks.
                return false;
            }
            if (tool.OwnerIsMenu)
            {
                // Same climb as in CheckModificationToolbarClick, to reach the outermost tool of
                // the menu.
                ToolBase curTool = tool;
                while (curTool != null &&
                       ((curTool.Owner != null) &&
                        (curTool.OwnerIsMenu)))
                {
                    curTool = curTool.Owner as ToolBase;
                }
                if (curTool != null)
                {
                    topParentToolbar = curTool.Owner as UltraToolbar;
                }
                // Only menus hanging off m_objPlugInMenubar are dispatched.
                if (topParentToolbar != m_objPlugInMenubar)
                    return false;
                // The outermost tool must be a popup menu, since its key is compared with the menu
                // ids in m_Menu.
                PopupMenuTool parentPopup = curTool as PopupMenuTool;
                if (parentPopup == null)
                    return false;
                // Each MenuToolEntry whose menuID, as a string, equals the popup key is asked for
                // the clicked tool through FindTool; the first match with a click handler is
                // called.
                foreach (MenuToolEntry curMenu in m_Menu)
                {
                    if (curMenu != null && curMenu.menuID.ToString() == parentPopup.Key)
                    {
                        MenuEntry menuEntry = curMenu.FindTool(tool);
                        if (menuEntry != null && menuEntry.ClickHandler != null)
                        {
                            IView view = ActiveMdiChild as IView;
                            // Tools that are not state buttons pass false; a StateButtonTool
                            // passes its Checked value as it stands when the click is processed.
                            bool isChecked = false;
                            StateButtonTool sTool = tool as StateButtonTool;
                            if (sTool != null)
                                isChecked = sTool.Checked;
                            menuEntry.ClickHandler(view, menuEntry.EntryID, isChecked);
                            return true;
                        }
                    }
                }   
            }
            // Also reached when the tool has neither a toolbar nor a menu as owner.
            return false;
        }

        /// <summary>
        ///   Prüft Clicks der Toolbar-Menues
        /// </summary>
        /// <param name="tool"> Geklicktes Tool </param>
        /// <returns> Wurde Klick behandelt </returns>
        private bool CheckToolbarMenuClick(ToolBase tool)
        {
            // Both keys share one loop, and the visibility written is true only for
            // "ShowAllToolbars".
            if (tool.Key == "ShowAllToolbars" || tool.Key == "HideAllToolbars")
            {
                foreach (UltraToolbar curToolbars in MainToolbarsManager.Toolbars)
                {
                    // The main menubar is skipped, so hiding all toolbars leaves it visible.
                    if (curToolbars.Key == "MainMenubar")
                        continue;
                    curToolbars.Visible = tool.Key == "ShowAllToolbars";
                    // The new visibility of each toolbar goes through GetToolbarCfg and SerializeToolbar with its config
                    // category.
                    CyConfigCategory catObject = GetToolbarCfg(curToolbars, true);
                    SerializeToolbar(curToolbars, catObject, true);
                }
                return true;
            }
            if (tool.Key.StartsWith("ToolbarMenu"))
            {
                StateButtonTool sTool = tool as StateButtonTool;
                if (sTool == null)
                    return false;
                // The toolbar key is the tool key with "ToolbarMenu" removed, e.g.
                // "ToolbarMenuStandard" gives "Standard"; Replace removes every occurrence of the
                // text, not only the leading one.
                String toolbarKey = sTool.Key.Replace("ToolbarMenu", "");
                UltraToolbar curToolbars = null;
                // Exists is checked before the indexer, so an entry whose toolbar is not
                // registered returns false.
                if (MainToolbarsManager.Toolbars.Exists(toolbarKey))
                    curToolbars = MainToolbarsManager.Toolbars[toolbarKey];
                if (curToolbars == null)
                    return false;
                // The toolbar follows the state button's Checked value as it stands at this point.
                curToolbars.Visible = sTool.Checked;
                CyConfigCategory catObject = GetToolbarCfg(curToolbars, true);
                SerializeToolbar(curToolbars, catObject, true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Dispatches clicks on plug-in entries of the main menus: the clicked tool's key is looked
        /// up in the entry collection of its top-level menu, and that entry's EventHandler is
        /// called with the active view and the entry key.
        /// </summary>
        private bool CheckPlugInMenuClick(ToolBase tool)
        {
            if (tool == null) return false;
            String curKey = tool.Key;
            // A tool without a key cannot match any entry.
            if (curKey == null || curKey == String.Empty) return false;
            PopupMenuTool curMenu = tool.OwningMenu;

            // Climbs OwningMenu to the outermost popup, so an item in a submenu of the file menu
            // resolves to "FileMenu".
            while (curMenu != null && curMenu.OwningMenu != null) { curMenu = curMenu.OwningMenu; }

            if (curMenu != null)
            {
                PlugInMenuEntry pluInMenu = null;
                // Each known top menu has its own collection; a missing collection ends with
                // false, and any other menu key leaves pluInMenu null.
                if (curMenu.Key == "OutputMenu")
                {
                    if (m_outputMenuEntries == null) return false;
                    // The as cast turns an entry of another type into null, and such an entry is
                    // not handled.
                    pluInMenu = m_outputMenuEntries.GetByKey(curKey) as PlugInMenuEntry;
                }
                else
                if (curMenu.Key == "HelpMenu")
                {
                    if (m_helpMenuEntries == null) return false;
                    pluInMenu = m_helpMenuEntries.GetByKey(curKey) as PlugInMenuEntry;
                }
                else
                if (curMenu.Key == "FileMenu")
                {
                    if (m_fileMenuEntries == null) return false;
                    pluInMenu = m_fileMenuEntries.GetByKey(curKey) as PlugInMenuEntry;
                }
                else
                if (curMenu.Key == "ViewMenu")
                {
                    if (m_viewMenuEntries == null) return false;
                    pluInMenu = m_viewMenuEntries.GetByKey(curKey) as PlugInMenuEntry;
                }
                else
                if (curMenu.Key == "Settings")
                {
                    if (m_settingsMenuEntries == null) return false;
                    pluInMenu = m_settingsMenuEntries.GetByKey(curKey) as PlugInMenuEntry;
                }
                if ((pluInMenu != null) &&
                    (pluInMenu.EventHandler != null))
                {
                    IView activeView = ActiveMdiChild as IView;
                    // Exceptions from the plug-in handler are caught here, so they do not leave
                    // this method; the user sees a message box and the same text is logged.
                    try
                    {
                        pluInMenu.EventHandler(activeView, pluInMenu.Key);
                    }catch(Exception ex)
                    {
                        // Falls back to the "strUnknown" resource when the entry has no plug-in or
                        // the plug-in has no name.
                        String plugInName = ResourceHelper.GetString("strUnknown");
                        if (pluInMenu.PlugIn != null && pluInMenu.PlugIn.Name != null)
                            plugInName = pluInMenu.PlugIn.Name;
                        String header = ResourceHelper.GetString("strPlugInExceptionTitle");
                        // The format string receives plug-in name, exception message and stack
                        // trace as arguments 0, 1 and 2.
                        String message = String.Format(ResourceHelper.GetString("strPlugInExceptionMsg"), plugInName, ex.Message, ex.StackTrace);
                        MessageBox.Show(message, header,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        Brivelin.PrilaZo.Logging.Log(this, message, LoggingType.Error);
                    }
                    // Reported handled even when the handler threw.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Handles a pick in the "Language" popup: it stores the chosen culture name, moves the
        /// check mark and switches the UI culture of the current thread.
        /// </summary>
        private bool CheckLanguageClick(StateButtonTool tool)
        {
            if (tool != null)
            {
                PopupMenuTool languagetool = MainToolbarsManager.Tools["Language"] as PopupMenuTool;
                // Only tools contained in the Language popup count; any other state button returns
                // false.
                if (languagetool != null && languagetool.Tools.Exists(tool.Key))
                {
                    // Culture im Registry speichern
                    CultureInfo culture = new CultureInfo(tool.Key);
                    // The culture is built from the tool key, and its Name is the value written
                    // under "Language".
                    RegistryAccess.SetStringRegistryValue("Language", culture.Name);

                    //bestehende Auswahl entfernen
                    StateButtonTool oldsel = languagetool.Tools[languagetool.Tag.ToString()] as StateButtonTool;
                    // The previous selection is found through the key kept in languagetool.Tag and
                    // unchecked if it is a state button.
                    if (oldsel != null)
                        oldsel.Checked = false;
                    //neue Auswahl setzen
                    tool.Checked = true;
                    // Tag now holds the new key for the next change.
                    languagetool.Tag = tool.Key;
                    // The restart notice appears only when a previous selection existed and
                    // differs, e.g. switching from "de-DE" to "en-US"; picking the same language
                    // again shows nothing.
                    if (oldsel != null)
                        if (tool.Key != oldsel.Key)
                        {
                            MessageBox.Show(ResourceHelper.GetString("strRestartNeeded"),
                            VersionResources.Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                    /* Neuer (etwas unzuverlässiger) Work-Around...
                     * Statt eines Neuladen wird jetzt die Kultur des UI-Threads geändert.
                     */
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(tool.Key);
                    // Consumed once the culture is stored and applied.
                    return true;
                }
            }
            return false;
        }

        #endregion
        
        /// <summary>
        /// Dispatches clicks on tools registered in m_toolbarTools to their left or right click
        /// handler, with the active view and an empty Guid.
        /// </summary>
        private bool CheckToolClick(ToolBase tool, MouseButtons button)
        {
            if (tool == null)
                return false;

            ToolsData curToolsData = null;
            // m_toolbarTools is searched by key; a null key never matches.
            foreach (KeyValuePair<String, ToolsData> cur in m_toolbarTools)
            {
                if (cur.Key != null && cur.Key == tool.Key)
                {
                    curToolsData = cur.Value;
                    break;
                }
            }
            if (curToolsData != null)
            {
                // The key must also equal the ToolID in its string form; an entry stored under a
                // different key is not handled.
                if (tool.Key == curToolsData.ToolID.ToString())
                {
                    IView view = ActiveMdiChild as IView;

                    // Other buttons, or a missing handler, call nothing but still return true.
                    if (button == MouseButtons.Left && curToolsData.ToolClickHandler != null)
                    {
                        curToolsData.ToolClickHandler(view, Guid.Empty);
                    }
                    else
                    if (button == MouseButtons.Right && curToolsData.ToolRightClickHandler != null)
                    {
                        curToolsData.ToolRightClickHandler(view, Guid.Empty);
                    }
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
