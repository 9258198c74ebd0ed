/*
 * Creates, opens, saves, closes and emergency-saves documents, and creates the views that show
 * them, while raising the matching document and view events. New or loaded documents are added to
 * Application.DocList, and the first view is opened on a selectable foil. Saving goes through
 * SaveDocumentCore, which picks a writer, may show the save dialog, and raises DocumentWriting
 * before WriteDocument and DocumentWritten after it. WriteDocument keeps a backup of an existing
 * file while it writes. Closing asks about unsaved changes, raises DocumentClosing and closes
 * every view of the document. RemoveDocument disposes the document and raises DocumentClosed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyCore.Serialization;
using Brivelin.CyGUI;
using Brivelin.CyCore.Sections;
using Brivelin.CyCore.Views;
using Brivelin.PrilaZo.IO;
using System.IO;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Drawing;


namespace Brivelin.CyCore
{
    #region DocumentManager...
    /// <summary>
    /// DocumentManager class for document managing.
    /// </summary>
    public class DocumentManager:IDocumentManager
    {
        #region Fields...
        /// <summary>
        /// Set in SaveAllDocuments for one document at a time, and only when that document already
        /// has a file on disk. It is disposed and reset to null in a finally block after each
        /// SaveDocumentCore call, so it is null outside that window.
        /// </summary>
        internal PreviewInfo previewInfo;
        /// <summary>
        /// Non-null only while CloseDocument runs, so IsClosingDocument can report the document
        /// during the save prompt, the DocumentClosing handlers and the closing of its views.
        /// </summary>
        private Document closingDocument = null;
        /// <summary>
        /// Non-null only while CloseView runs. The finally block in CloseView resets it even when
        /// closing throws.
        /// </summary>
        private IView closingView = null;
        #endregion



        #region Events...

        #region IDocumentManager events...
    public event DocumentEventHandler DocumentCreated;
        public event DocumentCancelEventHandler DocumentLoading;
        public event DocumentEventHandler DocumentDeserialized;
        public event DocumentEventHandler DocumentLoaded;
        public event DocumentCancelEventHandler DocumentWriting;
        public event DocumentEventHandler DocumentWritten;
        public event DocumentCancelEventHandler DocumentClosing;
        public event DocumentEventHandler DocumentClosed;
        public event DocumentEventHandler ActiveDocumentChanged;
        public event ViewEventHandler ViewCreated;
        public event ViewCancelEventHandler ViewClosing;
        public event ViewEventHandler ViewClosed;
        public event ViewEventHandler ActiveViewChanged;
        public event ViewEventHandler ViewVisibilityChanged;
        public event ViewEventHandler ActiveViewFoilChanged;
        /// <summary>
        /// Handlers run before the main window refreshes its UI, so the refresh sees any changes
        /// the handlers made to the new document.
        /// </summary>
        internal void OnDocumentCreated(DocumentEventArgs e)
        {
            if (DocumentCreated != null)
                DocumentCreated(e);
            Application.MDIParent.UpdateUI();
        }
        /// <summary>
        /// Runs before the external DocumentLoading handlers. It compares DocumentGuid against
        /// every open document, and each match sets Cancel and pushes an exception onto the
        /// loader's BugStack. The external handlers still run afterwards and see Cancel already
        /// set.
        /// </summary>
        internal void OnDocumentLoading(DocumentCancelEventArgs e)
        {
            foreach (Document docOpened in Application.DocList)
            {
                if (e.Document.DocumentGuid == docOpened.DocumentGuid)
                {
                    e.Cancel = true;
                    e.BugStack.Exceptions.Push(new BaseUserException("Document already loaded!", ResourceHelper.GetString("msgDocumentAlreadyLoaded")));
                }
            }
            if (DocumentLoading != null)
                DocumentLoading(e);
        }
        internal void OnDocumentDeserialized(DocumentEventArgs e)
        {
            if (DocumentDeserialized != null)
                DocumentDeserialized(e);
        }
        /// <summary>
        /// Called from LoadDocument after the document has been added to DocList, so the UI refresh
        /// sees the new document.
        /// </summary>
        internal void OnDocumentLoaded(DocumentEventArgs e)
        {
            if (DocumentLoaded != null)
                DocumentLoaded(e);
            Application.MDIParent.UpdateUI();
        }
        /// <summary>
        /// Raised from SaveDocumentCore before any file is touched. A handler that sets Cancel
        /// stops the write and makes the save count as cancelled.
        /// </summary>
        internal void OnDocumentWriting(DocumentCancelEventArgs e)
        {
            if (DocumentWriting != null)
                DocumentWriting(e);
        }
        internal void OnDocumentWritten(DocumentEventArgs e)
        {
            if (DocumentWritten != null)
                DocumentWritten(e);
        }
        internal void OnDocumentClosing(DocumentCancelEventArgs e)
        {
            if (DocumentClosing != null)
                DocumentClosing(e);
        }
        /// <summary>
        /// The document UI, general UI and title bar are refreshed only when no document remains.
        /// RemoveDocument calls this after removing the document, so closing the last one reaches
        /// that branch.
        /// </summary>
        internal void OnDocumentClosed(DocumentEventArgs e)
        {
            if (DocumentClosed != null)
                DocumentClosed(e);
            if (Application.DocList.Count == 0)
            {
                Application.MDIParent.UpdateDocumentUI();
                Application.MDIParent.UpdateUI();
                Application.MDIParent.UpdateTitleBar();
            }
        }
        /// <summary>
        /// After the handlers run, the document-dependent UI and the title bar are refreshed for
        /// the new active document.
        /// </summary>
        internal void OnActiveDocumentChanged(DocumentEventArgs e)
        {
            if (ActiveDocumentChanged != null)
                ActiveDocumentChanged(e);
            Application.MDIParent.UpdateDocumentUI();
            Application.MDIParent.UpdateTitleBar();
        }
        /// <summary>
        /// Raised after a view is fully set up. For the view creators that set up a manager, this
        /// happens after the manager is enabled again.
        /// </summary>
        internal void OnViewCreated(ViewEventArgs e)
        {
            if (ViewCreated != null)
                ViewCreated(e);
        }
        internal void OnViewClosing(ViewCancelEventArgs e)
        {
            if (ViewClosing != null)
                ViewClosing(e);
        }
        internal void OnViewClosed(ViewEventArgs e)
        {
            if (ViewClosed != null)
                ViewClosed(e);
        }
        internal void OnActiveViewChanged(ViewEventArgs e)
        {
            if (ActiveViewChanged != null)
                ActiveViewChanged(e);
        }
        internal void OnViewVisibilityChanged(ViewEventArgs e)
        {
            if (ViewVisibilityChanged != null)
                ViewVisibilityChanged(e);
        }
        internal void OnActiveViewFoilChanged(ViewEventArgs e)
        {
            if (ActiveViewFoilChanged != null)
                ActiveViewFoilChanged(e);
        }
        #endregion
        #endregion

        #region Internal Methods...

        #region IDocumentManager methods...
        /// <summary>
        /// Builds a new document in a fixed order. An internal foil holds the grid and the origin,
        /// a shell foil holds the north arrow, undo is activated, DocumentCreated is raised and a
        /// top view is opened.
        /// </summary>
        public void NewDocument()
        {
            // The document is added to Application.DocList right away, before any foil or object
            // exists.
            Document doc = CreateDocument();
            BFoil docFoil = CreateFoil(doc, typeof(BFoilInternal), "Internal");
            doc.AddFoil(docFoil,true);

            // The grid size from the settings is rounded and used for both axes, so the grid cells
            // are square.
            double gridSystemSize = Util.Round(Application.Settings.Grid.GridSize);
            BGridRectangular grid = new BGridRectangular(doc, gridSystemSize, gridSystemSize);
            // Inserting with UndoMode.None keeps the initial objects out of the undo history. Undo
            // is only activated after all of them are in place.
            doc.InsertInternally(grid, Document.UndoMode.None);
            BOrigin orig = new BOrigin(doc);
            doc.InsertInternally(orig, Document.UndoMode.None);
            
            BFoil shell = CreateFoil(doc, typeof(BFoilShell));
            doc.AddFoil(shell, true);
            BNorthArrow northArrow = new BNorthArrow(doc);
            doc.Insert(northArrow, shell, Document.UndoMode.None);
            
            doc.DocUndoManager.Activate(); 
            
            // The event is raised before the default foil is chosen. Any selectable foil that
            // handlers add to DocumentGroup is therefore a candidate in the loop below.
            DocumentEventArgs da = new DocumentEventArgs(doc);
            OnDocumentCreated(da);  
            
            BFoil defaultFoil = null;
            // The loop does not stop at the first match, so the last selectable foil in
            // BaseObjectList order becomes the default.
            foreach (IBaseObject item in doc.DocumentGroup.BaseObjectList)
            {
                BFoil foil = item as BFoil;
                if(foil != null && foil.IsSelectable == true)
                {
                    defaultFoil = foil;
                }
            }
            
            // If no foil is selectable, a plain BFoil is created under the default foil name from
            // the resources, so the top view always has a foil of this document.
            if(defaultFoil == null)
            {
                defaultFoil = CreateFoil(doc, null);
                doc.AddFoil(defaultFoil, true);
            }            
            CreateTopView(doc, defaultFoil);
        }
        /// <summary>
        /// Returns without notice when the name is empty, the path cannot be resolved, the file has
        /// no extension, or no document loader supports that extension.
        /// </summary>
        public void OpenDocument(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            
            string absPath;
            // A relative name is resolved against the default document paths from the IO registry.
            // An absolute name is only normalized.
            if (PathListItem.IsRelativePath(fileName))
            {                
                absPath = IOManager.IORegistry[CyFileType.Document].DefaultPaths.GetAbsolutePath(fileName);
            }
            else
            {
                absPath = Path.GetFullPath(fileName);
            }

            if(string.IsNullOrEmpty(absPath))
            {
                return;
            }

            // Loaders are matched by extension, so a path without one cannot be loaded.
            string extension = Path.GetExtension(absPath);
            if (string.IsNullOrEmpty(extension))
            {
                return;
            }
            IORegister ioReg = IOManager.IORegistry[CyFileType.Document];
            // The first loader in registry order that supports the extension is used. The later
            // ones are not tried, even if loading fails.
            foreach (ILoader loader in ioReg.Loaders)
            {
                IDocumentLoader docLoader = loader as IDocumentLoader;
                if (docLoader != null && docLoader.SupportedFileTypes.IncludesExtension(extension))
                {
                    // The resolved absPath is passed to the loader, so a relative name is
                    // resolved before loading.
                    LoadDocument(absPath, docLoader);
                    return;
                }
            }
        }
        /// <summary>
        /// Returns false only when the file dialog is not confirmed. If the chosen loader is not a
        /// document loader, an error box is shown and true is returned. Otherwise the result of
        /// LoadDocument is returned.
        /// </summary>
        public bool OpenDocument(IWin32Window owner)
        {
            IORegister ioReg = IOManager.IORegistry[CyFileType.Document];
            CyOpenFileDialog ofd = new CyOpenFileDialog(CyFileType.Document, ioReg.Loaders);
            DialogResult res = ofd.ShowDialog(owner);
            if (res == DialogResult.OK)
            {
                IDocumentLoader loader = ofd.ChosenLoader as IDocumentLoader;
                if (loader == null)
                {
                    MessageBox.Show(owner, ResourceHelper.GetString("msgNoLoaderAvailable"), ResourceHelper.GetString("strDocumentManager"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return true;
                }

                return LoadDocument(ofd.ChosenFile, loader);
            }
            else
            {
                return false;
            }
        }
        public bool SaveDocument(IWin32Window owner, Document doc, bool forceSaveAs)
        {
            // SaveDocumentCore returns cancelled. A successful write clears the modified flag, so
            // a document that is still modified afterwards counts as not saved.
            bool cancelled = SaveDocumentCore(owner, doc,forceSaveAs);
            return !(cancelled) && !doc.IsModified;
        }
        /// <summary>
        /// Uses the active document. If there is none, SaveDocumentCore throws
        /// BaseArgumentNullException.
        /// </summary>
        public bool SaveDocument(IWin32Window owner, bool forceSaveAs)
        {
            return SaveDocument(owner, Application.ActiveDocument,forceSaveAs);
        }
        /// <summary>
        /// Saves each opened document.
        /// </summary>
        /// <returns>true if the user cancelled saving.</returns>
        public bool SaveAllDocuments(IWin32Window owner)
        {
            bool cancelled = false;
            foreach (Document doc in Application.DocList)
            {
                #region Add Preview 
                // Only documents that already have a file get preview information. A document that
                // was never saved goes through the dialog without it.
                if (File.Exists(doc.DocumentFileName))
                {
                    previewInfo = BrivelinFile.CreatePreviewInfo(doc.DocumentFileName, CyFileType.Document);
                }
                #endregion
                // The finally block disposes the preview even if SaveDocumentCore throws, so no
                // preview outlives its document's save.
                try
                {
                    cancelled = SaveDocumentCore(owner, doc, false);
                }
                finally
                {
                    #region Release Preview
                    if (previewInfo != null)
                    {
                        previewInfo.Dispose();
                        previewInfo = null;
                    }
                    #endregion
                }
                if (cancelled)
                {
                    break;
                }
            }
            return cancelled;
        }
        /// <summary>
        /// Writes each modified document to a new file whose name carries the document GUID, so the
        /// existing file is never overwritten. No dialog is shown and no document events are
        /// raised. Errors for a single document are logged and the loop goes on. Errors in the
        /// shared setup are logged and end the method.
        /// </summary>
        public List<string> EmergencySaveAllDocuments()
        {
            List<string> failedFiles = new List<string>();
            try
            {
                IORegister ioReg = IOManager.IORegistry[CyFileType.Document];
                // Only the first registered writer is used. If it is not a document writer, the
                // empty list is returned and nothing is written.
                IDocumentWriter writer = ioReg.Writers[0] as IDocumentWriter;
                if (writer == null)
                {
                    return failedFiles;
                }

                // Before any folder was used, the files go to the user's folder, where the save
                // dialog opens too.
                string defaultPath = ioReg.DefaultPaths.LastUsedPath;
                if (string.IsNullOrEmpty(defaultPath))
                {
                    defaultPath = ioReg.DefaultPaths.GetUserPath();
                }
                // The extension comes from the first file type the writer supports and is only
                // used for documents without a file name.
                string defaultExt = writer.SupportedFileTypes[0].DefaultExtension;

                // Previews are switched off on the writer's shared options, and the setting is not
                // restored afterwards.
                writer.WriterOptions["WithPreview"] = false;
                
                foreach (Document doc in Application.DocList)
                {
                    try
                    {
                        if (doc != null && doc.IsModified)
                        {
                            // The document is prepared for save-as, as the save-as branch of
                            // SaveDocumentCore does, before its file name is read.
                            doc.PrepareSaveAs();
                            string path = doc.DocumentFileName;
                            // An unnamed document named Plan with GUID G ends up as
                            // defaultPath\Plan_G plus defaultExt. A document stored as
                            // dir\site.ext ends up as dir\site_G.ext.
                            if (string.IsNullOrEmpty(path))
                            {
                                path = defaultPath + "\\" + doc.DocumentName;
                                path += "_" + doc.DocumentGuid;
                                path += defaultExt;
                            }
                            else
                            {
                                string dir = Path.GetDirectoryName(path);
                                string ext = Path.GetExtension(path);
                                string filename = Path.GetFileNameWithoutExtension(path);
                                path = dir + "\\" + filename;
                                path += "_" + doc.DocumentGuid;
                                path += ext;
                            }

                            if (string.IsNullOrEmpty(path))
                            {
                                continue;
                            }

                            if (writer.Write(doc, path, false))
                            {
                                failedFiles.Add(path);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // This per-document catch keeps one failing document from stopping the
                        // save of the others.
                        Logging.Log(this, "EmergencySaveAllDocuments", ex.Message, LoggingType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when the registry lookup, writer setup or DocList enumeration throws.
                // The list built so far is still returned.
                Logging.Log(this, "EmergencySaveAllDocuments", ex.Message, LoggingType.Error);
            }
            return failedFiles;
        }
        public bool CloseDocument(IWin32Window owner)
        {
            return CloseDocument(owner, Application.ActiveDocument);
        }
        /// <summary>
        /// Returns true once every view of the document was handed to the main window for closing.
        /// Returns false when there is no document, when the user cancels the save prompt, or when
        /// a DocumentClosing handler cancels.
        /// </summary>
        public bool CloseDocument(IWin32Window owner, Document doc)
        {
            try
            {
                if (doc == null)
                {
                    doc = Application.ActiveDocument;
                }

                if (doc == null)
                {
                    return false;
                }

                // Set before the save prompt, so IsClosingDocument already reports this document
                // while AskSaveChanges saves it.
                this.closingDocument = doc;

                // A Yes whose save fails or is cancelled comes back as Cancel, so the close stops
                // without losing unsaved changes.
                DialogResult res = AskSaveChanges(owner, doc);
                if (res == DialogResult.Cancel)
                {
                    return false;
                }
                else
                {
                    // DocumentClosing is raised only after the unsaved-changes question is
                    // settled, and any handler can still veto the close.
                    DocumentCancelEventArgs da = new DocumentCancelEventArgs(doc, null);
                    OnDocumentClosing(da);//DocumentClosing
                    if (da.Cancel)
                    {
                        return false;
                    }
                    else
                    {
                        // Clearing the flag here means any later AskSaveChanges call for this
                        // document returns No without a prompt.
                        doc.WasModified(false);
                        // The views are copied first. If closing a view changes doc.Views, the
                        // loop over the copy still reaches every view that was open on entry.
                        IView[] arrViews = new IView[doc.Views.Count];
                        for (int i = 0; i < doc.Views.Count; i++)
                        {
                            arrViews[i] = doc.Views[i];
                        }

                        for (int i = 0; i < arrViews.Length; i++)
                        {
                            Application.MDIParent.CloseView(arrViews[i]);
                        }
                        return true;
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the early returns and exceptions, so
                // IsClosingDocument never stays true afterwards.
                this.closingDocument = null;
            }
        }
        /// <summary>
        /// Compares by reference, so only the same document instance matches. With no close in
        /// progress, passing null returns true.
        /// </summary>
        public bool IsClosingDocument(Document doc)
        {
            return ReferenceEquals(this.closingDocument, doc);
        }
        /// <summary>
        /// Opens a top view on the active foil. CreateTopView returns silently when the active foil
        /// is null or belongs to another document.
        /// </summary>
        public void New2DView()
        {
            if (Application.ActiveDocument != null)
            {
                CreateTopView(Application.ActiveDocument, Application.ActiveFoil);
            }
        }
        /// <summary>
        /// Creates a new 3D view.
        /// </summary>
        public void New3DView()
        {
            if (Application.ActiveDocument != null)
            {
                // A fresh 3D view manager is created for each new view, and the view opens on the
                // active foil in a normal window.
                ViewMan viewMan = new ViewMan3D(Application.ActiveDocument);
                IView newView = Application.MDIParent.CreateView(Application.ActiveDocument, viewMan, Application.ActiveFoil, false);
                if (newView == null)
                {
                    throw new BaseException("Couldn't create a view!");
                }

                // The view foil applies its data and DocumentManager raises ViewCreated before
                // ShowAll. CreateTopView does the same steps but calls ShowAll after the event.
                newView.ViewMap.ViewFoil.FireAppliedData(null);
                ViewMapGeo viewMap = newView.ViewMap as ViewMapGeo;
                if (viewMap != null)
                {
                    viewMap.ShowAll();
                }

                ViewEventArgs va = new ViewEventArgs(newView);
                OnViewCreated(va);
            }
        }
        /// <summary>
        /// Opens the 3D view in fullscreen mode. Unlike New3DView, it does not apply the view foil
        /// data, raise ViewCreated or call ShowAll.
        /// </summary>
        public void New3DFullscreenView()
        {
            if (Application.ActiveDocument != null)
            {
                // Creating a 3D view
                ViewMan viewMan = new ViewMan3D(Application.ActiveDocument);
                IView newView = Application.MDIParent.CreateView(Application.ActiveDocument, viewMan, Application.ActiveFoil, true);
                if (newView == null)
                {
                    throw new BaseException("Couldn't create a view!");
                }
            }    
        }
        /// <summary>
        /// Creates a graphics view that copies its settings from a 2D view. When the active view's
        /// map is a ViewMap3D, nothing happens.
        /// </summary>
        public void NewGraphicsView(IView activeView, Guid parentToolID)
        {
            if (activeView == null || activeView.Document == null)
            {
                return;
            }
            if (activeView.ViewMap as ViewMap3D != null)
            {
                //activeView is a 3D view, doing nothing...
                return;
            }
            try
            {
                IView newView = null;
                IView oldView = activeView;
                
                ViewMapGeo viewMap = null;

                ViewManGraphics viewMan = new ViewManGraphics(activeView.Document, null);
                // The manager stays disabled while the view is set up. The finally block enables
                // it again, even on the early return or after an exception, and only then is
                // ViewCreated raised.
                viewMan.Disable(true);

                try
                {
                    BFoil viewFoil = activeView.ActiveFoil;
                    newView = Application.CreateView(activeView.Document, viewMan, viewFoil, false);
                    viewMap = newView.ViewMap as ViewMapGeo;
                    if (viewMap == null)
                    {
                        return;
                    }
                    // The new map works on its own view foil instead of the foil of the view it
                    // was created from.
                    viewMap.ActiveFoil = viewMap.ViewFoil;
                    // This runs after the view exists, so the manager copies the old view's state
                    // into a view that is already attached.
                    viewMan.InitializeFromView(oldView);

                    BView2D view2D = viewMap.ViewFoil as BView2D;
                    if (view2D != null)
                    {
                        string viewName = ResourceHelper.GetString("strGraphicsView");
                        view2D.ViewProps.ObjectName = viewName;
                        // The scale taken from the old view is stored in the view foil's
                        // properties before FireAppliedData publishes them.
                        view2D.ViewProps.Scale = viewMan.Scale;
                        view2D.FireAppliedData(null);
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(null, "NewGraphicsView", ex, LoggingType.Error);
                }
                // need to finish the setup of the new view before firing events, therefore the finally block is used
                finally
                {
                    viewMan.Enable(false);
                }
                // The event is raised whenever a view object was created, even when a later setup
                // step threw and was only logged.
                if (newView != null)
                {
                    ViewEventArgs va = new ViewEventArgs(newView);
                    OnViewCreated(va);//ViewCreated
                }
                if (viewMap != null)
                {
                    viewMap.ShowAll();
                }
            }
            catch (Exception ex)
            {
                Logging.Log(null, "NewGraphicsView", ex, LoggingType.Error);
            }
        }
        /// <summary>
        /// Asks for a viewing direction and creates a section-based view of the document from it.
        /// The new view inherits the visibility exclusions of the active view.
        /// </summary>
        public void NewPerspectiveView(IView activeView, Guid parentToolID)
        {
            if (activeView == null || activeView.Document == null)
            {
                return;
            }
            ViewMapGeo activeViewMap = activeView.ViewMap as ViewMapGeo;
            if (activeViewMap == null)
            {
                return;
            }
            try
            {
                // Both angles default to -30 degrees and are kept in radians from here on.
                double phi = Util.DegreesToRadians(-30d);
                double theta = Util.DegreesToRadians(-30d);

                // If using a 3D view, the camera view direction will be used as default for phi and theta.
                ViewMan viewMan = Application.ActiveViewMan;
                // Only a 3D active view manager triggers the question. Yes takes the angles from
                // the camera, No keeps the defaults and Cancel ends the method.
                if (viewMan as ViewMan3D != null)
                {
                    string caption = ResourceHelper.GetString("strCapPerspectiveViewBox");
                    string txt = ResourceHelper.GetString("strTxtPerspectiveViewBox");
                    DialogResult res = MessageBox.Show(txt, caption, MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (res == DialogResult.Yes)
                    {
                        // The view ray through the centre of the client area gives the camera's
                        // viewing direction.
                        Point p = new Point(activeViewMap.ViewForm.ClientSize.Width / 2, activeView.ViewMap.ViewForm.ClientSize.Height / 2);
                        Ray viewRay = activeViewMap.GetViewRay(p);
                        Vector2 v2 = new Vector2(viewRay.direction.x, viewRay.direction.y);
                        // A nearly vertical ray has no usable horizontal direction, so phi is set
                        // to 0 and theta is derived from the z component alone.
                        if (v2.Length < 0.00001)
                        {
                            phi = 0;
                            theta = Util.Atan2(viewRay.direction.z, 0);
                        }
                        else
                        {
                            // Phi comes from the horizontal x and y components. Theta compares z
                            // with the horizontal length, so it describes the ray's slope.
                            phi = Util.Atan2(viewRay.direction.x, viewRay.direction.y);
                            theta = Util.Atan2(viewRay.direction.z, v2.Length);
                        }
                    }
                    else if (res == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                PerspectiveDialog dlg = new PerspectiveDialog();
                dlg.ViewAngle = phi;
                dlg.Slope = theta;
                dlg.RefreshValues();
                DialogResult dlgResult = dlg.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    // The projection starts from a fixed coordinate system. It is then rotated
                    // about X by the confirmed slope and about Z by the confirmed view angle.
                    Matrix4 p = new Matrix4();
                    p.SetCoordinateSystem(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, -1));
                    p *= Matrix4.RotationX(0, -1);
                    p *= Matrix4.RotationX(-dlg.Slope);
                    p *= Matrix4.RotationZ(dlg.ViewAngle);
                    // The section box has fixed 1000-unit edges starting at (-500, -500, 500) and
                    // does not depend on the document's extent.
                    SectionBox sb = new SectionBox(new Vector3(-500, -500, 500), new Vector3(1000, 0, 0), new Vector3(0, 0, -1000));
                    SectionData sd = new SectionData(sb);
                    ViewManSection viewManPerspective = new ViewManSection(activeView.Document, p, sd);
                    viewManPerspective.Disable(true);
                    IView newView = null;
                    ViewMapGeo vmg = null;
                    try
                    {
                        // All foils and object types are first made visible, then the exclusions
                        // of the active view are added, so the new view hides what the active view
                        // hides.
                        Visibility visPers = viewManPerspective.ViewVisibilities;
                        Visibility visActive = activeView.ViewMap.ViewMan.ViewVisibilities;
                        visPers.SetAllFoilsVisible();
                        visPers.SetAllTypesVisible();
                        visPers.ExcludedFoils.AddRange(visActive.ExcludedFoils);
                        visPers.ExcludedBaseObjectTypes.AddRange(visActive.ExcludedBaseObjectTypes);
                        
                        BFoil viewFoil = activeView.ActiveFoil;
                        // Hidden line removal is switched off before the view is created.
                        viewManPerspective.HiddenLineRemoval = false;
                        newView = Application.CreateView(activeView.Document, viewManPerspective, viewFoil, false);
                        vmg = newView.ViewMap as ViewMapGeo;
                        BView2D view2D = null;
                        if (vmg != null)
                        {
                            view2D = vmg.ViewFoil as BView2D;
                        }
                        if (view2D != null)
                        {
                            string perspectiveName = ResourceHelper.GetString("strPerspectiveView");
                            view2D.ViewProps.ObjectName = perspectiveName;
                            view2D.FireAppliedData(null);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(null, "NewPerspectiveView", ex, LoggingType.Error);
                    }
                    // need to finish the setup of the new view before firing events, therefore the finally block is used
                    finally
                    {
                        // Enabling the manager in finally runs after setup, whether or not it
                        // succeeded, and before ViewCreated is raised.
                        viewManPerspective.Enable(false);
                    }
                    if (newView != null)
                    {
                        ViewEventArgs viewEventArgs = new ViewEventArgs(newView);
                        OnViewCreated(viewEventArgs);//ViewCreated
                    }
                    if (vmg != null)
                    {
                        vmg.ShowAll();
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(null, "NewPerspectiveView", ex, LoggingType.Error);
            }
        }
        /// <summary>
        /// Registers the view manager and view foil with the document, then creates the view window
        /// for them. The arguments are checked for null before anything changes. Errors after
        /// registration are logged, and the manager and foil stay in the document.
        /// </summary>
        public void NewCustomView(Document doc, ViewMan viewMan, BView viewFoil, Icon icon)
        {
            if (doc == null)
            {
                throw new BaseArgumentNullException("doc");
            }
            if (viewMan == null)
            {
                throw new BaseArgumentNullException("viewMan");
            }
            if (viewFoil == null)
            {
                throw new BaseArgumentNullException("viewFoil");
            }

            doc.AddViewMan(viewMan);
            doc.AddFoil(viewFoil, true);

            try
            {
                IView newView = Application.MDIParent.RecreateView(doc, viewMan, Guid.Empty, null, viewFoil.ObjectGuid, viewFoil);

                // The foil gets its callback for the new view before the icon is set and before
                // ViewCreated is raised.
                viewFoil.OnCustomViewCreation(newView);

                // Setting the view icon
                Form viewForm = newView.ViewMap.ViewForm;
                if (icon != null && viewForm != null)
                {
                    viewForm.Icon = icon;
                }

                newView.ViewMap.ViewFoil.FireAppliedData(null);
                ViewEventArgs viewEventArgs = new ViewEventArgs(newView);
                OnViewCreated(viewEventArgs);
            }
            catch (Exception ex)
            {
                Logging.Log(null, "NewCustomView", ex, LoggingType.Error);
            }
        }
        /// <summary>
        /// Always returns true when no exception occurs. Exceptions still propagate, after the
        /// finally block has cleared closingView.
        /// </summary>
        public bool CloseView(IView view)
        {
            try
            {
                this.closingView = view;

                // Read before the close call, so the value reflects the form's visibility on
                // entry.
                bool viewClosed = !view.ViewMap.ViewForm.Visible;

                Application.MDIParent.CloseView(view);

                if (viewClosed)
                {
                    // The ViewForm was already closed (for example, because of the Document being closed).
                    Application.OnMdiChildClosed(view);
                    // For a form that was already hidden, the child-closed handling and the view
                    // map's closed notification are run here directly.
                    view.ViewMap.OnClosed(this, null);
                }
                return true;
            }
            finally
            {
                this.closingView = null;
            }
        }
        public bool IsClosingView(IView view)
        {
            return ReferenceEquals(this.closingView, view);
        }
        #endregion
        
        /// <summary>
        /// Returns No without a prompt for an unmodified document. For a modified one, the caller
        /// only needs to treat Cancel as abort, because a failed or cancelled save is turned into
        /// Cancel.
        /// </summary>
        internal static DialogResult AskSaveChanges(IWin32Window owner, Document doc)
        {
            DialogResult dlgResult = DialogResult.No;     
            if (doc.IsModified)
            {
                string caption = doc.DocumentName;
                string text = String.Format(ResourceHelper.GetString("strSaveDocumentChanges"), doc.DocumentName);
                dlgResult = MessageBox.Show(owner, text, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlgResult == DialogResult.Yes)
                {
                    if (Application.DocManager.SaveDocument(owner, doc, false) == false)
                    {
                        //if user choose not to save the document => cancel
                        dlgResult = DialogResult.Cancel;
                    }
                }
                else if(dlgResult == DialogResult.No)
                {
                    // No changes will be saved, so we have to reset the Document's modified state
                    // in order not to ask again.
                    doc.WasModified(false);
                }
            }
            return dlgResult;
        }

        #region Static Non Interface Methods...
        /// <summary>
        /// The document is disposed before it is removed and before DocumentClosed is raised, so
        /// handlers receive an already disposed document.
        /// </summary>
        internal void RemoveDocument(Document doc)
        {
            doc.Dispose();
            Application.DocList.Remove(doc);
            DocumentEventArgs da = new DocumentEventArgs(doc);
            OnDocumentClosed(da);//DocumentClosed
            // The copy buffer is cleared and disposed only once no document is left.
            if (Application.DocList.Count == 0)
            {
                Application.CopyBuffer.ClearAndDispose();
            }
            GC.Collect();
        }
        /// <summary>
        /// Creates and shows a top view for the given foil. It returns without doing anything when
        /// the document or foil is null, or when the foil belongs to another document, and throws
        /// when no view could be created.
        /// </summary>
        internal void CreateTopView(Document doc, BFoil foil)
        {
            if (doc == null || foil == null || !ReferenceEquals(foil.Document, doc))
            {
                return;
            }

            // The top view manager starts with the identity transform.
            ViewMan viewMan = new ViewManTopView(doc, Matrix4.identityMatrix);
            IView newView = Application.MDIParent.CreateView(doc, viewMan, foil, false);
            if (newView == null)
            {
                throw new BaseException("Couldn't create a view!");
            }
            newView.ViewMap.ViewFoil.FireAppliedData(null);

            ViewEventArgs viewEventArgs = new ViewEventArgs(newView);
            OnViewCreated(viewEventArgs);

            ViewMapGeo viewMap = newView.ViewMap as ViewMapGeo;
            if (viewMap != null)
            {
                viewMap.ShowAll();
            }
        }
        #endregion
        #region Static Util Methods...
        /// <summary>
        /// The new document is in DocList before any content is added, so code that walks DocList
        /// during NewDocument already sees it.
        /// </summary>
        private static Document CreateDocument()
        {
            Document doc = new Document();
            Application.DocList.Add(doc);

            return doc;
        }
        /// <summary>
        /// OnDocumentLoading and OnDocumentDeserialized are passed to the loader under their event
        /// names, so the loader triggers the duplicate-GUID check and the deserialized event while
        /// loading. Returns false only when loading yields no document and the loader's BugStack
        /// holds no exceptions.
        /// </summary>
        private bool LoadDocument(string fileName, IDocumentLoader loader)
        {
            EventHandlerList eventHandlers = new EventHandlerList();
            eventHandlers.AddHandler("DocumentLoading", new DocumentCancelEventHandler(OnDocumentLoading));
            eventHandlers.AddHandler("DocumentDeserialized", new DocumentEventHandler(OnDocumentDeserialized));

            Document doc = loader.Load(fileName, eventHandlers);
            if (doc == null)
            {
                // An empty exception stack with no document is treated as a silent cancel, so no
                // message is shown.
                if (loader.BugStack.Exceptions.Count == 0)
                {
                    // user probably cancelled the operation, therefore we don't need to output an error message
                    return false;
                }
                else
                {
                    MessageBox.Show(loader.BugStack.ComposeMessage(ResourceHelper.GetString("msgLoadingAborted")), ResourceHelper.GetString("strDocumentManager"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return true;
                }
            }
            else
            {
                // A document that loaded with errors is still opened, after a warning.
                if (loader.BugStack.HasErrors)
                {
                    MessageBox.Show(loader.BugStack.ComposeMessage(ResourceHelper.GetString("msgLoadedWithErrors")), ResourceHelper.GetString("strDocumentManager"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // The document joins DocList only after loading, so the duplicate check in
                // OnDocumentLoading never compares it with itself.
                Application.DocList.Add(doc);
                DocumentEventArgs da = new DocumentEventArgs(doc);
                OnDocumentLoaded(da);//DocumentLoaded
                Application.MDIParent.UpdateTitleBar();
                return true;
            }
        }
        /// <summary>
        /// Without an explicit name, the foil gets the default foil name from the resources.
        /// </summary>
        private static BFoil CreateFoil(Document doc, Type foilType)
        {
            return CreateFoil(doc, foilType, ResourceHelper.GetString("strDefaultFoilName"));
        }
        /// <summary>
        /// Dispatches on the exact type. Null or any other type, including subclasses of the two
        /// listed ones, gives a plain BFoil. The name always goes to the WorkingPlane, but
        /// BFoilShell is constructed without it.
        /// </summary>
        private static BFoil CreateFoil(Document doc, Type foilType, string name)
        {
            WorkingPlane wp = new WorkingPlane(name);
            BFoil defaultFoil;
            if (foilType == typeof(BFoilInternal))
            {
                defaultFoil = new BFoilInternal(doc, name, wp);
            }
            else if (foilType == typeof(BFoilShell))
            {
                defaultFoil = new BFoilShell(doc, wp);
            }
            else
            {
                defaultFoil = new BFoil(doc, name, wp);
            }
            return defaultFoil;
        }
        /// <summary>
        /// Returns true when the dialog was dismissed or a DocumentWriting handler cancelled, not
        /// when the save succeeded. Success is signalled by the cleared modified flag.
        /// </summary>
        private bool SaveDocumentCore(IWin32Window owner, Document doc, bool forceSaveAs)
        {
            if (doc == null)
            {
                throw new BaseArgumentNullException("doc");
            }
            bool cancelled = false;
            bool documentSaved = false;

            IORegister ioReg = IOManager.IORegistry[CyFileType.Document];
            IDocumentWriter writer = null;
            // A direct save needs an existing file and a writer registered for its extension. An
            // unknown extension falls back to the first writer and forces the dialog.
            if (forceSaveAs == false && File.Exists(doc.DocumentFileName))
            {
                writer = ioReg.FindWriterByExtension(doc.DocumentFileName) as IDocumentWriter;
                if (writer == null)
                {
                    // Mapping the unexpected/unimplemented file extension to a valid one
                    writer = ioReg.Writers[0] as IDocumentWriter;
                    forceSaveAs = true;
                }
            }

            // A document without a file on disk arrives here with writer null and forceSaveAs
            // false, so it also gets the dialog.
            if (forceSaveAs || writer == null)
            {
                // Show the save as dialog.
                CySaveFileDialog dlg = new CySaveFileDialog(CyFileType.Document, ioReg.Writers);
                if (!String.IsNullOrEmpty(doc.DocumentFileName))
                {
                    dlg.InitialFile = doc.DocumentFileName;
                }
                DialogResult res = dlg.ShowDialog(owner);
                if (res == DialogResult.OK)
                {
                    DocumentCancelEventArgs da = new DocumentCancelEventArgs(doc, null);
                    // DocumentWriting is raised only after the user confirms the dialog. A veto
                    // counts as a cancel, just like dismissing the dialog.
                    OnDocumentWriting(da);//DocumentWriting
                    if (da.Cancel)
                    {
                        cancelled = true;
                    }
                    else
                    {
                        writer = dlg.ChosenWriter as IDocumentWriter;
                        if (writer != null)
                        {
                            // PrepareSaveAs runs only when forceSaveAs is true, which includes the
                            // unknown-extension case. A never-saved document reaches the dialog
                            // with forceSaveAs false and skips it.
                            if (forceSaveAs)
                            {
                                // Saving as (changing file name)
                                doc.PrepareSaveAs();
                            }
                            documentSaved = WriteDocument(writer, doc, dlg.ChosenFile);
                            if (documentSaved)
                            {
                                Application.MDIParent.UpdateTitleBar();
                            }
                        }
                    }
                }
                else
                {
                    cancelled = true;
                }
            }
            else
            {
                // user doesn't want to use Save as, therefore we keep the old filename and override the same file
                DocumentCancelEventArgs a1 = new DocumentCancelEventArgs(doc, null);
                OnDocumentWriting(a1);//DocumentWriting
                if (a1.Cancel)
                {
                    cancelled = true;
                }
                else
                {
                    documentSaved = WriteDocument(writer, doc, doc.DocumentFileName);
                }
            }
            
            // Error messages are only shown when the save was not cancelled. Writer is null here
            // when the dialog's chosen writer is not a document writer.
            if(!cancelled)
            {
                if (writer == null)
                {
                    MessageBox.Show(owner, ResourceHelper.GetString("msgNoWriterAvailable"), ResourceHelper.GetString("strDocumentManager"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (writer.BugStack.HasErrors)
                {
                    // An aborted write with an empty exception stack shows no message.
                    if (writer.BugStack.ProcessAborted)
                    {
                        if (writer.BugStack.Exceptions.Count > 0)
                        {
                            MessageBox.Show(writer.BugStack.ComposeMessage(ResourceHelper.GetString("msgWritingAborted")), ResourceHelper.GetString("strDocumentManager"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show(writer.BugStack.ComposeMessage(ResourceHelper.GetString("msgWrittenWithErrors")), ResourceHelper.GetString("strDocumentManager"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            // Only a confirmed write clears the modified flag and raises DocumentWritten. That
            // cleared flag is what SaveDocument checks.
            if (documentSaved)
            {
                doc.WasModified(false);

                DocumentEventArgs da = new DocumentEventArgs(doc);
                OnDocumentWritten(da);//DocumentWritten
            }
            return cancelled;
        }

        /// <summary>
        /// Saves the document.
        /// </summary>
        /// <returns>true: successfully saved otherwise false</returns>
        private static bool WriteDocument(IDocumentWriter documentWriter, Document doc, string filePath)
        {
            // if a document is saved to a file that already exists, and the writing fails/aborts => restore backup.
            string backupFilePath = null;
            if (File.Exists(filePath))
            {
                // Creating a backup file in case something goes wrong
                backupFilePath = Path.ChangeExtension(filePath, CyConfig.DefaultBackupExtension);
                // A stale backup is deleted first, because File.Move fails when the target already
                // exists.
                File.Delete(backupFilePath);
                File.Move(filePath, backupFilePath);
            }

            bool documentSaved = documentWriter.Write(doc, filePath, true);

            // We now need to restore the backup file if documentWriter didn't succeed.
            if (backupFilePath != null)
            {
                if (documentSaved)
                {
                    // do a validity check on the file size
                    FileInfo fInfo = new FileInfo(filePath);
                    // A reported success that leaves a zero-length file is treated as a failure.
                    // The empty file is replaced by the backup and the method returns false.
                    if (fInfo.Length == 0)
                    {
                        File.Delete(filePath);
                        File.Move(backupFilePath, filePath);

                        MessageBox.Show(ResourceHelper.GetString("msgWrittenEmptyFile"), ResourceHelper.GetString("strDocumentManager"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        documentSaved = false;
                    }
                }
                else
                {
                    // On failure, the new file is removed and the backup takes its place again, so
                    // the previous content survives.
                    File.Delete(filePath);
                    File.Move(backupFilePath, filePath);

                    MessageBox.Show(ResourceHelper.GetString("msgWriteBackupRestore"), ResourceHelper.GetString("strDocumentManager"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // After a successful write over an existing file, the backup stays next to it under
            // the backup extension.
            return documentSaved;
        }
        #endregion
        #endregion
    }
    #endregion
}
