using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.PlugIn;
using Brivelin.PrilaZo;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.CyApp {
    public partial class MDIParent : Form, IMDIParent {
        private const int TOOLITEMINDEX = 0; 

        /// <summary>
        /// Update the Actual View(Document)
        /// </summary>
        public void UpdateUI() {
            bool eventEnabled = true;
            try {
                // DisableEvents hands back the previous event state and the finally block restores
                // exactly that state, so a nested call does not switch events back on while an
                // outer update is still running.
                eventEnabled = DisableEvents();
                var docAvailable = Application.DocList.Count > 0;
                // With no document open, the tool tlsWhatSelect is detached from m_objWhatToolbar and unchecked before the
                // docks are rebuilt.
                if (docAvailable == false) {
                    CheckExclusiveTool(tlsWhatSelect, m_objWhatToolbar, false);
                    tlsWhatSelect.Checked = false;
                }
                //Build Reference List
                var refToolsList = new ArrayList();
                //Build normal available tools List
                if (docAvailable == false) {
                    // These keys are passed to SetTool as the reference list for the File and Edit
                    // docks. They are collected only when no document is open, so with a document
                    // the list stays empty.
                    refToolsList.Add("Open");
                    refToolsList.Add("New");
                    refToolsList.Add("Licensing");
                    refToolsList.Add("Exit");
                    refToolsList.Add("StatusBar");
                    refToolsList.Add("MRUFiles");
                    refToolsList.Add("HelpContent");
                    refToolsList.Add("HelpIndex");
                    refToolsList.Add("HelpFind");
                    refToolsList.Add("HelpInfo");
                    refToolsList.Add("TrainingVideos");
                    // Every entry of the Language popup is added by key, so whatever languages the
                    // menu holds are carried in the reference list.
                    PopupMenuTool lToolsMenuTools = ((ToolsCollectionBase)MainToolbarsManager.Tools)["Language"] as
                                                    PopupMenuTool;
                    if (lToolsMenuTools != null) {
                        foreach (ToolBase lMenuItem in lToolsMenuTools.Tools) {
                            refToolsList.Add(lMenuItem.Key);
                        }
                    }
                    // Only plug-in menu entries whose activation is Always are added. The same
                    // filter is repeated for m_fileMenuEntries, m_viewMenuEntries, m_settingsMenuEntries and m_helpMenuEntries, and a null collection is skipped.
                    if (m_fileMenuEntries != null) {
                        foreach (StringObjectPair data in m_fileMenuEntries) {
                            PlugInMenuEntry lPlugInMenuEntry = data.Value as PlugInMenuEntry;
                            if (lPlugInMenuEntry != null && lPlugInMenuEntry.Activate == MenuEntryActivation.Always) {
                                refToolsList.Add(lPlugInMenuEntry.Key);
                            }
                        }
                    }
                    if (m_viewMenuEntries != null) {
                        foreach (StringObjectPair data in m_viewMenuEntries) {
                            PlugInMenuEntry lPlugInMenuEntry = data.Value as PlugInMenuEntry;
                            if (lPlugInMenuEntry != null && lPlugInMenuEntry.Activate == MenuEntryActivation.Always) {
                                refToolsList.Add(lPlugInMenuEntry.Key);
                            }
                        }
                    }
                    if (m_settingsMenuEntries != null) {
                        foreach (StringObjectPair data in m_settingsMenuEntries) {
                            PlugInMenuEntry lPlugInMenuEntry = data.Value as PlugInMenuEntry;
                            if (lPlugInMenuEntry != null && lPlugInMenuEntry.Activate == MenuEntryActivation.Always) {
                                refToolsList.Add(lPlugInMenuEntry.Key);
                            }
                        }
                    }
                    if (m_helpMenuEntries != null) {
                        foreach (StringObjectPair data in m_helpMenuEntries) {
                            PlugInMenuEntry lPlugInMenuEntry = data.Value as PlugInMenuEntry;
                            if (lPlugInMenuEntry != null && lPlugInMenuEntry.Activate == MenuEntryActivation.Always) {
                                refToolsList.Add(lPlugInMenuEntry.Key);
                            }
                        }
                    }
                }
                if (m_objMainMenubar != null) {
                    // File dock
                    foreach (var tool in m_objMainMenubar.Tools) {
                        SetToolState(tool, false, docAvailable, true, false, refToolsList);
                    }
                }
                if (m_objStandardToolbar != null) {
                    // Edit dock
                    foreach (var tool in m_objStandardToolbar.Tools) {
                        // Undo and Redo get false for the document flag whenever listBox1 or listBox2 has no
                        // items, even with a document open. The && binds tighter than ||, so each
                        // key is paired with its own list.
                        if (tool.Key == "Undo" && listBox1.Items.Count == 0 ||
                            tool.Key == "Redo" && listBox2.Items.Count == 0) {
                            SetToolState(tool, true, false, true, false, refToolsList);
                        }
                        else {
                            SetToolState(tool, true, docAvailable, true, false, refToolsList);
                        }
                    }
                    // UpdateEditTools runs only when a document exists, after the loop over the
                    // Edit dock.
                    if (docAvailable) {
                        UpdateEditTools();
                    }
                }
                if (m_objWindowToolbar != null) {
                    // Draw dock
                    foreach (var tool in m_objWindowToolbar.Tools) {
                        // The Draw dock gets no reference list; it is the only dock here passed
                        // null.
                        SetToolState(tool, true, docAvailable, true, false, null);
                    }
                }
                if (m_objWhatToolbar != null) {
                    // Undo Redo dock
                    var undoRedoRefToolList = new ArrayList();
                    if (docAvailable == false) {
                        // The key "Tools" is put in the Undo Redo reference list only when no
                        // document is open.
                        undoRedoRefToolList.Add("Tools");
                    }
                    foreach (var tool in m_objWhatToolbar.Tools) {
                        SetToolState(tool, true, docAvailable, true, true, undoRedoRefToolList);
                    }
                }
                if (m_objHowToolbar != null) {
                    // Modifier dock
                    foreach (var tool in m_objHowToolbar.Tools) {
                        SetToolState(tool, true, docAvailable, false, true, null);
                    }
                    // Clear ComboTool stack
                    m_listInfoMeasure.Clear();
                }
                // tlsWhatSelect is checked only for exactly one open document with exactly one view. Two
                // documents, or one document with two views, leave it as set above.
                if (docAvailable && Application.DocList.Count == 1) {
                    var lDoc = Application.DocList[0] as Document;
                    if (lDoc != null && lDoc.Views.Count == 1) {
                        tlsWhatSelect.Checked = true;
                    }
                }
                if (m_objPlugInToolbar != null) {
                    // Combo control
                    var refComboToolsList = new ArrayList();
                    if (docAvailable == false) {
                        // Only categories with DocumentRelated false are kept. Their IDs are
                        // turned into strings because CategoryAddTools registers each category
                        // button under CategoryID.ToString(), so these strings match the keys in
                        // m_objPlugInToolbar.
                        foreach (Object catData in m_plugInCategories.Values) {
                            CategoryToolsData lCategoryToolData = catData as CategoryToolsData;
                            if (lCategoryToolData != null && lCategoryToolData.DocumentRelated == false) {
                                refComboToolsList.Add(lCategoryToolData.CategoryID.ToString());
                            }
                        }
                    }
                    foreach (var tool in m_objPlugInToolbar.Tools) {
                        SetToolState(tool, true, docAvailable, true, true, refComboToolsList);
                    }
                    ToolBase lTool = null;
                    if (docAvailable == false && refComboToolsList.Count > 0) {
                        // With no document, the category at TOOLITEMINDEX (the first non-document
                        // category found) is selected.
                        lTool = m_objPlugInToolbar.Tools[refComboToolsList[TOOLITEMINDEX] as string];
                    }
                    // This fallback also covers an open document, where refComboToolsList is
                    // always empty, and a key that m_objPlugInToolbar does not hold.
                    if (lTool == null &&
                        m_objPlugInToolbar.Tools.Count > 0) // First element if list is empty or null 
                    {
                        lTool = m_objPlugInToolbar.Tools[0];
                    }
                    if (lTool != null) {
                        // The chosen tool is set against m_objPlugInToolbar and m_objWhatToolbar first, then its image and
                        // caption are copied to tlsWhatTools, and only then is the click simulated, so tlsWhatTools
                        // already shows the chosen category when the click handler runs.
                        CheckExclusiveTool(lTool, m_objPlugInToolbar, false);
                        CheckExclusiveTool(lTool, m_objWhatToolbar, false);
                        tlsWhatTools.SharedProps.AppearancesSmall.Appearance.Image =
                            lTool.SharedProps.AppearancesSmall.Appearance.Image;
                        tlsWhatTools.SharedProps.Caption = lTool.SharedProps.Caption;
                        UpdateModificationHowButtons();
                        ToolClickandUpdateComboTool(lTool, MouseButtons.Left);
                    }
                }
                if (m_objModificationToolbar != null) {
                    // History dock
                    foreach (var tool in m_objModificationToolbar.Tools) {
                        tool.SharedProps.Enabled = docAvailable;
                    }
                }
                if (m_objPlugInMenubar != null) {
                    // Status Dock
                    UpdateStatusArea(docAvailable);
                }
            }
            finally {
                DisableEvents(eventEnabled);
            }
        }

        /// <summary>
        /// Update the views of the active Document
        /// </summary>
        public void UpdateDocumentUI() {
            bool eventEnabled = true;
            try {
                eventEnabled = DisableEvents();

                Document lDoc = Application.ActiveDocument;
                if (lDoc != null) {
                    BFoilInternal lInternalFoil = null;
                    {
                        BaseObject lBaseObject1;
                        // The loop keeps the first BFoilInternal in the document group. A document
                        // without one makes this method throw.
                        foreach (IBaseObject lBaseObject in lDoc.DocumentGroup.BaseObjectList) {
                            lBaseObject1 = (BaseObject)lBaseObject;

                            lInternalFoil = lBaseObject1 as BFoilInternal;

                            if (lInternalFoil != null) {
                                break;
                            }
                        }
                    }
                    if (lInternalFoil == null) {
                        throw new BaseNullReferenceException("UpdateDocumentUI: internalFoil is null!");
                    }
                    // Update ComboBox
                    ValueList lValueList = cmbView3DViewPoint.ValueList;
                    // The list is cleared before it is refilled, so repeated calls do not pile up
                    // duplicate view points.
                    lValueList.ValueListItems.Clear();
                    {
                        BaseObject lBaseObject;
                        ValueListItem lTmpViewPointItem = null;
                        foreach (IBaseObject lTmpBaseObject in lInternalFoil.BaseObjectList) {
                            lBaseObject = (BaseObject)lTmpBaseObject;
                            BViewPoint lBViewPoint = lBaseObject as BViewPoint;
                            // Only BViewPoint objects are listed, in the order of the foil's
                            // object list, each shown by its object name with the object itself as
                            // the data value.
                            if (lBViewPoint != (BViewPoint)null) {
                                ValueListItem lValueListItem = new ValueListItem();
                                lValueListItem.DataValue = lBViewPoint;
                                lValueListItem.DisplayText = lBViewPoint.Props.ObjectName;
                                lValueList.ValueListItems.Add(lValueListItem);
                            }
                        }
                        if (lTmpViewPointItem != null) {
                            cmbView3DViewPoint.SelectedItem = lTmpViewPointItem;
                        }
                    }
                }
                else {
                    // NO document present
                    ValueList lValueList = cmbView3DViewPoint.ValueList;
                    lValueList.ValueListItems.Clear();
                }

                // The text is reset to the tooltip in both branches, so no view point text from an
                // earlier document is left showing.
                cmbView3DViewPoint.Text = cmbView3DViewPoint.SharedProps.ToolTipText;
                UpdateModificationHowButtons(false);
            }
            finally {
                DisableEvents(eventEnabled);
            }
        }

        /// <summary>
        /// Update the Title bat with the actual view(Document) name
        /// </summary>
        public void UpdateTitleBar() {
            Document lDoc = Application.ActiveDocument;
            if (lDoc == null) {
                Text = VersionResources.Caption;
            }
            else {
                // A saved file name wins over the document name. A new document named Foil1 with
                // no file shows "Caption - Foil1".
                if (string.IsNullOrEmpty(lDoc.DocumentFileName))
                    Text = string.Format("{0} - {1}", VersionResources.Caption, lDoc.DocumentName);
                else {
                    Text = string.Format("{0} - {1}", VersionResources.Caption, lDoc.DocumentFileName);
                }
            }
        }

        /// <summary>
        /// Add tools for the Toolbox
        /// </summary>
        /// <param name="itemData"></param>
        public void AddToolboxItem(ToolboxItemData itemData) {
            // Only the first dock area of MainDockManager receives tools. A missing area or null item data
            // returns without logging anything.
            if (MainDockManager.DockAreas.Count == 0 || itemData == null) {
                return;
            }
            DockAreaPane dockArea = MainDockManager.DockAreas[0];
            if (dockArea != null && itemData.Control != null) {
                // A key already present is logged at Debug level and ignored, so calling this
                // twice with the same key adds only one pane.
                int index = ((DockableGroupPane)dockArea).Panes.IndexOf(itemData.Key);
                if (index >= 0) {
                    string logMessage = string.Format("Key {0} already exists.", itemData.Key);
                    Logging.Log(this, "AddToolboxItem", logMessage, LoggingType.Debug);
                    return;
                }
                int newImageIndex = -1;
                if (itemData.Image != null) {
                    // Magenta is the transparency colour for the added image. The index stays -1
                    // when there is no image, and the pane then keeps its default appearance.
                    newImageIndex = MainDockManager.ImageList.Images.Add(itemData.Image, Color.Magenta);
                }
                DockableControlPane dockableControlPane = new DockableControlPane(itemData.Key, itemData.Text, itemData.Control);
                if (newImageIndex >= 0) {
                    Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
                    appearance.Image = newImageIndex;
                    dockableControlPane.Settings.Appearance = appearance;
                }
                // The flyout is 195 wide, and -1 is passed as its height. The docked pane gets 177
                // by 455.
                dockableControlPane.FlyoutSize = new Size(195, -1);
                dockableControlPane.Size = new Size(177, 455);
                ((DockableGroupPane)dockArea).Panes.Add(dockableControlPane);
            }
        }

        /// <summary>
        /// Activate the Tool assign to the control
        /// </summary>
        /// <param name="control"></param>
        public void ActivateToolboxItem(Control control) {
            DockableControlPane retControl = null;
            DockAreaPane dockArea = MainDockManager.DockAreas[0];
            if (dockArea != null && control != null) {
                // The whole list is scanned, so if several panes hold the same control, the last
                // one wins.
                foreach (DockableControlPane pane in ((DockableGroupPane)dockArea).Panes) {
                    if (pane != null && ReferenceEquals(pane.Control, control)) {
                        retControl = pane;
                    }
                }
            }
            if (retControl != null) {
                (retControl).Activate();
            }
            else if (control != null) {
                // A control without a matching pane is only logged at Debug level. Nothing is
                // thrown.
                string logMessage = string.Format("ToolboxItem with {0} not found.", control);
                Logging.Log(this, "ActivateToolboxItem", logMessage, LoggingType.Debug);
            }
            else {
                string logMessage = "Delivered null reference.";
                Logging.Log(this, "ActivateToolboxItem", logMessage, LoggingType.Debug);
            }
        }

        /// <summary>
        /// Remove the tool from the Toolbox which assign to the control 
        /// </summary>
        /// <param name="control"></param>
        public void RemoveToolboxItem(Control control) {
            DockableControlPane retControl = null;
            DockAreaPane dockArea = MainDockManager.DockAreas[0];
            if (dockArea != null && control != null) {
                // Panes are matched by reference to their control, the same rule
                // ActivateToolboxItem uses. A control not found is left alone without logging.
                foreach (DockableControlPane pane in ((DockableGroupPane)dockArea).Panes) {
                    if (pane != null && ReferenceEquals(pane.Control, control)) {
                        retControl = pane;
                    }
                }
            }
            if (retControl != null) {
                ((DockableGroupPane)dockArea).Panes.Remove(retControl);
            }
        }

        public bool GetToolCheckedState(string toolKey) {
            // An empty key and a key that is missing or not a StateButtonTool both give false.
            if (string.IsNullOrEmpty(toolKey)) {
                return (false);
            }
            StateButtonTool lStateButtonTool = GetButton((ToolsCollectionBase)MainToolbarsManager.Tools, toolKey);
            return (lStateButtonTool != null) && (lStateButtonTool.Checked);
        }

        /// <summary>
        /// Gets / Sets the actual State of the Button or Combobox
        /// </summary>
        /// <param name="toolKey"></param>
        /// <param name="checkedState"></param>
        public void SetToolCheckedState(string toolKey, bool checkedState) {
            if (string.IsNullOrEmpty(toolKey)) {
                return;
            }

            // ToolClick is always set back to true in the finally block, not to any earlier state.
            try {
                //Event check is need, else a loop will be call
                MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);
                StateButtonTool lStateButtonTool = GetButton((ToolsCollectionBase)MainToolbarsManager.Tools, toolKey);
                if (lStateButtonTool != null) {
                    lStateButtonTool.Checked = checkedState;
                }
            }
            finally {
                //Enable for next time again
                MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true);
            }
        }

        public void CategoryAddTools(Brivelin.CyCore.PlugIn.CategoryToolsData categoryToolData) {
            bool eventEnabled = true;
            try {
                // Disable events while the tools are added
                eventEnabled = DisableEvents();
                // The category is stored under its ID before any button exists. The same entry is
                // later read by UpdateUI and CategoryUpdateTool.
                m_plugInCategories.Add(categoryToolData.CategoryID, categoryToolData);

                // The button key is the category ID as a string. UpdateUI relies on this when it
                // looks up categories in m_objPlugInToolbar.
                StateButtonTool lStateButtonTool = new StateButtonTool(categoryToolData.CategoryID.ToString());
                Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
                appearance.Image = categoryToolData.CategoryAndToolsImageList.Images[categoryToolData.CategoryImageIndex];
                lStateButtonTool.SharedProps.AppearancesSmall.Appearance.Image = appearance.Image;
                lStateButtonTool.SharedProps.Caption = categoryToolData.CategoryName;
                lStateButtonTool.SharedProps.CustomizerCaption = categoryToolData.CategoryName;
                // Main Category button, e.g. Shapes, ...
                MainToolbarsManager.Tools.Add(lStateButtonTool);
                // The button is placed in tlsWhatTools always, and in m_objPlugInToolbar only when m_objPlugInToolbar exists.
                tlsWhatTools.Tools.AddTool(lStateButtonTool.Key);
                if (m_objPlugInToolbar != null) {
                    m_objPlugInToolbar.Tools.AddTool(lStateButtonTool.Key);
                }
                ToolsDataList figureCategory = categoryToolData.CategoryTools;
                // A category without tools keeps its button. Returning here still runs the finally
                // block, so events are restored.
                if (figureCategory == null) {
                    return;
                }
                // isFirstTool is passed by reference so AddTool can clear it after the first tool;
                // the flag carries over from one tool in the category to the next.
                bool isFirstTool = true;
                foreach (ToolsData toolsData in figureCategory) {
                    AddPlugInTool(ref isFirstTool, categoryToolData.CategoryAndToolsImageList, toolsData);
                }
            }
            finally {
                DisableEvents(eventEnabled);
            }
        }

        /// <summary>
        /// Update one tool
        /// </summary>
        /// <param name="toolsData"></param>
        public void CategoryUpdateTool(ToolsData toolsData) {
            // A null argument is ignored. An ID found nowhere leaves lCategoryTools null, and no
            // button changes.
            if (toolsData == null) {
                return;
            }

            ToolsDataList lCategoryTools = null;
            foreach (Object lDataCategoryTool in m_plugInCategories.Values) {
                CategoryToolsData lMainCategoryToolData = lDataCategoryTool as CategoryToolsData;
                if (lMainCategoryToolData != null && lMainCategoryToolData.CategoryTools != null) {
                    // The search covers three levels: category tools, their SubOrHowTools, and one
                    // further SubOrHowTools level. lCategoryTools is set to the list that held the
                    // match and serves as the flag to leave every enclosing loop.
                    foreach (ToolsData lSubToolData in lMainCategoryToolData.CategoryTools) {
                        if (lSubToolData.ToolID.Equals(toolsData.ToolID)) {
                            lSubToolData.UpdateToolsData(toolsData);
                            lCategoryTools = lMainCategoryToolData.CategoryTools; // Break conditon for 1.
                            break;
                        }
                        foreach (ToolsData lSubSubToolData in lSubToolData.SubOrHowTools) {
                            if (lSubSubToolData.SubOrHowTools != null) {
                                foreach (ToolsData lSubSubSubToolData in lSubSubToolData.SubOrHowTools) {
                                    if (lSubSubSubToolData.ToolID.Equals(toolsData.ToolID)) {
                                        lSubSubSubToolData.UpdateToolsData(toolsData);
                                        lCategoryTools = lSubSubToolData.SubOrHowTools; // Break conditon for 2.
                                        break;
                                    }
                                }
                                if (lCategoryTools != null) // Break conditon for 1.
                                {
                                    break;
                                }
                            }
                            else {
                                if (lSubSubToolData.ToolID.Equals(toolsData.ToolID)) {
                                    lSubSubToolData.UpdateToolsData(toolsData);
                                    lCategoryTools = lSubToolData.SubOrHowTools; // Break conditon for 1.
                                    break;
                                }
                            }
                        }
                        if (lCategoryTools != null) // Break conditon for 1.
                        {
                            break;
                        }
                    }
                    if (lCategoryTools != null) // Break conditon for 0.
                    {
                        break;
                    }
                }
            }

            // Update state of the own tool and the previous tool if is SubOrHowTools = false
            if (lCategoryTools != null) {
                // A tool hidden by default is never shown as checked; the first entry of its list
                // takes the checked state instead.
                ToolsData lToolData = toolsData.IsHiddenByDefault ? lCategoryTools[0] : toolsData;
                foreach (ToolsData subToolData in lCategoryTools) {
                    if (subToolData != null && subToolData.IsHiddenByDefault == false) {
                        // Within that list, only the matching visible tool is checked and every
                        // other visible one is unchecked. Hidden entries and IDs that have no
                        // StateButtonTool in m_objHowToolbar are skipped.
                        StateButtonTool lStateButtonTool = (m_objHowToolbar.Tools[subToolData.ToolID.ToString()]) as StateButtonTool;
                        if (lStateButtonTool != null) {
                            lStateButtonTool.Checked = subToolData.ToolID.Equals(lToolData.ToolID);
                        }
                    }
                }
            }
        }
    }
}
