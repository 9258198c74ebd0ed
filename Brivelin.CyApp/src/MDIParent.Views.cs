/*
 * Implements the main MDI form's part in managing views, plug-in menus and toolbars, the undo/redo
 * lists and messages from a second application instance. InitializeContainer registers file
 * loaders and writers per file type and hooks document events, so it runs before documents are
 * loaded or saved. CreateView and RecreateView build 2D or 3D child windows, tie them to a
 * document through their view map, view manager and view foil, and show them. Plug-in tools are
 * created from ToolsData, keyed by the string form of their Guid, and menu entries are later found
 * again through m_Menu by that same key. A background thread serves a named pipe and forwards each
 * received string to the UI thread by posting a window message.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Views;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
namespace Brivelin.CyApp
{
    public partial class MDIParent : Form, IMDIParent
    {
        #region Constructor

        /// <summary>
        /// Initializes the MDI container
        /// </summary>
        private void InitializeContainer()
        {
            // Assigned before anything else, so the registration and plug-in initialization below
            // can already reach this form through CyCore.Application.MDIParent.
            CyCore.Application.MDIParent = this;

            // IO-Register
            IORegister extFile = IOManager.IORegistry[CyFileType.Document];
            // Each file type has one IORegister whose Loaders and Writers lists receive the
            // handlers used to read and write that type.
            extFile.Loaders.Add(new DocumentLoader());
            extFile.Writers.Add(new DocumentWriter());

            extFile = IOManager.IORegistry[CyFileType.Symbol];
            extFile.Loaders.Add(new SymbolLoader());
            extFile.Writers.Add(new SymbolWriter());

            // Only a writer is registered here, so this template type can be written through the
            // registry but not loaded.
            extFile = IOManager.IORegistry[CyFileType.DisclosureTemplate];
            extFile.Writers.Add(new ReportWriter(new ReportData()));

            // Only a loader is registered here, so this template type can be loaded through the
            // registry but not written.
            extFile = IOManager.IORegistry[CyFileType.FJLTemplate];
            extFile.Loaders.Add(new ReportTemplateLoader());

            extFile = IOManager.IORegistry[CyFileType.Part];
            extFile.Loaders.Add(new Loader());
            extFile.Writers.Add(new Writer());

            //aec-plugin
            CyAEC.AECManager.Initialize();

            // Hook ToolData events for plug-in tools
            CyCore.Application.DocManager.DocumentLoaded += new DocumentEventHandler(PlugInTool_OnDocumentLoaded);
            CyCore.Application.DocManager.DocumentWritten += new DocumentEventHandler(PlugInTool_OnDocumentWritten);
        }

        #endregion

        /// <summary>
        /// Finds the plug-in menu whose tool key equals menuID and removes the sub tool whose key
        /// equals menuEntryID from its popup owner, from the toolbar manager and from the entry
        /// map; if either is not found, nothing happens.
        /// </summary>
        public void PlugInMenubarRemoveEntry(Guid menuID, Guid menuEntryID)
        {
            //disable plugin's menu entry
            if (menuID == Guid.Empty)
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");

            if (menuEntryID == Guid.Empty)
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuEntryID");

            // Guid.ToString gives the same text as the ToolID.ToString() keys set in
            // AddPlugInTool, so plain string comparison finds the tools.
            String toolKey = menuID.ToString();
            String entryKey = menuEntryID.ToString();

            foreach (MenuToolEntry menuTool in m_Menu)
            {
                if (toolKey == menuTool.tool.Key)
                {
                    //search menu entry with given id.
                    foreach (KeyValuePair<ToolBase, CyCore.PlugIn.MenuEntry> kvp in menuTool.toolMenuEntryMap)
                    {
                        ToolBase subtool = kvp.Key;
                        if (subtool.Key == entryKey)
                        {
                            //this is the tool to remove
                            PopupMenuTool subOwner = subtool.Owner as PopupMenuTool;
                            if (subOwner != null)
                            {
                                subOwner.Tools.Remove(subtool);
                            }

                            MainToolbarsManager.Tools.Remove(subtool);

                            //remove from map
                            menuTool.toolMenuEntryMap.Remove(kvp);

                            // The method returns right after changing the map, so the enumeration
                            // over toolMenuEntryMap is never resumed after it has been changed.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same key search as PlugInMenubarRemoveEntry; an unknown menu or entry is
        /// ignored without an error.
        /// </summary>
        public void PlugInMenubarEnableEntry(Guid menuID, Guid menuEntryID, bool enable)
        {
            //disable plugin's menu entry
            if (menuID == Guid.Empty)
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");

            if (menuEntryID == Guid.Empty)
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuEntryID");

            String toolKey = menuID.ToString();
            String entryKey = menuEntryID.ToString();

            foreach (MenuToolEntry menuTool in m_Menu)
            {
                if (toolKey == menuTool.tool.Key)
                {
                    //search menu entry with given id.
                    foreach (KeyValuePair<ToolBase, CyCore.PlugIn.MenuEntry> kvp in menuTool.toolMenuEntryMap)
                    {
                        ToolBase subtool = kvp.Key;
                        if (subtool.Key == entryKey)
                        {
                            // SharedProps is shared by every instance of the tool, so the entry is
                            // enabled or disabled wherever it is placed.
                            subtool.SharedProps.Enabled = enable;
                            return;
                        }
                    }
                }
            }
        }

        public void TaskbarAddEntry(Guid entryGuid, String entryText, System.Drawing.Image entryImage)
        {
        }

        public void TaskbarRemoveEntry(Guid entryGuid)
        {
        }

        /// <summary>
        /// Add a new (or existing) custome views and makes it visible.
        /// </summary>
        public IView CreateView(Document document, ViewMan viewMan, BFoil activeFoil, Boolean fullscreen)
        {
            // Missing arguments yield null; a viewMan that is neither a ViewMan2D nor a ViewMan3D
            // also ends with null at the check below.
            if (document == null || viewMan == null || activeFoil == null)
                return null;

            // Create the new child window.
            MDIChild newChild = null;
            BView baseView = null;

            /// Create 2D-View
            ViewMan2D viewMan2D = viewMan as ViewMan2D;
            if (viewMan2D != null)
            {
                // A 2D view gets a single View2DProperties entry that copies scale and display
                // flags from its view manager.
                newChild = new View2D(this, document, viewMan2D);

                BasePropertiesCollList virtInitialProperties = new BasePropertiesCollList(null, 1);
                View2DProperties newProps = new View2DProperties(viewMan2D is ViewManSection);

                newProps.ObjectName = newChild.GetViewTitle();
                newProps.Scale = viewMan2D.Scale;
                // Each flag is tested by masking, for example RepresentationFlags = Exact3DObjects
                // | SectionHiddenLines gives Exact3DObjects true, Contour3DObjects false and
                // SectionHiddenLine true.
                newProps.Exact3DObjects = (viewMan2D.RepresentationFlags & ViewMan2D.Representation2D.Exact3DObjects) == ViewMan2D.Representation2D.Exact3DObjects;
                newProps.Contour3DObjects = (viewMan2D.RepresentationFlags & ViewMan2D.Representation2D.Contour3DObjects) == ViewMan2D.Representation2D.Contour3DObjects;
                newProps.SectionHiddenLine = (viewMan2D.RepresentationFlags & ViewMan2D.Representation2D.SectionHiddenLines) == ViewMan2D.Representation2D.SectionHiddenLines;

                // Section view managers also pass on their clip line and default clip fill so the
                // section cut draws with them.
                ViewManSection vmSection = viewMan2D as ViewManSection;
                if (vmSection != null)
                {
                    newProps.SectionView = true;
                    newProps.ClipLineProps = vmSection.ClipLineProps;
                    newProps.ClipFillProps = vmSection.ClipDefaultFillProps;
                }

                virtInitialProperties.Add(newProps);

                // The base view gets its own WorkingPlane object built from the active foil's
                // plane, and the single properties entry above.
                baseView = new BView2D(newChild, document, newChild.ViewName, new WorkingPlane(activeFoil.WorkingPlane), virtInitialProperties);
            }

            /// Create 3D-view
            if (viewMan is ViewMan3D)
            {
                // creating base child object
                if (fullscreen)
                {
                    // The fullscreen variant is shown modally at the end of this method; the
                    // normal View3D is shown as an ordinary MDI child.
                    newChild = new View3DFullscreen(this, document, viewMan as ViewMan3D);
                }
                else
                {
                    newChild = new View3D(this, document, viewMan as ViewMan3D);
                }


                // settings up view properties
                BasePropertiesCollList virtInitialProperties = new BasePropertiesCollList(null, 3);

                // first have to insert the view properties
                View3DProperties props = new View3DProperties();
                // The title comes from the child window, so the properties object shows the same
                // name as the window.
                props.ObjectName = newChild.GetViewTitle();
                virtInitialProperties.Add(props);

                // now the rest of the documents properties
                virtInitialProperties.Add(CyCore.Application.VisuSettings.View);
                // After the view's own properties come the application-wide VisuSettings objects
                // (View, Snap3d, SunAndMoon, Raytrace, Walkthrough), so a new 3D view starts with
                // the current global settings.
                virtInitialProperties.Add(CyCore.Application.VisuSettings.Snap3d);
                virtInitialProperties.Add(CyCore.Application.VisuSettings.SunAndMoon);
                virtInitialProperties.Add(CyCore.Application.VisuSettings.Raytrace);
                virtInitialProperties.Add(CyCore.Application.VisuSettings.Walkthrough);

                baseView = new BView3D(newChild, document, newChild.ViewName, new WorkingPlane(activeFoil.WorkingPlane), virtInitialProperties);
            }

            // Reached when viewMan matched neither view type.
            if (newChild == null)
                return null;

            // The view map must hold both foils before the view manager fills in objects and the
            // view is registered with the document.
            newChild.ViewMap.ActiveFoil = activeFoil;
            newChild.ViewMap.ViewFoil = baseView;
            // Objects are inserted into the view manager before it is added to the document, so it
            // is complete when the document starts using it.
            viewMan.InsertAllObjects();
            document.AddViewMan(viewMan);
            document.Views.Add(newChild);

            /// try to find an old foil and set it as new for this foil (for redo)
            document.AddFoil(baseView, true);

            // For fullscreen, viewpoint and rendering state are taken from the currently active
            // View3D, if any, so the fullscreen window shows the same scene from the same camera.
            if (fullscreen)
            {
                View3D activeView = this.ActiveMdiChild as View3D;
                if (activeView != null)
                {
                    ViewMap3D oldView = activeView.ViewMap as ViewMap3D;
                    if (oldView != null)
                    {
                        ViewMap3D newView = newChild.ViewMap as ViewMap3D;
                        if (newView != null)
                        {
                            // The viewpoint is copied as a BViewPoint value extracted from the old
                            // map rather than by sharing renderers.
                            BViewPoint viewPoint = oldView.ExtractViewPoint();
                            newView.SetViewpoint(viewPoint);
                            newView.Renderer.BackgroundColor = oldView.Renderer.BackgroundColor;
                            newView.Renderer.BackgroundImage = oldView.Renderer.BackgroundImage;
                            newView.Renderer.BackgroundMode = oldView.Renderer.BackgroundMode;
                            newView.Renderer.TopColor = oldView.Renderer.TopColor;
                            newView.Renderer.HighColor = oldView.Renderer.HighColor;
                            newView.Renderer.LowColor = oldView.Renderer.LowColor;
                            newView.Renderer.BottomColor = oldView.Renderer.BottomColor;
                            newView.Renderer.DisplayMode = oldView.Renderer.DisplayMode;
                            newView.InternalLightsOn = oldView.InternalLightsOn;
                            newView.IsOrtho = oldView.IsOrtho;
                        }
                    }
                }

                // fullscreen mode
                Screen screen = Screen.FromRectangle(RectangleToScreen(ClientRectangle));
                // The screen that shows this form is used; the primary screen is the fallback.
                if (screen == null)
                    screen = Screen.PrimaryScreen;
                System.Drawing.Rectangle rect = screen.Bounds;
                newChild.Location = new System.Drawing.Point(rect.Left, rect.Top);
                newChild.Size = new System.Drawing.Size(rect.Width, rect.Height);
                // ShowDialog is modal, so this call and CreateView only return after the
                // fullscreen window has been closed.
                newChild.ShowDialog();
            }
            else
            {
                // A normal view is shown modelessly and CreateView returns at once.
                newChild.Show();
            }
            return newChild;
        }

        /// <summary>
        /// Recreating a view
        /// </summary>
        public IView RecreateView(Document document, ViewMan viewMan, Guid viewGuid, CyFormProps formProps, Guid activeFoilGuid, BView viewFoil)
        {
            // Rebuilds a view with a known Guid and stored form properties; no fullscreen variant
            // is offered here, and an unknown viewMan type returns null.
            if (document == null || viewMan == null || viewFoil == null)
                return null;

            // Create the new child window.
            MDIChild newChild = null;

            /// Create 2D-View
            ViewMan2D viewMan2D = viewMan as ViewMan2D;
            if (viewMan2D != null)
            {
                // The stored viewGuid and formProps go to the constructor so the window keeps its
                // earlier identity and layout.
                newChild = new View2D(this, document, viewMan2D, viewGuid, formProps);
            }

            /// Create 3D-view
            if (viewMan is ViewMan3D)
            {
                // creating base child object
                newChild = new View3D(this, document, viewMan as ViewMan3D, viewGuid, formProps);
            }

            if (newChild != null)
            {
                // If the stored active foil is not found, the first selectable BFoil in the
                // document group's object list is used; with none, ActiveFoil is set to null.
                BFoil activeFoil = document.FindBaseObjectByGuid(activeFoilGuid) as BFoil;
                if (activeFoil == null)
                {
                    foreach (IBaseObject baseObj in document.DocumentGroup.BaseObjectList)
                    {
                        BFoil foil = baseObj as BFoil;
                        if (foil != null)
                        {
                            if (foil.IsSelectable)
                            {
                                activeFoil = foil;
                                break;
                            }
                        }
                    }
                }

                // settings active and default foil
                newChild.ViewMap.ActiveFoil = activeFoil;
                newChild.ViewMap.ViewFoil = viewFoil;
                // Unlike CreateView, this path does not insert objects into the view manager or
                // add the view manager and foil to the document; it only adds the child to
                // document.Views.
                document.Views.Add(newChild);

                // A view stored as hidden is not shown but told it was recreated invisible;
                // without stored props it is always shown.
                if (formProps != null)
                {
                    if (formProps.Visible)
                        newChild.Show();
                    else
                        newChild.FormProps.OnInvisibleRecreation();
                }
                else
                {
                    newChild.Show();
                }
            }
            return newChild;
        }

        /// <summary>
        /// Compares each MDI child by reference with the given view and closes every match; a view
        /// that is not an MDI child of this form is ignored.
        /// </summary>
        public void CloseView(IView view)
        {
            foreach (Form child in MdiChildren)
            {
                if (Object.ReferenceEquals(child, view))
                    child.Close();
            }
        }

        /// <summary>
        /// A view already in m_CustomViews (same reference) is made visible and brought to front
        /// instead of being added twice.
        /// </summary>
        public void AddCustomView(CyBaseChild childView)
        {
            foreach (CyBaseChild child in m_CustomViews)
            {
                if (Object.ReferenceEquals(child, childView))
                {
                    child.Visible = true;
                    child.BringToFront();
                    return;
                }
            }

            m_CustomViews.Add(childView);
            childView.Show();
        }

        /// <summary>
        /// Closing an existing custom view.
        /// </summary>
        public void RemoveCustomView(CyBaseChild childView)
        {
            // Closes only a view that is in m_CustomViews; others are ignored.
            foreach (CyBaseChild child in m_CustomViews)
            {
                if (Object.ReferenceEquals(child, childView))
                {
                    // after a close event the "OnChildClose" method removes the form from the list
                    child.Close();
                    // Leaving the loop at once keeps it from stepping over m_CustomViews after the
                    // close handling has removed the form from it.
                    return;
                }
            }
        }

        /// <summary>
        /// Newest entries are inserted at index 0, so the top of the list is the most recent step;
        /// the undo button is enabled even when undoText is null.
        /// </summary>
        public void AddToUndoListBox(String undoText)
        {
            if (undoText != null)
                this.listBox1.Items.Insert(0, undoText);

            this.EnableUndoButton(true);
        }

        public void AddToRedoListBox(String redoText)
        {
            if (redoText != null)
                this.listBox2.Items.Insert(0, redoText);

            this.EnableRedoButton(true);
        }

        /// <summary>
        /// A negative index removes nothing, but the empty check still runs; an index past the end
        /// makes ListBox throw ArgumentOutOfRangeException.
        /// </summary>
        public void RemoveFromUndoListBox(Int32 index)
        {
            if (index >= 0)
                listBox1.Items.RemoveAt(index);

            // if last object was removed
            if (listBox1.Items.Count == 0)
                EnableUndoButton(false);
        }

        /// <summary>
        /// Same rule as RemoveFromUndoListBox, for the redo list and button.
        /// </summary>
        public void RemoveFromRedoListBox(Int32 index)
        {
            // The <Index> is always 0 (last item)
            if (index >= 0)
                listBox2.Items.RemoveAt(index);

            if (listBox2.Items.Count == 0)
            {
                EnableRedoButton(false);
            }
        }

        /// <summary>
        /// Clearing a list always disables its button, keeping the button state in step with the
        /// list contents.
        /// </summary>
        public void ClearUndoListBox()
        {
            listBox1.Items.Clear();
            this.EnableUndoButton(false);
        }

        public void ClearRedoListBox()
        {
            listBox2.Items.Clear();
            this.EnableRedoButton(false);
        }

        /// <summary>
        /// Relies on a tool with the key "undo" being registered in MainToolbarsManager.
        /// </summary>
        public void EnableUndoButton(Boolean enabled)
        {
            MainToolbarsManager.Tools["undo"].SharedProps.Enabled = enabled;

        }

        public void EnableRedoButton(Boolean enabled)
        {
            MainToolbarsManager.Tools["redo"].SharedProps.Enabled = enabled;
        }
        public void UnPinDockManager()
        {
            // Only the panes of the first dock area are unpinned; other dock areas keep their
            // state.
            using (DockablePaneBaseEnumerator panes = MainDockManager.DockAreas[0].Panes.GetEnumerator())
            {
                while (panes.MoveNext())
                {
                    // The cast expects every pane in that area to be a DockableControlPane; a pane
                    // of another type would raise InvalidCastException.
                    DockableControlPane pane = (DockableControlPane)panes.Current;
                    pane.Pinned = false;
                }
            }
        }

        /// <summary>
        /// Initializes and places the current language menu on the tool bar
        /// </summary>
        private void InitializeLanguagesMenu()
        {
            // ToolValueChanged events are switched off while buttons are created and the current
            // language is checked, so this setup does not trigger language change handling;
            // finally turns them on again even after an error.
            MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolValueChanged, false);
            try
            {
                /* fill the languages */
                PopupMenuTool pm = MainToolbarsManager.Tools["Language"] as PopupMenuTool;
                if (pm != null)
                {
                    /// Determine Current Language
                    String currentLanguage = RegistryAccess.GetStringRegistryValue("Language", "de-DE");
                    // Only specific cultures (such as "de-DE", not neutral ones like "de") can
                    // match the folder names compared below.
                    CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);


                    // Every subfolder of the executable's folder is a candidate; folders whose
                    // names are not culture names never produce a menu entry.
                    String folderPath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                    List<String> directories = new List<String>(Directory.GetDirectories(folderPath));

                    // normalize path to display only language name in menu
                    for (Int32 i = 0; i < directories.Count; i++)
                    {
                        // Reduced to the folder name, for example a full path ending in "en-US"
                        // becomes "en-US".
                        directories[i] = Path.GetFileName(directories[i]);
                    }

                    // make sure that the default language is in for fallback
                    if (!directories.Contains("de-DE"))
                    {
                        // make sure that always the default language with guaranteed complete 
                        // resources is available in menu
                        directories.Insert(0, "de-DE");
                    }

                    // The outer loop runs over cultures, so menu order follows
                    // CultureInfo.GetCultures, not folder order; for example folders "fr-FR",
                    // "Plugins" and "en-US" plus the inserted "de-DE" give three entries, and
                    // "Plugins" gives none.
                    for (Int32 i = 0; i < cultures.Length; i++)
                    {
                        foreach (String directory in directories)
                        {
                            if (Path.GetFileName(directory) == cultures[i].Name)
                            {
                                // The culture name is the tool key, so it must be unique in
                                // MainToolbarsManager.Tools.
                                StateButtonTool t = new StateButtonTool(cultures[i].Name);
                                t.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
                                t.SharedProps.Caption = cultures[i].DisplayName;
                                MainToolbarsManager.Tools.Add(t);

                                pm.Tools.Add(t);


                                // The stored language (read with "de-DE" as the fallback) is
                                // checked and its key kept in the popup's Tag.
                                if (cultures[i].Name == currentLanguage)
                                {
                                    pm.Tag = t.Key;
                                    t.Checked = true;
                                }
                                // One match per culture is enough, so the directory loop stops
                                // here.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors are only logged; the menu keeps whatever entries were added before the
                // error.
                Brivelin.PrilaZo.Logging.Log(this, "InitializeLanguagesMenu", exc.Message, LoggingType.Error);
            }
            finally
            {
                MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolValueChanged, true);
            }
        }

        /// <summary>
        /// App Instances: 2nd Process Handling
        /// Target: Handle souraces from another instance
        /// </summary>
        private void DisplayManagedPipe()
        {
            // Runs on the thread started by LaunchPipeThread: it serves one client at a time,
            // stores each received string and asks the UI thread to handle it through a posted
            // window message.
            String receivedString;
            MethodInvoker processPipe = null;

            try
            {
                // create ManagedPipe
                m_objRemoteProcessingPipe = new ManagedPipe("BrivelinCyViewerTransfer",
                                    ManagedPipe.ManagedPipeType.Server,
                                    ManagedPipe.BlockingMode.Blocking,
                                    4096);
                // The pipe is stored in a field so it can be disposed from elsewhere, which ends
                // the loop by an exception caught below.
                m_objRemoteProcessingPipe.Open();

                while (true)
                {
                    // Blocks until another process connects to the pipe.
                    m_objRemoteProcessingPipe.WaitForClientToConnect();

                    receivedString = m_objRemoteProcessingPipe.Receive();

                    // fire the event if the string is not null
                    if (receivedString != null)
                    {
                        // save the received string so that another process can access it
                        m_strRemoteProcessingPipeMessage = receivedString;

                        // The delegate is built once and reused for every later message.
                        if (processPipe == null)
                        {
                            processPipe =
                                delegate
                                {
                                    // send a message to the MainForm main thread
                                    // do not use invoke here -> Invoke means that it will wait for it
                                    User32Api.PostMessage(Handle, s_iTraceViewWindowMessageID, 1, 0);
                                };
                        }
                        // Invoke waits until the delegate has run on the UI thread, but the
                        // delegate only posts a message, so the pipe thread is not held until the
                        // message has been processed; the stored string holds only the latest
                        // message.
                        Invoke(processPipe);
                    }

                    // The client is disconnected after each message so the next
                    // WaitForClientToConnect can accept a new one.
                    m_objRemoteProcessingPipe.DisconnectClient();
                }
            }
            // this exception will be thrown and handled without warning, 
            // when the application "this" is closed and the managedPipe
            // object gets disposed while the client is waiting
            catch { }
        }

        /// <summary>
        /// Start a thread for the named pipe to communicate with another process
        /// </summary>
        private void LaunchPipeThread()
        {
            // Any failure to start the thread is swallowed, so the application runs without the
            // pipe.
            try
            {
                // launch a thread for the ManagedPipe
                m_objRemoteProcessingThread = new Thread(DisplayManagedPipe);
                // A background thread does not keep the process alive after the main form has
                // closed.
                m_objRemoteProcessingThread.IsBackground = true;
                m_objRemoteProcessingThread.Start();
            }
            catch { }
        }
        /// <summary>
        /// Convenience function for initializing icons and caption texts
        /// </summary>
        private void InitializeResources()
        {
            this.Icon = VersionResources.AppIcon;
            this.Text = VersionResources.Caption;
            this.BackgroundImage = VersionResources.Background;
        }

        /// <summary>
        /// Aborts the tools of the active child's document; nothing happens if no child is active
        /// or the active child is not an MDIChild, and errors are shown in a message box.
        /// </summary>
        private void AbortAllToolStates()
        {
            try
            {
                MDIChild view = ActiveMdiChild as MDIChild;
                if (view != null)
                {
                    Document doc = view.Document;
                    doc.ToolStack.AbortAllTools();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Handles <see cref="Document.DocumentLoaded"/> events of the whole document handling
        /// pipeline to initialize plug-in tools in the <see cref="ToolData.ObjectList"/>.
        /// </summary>
        /// <param name="tool">Plug-in tool data.</param>
        /// <param name="categoryTools">Category of the plug-in tool.</param>
        private void PlugInTool_OnDocumentLoaded(CyCore.PlugIn.ToolsData tool, CyCore.PlugIn.CategoryToolsData categoryTools)
        {
            // A null tool throws at once; an exception from the plug-in's handler is caught, shown
            // and logged instead of breaking the loading.
            if (tool == null)
                throw new BaseArgumentNullException("tool");

            // Once the document has been loaded we have to look 
            // if any plugins are referenced in the "ObjectList" 
            // of this tool for instantiation. The references objects
            // are instances of "IView" since plugins only reference
            // to existing visuals.
            try
            {
                // Run the default right-click tool handler
                tool.DefaultRightClickHandler();
            }
            catch (Exception exc)
            {
                // Create message strings
                String plugInName = ResourceHelper.GetString("strUnknown");
                // The plug-in name falls back to the "strUnknown" resource text when the category,
                // its plug-in or the name is missing.
                if (categoryTools != null)
                    if (categoryTools.CategoryPlugIn != null)
                        if (categoryTools.CategoryPlugIn.Name != null)
                            plugInName = categoryTools.CategoryPlugIn.Name;

                String caption = ResourceHelper.GetString("strPlugInExceptionTitle");
                // The resource format string receives plug-in name, exception message and stack
                // trace as its three arguments.
                String text = String.Format(ResourceHelper.GetString("strPlugInExceptionMsg"),
                                plugInName, exc.Message, exc.StackTrace);

                // Display the exception
                MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logging.Log(this, text, LoggingType.Error);
            }
        }

        /// <summary>
        /// Handles <see cref="PlugIn.Tool.DocumentRightClicked"/> events of the tool handling
        /// pipeline to initialize plug-in tools in the <see cref="ToolData.ObjectList"/>.
        /// </summary>
        /// <param name="jobject">Event parameters.</param>
        private void PlugInTool_OnDocumentRightClicked(Object jobject, IView baseView, Guid factoryId, CyCore.PlugIn.CategoryToolsData categoryTools, CyCore.PlugIn.ToolsData tool)
        {
            // Dispatches on the delegate type held in jobject; a jobject of any other type is
            // ignored without an error.
            if (jobject == null)
                throw new BaseArgumentNullException("clickHandler");

            try
            {
                // jobject can be of type "ToolClickEventHandler" or
                // "ToolRightClickEventHandler" according to the tool 
                // category
                if (jobject is CyCore.PlugIn.ToolClickEventHandler)
                {
                    // For a click handler, the tool first makes its object visible in the view
                    // before the handler runs.
                    if (tool != null)
                        tool.EnsureObjectVisibility(baseView);

                    // Cast it
                    CyCore.PlugIn.ToolClickEventHandler eh = jobject as CyCore.PlugIn.ToolClickEventHandler;
                    eh(baseView, factoryId);
                }
                else if (jobject is CyCore.PlugIn.ToolRightClickEventHandler)
                {
                    // Cast it
                    CyCore.PlugIn.ToolRightClickEventHandler eh = jobject as CyCore.PlugIn.ToolRightClickEventHandler;
                    eh(baseView, factoryId);
                }
            }
            catch (Exception exc)
            {
                // Create message strings
                String plugInName = ResourceHelper.GetString("strUnknown");
                if (categoryTools != null)
                    if (categoryTools.CategoryPlugIn != null)
                        if (categoryTools.CategoryPlugIn.Name != null)
                            plugInName = categoryTools.CategoryPlugIn.Name;

                String caption = ResourceHelper.GetString("strPlugInExceptionTitle");
                String text = String.Format(ResourceHelper.GetString("strPlugInExceptionMsg"),
                                plugInName, exc.Message, exc.StackTrace);

                // Display the exception
                MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logging.Log(this, text, LoggingType.Error);
            }
        }

        /// <summary>
        /// Creates the tool of a plug-in (with its sub tools) and places it on the main toolbar
        /// </summary>
        private void AddPlugInTool(ref Boolean startNewGroup, ImageList imageList, CyCore.PlugIn.ToolsData toolData)
        {
            // Builds the tool from toolData, registers it with MainToolbarsManager, places it
            // hidden on m_objWhatToolbar and adds its sub tools; startNewGroup is consumed by the
            // first tool placed after the caller set it.
            ToolBase tool;
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();

            if (toolData.ToolType == CyCore.PlugIn.ToolsData.TypeOfTool.StateButton)
            {
                tool = new StateButtonTool(toolData.ToolID.ToString());
            }
            else if (toolData.ToolType == CyCore.PlugIn.ToolsData.TypeOfTool.Button)
            {
                tool = new ButtonTool(toolData.ToolID.ToString());
            }
            else if (toolData.ToolType == CyCore.PlugIn.ToolsData.TypeOfTool.PopupMenu)
            {
                PopupMenuTool popupTool = new PopupMenuTool(toolData.ToolID.ToString());
                popupTool.DropDownArrowStyle = DropDownArrowStyle.Segmented;
                tool = popupTool;
            }
            else
            {
                // An unknown tool type adds nothing and leaves startNewGroup unchanged.
                tool = null;
            }

            if (tool == null)
                return;

            // ToolImageIndex must be a valid index into imageList.
            appearance.Image = imageList.Images[toolData.ToolImageIndex];
            tool.SharedProps.AppearancesSmall.Appearance = appearance;
            tool.SharedProps.Caption = toolData.ToolName;
            tool.SharedProps.CustomizerCaption = toolData.ToolName;
            MainToolbarsManager.Tools.Add(tool);

            // place the tool on the main toolbar
            m_objWhatToolbar.Tools.AddTool(tool.Key);
            // The toolbar holds its own instance of the tool, found again by key, and its
            // InstanceProps are set on that instance rather than on the shared tool.
            ToolBase toolInstance = m_objWhatToolbar.Tools[tool.Key];
            // The instance starts hidden on the toolbar.
            toolInstance.InstanceProps.Visible = DefaultableBoolean.False;
            toolInstance.InstanceProps.IsFirstInGroup = toolData.FirstInGroup;
            // A pending group start overrides toolData.FirstInGroup and is reset through ref, so
            // only one tool starts the new group.
            if (startNewGroup)
            {
                toolInstance.InstanceProps.IsFirstInGroup = true;
                startNewGroup = false;
            }

            // Popup menus get their sub tools built directly here; other tools with sub tools are
            // handed to AddPlugInSubTools.
            if (toolData.ToolType == CyCore.PlugIn.ToolsData.TypeOfTool.PopupMenu && toolData.SubOrHowTools != null)
            {
                PopupMenuTool popupTool = (PopupMenuTool)tool;
                foreach (CyCore.PlugIn.ToolsData subToolData in toolData.SubOrHowTools)
                {
                    Infragistics.Win.Appearance subAppearance = new Infragistics.Win.Appearance();
                    ToolBase subTool;

                    // The state buttons of a popup are one choice: checking one unchecks the others.
                    if (subToolData.ToolType == CyCore.PlugIn.ToolsData.TypeOfTool.StateButton)
                        subTool = new StateButtonTool(subToolData.ToolID.ToString(), toolData.ToolID.ToString());
                    else if (subToolData.ToolType == CyCore.PlugIn.ToolsData.TypeOfTool.Button)
                        subTool = new ButtonTool(subToolData.ToolID.ToString());
                    else if (subToolData.ToolType == CyCore.PlugIn.ToolsData.TypeOfTool.PopupMenu)
                        subTool = new PopupMenuTool(subToolData.ToolID.ToString());
                    else
                        continue;

                    // Each sub tool gets its own Appearance object with its own image.
                    subAppearance.Image = imageList.Images[subToolData.ToolImageIndex];
                    subTool.SharedProps.AppearancesSmall.Appearance = subAppearance;
                    subTool.SharedProps.Caption = subToolData.ToolName;
                    subTool.SharedProps.CustomizerCaption = subToolData.ToolName;

                    // the first state button of the popup is checked
                    if (Object.ReferenceEquals(subToolData, toolData.SubOrHowTools[0]) && subTool is StateButtonTool)
                        ((StateButtonTool)subTool).Checked = true;

                    // Sub tools are registered with the manager first and then added to the popup
                    // by key, the same order used for the parent tool.
                    MainToolbarsManager.Tools.Add(subTool);
                    popupTool.Tools.AddTool(subTool.Key);
                    ToolBase subToolInstance = popupTool.Tools[subTool.Key];
                    subToolInstance.InstanceProps.IsFirstInGroup = subToolData.FirstInGroup;

                    // Sub tools that have entries of their own pass them on to AddPlugInSubTools.
                    if (subToolData.SubOrHowTools != null)
                        AddPlugInSubTools(imageList, subToolData);
                }
            }
            else if (toolData.SubOrHowTools != null)
            {
                AddPlugInSubTools(imageList, toolData);
            }
        }

        /// <summary>
        /// Enables or disables the document related menu entries of the plug-ins
        /// </summary>
        private void EnablePlugInMenuEntries(Boolean enable)
        {
            // Changes only entries whose MenuEntry is null or marked DocumentRelated; popup menu
            // tools and null entries are skipped.
            foreach (MenuToolEntry menuTool in m_Menu)
            {
                if (menuTool != null)
                {
                    foreach (KeyValuePair<ToolBase, CyCore.PlugIn.MenuEntry> kvp in menuTool.toolMenuEntryMap)
                    {
                        ToolBase subtool = kvp.Key;
                        CyCore.PlugIn.MenuEntry menuEntry = kvp.Value;
                        if (subtool != null && !(subtool is PopupMenuTool))
                        {
                            if (menuEntry == null || menuEntry.DocumentRelated)
                                subtool.SharedProps.Enabled = enable;
                        }
                    }
                }
            }
        }
    }
}
