using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;
using IwPropertyInfo = Infragistics.Win.PropertyInfo;

using Microsoft.Win32;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Globalization;
using iwue = Infragistics.Win.UltraWinEditors;
using System.IO;
using Brivelin.PrilaZo.Collections;
using System.Globalization;


namespace Brivelin.CyGUI.Controls {
    /// <summary>
    /// Represents a catalog list view for folders and documents.
    /// </summary>
    [Designer(typeof(Design.CatalogListViewDesigner))]
    [ToolboxItem(true)]
    public class CatalogListView : ListView, ISupportInitialize {

        // *******  **  *
        // Constantes
        //

        /// <summary>
        /// Indicates the small item image width.
        /// </summary>
        public const int SmallImageWidth  = 24;

        /// <summary>
        /// Indicates the small item image height.
        /// </summary>
        public const int SmallImageHeight = 24;

        /// <summary>
        /// Indicates the large item image width.
        /// </summary>
        public const int LargeImageWidth  = 48;

        /// <summary>
        /// Indicates the large item image height.
        /// </summary>
        public const int LargeImageHeight = 48;

        // Values for index
        private const int MIN_IMAGE_INDEX = 4;

        // Values for the extended list view style
        private const int LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1036;
        private const int LVM_GETEXTENDEDLISTVIEWSTYLE = 0x1037;
        private const int LVS_EX_DOUBLEBUFFER = 0x10000;
        

        // *******  **  *
        // Attributes
        //

        /// <summary>
        ///  Is this component still initializing?
        /// </summary>
        private bool m_initializing;

        // Interfaces
        private IFileTypeDescription m_FilterFileType;
        private IFileTypeDescriptionList m_FilterFileTypeList;
        private ImageDatabase m_ImageDatabase = null;
        private CatalogThumbnailCache m_ThumbnailCache = null;
        private BackgroundLoader m_ExtractThreadPool;

        // images
        private System.Windows.Forms.ImageList m_SmallImageList;
        private System.Windows.Forms.ImageList m_LargeImageList;
        private System.Windows.Forms.ImageList m_SmallImageStandardIcons;
        private System.Windows.Forms.ImageList m_LargeImageStandardIcons;
        private System.Windows.Forms.ImageList m_StateImageList;

        // update
        private bool m_AutoUpdate = true;

        // Variables
        private bool m_ShowFileNameAsItemText = false;

        // infrastructure
        private System.ComponentModel.Container components;

        /// <summary>
        /// Used by visibility manager to display/hide item from list view.
        /// </summary>
        ICatalogFilter m_catalogFilter = null;

        /// <summary>
        /// Used for the catalog list view; a folder definition indicating the current path.
        /// </summary>
        private Brivelin.PrilaZo.IO.FileSystemFolder m_CurrentPath = new Brivelin.PrilaZo.IO.FileSystemFolder();

        /// <summary>
        /// Used for the catalog list view; a folder definition indicating the root path.
        /// </summary>
        private readonly Brivelin.PrilaZo.IO.FileSystemFolder m_RootPath = new Brivelin.PrilaZo.IO.FileSystemFolder();

        // event handlers
        private CatalogItemEventHandler ItemDoubleClickListeners;
        private CatalogPathEventHandler CurrentPathChangingListeners;
        private CatalogPathEventHandler CurrentPathChangedListeners;
        private EventHandler ListViewUpdatingListeners;
        private EventHandler ListViewUpdatedListeners;


        /// <summary>
        /// Constructs a new 'CatalogListView' object.
        /// </summary>
        public CatalogListView()
            : this(null) {
        }


        /// <summary>
        /// Constructs a new 'CatalogListView' object.
        /// </summary>
        /// <param name="container">The object serving as a container for this object.</param>
        public CatalogListView(IContainer container)
            : base() {

            // Together with EnableDoubleBuffering, this cuts down on flicker during redraws and
            // rebuilds.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.EnableNotifyMessage, true);

            if (container != null) {
                container.Add(this);
            }

            // initialize frame layout
            InitializeComponent();
            InitializeComponentImages();
        }


        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        /// <param name="disposing">A value indicating whether the resources should be
        /// released or not.</param>
        protected override void Dispose(bool disposing) {

            if (disposing) {
                CleanUpComponentImages();

                if (components != null) {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Processes Windows messages.
        /// </summary>
        /// <param name="m">The Windows 'Message' to process.</param>
        protected override void OnNotifyMessage(Message m) {
        	
            // 0x14 is WM_ERASEBKGND; it is kept from the base notification handling so the list
            // does not repaint its background between double-buffered frames, which would show as
            // flicker.
            if (m.Msg != 0x14) {
                base.OnNotifyMessage(m);
            }
        }


        /// <summary>
        /// Occurs when an item is double clicked.
        /// </summary>
        [Category("CatalogListView"),
        Description("Occurs when an item is double clicked.")]
        public event CatalogItemEventHandler ItemDoubleClick {
            add { ItemDoubleClickListeners += value; }
            remove { ItemDoubleClickListeners -= value; }
        }


        /// <summary>
        /// Occurs when the current path is going to change.
        /// </summary>
        [Category("CatalogListView"),
        Description("Occurs when the current path is going to change.")]
        public event CatalogPathEventHandler CurrenPathChanging {
            add { CurrentPathChangingListeners += value; }
            remove { CurrentPathChangingListeners -= value; }
        }


        /// <summary>
        /// Occurs when the current path has changed.
        /// </summary>
        [Category("CatalogListView"),
        Description("Occurs when the current path has changed.")]
        public event CatalogPathEventHandler CurrenPathChanged {
            add { CurrentPathChangedListeners += value; }
            remove { CurrentPathChangedListeners -= value; }
        }


        /// <summary>
        /// Occurs when the list view starts being rebuild/updated.
        /// </summary>
        [Category("CatalogListView"),
        Description("Occurs when the list view starts being rebuild/updated.")]
        public event EventHandler ListViewUpdating {
            add { ListViewUpdatingListeners += value; }
            remove { ListViewUpdatingListeners -= value; }
        }


        /// <summary>
        /// Occurs when the list view has been rebuild/updated.
        /// </summary>
        [Category("CatalogListView"),
        Description("Occurs when the list view has been rebuild/updated.")]
        public event EventHandler ListViewUpdated {
            add { ListViewUpdatedListeners += value; }
            remove { ListViewUpdatedListeners -= value; }
        }


        /// <summary>
        /// Gets or sets the current path shown in this list view.
        /// </summary>
        [Category("Paths"),
        Description("The current path shown in this ListView."),
        DefaultValue(""),
        Browsable(true)]
        public virtual string CurrentPath {
            get { return m_CurrentPath.Path; }
            set {
                // The comparison ignores case, so setting the same folder with different casing
                // does nothing and raises no events. A path that does not exist is ignored
                // silently.
                if (String.Compare(m_CurrentPath.Path, value, true) == 0) {
                    return;
                }

                if (!Directory.Exists(value)) {
                    return;
                }

                m_CurrentPath.Path = value;

                // While initializing, only the path is stored and no events are raised. EndInit
                // then rebuilds the list once for all the properties set during initialization.
                if (!m_initializing) {
                	CatalogPathEventArgs cpea = new CatalogPathEventArgs(m_CurrentPath );
                    // Changing is raised after the path has already been stored, so handlers see
                    // the new path, not the old one. Both events share one argument object.
                    FireCurrenPathChanging(cpea);

                    if (m_AutoUpdate == true) {
                        UpdateListView(true);
                    }

                    FireCurrenPathChanged(cpea);
                }
            }
        }


        /// <summary>
        /// Gets or sets the root path of this list view.
        /// </summary>
        [Category("Paths"),
        Description("The root path of this ListView."),
        DefaultValue(""),
        Browsable(true)]
        public virtual string RootPath {
            get { return m_RootPath.Path; }
            set {

                if (String.Compare(m_RootPath.Path, value, true) == 0) {
                    return;
                }

                if (!Directory.Exists(value)) {
                    return;
                }

                m_RootPath.Path = value;

                if (!m_initializing && AutoUpdate == true)
                {
                	UpdateListView(true);
                }
            }
        }
        
        /// <summary>
        /// Indicates if the current folder listed is a root folder.
        /// </summary>
        [Browsable(false)]
        public bool IsRoot {
            // This compares the two folder objects with ==, so its meaning depends on how
            // FileSystemFolder defines equality. Whenever it is false, a dir-up item is put at the
            // top of the list.
            get { return (m_CurrentPath == m_RootPath); }
        }


        /// <summary>
        /// Gets or sets the view type of this list view.
        /// </summary>
        [Browsable(true),
        Description("The view type of this ListView."),
        Category("Behaviour")]
        public CatalogViewType CatalogView {
            get {
                return (this.View == View.List)
                    ? CatalogViewType.SmallItems : CatalogViewType.LargeItems;
            }
            set {

                // This relies on the numeric values of CatalogViewType matching the View values
                // they map to. Only List counts as small items; every other View is treated as
                // large.
                if ((int)this.View == (int)value) {
                    return;
                }

                if (value == CatalogViewType.SmallItems) {

                    this.View = View.List;
                    this.Alignment = ListViewAlignment.Left;
                }
                else {

                    this.View = View.LargeIcon;
                    this.Alignment = ListViewAlignment.Top;
                }

                if (!m_initializing && AutoUpdate == true)
                {
                	UpdateListView(true);
                }
            }
        }


        /// <summary>
        /// Indicates whether to update this list view after changing a property or not.
        /// </summary>
        [Browsable(false)]
        public bool AutoUpdate {
            get { return m_AutoUpdate; }
            set {

                if (m_AutoUpdate == value) {
                    return;
                }

                m_AutoUpdate = value;
            }
        }


        /// <summary>
        /// Gets or sets the current file type shown filtered in this list view.
        /// </summary>
        [DefaultValue(null),
        Browsable(false),
        Category("Behaviour"),
        Description("The current file type shown filtered in this ListView.")]
        public IFileTypeDescription Filter {
            get { return m_FilterFileType; }
            set {

                if (m_FilterFileType == value) {
                    return;
                }

                m_FilterFileType = value;

                if (!m_initializing && AutoUpdate == true)
                {
                	UpdateListView(true);
                }
            }
        }


        /// <summary>
        /// Gets or sets the current file type list shown filtered in this list view.
        /// </summary>
        [DefaultValue(null),
        Browsable(false),
        Category("Behaviour"),
        Description("The current file type list shown filtered in this ListView.")]
        public IFileTypeDescriptionList FilterList {
            get { return m_FilterFileTypeList; }
            set {

                if (m_FilterFileTypeList == value) {
                    return;
                }

                m_FilterFileTypeList = value;

                if (!m_initializing && m_AutoUpdate == true)
                {
                	UpdateListView(true);
                }
            }
        }


        // *******  **  *
        // Properties
        //

        // +++      ++  +
        // Variables
        //

        /// <summary>
        /// Indicates whether to show the item's filename as item text or not.
        /// </summary>
        [DefaultValue(false),
        Description("Indicating whether to show the item's filename as item text."),
        Browsable(true),
        Category("Behaviour")]
        public bool ShowFileNameAsItemText {
            get { return m_ShowFileNameAsItemText; }
            set { m_ShowFileNameAsItemText = value; }
        }

        
        /// <summary>
        /// Used for the visibility manager to display/hide the catalog list view.
        /// </summary>
        public ICatalogFilter DisplayFilter {
        	
        	get
        	{ return m_catalogFilter; }

        	set
        	{
        		m_catalogFilter = value;
        	}
        }
        
        internal ImageList CatalogListViewIconImageList {
            get { return this.m_StateImageList; }
        }


        /// <summary>
        /// Provides access to the image definitions database.
        /// </summary>
        internal ImageDatabase ImageDatabase {
            get { return this.m_ImageDatabase; }
        }


        /// <summary>
        /// Provides access to the thumbnail cache.
        /// </summary>
        internal CatalogThumbnailCache ThumbnailCache {
            get { return this.m_ThumbnailCache; }
        }




        /// <summary>
        /// Enables double buffering for the list view.
        /// </summary>
        public void EnableDoubleBuffering() {

            int exstyle = User32Api.SendMessage(this.Handle, LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0);

            exstyle |= LVS_EX_DOUBLEBUFFER;

            User32Api.SendMessage(this.Handle, LVM_SETEXTENDEDLISTVIEWSTYLE, 0, exstyle);
        }

        /// <summary>
        /// Sets the current path to a special folder.
        /// </summary>
        /// <param name="specialFolderType">An enumeration of type
        /// 'Shell32Api.ShellSpecialFolderType' indicating the folder to move into.</param>
        public void SetCurrentFolder(Shell32Api.ShellSpecialFolderType specialFolderType) {
        	
        	// Unlike CurrentPath, this does not check m_initializing and raises both path events
        	// even during initialization.
        	m_CurrentPath.SpecialFolderType = specialFolderType;
        	
            CatalogPathEventArgs cpea = new CatalogPathEventArgs(m_CurrentPath );
            FireCurrenPathChanging(cpea );
            
            if (m_AutoUpdate == true)
            {
            	UpdateListView(true);
            }
            
            FireCurrenPathChanged(cpea );
        }

        /// <summary>
        /// Sets the root path to a special folder.
        /// </summary>
        /// <param name="specialFolderType">An enumeration of type
        /// 'Shell32Api.ShellSpecialFolderType' indicating the folder to root from.</param>
        public void SetRootFolder(Shell32Api.ShellSpecialFolderType specialFolderType) {
        	
        	// Setting the root this way neither rebuilds the list nor raises any event, unlike the
        	// RootPath setter.
        	m_RootPath.SpecialFolderType = specialFolderType;
        }


        /// <summary>
        /// Moves one folder up in the current path.
        /// </summary>
        public void InvokeDirUp() {

            string oldFolder = m_CurrentPath.Path;
            m_CurrentPath.MoveUpwards();

            CatalogPathEventArgs cpea = new CatalogPathEventArgs(m_CurrentPath);
            FireCurrenPathChanging(cpea);
            UpdateListView(true);
            FireCurrenPathChanged(cpea);

            // After moving up, the folder that was just left is selected, so keyboard navigation
            // carries on from where the user came from.
            if (!string.IsNullOrEmpty(oldFolder))
            {
                this.SelectItem(oldFolder);
            }
        }

        /// <summary>
        /// Selects an item shown inside the list view.
        /// </summary>
        /// <param name="fileName">The file name to select.</param>
        /// <returns>'true' if the item to select was found, otherwise 'false'.</returns>
        public bool SelectItem(string fileName) {

            bool ok = this.FindAndSelectItem(fileName);

            if (!ok)
            {
                // If the file is not in the current listing, the control switches to the file's
                // directory and searches again. When AutoUpdate is off, that second search runs
                // against the old items.
                string path = Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                {
                    this.CurrentPath = path;
                    ok = this.FindAndSelectItem(fileName);
                }
            }
            return ok;
        }

        /// <summary>
        /// Updates this list view control by external process.
        /// </summary>
        public void UpdateListView()
        {
            UpdateListView(true);
        }

        /// <summary>
        /// Retreives the image data associated with an item within the list view.
        /// </summary>
        /// <param name="activeListView">The list view requesting the image data.</param>
        /// <param name="filePath">The full path to the target item.</param>
        public ImageData GetCurrentImageData(ListView activeListView, string filePath)
        {

            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            string filename = Path.GetFileName(filePath);
            if (string.IsNullOrEmpty(filename))
            {
                return null;
            }
            // Keys in the image database are lowercased file names without a directory, e.g.
            // "C:\Pics\Photo.JPG" is looked up as "photo.jpg". Every writer below uses the same
            // form.
            filename = filename.ToLower();

            // is the request coming from the owner of this instance?
            bool isThisListView = object.ReferenceEquals(activeListView, this);
            // This control answers only from the database loaded for its current folder and
            // returns null when it has no entry. Any other list view gets the data read straight
            // from the file on disk.
            if (isThisListView)
            {
                if (m_ImageDatabase != null
                        && m_ImageDatabase.ContainsKey(filename) == true)
                {
                    return m_ImageDatabase[filename];
                }
            }
            else
            {
                return ImageData.ReadImageData(filePath, false);
            }

            // not found in image db or not in this list db
            return null;
        }


        /// <summary>
        /// Called when the user changed information about an item,
        /// which has associated image data.
        /// </summary>
        /// <param name="activeListView">The list view requesting the image data.</param>
        /// <param name="filePath">The full path to the target item.</param>
        /// <param name="imageData">A reference to the new image data.</param>
        public void OnImageDataChanged(ListView activeListView, string filePath, ImageData imageData)
        {

            if (imageData == null)
            {
                throw new BaseArgumentNullException("imageData");
            }

            bool isThisListView = object.ReferenceEquals(activeListView, this);
            if (isThisListView)
            {
                // When this control is showing a virtual folder, nothing is written, because a
                // virtual location has no directory in which to put images.dat.
                if (m_CurrentPath.IsVirtual == true)
                {
                    return;
                }
            }

            string path = Path.GetDirectoryName(filePath);
            if (string.IsNullOrEmpty(path) || Directory.Exists(path) == false)
            {
                return;
            }

            ImageDatabaseFile imgdbfile = null;
            try
            {
                string filename = Path.Combine(path, "images.dat");

                string itemname = Path.GetFileName(filePath);
                if (!string.IsNullOrEmpty(itemname))
                {
                    itemname = itemname.ToLower();
                }

                if (string.IsNullOrEmpty(itemname))
                {
                    return;
                }

                // is the request coming from the owner of this instance?
                if (isThisListView)
                {

                    if (m_ImageDatabase == null)
                    {

                        imgdbfile = new ImageDatabaseFile(path);
                        // The first edit in a folder with no loaded database builds one from the
                        // folder and keeps a clone. The file written below then wraps that clone,
                        // so it holds the edits made to the in-memory database.
                        m_ImageDatabase = (ImageDatabase)imgdbfile.ImageDatabase.Clone();
                        imgdbfile.Dispose();
                        imgdbfile = new ImageDatabaseFile(m_ImageDatabase);

                    }
                    else
                    {

                        imgdbfile = new ImageDatabaseFile(m_ImageDatabase);
                    }

                    if (m_ImageDatabase.ContainsKey(itemname))
                    {

                        m_ImageDatabase[itemname].Name = imageData.Name;
                        m_ImageDatabase[itemname].Height = imageData.Height;
                        m_ImageDatabase[itemname].Width = imageData.Width;

                    }
                    else
                    {

                        // A new entry gets a fresh GUID under which its display name is stored in
                        // Dictionary. GetImageName later looks the name up through this GUID and
                        // not through the item's file name.
                        ImageData newImageData = new ImageData(imageData);
                        newImageData.NameGuid = System.Guid.NewGuid();
                        Dictionary.AddEntry(newImageData.NameGuid, imageData.Name);

                        m_ImageDatabase.Add(itemname, newImageData);
                    }

                }
                else
                {

                    // does the file exist and can be read? then read it!
                    if (File.Exists(filename))
                    {

                        imgdbfile = new ImageDatabaseFile();
                        imgdbfile.Read(filename);
                        imgdbfile.Update(path);

                    }
                    else
                    {

                        imgdbfile = new ImageDatabaseFile(path);
                    }
                    

                    // For another list view, the key is indexed directly. This assumes
                    // ImageDatabaseFile built or updated from the folder already holds an entry
                    // for the lowercased file name.
                    imgdbfile.ImageDatabase[itemname].Name = imageData.Name;
                    imgdbfile.ImageDatabase[itemname].Height = imageData.Height;
                    imgdbfile.ImageDatabase[itemname].Width = imageData.Width;
                }

                // update image database
                if (File.Exists(filename))
                {


                    // The existing images.dat is first moved aside to a .old file and deleted only
                    // after the write returns. If Write throws, the .old copy stays on disk and
                    // the exception is logged below.
                    string oldFile = Path.ChangeExtension(filename, ".old");

                    File.Move(filename, oldFile);
                    imgdbfile.Write(filename);
                    File.Delete(oldFile);

                }
                else {
                	
                    imgdbfile.Write(filename);
                }

                if (isThisListView)
                {
                	UpdateListView(true);
                }
            }
            catch (Exception exc)
            {

                Logging.Log(this, "OnImageDataChanged", exc, LoggingType.Error);
            }
            finally
            {
                if (imgdbfile != null)
                {
                    imgdbfile.Dispose();
                }
            }
        }



        /// <summary>
        /// Called when an item has associated image data assigned the first time.
        /// </summary>
        /// <param name="activeListView">The list view requesting the image data.</param>
        /// <param name="filePath">The full path to the target item.</param>
        /// <param name="imageData">A reference to the new image data.</param>
        public void OnImageDataAssign(ListView activeListView, string filePath, ImageData imageData)
        {

            if (imageData == null)
            {
                throw new BaseArgumentNullException("imageData");
            }

            bool isThisListView = object.ReferenceEquals(activeListView, this);
            if (isThisListView)
            {
                if (m_CurrentPath.IsVirtual == true)
                {
                    return;
                }
            }

            string path = Path.GetDirectoryName(filePath);
            if (string.IsNullOrEmpty(path) || Directory.Exists(path) == false)
            {
                return;
            }

            ImageDatabaseFile imgdbfile = null;
            try
            {
                string filename = Path.Combine(path, "images.dat");

                // is the request coming from the owner of this instance?
                if (isThisListView)
                {
                    if (m_ImageDatabase == null)
                    {
                        imgdbfile = new ImageDatabaseFile(path);
                        m_ImageDatabase = (ImageDatabase)imgdbfile.ImageDatabase.Clone();
                    }
                    else
                    {
                        imgdbfile = new ImageDatabaseFile(m_ImageDatabase);
                    }
                }
                else
                {
                    // does the file exist and can be read? then read it!
                    if (File.Exists(filename))
                    {
                        imgdbfile = new ImageDatabaseFile();
                        imgdbfile.Read(filename);
                        imgdbfile.Update(path);
                    }
                    else
                    {
                        imgdbfile = new ImageDatabaseFile(path);
                    }
                }

                // Assigning data for the first time copies only height and width, and it copies
                // them to every entry in the folder's database, not just to the item named by
                // filePath. Names are left untouched.
                foreach (KeyValuePair<string, ImageData> kvp in imgdbfile.ImageDatabase)
                {
                    kvp.Value.Height = imageData.Height;
                    kvp.Value.Width = imageData.Width;
                }

                // update image database
                if (File.Exists(filename))
                {

                    string oldFile = Path.ChangeExtension(filename, ".old");

                    File.Move(filename, oldFile);
                    imgdbfile.Write(filename);
                    File.Delete(oldFile);
                }
                else
                {
                    imgdbfile.Write(filename);
                }
                
                if (isThisListView)
                {
                	UpdateListView(true);
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, "OnImageDataAssign", exc, LoggingType.Error);
            }
            finally
            {
                if (imgdbfile != null)
                {
                    imgdbfile.Dispose();
                }
            }
        }
        

        /// <summary>
        /// Provides access to the internal list view item count.
        /// </summary>
        internal int GetListViewItemCount()
        {
            return this.Items.Count;
        }

        /// <summary>
        /// Provides access to one item of the internal list view item list.
        /// </summary>
        /// <param name="index">The index of the item to access.</param>
        internal CatalogListViewItem GetListViewItem(int index)
        {

            if (index >= 0 && index < this.Items.Count)
            {
                return this.Items[index] as CatalogListViewItem;
            }
            return null;
        }

        /// <summary>
        /// Sets the text and image index property of a given item within the internal list view item list.
        /// </summary>
        /// <param name="index">The index of the item to change.</param>
        /// <param name="text">The text to set.</param>
        /// <param name="imageIndex">The image index to set.</param>
        internal void SetListViewItemTextAndImage(int index, string text, int imageIndex)
        {

            if (index >= 0 && index < this.Items.Count)
            {
                ListViewItem item = this.Items[index];
                item.Text = text;
                item.ImageIndex = imageIndex;
            }
        }

        /// <summary>
        /// Adds an image to either to the internal large or small image list.
        /// </summary>
        /// <param name="image">The image to add.</param>
        /// <param name="largeItems">True to add the image to the large images list, false for the small image list.</param>
        /// <returns>The index of the added image.</returns>
        internal int AddImageToImageList(Image image, bool largeItems)
        {

            ImageList imageList = (largeItems == true) ? this.LargeImageList : this.SmallImageList;
            imageList.Images.Add(image);

            // This returns the index of the image just appended, which is valid only until the
            // next rebuild clears the list.
            return imageList.Images.Count - 1;
        }


        internal string GetImageName(string filename)
        {

            if (this.m_ImageDatabase == null || m_ImageDatabase.ContainsKey(filename) == false)
            {
                return null;
            }

            string result = Dictionary.GetEntry(m_ImageDatabase[filename].NameGuid);
            // If no name exists for the current culture, it falls back to the name stored under
            // en-GB. The result can still be null or empty when neither entry exists.
            if (string.IsNullOrEmpty(result))
            {
                result = Dictionary.GetEntry(m_ImageDatabase[filename].NameGuid, prevLCID);
            }

            return result;
        }

        // *******  **  *
        // ISupportInitialize
        //

        /// <summary>
        /// Signals this object that initialization is starting.
        /// </summary>
        public void BeginInit() {
            m_initializing = true;
        }


        /// <summary>
        /// Signals this object that initialization is complete and rebuilds the list view.
        /// </summary>
        public void EndInit() {
            m_initializing = false;
            UpdateListView(true);
        }


        #region [+++ EVENTS +++]

        #region +++ OnItemDoubleClick +++

        protected virtual void FireItemDoubleClick(CatalogItemEventArgs e) {

            if (ItemDoubleClickListeners != null) {
                ItemDoubleClickListeners(this, e);
            }
        }

        #endregion +++ OnItemDoubleClick +++

        #region +++ OnCurrentPathChanging +++

        protected virtual void FireCurrenPathChanging(CatalogPathEventArgs e) {

            if (CurrentPathChangingListeners != null) {
                CurrentPathChangingListeners(this, e);
            }
        }


        #endregion +++ OnCurrentPathChanging +++

        #region +++ OnCurrentPathChanged +++

        protected virtual void FireCurrenPathChanged(CatalogPathEventArgs e) {

            if (CurrentPathChangedListeners != null) {
                CurrentPathChangedListeners(this, e);
            }
        }

        #endregion +++ OnCurrentPathChanged +++

        #region +++ ListViewUpdating +++

        protected virtual void FireListViewUpdating(EventArgs e) {

            if (ListViewUpdatingListeners != null) {
                ListViewUpdatingListeners(this, e);
            }
        }

        #endregion +++ ListViewUpdating +++

        #region +++ ListViewUpdated +++

        protected virtual void FireListViewUpdated(EventArgs e) {

            if (ListViewUpdatedListeners != null) {
                ListViewUpdatedListeners(this, e);
            }
        }

        #endregion +++ ListViewUpdated +++

        #endregion [+++ EVENTS +++]

        // +++      ++  +
        // Methods
        //

        /// <summary>
        /// Initializes some images and image lists. 
        /// </summary>
        private void InitializeComponentImages() {

            this.ListViewItemSorter = new CatalogListViewSorter();

            // Instantiate the 'ImageList' components
            m_SmallImageList = new System.Windows.Forms.ImageList(components);
            m_SmallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            m_SmallImageList.ImageSize = new System.Drawing.Size(SmallImageWidth, SmallImageHeight);
            m_SmallImageList.TransparentColor = Color.Magenta;

            this.SmallImageList = m_SmallImageList;

            m_LargeImageList = new System.Windows.Forms.ImageList(components);
            m_LargeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            m_LargeImageList.ImageSize = new System.Drawing.Size(LargeImageWidth, LargeImageHeight);
            m_LargeImageList.TransparentColor = Color.Magenta;

            this.LargeImageList = m_LargeImageList;

            // these two image lists exist in addition for easy switching 
            // between the two other lists ('m_SmallImageList' and 'm_LargeImageList')
            m_SmallImageStandardIcons = new System.Windows.Forms.ImageList(components);
            m_SmallImageStandardIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            m_SmallImageStandardIcons.ImageSize = new System.Drawing.Size(SmallImageWidth, SmallImageHeight);
            m_SmallImageStandardIcons.TransparentColor = Color.Magenta;

            m_SmallImageStandardIcons.Images.Add(
                ResourceHelper.LoadBitmap("imgFolder24x24"));
            m_SmallImageStandardIcons.Images.Add(
                ResourceHelper.LoadBitmap("imgDirUp24x24"));
            m_SmallImageStandardIcons.Images.Add(
                ResourceHelper.LoadBitmap("imgAnyDoc24x24"));
            m_SmallImageStandardIcons.Images.Add(
                ResourceHelper.LoadBitmap("imgOwnDoc24x24"));

            m_LargeImageStandardIcons = new System.Windows.Forms.ImageList(components);
            m_LargeImageStandardIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            m_LargeImageStandardIcons.ImageSize = new System.Drawing.Size(LargeImageWidth, LargeImageHeight);
            m_LargeImageStandardIcons.TransparentColor = Color.Magenta;

            m_LargeImageStandardIcons.Images.Add(
                ResourceHelper.LoadBitmap("imgFolder48x48"));
            m_LargeImageStandardIcons.Images.Add(
                ResourceHelper.LoadBitmap("imgDirUp48x48"));
            m_LargeImageStandardIcons.Images.Add(
                ResourceHelper.LoadBitmap("imgAnyDoc48x48"));
            m_LargeImageStandardIcons.Images.Add(
                ResourceHelper.LoadBitmap("imgOwnDoc48x48"));

            m_StateImageList = new System.Windows.Forms.ImageList(components);
            m_StateImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            m_StateImageList.ImageSize = new System.Drawing.Size(16, 16);
            m_StateImageList.TransparentColor = Color.Magenta;
            m_StateImageList.Images.Add(
                ResourceHelper.LoadBitmap("imgFolder16x16"));

            m_ThumbnailCache = null;
            // The pool is created with the control itself, so it must exist before the first
            // UpdateListView call, which dereferences it without a null check.
            m_ExtractThreadPool = new BackgroundLoader(this);
        }


        /// <summary>
        /// Makes sure that all allocated ressources are released after desstroying and releasing this object.
        /// </summary>
        private void CleanUpComponentImages() {

            // Passing false disposes the thumbnails and clears the lists without putting the
            // standard icons back, so those icons are disposed only once, just below.
            UpdateListViewItemImages(false);

            for (int i = 0; i < m_SmallImageStandardIcons.Images.Count; i++) {
                m_SmallImageStandardIcons.Images[i].Dispose();
            }
            
            m_SmallImageStandardIcons.Images.Clear();

            for (int i = 0; i < m_LargeImageStandardIcons.Images.Count; i++) {
                m_LargeImageStandardIcons.Images[i].Dispose();
            }
            
            m_LargeImageStandardIcons.Images.Clear();

            for (int i = 0; i < m_StateImageList.Images.Count; i++) {
                m_StateImageList.Images[i].Dispose();
            }
            
            m_StateImageList.Images.Clear();


            if (m_ThumbnailCache != null)
            {
                m_ThumbnailCache.Dispose();
                m_ThumbnailCache = null;
            }

            if (m_ExtractThreadPool != null)
            {
                m_ExtractThreadPool.Dispose();
                m_ExtractThreadPool = null;
            }
        }


        /// <summary>
        /// Is dependent to the current list view type.
        /// </summary>
        private void UpdateListViewItemImages(bool update) {

            // The loop starts at MIN_IMAGE_INDEX so the standard icons at the front of each list,
            // which are shared with the standard icon lists, are not disposed here; disposing them
            // would leave the standard icon lists holding dead bitmaps. The thumbnails added after
            // them are owned by this list and are disposed.
            for (int i = MIN_IMAGE_INDEX; i < m_LargeImageList.Images.Count; i++) {
                m_LargeImageList.Images[i].Dispose();
            }
            
            m_LargeImageList.Images.Clear();

            for (int i = MIN_IMAGE_INDEX; i < m_SmallImageList.Images.Count; i++) {
                m_SmallImageList.Images[i].Dispose();
            }
            
            m_SmallImageList.Images.Clear();
            
            if (update == false) {
                return;
            }

            // Only the list matching the current view is refilled with the standard icons, so
            // their indexes line up with ListViewItemImageType (DirUp is used as an index further
            // down). Thumbnails added later through AddImageToImageList therefore get indexes from
            // 4 upward.
            if (View == View.List) {

                // indicate old images are not to dispose!
                m_SmallImageList.Images.Add(
                    this.m_SmallImageStandardIcons.Images[0]);
                m_SmallImageList.Images.Add(
                    this.m_SmallImageStandardIcons.Images[1]);
                m_SmallImageList.Images.Add(
                    this.m_SmallImageStandardIcons.Images[2]);
                m_SmallImageList.Images.Add(
                    this.m_SmallImageStandardIcons.Images[3]);
            }
            else {

                // indicate old images are not to dispose!
                m_LargeImageList.Images.Add(
                    this.m_LargeImageStandardIcons.Images[0]);
                m_LargeImageList.Images.Add(
                    this.m_LargeImageStandardIcons.Images[1]);
                m_LargeImageList.Images.Add(
                    this.m_LargeImageStandardIcons.Images[2]);
                m_LargeImageList.Images.Add(
                    this.m_LargeImageStandardIcons.Images[3]);
            }
        }


        /// <summary>
        /// Update the name of every item in the list on catalog view.
        /// </summary>
        /// <param name="reloadItems"> indicates if the items will be cleared and reloaded</param>
        private void UpdateListView(bool reloadItems = true)
        {

            if (m_CurrentPath.IsVirtual == false && string.IsNullOrEmpty(this.m_CurrentPath.Path) == true)
            {
                return;
            }

            if (m_CurrentPath.IsVirtual == false && Directory.Exists(this.m_CurrentPath.Path) == false)
            {
                return;
            }

            // The wait cursor is reset only at the end of the method. If anything in between
            // throws, the cursor stays as it is and EndUpdate is never called.
            Cursor.Current = Cursors.WaitCursor;

            FireListViewUpdating(new EventArgs());

            // notify previous tasks
            m_ExtractThreadPool.InitializeBeforeRebuildListView();

            if (reloadItems == true)
            {

                // Clear has to run before the standard icons are put back. Running them the other
                // way round would wipe the icons just added and leave every item without its
                // folder or document image.
                Clear();

                // indicate new images are not to dispose!
                // the above clear operation will also dispose
                // ALL images in the image list, so make sure,
                // that the standard images are not disposed!
                UpdateListViewItemImages(true);

            }

            ArrayList folders = new ArrayList();
            ArrayList files = new ArrayList();

            BeginUpdate();

            // *******  **  *
            // Attempt to read the image database
            //

            if (m_ImageDatabase != null)
            {
                m_ImageDatabase.CleanUp();
                m_ImageDatabase = null;
            }

            if (m_CurrentPath.IsVirtual == false)
            {
                string filename = Path.Combine(this.m_CurrentPath.Path, "images.dat");
                if (File.Exists(filename) == true)
                {
                    using (ImageDatabaseFile imgdbfile = new ImageDatabaseFile())
                    {
                        if (imgdbfile.Read(filename) == true)
                        {
                            this.m_ImageDatabase = (ImageDatabase)imgdbfile.ImageDatabase.Clone();
                        }
                    }
                }
            }

            // *******  **  *
            // Optionally add the dir always up "glyph"
            //

            if (IsRoot == false) {
                CatalogListViewItem xlvi = new CatalogListViewItem();
                xlvi.ImageIndex = (int)ListViewItemImageType.DirUp;
                Items.Add(xlvi);
            }

            // *******  **  *
            // Interoperability with the 'Shell32' library
            //

            Shell32.Shell shell = new Shell32.ShellClass();
            
            Shell32.Folder sparentfolder;
            
            if (m_CurrentPath.IsVirtual == true)
            {
                sparentfolder = shell.NameSpace(m_CurrentPath.SpecialFolderType);
            }
            else
            {
                sparentfolder = shell.NameSpace(m_CurrentPath.Path);
            }

            Shell32.FolderItems sfolderitems = sparentfolder.Items();

            // *******  **  *
            // Filter the files and folders
            //

            foreach (Shell32.FolderItem sfi in sfolderitems) {       
                
                if (sfi.IsFileSystem) {
                    if (sfi.IsFolder) {
                        // In the shell, zip files and similar containers report as folders that
                        // are also browsable. Only non-browsable folders are taken as real
                        // directories, so archives are left out of the folder list.
                        if (false == sfi.IsBrowsable) {
                            folders.Add(sfi);
                        }                      
                    }
                    else if (ShouldAddFile(sfi.Path)) {
                        files.Add(sfi);
                    }
                }
                else if (sfi.IsFolder == true
                    && FileSystemFolder.specialFolderNames.ContainsValue(sfi.Name))
                {
                    folders.Add(sfi);
                }
            }

            // *******  **  *
            // Now sort and add
            //

            foreach (object foldero in folders) {
                Shell32.FolderItem sfi = foldero as Shell32.FolderItem;
                if (sfi != null)
                {
                    Items.Add(new CatalogListViewItem(sfi));
                }
            }

            foreach (object fileo in files) {
                Shell32.FolderItem sfi = fileo as Shell32.FolderItem;
                if (sfi != null)
                {

                    // DisplayFilter only applies to files. Folders are always added, so the user
                    // can still navigate even when every file in them is hidden.
                    if (m_catalogFilter == null || m_catalogFilter.IsVisibility(sfi.Path)) {
                        Items.Add(new CatalogListViewItem(sfi));
                    }
                }
            }

            // *******  **  *
            // Insert it into list view directly
            //

            // Mono sorts only a list that has its window (else on making it, under the loader
            // started below, which reads and writes the items by index), so it is made first.
            if (IsHandleCreated == false) {
                CreateHandle();
            }

            Sort();

            // *******  **  *
            // Finish operating
            //

            EndUpdate();

            FireListViewUpdated(new EventArgs());

            Cursor.Current = Cursors.Default;

            // notify previous tasks
            m_ExtractThreadPool.StartAfterRebuildListView();
        }

        // returns true if the given filename is to add to the list
        private bool ShouldAddFile(string filename) {

            // A file type list, when set, takes precedence and the single filter is ignored. With
            // neither set, every file passes.
            if (m_FilterFileTypeList != null) {

                if (m_FilterFileTypeList.IncludesExtension(
                        Path.GetExtension(filename)) == true) {
                    return true;
                }
            }
            else if (m_FilterFileType != null) {

                if (m_FilterFileType.IncludesExtension(
                    Path.GetExtension(filename)) == true) {
                    return true;
                }
            }
            else {

                // no filtering .. just go on
                return true;
            }

            return false;
        }

        private bool FindAndSelectItem(string fileName)
        {
            
            foreach (CatalogListViewItem item in this.Items)
            {
                // The dir-up item has no file name and is skipped. The comparison ignores case, so
                // the full path must match apart from casing.
                if (item.IsDirUp == false
                        && string.Compare(item.FileName, fileName, true) == 0)
                {
                    item.Selected = true;
                    this.EnsureVisible(item.Index);
                    return true;
                }
            }
            return false;
        }

        #region [+++ EVENT LISTENER +++]

        //--------------+___________________+--------------+
        //--------------¦.................../--------------¦
        //--------------¦      OnKeyUp      /--------------¦
        //--------------¦_____Listener_____/--------------¦
        //--------------¦_/_/_/_/_/_/_/_/_/--------------¦
        //--------------+--------------------------------+
        private void OnKeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e) {

            if (e.KeyCode == Keys.Return) {
                // Pressing Return is handled the same way as a double click on the current
                // selection.
                this.OnDoubleClick(this, e);
                e.Handled = true;
            }
        }


        //--------------+___________________+--------------+
        //--------------¦.................../--------------¦
        //--------------¦    OnDoubleClick  /--------------¦
        //--------------¦_____Listener_____/--------------¦
        //--------------¦_/_/_/_/_/_/_/_/_/--------------¦
        //--------------+--------------------------------+
        private void OnDoubleClick(System.Object sender, System.EventArgs e) {

            if (SelectedItems.Count == 0) {
                return;
            }
            
            // The selected item is cloned because UpdateListView below clears Items, and the event
            // raised afterwards still needs the item's data.
            CatalogListViewItem xlvi = (CatalogListViewItem)this.SelectedItems[0].Clone();

            if (xlvi.IsDir) {

                string oldf = null;
                // For the dir-up item, the current path is remembered so the folder just left can
                // be selected again after the rebuild.
                if (xlvi.IsDirUp) {
                    oldf = m_CurrentPath.Path;
                    m_CurrentPath.MoveUpwards();
                }
                else {

                    m_CurrentPath.MoveInside(xlvi.ShellFolderItem);
                }

                CatalogPathEventArgs cpea = new CatalogPathEventArgs(m_CurrentPath);

                FireCurrenPathChanging(cpea);
                UpdateListView(true);
                FireCurrenPathChanged(cpea);

                if (!string.IsNullOrEmpty(oldf)) {
                    this.SelectItem(oldf);
                }
            }
            
			
            // The event is raised for folders too, after navigation has finished, so handlers run
            // against the new listing.
            FireItemDoubleClick(new CatalogItemEventArgs(xlvi));
        }

        #endregion [+++ EVENT LISTENER +++]

        #region [+++ COMPONENT DESIGNER CODE +++]

        // Fallback culture for image names.
        private static readonly int prevLCID = new CultureInfo("en-GB").LCID;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.DoubleClick += new System.EventHandler(this.OnDoubleClick);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            this.ResumeLayout(false);
        }

        #endregion [+++ COMPONENT DESIGNER CODE +++]
    }
}
