using System;
using System.Windows.Forms ;
using System.Drawing;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Drawing;

using Shell32;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// A CatalogItemEventArgs instance is used, when an event is thrown.
	/// </summary>
	public class CatalogItemEventArgs : EventArgs 
	{
		private CatalogListViewItem							item;
	
		/// <summary>
		/// Creates an CatalogEventArgs with sets the item for 
		/// the give column to null.
		/// </summary>
		public CatalogItemEventArgs() 
		{
			item = null;
		}

		/// <summary>
		/// Creates an CatalogItemEventArgs with item for 
		/// the give column set to column.
		/// </summary>
		/// <param name="item"></param>
		public CatalogItemEventArgs(CatalogListViewItem item) 
		{
			this.item	= item;
		}

		/// <summary>
		/// Get: the item of this CatalogEventArgs.
		/// </summary>
		public CatalogListViewItem Item 
		{
			get { return this.item; }
		}
	}


	/// <summary>
	/// An ItemPathEventArgs instance is used, when an event is thrown.
	/// For example when a directory has opened.
	/// </summary>
	public class CatalogPathEventArgs : EventArgs 
	{
		private FileSystemFolder							folder;
	
		/// <summary>
		/// Creates an CatalogEventArgs with sets the folder
		/// to null.
		/// </summary>
		public CatalogPathEventArgs() 
		{
		}

		/// <summary>
		/// Creates an CatalogEventArgs with the 
		/// folder string
		/// </summary>
		public CatalogPathEventArgs(FileSystemFolder folder) 
		{
			this.folder	= folder;
		}

		/// <summary>
		/// Get: the item of this CatalogEventArgs.
		/// </summary>
		public FileSystemFolder Folder 
		{
			get { return this.folder ; }
		}
	}

	/// <summary>
	/// A CatalogListViewItem is a representation of an ListView item,
	/// but with more extensibility and abilities, to what the .NET internal
	/// ListViewItem provides.<p/> With this items, a lot of extra icons and 
	/// other exotic items are possible.
	/// </summary>
	public class CatalogListViewItem : ListViewItem 
	{
		/// <summary>
		/// Marker text for the parent-folder entry. IsDirUp tests the item's Text against this
		/// value, so renaming an item to ".." makes it count as the up entry.
		/// </summary>
		private static readonly string						upDir = "..";

		private ShellItemType								type;
		private Shell32.FolderItem							folderItem;

		//Preview Data
		private Image										previewImg = null;
		private string										previewName = string.Empty;
		private string										previewDescription = string.Empty;
		private ILoaderPreviewProvider						previewProvider;
        
		/// <summary>
		/// Create an CatalogListViewItem with an "up"
		/// arrow (default) and the type of directory.
		/// </summary>
		public CatalogListViewItem() 
		{

			// The up entry has no shell FolderItem, so FileName and FileTitle throw a
			// NullReferenceException on it.
			this.Text = upDir;
			this.type  = ShellItemType.Folder;
		}

		/// <summary>
		/// Create an CatalogListViewItem with a valid string for 
		/// the file name, valid file title and the given 
		/// file- and mediaoptions.
		/// </summary>
		public CatalogListViewItem(Shell32.FolderItem folderItem) 
		{
			this.folderItem	= folderItem;
            
			// Folders outside the file system, such as virtual shell folders, become
			// SpecialFolder. IsDir treats both folder types the same.
			if (folderItem.IsFolder)
			{
				if (folderItem.IsFileSystem)
				{
					type = ShellItemType.Folder;
				}
				else
				{
					type = ShellItemType.SpecialFolder;
				}
			}     
			else
			{
				type = ShellItemType.File;						
			}

			this.Text	= folderItem.Name ;    
		}

		/// <summary>
		/// Gets the shell folder item.
		/// </summary>
		/// <value>The shell folder item.</value>
		public Shell32.FolderItem ShellFolderItem 
		{
			get { return this.folderItem; }
		}

		/// <summary>
		/// Get the full filename out of the shell-item.
		/// </summary>
		public string FileName 
		{
			get { return this.folderItem.Path ; }
		}

		/// <summary>
		/// Gets the title of the file.
		/// </summary>
		public string FileTitle 
		{
			get { return folderItem.Name; }
		}

		/// <summary>
		/// Gets whether the fileitem is a folder (with subitems).
		/// </summary>
		public bool IsDir 
		{
			get { return (type == ShellItemType.Folder || type == ShellItemType.SpecialFolder);}
		}

		/// <summary>
		/// Gets whether the fileitem is an "upDir" folder.
		/// </summary>
		public bool IsDirUp
		{
			get { return this.Text.Equals(upDir);}
		}

		/// <summary>
		/// Gets or sets the preview Image of a file.
		/// </summary>
		/// <value>The image.</value>
		public Image PreviewImage
		{
			get
			{
				return this.previewImg;
			}
			set
			{
				// The previous image is disposed on assignment, so this item owns the image. Do
				// not assign an image that is shared elsewhere or is still in use.
				if (this.previewImg != null && this.previewImg != value)
				{
					this.previewImg.Dispose();
				}

				this.previewImg = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the preview.
		/// </summary>
		/// <value>The name of the preview.</value>
		public string PreviewName
		{
			get
			{
				return this.previewName;
			}
			set
			{
				this.previewName = value;
			}
		}

		/// <summary>
		/// Gets or sets the preview description.
		/// </summary>
		public string PreviewDescription
		{
			get
			{
				return this.previewDescription;
			}
			set
			{
				this.previewDescription = value;
			}
		}

		/// <summary>
		/// Gets or sets the loader, which provides the preview.
		/// </summary>
		public ILoaderPreviewProvider PreviewProvider
		{
			get
			{
				return this.previewProvider;
			}
			set
			{
				this.previewProvider = value;
			}
		}

        /// <summary>
        /// The shell item and the type are copied by reference so that the clone still resolves
        /// FileName and IsDir. The preview fields are not carried over.
        /// </summary>
        public override object Clone()
        {
            // Mono's ListViewItem.Clone makes a plain ListViewItem, so the copy starts as one of
            // this class and takes the text (which IsDirUp reads) and the image.
            CatalogListViewItem item = new CatalogListViewItem();
            item.Text = this.Text;
            item.ImageIndex = this.ImageIndex;

            item.folderItem = this.folderItem;
            item.type = this.type;
            return item;
        }    
	}
}
