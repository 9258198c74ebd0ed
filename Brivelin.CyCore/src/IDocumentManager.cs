using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyCore
{
    /// <summary>
    /// Interface to get the reference to a document.
    /// </summary>
    public interface IDocumentManager
    {
        #region Events

        /// <summary>
        /// Adds the document created.
        /// </summary>
        event DocumentEventHandler DocumentCreated;

        /// <summary>
        /// Adds the document loading.
        /// </summary>
        event DocumentCancelEventHandler DocumentLoading;

        /// <summary>
        /// Adds the document deserialized.
        /// </summary>
        event DocumentEventHandler DocumentDeserialized;

        /// <summary>
        /// Adds the document loaded.
        /// </summary>
        event DocumentEventHandler DocumentLoaded;

        /// <summary>
        /// Adds the document writing.
        /// </summary>
        event DocumentCancelEventHandler DocumentWriting;

        /// <summary>
        /// Adds the document written.
        /// </summary>
        event DocumentEventHandler DocumentWritten;

        /// <summary>
        /// Adds the document closing.
        /// </summary>
        event DocumentCancelEventHandler DocumentClosing;

        /// <summary>
        /// Adds the document closed.
        /// </summary>
        event DocumentEventHandler DocumentClosed;

        /// <summary>
        /// Adds the active document changed.
        /// </summary>
        event DocumentEventHandler ActiveDocumentChanged;

        /// <summary>
        /// Adds the view created.
        /// </summary>
        event ViewEventHandler ViewCreated;

        /// <summary>
        /// Adds the view closing.
        /// </summary>
        event ViewCancelEventHandler ViewClosing;

        /// <summary>
        /// Adds the view closed.
        /// </summary>
        event ViewEventHandler ViewClosed;

        /// <summary>
        /// Adds the active view changed.
        /// </summary>
        event ViewEventHandler ActiveViewChanged;

        /// <summary>
        /// Adds the view visibility changed.
        /// </summary>
        event ViewEventHandler ViewVisibilityChanged;
        
        /// <summary>
        /// Adds the active view foil changed.
        /// </summary>
        event ViewEventHandler ActiveViewFoilChanged;

        #endregion // Events


        #region Methods

        /// <summary>
        /// Method to open a new document.
        /// </summary>
        void NewDocument();

        /// <summary>
        /// Method to open a previously persisted document.
        /// </summary>
        /// <returns>Return value indicating success.</returns>
        bool OpenDocument(IWin32Window owner);

        /// <summary>
        /// Method to open a document given by a file name.
        /// </summary>
        void OpenDocument(string fileName);

        /// <summary>
        /// Method to save a document.
        /// </summary>
        /// <returns>Return value indicating success.</returns>
        bool SaveDocument(IWin32Window owner, Document doc, bool forceSaveAs);

        /// <summary>
        /// Method to save the active document.
        /// </summary>
        /// <returns>Return value indicating success.</returns>
        bool SaveDocument(IWin32Window owner, bool forceSaveAs);

        /// <summary>
        /// Method to save all opened documents.
        /// </summary>
        /// <returns>Return value indicating success.</returns>
        bool SaveAllDocuments(IWin32Window owner);

        /// <summary>
        /// Method to save all opened documents in emergency situations.
        /// The method uses temporary working directory to save the data.
        /// </summary>
        /// <returns>List of emergency saved files.</returns>
        List<string> EmergencySaveAllDocuments();

        /// <summary>
        /// Method to close the active document.
        /// </summary>
        /// <param name="owner">Owner of error dialog.</param>
        /// <returns>True when document has been closed or needs not to be saved, otherwise false.</returns>
        bool CloseDocument(IWin32Window owner);

        /// <summary>
        /// Method to close the specified document.
        /// </summary>
        /// <param name="owner">Owner of error dialog.</param>
        /// <param name="doc">Document to close.</param>
        /// <returns>True when document has been closed or needs not to be saved, otherwise false.</returns>
        bool CloseDocument(IWin32Window owner, Document doc);

        /// <summary>
        /// Checks if it is allowed to close the document.
        /// </summary>
        /// <param name="doc">Document to check.</param>
        /// <returns>True when document is allowed to be closed, otherwise false.</returns>
        bool IsClosingDocument(Document doc);

        /// <summary>
        /// Method to open a 2D view.
        /// </summary>
        void New2DView();

        /// <summary>
        /// Method to open a 3D view.
        /// </summary>
        void New3DView();

        /// <summary>
        /// Method to open document's fullscreen 3D window.
        /// </summary>
        void New3DFullscreenView();

        /// <summary>
        /// Method to open a graphics view.
        /// </summary>
        /// <param name="activeView">Specifies the view to clone.</param>
        /// <param name="parentToolID">Tool that opens this view.</param>
        void NewGraphicsView(IView activeView, Guid parentToolID);

        /// <summary>
        /// Method to open a perspective view.
        /// </summary>
        /// <param name="activeView">Specifies the view to clone.</param>
        /// <param name="parentToolID">Tool that opens this view.</param>
        void NewPerspectiveView(IView activeView, Guid parentToolID);

        /// <summary>
        /// Method to add a custom type view.
        /// </summary>
        void NewCustomView(Document doc, ViewMan viewMan, BView viewFoil, Icon icon);

        /// <summary>
        /// Method to close a view.
        /// </summary>
        /// <param name="view">Reference to the view to close.</param>
        /// <returns>True, when the view has been successfully closed, otherwise false.</returns>
        bool CloseView(IView view);

        /// <summary>
        /// Checks if it is allowed to close a view.
        /// </summary>
        /// <param name="view">View to check.</param>
        /// <returns>True when view is allowed to closed, otherwise false.</returns>
        bool IsClosingView(IView view);

        #endregion // Methods
    }

    #region Delegates

    /// <summary>
    /// Represents the method that will handle an object selection event.
    /// </summary>
    public delegate void SelectObjectEventHandler(object sender, SelectObjectEventArgs e);

    /// <summary>
    /// Represents the method that will handle an object insertion event.
    /// </summary>
    public delegate void InsertObjectsEventHandler(object sender, InsertObjectsEventArgs e);

    /// <summary>
    /// Represents the method that will handle an object removal event.
    /// </summary>
    public delegate void RemoveObjectsEventHandler(object sender, RemoveObjectsEventArgs e);

    /// <summary>
    /// Represents the method that will handle the rerouting of a properties dialog.
    /// </summary>
    public delegate void ReroutePropertiesDialogEventHandler(object sender, ReroutePropertiesDialogEventArgs e);

    /// <summary>
    /// Represents the method that will handle a view event.
    /// </summary>
    public delegate void ViewEventHandler(ViewEventArgs e);

    /// <summary>
    /// Represents the method that will handle a cancelable view event.
    /// </summary>
    public delegate void ViewCancelEventHandler(ViewCancelEventArgs e);

    #endregion // Delegates
}
