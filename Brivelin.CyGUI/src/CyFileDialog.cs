/*
 * Implements a file open and save dialog on top of CyDialog. It has a folder list with a
 * switchable favourites list, a preview pane, a file-name box and a filter box. The constructor
 * builds the controls and roots the list at the desktop. ShowDialog(owner) goes to the initial
 * folder, preselects any initial file and runs the base dialog. OnFinishingDialog checks the typed
 * name and resolves it into chosenFile, and after OK the loader, the extension and the last used
 * path are settled. Much of the behaviour branches on whether the runtime type is CyOpenFileDialog
 * or CySaveFileDialog, and InitialFolder and InitialFile only take effect when set before
 * ShowDialog(owner).
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyGUI
{
	public class CyFileDialog : CyDialog
	{
		#region Definitions
		/// <summary>
		/// Used to strip one leading and one trailing double quote from the typed file name.
		/// </summary>
		private const string quote			 = "\"";
		#endregion

		#region Member Variables
		/// <summary>
		/// Full path of the current choice. It is written by list selection, double-click,
		/// InitialFile and OnFinishingDialog, and read by the PDF button and by the post-OK
		/// handling in ShowDialog(owner).
		/// </summary>
		private string chosenFile;

		protected CyUtil.IO.FileSystemFolder initialFolder;
		protected CyUtil.IO.CyFileType initialFileType;
		/// <summary>
		/// -1 means no ID; GetIORegister looks the register up by ID only when the type is Unknown
		/// and the ID is zero or more.
		/// </summary>
		protected int initialFileTypeID = -1;
		protected CyUtil.IO.IFileTypeCategory fileTypeCategory;

		private System.Windows.Forms.ColumnHeader clh_colName;
		protected CatalogListView fileListView;
		private FavListBox favListBox;
		private CyListBarItem itemDesktop;
		private CyListBarItem itemMyComputer;
		private CyListBarItem itemCatalog;
		private CyListBarItem itemCatalogFiles;
		private CyListBarItem itemMyFiles;
		private CyListBarItem itemFavs;
		private CyListBar listBar;
		private System.Windows.Forms.Label lblPath;
		private PathLabel lblPathValue;
		protected System.Windows.Forms.ComboBox cboFilter;
		private System.Windows.Forms.GroupBox grpPreview;
		private System.Windows.Forms.CheckBox chkPreview;
		private AutoCompleteComboBox cboFile;
		private PreviewPictureBox picPreview;
		private System.Windows.Forms.Label lblDetails;
		private System.Windows.Forms.Label lblDetailsValue;
		private System.Windows.Forms.Label lblNameValue;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Button btnDirUp;
		private System.Windows.Forms.Button btnSmall;
		private System.Windows.Forms.Button btnDirNew;
		private System.Windows.Forms.Button btnFav;
		private System.Windows.Forms.Button btnShowPdf;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set from the selected filter item, the loader for open dialogs and the writer for save
		/// dialogs; an open dialog still without a loader after OK gets one by extension.
		/// </summary>
		internal CyUtil.IO.ILoader mLoader;
		internal CyUtil.IO.IWriter mWriter;
		#endregion

		#region Constructors & Destructor
		public CyFileDialog()
			: this(CyFileType.Any, -1)
		{
			
		}

		public CyFileDialog(CyFileType fileType, int fileTypeID)
			: this(fileType, fileTypeID, DialogCreateFlags.HelpButton | DialogCreateFlags.SizableArrow)
		{

		}

		public CyFileDialog(CyFileType fileType, int fileTypeID, DialogCreateFlags dialogCreateFlags)
			: base(dialogCreateFlags)
		{
			// Must run first, since every later line touches designer-created controls.
			InitializeComponent();

			initialFileType		= fileType;
			initialFileTypeID	= fileTypeID;

			ToolTips.SetToolTip(btnDirUp, ResourceHelper.GetString("tipDirUp"));
			ToolTips.SetToolTip(btnSmall, ResourceHelper.GetString("tipSmall"));
			ToolTips.SetToolTip(btnDirNew, ResourceHelper.GetString("tipDirNew"));
			ToolTips.SetToolTip(btnShowPdf, ResourceHelper.GetString("tipShowPdf"));
			ToolTips.SetToolTip(btnFav, ResourceHelper.GetString("tipFav"));

			btnShowPdf.Enabled = false;
			// Starting with the favourites list hidden puts the dialog in folder mode, which
			// SetMode relies on to decide whether a switch is needed.
			favListBox.Visible = false;

			fileListView.AutoUpdate = false;
			fileListView.SetRootFolder(Shell32Api.ShellSpecialFolderType.Desktop);
			fileListView.AutoUpdate = true;

			favListBox.Initialize(fileType, fileTypeID);
		}
		#endregion

		#region Methods
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Event-Dispatcher
		/// <summary>
		/// Only an OK result is checked; each failed check shows a message and sets e.Cancel so the
		/// dialog stays open.
		/// </summary>
		protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
		{
			base.OnFinishingDialog(sender, e);

			if (e.Result != DialogResult.OK)
				return;

			//Buchstabenkombination im Textfeld?
			if (cboFile.Text.Length == 0)
			{
				MessageBox.Show(this, ResourceHelper.GetString("msgNeedFilename"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				e.Cancel = true;
				return;
			}

			// A save dialog needs a real folder to combine with the typed name, so an empty
			// CurrentPath is rejected.
			if (fileListView.CurrentPath.Length == 0 && this is CySaveFileDialog)
			{
				MessageBox.Show(this, ResourceHelper.GetString("msgNoTargetFolder"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				e.Cancel = true;
				return;
			}

			string file = cboFile.Text;
			//entferne führende und endende Anführungszeichen (bei langen Pfaden)
			if (file.StartsWith(quote))
				file = file.Remove(0, quote.Length);

			if (file.EndsWith(quote))
				file = file.Remove(file.Length - quote.Length, quote.Length);

			// Example: typed "\"C:\\Data\\a.txt\"" loses its quotes and, if it exists, is used as
			// is; typed "a.txt" with CurrentPath "C:\\Data" becomes "C:\\Data\\a.txt". A rooted
			// path that does not exist also survives, because Path.Combine returns a rooted second
			// argument unchanged.
			if (Path.IsPathRooted(file) && File.Exists(file))	//Pfad zur Datei sollte vollständig in einer gültigen Form vorhanden sein,
				chosenFile = file;
			else
				chosenFile = Path.Combine(fileListView.CurrentPath, file); //dann Pfad über CurrentPath herstellen

			if (this is CyOpenFileDialog && !File.Exists(chosenFile))
			{
				MessageBox.Show(this, ResourceHelper.GetString("msgFileDoesntExist"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				e.Cancel = true;
				return;
			}

			// The overwrite prompt defaults to its second button, so only an explicit OK lets the
			// save go ahead.
			if (this is CySaveFileDialog && File.Exists(chosenFile))
			{
				string msg = ResourceHelper.GetString("msgConfirmFileOverwrite") + Environment.NewLine 
					+ Environment.NewLine + chosenFile;
				if (MessageBox.Show(this, msg, Text, MessageBoxButtons.OKCancel, 
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK) 
				{
					e.Cancel = true;
				}
			}
		}
		#endregion

		#region Properties
		[Browsable(false)]
		public CyUtil.IO.FileSystemFolder InitialFolder
		{
			// Null is ignored. The first value is kept by reference, and later values are copied
			// into that same object with CopyValuesFrom.
			set
			{
				if (value == null)
					return;

				if (initialFolder == null)
					initialFolder = value;
				else
					initialFolder.CopyValuesFrom(value);
			}
		}

		[Browsable(false)]
		public string InitialFile
		{
			set
			{
				// File.Exists is false for null or missing paths, so such values change nothing;
				// otherwise the containing folder becomes the start folder and the file is
				// preselected.
				if (File.Exists(value))
				{
					if (initialFolder == null)
						initialFolder = new FileSystemFolder(Path.GetDirectoryName(value));
					else
						initialFolder.Path = Path.GetDirectoryName(value);

					chosenFile = value;
				}
			}
		}

		[Browsable(false)]
		public string ChosenFile
		{
			get
			{ return chosenFile; }
		}

		[Browsable(false)]
		public CyUtil.IO.IFileTypeDescription ChosenFilter
		{
			// Holds whatever cboFilter_SelectedIndexChanged last assigned to the list view.
			get
			{ return fileListView.Filter; }
		}

		[Browsable(false)]
		public CyUtil.IO.IFileTypeCategory FileTypeCategory
		{
			get{ return fileTypeCategory;}
			set{ fileTypeCategory = value;}
		}

		internal CatalogListView CatalogListView
		{
			get{ return fileListView;}
		}

		internal ComboBox ComboBoxFilter
		{
			get{ return cboFilter;}
		}

		internal bool ShowPreview
		{ 
			set
			{
				// UpdatePreviewGroup shows the preview only when the checkbox is both enabled and
				// checked, so both are set together.
				chkPreview.Enabled	= value;
				chkPreview.Checked	= value;
			}
		}
		#endregion

		#region Events
		public new DialogResult ShowDialog()
		{
			return ShowDialog((IWin32Window)null);
		}

		/// <summary>
		/// This overload always throws.
		/// </summary>
		public new DialogResult ShowDialog(ICyDialogObject dialogObject)
		{
			throw new BaseException("Not the way a file dialog should be used!");
		}
		
		public new DialogResult ShowDialog(IWin32Window owner)
		{
			// Without an initial folder the dialog opens on the desktop; virtual folders are
			// entered by special folder type, real ones by path.
			if (initialFolder == null)
				initialFolder = new FileSystemFolder(Shell32Api.ShellSpecialFolderType.Desktop);

			if (initialFolder.IsVirtual)
				fileListView.SetCurrentFolder(initialFolder.SpecialFolderType);
			else
				fileListView.CurrentPath = initialFolder.Path;

			// Starts from Cancel, so closing without confirming reports Cancel; double-click
			// overwrites it with OK.
			finishEventArgs = new CyFinishDialogEventArgs(DialogResult.Cancel);

			fileListView.EnableDoubleBuffering();

			// True when no file is preselected, either because none was given or because
			// SelectItem failed; only then is the preview group refreshed here.
			bool hasInitialFile = true;
			if (chosenFile != null && chosenFile.Length > 0)
				hasInitialFile = !fileListView.SelectItem(chosenFile);

			if (hasInitialFile)
				UpdatePreviewGroup();

			DialogResult result = base.ShowDialog(owner, (CyDialogData)null);

			if (result == DialogResult.OK)
			{
				if (this is CyOpenFileDialog && mLoader == null)
					mLoader = CyUtil.IO.IOManager.FindLoaderByExtension(chosenFile);

				if (this is CySaveFileDialog)
				{	//prüfe, ob die vergebene Filterklasse sowie der eingegebene
					//Dateityp zum erwarteten Dateityp passen							
					//Erg.: Neuer gültiger Dateiname
					string ext = Path.GetExtension(chosenFile);
					if (ext.Length == 0)	//keine Erweiterung?
						chosenFile = CorrectpathFileName(chosenFile);	  //Standarderweiterung anhängen
					else //Erweiterung vorhanden
					{
						IFileTypeDescription ftd = fileListView.Filter;
						if (ftd != null && !ftd.IncludesExtension(ext))	 //sollte die eingegebene Erweiterung
							chosenFile = CorrectpathFileName(chosenFile); //nicht zu den erlaubten Erweiterungen gehören
					}								   
				}

				IORegister ioReg = GetIORegister();
				if (ioReg != null)
				{
					// Stores the chosen file's folder as the register's last used path for this
					// file type.
					ioReg.DefaultPaths.LastUsedPath = System.IO.Path.GetDirectoryName(chosenFile);
				}
			}

			base.Dispose();

			return result;
		}

		/// <summary>
		/// Open dialogs focus the file list and save dialogs focus the name box; any other subclass
		/// gets no focus change.
		/// </summary>
		private void fileDialog_Activated(object sender, EventArgs e)
		{
			if (this is CyOpenFileDialog)
			{
				this.fileListView.Focus();
				return;
			}

			if (this is CySaveFileDialog)
			{
				this.cboFile.Focus();
				return;
			}
		}

		private void fileDialog_Layout(object sender, LayoutEventArgs e)
		{
			//validate event is valid
			if (e == null || !(e.AffectedControl is CyFileDialog) || e.AffectedProperty != "Bounds")
				return;

			this.SuspendLayout();

			// The width from the list's left edge to the preview checkbox's right edge is split
			// into two panes with a 4 px gap. Example: 604 gives two panes of 300, the preview
			// starting at fileListView.Right + 4.
			int inputDataWidth = this.chkPreview.Right - this.fileListView.Left;
			fileListView.Height = listBar.Height;
			fileListView.Width  = (int)(0.5 * (inputDataWidth - 4));
			favListBox.Height   = fileListView.Height;
			favListBox.Width    = fileListView.Width;

			grpPreview.Left = fileListView.Right + 4;
			// The preview group leaves room below it for cboFile and cboFilter, each with a 4 px
			// gap.
			grpPreview.Height = listBar.Height - cboFilter.Height - 4 - cboFile.Height - 4;
			grpPreview.Width = (int)(0.5 * (inputDataWidth - 4));

			lblPathValue.Width = fileListView.Width;

			// Toolbar buttons are chained rightwards from the path label, 4 px apart, in a fixed
			// order.
			btnDirUp.Left = lblPathValue.Left + lblPathValue.Width + 4;
			btnSmall.Left = btnDirUp.Left    + btnDirUp.Width     + 4;
			btnDirNew.Left = btnSmall.Left   + btnSmall.Width     + 4;
			btnShowPdf.Left = btnDirNew.Left + btnDirNew.Width    + 4;
			btnFav.Left = btnShowPdf.Left + btnShowPdf.Width      + 4;

			cboFile.Left = grpPreview.Left;
			cboFile.Top  = grpPreview.Bottom + 4;
			cboFile.Width = grpPreview.Width;

			cboFilter.Left = grpPreview.Left;
			cboFilter.Top  = cboFile.Bottom + 4;
			cboFilter.Width = grpPreview.Width;

			lblDetailsValue.Width  = grpPreview.Width - 16;
			// Labels inside the preview group are placed bottom-up from its lower edge, and the
			// picture takes the height left above them.
			lblDetailsValue.Top = grpPreview.Bottom - 48 - lblDetailsValue.Height;
			lblDetails.Top      = lblDetailsValue.Top - 4 - lblDetails.Height + 3;

			lblNameValue.Top  = lblDetails.Top - 4 - lblNameValue.Height;
			lblName.Top       = lblNameValue.Top - 4 - lblName.Height + 3;
			picPreview.Height = lblName.Top - 8 - picPreview.Top;
			picPreview.Width  = lblDetailsValue.Width;

			this.ResumeLayout();
		}

		private void fileListView_CurrenPathChanged(object sender, CatalogPathEventArgs e)
		{
			if (e.Folder == null)
				return;

			// Virtual folders have no path, so their display name comes from the
			// specialFolderNames table.
			if (e.Folder.IsVirtual)
				lblPathValue.Text = (string)FileSystemFolder.specialFolderNames[e.Folder.SpecialFolderType];
			else
				lblPathValue.Text = e.Folder.Path;

			ToolTips.SetToolTip(lblPathValue, lblPathValue.Text);

			// Going up is disabled at the list's root.
			if (fileListView.IsRoot)
				btnDirUp.Enabled = false;
			else
				btnDirUp.Enabled = true;
		}

		private void fileListView_Select(object sender, System.EventArgs e)
		{
			// The old preview image is taken out and disposed first. Every new image is a fresh
			// Bitmap copy, so the dialog owns what it disposes, not the item's or provider's
			// image.
			btnShowPdf.Enabled = false;
			Image img = picPreview.PreviewImage;
			picPreview.PreviewImage = null;
			if (img != null)
				img.Dispose();

			if (fileListView.SelectedItems.Count > 0)
			{
				CatalogListViewItem item = (CatalogListViewItem)fileListView.SelectedItems[0];
				if (item.IsDir == false)
				{
					chosenFile = item.FileName;
				
					picPreview.PreviewDescription = item.PreviewDescription;
					picPreview.PreviewName		  = item.PreviewName;

					// A provider preview is tried only when the item has a preview image, and the
					// item's own image is the fallback.
					if (item.PreviewImage != null) 
					{
						if (item.PreviewProvider != null)
						{
							PreviewInfo pi = item.PreviewProvider.CreatePreviewInfo(item.FileName);
							if (pi != null && pi.Image != null)
								picPreview.PreviewImage = new Bitmap(pi.Image);
							else
								picPreview.PreviewImage = new Bitmap(item.PreviewImage);
						}
						else
							picPreview.PreviewImage = new Bitmap(item.PreviewImage);
					}
					else
						picPreview.PreviewImage = null;

					//vorhandene pdf's prüfen und øffnen-Button freischalten
					string path = Path.ChangeExtension(chosenFile, ".pdf");
					if (File.Exists(path))
						btnShowPdf.Enabled = true;

					cboFile.Text = Path.GetFileName(chosenFile);
				}
				else
				{
					// Selecting a folder clears the preview and the typed name.
					picPreview.PreviewDescription = string.Empty;
					picPreview.PreviewName		  = string.Empty;
					picPreview.PreviewImage		  = null;
					cboFile.Text = string.Empty;
				}
				UpdatePreviewGroup();
			}
			else
			{
				// With nothing selected only the name box is cleared; the preview image was
				// already removed above.
				cboFile.Text = string.Empty;
			}
		}

		private void fileListView_ListViewUpdated(object sender, System.EventArgs e)
		{
			// Rebuilt from scratch on each list update, so autocomplete offers only the titles of
			// files, not folders, in the current listing.
			cboFile.HiddenList.Clear();
			foreach (CatalogListViewItem item in fileListView.Items) 
			{
				if (!item.IsDir)
					cboFile.HiddenList.Add(item.FileTitle);
			}
		}

		private void fileListView_ItemDoubleClick(object sender, CatalogItemEventArgs e)
		{
			// Folders are ignored here; a file sets the result to OK directly and closes the form.
			if (!e.Item.IsDir)
			{
				SetChosenFile(e.Item.FileName);

				finishEventArgs.Cancel = false;
				finishEventArgs.Result = DialogResult.OK;

				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void itemDesktop_Click(object sender, EventArgs e)
		{
			// Each navigation item leaves favourites mode first so the list view is visible again.
			SetMode(false);
			fileListView.SetCurrentFolder(Shell32Api.ShellSpecialFolderType.Desktop);
		}

		private void itemMyComputer_Click(object sender, EventArgs e)
		{
			SetMode(false);
			fileListView.SetCurrentFolder(Shell32Api.ShellSpecialFolderType.Drives);
		}

		private void itemCatalog_Click(object sender, EventArgs e)
		{
			SetMode(false);
			fileListView.CurrentPath = GlobalConfig.CatalogPath;
		}

		private void itemCatalogFiles_Click(object sender, EventArgs e)
		{
			SetMode(false);

			IORegister reg = GetIORegister();

			// A file type category's paths take precedence over the register's; with neither, the
			// folder stays unchanged.
			if (fileTypeCategory != null)
				fileListView.CurrentPath = fileTypeCategory.DefaultPaths.GetDefaultPath();
			else if (reg != null)
				fileListView.CurrentPath = reg.DefaultPaths.GetDefaultPath();
		}

		private void itemMyFiles_Click(object sender, EventArgs e)
		{
			SetMode(false);

			IORegister reg = GetIORegister();

			if (fileTypeCategory != null)
				fileListView.CurrentPath = fileTypeCategory.DefaultPaths.GetUserPath();
			else if (reg != null)
				fileListView.CurrentPath = reg.DefaultPaths.GetUserPath();
		}

		private void itemFavs_Click(object sender, EventArgs e)
		{
			SetMode(true);
		}

		private void btnDirUp_Click(object sender, System.EventArgs e)
		{
			fileListView.InvokeDirUp();
		}

		private void btnSmall_Click(object sender, System.EventArgs e)
		{
			// Toggles between small and large items, and double buffering is enabled again after
			// each view change.
			if (fileListView.CatalogView == CatalogViewType.SmallItems)
			{
				fileListView.CatalogView = CatalogViewType.LargeItems;
				fileListView.EnableDoubleBuffering();
			}
			else
			{
				fileListView.CatalogView = CatalogViewType.SmallItems;
				fileListView.EnableDoubleBuffering();
			}
		}

		private void btnDirNew_Click(object sender, System.EventArgs e)
		{
			EditTextDialog dlg = new EditTextDialog(ResourceHelper.GetString("strInitialNewFolderName"));
			dlg.Title = ResourceHelper.GetString("strCreateFolder");

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string foldername = dlg.CurrentValue;
                //ungültige Zeichen im Pfadnamen austauschen
                char[] ic = Path.GetInvalidPathChars();
                for (int i = 0; i < ic.Length; i++)
                { 
                    if (foldername.IndexOf(ic[i]) >= 0)
                        foldername = foldername.Replace(ic[i], '_');
                } 

				if (string.IsNullOrEmpty(fileListView.CurrentPath))
				{
					MessageBox.Show(this, ResourceHelper.GetString("msgNoValidFolder"), 
						ResourceHelper.GetString("strCreateFolder"), 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// Failures are only logged, not shown, and the list is refreshed only when
				// creation succeeded.
				try
				{
					Directory.CreateDirectory(System.IO.Path.Combine(fileListView.CurrentPath, foldername));
				}
				catch(Exception ex)
				{
					Logging.Log(this, "btnDirNew_Click", ex.Message, LoggingType.Error);
					return;
				}

				fileListView.UpdateListView();
			}
		}

		private void btnShowPdf_Click(object sender, System.EventArgs e)
		{
			string path = Path.ChangeExtension(chosenFile, ".pdf");
			// Opens the PDF with whatever the shell associates with it.
			if (File.Exists(path))
				System.Diagnostics.Process.Start(path);
		}

		private void btnFav_Click(object sender, EventArgs e)
		{
			IORegister reg = GetIORegister();
			// Needs a register and a real folder path; virtual folders have an empty CurrentPath
			// and cannot become favourites.
			if (reg == null)
				return;
			else if (string.IsNullOrEmpty(fileListView.CurrentPath))
			    return;

			// Duplicate favourites are rejected with a message instead of being added twice.
			if (reg.FavPaths.ContainsPath(fileListView.CurrentPath))
			{
				MessageBox.Show(this, ResourceHelper.GetString("msgPathAlreadyFav"), ResourceHelper.GetString("tipFav"), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			reg.FavPaths.AddPath(fileListView.CurrentPath);
			favListBox.UpdateFavs();
		}

		private void cboFilter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Assumes the filter combo holds only FileFilterComboItem entries.
			fileListView.Filter	 = ((CyGUI.FileFilterComboItem)cboFilter.SelectedItem).FileType;

			if (this is CyOpenFileDialog)
				mLoader = ((CyGUI.FileFilterComboItem)cboFilter.SelectedItem).Loader;

			if (this is CySaveFileDialog)
				mWriter = ((CyGUI.FileFilterComboItem)cboFilter.SelectedItem).Writer;

			// Dialogs that also provide options get their options grid rebuilt for the new filter.
			if (this is ICyDialogOptionsProvider)
				((ICyDialogOptionsProvider)this).UpdateGrid();
		}

		private void chkPreview_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdatePreviewGroup();
		}
	
		private void favListBox_DoubleClick(object sender, EventArgs e)
		{
			FavListBoxItem item = favListBox.SelectedItem as FavListBoxItem;
			if (item == null)
				return;

			// An existing folder switches back to folder mode under My Computer; a missing one
			// offers to remove it from the favourites.
			if (Directory.Exists(item.ItemPath))
			{		
				itemMyComputer.SelectItem();
				fileListView.CurrentPath = item.ItemPath;
				SetMode(false);
			}
			else if (MessageBox.Show(this, ResourceHelper.GetString("msgPathDoesntExist"), itemFavs.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{							  
				IORegister reg = GetIORegister();
				if (reg != null)
				{
					reg.FavPaths.RemovePath(item.ItemPath);
					favListBox.UpdateFavs();
				}
			}
		}

		protected void SetChosenFile(string path)
		{
			chosenFile = path;
		}

		protected void SetMode(bool favMode)
		{
			// Does nothing when the requested mode is already showing, judged by the favourites
			// list's visibility.
			if( favMode && favListBox.Visible )
				return;
			else if( !favMode && !favListBox.Visible )
				return;

			fileListView.Visible = !favMode;
			favListBox.Visible = favMode;

			// New-folder and up actions apply only to the folder list, so they are disabled in
			// favourites mode.
			btnDirNew.Enabled = !favMode;
			btnDirUp.Enabled = !favMode;
		}

		protected IORegister GetIORegister()
		{
			IORegister reg;
			try
			{
				// Looks the register up by ID only for Unknown types with an ID of zero or more,
				// otherwise by file type. A failing lookup is logged and yields null, which every
				// caller checks.
				if (initialFileType == CyUtil.IO.CyFileType.Unknown && initialFileTypeID >= 0)
				{
					reg = IOManager.IORegistry[initialFileTypeID];
				}
				else
				{
					reg = IOManager.IORegistry[initialFileType];
				}
			}
			catch (Exception ex)
			{	//Keine Initialdateien?
				reg = null;
				Logging.Log(this, ex);
			}

			return reg;
		}
		/// <summary>
		/// Appends, never replaces, the default extension of the selected filter's file type.
		/// </summary>
		private string CorrectpathFileName(string filename)
		{
			CyUtil.IO.IFileTypeDescription ftd = ((CyGUI.FileFilterComboItem)cboFilter.SelectedItem).FileType;
			if (ftd != null)
				return filename + ftd.DefaultExtension;
			else
				return filename;
		}

		private void UpdatePreviewGroup()
		{
			// The preview shows only when the checkbox is enabled and checked; the labels then
			// copy name and description from picPreview, and otherwise they are cleared.
			if (this.chkPreview.Enabled && this.chkPreview.Checked)
			{
				this.grpPreview.Enabled = true;
				this.picPreview.Enabled = true;
				this.lblDetails.Enabled = true;
				this.lblDetailsValue.Enabled = true;
				this.lblName.Enabled = true;
				this.lblNameValue.Enabled = true;

				this.picPreview.ShowPreview = true;

				this.lblNameValue.Text	  = this.picPreview.PreviewName;
				this.lblDetailsValue.Text = this.picPreview.PreviewDescription;
			}
			else
			{
				this.grpPreview.Enabled = false;
				this.picPreview.Enabled = false;
				this.lblDetails.Enabled = false;
				this.lblDetailsValue.Enabled = false;
				this.lblName.Enabled = false;
				this.lblNameValue.Enabled = false;
			  
				this.picPreview.ShowPreview = false;
	   
				this.lblNameValue.Text    = string.Empty;
				this.lblDetailsValue.Text = string.Empty;
			}

		}
		#endregion
		#endregion

		#region Windows-Designer
		/// <summary>
		/// Creates the controls, applies their localized resources and wires every event handler
		/// used above. The SetChildIndex calls at the end each move a control to the front, so the
		/// last one moved ends up on top.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CyFileDialog));
			this.fileListView = new Brivelin.CyGUI.Controls.CatalogListView(this.components);
			this.clh_colName = new System.Windows.Forms.ColumnHeader();
			this.favListBox = new Brivelin.CyGUI.Controls.FavListBox();
			this.listBar = new Brivelin.CyGUI.Base.CyListBar();
			this.itemDesktop = new Brivelin.CyGUI.Base.CyListBarItem();
			this.itemMyComputer = new Brivelin.CyGUI.Base.CyListBarItem();
			this.itemCatalog = new Brivelin.CyGUI.Base.CyListBarItem();
			this.itemCatalogFiles = new Brivelin.CyGUI.Base.CyListBarItem();
			this.itemMyFiles = new Brivelin.CyGUI.Base.CyListBarItem();
			this.itemFavs = new Brivelin.CyGUI.Base.CyListBarItem();
			this.lblPath = new System.Windows.Forms.Label();
			this.lblPathValue = new Brivelin.CyGUI.Controls.PathLabel();
			this.grpPreview = new System.Windows.Forms.GroupBox();
			this.lblNameValue = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.picPreview = new Brivelin.CyGUI.Controls.PreviewPictureBox();
			this.lblDetailsValue = new System.Windows.Forms.Label();
			this.lblDetails = new System.Windows.Forms.Label();
			this.cboFilter = new System.Windows.Forms.ComboBox();
			this.chkPreview = new System.Windows.Forms.CheckBox();
			this.cboFile = new Brivelin.CyGUI.Controls.AutoCompleteComboBox();
			this.btnShowPdf = new System.Windows.Forms.Button();
			this.btnDirUp = new System.Windows.Forms.Button();
			this.btnSmall = new System.Windows.Forms.Button();
			this.btnDirNew = new System.Windows.Forms.Button();
			this.btnFav = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.fileListView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listBar)).BeginInit();
			this.listBar.SuspendLayout();
			this.grpPreview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picPreview)).BeginInit();
			this.SuspendLayout();
			// 
			// fileListView
			// 
			this.fileListView.AllowDrop = true;
			this.fileListView.AutoUpdate = true;
			this.fileListView.CatalogView = Brivelin.CyGUI.Controls.CatalogViewType.LargeItems;
			this.fileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clh_colName});
			this.fileListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			resources.ApplyResources(this.fileListView, "fileListView");
			this.fileListView.Name = "fileListView";
			this.fileListView.ShowFileNameAsItemText = true;
			this.fileListView.CurrenPathChanged += new Brivelin.CyGUI.Controls.CatalogPathEventHandler(this.fileListView_CurrenPathChanged);
			this.fileListView.SelectedIndexChanged += new System.EventHandler(this.fileListView_Select);
			this.fileListView.ListViewUpdated += new System.EventHandler(this.fileListView_ListViewUpdated);
			this.fileListView.ItemDoubleClick += new Brivelin.CyGUI.Controls.CatalogItemEventHandler(this.fileListView_ItemDoubleClick);
			// 
			// favListBox
			// 
			this.favListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.favListBox.FormattingEnabled = true;
			resources.ApplyResources(this.favListBox, "favListBox");
			this.favListBox.Name = "favListBox";
			this.favListBox.DoubleClick += new System.EventHandler(this.favListBox_DoubleClick);
			// 
			// listBar
			// 
			resources.ApplyResources(this.listBar, "listBar");
			this.listBar.Items.AddRange(new Brivelin.CyGUI.Base.CyListBarItem[] {
            this.itemDesktop,
            this.itemMyComputer,
            this.itemCatalog,
            this.itemCatalogFiles,
            this.itemMyFiles,
            this.itemFavs});
			this.listBar.ImageList = null;
			this.listBar.Name = "listBar";
			// 
			// itemDesktop
			// 
			this.itemDesktop.Images.Focus = -1;
			this.itemDesktop.Images.FocusImage = null;
			this.itemDesktop.Images.Normal = -1;
			this.itemDesktop.Images.NormalImage = ((System.Drawing.Image)(resources.GetObject("resource.NormalImage")));
			this.itemDesktop.Images.Selected = -1;
			this.itemDesktop.Images.SelectedImage = null;
			resources.ApplyResources(this.itemDesktop, "itemDesktop");
			this.itemDesktop.Name = "itemDesktop";
			this.itemDesktop.Click += new System.EventHandler(this.itemDesktop_Click);
			// 
			// itemMyComputer
			// 
			this.itemMyComputer.Images.Focus = -1;
			this.itemMyComputer.Images.FocusImage = null;
			this.itemMyComputer.Images.Normal = -1;
			this.itemMyComputer.Images.NormalImage = ((System.Drawing.Image)(resources.GetObject("resource.NormalImage1")));
			this.itemMyComputer.Images.Selected = -1;
			this.itemMyComputer.Images.SelectedImage = null;
			resources.ApplyResources(this.itemMyComputer, "itemMyComputer");
			this.itemMyComputer.Name = "itemMyComputer";
			this.itemMyComputer.Click += new System.EventHandler(this.itemMyComputer_Click);
			// 
			// itemCatalog
			// 
			this.itemCatalog.Images.Focus = -1;
			this.itemCatalog.Images.FocusImage = null;
			this.itemCatalog.Images.Normal = -1;
			this.itemCatalog.Images.NormalImage = ((System.Drawing.Image)(resources.GetObject("resource.NormalImage2")));
			this.itemCatalog.Images.Selected = -1;
			this.itemCatalog.Images.SelectedImage = null;
			resources.ApplyResources(this.itemCatalog, "itemCatalog");
			this.itemCatalog.Name = "itemCatalog";
			this.itemCatalog.Click += new System.EventHandler(this.itemCatalog_Click);
			// 
			// itemCatalogFiles
			// 
			this.itemCatalogFiles.Images.Focus = -1;
			this.itemCatalogFiles.Images.FocusImage = null;
			this.itemCatalogFiles.Images.Normal = -1;
			this.itemCatalogFiles.Images.NormalImage = ((System.Drawing.Image)(resources.GetObject("resource.NormalImage3")));
			this.itemCatalogFiles.Images.Selected = -1;
			this.itemCatalogFiles.Images.SelectedImage = null;
			resources.ApplyResources(this.itemCatalogFiles, "itemCatalogFiles");
			this.itemCatalogFiles.Name = "itemCatalogFiles";
			this.itemCatalogFiles.Click += new System.EventHandler(this.itemCatalogFiles_Click);
			// 
			// itemMyFiles
			// 
			this.itemMyFiles.Images.Focus = -1;
			this.itemMyFiles.Images.FocusImage = null;
			this.itemMyFiles.Images.Normal = -1;
			this.itemMyFiles.Images.NormalImage = ((System.Drawing.Image)(resources.GetObject("resource.NormalImage4")));
			this.itemMyFiles.Images.Selected = -1;
			this.itemMyFiles.Images.SelectedImage = null;
			resources.ApplyResources(this.itemMyFiles, "itemMyFiles");
			this.itemMyFiles.Name = "itemMyFiles";
			this.itemMyFiles.Click += new System.EventHandler(this.itemMyFiles_Click);
			// 
			// itemFavs
			// 
			this.itemFavs.Images.Focus = -1;
			this.itemFavs.Images.FocusImage = null;
			this.itemFavs.Images.Normal = -1;
			this.itemFavs.Images.NormalImage = ((System.Drawing.Image)(resources.GetObject("resource.NormalImage5")));
			this.itemFavs.Images.Selected = -1;
			this.itemFavs.Images.SelectedImage = null;
			resources.ApplyResources(this.itemFavs, "itemFavs");
			this.itemFavs.Name = "itemFavs";
			this.itemFavs.Click += new System.EventHandler(this.itemFavs_Click);
			// 
			// lblPath
			// 
			resources.ApplyResources(this.lblPath, "lblPath");
			this.lblPath.Name = "lblPath";
			// 
			// lblPathValue
			// 
			resources.ApplyResources(this.lblPathValue, "lblPathValue");
			this.lblPathValue.Name = "lblPathValue";
			// 
			// grpPreview
			// 
			this.grpPreview.Controls.Add(this.lblNameValue);
			this.grpPreview.Controls.Add(this.lblName);
			this.grpPreview.Controls.Add(this.picPreview);
			this.grpPreview.Controls.Add(this.lblDetailsValue);
			this.grpPreview.Controls.Add(this.lblDetails);
			resources.ApplyResources(this.grpPreview, "grpPreview");
			this.grpPreview.Name = "grpPreview";
			this.grpPreview.TabStop = false;
			// 
			// lblNameValue
			// 
			resources.ApplyResources(this.lblNameValue, "lblNameValue");
			this.lblNameValue.Name = "lblNameValue";
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// picPreview
			// 
			this.picPreview.BorderShadowColor = System.Drawing.Color.Empty;
			this.picPreview.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.picPreview.DefaultImage = ((System.Drawing.Image)(resources.GetObject("picPreview.DefaultImage")));
			this.picPreview.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.picPreview.PreviewDescription = "";
			this.picPreview.PreviewImage = null;
			this.picPreview.PreviewName = "";
			this.picPreview.ShowPreview = true;
			resources.ApplyResources(this.picPreview, "picPreview");
			this.picPreview.Name = "picPreview";
			// 
			// lblDetailsValue
			// 
			resources.ApplyResources(this.lblDetailsValue, "lblDetailsValue");
			this.lblDetailsValue.Name = "lblDetailsValue";
			// 
			// lblDetails
			// 
			resources.ApplyResources(this.lblDetails, "lblDetails");
			this.lblDetails.Name = "lblDetails";
			// 
			// cboFilter
			// 
			this.cboFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboFilter, "cboFilter");
			this.cboFilter.Name = "cboFilter";
			this.cboFilter.SelectedIndexChanged += new System.EventHandler(this.cboFilter_SelectedIndexChanged);
			// 
			// chkPreview
			// 
			resources.ApplyResources(this.chkPreview, "chkPreview");
			this.chkPreview.Name = "chkPreview";
			this.chkPreview.CheckedChanged += new System.EventHandler(this.chkPreview_CheckedChanged);
			// 
			// cboFile
			// 
			resources.ApplyResources(this.cboFile, "cboFile");
			this.cboFile.Name = "cboFile";
			// 
			// btnShowPdf
			// 
			this.btnShowPdf.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.btnShowPdf, "btnShowPdf");
			this.btnShowPdf.Name = "btnShowPdf";
			this.btnShowPdf.TabStop = false;
			this.btnShowPdf.UseVisualStyleBackColor = true;
			this.btnShowPdf.Click += new System.EventHandler(this.btnShowPdf_Click);
			// 
			// btnDirUp
			// 
			this.btnDirUp.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.btnDirUp, "btnDirUp");
			this.btnDirUp.Name = "btnDirUp";
			this.btnDirUp.TabStop = false;
			this.btnDirUp.Click += new System.EventHandler(this.btnDirUp_Click);
			// 
			// btnSmall
			// 
			this.btnSmall.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.btnSmall, "btnSmall");
			this.btnSmall.Name = "btnSmall";
			this.btnSmall.TabStop = false;
			this.btnSmall.Click += new System.EventHandler(this.btnSmall_Click);
			// 
			// btnDirNew
			// 
			this.btnDirNew.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.btnDirNew, "btnDirNew");
			this.btnDirNew.Name = "btnDirNew";
			this.btnDirNew.TabStop = false;
			this.btnDirNew.UseVisualStyleBackColor = true;
			this.btnDirNew.Click += new System.EventHandler(this.btnDirNew_Click);
			// 
			// btnFav
			// 
			this.btnFav.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.btnFav, "btnFav");
			this.btnFav.Name = "btnFav";
			this.btnFav.TabStop = false;
			this.btnFav.UseVisualStyleBackColor = true;
			this.btnFav.Click += new System.EventHandler(this.btnFav_Click);
			// 
			// CyFileDialog
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.btnFav);
			this.Controls.Add(this.btnDirNew);
			this.Controls.Add(this.btnSmall);
			this.Controls.Add(this.btnDirUp);
			this.Controls.Add(this.btnShowPdf);
			this.Controls.Add(this.cboFile);
			this.Controls.Add(this.chkPreview);
			this.Controls.Add(this.cboFilter);
			this.Controls.Add(this.grpPreview);
			this.Controls.Add(this.lblPathValue);
			this.Controls.Add(this.lblPath);
			this.Controls.Add(this.listBar);
			this.Controls.Add(this.fileListView);
			this.Controls.Add(this.favListBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "CyFileDialog";
			this.Activated += new System.EventHandler(this.fileDialog_Activated);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.fileDialog_Layout);
			this.Controls.SetChildIndex(this.favListBox, 0);
			this.Controls.SetChildIndex(this.fileListView, 0);
			this.Controls.SetChildIndex(this.listBar, 0);
			this.Controls.SetChildIndex(this.lblPath, 0);
			this.Controls.SetChildIndex(this.lblPathValue, 0);
			this.Controls.SetChildIndex(this.grpPreview, 0);
			this.Controls.SetChildIndex(this.cboFilter, 0);
			this.Controls.SetChildIndex(this.chkPreview, 0);
			this.Controls.SetChildIndex(this.cboFile, 0);
			this.Controls.SetChildIndex(this.btnShowPdf, 0);
			this.Controls.SetChildIndex(this.btnDirUp, 0);
			this.Controls.SetChildIndex(this.btnSmall, 0);
			this.Controls.SetChildIndex(this.btnDirNew, 0);
			this.Controls.SetChildIndex(this.btnFav, 0);
			((System.ComponentModel.ISupportInitialize)(this.fileListView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listBar)).EndInit();
			this.listBar.ResumeLayout(false);
			this.grpPreview.ResumeLayout(false);
			this.grpPreview.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
