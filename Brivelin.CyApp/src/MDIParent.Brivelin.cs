/*
 * Keeps the main window's toolbars in step with application state and sets up parts of the window.
 * It enables, disables and checks the 3D view tools from a view's display mode, projection,
 * lighting and background. It checks the drawing aid buttons from global settings. It makes one
 * state button exclusive within a toolbar and its owning menu, and pushes an enabled/visible state
 * recursively through tools and popup menus. It also sets up the catalog directories, the status
 * bar panels and the tabbed MDI manager. The two update methods turn off the ToolClick event while
 * they set Checked from code, so toolbar handlers don't react to these programmatic changes.
 */
namespace Brivelin.CyApp
{
    public partial class MDIParent : System.Windows.Forms.Form
    {
        /// <summary>
        /// Enables or disables every tool on the 3D view toolbar. Only when the toolbar is enabled
        /// and a view is given does it also copy the view's state into the check marks and menu
        /// icons. When disabled, or with a null view, the check states stay as they were. The
        /// finally block turns ToolClick back on in every case, whatever its state was on entry.
        /// </summary>
        private void UpdateViewToolbar(bool enabled,Brivelin.CyCore.ViewMap3D view)
        {
            // Suppress ToolClick before any Checked assignment below, so these updates are not
            // treated as user clicks.
            this.MainToolbarsManager.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick,false);
            try
            {
                Infragistics.Win.UltraWinToolbars.ToolBase tool;
                Infragistics.Win.UltraWinToolbars.StateButtonTool button;
                Infragistics.Win.UltraWinToolbars.PopupMenuTool menu;
                // A manual form of foreach over the toolbar's tools, with the enumerator disposed
                // explicitly in the finally block.
                Infragistics.Win.UltraWinToolbars.ToolEnumerator enumerator=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)this.m_objView3DToolbar.Tools).GetEnumerator();
                try
                {
                    while (((Infragistics.Shared.DisposableObjectEnumeratorBase)enumerator).MoveNext())
                    {
                        tool=enumerator.Current;
                        // SharedProps is shared by every instance of a tool with this key, so the
                        // same key on another toolbar or menu is enabled or disabled as well.
                        tool.SharedProps.Enabled=enabled;
                    }
                }
                finally
                {
                    // The as cast gives null when the enumerator is not IDisposable, hence the
                    // null check before Dispose.
                    System.IDisposable disposable=enumerator as System.IDisposable;
                    if (disposable!=null)
                    {
                        disposable.Dispose();
                    }
                }
                // The view is read only here, so passing null is allowed whenever enabled is false
                // or the caller only wants to grey the toolbar out.
                if (enabled&&(view!=null))
                {
                    // The as cast yields null if the tool under this key is not a popup menu, and
                    // the whole display mode block is then skipped.
                    menu=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)this.m_objView3DToolbar.Tools)["DisplayMode"] as Infragistics.Win.UltraWinToolbars.PopupMenuTool;
                    if (menu!=null)
                    {
                        // The current mode picks one button to check, and that button's small
                        // image is copied onto the menu so the collapsed dropdown shows the active
                        // mode. For example, DisplayMode.GTex checks "DispGTex" and gives the menu
                        // its icon. A mode matching none of these five branches changes nothing.
                        if (view.DisplayMode ==Brivelin.CyVisu.Public.DisplayMode.Wire)
                        {
                            button=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)menu.Tools)["DispWire"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                            if (button!=null)
                            {
                                button.Checked=true;
                                ((Infragistics.Win.UltraWinToolbars.ToolBase)menu).SharedProps.AppearancesSmall.Appearance.Image=((Infragistics.Win.UltraWinToolbars.ToolBase)button).SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (view.DisplayMode ==Brivelin.CyVisu.Public.DisplayMode.Inklined)
                        {
                            button=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)menu.Tools)["DispInklined"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                            if (button!=null)
                            {
                                button.Checked=true;
                                ((Infragistics.Win.UltraWinToolbars.ToolBase)menu).SharedProps.AppearancesSmall.Appearance.Image=((Infragistics.Win.UltraWinToolbars.ToolBase)button).SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (view.DisplayMode ==Brivelin.CyVisu.Public.DisplayMode.FullFeatured)
                        {
                            button=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)menu.Tools)["DispFullFeatured"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                            if (button!=null)
                            {
                                button.Checked=true;
                                ((Infragistics.Win.UltraWinToolbars.ToolBase)menu).SharedProps.AppearancesSmall.Appearance.Image=((Infragistics.Win.UltraWinToolbars.ToolBase)button).SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (view.DisplayMode ==Brivelin.CyVisu.Public.DisplayMode.GTex)
                        {
                            button=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)menu.Tools)["DispGTex"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                            if (button!=null)
                            {
                                button.Checked=true;
                                ((Infragistics.Win.UltraWinToolbars.ToolBase)menu).SharedProps.AppearancesSmall.Appearance.Image=((Infragistics.Win.UltraWinToolbars.ToolBase)button).SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (view.DisplayMode ==Brivelin.CyVisu.Public.DisplayMode.HiddenLine)
                        {
                            button=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)menu.Tools)["DispHiddenLine"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                            if (button!=null)
                            {
                                button.Checked=true;
                                ((Infragistics.Win.UltraWinToolbars.ToolBase)menu).SharedProps.AppearancesSmall.Appearance.Image=((Infragistics.Win.UltraWinToolbars.ToolBase)button).SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                    }
                    // Unlike the menus, these two buttons are assigned true or false directly, so
                    // they also clear when the view turns the feature off.
                    button=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)this.m_objView3DToolbar.Tools)["ViewOrtho"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                    if (button!=null)
                    {
                        button.Checked=view.IsOrtho;
                    }
                    // Mirrors whether the view's internal lights are on.
                    button=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)this.m_objView3DToolbar.Tools)["InternalLights"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                    if (button!=null)
                    {
                        button.Checked=view.InternalLightsOn;
                    }
                    // Same pattern as the display mode menu. Exactly one of six background modes
                    // selects its button and icon. Any other value leaves the menu untouched.
                    menu=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)this.m_objView3DToolbar.Tools)["BackgroundMode"] as Infragistics.Win.UltraWinToolbars.PopupMenuTool;
                    if (menu!=null)
                    {
                        if (view.BackgroundMode ==Brivelin.CyVisu.Public.BackgroundMode.Color)
                        {
                            button=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)menu.Tools)["BackColor"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                            if (button!=null)
                            {
                                button.Checked=true;
                                ((Infragistics.Win.UltraWinToolbars.ToolBase)menu).SharedProps.AppearancesSmall.Appearance.Image=((Infragistics.Win.UltraWinToolbars.ToolBase)button).SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (view.BackgroundMode ==Brivelin.CyVisu.Public.BackgroundMode.Gradient)
                        {
                            button=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)menu.Tools)["BackGradient"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                            if (button!=null)
                            {
                                button.Checked=true;
                                ((Infragistics.Win.UltraWinToolbars.ToolBase)menu).SharedProps.AppearancesSmall.Appearance.Image=((Infragistics.Win.UltraWinToolbars.ToolBase)button).SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (view.BackgroundMode ==Brivelin.CyVisu.Public.BackgroundMode.Picture)
                        {
                            button=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)menu.Tools)["BackPic"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                            if (button!=null)
                            {
                                button.Checked=true;
                                ((Infragistics.Win.UltraWinToolbars.ToolBase)menu).SharedProps.AppearancesSmall.Appearance.Image=((Infragistics.Win.UltraWinToolbars.ToolBase)button).SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (view.BackgroundMode ==Brivelin.CyVisu.Public.BackgroundMode.PictureTile)
                        {
                            button=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)menu.Tools)["BackPicTile"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                            if (button!=null)
                            {
                                button.Checked=true;
                                ((Infragistics.Win.UltraWinToolbars.ToolBase)menu).SharedProps.AppearancesSmall.Appearance.Image=((Infragistics.Win.UltraWinToolbars.ToolBase)button).SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (view.BackgroundMode ==Brivelin.CyVisu.Public.BackgroundMode.PictureCenter)
                        {
                            button=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)menu.Tools)["BackPicCenter"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                            if (button!=null)
                            {
                                button.Checked=true;
                                ((Infragistics.Win.UltraWinToolbars.ToolBase)menu).SharedProps.AppearancesSmall.Appearance.Image=((Infragistics.Win.UltraWinToolbars.ToolBase)button).SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (view.BackgroundMode ==Brivelin.CyVisu.Public.BackgroundMode.PictureEnvironment)
                        {
                            button=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)menu.Tools)["BackPicEnvironment"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                            if (button!=null)
                            {
                                button.Checked=true;
                                ((Infragistics.Win.UltraWinToolbars.ToolBase)menu).SharedProps.AppearancesSmall.Appearance.Image=((Infragistics.Win.UltraWinToolbars.ToolBase)button).SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                    }
                }
            }
            finally
            {
                // Restored in finally, so an exception while updating does not leave toolbar
                // clicks permanently ignored.
                this.MainToolbarsManager.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick,true);
            }
        }

        /// <summary>
        /// Copies four global drawing aid settings (grid, snap, line width display, guides) into
        /// the check state of the standard toolbar's buttons. A button missing from the toolbar, or
        /// one that is not a state button, is skipped. Unlike UpdateViewToolbar, this method
        /// remembers whether ToolClick was enabled on entry. When called while another update has
        /// already suppressed events, it neither disables them again nor turns them back on early.
        /// </summary>
        private void UpdateDrawingAidTools()
        {
            bool eventsEnabled=this.MainToolbarsManager.EventManager.IsEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick);
            try
            {
                // Only touch the event state if this call is the one that has to suppress it.
                if (eventsEnabled)
                {
                    this.MainToolbarsManager.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick,false);
                }
                Infragistics.Win.UltraWinToolbars.StateButtonTool gridTool=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)this.m_objStandardToolbar.Tools)["Grid"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                if (gridTool!=null)
                {
                    // Each button mirrors a setting read at call time. Changing the setting later
                    // needs another call to show up here.
                    gridTool.Checked=Brivelin.CyCore.Application.Settings.Grid.Enabled;
                }
                Infragistics.Win.UltraWinToolbars.StateButtonTool snapTool=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)this.m_objStandardToolbar.Tools)["Snap"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                if (snapTool!=null)
                {
                    snapTool.Checked=Brivelin.CyCore.Application.Settings.Snap.Enabled;
                }
                Infragistics.Win.UltraWinToolbars.StateButtonTool lineWidthTool=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)this.m_objStandardToolbar.Tools)["ShowLineWidth"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                if (lineWidthTool!=null)
                {
                    lineWidthTool.Checked=Brivelin.CyCore.Application.Settings.Common.ShowLineWidth;
                }
                Infragistics.Win.UltraWinToolbars.StateButtonTool guidesTool=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)this.m_objStandardToolbar.Tools)["ShowGuides"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                if (guidesTool!=null)
                {
                    guidesTool.Checked=Brivelin.CyCore.Application.Settings.Common.ShowGuides;
                }
            }
            finally
            {
                // Re-enable only what this method itself disabled, so an outer suppression stays
                // in force.
                if(eventsEnabled)
                {
                    this.MainToolbarsManager.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick,true);
                }
            }
        }

        /// <summary>
        /// Makes selectedTool the only checked state button among the toolbar's tools. If
        /// selectedTool sits in a popup menu, it does the same among that menu's tools and then
        /// gives the menu the selected tool's icon and caption. Non-state-button tools are ignored.
        /// With visibleOnly true, only tools whose instance Visible is explicitly True are changed,
        /// so tools left at Default or False keep their check state. selectedTool must not be null,
        /// because its OwnerIsMenu property is read after the first pass.
        /// </summary>
        private static void CheckExclusiveTool(Infragistics.Win.UltraWinToolbars.ToolBase selectedTool,Infragistics.Win.UltraWinToolbars.UltraToolbar toolbar,bool visibleOnly)
        {
            Infragistics.Win.UltraWinToolbars.ToolBase tool;
            Infragistics.Win.UltraWinToolbars.StateButtonTool button;
            Infragistics.Win.UltraWinToolbars.PopupMenuTool owningMenu;
            Infragistics.Win.UltraWinToolbars.ToolBase menuTool;
            Infragistics.Win.UltraWinToolbars.StateButtonTool menuButton;

            Infragistics.Win.UltraWinToolbars.ToolEnumerator toolbarEnumerator=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)toolbar.Tools).GetEnumerator();
            try
            {
                while (((Infragistics.Shared.DisposableObjectEnumeratorBase)toolbarEnumerator).MoveNext())
                {
                    tool=toolbarEnumerator.Current;
                    // DefaultableBoolean.Default does not count as visible here: with visibleOnly
                    // set, only an explicit True lets the tool through.
                    if (!visibleOnly||(tool.InstanceProps.Visible==Infragistics.Win.DefaultableBoolean.True))
                    {
                        button=tool as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                        if (button!=null)
                        {
                            // Compared by reference, not by key, so only the exact instance passed
                            // in becomes checked. Every other state button in the pass is set
                            // false.
                            button.Checked=object.ReferenceEquals(button,selectedTool);
                        }
                    }
                }
            }
            finally
            {
                System.IDisposable toolbarDisposable= toolbarEnumerator as System.IDisposable;
                if(toolbarDisposable!=null)
                {
                    toolbarDisposable.Dispose();
                }
            }
            // A tool inside a dropdown is not reached by the toolbar pass above, so its sibling
            // buttons in the owning menu are handled in a second pass.
            if (selectedTool.OwnerIsMenu)
            {
                owningMenu=selectedTool.OwningMenu;
                // Once the menu's buttons are updated, the menu takes the selected tool's small
                // image and caption, so the collapsed menu shows which option is active.
                if (owningMenu!=null)
                {
                    Infragistics.Win.UltraWinToolbars.ToolEnumerator menuEnumerator=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)owningMenu.Tools).GetEnumerator();
                    try
                    {
                        while (((Infragistics.Shared.DisposableObjectEnumeratorBase)menuEnumerator).MoveNext())
                    {
                            menuTool=menuEnumerator.Current;
                            // Same visibility filter as the toolbar pass.
                            if (!visibleOnly||(menuTool.InstanceProps.Visible==Infragistics.Win.DefaultableBoolean.True))
                            {
                                menuButton=menuTool as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                                if (menuButton!=null)
                                {
                                    menuButton.Checked=object.ReferenceEquals(menuButton,selectedTool);
                                }
                            }
                        }
                    }
                    finally
                    {
                        System.IDisposable menuDisposable= menuEnumerator as System.IDisposable;
                        if(menuDisposable!=null)
                        {
                            menuDisposable.Dispose();
                        }
                    }
                    ((Infragistics.Win.UltraWinToolbars.ToolBase)owningMenu).SharedProps.AppearancesSmall.Appearance.Image=selectedTool.SharedProps.AppearancesSmall.Appearance.Image;
                    ((Infragistics.Win.UltraWinToolbars.ToolBase)owningMenu).SharedProps.Caption=selectedTool.SharedProps.Caption;
                }
            }
        }

        /// <summary>
        /// Points the catalog control at the catalog root and at one directory each for objects,
        /// textures, materials, 2D graphics and AEC items. Each directory is taken from the default
        /// path entry registered for its file type and resolved with GetSubPath against
        /// CatalogPath. It then records, in a static map keyed by folder path, which file category
        /// owns each folder of the categories registered without a concrete file type.
        /// </summary>
        private void InitCatalogDirectories()
        {
            this.catalog1.RootDirectory=Brivelin.PrilaZo.GlobalConfig.CatalogPath;
            // The object, texture, material and 2D graphics directories come from the IO registry
            // entry for the matching file type. The AEC directory instead comes from its own
            // configured path list.
            this.catalog1.ObjectsDirectory = Brivelin.PrilaZo.IO.IOManager.IORegistry[Brivelin.PrilaZo.IO.CyFileType.Object].DefaultPaths.GetDefaultPathListItem().GetSubPath(Brivelin.PrilaZo.GlobalConfig.CatalogPath);
            this.catalog1.TexturesDirectory = Brivelin.PrilaZo.IO.IOManager.IORegistry[Brivelin.PrilaZo.IO.CyFileType.Texture].DefaultPaths.GetDefaultPathListItem().GetSubPath(Brivelin.PrilaZo.GlobalConfig.CatalogPath);
            this.catalog1.MaterialsDirectory = Brivelin.PrilaZo.IO.IOManager.IORegistry[Brivelin.PrilaZo.IO.CyFileType.Material].DefaultPaths.GetDefaultPathListItem().GetSubPath(Brivelin.PrilaZo.GlobalConfig.CatalogPath);
            this.catalog1.Graphics2DDirectory = Brivelin.PrilaZo.IO.IOManager.IORegistry[Brivelin.PrilaZo.IO.CyFileType.Graphics2D].DefaultPaths.GetDefaultPathListItem().GetSubPath(Brivelin.PrilaZo.GlobalConfig.CatalogPath);
            this.catalog1.AECDirectory=Brivelin.PrilaZo.GlobalConfig.AECPaths.GetDefaultPathListItem().GetSubPath(Brivelin.PrilaZo.GlobalConfig.CatalogPath);
            // The folders of the registered file categories (opening and solid constructions) list their own files.
            foreach (Brivelin.PrilaZo.IO.IFileTypeCategory category in Brivelin.PrilaZo.IO.IOManager.IOCategories)
                if (category != null && category.FileType == Brivelin.PrilaZo.IO.CyFileType.CyUnknownType)
                    foreach (Brivelin.PrilaZo.IO.PathListItem folder in category.DefaultPaths)
                        Brivelin.CyCatalog.Catalog.FileTypeCategoryFolders[folder.Path] = category;
        }

        /// <summary>
        /// Adds four text panels to the status bar, left to right: a spring panel for status
        /// messages, then three fixed panels for the X, Y and Z coordinates. Each panel is kept in
        /// a field so other code can write into it. The order of the Add calls decides the
        /// on-screen order.
        /// </summary>
        private void InitStatusPanels()
        {
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel panel=this.MainStatusBar.Panels.Add((Infragistics.Win.UltraWinStatusBar.PanelStyle)11);
            // A spring panel takes up whatever width remains, so resizing the window only changes
            // this panel while the coordinate panels keep their fixed size.
            panel.SizingMode=Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            this.lblStatus=panel;
            panel=this.MainStatusBar.Panels.Add((Infragistics.Win.UltraWinStatusBar.PanelStyle)11);
            panel.SizingMode=Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
            // Each coordinate panel is a fixed 80 pixels, whatever the window width.
            panel.Width=80;
            this.lblCoordinateX=panel;
            panel=this.MainStatusBar.Panels.Add((Infragistics.Win.UltraWinStatusBar.PanelStyle)11);
            panel.SizingMode=Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
            panel.Width=80;
            this.lblCoordinateY=panel;
            panel=this.MainStatusBar.Panels.Add((Infragistics.Win.UltraWinStatusBar.PanelStyle)11);
            panel.SizingMode=Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
            panel.Width=80;
            this.lblCoordinateZ=panel;
        }

        /// <summary>
        /// Sets the tab and splitter look of the tabbed MDI manager and turns tabbed mode on or off
        /// to match the "TabbedMDI" toolbar button's check state. If that button is missing or is
        /// not a state button, Enabled keeps whatever value it had before.
        /// </summary>
        private void InitTabbedMdi()
        {
            // Tabs are capped at 150 pixels, and longer document titles are cut off with an
            // ellipsis instead of widening the tab.
            this.MainTabbedMdiManager.TabGroupSettings.MaxTabWidth=150;
            this.MainTabbedMdiManager.TabSettings.TabAppearance.TextTrimming=Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.MainTabbedMdiManager.SplitterBorderStyle=Infragistics.Win.UIElementBorderStyle.None;
            // A 3-pixel splitter with no border between tab groups.
            this.MainTabbedMdiManager.SplitterWidth=3;
            Infragistics.Win.UltraWinToolbars.StateButtonTool tabbedMdiTool=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)this.MainToolbarsManager.Tools)["TabbedMDI"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
            if (tabbedMdiTool!=null)
            {
                this.MainTabbedMdiManager.Enabled=tabbedMdiTool.Checked;
            }
        }

        /// <summary>
        /// Recursively applies one enabled and one visible value to a tool and, for popup menus, to
        /// every tool nested under it. A key in excludedKeys stops the call at that tool, so an
        /// excluded menu also shields its whole subtree. A menu's own state changes only when
        /// includeMenus is true, but its children are visited either way. Exceptions are caught per
        /// call level and shown in a message box.
        /// </summary>
        private void SetToolState(Infragistics.Win.UltraWinToolbars.ToolBase tool, bool skipHidden,bool enabled,bool visible,bool includeMenus,System.Collections.ArrayList excludedKeys)
        {
            try
            {
                if (excludedKeys!=null)
                {
                    // Linear scan with ordinal, case-sensitive string equality. A non-string entry
                    // makes the cast throw, which the catch below turns into a message box, and
                    // the tool is left as it was.
                    for (int i=0; i<excludedKeys.Count; i++)
                    {
                        if (tool.Key==(string)excludedKeys[i])
                        {
                            return;
                        }
                    }
                }
                // Menus are checked first because their own update depends on includeMenus, while
                // plain tools are always updated.
                if (tool is Infragistics.Win.UltraWinToolbars.PopupMenuTool)
                {
                    if (includeMenus)
                    {
                        // With skipHidden set, only tools whose instance Visible is explicitly
                        // False are left alone. Default counts as shown here, unlike the filter in
                        // CheckExclusiveTool. For example, skipHidden true and Visible Default
                        // still gets updated.
                        if (((tool.InstanceProps.Visible != Infragistics.Win.DefaultableBoolean.False) || 
                            !skipHidden))
                        {
                            tool.SharedProps.Enabled=enabled;
                            // Visibility is always written as True or False, never Default, so
                            // after this call a later skipHidden pass can tell hidden tools apart.
                            tool.InstanceProps.Visible=visible ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
                        }
                    }
                    Infragistics.Win.UltraWinToolbars.ToolBase childTool;
                    Infragistics.Win.UltraWinToolbars.ToolEnumerator childEnumerator=((Infragistics.Win.UltraWinToolbars.ToolsCollectionBase)((Infragistics.Win.UltraWinToolbars.PopupMenuTool)tool).Tools).GetEnumerator();
                    try
                    {
                        while (((Infragistics.Shared.DisposableObjectEnumeratorBase)childEnumerator).MoveNext())
                        {
                            childTool=childEnumerator.Current;
                            // Children get the same arguments, so nested submenus are handled to
                            // any depth. An exception in one child is caught inside that child's
                            // own call, and the loop goes on with the next sibling.
                            this.SetToolState(childTool,skipHidden,enabled,visible,includeMenus,excludedKeys);
                        }
                    }
                    finally
                    {
                        System.IDisposable disposable= childEnumerator as System.IDisposable;
                        if(disposable!=null)
                        {
                            disposable.Dispose();
                        }
                    }
                }
                else
                {
                    if (((tool.InstanceProps.Visible != Infragistics.Win.DefaultableBoolean.False) || 
                        !skipHidden))
                    {
                        tool.SharedProps.Enabled=enabled;
                        tool.InstanceProps.Visible=visible ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
                    }
                }
            }
            catch(System.Exception ex)
            {
                // An exception only shows its message, so any tools after the failure point at
                // this level are left unchanged without the caller being told.
                System.Windows.Forms.MessageBox.Show( ex.Message);
            }
        }
    }
}
