using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Update;
using Brivelin.CyDocMan;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.PrilaZo.Update;
using Application = Brivelin.CyCore.Application;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyApp
{
	public partial class MDIParent : Form, IMDIParent
	{
		#region Methods

		private void OnMenuToolClick(object sender, ToolClickEventArgs e)
		{
			if (e.Tool == null)
				return;
			if (e.Tool.Key == "Tools")
				return;

            // A descriptor found here is held until the UI state has been restored, so its handler
            // runs after all toolbar bookkeeping. When none is found, HandleSimpleButtons runs in
            // its place.
            ButtonDescriptor fireAtEnd = null; // PlugIn button event fires after everything is done.

            bool enabled = true;

			try
			{
                // The value returned here is passed back to RestoreToolClickEvents in the finally
                // block, so the UI state is restored even if a step below throws.
                enabled = DisableToolClickEvents();

                #region All actions

                #region Handle radio buttons
				// NewSectionView acts as a radio button: any view-property state is cleared and
				// every state button in m_objWhatToolbar is unchecked before this one is checked.
				if (e.Tool.Key == "NewSectionView")
				{
                    ClearWhatViewPropsState();
                    foreach (ToolBase curTool in m_objWhatToolbar.Tools)
                    {
                        StateButtonTool tool = curTool as StateButtonTool;
                        if (tool != null)
                            tool.Checked = false;
                    }
                    UpdateWhatOutputSecViewTool();
                    StateButtonTool nsv = e.Tool as StateButtonTool;
                    if (nsv != null)
                        nsv.Checked = true;
				}
                else if (e.Tool.Key != "SectionViewHow1" && e.Tool.Key != "SectionViewHow2")
				{
                    StateButtonTool newSectionViewButton = GetButton(m_objWindowToolbar.Tools, "NewSectionView");
					if (newSectionViewButton != null && newSectionViewButton.Checked)
                        newSectionViewButton.Checked = false;
				}
				#endregion

				#region Fire button's assigned functions

				// Find parent toolbar
				ToolBase clickedTool = e.Tool;
				UltraToolbar parentToolbar = clickedTool.OwningToolbar;
				// A tool inside a menu has no owning toolbar of its own. The loop climbs the
				// owning menus until it reaches the top-level tool, whose toolbar decides the
				// action. If the climb ends at null, no toolbar action runs.
				if (parentToolbar == null && clickedTool.OwnerIsMenu)
				{
                    ToolBase grandparent = clickedTool;
					while (grandparent != null && grandparent.OwnerIsMenu)
						grandparent = grandparent.OwningMenu;
					if (grandparent != null)
						parentToolbar = grandparent.OwningToolbar;
				}

				if (parentToolbar != null)
				{
					switch (parentToolbar.Key)
					{
						case "MainMenu":
                        case "Standard":
                        case "Window":
							break; // No work needs to be done.
						case "What":
							CheckExclusiveTool(clickedTool, parentToolbar, false);
                            CheckExclusiveTool(clickedTool, m_objModificationToolbar, false);
							break;
						case "How":
							CheckExclusiveTool(clickedTool, parentToolbar, true);
							foreach (object buttonDescription in m_temporaryHowButtons)
							{
                                ButtonDescriptor bd = buttonDescription as ButtonDescriptor;
                                if (bd != null)
								{
									// Buttons on the How toolbar are keyed by the descriptor's
									// GUID string, which is how a click is matched to its
									// descriptor. If several descriptors match, the last one wins.
									if (bd.ButtonGuid.ToString() == clickedTool.Key)
                                        fireAtEnd = bd; // Event from the button descriptor list fires last.
								}
							}
							break;
						case "PlugIn":
							CheckExclusiveTool(clickedTool, parentToolbar, false);
							CheckExclusiveTool(clickedTool, m_objWhatToolbar, false);
							// The plug-in drop-down takes the clicked tool's image and caption, so
							// it shows the last plug-in that was chosen.
							tlsWhatTools.SharedProps.AppearancesSmall.Appearance.Image = clickedTool.SharedProps.AppearancesSmall.Appearance.Image;
							tlsWhatTools.SharedProps.Caption = clickedTool.SharedProps.Caption;
							break;
						case "Modification":
							CheckExclusiveTool(clickedTool, parentToolbar, false);
							CheckExclusiveTool(clickedTool, m_objWhatToolbar, false);
							// Preferences state is refreshed only when the click came from the t_Modifications
							// menu.
							if (clickedTool.OwnerIsMenu && clickedTool.Owner == t_Modifications)
								SetPreferencesState();

                            SetSelectionMode(false);
							break;
					}
				}
				#endregion

                #endregion
			}
			catch (Exception exc) { Logging.Log(this, exc); }
            finally { RestoreToolClickEvents(enabled); }

			// Fire event after the sequence.
			try
			{
				// Suppress further tool clicks while the handler runs.
				MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);
				if (fireAtEnd != null && fireAtEnd.ClickHandler != null)
					fireAtEnd.ClickHandler(fireAtEnd.ButtonGuid, null);
                else
                    HandleSimpleButtons(e.Tool, MouseButtons.Left);
			}
			catch (Exception exc) { Logging.Log(this, exc); }
			finally { MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true); }
		}
		private void OnMenuSelectedChanged(object sender, ToolEventArgs e)
		{
		}
		private void OnMenuDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
		{
			UltraToolbarsManager mgr = sender as UltraToolbarsManager;
            if (mgr == null || mgr.ActiveTool == null)
                return;

			#region Right click context menu - see if a plug-in has override event

			CategoryToolsData ctd = null;
			bool enabled = true;
			try
			{
				enabled = DisableToolClickEvents();

				// Cancel event and do the actions ourselves.
				e.Cancel = true;
                if (mgr.ActiveTool.Key == "Tools")
				{
					PopupMenuTool popupMenuTool = mgr.ActiveTool as PopupMenuTool;
					if (popupMenuTool != null)
					{
                        foreach (ToolBase curTool1 in popupMenuTool.Tools)
                        {
                            StateButtonTool curTool = curTool1 as StateButtonTool;
                            if (curTool != null && curTool.Checked)
                            {
                                // Keys that do not parse as a GUID are logged and skipped instead
                                // of aborting the scan.
                                Guid toolGuid;
                                try { toolGuid = new Guid(curTool.Key); }
                                catch (Exception exc) { Logging.Log(this, exc); continue; }
                                ctd = m_plugInCategories[toolGuid] as CategoryToolsData;
                                if (ctd != null)
                                {
                                    // Only the first checked tool with category data is used.
                                    // Without a right-click handler, ctd is reset to null and the
                                    // normal right-click path runs alone.
                                    if (ctd.CategoryToolRightClickHandler == null)
                                        ctd = null; // Not using override, return as if nothing changed.
                                    break; // Override it if feature is supported by plug-in.
                                }
                            }
                        }
					}
				}
			}
            finally { RestoreToolClickEvents(enabled); }
            #endregion

            #region Handle as right click

			try
			{
				// Suppress further tool clicks while the handler runs.
				MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);

				// Use specified handler from current CategoryToolsData.
				if (ctd != null)
					PlugInTool_OnDocumentRightClicked(ctd.CategoryToolRightClickHandler, ActiveMdiChild as IView, Guid.Empty, ctd, null);

				// Process action
				HandleSimpleButtons(mgr.ActiveTool, MouseButtons.Right);
			}
			catch (Exception exc) { Logging.Log(this, exc); }
			finally { MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true); }

			#endregion
		}
		private void OnViewToolClick(object sender, ToolEventArgs e)
		{
			UltraToolbarsManager mgr = sender as UltraToolbarsManager;
            if (mgr == null || mgr.ActiveTool == null)
                return;

            switch (mgr.ActiveTool.Key)
            {
                case "ViewPointCombo": // Set viewpoint in current view.
                    {
                        View3D active = ActiveMdiChild as View3D;
                        if (active != null)
                        {
                            if (active.ViewMap is ViewMap3D)
                            {
                                ViewMap3D vm3d = (ViewMap3D)active.ViewMap;
                                ValueList items = cmbView3DViewPoint.ValueList;

                                // The bounds check also covers SelectedIndex -1, which means
                                // nothing is selected.
                                if (items.SelectedIndex >= 0 && items.SelectedIndex < items.ValueListItems.Count)
                                {
                                    BViewPoint vp = items.ValueListItems[items.SelectedIndex].DataValue as BViewPoint;
                                    if (vp != null)
                                        vm3d.SetViewpoint(vp);

                                    // Clear the selection and show the tooltip text.
                                    cmbView3DViewPoint.SelectedItem = null;
                                    cmbView3DViewPoint.Text = cmbView3DViewPoint.SharedProps.ToolTipText;
                                }
                            }
                        }
                    } break;
            }
		}
		private void OnMenuFormClosing(object sender, ToolbarModifiedEventArgs e)
		{
            // While m_settingToolbarVisibility is set, toolbar changes are ignored and no menu check state or
            // configuration is written.
            if (m_settingToolbarVisibility)
                return;

			// Set visibility for toolbar
			StateButtonTool menuTool = null;
			// Each toolbar's menu toggle is keyed "ToolbarMenu" plus the toolbar key. A missing
			// key is logged, and the configuration is still updated.
			try { menuTool = MainToolbarsManager.Tools["ToolbarMenu" + e.Toolbar.Key] as StateButtonTool; }
			catch (System.Exception exc) { Logging.Log(this, exc); }
			if (menuTool != null)
				menuTool.Checked = e.Toolbar.Visible;
			CyUtil.Configuration.CyConfigCategory category = GetToolbarCfg(e.Toolbar, true);
			if (category == null)
				return;
			switch (e.ToolbarChangeType)
			{
				case ToolbarChangeType.Displayed:
					// Showing a toolbar first resets its configuration category and then applies
					// custom instances with the flag set to true. Layout-only changes reapply with
					// the flag set to false.
					RestoreToolbar(e.Toolbar, category, true);
					SerializeToolbar(e.Toolbar, category, true);
					break;
				case ToolbarChangeType.Style:
				case ToolbarChangeType.Docked:
				case ToolbarChangeType.Floating:
				case ToolbarChangeType.RowCount:
				case ToolbarChangeType.PositionChanged:
					SerializeToolbar(e.Toolbar, category, false);
					break;
			}
		}
		private void OnFileMenuNew()
		{
            try
            { Application.DocManager.NewDocument(); ActivateToolboxItem(documentViewer1); }
			catch (Exception exc) { Logging.Log(this, exc); }
		}
		private void OnFileMenuOpen()
		{
            try { Application.DocManager.OpenDocument(this); }
			catch (Exception exc) { Logging.Log(this, exc); }
		}
        private void OnFileMenuSave(bool bForceSaveAs)
        {
            try { Application.DocManager.SaveDocument(this, bForceSaveAs); }
            catch (Exception exc) { Logging.Log(this, exc); }
        }
		private void OnFileMenuSaveAll()
		{
            try { Application.DocManager.SaveAllDocuments(this); }
            catch (Exception exc) { Logging.Log(this, exc); }
		}
		private void OnFileMenuClose()
		{
            try { Application.DocManager.CloseDocument(this); }
			catch (Exception exc) { Logging.Log(this, exc); }
		}
		private void OnQuickView2DClick()
		{
            try { Application.DocManager.New2DView(); }
            catch (Exception exc) { Logging.Log(this, exc); }
		}
		private void OnQuickView3DClick()
		{
            try { Application.DocManager.New3DView(); }
			catch (Exception exc) { Logging.Log(this, exc); }
		}
		private void OnQuickViewFullscreen3DClick()
		{
            try { Application.DocManager.New3DFullscreenView(); }
            catch (Exception exc) { Logging.Log(this, exc); }
		}
		private void OnShowAllClick()
		{
            ClearWhatViewPropsState();
	    }

        /// <summary>
        /// Switches tabbed MDI on or off and keeps the form properties of the child windows.
        /// </summary>
        /// <param name="enabled">Whether tabbed MDI is enabled.</param>
        private void SetTabbedMdiEnabled(bool enabled)
        {
            try
            {
                if (enabled)
                {
                    // Remember the form properties of the children
                    foreach (Form form in MdiChildren)
                    {
                        MDIChild child = form as MDIChild;
                        if (child != null)
                            m_childFormProps.Add(child.ViewGuid, child.FormProps.FormProps);
                    }
                    MainTabbedMdiManager.Enabled = enabled;

                    // Reattach 3D views to their windows
                    foreach (Form form in MdiChildren)
                    {
                        View3D view = form as View3D;
                        if (view != null)
                        {
                            ViewMap3D vm3d = view.ViewMap as ViewMap3D;
                            if (vm3d != null)
                            {
                                // Switching the MDI mode changes the child windows' host, so each
                                // 3D world view is detached and attached again to its current
                                // window.
                                vm3d.DetachWorldViewFromHandle();
                                vm3d.AttachWorldViewToWindow();
                            }
                        }
                    }
                }
                else
                {
                    try
                    {
                        MainTabbedMdiManager.Enabled = enabled;
                        foreach (Form form in MdiChildren)
                        {
                            // Restore the form properties
                            MDIChild child = form as MDIChild;
                            if (child != null)
                            {
                                ICyPersistFormProps persistProps = child.FormProps;
                                object formProps = m_childFormProps[child.ViewGuid];
                                if (formProps != null)
                                    persistProps.FormProps = (CyFormProps)formProps;
                            }

                            // Reattach 3D views to their windows
                            View3D view = form as View3D;
                            if (view != null)
                            {
                                ViewMap3D vm3d = view.ViewMap as ViewMap3D;
                                if (vm3d != null)
                                {
                                    vm3d.DetachWorldViewFromHandle();
                                    vm3d.AttachWorldViewToWindow();
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The saved properties are cleared even if restoring fails, so a later
                        // enable starts with an empty table.
                        m_childFormProps.Clear();
                    }
                }
            }
            catch (Exception exc) { MessageBox.Show(exc.Message); }
        }

		private void OnMdiParentLoaded(object sender, EventArgs e)
		{
            #region Create SystemConfig, initialize PlugIns and load toolbars

            // m_loading stays true for the whole load. It suppresses the Layout handler, which would
            // otherwise close the splash screen and run startup routines before loading finishes.
            m_loading = true;
            SystemConfig.Initialize(this); // <- SystemConfig needs to know the main form.
            Application.InitializeCoreTools();
            // Core tools and plug-ins must be initialized before the combo lists, the global
            // defaults and the supported file types are built from them.
            Application.InitializePlugIns();

            CreateCoreToolsComboBoxesList();
            CreateToolsMenus1ComboBoxList();

            // Reads the global defaults.
            Application.ReadGlobalDefaults();

            // Set all script extensions
            IOManager.UpdateSupportedFileTypes();

            InitializeWhatOutputTools();

            #region Set some controls' initial state

            // 1) Make sure the first buttons of the menus are selected initially.
            if (tlsWhatTools != null && tlsWhatTools.Tools != null && tlsWhatTools.Tools.Count > 0)
            {
                StateButtonTool stdView = tlsWhatTools.Tools[0] as StateButtonTool;
                if (stdView != null)
                    stdView.Checked = true;
            }
            if (t_Modifications != null && t_Modifications.Tools != null && t_Modifications.Tools.Count > 0)
            {
                StateButtonTool keyView = t_Modifications.Tools[0] as StateButtonTool;
                if (keyView != null)
                    keyView.Checked = true;
            }
            // 2) Initialize AnalysisParametersToolbar
            UpdateAnalysisParametersToolbarToolsDependOnLeftMenuItemsState();
            // 3) Hide any empty toolbars
            foreach (UltraToolbar tb in MainToolbarsManager.Toolbars)
            {
                // Toolbars that received no tools are hidden so that no empty bars show.
                if (tb.Tools.Count == 0)
                    tb.Visible = false;
            }

            RestoreMenuSettings();
            #endregion

            #region Style setup

            MainToolbarsManager.Style = ToolbarStyle.OfficeXP;

            #endregion

            #region Hook into toolbar events

            // The handler is attached after the initial toolbar setup, so that setup does not
            // write toolbar configuration.
            MainToolbarsManager.ToolbarModified += new ToolbarModifiedEventHandler(OnMenuFormClosing);

            #endregion

            #region Get filename from args and open it

            try
            {
                string [] cmdLineArgs = Environment.GetCommandLineArgs();

                // Create list of possible args
                ArrayList listArgs = new ArrayList();
                foreach (string arg in cmdLineArgs)
                {
                    // Ignore this execution's full path, options & directories
                    if (arg[0] == '-' || arg[0] == '/' || string.Compare(arg, System.Windows.Forms.Application.ExecutablePath, true) == 0 ||
                        !File.Exists(arg))
                        continue;
                    listArgs.Add(arg);
                }

                // Use first supported file
                string fileName = null;
                foreach (object arg in listArgs)
                {
                    // If IOManager is not initialized, the loop stops and no file is opened.
                    if (!IOManager.IsInitialized)
                        break;
                    // Only the first existing file whose type is supported as a script is opened;
                    // the rest are ignored.
                    if (IOManager.IORegistry[CyFileType.Script].IsSupportedFileType((string)arg))
                    {
                        fileName = (string)arg;
                        break;
                    }
                }
                if (fileName != null)
                {
                    try { Application.DocManager.OpenDocument(fileName); }
                    catch (Exception exc) { Logging.Log(this, exc); }
                }

                // Update UI
                UpdateUI();
            }
            catch (Exception exc) { Logging.Log(this, exc); }
            finally
            {
                m_loading = false;
            }
            #endregion

			#endregion
		}

		private void OnMdiParentActivated(object sender, EventArgs e)
		{
            View3D active = ActiveMdiChild as View3D;
            ToolBase cutAdv = GetButton(m_objWindowToolbar.Tools, "NewSectionView");
            if (active != null)
            {
                ViewMap3D vm3d = active.ViewMap as ViewMap3D;
                UpdateViewToolbar(true, vm3d);
                if (cutAdv != null)
                    cutAdv.SharedProps.Enabled = false; // Cutting is not allowed for a 3DView
                // Enable 'Output' drop-down item
                PopupMenuTool outputMenu = m_objMainMenubar.Tools["OutputMenu"] as PopupMenuTool;
                if (outputMenu != null)
                {
                    PopupMenuTool threeDMenu = outputMenu.Tools["3DOutput"] as PopupMenuTool;
                    if (threeDMenu != null)
                        threeDMenu.SharedProps.Enabled = true;
                }
            }
            else if (ActiveMdiChild is View2D)
            {
                UpdateViewToolbar(false, null);
                if (cutAdv != null)
                    cutAdv.SharedProps.Enabled = true; // Cutting is allowed for a 2DView
                // Disable 'Output' drop-down item
                PopupMenuTool outputMenu = m_objMainMenubar.Tools["OutputMenu"] as PopupMenuTool;
                if (outputMenu != null)
                {
                    PopupMenuTool threeDMenu = outputMenu.Tools["3DOutput"] as PopupMenuTool;
                    if (threeDMenu != null)
                        threeDMenu.SharedProps.Enabled = false;
                }
            }

            Application.OnMdiChildActivate(ActiveMdiChild as IView);
		}

		private void OnMdiParentLayout(object sender, LayoutEventArgs e)
		{
			// Don't react while loading.
            if (m_loading)
				return;

            #region Initial loading, centers SpashScreen and closes it.

			// Load first time.
			if (!m_firstShowHandled && e.AffectedProperty == "Visible")
			{
				try
				{
					// Set owner and close splash so it is centered above MDI Parent.
					if (SplashScreen.SplashForm != null)
						SplashScreen.SplashForm.Owner = this;

					Activate();

					SplashScreen.CloseForm();

                    // Report errors from PlugInManager.InitializePlugIns
                    Application.ReportPlugInsLoadErrors();

                    // Report expired plugins
                    LicenseExpiredDialog.ReportPlugInsExpired();

                    if (UpdateManager.NewsAvailable)
                    {
                        UpdateManager.CheckForNews(true);
                        if (UpdateManager.Options.ShouldShowNews)
                            Updater.ShowNews(true);
                    }

                    // Execute 'ShowAtStartup' routines
                    Application.ShowStartupPlugIns();
				}
				finally
				{
					m_firstShowHandled = true;
				}
			}
            #endregion
		}
		private void OnMdiParentClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // A document window that refused to close has cancelled the closing already.
            if (e.Cancel)
                return;
            #region Raise the event IPlugIn.OnAppClosing for all IPlugIns

            System.ComponentModel.CancelEventArgs pcea = new CancelEventArgs(false);
            Application.NotifyPlugInsApplicationClosing(pcea);
            // Any plug-in can veto closing. In that case the remaining close steps, including
            // toolbar saving and shutdown, are skipped.
            if (pcea.Cancel)
            {
                e.Cancel = pcea.Cancel;
                return;
            }
            #endregion

            #region Fire events and perform logic

            // Fire routines
            Application.OnMdiParentClosing(e);
            if (e.Cancel)
                return;

            // Save all custom toolbars.
            SerializeMenuSettings();

			// Shutdown runs only once closing has not been cancelled. Destroy follows in the
			// Closed handler.
			AshInet2Api.ainet_Shutdown(this.Handle);
            #endregion
		}
		private void OnMdiParentClosed(object sender, EventArgs e)
		{
			AshInet2Api.ainet_Destroy();
            System.Windows.Forms.Application.Exit();
		}

		private void OnMdiParentDragEnter(object sender, DragEventArgs e)
		{
			string fileName = FormsUtil.GetDragDropFileName(e.Data);
            try
            {
                try
                {
                    if (IOManager.IORegistry[CyFileType.Script].IsSupportedFileType(fileName))
                    {
                        e.Effect = DragDropEffects.Copy;
                        m_droppedFile = fileName;
                    }
                    else
                        e.Effect = DragDropEffects.None;
                }
                catch
                {
                    // If the file type lookup throws, the filename is dropped and m_droppedFile is cleared
                    // below, so a later drop has nothing to open.
                    fileName = null;
                }
            }
            finally
            {
                // Couldn't determine filename, don't let drop from occurring
                if (string.IsNullOrEmpty(fileName))
                    m_droppedFile = null;
            }
		}

        /// <summary>
        /// Handles the DragDrop event of the MDIParent control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        private void OnMdiParentDragDrop(object sender, DragEventArgs e)
        {
            // An empty name is turned into null before it is passed to OpenDocument.
            if (string.IsNullOrEmpty(m_droppedFile))
                m_droppedFile = null;
            try
            {
                try { Application.DocManager.OpenDocument(m_droppedFile); }
                catch (Exception exc) { Logging.Log(this, exc); }
            }
            finally
            {
                // reset
                m_droppedFile = null;
            }
        }

        /// <summary>
        /// Selects the most recent undo action.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnUndoClick(object sender, EventArgs e)
        {
            listBox1.ClearSelected();

            // With an empty history the label is blanked.
            if (this.listBox1.Items.Count > 0)
            {
                listBox1.SetSelected(0, true);
                textBox1.Text = ResourceHelper.GetString("strUndoOneAction");
            }
            else
                textBox1.Text = "";
        }
        private void OnUndoDropdown(object sender, EventArgs e)
        {
            listBox1.ClearSelected();
        }
        private void OnUndoItemClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            // Undoes the steps down to the entry clicked: the list's click has already reset its
            // selection when the button comes up, so the entry under the cursor decides.
            // Example: a click on the third entry gives three Undo calls.
            for (int i = listBox1.IndexFromPoint(e.Location) + 1, curr = 0; curr < i; curr++)
            {
                Application.ActiveFoil.Document.DocUndoManager.Undo();
            }

            ((PopupControlContainerTool)MainToolbarsManager.Tools["undo"]).ClosePopup();
        }

        private void OnUndoMouseEnter(object sender, MouseEventArgs e)
        {
            listBox1.ClearSelected();

            // Selects every entry from the top down to the one under the cursor, so the
            // highlighted range is always a contiguous run starting at index 0. If the cursor is
            // below the last item, all items stay selected.
            for (int counter = 0; counter < listBox1.Items.Count; counter++)
            {
                listBox1.SetSelected(counter, true);
                if (listBox1.GetItemRectangle(counter).Contains(e.X, e.Y))
                    break;
            }
            if (listBox1.SelectedItems.Count == 1)
                textBox1.Text = ResourceHelper.GetString("strUndoOneAction");
            else
                textBox1.Text = string.Format("{0} {1}", listBox1.SelectedItems.Count, ResourceHelper.GetString("strUndoNActions"));
        }
        private void OnRedoClick(object sender, EventArgs e)
        {
            listBox2.ClearSelected();

            if (listBox2.Items.Count > 0)
            {
                listBox2.SetSelected(0, true);
                textBox2.Text = ResourceHelper.GetString("strRedoOneAction");
            }
            else
                textBox2.Text = "";
        }
        private void OnRedoDropdown(object sender, EventArgs e)
        {
            listBox2.ClearSelected();
        }
        private void OnRedoItemClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            // Redoes the steps down to the entry clicked, the same count rule as the undo list.
            for (int i = listBox2.IndexFromPoint(e.Location) + 1, curr = 0; curr < i; curr++)
            {
                Application.ActiveFoil.Document.DocUndoManager.Redo();
            }

            ((PopupControlContainerTool)MainToolbarsManager.Tools["redo"]).ClosePopup();
        }

        private void OnRedoMouseEnter(object sender, MouseEventArgs e)
        {
            listBox2.ClearSelected();

            // Selects entries from the top down to the one under the cursor, so the highlighted
            // redo range always starts at index 0.
            for (int counter = 0; counter < listBox2.Items.Count; counter++)
            {
                listBox2.SetSelected(counter, true);
                if (listBox2.GetItemRectangle(counter).Contains(e.X, e.Y))
                    break;
            }
            if (listBox2.SelectedItems.Count == 1)
                textBox2.Text = ResourceHelper.GetString("strRedoOneAction");
            else
                textBox2.Text = string.Format("{0} {1}", listBox2.SelectedItems.Count, ResourceHelper.GetString("strRedoNActions"));
        }


        /// <summary>
        /// Adds the document to the MRU file list.
        /// </summary>
        private void OnDocumentAdded(Document document)
        {
            // Document can be null
            if (document == null || string.IsNullOrEmpty(document.DocumentFileName))
                return;

            // Get ListTool for MRU file lists
            ListTool mruList = MainToolbarsManager.Tools["MRUFiles"] as ListTool;
            if (mruList == null || mruList.ListToolItems == null)
                return;

            try
            {
                // Get new values
                string path = document.DocumentFileName;
                string file = Path.GetFileName(path);

                // Remove any item with same filename
                if (mruList.ListToolItems.Exists(path))
                    mruList.ListToolItems.Remove(mruList.ListToolItems[path]);

                // Add new item
                mruList.ListToolItems.Insert(0, path, file);
            }
            catch (System.Exception exc) { Logging.Log(this, exc); }
        }

        /// <summary>
        /// When a new document is added to the collection.
        /// </summary>
        private void OnDocManagerDocumentAdded(DocumentEventArgs e)
        {
            if (e == null)
                return;

            OnDocumentAdded(e.Document);
            ActivateToolboxItem(documentViewer1);
            // This assumes a child window is active once a document is added; ActiveMdiChild is
            // not checked for null.
            ActiveMdiChild.Focus();
        }

        /// <summary>
        /// When a document is activated.
        /// Adds the document to the MRU file list.
        /// </summary>
        /// <param name="e">Event argument with the document.</param>
        private void OnDocManagerDocActivated(DocumentEventArgs e)
        {
            if (e == null)
                return;

            // Activating a document moves it to the top of the recent-files list.
            OnDocumentAdded(e.Document);
        }

        /// <summary>
        /// Invokes GC.Collect()
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        private static void CollectMemory(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Any exception from the forced collection is ignored, so the timer callback never
            // throws.
            try { GC.Collect(); }
            catch (Exception) {/* ignore */}
        }
        #endregion
    }
}
