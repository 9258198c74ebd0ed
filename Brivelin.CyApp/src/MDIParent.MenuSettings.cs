/*
 * Builds the main window's toolbar menus from MenuEntry and ToolsData descriptions, switches tools
 * on and off, and saves and restores menu state in the global configuration. AddMenuEntry recurses
 * through submenus and registers each tool with MainToolbarsManager before a parent popup refers
 * to it by key. SetVisibility and RestoreToolbarVisibilities share m_listInfoMeasure, and the bool
 * returned by BeginToolbarUpdate must be passed to EndToolbarUpdate. RestoreMenuSettings and
 * SerializeMenuSettings read and write one MDIParentPath category with numbered "MRUFile:n" and
 * "Toolbar:n" subcategories.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;

namespace Brivelin.CyApp
{
    public partial class MDIParent : Form, IMDIParent
    {
        #region MenuHandling -> Configuration (Menu creation)

        /// <summary>
        /// Returns the created tool, or null for a null entry or an unknown entry type. Every
        /// created tool is appended to l with its entry, and a menu is appended only after all its
        /// children, so a menu with two Normal children yields child1, child2, menu in l.
        /// </summary>
        private ToolBase AddMenuEntry(MenuEntry cmm, ImageList ml, List<KeyValuePair<ToolBase, MenuEntry>> l)
        {
            if (cmm == null)
                return null;
            ToolBase result = null;
            Infragistics.Win.Appearance a = new Infragistics.Win.Appearance();
            // This is evaluated once, when the tool is built, so document-related entries start
            // enabled only if a document is open at that moment.
            bool hasDocuments = Brivelin.CyCore.Application.DocList.Count > 0;

            if (cmm.MenuEntryType == MenuEntry.EntryType.Normal)
            {
                ButtonTool but = new ButtonTool(cmm.EntryID.ToString());
                if (cmm.DocumentRelated == true)
                    but.SharedProps.Enabled = hasDocuments;
                result = but;
                // A parent popup adds its children by key, so each tool has to be registered in
                // the manager's root collection first.
                MainToolbarsManager.Tools.Add(result);
                l.Add(new KeyValuePair<ToolBase, MenuEntry>(result, cmm));
            }
            else if (cmm.MenuEntryType == MenuEntry.EntryType.State)
            {
                StateButtonTool stateBut = new StateButtonTool(cmm.EntryID.ToString());
                if (cmm.DocumentRelated == true)
                    stateBut.SharedProps.Enabled = hasDocuments;
                // A negative ImageIndex means the entry has no image, so a checkmark shows the
                // state instead.
                if (cmm.ImageIndex < 0)
                    stateBut.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
                else
                    stateBut.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
                if (cmm.InitiallyChecked == true)
                    stateBut.Checked = true;

                result = stateBut;
                MainToolbarsManager.Tools.Add(result);
                l.Add(new KeyValuePair<ToolBase, MenuEntry>(result, cmm));
            }
            else if (cmm.MenuEntryType == MenuEntry.EntryType.Menu)
            {
                var pmt = new PopupMenuTool(cmm.EntryID.ToString());
                pmt.DropDownArrowStyle = DropDownArrowStyle.None;
                result = pmt;
                // The popup is registered before its children are built; the pair goes into l only
                // after the loop.
                MainToolbarsManager.Tools.Add(result);
                foreach (MenuEntry smm in cmm.SubMenuEntries)
                {
                    ToolBase t = AddMenuEntry(smm, ml, l);
                    // Children that come back null, from null entries or unknown types, are
                    // skipped.
                    if (t != null)
                        pmt.Tools.AddTool(t.Key);
                }
                l.Add(new KeyValuePair<ToolBase, MenuEntry>(result, cmm));
            }
            else
                return null;

            if (result != null)
            {
                // A non-negative ImageIndex has to be a valid index into ml. With an image, menus
                // show text only; without one, text is shown everywhere.
                if (cmm.ImageIndex >= 0)
                {
                    a.Image = ml.Images[cmm.ImageIndex];
                    result.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyInMenus;
                }
                else
                    result.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
                result.SharedProps.AppearancesSmall.Appearance = a;
                result.SharedProps.Caption = cmm.Text;
                result.SharedProps.CustomizerCaption = cmm.Text;
            }

            return result;
        }

        #region HandlingToolbarData (Creation)

        /// <summary>
        /// Marks as initially checked the first sub-tool that is not hidden by default; if all are
        /// hidden, index 0 keeps the mark. For flags hidden, hidden, shown, shown, index 2 is
        /// checked. An empty list creates nothing.
        /// </summary>
        private void HandleToolbar(ImageList ml, ToolsData data)
        {
            int initialCheckedIndex = 0; // by default 1st
            int n = data.SubOrHowTools.Count;
            for (int i = 0; i < n; i++)
            {
                if (data.SubOrHowTools[i].IsHiddenByDefault == false)
                {
                    initialCheckedIndex = i;
                    break;
                }
            }
            for (int i = 0; i < n; i++)
                HandleToolbar(ml, data.SubOrHowTools[i], i == initialCheckedIndex);
        }

        /// <summary>
        /// Creates one hidden tool of the given type. Unknown tool types are ignored. A key that
        /// already exists is neither re-added nor appended to m_objHowToolbar.
        /// </summary>
        private void HandleToolbar(ImageList ml, ToolsData data, bool initiallyChecked)
        {
            ToolBase t;
            Infragistics.Win.Appearance a = new Infragistics.Win.Appearance();
            if (data.ToolType == ToolsData.TypeOfTool.StateButton)
                t = new StateButtonTool(data.ToolID.ToString());
            else if (data.ToolType == ToolsData.TypeOfTool.Button)
                t = new ButtonTool(data.ToolID.ToString());
            else if (data.ToolType == ToolsData.TypeOfTool.DropDown)
                t = new PopupMenuTool(data.ToolID.ToString());
            else
                return; // NOTE: "return" is un-clean but effectively correct
            // ToolImageIndex is used without a range check, so it has to be valid for ml.
            a.Image = ml.Images[data.ToolImageIndex];
            t.SharedProps.AppearancesSmall.Appearance = a;
            t.SharedProps.Caption = data.ToolName;
            t.SharedProps.CustomizerCaption = data.ToolName;
            // Tools start hidden, and SetVisibility shows them later.
            t.InstanceProps.Visible = DefaultableBoolean.False;
            // Only a state button can carry a checked state, so other tool types ignore the flag.
            if (initiallyChecked == true && t is StateButtonTool)
                (t as StateButtonTool).Checked = true;
            try
            {
                // If the key is already registered, the new tool object is simply dropped and the
                // how-toolbar is not changed.
                if (MainToolbarsManager.Tools.Exists(t.Key) == false)
                {
                    MainToolbarsManager.Tools.Add(t);
                    // FirstInGroup is set on the toolbar instance that AddTool returns, so it
                    // affects only this toolbar's copy of the tool.
                    ToolBase toolInstance = m_objHowToolbar.Tools.AddTool(t.Key);
                    if (toolInstance != null && data.FirstInGroup == true)
                        toolInstance.InstanceProps.IsFirstInGroup = true;
                }
            }
            catch (Exception ex)
            {
                // Failures are shown to the user and not rethrown, so the remaining sub-tools are
                // still created.
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #endregion

        #region MenuHandling -> Configuration (states)

        /// <summary>
        /// Hides every tool currently tracked in m_listInfoMeasure, then empties m_listInfoMeasure. SetVisibility is the method
        /// that fills m_listInfoMeasure.
        /// </summary>
        private void RestoreToolbarVisibilities()
        {
            // A null list is tolerated, and entries that are not ToolBase are skipped by the
            // as-cast.
            if (m_listInfoMeasure != null)
            {
                for (int i = 0; i < m_listInfoMeasure.Count; i++)
                {
                    ToolBase tb = m_listInfoMeasure[i] as ToolBase;
                    if (tb != null)
                        tb.InstanceProps.Visible = DefaultableBoolean.False;
                }
                m_listInfoMeasure.Clear();
            }
        }

        /// <summary>
        /// Only the instances on m_objModificationToolbar are hidden; m_listInfoMeasure is left
        /// unchanged.
        /// </summary>
        private void ResetToolbarPositions()
        {
            // Starts at 1, so the tool at index 0 in m_objModificationToolbar is never hidden.
            for (int i = 1; i < m_objModificationToolbar.Tools.Count; i++)
            {
                ToolBase t = m_objModificationToolbar.Tools[i];
                t.InstanceProps.Visible = DefaultableBoolean.False;
            }
        }

        /// <summary>
        /// BeginUpdate is called only if the manager is not already updating, and true is returned
        /// only then. A nested call returns false, so the outer pair ends the update.
        /// ToolValueChanged is switched off in every case, so Checked changes made in between do
        /// not run handlers.
        /// </summary>
        private bool BeginToolbarUpdate()
        {
            bool resultIsUpdating = false;
            if (MainToolbarsManager.IsUpdating == false)
            {
                MainToolbarsManager.BeginUpdate();
                resultIsUpdating = true;
            }
            MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolValueChanged, false);
            return resultIsUpdating;
        }

        private void EndToolbarUpdate(bool wasNotUpdating)
        {
            // The event is switched back on for every call, including nested ones.
            MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolValueChanged, true);
            if (wasNotUpdating == true)
                if (MainToolbarsManager.IsUpdating == true)
                    MainToolbarsManager.EndUpdate();
        }

        /// <summary>
        /// Enables and shows the tool, or disables and hides it. It keeps m_listInfoMeasure in step, so
        /// RestoreToolbarVisibilities can hide exactly the tools shown here.
        /// </summary>
        private void SetVisibility(ToolBase tool, bool visible)
        {
            if (tool == null)
                return;
            // A tool's enabled state follows its visibility, so a hidden tool cannot be triggered
            // through another instance.
            tool.SharedProps.Enabled = visible;
            if (visible == true)
            {
                tool.InstanceProps.Visible = DefaultableBoolean.True;
                // The list is not checked for an existing entry before the tool is added.
                m_listInfoMeasure.Add(tool);
            }
            else
            {
                tool.InstanceProps.Visible = DefaultableBoolean.False;
                m_listInfoMeasure.Remove(tool);
            }
        }

        #endregion

        #region MenuHandling -> Serialization

        /// <summary>
        /// With no stored category, only the default tabbed MDI state is applied. If the MRUFiles
        /// list tool is missing, the method returns before the toolbars, the tabbed MDI state or
        /// the IOManager paths are restored.
        /// </summary>
        private void RestoreMenuSettings()
        {
            CyConfigCategory mdipCfg = GlobalConfig.Categories[MDIParentPath, false];
            if (mdipCfg == null)
            {
                ApplyTabbedMdiSetting(GlobalConfig.DefaultTabbedMdiManagerState);
                return;
            }
            // Well first clear the list of the ListTool...
            ListTool merficonMRU = MainToolbarsManager.Tools["MRUFiles"] as ListTool;
            if (merficonMRU == null || merficonMRU.ListToolItems == null)
                return;
            merficonMRU.ListToolItems.Clear();
            // Now create again
            for (int i = 0; i < merficonMRU.MaxItemsToDisplay; i++)
            {
                // Entries are read as MRUFile:0, MRUFile:1 and so on, and reading stops at the
                // first missing category or at MaxItemsToDisplay.
                string cfgname = "MRUFile:" + i;
                CyConfigCategory iceCfg = mdipCfg.Categories[cfgname, false];
                if (iceCfg == null)
                    break;
                string key = iceCfg.GetValue<string>("Key", string.Empty);
                string txt = iceCfg.GetValue<string>("Text", string.Empty);
                // Blanked entries, files no longer on disk and repeated keys are skipped without
                // ending the loop. With 4 slots and slot 2 blanked, slots 0, 1 and 3 are restored
                // if their files exist.
                if (string.IsNullOrEmpty(key) == false && string.IsNullOrEmpty(txt) == false
                    && File.Exists(key) == true && merficonMRU.ListToolItems.Exists(key) == false)
                    merficonMRU.ListToolItems.Add(key, txt);
            }
            RestoreToolbars(mdipCfg);
            // The stored flag is used when present; otherwise the global default applies.
            ApplyTabbedMdiSetting(mdipCfg.GetValue<bool>("TabbedMdiManager", GlobalConfig.DefaultTabbedMdiManagerState));
            IOManager.LoadMRUPaths(mdipCfg);
            IOManager.LoadFavPaths(mdipCfg);
        }

        /// <summary>
        /// Reads Toolbar:0, Toolbar:1 and so on until one is missing, for at most 100 entries.
        /// Toolbars are matched by their stored Key, not by index. The finally step advances i even
        /// after an exception, so a bad entry is logged and skipped.
        /// </summary>
        private void RestoreToolbars(CyConfigCategory cfg)
        {
            int i = 0;
            do
            {
                string cfgname = "Toolbar:" + i;
                CyConfigCategory tbCfg = cfg.Categories[cfgname, false];
                if (tbCfg == null)
                    return;
                try
                {
                    string tbKey = tbCfg.GetValue<string>("Key", string.Empty);
                    UltraToolbar tb = null;
                    if (MainToolbarsManager.Toolbars.Exists(tbKey) == true)
                        tb = MainToolbarsManager.Toolbars[tbKey];
                    // A key with no matching toolbar leaves tb null, and RestoreToolbar then does
                    // nothing.
                    RestoreToolbar(tb, tbCfg, false);
                }
                catch (Exception x)
                {
                    Logging.Log(this, x);
                }
                finally
                {
                    i++;
                }
            } while (i < 100);
        }

        private static void RestoreToolbar(UltraToolbar tb, CyConfigCategory tbCFG, bool disableVisibility)
        {
            if (tb == null)
                return;
            try
            {
                tb.FloatingLocation = tbCFG.GetValue<Point>("FloatingLocation", Point.Empty);
                tb.FloatingSize = tbCFG.GetValue<Size>("FloatingSize", Size.Empty);
                // The stored int is cast back to DockedPosition, matching the int that
                // SerializeToolbar writes.
                tb.DockedPosition = (DockedPosition)tbCFG.GetValue<int>("DockedPosition", 0);
                tb.DockedRow = tbCFG.GetValue<int>("DockedRow", 0);
                tb.DockedColumn = tbCFG.GetValue<int>("DockedColumn", 0);
                // A true disableVisibility forces the toolbar visible. Otherwise the stored flag
                // is used, defaulting to visible.
                tb.Visible = disableVisibility || tbCFG.GetValue<bool>("Visible", true);
            }
            catch (Exception x)
            {
                Logging.Log(null, x);
            }
        }

        /// <summary>
        /// The category is created if it is missing. If MRUFiles is missing, nothing at all is
        /// written.
        /// </summary>
        private void SerializeMenuSettings()
        {
            CyConfigCategory mdipCfg = GlobalConfig.Categories[MDIParentPath, true];
            if (mdipCfg == null)
                return;
            // Serialize the MRU List
            ListTool merficonMRU = MainToolbarsManager.Tools["MRUFiles"] as ListTool;
            if (merficonMRU == null || merficonMRU.ListToolItems == null)
                return;
            // Clears only this category's options. The MRUFile:n and Toolbar:n entries are
            // subcategories, so they are overwritten in place. Stale higher-index MRU entries from
            // a longer earlier list are blanked after the list is written.
            mdipCfg.Options.Clear(); // remove MRUFile:n as none is subcategory => we overwrite the file...
            // index counts the MRU entries written, and the stale-entry loop starts from it.
            int index = 0;
            foreach (ListToolItem item in merficonMRU.ListToolItems)
            {
                string cfgmru = "MRUFile:" + index;
                CyConfigCategory iceCfg = mdipCfg.Categories[cfgmru, true];
                if (iceCfg == null)
                    break;
                iceCfg.SetValue("Key", item.Key);
                iceCfg.SetValue("Text", item.Text);
                index++;
            }
            // Lookups here pass false, so no new categories are made. A list that shrinks from 5
            // to 3 entries with 10 slots blanks MRUFile:3 and MRUFile:4, and RestoreMenuSettings
            // then skips them.
            for (int j = index; j < merficonMRU.MaxItemsToDisplay; j++)
            {
                CyConfigCategory staleCfg = mdipCfg.Categories["MRUFile:" + j, false];
                if (staleCfg != null)
                {
                    staleCfg.SetValue("Key", string.Empty);
                    staleCfg.SetValue("Text", string.Empty);
                }
            }
            // Serialize toolbars
            SerializeToolbars(mdipCfg);
            // Serialize tabbed mdi
            mdipCfg.SetValue("TabbedMdiManager", MainTabbedMdiManager.Enabled);
            // The IOManager paths are written into the same category after the toolbar and MDI
            // values.
            IOManager.WriteMRUPaths(mdipCfg);
            IOManager.WriteFavPaths(mdipCfg);
        }

        /// <summary>
        /// i follows the enumeration order of Toolbars and advances even when a save fails. So
        /// Toolbar:n matches the position count that GetToolbarCfg uses.
        /// </summary>
        private void SerializeToolbars(CyConfigCategory cfg)
        {
            int i = 0;
            foreach (UltraToolbar tb in MainToolbarsManager.Toolbars)
            {
                try
                {
                    string cfgname = "Toolbar:" + i;
                    CyConfigCategory tbCFG = cfg.Categories[cfgname, true];
                    if (tbCFG == null)
                        continue;
                    // Visibility is always written here, so RestoreToolbar can read it back.
                    SerializeToolbar(tb, tbCFG, true);
                }
                catch (Exception x)
                {
                    Logging.Log(this, x);
                }
                finally
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// When enableVisibility is false, any previously stored Visible value is left as it was.
        /// </summary>
        private void SerializeToolbar(UltraToolbar tb, CyConfigCategory tbCFG, bool enableVisibility)
        {
            if (tb == null || tbCFG == null)
                return;
            try
            {
                tbCFG.SetValue("Key", tb.Key);
                tbCFG.SetValue("DockedPosition", (int)tb.DockedPosition);
                tbCFG.SetValue("DockedColumn", tb.DockedColumn);
                tbCFG.SetValue("DockedRow", tb.DockedRow);
                tbCFG.SetValue("FloatingLocation", tb.FloatingLocation);
                tbCFG.SetValue("FloatingSize", tb.FloatingSize);
                if (enableVisibility == true)
                    tbCFG.SetValue("Visible", tb.Visible);
            }
            catch (Exception x)
            {
                Logging.Log(this, x);
            }
        }

        /// <summary>
        /// The toolbar's position in Toolbars gives the category name, so the third toolbar maps to
        /// "Toolbar:2". A toolbar that is not found gets an index equal to the toolbar count. With
        /// appendAsRequired false, a missing category yields null and nothing is created.
        /// </summary>
        private CyConfigCategory GetToolbarCfg(UltraToolbar tb, bool appendAsRequired)
        {
            int i = 0;
            foreach (UltraToolbar t in MainToolbarsManager.Toolbars)
            {
                if (Object.ReferenceEquals(t, tb))
                    break;
                i++;
            }

            try
            {
                CyConfigCategory mdipCfg = GlobalConfig.Categories[MDIParentPath, appendAsRequired];
                if (mdipCfg == null)
                    return null;
                string cfgname = "Toolbar:" + i;
                return mdipCfg.Categories[cfgname, appendAsRequired];
            }
            catch (Exception x)
            {
                Logging.Log(this, x);
            }

            return null;
        }

        #endregion

        #region MenuHandling -> View->MDI

        private void ApplyTabbedMdiSetting(bool hTabbedMDI)
        {
            MainTabbedMdiManager.Enabled = hTabbedMDI;
            // The button mirrors Enabled as read back from the manager, so the check mark matches
            // the state actually in effect.
            StateButtonTool tabbedMdi = MainToolbarsManager.Tools["TabbedMDI"] as StateButtonTool;
            if (tabbedMdi != null)
                tabbedMdi.Checked = MainTabbedMdiManager.Enabled;
        }

        /// <summary>
        /// Adds one checkmark state button per toolbar, keyed "ToolbarMenu" plus the toolbar key.
        /// Both Tag values carry the toolbar key so the button can be traced back to its toolbar.
        /// The initial check mark copies the toolbar's current visibility.
        /// </summary>
        private void FillViewToolbarsMenuEntry()
        {
            PopupMenuTool pmt = MainToolbarsManager.Tools["ViewToolbars"] as PopupMenuTool;
            if (pmt == null) return;
            foreach (UltraToolbar tb in MainToolbarsManager.Toolbars)
            {
                if (tb.Key == "MainMenubar")
                    continue; // we cannot hide the menu... (this property actually readonly->so we skip this...)
                StateButtonTool subSBMI = new StateButtonTool("ToolbarMenu" + tb.Key);
                subSBMI.Checked = tb.Visible;
                subSBMI.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
                subSBMI.SharedProps.Caption = tb.Text;
                subSBMI.InstanceProps.Tag = tb.Key;
                subSBMI.Tag = tb.Key;

                MainToolbarsManager.Tools.Add(subSBMI);
                pmt.Tools.Add(subSBMI);
            }
        }

        /// <summary>
        /// Returns null when the collection is null, when the key is absent, or when the item is
        /// not a StateButtonTool.
        /// </summary>
        private static StateButtonTool GetButton(ToolsCollectionBase coll, string key)
        {
            if (coll == null)
                return null;
            int index = coll.IndexOf(key);
            if (index >= 0)
                return coll.GetItem(index) as StateButtonTool;
            return null;
        }

        #endregion
    }
}
