using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.IO;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore
{
    /// <summary>
    /// Interface for access from plug-ins to the application's main frame (MDI parent form).
    /// </summary>
    public interface IMDIParent : System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Gets or sets the status text displayed in the parent's status pane.
        /// </summary>
        string StatusText { get; set; }

        /// <summary>
        /// Gets or sets the coordinate displayed in the parent's status pane. If this
        /// coordinate is empty, "no info" is shown.
        /// </summary>
        string StatusCoord { get; set; }

        /// <summary>
        /// Gets a reference to a PrintDocument. This object is used for printing.
        /// </summary>
        CyCore.Printing.PrintDocument PrintDocument { get; }

        /// <summary>
        /// Indicates whether the application is in the process of shutting down.
        /// </summary>
        bool IsApplicationClosing { get; }

        /// <summary>
        /// Updates the status of the application's GUI.
        /// </summary>
        void UpdateUI();

        /// <summary>
        /// Updates the status of the application's GUI to match the document status.
        /// </summary>
        void UpdateDocumentUI();

        /// <summary>
        /// Updates the application's title bar to match the current document.
        /// </summary>
        void UpdateTitleBar();

        /// <summary>
        /// Adds a context menu item at the HotTrackMenu toolbox. This method is only used by the viewport manager.
        /// </summary>
        /// <param name="itemData">Toolbox item data.</param>
        void AddToolboxItem(ToolboxItemData itemData);

        /// <summary>
        /// Activates a toolbox item of the HotTrackMenu.
        /// </summary>
        /// <param name="control">Tool of a graphics view or the application's main script form.</param>
        void ActivateToolboxItem(Control control);

        /// <summary>
        /// Removes a tool from the HotTrackMenu.
        /// </summary>
        /// <param name="control">Control of a graphics view or the application's main script form.</param>
        void RemoveToolboxItem(Control control);

        /// <summary>
        /// Gets the checked state of a toolbar tool.
        /// </summary>
        /// <param name="toolKey">Tool key.</param>
        /// <returns>True, when the return value is not a null reference and the tool is checked; otherwise, false.</returns>
        bool GetToolCheckedState(string toolKey);

        /// <summary>
        /// Sets the checked state of a toolbar tool.
        /// </summary>
        /// <param name="toolKey">Tool key.</param>
        /// <param name="checkedState">Checked state.</param>
        void SetToolCheckedState(string toolKey, bool checkedState);

        /// <summary>
        /// Method to add tools to the list of tools related to CategoryAdd.
        /// </summary>
        /// <param name="categoryToolData">Category, and list of tools to add.</param>
        void CategoryAddTools(CategoryToolsData categoryToolData);

        /// <summary>
        /// Method to update an existing tool related to CategoryAdd. The procedure also
        /// activates the corresponding control in the application's GUI.
        /// </summary>
        /// <param name="toolsData">A reference to tool to update.</param>
        void CategoryUpdateTool(ToolsData toolsData);

        /// <summary>
        /// Method to add a new tool related to CategoryAdd.
        /// </summary>
        /// <param name="categoryID">The category ID.</param>
        /// <param name="parentToolID">The parent tool ID.</param>
        /// <param name="toolImages">The tool images.</param>
        /// <param name="toolData">The tool data.</param>
        void CategoryAddTool(Guid categoryID, Guid parentToolID, ImageList toolImages, ToolsData toolData);

        /// <summary>
        /// Enables or desables a toolbar tool
        /// </summary>
        /// <param name="guid">The GUID of the tool.</param>
        /// <param name="enable">When true, the tool is enabled; otherwise, it is disabled.</param>
        void CategoryEnableTool(Guid guid, bool enable);

        /// <summary>
        /// Adds a temporary HOW button to the HOWBuild dialog.
        /// </summary>
        /// <param name="buttonDescriptor">Button descriptor.</param>
        void AddTemporaryHowButton(ButtonDescriptor buttonDescriptor);

        /// <summary>
        /// Removes a temporary HOW button from the HOWBuild dialog.
        /// </summary>
        /// <param name="guid">Toolbar ID.</param>
        void RemoveTemporaryHowButton(Guid guid);

        /// <summary>
        /// Updates the HOW buttons of the modification dialog.
        /// </summary>
        /// <param name="updateToolbarsManager">When true, the toolbars manager is updated too.</param>
        void UpdateModificationHowButtons(bool updateToolbarsManager);

        /// <summary>
        /// Sets the active editing mode to selection mode.
        /// </summary>
        /// <param name="updateToolbarsManager">When true, the toolbars manager is updated too.</param>
        void SetSelectionMode(bool updateToolbarsManager);

        /// <summary>
        /// Adds a new entry to the plugInMenu menubar menu.
        /// </summary>
        /// <param name="menuEntry">Menu entry.</param>
        void AddPlugInMenuEntry(PlugInMenuEntry menuEntry);

        /// <summary>
        /// Adds an images to the imagelist of the plug-in menu entries.
        /// </summary>
        /// <param name="menuImage">Image of the menu entry.</param>
        /// <param name="transparentColor">Transparent color of the image.</param>
        /// <returns>Image-index of the plug-in image.</returns>
        int AddPlugInMenuImage(Image menuImage, Color transparentColor);

        /// <summary>
        /// Adds an entry to the modification toolbar. The list of entries is used to
        /// assemble a HOW Build tree at the application's control pane.
        /// </summary>
        /// <param name="categoryName">Name of the HOW category.</param>
        /// <param name="categoryImageIndex">Image-index of the HOW category.</param>
        /// <param name="categoryImages">ImageList of the HOW category image.</param>
        /// <param name="tool">Tool data.</param>
        void ModificationToolbarAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool);

        /// <summary>
        /// Activates a modification toolbar category in the application's GUI.
        /// </summary>
        /// <param name="categoryName">Name of the HOW category.</param>
        void ModificationToolbarSelectCategory(string categoryName);

        /// <summary>
        /// Adds tools to an external toolbar. The call will fail, when the toolbar refers
        /// to a non-plug-in tool bar.
        /// </summary>
        /// <param name="toolbarToolsData">Description of the tools.</param>
        void ToolbarAddTools(ToolbarToolsData toolbarToolsData);

        /// <summary>
        /// Adds a tool to an external toolbar. The call will fail, when the toolbar refers
        /// to a non-plug-in tool bar.
        /// </summary>
        /// <param name="toolBar">Toolbar ID.</param>
        /// <param name="toolImages">The tool images.</param>
        /// <param name="toolDescriptor">The tool descriptor.</param>
        /// <param name="position">The tool position.</param>
        void ToolbarAddTool(ApplicationToolbars toolBar, List<Image> toolImages, ToolsData toolDescriptor, int position);

        /// <summary>
        /// Adds existing tools to an external toolbar. The call will fail, when the toolbar refers
        /// to a non-plug-in tool bar.
        /// </summary>
        /// <param name="toolkeys">Tool keys of the tools to add to the toolbar.</param>
        /// <param name="toolbar">Toolbar to add the toolbar tools to.</param>
        void ToolbarAddExistingTools(List<string> toolkeys, ApplicationToolbars toolbar);

        /// <summary>
        /// Removes a tool from an external toolbar. The call will fail, when the toolbar refers
        /// to a non-plug-in tool bar or the tool is not a plug-in tool.
        /// </summary>
        /// <param name="toolBar">Toolbar ID.</param>
        /// <param name="toolGuid">The tool global unique ID.</param>
        void ToolbarRemoveTool(ApplicationToolbars toolBar, Guid toolGuid);

        /// <summary>
        /// Enables or disables an existing toolbar tool. The call will fail, when the toolbar refers
        /// to a non-plug-in tool bar or the tool is not a plug-in tool.
        /// </summary>
        /// <param name="toolBar">Toolbar ID.</param>
        /// <param name="toolGuid">The tool global unique ID.</param>
        /// <param name="enable">When true, the tool is enabled; otherwise it is disabled.</param>
        void ToolbarEnableTool(ApplicationToolbars toolBar, Guid toolGuid, bool enable);

        /// <summary>
        /// Sets the visibility of plug-in toolbars.
        /// </summary>
        /// <param name="toolbar">Toolbar type. This method works only for plug-in toolbars.</param>
        /// <param name="visible">Visible state of the editing block toolbar. When true, show toolbar; otherwise hide toolbar.</param>
        /// <param name="checkUserSettings">When true, the call is ignored, when the user settings state that the toolbar should not be visible.</param>
        void ToolbarSetVisibility(ApplicationToolbars toolbar, bool visible, bool checkUserSettings);

        /// <summary>
        /// Method to invokethe click event of a specified tool.
        /// </summary>
        /// <param name="toolKey">Tool key.</param>
        void InvokeToolClickEvent(string toolKey);

        /// <summary>
        /// Adds a menu to the top of the application's main form.
        /// </summary>
        /// <param name="menuID">ID of the menu.</param>
        /// <param name="menuText">Text of the menu entry.</param>
        /// <param name="menuImage">Image of the main menu column.</param>
        void PlugInMenubarAddMenu(Guid menuID, string menuText, Image menuImage);

        /// <summary>
        /// Removes a menu from top of the application's main form.
        /// </summary>
        /// <param name="menuID">ID of the plug-in.</param>
        void PlugInMenubarRemoveMenu(Guid menuID);

        /// <summary>
        /// Adds a set of entries to a menu in the plug-ins menu bar column.
        /// </summary>
        /// <param name="menuID">ID of the menu.</param>
        /// <param name="entryImages">Image list of the main menu entries.</param>
        /// <param name="menuEntryList">Collection of entries.</param>
        void PlugInMenubarAddMenuEntries(Guid menuID, ImageList entryImages, MenuEntryList menuEntryList);

        /// <summary>
        /// Removes an entry from a menu in the plug-ins menu bar column.
        /// </summary>
        /// <param name="menuID">ID of the menu.</param>
        /// <param name="menuEntryID">ID of the menu entry.</param>
        void PlugInMenubarRemoveEntry(Guid menuID, Guid menuEntryID);

        /// <summary>
        /// Enables or disables an entry of a menu in the plug-ins menu bar column.
        /// </summary>
        /// <param name="menuID">ID of the menu.</param>
        /// <param name="menuEntryID">ID of the menu entry.</param>
        /// <param name="enable">When true, enable entry, otherwise disable entry.</param>
        void PlugInMenubarEnableEntry(Guid menuID, Guid menuEntryID, bool enable);

        /// <summary>
        /// Method to create a view.
        /// </summary>
        /// <param name="document">The document to create the view for.</param>
        /// <param name="viewMan">The view manager object of the view.</param>
        /// <param name="activeFoil">The active foil of the view.</param>
        /// <param name="fullscreen">When true, a fullscreen window is created.</param>
        /// <returns>Created view.</returns>
        IView CreateView(Document document, ViewMan viewMan, BFoil activeFoil, bool fullscreen);

        /// <summary>
        /// Method to recreate a view.
        /// </summary>
        /// <param name="document">The document to recreate the view for.</param>
        /// <param name="viewMan">The view manager object to use for the view.</param>
        /// <param name="viewGuid">The view GUID.</param>
        /// <param name="formProps">The form properties to restore.</param>
        /// <param name="activeFoilGuid">The GUID of the active foil.</param>
        /// <param name="viewFoil">The foil collection to use for the view.</param>
        /// <returns>Recreated view.</returns>
        IView RecreateView(Document document, ViewMan viewMan, Guid viewGuid, CyFormProps formProps, Guid activeFoilGuid, BView viewFoil);

        /// <summary>
        /// Method to close a view.
        /// </summary>
        /// <param name="view">View to close.</param>
        void CloseView(IView view);

        /// <summary>
        /// Adds the custom view.
        /// </summary>
        /// <param name="childView">The child view.</param>
        void AddCustomView(CyBaseChild childView);

        /// <summary>
        /// Removes the custom view.
        /// </summary>
        /// <param name="childView">The child view.</param>
        void RemoveCustomView(CyBaseChild childView);

        /// <summary>
        /// Method to add an action to the undo-list.
        /// </summary>
        /// <param name="undoText">Text of the entry.</param>
        void AddToUndoListBox(string undoText);

        /// <summary>
        /// Method to add an action to the redo-list.
        /// </summary>
        /// <param name="redoText">Text of the entry.</param>
        void AddToRedoListBox(string redoText);

        /// <summary>
        /// Method to remove an action from the undo-list.
        /// </summary>
        /// <param name="index">Position of the entry.</param>
        void RemoveFromUndoListBox(int index);

        /// <summary>
        /// Method to remove an action from the redo-list.
        /// </summary>
        /// <param name="index">Position of the entry.</param>
        void RemoveFromRedoListBox(int index);

        /// <summary>
        /// Method to clear the undo-list.
        /// </summary>
        void ClearUndoListBox();

        /// <summary>
        /// Method to clear the redo-list.
        /// </summary>
        void ClearRedoListBox();

        /// <summary>
        /// Method to enable/disable the undo button.
        /// </summary>
        /// <param name="enabled">When trure, button is enabled, otherwise disabled</param>
        void EnableUndoButton(bool enabled);

        /// <summary>
        /// Method to enable/disable the redo button.
        /// </summary>
        /// <param name="enabled">When trure, button is enabled, otherwise disabled</param>
        void EnableRedoButton(bool enabled);

        /// <summary>
        /// Unpins the DockManager.
        /// </summary>
        void UnPinDockManager();
    }

    /// <summary>
    /// Interface to get the reference to a viewfoil.
    /// </summary>
    public interface IViewFoilProvider
    {
        /// <summary>
        /// Returns a reference to a viewfoil.
        /// </summary>
        /// <returns>Viewfoil.</returns>
        BView GetViewFoil();
    }

    /// <summary>
    /// Interface for access to view foils from within plug-ins.
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// Gets the view GUID.
        /// </summary>
        Guid ViewGuid { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is graphic view.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is graphic view; otherwise, <c>false</c>.
        /// </value>
        bool IsGraphicView { get; }

        /// <summary>
        /// Gets a reference to a document.
        /// </summary>
        Document Document { get; }

        /// <summary>
        /// Gets the active foil.
        /// </summary>
        BFoil ActiveFoil { get; }

        /// <summary>
        /// Gets a reference to a viewmap.
        /// </summary>
        IViewMap ViewMap { get; }

        /// <summary>
        /// Gets or sets the view's name.
        /// </summary>
        string ViewName { get; set; }

        /// <summary>
        /// Gets the view's form's position.
        /// </summary>
        ICyPersistFormProps FormProps { get; }

        /// <summary>
        /// Gets the view's form timer.
        /// </summary>
        Timer FormTimer { get; }

        /// <summary>
        /// Sets hook.
        /// </summary>
        ViewMapHookDelegate ViewMapHook { set; }
    }

    /// <summary>
    /// Method that hooks a viewmap with a function of the document's script.
    /// </summary>
    /// <returns>Hooked viewmap.</returns>
    public delegate IViewMap ViewMapHookDelegate();

    /// <summary>
    /// Enumeration to describe a redraw call.
    /// </summary>
    /// <remarks>The constants are listed in descending priority for processing. A "ClearCursor" call
    /// has a higher priority than a "RedrawAllObjects" call, because the latter redraws the cursor too.</remarks>
    public enum ViewUpdateReason
    {
        /// <summary>
        /// Restore view image and clear cursor. For implementation of ViewMan.CursorFloating, ViewMan.CursorZooming and ViewMan.CursorMoving situations.
        /// </summary>
        ClearCursor,
        /// <summary>
        /// Only draw the cursor, do not redraw anything else. Use outside an editing session.
        /// </summary>
        DrawCursor,
        /// <summary>
        /// Replace the cursor. For implementation of ViewMan.CursorZooming and ViewMan.CursorMoving situations.
        /// </summary>
        ReplaceCursor,
        /// <summary>
        /// Draws the cursor without restoring the viewport. Descendent draw processes have to worry about correct image backgrounds. This is the most common update reason inside editing tools.
        /// </summary>
        DrawOldCursor,
        /// <summary>
        /// Invalidates the view's drawing surface. Implicitly ignores all accumulated drawing requests.
        /// </summary>
        InvalidateView,
        Dirty = InvalidateView,
        /// <summary>
        /// Redraw all objects, including the cursor.
        /// </summary>
        RedrawAllObjects,
        /// <summary>
        /// The name of the document or view changed: the view is drawn anew.
        /// </summary>
        DocNameChange = InvalidateView,
        FreezeReset = ClearCursor, CycleEnded = ClearCursor, Default = InvalidateView, Repaint = InvalidateView,
        Standard = InvalidateView, NotSpecified = InvalidateView, Notify = DrawCursor, Normal = DrawCursor,
        ToolActivated = DrawCursor, ToolChanged = DrawCursor, ToolOptionsChanged = DrawCursor,
        /// <summary>
        /// A tool changed what it shows: its cursor is drawn anew.
        /// </summary>
        Tool = ReplaceCursor,
        // Names of the plan sheet's view maps: the cursor steps, updates switched off while the
        // transform changes, the view map or document changed (drawn anew), all objects drawn,
        // the cursor drawn after a selection.
        cursorClear = ClearCursor, cursorReplace = ReplaceCursor, cursorDraw = DrawCursor, cursorDrawOld = DrawOldCursor,
        Off = ClearCursor, Viewmap = InvalidateView, Offscreen = InvalidateView,
        Display = RedrawAllObjects, Select = DrawCursor,
        // Names the stair tools use: redraw the cursor, redraw the objects.
        Draw = DrawCursor, Redraw = InvalidateView, Clipboard = InvalidateView, Regenerate = RedrawAllObjects,
        // Names of the constructional parts (walls, openings, ceilings, building tools).
        RECALCULATEOBJECT = RedrawAllObjects, AllViews = InvalidateView, SuggestNoRebuild = InvalidateView, Misc = InvalidateView,
        WantUpdatedHdcRenderContext = InvalidateView, UR_MOVED = DrawCursor, CursorChange = DrawCursor, ANYTHING = InvalidateView,
        TriggerEvent = InvalidateView, ContentsChanged = RedrawAllObjects, TransferPoint = DrawCursor, Undefined = InvalidateView,
        ToolInit = DrawCursor, MousePos = DrawCursor, Show = InvalidateView, ANY = InvalidateView, VIEWMAN_ADD_OR_REMOVE = RedrawAllObjects,
        changeData = RedrawAllObjects,
        // Names of the roof elements (FenviVan.MelvaTix)
        MouseMove = DrawCursor, Other = InvalidateView, ToolAction = DrawCursor,
        // Names of the beams and beam tools (FenviVan).
        None = DrawCursor, InteractiveDrawing = DrawCursor,
        // Names of the RoofConsEx plug-in (DortaRo)
        Replace = ReplaceCursor, cursorMoved = ReplaceCursor, EntireDocument = RedrawAllObjects, normalUpdate = InvalidateView,
        // Names of the roof construction's tools: the cursor cleared, the view drawn anew, all objects drawn.
        Clear = ClearCursor, Damage = InvalidateView, eAllRedrawn = RedrawAllObjects, eNone = DrawCursor,
        LowPriority = ClearCursor, normalPriority = DrawCursor
    }

    /// <summary>
    /// Interface for access to view maps from within plug-ins.
    /// </summary>
    public interface IViewMap
    {
        /// <summary>
        /// Defines the initial rectangle of a view map. (For viewports, call view's ZoomAll
        /// method in ViewUpdate.UpdateSize to redefine the drawing limits accordingly to the
        /// extension of the document.)
        /// </summary>
        /// <param name="wcMin">Minimum world coordinates to set.</param>
        /// <param name="wcMax">Maximum world coordinates to set.</param>
        void InitViewMap(Vector3 wcMin, Vector3 wcMax);

        /// <summary>
        /// Method to convert a device point to a point in world coordinates.
        /// </summary>
        /// <param name="pixPoint">Point of the device to convert to a point in world coordinates.</param>
        /// <returns>Point in world coordinates.</returns>
        Vector3 DCtoWC(Point pixPoint);

        /// <summary>
        /// Method to convert a point in world coordinates to a device point.
        /// </summary>
        /// <param name="worldPoint">Point in world coordinates to convert.</param>
        /// <returns>Point of the device.</returns>
        Point WCtoDC(Vector3 worldPoint);

        /// <summary>
        /// Updates the view image. The method's argument specifies the reason of the update.
        /// </summary>
        /// <param name="reason">Reason for this update.</param>
        /// <param name="viewMap">Reference to the view map.</param>
        void UpdateView(ViewUpdateReason reason, IViewMap viewMap);

        /// <summary>
        /// Updates or resumes updating of the view image. The method's argument specifies the reason of the update.
        /// </summary>
        /// <param name="reason">Reason for this update.</param>
        /// <param name="viewMap">Reference to the view map.</param>
        /// <param name="graphics">Reference to the graphics.</param>
        void UpdateView(ViewUpdateReason reason, IViewMap viewMap, Graphics graphics);

        /// <summary>
        /// Returns a view image.
        /// </summary>
        /// <param name="width">Width of resulting view image.</param>
        /// <param name="height">Height of resulting view image.</param>
        /// <returns>View image.</returns>
        Image GetImage(int width, int height);

        /// <summary>
        /// Prints the viewport to the device defined by the GFXPrintDocument.UseDevice property.
        /// </summary>
        void Print();

        /// <summary>
        /// Method to be called in the form's OnPaint method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">PaintEventArgs.</param>
        void OnPaint(object sender, PaintEventArgs e);

        /// <summary>
        /// Method to be called in the form's OnSizeChanged method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">EventArgs.</param>
        void OnSizeChanged(object sender, EventArgs e);

        /// <summary>
        /// Method to be called in the form's OnFormClosing method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">CancelEventArgs.</param>
        void OnClosing(object sender, CancelEventArgs e);

        /// <summary>
        /// Method to be called in the form's OnFormClosed method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">EventArgs.</param>
        void OnClosed(object sender, EventArgs e);

        /// <summary>
        /// Method to be called in the form's OnVisibleChanged method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">EventArgs.</param>
        void OnVisibleChanged(object sender, EventArgs e);

        /// <summary>
        /// Method to be called in the form's OnActivated method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">EventArgs.</param>
        void OnActivated(object sender, EventArgs e);

        /// <summary>
        /// Method to be called in the form's OnDeactivated method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">EventArgs.</param>
        void OnDeactivated(object sender, EventArgs e);

        /// <summary>
        /// Method to be called in the form's OnMouseEnter method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">EventArgs.</param>
        void OnMouseEnter(object sender, EventArgs e);

        /// <summary>
        /// Method to be called in the form's OnMouseLeave method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">EventArgs.</param>
        void OnMouseLeave(object sender, EventArgs e);

        /// <summary>
        /// Method to be called in the form's OnMouseMove method. This method redirects the call to the foreground tool's OnMouseMove method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">MouseEventArgs.</param>
        void OnMouseMove(object sender, MouseEventArgs e);

        /// <summary>
        /// Method to be called in the form's OnMouseDown method. This method redirects the call to the foreground tool's OnMouseDown method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">MouseEventArgs.</param>
        void OnMouseDown(object sender, MouseEventArgs e);

        /// <summary>
        /// Method to be called in the form's OnMouseUp method. This method redirects the call to the foreground tool's OnMouseUp method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">MouseEventArgs.</param>
        /// <param name="contextMenu">Context menu of the view.</param>
        void OnMouseUp(object sender, MouseEventArgs e, ContextMenu contextMenu);

        /// <summary>
        /// Method to be called in the form's OnMouseWheel method. This method redirects the call to the foreground tool's OnMouseWheel method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">MouseEventArgs.</param>
        void OnMouseWheel(object sender, MouseEventArgs e);

        /// <summary>
        /// Method to be called in the form's OnDoubleClick method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">EventArgs.</param>
        void OnDoubleClick(object sender, EventArgs e);

        /// <summary>
        /// Method to be called in the form's OnKeyDown method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">KeyEventArgs.</param>
        void OnKeyDown(object sender, KeyEventArgs e);

        /// <summary>
        /// Method to be called in the form's OnKeyUp method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">KeyEventArgs.</param>
        void OnKeyUp(object sender, KeyEventArgs e);

        /// <summary>
        /// Method to be called in the form's ProcessDialogKey method.
        /// </summary>
        /// <param name="keyData">A Keys value that represents the key to process.</param>
        /// <returns>True if the key was proccessed; otherwise false.</returns>
        bool ProcessDialogKey(Keys keyData);

        /// <summary>
        /// Method to be called in the form's OnDragDrop method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">DragEventArgs.</param>
        void OnDragDrop(object sender, DragEventArgs e);

        /// <summary>
        /// Method to be called in the form's OnDragEnter method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">DragEventArgs.</param>
        void OnDragEnter(object sender, DragEventArgs e);

        /// <summary>
        /// Method to be called in the form's OnDragLeave method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">EventArgs.</param>
        void OnDragLeave(object sender, EventArgs e);

        /// <summary>
        /// Method to be called in the form's OnDragOver method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">DragEventArgs.</param>
        void OnDragOver(object sender, DragEventArgs e);

        /// <summary>
        /// Method to be called in the form's OnDragGiveFeedback method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">GiveFeedbackEventArgs.</param>
        void OnDragGiveFeedback(object sender, GiveFeedbackEventArgs e);

        /// <summary>
        /// Method to be called in the form's OnQueryContinueDrag method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">QueryContinueDragEventArgs.</param>
        void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e);

        /// <summary>
        /// Method to be called in the viewports's OnFormTimer method.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">EventArgs</param>
        void OnFormTimer(object sender, EventArgs e);

        /// <summary>
        /// Method to be called in the form's OnPrintPage method. This method prints
        /// one page of the view. The caller should loop as long as e.HasMorePages returns
        /// true.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">PrintPageEventArgs.</param>
        void OnPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e);
        
        /// <summary>
        /// Method to be called in the form's OnRotateViewLeft method. This method rotates the view to the left by some degrees..
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="elapsedTime">Time that has elapsed since the beginning of the manipulation phase, just after the user pressed the WasdGamePadUpdateInterval button.</param>
        void RotateViewLeft(object sender, int elapsedTime);

        /// <summary>
        /// Method to be called in the form's OnRotateViewRight method. This method rotates the view to the right by some degrees.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="elapsedTime">Time that has elapsed since the beginning of the manipulation phase, just after the user pressed the WasdGamePadUpdateInterval button.</param>
        void RotateViewRight(object sender, int elapsedTime);

        /// <summary>
        /// Method to be called in the form's OnRotateViewUp method. This method rotates the view up by some degrees.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="elapsedTime">Time that has elapsed since the beginning of the manipulation phase, just after the user pressed the WasdGamePadUpdateInterval button.</param>
        void RotateViewUp(object sender, int elapsedTime);

        /// <summary>
        /// Method to be called in the form's OnRotateViewDown method. This method rotates the view down by some degrees.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="elapsedTime">Time that has elapsed since the beginning of the manipulation phase, just after the user pressed the WasdGamePadUpdateInterval button.</param>
        void RotateViewDown(object sender, int elapsedTime);
        
        /// <summary>
        /// Method to be called in the form's OnMoveViewLeft method. This method moves the view to the left by some degrees..
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="elapsedTime">Time that has elapsed since the beginning of the manipulation phase, just after the user pressed the WasdGamePadUpdateInterval button.</param>
        void MoveViewLeft(object sender, int elapsedTime);

        /// <summary>
        /// Method to be called in the form's OnMoveViewRight method. This method moves the view to the right by some degrees.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="elapsedTime">Time that has elapsed since the beginning of the manipulation phase, just after the user pressed the WasdGamePadUpdateInterval button.</param>
        void MoveViewRight(object sender, int elapsedTime);

        /// <summary>
        /// Method to be called in the form's OnMoveViewUp method. This method moves the view up by some degrees.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="elapsedTime">Time that has elapsed since the beginning of the manipulation phase, just after the user pressed the WasdGamePadUpdateInterval button.</param>
        void MoveViewUp(object sender, int elapsedTime);

        /// <summary>
        /// Method to be called in the form's OnMoveViewDown method. This method moves the view down by some degrees.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="elapsedTime">Time that has elapsed since the beginning of the manipulation phase, just after the user pressed the WasdGamePadUpdateInterval button.</param>
        void MoveViewDown(object sender, int elapsedTime);

        /// <summary>
        /// Method to be called in the form's OnMoveViewForward method. This method moves the view forward by some degrees.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="elapsedTime">Time that has elapsed since the beginning of the manipulation phase, just after the user pressed the WasdGamePadUpdateInterval button.</param>
        void MoveViewForward(object sender, int elapsedTime);

        /// <summary>
        /// Method to be called in the form's OnMoveViewBack method. This method moves the view back by some degrees.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="elapsedTime">Time that has elapsed since the beginning of the manipulation phase, just after the user pressed the WasdGamePadUpdateInterval button.</param>
        void MoveViewBack(object sender, int elapsedTime);

        /// <summary>
        /// Gets the tool-stack of the view.
        /// </summary>
        ToolStack ToolStack { get; }

        /// <summary>
        /// Gets a reference to the view.
        /// </summary>
        IView View { get; }

        /// <summary>
        /// Gets a reference to the view form.
        /// </summary>
        Form ViewForm { get; }

        /// <summary>
        /// Gets a reference to the view manager.
        /// </summary>
        ViewMan ViewMan { get; }

        /// <summary>
        /// Gets or sets a reference to the view foil.
        /// </summary>
        BView ViewFoil { get; set; }

        /// <summary>
        /// Gets or sets a reference to the active foil.
        /// </summary>
        BFoil ActiveFoil { get; set; }
    }

    /// <summary>
    /// Interface for access to 3D view maps from within plug-ins.
    /// </summary>
    public interface IViewMapGeo : IViewMap
    {
        /// <summary>
        /// Method to calculate the viewing ray of a device point.
        /// </summary>
        /// <param name="pixPoint">Point in device coordinates.</param>
        /// <returns>Viewing ray of the specified device point.</returns>
        Ray GetViewRay(Point pixPoint);

        /// <summary>
        /// Method to calculate the viewing ray of a world point.
        /// </summary>
        /// <param name="worldPoint">Point in world coordinates.</param>
        /// <returns>Viewing ray of the specified world point.</returns>
        Ray GetViewRay(Vector3 worldPoint);

        /// <summary>
        /// Method to get the index of an object's anchor point at a specified point.
        /// </summary>
        /// <param name="baseObject">Object whose anchor points are searched.</param>
        /// <param name="point">Point in world coordinates.</param>
        /// <returns>Index of the anchor point.</returns>
        int GetAnchorPointIndex(BaseObject baseObject, Vector3 point);

        /// <summary>
        /// Method to get an objects measure-intersection points.
        /// </summary>
        /// <param name="baseObject">Base object to check.</param>
        /// <param name="ml">MeasureLine to check for intersections.</param>
        /// <param name="iPoints">Reference to list founding intersection points will be added to.</param>
        bool GetMeasureIntersectionPoints(BaseObject baseObject, Line3 ml, Vector3List iPoints);

        /// <summary>
        /// Method to validate a GUI object (IView).
        /// </summary>
        /// <param name="startViewMap">Start view map.</param>
        /// <param name="tool">Tool to check this view with.</param>
        /// <returns>True, when the view is valid for the tool, otherwise false.</returns>
        bool IsValid(IViewMapGeo startViewMap, Tool tool);

        /// <summary>
        /// Method to zoom into the drawing.
        /// </summary>
        void ZoomIn();

        /// <summary>
        /// Method to zoom out of the drawing.
        /// </summary>
        void ZoomOut();

        /// <summary>
        /// Method to zoom to fit the whole drawing within the viewport.
        /// </summary>
        void ZoomAll();

        /// <summary>
        /// Method to snap to active "X"editing objects for the calling tool.
        /// </summary>
        /// <param name="point">Point to snap.</param>
        /// <param name="snapInfo">Returns information about the point found while snapping.</param>
        /// <returns>Returns a value indicating success.</returns>
        bool Snap(Vector3 point, SnapInfo snapInfo);

        /// <summary>
        /// Method to select an object by a point.
        /// </summary>
        /// <param name="point">Point to snap.</param>
        /// <param name="selectedObjects">Reference to the list of selected objects that will be added to.</param>
        /// <returns>True that at least one object was added to the result list, otherwise false.</returns>
        bool SelectByPoint(Vector3 point, SelectionList selectedObjects);

        /// <summary>
        /// Method to select an object by rectangle.
        /// </summary>
        /// <param name="selectionRect">Selection rectangle.</param>
        /// <param name="selectedObjects">Reference to the list of selected objects that will be added to.</param>
        /// <returns>True that at least one object was added to the result list, otherwise false.</returns>
        bool SelectByRect(BBox2 selectionRect, SelectionList selectedObjects);

        /// <summary>
        /// Method to get a list of objects in the vicinity of a point.
        /// </summary>
        /// <param name="point">Point to snap.</param>
        /// <param name="args">Detection arguments.</param>
        /// <returns>A collection of objects near the named point.</returns>
        BaseObjectCollList ObjectsUnderCursor(Point point, ObjectDetectionArgs args);

        /// <summary>
        /// Method to get a list of objects in the vicinity of a point.
        /// </summary>
        /// <param name="point">Point to snap.</param>
        /// <param name="args">Detection arguments.</param>
        /// <returns>A collection of objects near the named point.</returns>
        BaseObjectCollList ObjectsUnderCursor(Vector3 point, ObjectDetectionArgs args);

        /// <summary>
        /// Method to get the first object in the vicinity of a point.
        /// </summary>
        /// <param name="point">Point to snap.</param>
        /// <param name="args">Detection arguments.</param>
        /// <returns>Object near the mouse position or a null reference.</returns>
        IBaseObject ObjectUnderCursor(Point point, ObjectDetectionArgs args);

        /// <summary>
        /// Method to get the first object in the vicinity of a point.
        /// </summary>
        /// <param name="point">Point to snap.</param>
        /// <param name="args">Detection arguments.</param>
        /// <returns>Object near the mouse position or a null reference.</returns>
        IBaseObject ObjectUnderCursor(Vector3 point, ObjectDetectionArgs args);

        /// <summary>
        /// Gets a reference to the material assigned to the object beneath the mouse cursor.
        /// </summary>
        IMaterial MaterialUnderCursor(Point point, ref Transform3D texTrans);

        /// <summary>
        /// Gets a list of objects that are intersecting a specified line.
        /// </summary>
        /// <param name="line">Line to check for intersection.</param>
        /// <param name="filterType">Object filter type.</param>
        /// <returns>List of objects that intersect with the measure line.</returns>
        BaseObjectCollList ObjectsIntersectedByLine(Line3 line, System.Type filterType);

        /// <summary>
        /// Method to check if a file can be dropped on this viewport.
        /// </summary>
        /// <param name="fileName">File name.</param>
        bool IsDropableFile(string fileName);

        /// <summary>
        /// Method to start the insert object dialog on the foreground tool.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <param name="fileType">File type.</param>
        /// <param name="keyState">Key state.</param>
        void StartInsertionTool(string fileName, CyFileType fileType, int keyState);

        /// <summary>
        /// Gets or sets a value indicating whether the cursor has been cleared.
        /// True when ClearGridCursor has been called, otherwise false.
        /// </summary>
        bool IsCursorCleared { get; set; }

        /// <summary>
        /// Gets or sets the last point drawn by draw cursor.
        /// </summary>
        Vector3 LastPointDrawn { get; set; }

        /// <summary>
        /// Cursor snap info.
        /// </summary>
        SnapInfo CursorSnapInfo { get; set; }

        /// <summary>
        /// Working plane.
        /// </summary>
        WorkingPlane WorkingPlane { get; set; }
    }
}
