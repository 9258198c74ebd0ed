/*
 * Shows a chosen file path on a path label and lets the user change it through an open or save
 * dialog, opened by a left click or the context menu, or clear it from that menu. The absolute
 * path is kept as given, while the displayed text, the tooltip and the Path getter use a relative
 * form. That form is resolved through the file type category's default paths if one is set,
 * otherwise through the register for FileType, and falls back to the full path. Every assignment
 * to Path refreshes the text and raises PathChanged.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using Brivelin.PrilaZo.IO;
using System.IO;


namespace Brivelin.CyGUI.Controls
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(FilePicker), "Brivelin.CyGUI.Controls.FilePicker.bmp")]
	public class FilePicker : PathLabel
	{
		#region Construction and Destruction

		public FilePicker()
			: this(CyFileType.Unknown)
		{
		}

		public FilePicker(CyFileType fileType)
		{
			// This must run first because it creates the context menu and tooltip used below and
			// by UpdateText.
			InitializeComponent();

			_fileType	= fileType;
			MouseDown += OnMouseDown;

			// The item is kept so the FileType setter can rewrite its text, which is built from
			// _fileType and therefore needs it assigned above.
			_menuOpen = contextMenuStrip.Items.Add(ChooseFileMenuText, ResourceHelper.LoadBitmap("imgFolderAdd"), OnOpen);
			contextMenuStrip.Items.Add(ResourceHelper.GetString("mnuRemoveFile"), ResourceHelper.LoadBitmap("imgFolderRemove"), OnRemoveFile);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#endregion Construction and Destruction

		#region Events
		/// <summary>
		/// Holds the path exactly as set; conversion to a relative form happens only when it is
		/// read or displayed.
		/// </summary>
		private string				_path		= string.Empty;
		private bool				_useRelativePath = true;

		/// <summary>
		/// Event that notifies when the PathChanged has been changed.
		/// </summary>
		[Description("Occurs when the property \'Path\' has changed.")]
		public event EventHandler PathChanged;

		#endregion Events

		#region Properties

		/// <summary>
		/// Returns or sets the path of the selected file.
		/// </summary>
		[Browsable(false)]
		[DefaultValue("")]
		[Category("FilePicker")]
		public string Path
		{
			get
			{
				if(_useRelativePath)
				{
					return GetRelative(_path);
				}
				else
				{
					return _path;
				}
			}
			set
			{
				// The old value is not compared, so PathChanged fires even for an unchanged path,
				// always with null event args.
				_path = value;
				UpdateText();
				FirePathChanged(null);
			}
		}

		[Description("The \'CyFileType\' to choose by this control.")]
		[Category("FilePicker")]
		[Browsable(true)]
		[DefaultValue(CyFileType.Unknown)]
		public CyFileType FileType
		{
			get
			{
				return _fileType;
			}
			set
			{
				_fileType = value;
				if(_menuOpen != null)
				{
					_menuOpen.Text = ChooseFileMenuText;
				}

				// Absolute text does not depend on the file type, so only the relative display
				// needs refreshing.
				if(_useRelativePath)
					UpdateText();
			}
		}

		[Browsable(false)]
		[DefaultValue(null)]
		[Category("FilePicker")]
		public IFileTypeCategory FileTypeCategory
		{
			get { return _category; }
			// A category, when set, is used instead of the file type register for relative paths.
			set { _category = value; UpdateText(); }
		}

		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Indicating whether to show and return a relative path if possible or not.")]
		[Category("FilePicker")]
		public bool UseRelativePath
		{
			get
			{
				return _useRelativePath;
			}
			set
			{
				_useRelativePath = value;
				UpdateText();
			}
		}

		[Description("Indicating whether to show the save-file-dialog instead of the open-file-dialog.")]
		[Category("FilePicker")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool UseSaveFileDialog
		{
			get { return _useSaveFileDialog; }
			set { _useSaveFileDialog = value; }
		}


		/// <summary>
		/// These defaults match the values set in InitializeComponent, so the designer does not
		/// write them out.
		/// </summary>
		[DefaultValue(typeof(System.Drawing.Color), "White")]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				base.BackColor = value;
			}
		}

		[DefaultValue(typeof(System.Windows.Forms.BorderStyle), "FixedSingle")]
		public override BorderStyle BorderStyle
		{
			get { return base.BorderStyle; }
			set
			{
				base.BorderStyle = value;
			}
		}

		[DefaultValue(typeof(System.Windows.Forms.Cursor), "Hand")]
		public override Cursor Cursor
		{
			get { return base.Cursor; }
			set
			{
				base.Cursor = value;
			}
		}

		#endregion Properties

		#region Protected Methods

		/// <summary>
		/// For internal or inherited only. This will fire the 'PathChanged'-Event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void FirePathChanged(EventArgs e)
		{
			if(this.PathChanged != null)
			{
				PathChanged(this, e);
			}
		}

		#endregion Protected Methods

		#region Private Methods
		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Only the left button opens the dialog; the right button shows the context menu
			// instead.
			if(e.Button == MouseButtons.Left)
			{
				OpenDialog();
			}
		} // OnMouseDown

		private void OnOpen(object sender, EventArgs e)
		{
			OpenDialog();
		} // OnOpen

		private void OnRemoveFile(object sender, EventArgs e)
		{
			Path = string.Empty;
		} // OnRemoveFile

		private void OpenDialog()
		{
			CyFileDialog fileDlg = CreateDialog();

			// The dialog is pre-filled only when the stored path names a file that exists on disk.
			if( ! string.IsNullOrEmpty(_path) && File.Exists(_path))
			{
				fileDlg.InitialFile = _path;
			}

			DialogResult dlgResult = fileDlg.ShowDialog(this);

			// Cancelling leaves the path unchanged and raises no event.
			if (dlgResult == DialogResult.OK)
			{
				this.Path = fileDlg.ChosenFile;
			}
		}

		private string GetRelative(string path)
		{
			string result = null;
			if(_category != null)
			{
				result = _category.DefaultPaths.GetRelativePath(path);
			}
			else
			{
				IORegister register = IOManager.IORegistry[_fileType];
				if(register != null)
				{
					result = register.DefaultPaths.GetRelativePath(path);
				}
			}
			// A null or empty result, such as a path outside every default path, falls back to the
			// path unchanged, as does having neither category nor register.
			return string.IsNullOrEmpty(result) ? path : result;
		}

		private void UpdateText()
		{
			if(_useRelativePath)
			{
				this.Text = GetRelative(_path);
			}
			else
			{
				this.Text = _path;
			}

			// The tooltip repeats the label text so a path shortened with an ellipsis can still be
			// read in full.
			toolTip.SetToolTip(this, this.Text);
		}

		/// <summary>
		/// Return a localized text for the menu-item
		/// </summary>
		private string ChooseFileMenuText
		{
			get
			{
				IORegister register = IOManager.IORegistry[_fileType];

				if(register != null)
				{
					string menu = ResourceHelper.GetString("mnuChooseFile");
					// The resource text is a format string whose placeholder receives the
					// localized file type name; with no register for the type the menu text is
					// empty.
					return string.Format(menu, register.LocalizedFileTypeName);
				}
				else
				{
					return "";
				}
			}
		}

		private CyFileDialog CreateDialog()
		{
			CyFileDialog result;
			// The dialog is created on every open, so a changed UseSaveFileDialog takes effect on
			// the next click.
			if( ! _useSaveFileDialog)
			{
				result = new CyOpenFileDialog(_fileType);
			}
			else
			{
				result = new CySaveFileDialog(_fileType);
			}

			// The dialog gets the same category used here for relative paths.
			result.FileTypeCategory = _category;

			return result;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			//
			// contextMenuStrip
			//
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.Size = new System.Drawing.Size(61, 4);
			// toolTip
			// 
			this.toolTip.AutoPopDelay = 5000;
			this.toolTip.InitialDelay = 300;
			this.toolTip.ReshowDelay = 100;
			// FilePicker
			//
			this.BackColor = System.Drawing.Color.White;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.ContextMenuStrip = this.contextMenuStrip;
			this.Cursor = Cursors.Hand;
			this.ResumeLayout(false);
		}

		#endregion Private Methods

		#region Private Variables

		private CyFileType				_fileType;
		private IFileTypeCategory		_category		= null;

		private bool					_useSaveFileDialog	= false;
		private ContextMenuStrip		contextMenuStrip;
		private ToolTip					toolTip;
		private IContainer				components;
		private readonly ToolStripItem		_menuOpen;

		#endregion Private Variables
	}
}
