/*
 * Routes toolbar clicks to plug-in handlers by matching the clicked tool's Guid key against the
 * tree in m_plugInCategories. Each CategoryToolsData holds category tools, and their SubOrHowTools
 * nest two more levels below them. Right clicks only dispatch right-click handlers, or call
 * PlugInTool_OnDocumentLoaded when a matched tool has none, and do not touch toolbar visibility
 * here. Left clicks either swap the visible tools on m_objWhatToolbar for a category, or reveal a
 * tool's children on m_objHowToolbar and fire the handlers of the checked ones, then the clicked
 * level's own handler. Visibility changes are bracketed by BeginToolbarUpdate and
 * EndToolbarUpdate. Every handler, left or right, is invoked through
 * PlugInTool_OnDocumentRightClicked with the active view, a parent id, the category and a
 * ToolsData.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCatalog;
using Brivelin.CyDocMan;
using Brivelin.CyVisu;

namespace Brivelin.CyApp
{
    public partial class MDIParent : Form, IMDIParent//Form Implementierung IMDIParent Interface
    {
        /// <summary>
        /// Handles a toolbar tool click. A right click runs only right-click handlers and always
        /// returns before the left-click logic. A left click tries, in order: a category key in m_plugInCategories,
        /// then a category tool, sub tool or how tool found by searching every category. The tool
        /// key must parse as a Guid, or nothing happens.
        /// </summary>
        private void RoutePlugInToolClick(ToolBase tool, MouseButtons button)
        {
            // A null tool is ignored silently, before any parsing or message box.
            if (tool == null)
            {
                return;
            }
            // The toolbar is only read on the right-click path, where its Key ("What" or "How")
            // picks which level of the tree is searched. When the owner is not an UltraToolbar it
            // stays null, and only the category lookup runs.
            UltraToolbar toolbar = tool.Owner as UltraToolbar;
            // The view is null when no MDI child is active or the active child does not implement
            // IView. It is passed on to handlers unchecked.
            IView view = ActiveMdiChild as IView; //Ansicht

            Guid toolId;
            try
            {
                // The string constructor accepts several Guid formats, with or without braces and
                // in any letter case. The toolbar lookups below, however, key on
                // ToolID.ToString(), the lowercase hyphenated form.
                toolId = new Guid(tool.Key);
            }
            catch (FormatException formatException)
            {
                // An unparsable key shows the parser's message to the user and dispatches nothing.
                MessageBox.Show(formatException.Message);
                return;
            }
            catch (Exception exception)
            {
                // This catches the constructor's other exceptions, such as ArgumentNullException
                // for a null key, with the same result: a message box and no dispatch.
                MessageBox.Show(exception.Message);
                return;
            }

            // These four variables hold the search result. category is reassigned by every loop
            // below, so after a failed search it holds the last enumerated entry rather than null.
            CategoryToolsData category = null;
            ToolsData categoryTool = null;
            ToolsData subTool = null;
            ToolsData howTool = null;

            // The right-click branch always ends in a return, so none of the left-click visibility
            // logic runs for it.
            if (button == MouseButtons.Right)
            {
                // The id is tried first as a category key. A category match returns whether or not
                // a right-click handler exists.
                category = m_plugInCategories[toolId] as CategoryToolsData;
                if (category != null)
                {
                    if (category.CategoryToolRightClickHandler != null)
                    {
                        // A category has no parent and is not itself a ToolsData, so Guid.Empty
                        // and a null tool are passed.
                        this.PlugInTool_OnDocumentRightClicked(category.CategoryToolRightClickHandler, view, Guid.Empty, category, (ToolsData)null);
                    }
                    return;
                }

                // check which menu was clicked
                if (toolbar != null && toolbar.Key == "What")
                {
                    #region Menüleiste: Was

                    // find all the tool data with ids equal to the one clicked
                    foreach (DictionaryEntry whatEntry in m_plugInCategories)
                    {
                        // Tools on the What toolbar are direct children of a category, so only the
                        // first level of each category is searched.
                        category = whatEntry.Value as CategoryToolsData;
                        if (category != null && category.CategoryTools != null)
                        {
                            // Only direct children of a category are matched here. The first
                            // category that holds the id wins, so duplicate ids across categories
                            // resolve by m_plugInCategories's enumeration order.
                            categoryTool = category.CategoryTools[toolId];
                            if (categoryTool != null)
                            {
                                // Direct and drop-down tools act on themselves. A right-click
                                // handler takes precedence, and only without one is the tool
                                // handed to PlugInTool_OnDocumentLoaded.
                                if (categoryTool.ToolType == ToolsData.TypeOfTool.DirectTool || categoryTool.ToolType == ToolsData.TypeOfTool.DropDownTool)
                                {
                                    if (categoryTool.ToolRightClickHandler != null)
                                    {
                                        this.PlugInTool_OnDocumentRightClicked(categoryTool.ToolRightClickHandler, view, Guid.Empty, category, categoryTool);
                                    }
                                    else
                                    {
                                        this.PlugInTool_OnDocumentLoaded(categoryTool, category);
                                    }
                                    return;
                                }
                                // For a submenu, the target is its currently checked item, not the
                                // submenu. A matched tool of any other type leaves the search
                                // going on to later categories.
                                if (categoryTool.ToolType == ToolsData.TypeOfTool.SubMenuTool)
                                {
                                    PopupMenuTool whatPopup = tool as PopupMenuTool;
                                    // Only a PopupMenuTool can carry the checked item, so any
                                    // other tool ends the click here.
                                    if (whatPopup == null)
                                    {
                                        return;
                                    }
                                    foreach (ToolBase whatItem in whatPopup.Tools)
                                    {
                                        StateButtonTool whatButton = whatItem as StateButtonTool;
                                        // Checked state buttons are tried in order. One whose key
                                        // maps to no sub tool lets the loop move on to later
                                        // buttons and then later categories.
                                        if (whatButton != null && whatButton.Checked == true)
                                        {
                                            Guid selectedId;
                                            try
                                            {
                                                selectedId = new Guid(whatButton.Key);
                                            }
                                            catch (Exception parseException)
                                            {
                                                // A checked item with an unparsable key logs under
                                                // "CategoryToolClick" and ends the whole click. The
                                                // left-click ribbon path below instead logs and
                                                // keeps looking.
                                                Logging.Log(this, "CategoryToolClick", parseException.Message, LoggingType.Error);
                                                return;
                                            }
                                            // With no registered children subTool stays null, and
                                            // the search continues.
                                            subTool = categoryTool.SubOrHowTools == null ? null : categoryTool.SubOrHowTools[selectedId];
                                            if (subTool != null)
                                            {
                                                if (subTool.ToolRightClickHandler != null)
                                                {
                                                    this.PlugInTool_OnDocumentRightClicked(subTool.ToolRightClickHandler, view, Guid.Empty, category, subTool);
                                                }
                                                else
                                                {
                                                    this.PlugInTool_OnDocumentLoaded(subTool, category);
                                                }
                                                // The click is consumed only when a sub tool
                                                // matched; otherwise the outer loops continue.
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    #endregion
                }
                else if (toolbar != null && toolbar.Key == "How")
                {
                    #region Menüleiste: Wie

                    // find all tool data with category ids equal to the one clicked
                    foreach (DictionaryEntry howEntry in m_plugInCategories)
                    {
                        // How-toolbar tools are children or grandchildren of category tools, so
                        // this walks two levels below every category tool. Category tools
                        // themselves are never matched here.
                        category = howEntry.Value as CategoryToolsData;
                        if (category != null && category.CategoryTools != null)
                        {
                            foreach (ToolsData parentTool in category.CategoryTools)
                            {
                                if (parentTool != null && parentTool.SubOrHowTools != null)
                                {
                                    foreach (ToolsData childTool in parentTool.SubOrHowTools)
                                    {
                                        if (childTool != null)
                                        {
                                            if (childTool.ToolID == toolId)
                                            {
                                                if (childTool.ToolRightClickHandler != null)
                                                {
                                                    // A child match passes its parent category tool's id
                                                    // as the parent id, together with the child.
                                                    this.PlugInTool_OnDocumentRightClicked(childTool.ToolRightClickHandler, view, parentTool.ToolID, category, childTool);
                                                }
                                                else
                                                {
                                                    this.PlugInTool_OnDocumentLoaded(childTool, category);
                                                }
                                                // The first match in enumeration order wins. Later
                                                // categories holding the same id are never reached.
                                                return;
                                            }

                                            if (childTool.SubOrHowTools != null)
                                            {
                                                foreach (ToolsData grandChildTool in childTool.SubOrHowTools)
                                                {
                                                    if (grandChildTool != null && grandChildTool.ToolID == toolId)
                                                    {
                                                        if (grandChildTool.ToolRightClickHandler != null)
                                                        {
                                                            // A grandchild match passes the child's id as the
                                                            // parent id.
                                                            this.PlugInTool_OnDocumentRightClicked(grandChildTool.ToolRightClickHandler, view, childTool.ToolID, category, childTool);
                                                        }
                                                        else
                                                        {
                                                            this.PlugInTool_OnDocumentLoaded(grandChildTool, category);
                                                        }
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    #endregion
                }

                // Right clicks that match nothing, or whose toolbar is neither What nor How, end
                // here with no effect.
                return;
            }

            // A left click first tries the id as a category key, as the right-click path does.
            category = m_plugInCategories[toolId] as CategoryToolsData;
            if (category != null)
            {
                #region Kategorie

                // Defaults to true so the finally block has a value to restore even if BeginToolbarUpdate() itself
                // throws.
                bool categoryState = true;
                try
                {
                    // BeginToolbarUpdate() returns a state that EndToolbarUpdate(bool) restores in finally, so the toggles below
                    // are bracketed even when one throws.
                    categoryState = BeginToolbarUpdate();

                    // reset current visible state
                    foreach (object visibleItem in m_shownCategoryTools)
                    {
                        ToolBase visibleTool = visibleItem as ToolBase;
                        if (visibleTool != null)
                        {
                            // Previously shown tools are hidden through InstanceProps only; their
                            // SharedProps.Enabled is left as it was.
                            visibleTool.InstanceProps.Visible = DefaultableBoolean.False;
                        }
                    }
                    // Clearing keeps m_shownCategoryTools equal to exactly the tools shown for the
                    // current category, so the next category click hides only those.
                    m_shownCategoryTools.Clear();

                    // show the tools in the current category data
                    foreach (ToolsData shownData in category.CategoryTools)
                    {
                        // Toolbar tools are keyed by the Guid's default string form. This must
                        // match how the tools were created in m_objWhatToolbar, or the tool is skipped.
                        ToolBase shownTool = m_objWhatToolbar.Tools[shownData.ToolID.ToString()];
                        if (shownTool != null)
                        {
                            shownTool.InstanceProps.Visible = DefaultableBoolean.True;
                            shownTool.SharedProps.Enabled = true;
                            m_shownCategoryTools.Add(shownTool);
                        }
                    }
                }
                catch (Exception categoryException)
                {
                    Logging.Log(this, categoryException);
                }
                finally
                {
                    EndToolbarUpdate(categoryState);
                }

                // raise category click event
                if (category.CategoryToolClickHandler != null)
                {
                    // Left-click category handlers also go through
                    // PlugInTool_OnDocumentRightClicked, with no parent id and no tool.
                    this.PlugInTool_OnDocumentRightClicked(category.CategoryToolClickHandler, view, Guid.Empty, category, (ToolsData)null);
                }

                // This runs after every category click, including one whose toolbar update failed
                // and was only logged.
                SetSelectionMode(false);

                #endregion

                return;
            }

            #region Werkzeuge

            // Finds the clicked id at three depths: category tool, sub tool (child of a category
            // tool) or how tool (grandchild). categoryTool is set at every depth, subTool at depth
            // two and three, howTool only at depth three. The first match in m_plugInCategories order wins.
            foreach (DictionaryEntry searchEntry in m_plugInCategories)
            {
                category = searchEntry.Value as CategoryToolsData;
                if (category != null && category.CategoryTools != null)
                {
                    categoryTool = category.CategoryTools[toolId];
                    if (categoryTool != null)
                    {
                        break;
                    }

                    // Entries of CategoryTools and SubOrHowTools must be non-null at this point,
                    // because they are dereferenced without a check and a null entry throws out of
                    // the method.
                    foreach (ToolsData candidate in category.CategoryTools)
                    {
                        if (candidate.SubOrHowTools != null)
                        {
                            // subTool and howTool are overwritten on each candidate. A miss
                            // therefore leaves them null rather than keeping an earlier value.
                            subTool = candidate.SubOrHowTools[toolId];
                            if (subTool != null)
                            {
                                categoryTool = candidate;
                                break;
                            }

                            foreach (ToolsData subCandidate in candidate.SubOrHowTools)
                            {
                                if (subCandidate.SubOrHowTools != null)
                                {
                                    howTool = subCandidate.SubOrHowTools[toolId];
                                    if (howTool != null)
                                    {
                                        categoryTool = candidate;
                                        subTool = subCandidate;
                                        break;
                                    }
                                }
                            }
                            // Example: the clicked id is a grandchild G of child S of category
                            // tool C. The innermost lookup finds G, sets categoryTool to C and
                            // subTool to S, and breaks. This check then leaves the candidate loop,
                            // and the subTool check below leaves the category loop.
                            if (categoryTool != null && subTool != null && howTool != null)
                            {
                                break;
                            }
                        }
                    }
                    // A depth-two match also leaves through here, with howTool still null.
                    if (subTool != null)
                    {
                        break;
                    }
                }
            }

            // Priority runs how tool, then sub tool, then category tool. Each branch returns, so
            // at most one runs, and a click matching nothing does nothing.
            if (howTool != null)
            {
                // raise category tools click event
                if (howTool.ToolClickHandler != null)
                {
                    // The parent id is the currently checked item of the category tool's popup in
                    // m_objWhatToolbar, not necessarily subTool. It stays Guid.Empty when no item
                    // is checked or the tool is not a popup.
                    Guid howParentId = Guid.Empty;
                    if (categoryTool != null)
                    {
                        PopupMenuTool howPopup = m_objWhatToolbar.Tools[categoryTool.ToolID.ToString()] as PopupMenuTool;
                        if (howPopup != null)
                        {
                            foreach (ToolBase howItem in howPopup.Tools)
                            {
                                StateButtonTool howButton = howItem as StateButtonTool;
                                if (howButton != null)
                                {
                                    if (howButton.Checked == true)
                                    {
                                        // This parse has no try around it. A checked item whose
                                        // key is not a Guid throws out of the method.
                                        howParentId = new Guid(howButton.Key);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (subTool != null)
                    {
                        howParentId = subTool.ToolID;
                    }
                    // The ToolsData passed is the how tool's parent subTool, not howTool. A
                    // how-tool click changes no toolbar visibility.
                    this.PlugInTool_OnDocumentRightClicked(howTool.ToolClickHandler, view, howParentId, category, subTool);
                }

                // A how tool without a click handler is still consumed here, and no other level is
                // tried.
                return;
            }

            if (subTool != null)
            {
                // Shows the sub tool's children that are not hidden by default in m_objHowToolbar and records
                // them in m_listInfoMeasure. Then it runs the handlers of the children whose state buttons are
                // checked. Tools hidden by default are never shown here and their handlers never
                // run.
                if (subTool.SubOrHowTools != null)
                {
                    bool subState = true;
                    try
                    {
                        subState = BeginToolbarUpdate();
                        // RestoreToolbarVisibilities runs before the new children are shown: it hides the tools
                        // SetVisibility showed before, so they are not hidden here as m_shownCategoryTools is above.
                        RestoreToolbarVisibilities();

                        // reset current visible state
                        foreach (ToolsData subData in subTool.SubOrHowTools)
                        {
                            if (subData != null && subData.IsHiddenByDefault == false)
                            {
                                ToolBase subToolbarTool = m_objHowToolbar.Tools[subData.ToolID.ToString()];
                                if (subToolbarTool != null)
                                {
                                    subToolbarTool.InstanceProps.Visible = DefaultableBoolean.True;
                                    subToolbarTool.SharedProps.Enabled = true;
                                    m_listInfoMeasure.Add(subToolbarTool);
                                }
                            }
                        }
                    }
                    catch (Exception subException)
                    {
                        Logging.Log(this, subException);
                    }
                    finally
                    {
                        // The child handlers below run only after the toolbar update is closed.
                        EndToolbarUpdate(subState);
                    }

                    // find the clicked sub/how tools, and call their associated click handler function
                    foreach (ToolsData clickedData in subTool.SubOrHowTools)
                    {
                        if (clickedData != null && clickedData.IsHiddenByDefault == false)
                        {
                            StateButtonTool clickedButton = m_objHowToolbar.Tools[clickedData.ToolID.ToString()] as StateButtonTool;
                            // A child fires only if it exists on m_objHowToolbar as a
                            // StateButtonTool, is checked, and has a click handler. Every checked
                            // child fires, not just the first.
                            if (clickedButton != null && clickedButton.Checked == true && clickedData.ToolClickHandler != null)
                            {
                                Guid subParentId = Guid.Empty;
                                if (categoryTool != null)
                                {
                                    PopupMenuTool subPopup = m_objWhatToolbar.Tools[categoryTool.ToolID.ToString()] as PopupMenuTool;
                                    if (subPopup != null)
                                    {
                                        foreach (ToolBase subItem in subPopup.Tools)
                                        {
                                            StateButtonTool subButton = subItem as StateButtonTool;
                                            if (subButton != null)
                                            {
                                                if (subButton.Checked == true)
                                                {
                                                    subParentId = new Guid(subButton.Key);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (subTool != null)
                                {
                                    subParentId = subTool.ToolID;
                                }
                                // The parent id is found as in the how-tool branch. The ToolsData
                                // passed is subTool, not the child whose handler runs.
                                this.PlugInTool_OnDocumentRightClicked(clickedData.ToolClickHandler, view, subParentId, category, subTool);
                            }
                        }
                    }
                }

                // The sub tool's own handler runs last, after its children's, with the category
                // tool's id as the parent.
                if (subTool.ToolClickHandler != null)
                {
                    Guid categoryToolId = categoryTool != null ? categoryTool.ToolID : Guid.Empty;
                    this.PlugInTool_OnDocumentRightClicked(subTool.ToolClickHandler, view, categoryToolId, category, subTool);
                }

                return;
            }

            // Only a direct category-tool match reaches this point, since deeper matches returned
            // above.
            if (categoryTool != null)
            {
                // Example: a key that parses to the same Guid but is written with braces or
                // uppercase fails this string comparison. The click then skips the checked-item
                // handling and takes the general path below.
                if (subTool == null && categoryTool.ToolType == ToolsData.TypeOfTool.SubMenuTool &&
                    categoryTool.ToolID.ToString() == tool.Key && categoryTool.SubOrHowTools != null)
                {
                    // new Guid() is Guid.Empty. If no item is checked, or every checked key fails
                    // to parse, the lookup below uses Guid.Empty.
                    Guid selectedSubId = new Guid();
                    PopupMenuTool ribbonPopup = tool as PopupMenuTool;
                    if (ribbonPopup != null)
                    {
                        foreach (ToolBase ribbonItem in ribbonPopup.Tools)
                        {
                            StateButtonTool ribbonButton = ribbonItem as StateButtonTool;
                            if (ribbonButton != null)
                            {
                                if (ribbonButton.Checked == true)
                                {
                                    try
                                    {
                                        selectedSubId = new Guid(ribbonButton.Key);
                                        break;
                                    }
                                    catch (Exception ribbonParseException)
                                    {
                                        // A bad key is logged and the loop moves on to the next
                                        // checked item.
                                        Logging.Log(this, ribbonParseException);
                                    }
                                }
                            }
                        }
                    }
                    // The selected child becomes subTool. The steps that follow mirror the
                    // sub-tool branch above: reveal its children, fire the checked ones, then its
                    // own handler.
                    subTool = categoryTool.SubOrHowTools[selectedSubId];
                    if (subTool != null && subTool.SubOrHowTools != null)
                    {
                        bool ribbonState = true;
                        try
                        {
                            ribbonState = BeginToolbarUpdate();
                            RestoreToolbarVisibilities();

                            // reset current visible state
                            foreach (ToolsData ribbonData in subTool.SubOrHowTools)
                            {
                                if (ribbonData != null && ribbonData.IsHiddenByDefault == false)
                                {
                                    ToolBase ribbonToolbarTool = m_objHowToolbar.Tools[ribbonData.ToolID.ToString()];
                                    if (ribbonToolbarTool != null)
                                    {
                                        ribbonToolbarTool.InstanceProps.Visible = DefaultableBoolean.True;
                                        ribbonToolbarTool.SharedProps.Enabled = true;
                                        m_listInfoMeasure.Add(ribbonToolbarTool);
                                    }
                                }
                            }
                        }
                        catch (Exception ribbonException)
                        {
                            Logging.Log(this, ribbonException);
                        }
                        finally
                        {
                            EndToolbarUpdate(ribbonState);
                        }

                        // find the clicked sub/how tools, and call their associated click handler function
                        foreach (ToolsData ribbonClickedData in subTool.SubOrHowTools)
                        {
                            if (ribbonClickedData != null && ribbonClickedData.IsHiddenByDefault == false)
                            {
                                // Each child's dispatch has its own try, so one failing handler is
                                // logged and the remaining children still run.
                                try
                                {
                                    StateButtonTool ribbonClickedButton = m_objHowToolbar.Tools[ribbonClickedData.ToolID.ToString()] as StateButtonTool;
                                    if (ribbonClickedButton != null && ribbonClickedButton.Checked == true && ribbonClickedData.ToolClickHandler != null)
                                    {
                                        Guid ribbonParentId = Guid.Empty;
                                        if (categoryTool != null)
                                        {
                                            PopupMenuTool parentPopup = m_objWhatToolbar.Tools[categoryTool.ToolID.ToString()] as PopupMenuTool;
                                            if (parentPopup != null)
                                            {
                                                foreach (ToolBase parentItem in parentPopup.Tools)
                                                {
                                                    StateButtonTool parentButton = parentItem as StateButtonTool;
                                                    if (parentButton != null)
                                                    {
                                                        if (parentButton.Checked == true)
                                                        {
                                                            ribbonParentId = new Guid(parentButton.Key);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (subTool != null)
                                        {
                                            ribbonParentId = subTool.ToolID;
                                        }
                                        this.PlugInTool_OnDocumentRightClicked(ribbonClickedData.ToolClickHandler, view, ribbonParentId, category, subTool);
                                    }
                                }
                                catch (Exception ribbonClickException)
                                {
                                    Logging.Log(this, "CategoryToolClick", ribbonClickException.Message, LoggingType.Error);
                                }
                            }
                        }
                    }

                    // When no checked sub tool resolves, control falls through and the submenu is
                    // handled like any other category tool below.
                    if (subTool != null)
                    {
                        if (subTool.ToolClickHandler != null)
                        {
                            Guid ribbonCategoryToolId = categoryTool != null ? categoryTool.ToolID : Guid.Empty;
                            this.PlugInTool_OnDocumentRightClicked(subTool.ToolClickHandler, view, ribbonCategoryToolId, category, subTool);
                        }
                        return;
                    }
                }

                // The category tool's own children are shown on m_objHowToolbar and their checked
                // handlers fired, following the same pattern as the sub-tool branches.
                if (categoryTool.SubOrHowTools != null)
                {
                    bool toolState = true;
                    try
                    {
                        toolState = BeginToolbarUpdate();
                        RestoreToolbarVisibilities();

                        // reset current visible state
                        foreach (ToolsData toolData in categoryTool.SubOrHowTools)
                        {
                            if (toolData != null && toolData.IsHiddenByDefault == false)
                            {
                                ToolBase toolbarTool = m_objHowToolbar.Tools[toolData.ToolID.ToString()];
                                if (toolbarTool != null)
                                {
                                    toolbarTool.InstanceProps.Visible = DefaultableBoolean.True;
                                    toolbarTool.SharedProps.Enabled = true;
                                    m_listInfoMeasure.Add(toolbarTool);
                                }
                            }
                        }
                    }
                    catch (Exception toolException)
                    {
                        Logging.Log(this, toolException);
                    }
                    finally
                    {
                        EndToolbarUpdate(toolState);
                    }

                    // find the clicked sub/how tools, and call their associated click handler function
                    foreach (ToolsData clickedToolData in categoryTool.SubOrHowTools)
                    {
                        if (clickedToolData != null && clickedToolData.IsHiddenByDefault == false)
                        {
                            try
                            {
                                StateButtonTool clickedToolButton = m_objHowToolbar.Tools[clickedToolData.ToolID.ToString()] as StateButtonTool;
                                if (clickedToolButton != null && clickedToolButton.Checked == true && clickedToolData.ToolClickHandler != null)
                                {
                                    Guid parentToolId = Guid.Empty;
                                    if (categoryTool != null)
                                    {
                                        // The string round trip yields the same Guid as
                                        // categoryTool.ToolID. Unlike the sub-tool paths, the
                                        // parent id here is the category tool itself, and the
                                        // ToolsData passed is the clicked child.
                                        parentToolId = new Guid(categoryTool.ToolID.ToString());
                                    }
                                    this.PlugInTool_OnDocumentRightClicked(clickedToolData.ToolClickHandler, view, parentToolId, category, clickedToolData);
                                }
                            }
                            catch (Exception clickException)
                            {
                                Logging.Log(this, clickException);
                            }
                        }
                    }
                }

                // The category tool's own handler runs last, with Guid.Empty and the tool itself.
                // It runs whether or not the tool had children.
                if (categoryTool.ToolClickHandler != null)
                {
                    this.PlugInTool_OnDocumentRightClicked(categoryTool.ToolClickHandler, view, Guid.Empty, category, categoryTool);
                }
            }

            #endregion
        }
    }
}
