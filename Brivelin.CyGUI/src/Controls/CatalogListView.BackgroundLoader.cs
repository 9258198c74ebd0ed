using System;
using System.Windows.Forms ;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Drawing;
using System.IO;
using System.Drawing;

namespace Brivelin.CyGUI.Controls
{
	internal class BackgroundLoader : IDisposable
	{
		/// <summary>
		/// Placeholder image indices into the list's image list. LoadFilePreview compares against
		/// them to detect that no real preview was added.
		/// </summary>
		private const int									LoaderImageIndex = 3;
		private const int									NoLoaderImageIndex = 2;

		private readonly CatalogListView							parentCatalogListView;
		private System.Threading.Thread						loadThread;
		private Image										smallIconsOverlay = null;
		private TextureBrush								smallOverlayBrush = null;
		private bool disposed;
		private volatile bool startFlag;
		/// <summary>
		/// Initializes a new instance of the <see cref="BackgroundLoader"/> class.
		/// </summary>
		/// <param name="parentCatalogListView">The parent CatalogListView. Must not be null.</param>

		public BackgroundLoader(CatalogListView parentCatalogListView)
		{
            this.parentCatalogListView = parentCatalogListView;

            // Image 0 of the state image list becomes the overlay stamped onto large folder
            // thumbnails. Without it the brush stays null.
            if (parentCatalogListView.CatalogListViewIconImageList != null)
            {
                if (parentCatalogListView.CatalogListViewIconImageList.Images.Count > 0)
                {
                    this.smallIconsOverlay = parentCatalogListView.CatalogListViewIconImageList.Images[0];
                    this.smallOverlayBrush = new TextureBrush(this.smallIconsOverlay);
                }
            }
		}

		///<param name="disposing"><c> true</c> to release both managed and unmanaged resources; <c> false</c> to release only unmanaged resources.</param>
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					this.StopLoadThread();
					this.smallIconsOverlay = null;
					if (this.smallOverlayBrush != null)
					{
						this.smallOverlayBrush.Dispose();
						this.smallOverlayBrush = null;
					}
				}
			}
			disposed = true;
		}

		/// <summary>
		/// Releases the overlay resources of this <see cref="BackgroundLoader"/>.
		/// </summary>
		public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
		}

		/// <summary>
		/// Initializes this instance. Should be called before RefreshListView.
		/// </summary>
		public void InitializeBeforeRebuildListView()
		{
			//stop all loaders and reset, make this data flow-safe
			// Kill existing thumb loader
			this.StopLoadThread();

			if (this.parentCatalogListView.ThumbnailCache != null)
			{
				this.parentCatalogListView.ThumbnailCache.CheckCacheLimits();		
			}					
		}

		/// <summary>
		/// Starts the load thread. Should be called after RefreshListView.
		/// </summary>
		public void StartAfterRebuildListView()
		{
			// Clears the cancel flag, which StopLoadThread sets. The caller must stop any previous
			// thread first, because a new thread replaces the field without stopping the old one.
			this.startFlag = false;

			//load thumbnails for the new folder in the background
			this.loadThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadLoadThumbs));
			// The worker takes the UI culture so that text it creates matches the UI thread.
			this.loadThread.CurrentCulture = System.Windows.Forms.Application.CurrentCulture;
			this.loadThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
			this.loadThread.Start();
		}

		/// <summary>
		/// Thread methods for fetching the thumbnails, done asynchronously to avoid locking up the user.
		/// </summary>
		private void ThreadLoadThumbs()
		{	
			if (this.parentCatalogListView == null)
			{
				return;
			}

			try
			{
				// The count is read only once. Items added while the thread runs are not visited,
				// and an item removed from the list can yield null.
				int max = this.GetItemCount();
				for (int idx=0; idx<max; idx++)
				{ 		
					// startFlag is the cancel request. It is volatile so that this loop sees the
					// value StopLoadThread sets from the UI thread.
					if (this.startFlag)
					{
						break;
					}

					CatalogListViewItem item = this.GetCatalogListViewItem(idx);

					if (item != null)
					{
						if (!item.IsDirUp)
						{
							if (this.startFlag)
							{
								break;
							}

							// Skip any items where we already have a thumbnail
							try
							{
								// Items that already have an image index are skipped, so a rebuild
								// does not reload thumbnails that are already set.
								if (item.ImageIndex < 0)
								{
									if (item.IsDir)
									{
										this.LoadFolderPreview(item, idx);
									}
									else
									{
										this.LoadFilePreview(item, idx);
									}
								}
							}
							catch
							{
								// A failure on one item skips it, including its refresh, and does
								// not end the whole load.
								continue;
							}

							if (this.startFlag)
							{
								break;
							}

							// Refresh
							this.InvokeRefresh();
						}
					}
				}
			}
			catch (System.Threading.ThreadAbortException)
			{
				// nothing to do, aborts are ok
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}

		}

		/// <summary>
		/// Determines whether preloading is canceled.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if preloading is canceled; otherwise, <c>false</c>.
		/// </returns>
		private bool IsCanceled()
		{
			// Checked between every costly step, so cancellation stops within one file or folder
			// operation.
			return this.startFlag;
		}
		
		readonly static TimeSpan THREAD_WAIT_INTERVAL = new TimeSpan(0, 0, 0, 0, 1000);

		/// <summary>
		/// Ensures that the load thread is stopped and the images are reset.
		/// </summary>
		private void StopLoadThread()
		{
			if (this.loadThread != null && this.loadThread.IsAlive)
			{
				// Cooperative cancel first, then a wait of up to 1000 ms. The thread is aborted
				// only if it is still running after that.
				this.startFlag = true;

				this.loadThread.Join((int)THREAD_WAIT_INTERVAL.TotalMilliseconds);

				// Use Abort() only if Join() is unsuccessful...
				if (this.loadThread.IsAlive)
					this.loadThread.Abort();

				loadThread = null;
			}
		}

		/// <summary>
		/// Loads the folder preview.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <param name="index">The index.</param>
		private void LoadFolderPreview(CatalogListViewItem item, int index)
		{
			string text = item.Text;
			int newImageIndex = 0;
			PreviewInfo info = null;

			if (this.IsCanceled())
			{
				return;
			}

			// A folder can carry descriptive data in a sibling "<folder>.path" file, or otherwise
			// in "<folder>.dir". The .path file is checked first and wins.
			string asPath = item.ShellFolderItem.Path + ".path";
			//check for path of data 
			if (item.ShellFolderItem.IsFileSystem && File.Exists(asPath))
			{
                info = PathFile.CreatePreviewInfo(asPath);
			}
			else
			{
				string dirFilePath = item.ShellFolderItem.Path + ".dir";
				//check for packaged data
				if (item.ShellFolderItem.IsFileSystem && File.Exists(dirFilePath))
				{
                    info = DirFile.CreatePreviewInfo(dirFilePath);
				}
			}

			if (this.IsCanceled())
			{
				return;
			}

			if (info != null)
			{
				text = info.Name;

				try
				{
					if (info.Image != null)
					{
						if (info.Image.Height > 0)
						{

							bool large = (this.parentCatalogListView.CatalogView == CatalogViewType.LargeItems);

							int thumbWidth = large ? 48 : 24;
							int thumbHeight = large ? 48 : 24;

							// Sizes are rounded down to a multiple of 4, for example 48 stays 48
							// and 24 stays 24. A returning false abort callback is required by
							// GetThumbnailImage.
							Image img = info.Image.GetThumbnailImage(
								thumbWidth/4*4, 
								thumbHeight/4*4, new Image.GetThumbnailImageAbort(ThumbnailCallback), 
								IntPtr.Zero);

							if (this.IsCanceled())
							{
								img.Dispose();
								return;
							}

							if (large && this.smallOverlayBrush != null)
							{
								// Paints the overlay in the lower-left corner of large folder
								// thumbnails. It is skipped if the state image list gave no overlay.
								Graphics g = Graphics.FromImage (img) ;
								g.FillRectangle(this.smallOverlayBrush, 0, thumbHeight - this.smallIconsOverlay.Height, smallIconsOverlay.Width, smallIconsOverlay.Height);

								g.Dispose();
							}

							if (this.IsCanceled())
							{
								img.Dispose();
								return;
							}

							newImageIndex = this.InvokeAddImageOrLoad(img, large);						
						}					
					}
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}
				finally
				{
					// The PreviewInfo is disposed on every path, including cancellation, once its
					// image has been turned into a thumbnail.
					info.Dispose();
				}
			}

			// Index 0 means no thumbnail was added, so the folder falls back to its shell icon.
			if (newImageIndex == 0)
			{
				if (this.IsCanceled())
				{
					return;
				}

                Image iconPreview = IconUtils.GetFolderIconImage(
                    item.FileName, 
                    (this.parentCatalogListView.CatalogView == CatalogViewType.LargeItems) ? IconUtils.IconSize.Large : IconUtils.IconSize.Small);

				if (iconPreview != null)
				{
					if (this.IsCanceled())
					{
						iconPreview.Dispose();
						return;
					}

					newImageIndex = this.InvokeAddImageOrLoad(iconPreview, (this.parentCatalogListView.CatalogView == CatalogViewType.LargeItems));
				}
					
			}

			//Put it in the ListView
			this.InvokeSetItemTextAndImageIndex(index, text, newImageIndex);	
		}


		/// <summary>
		/// Loads the file preview.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <param name="index">The index.</param>
		private void LoadFilePreview(CatalogListViewItem item, int index)
		{			
			// check for matching loader in filter list
			ILoader loader = null;
			// A single Filter takes precedence over FilterList. The extension lookup is used only
			// when neither yields a loader.
			if (this.parentCatalogListView.Filter != null)
			{
				loader = IOManager.FindLoaderByFilter(this.parentCatalogListView.Filter);
			}
			else if (this.parentCatalogListView.FilterList != null)
			{
				loader = IOManager.FindLoaderByFilter(this.parentCatalogListView.FilterList);
			}

			if (this.IsCanceled())
			{
				return;
			}

			if (loader == null)
			{
				// try to find a loader by the file extension
				// this scheme could fail if the file extension is not unique
				loader = IOManager.FindLoaderByExtension(item.ShellFolderItem.Path);
			}	


			string text = item.Text;

			// Starts as a placeholder: the loader icon if a loader was found, otherwise the
			// no-loader icon.
			int newImageIndex = (loader != null) 
				? LoaderImageIndex 
				: NoLoaderImageIndex;

			if (this.IsCanceled())
			{
				return;
			}

			bool largeItems = (this.parentCatalogListView.CatalogView == CatalogViewType.LargeItems);

			//Media item that provides preview...
			ILoaderPreviewProvider loaderPreviewProvider = loader as ILoaderPreviewProvider;
			if (loaderPreviewProvider != null)
			{				
				PreviewInfo preview = loaderPreviewProvider.CreatePreviewInfo(item.ShellFolderItem.Path);				    
				if (preview != null)
				{
					item.PreviewDescription = preview.Description;
					item.PreviewName = preview.Name;
					item.PreviewProvider = loaderPreviewProvider;

					// Unless file names are requested, the item text becomes the preview name, and
					// a lookup-table entry for the lowercase file name overrides both.
					if (!this.parentCatalogListView.ShowFileNameAsItemText)
					{
						text = preview.Name;
					}
					try
					{						
						if (this.IsCanceled())
						{
							return;
						}	
						string neededName = 
							item.ShellFolderItem.Name.ToLower();

						string name = this.InvokeGetFromLookUpTable(neededName);

						if (!string.IsNullOrEmpty(name))
						{
							text = name;
						}

						if (preview.Image != null)
						{
							if (preview.Image.Height > 0)
							{
								int thumbWidth = largeItems ? 48 : 24;
								int thumbHeight = largeItems ? 48 : 24;
								Image img = preview.Image.GetThumbnailImage(thumbWidth, thumbHeight, new Image.GetThumbnailImageAbort(ThumbnailCallback), IntPtr.Zero);

								if (this.IsCanceled())
								{
									img.Dispose();
									return;
								}
								// The item takes ownership of the thumbnail, and the same image is
								// also handed to the image list.
								item.PreviewImage = img;
								newImageIndex = this.InvokeAddImageOrLoad(img, largeItems);
							}
						}
					}
					catch (Exception ex)
					{
						Logging.Log(this, ex);
					}
					finally
					{
						preview.Dispose();
					}
				}
			}

			// Still a placeholder, so no preview thumbnail was added and the shell file icon is
			// used instead.
			if (newImageIndex == LoaderImageIndex || newImageIndex == NoLoaderImageIndex)
			{
				if (this.IsCanceled())
				{
					return;
				}

                Image iconPreview = IconUtils.GetFileIconImage(
                    item.FileName,
                    (largeItems) ? IconUtils.IconSize.Large : IconUtils.IconSize.Small);

				if (iconPreview != null)
				{
					if (this.IsCanceled())
					{
						iconPreview.Dispose();
						return;
					}

					newImageIndex = this.InvokeAddImageOrLoad(iconPreview, largeItems);
				}
			}

			this.InvokeSetItemTextAndImageIndex(index, text, newImageIndex);
		}

		/// <summary>
		/// Invokes the method Refresh.
		/// </summary>
		private void InvokeRefresh()
		{
			if (this.parentCatalogListView.InvokeRequired)
			{
				// Every list access is marshalled to the UI thread with the blocking Invoke. A UI
				// thread that waits on this thread therefore deadlocks until Join times out.
				this.parentCatalogListView.Invoke(new Changed(this.parentCatalogListView.Refresh));
			}
			else
			{
				this.parentCatalogListView.Refresh();
			}
		}

		/// <summary>
		/// Invokes the method for the item count.
		/// </summary>
		private int GetItemCount()
		{
			if (this.parentCatalogListView.InvokeRequired)
			{
				return (int)this.parentCatalogListView.Invoke(new GetCountDel(this.parentCatalogListView.GetListViewItemCount));
			}
			else
			{
				return this.parentCatalogListView.GetListViewItemCount();
			}
		}

		/// <summary>
		/// Invokes the method for getting the current CatalogListViewItem.
		/// </summary>
		/// <param name="index">The index.</param>
		private CatalogListViewItem GetCatalogListViewItem(int index)
		{
			if (this.parentCatalogListView.InvokeRequired)
			{
				return this.parentCatalogListView.Invoke(new GetItemDel(this.parentCatalogListView.GetListViewItem), new object[]{index}) as CatalogListViewItem;
			}
			else
			{
				return this.parentCatalogListView.GetListViewItem(index);
			}
		}

		/// <summary>
		/// Displays the item as preview.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="text">The text.</param>
		/// <param name="imageIndex">The image index.</param>
		private void InvokeSetItemTextAndImageIndex(int index, string text, int imageIndex)
		{
			if (this.parentCatalogListView.InvokeRequired)
			{
				this.parentCatalogListView.Invoke(new DisplayDel(this.parentCatalogListView.SetListViewItemTextAndImage), new object[] {index, text, imageIndex});
			}
			else
			{
				this.parentCatalogListView.SetListViewItemTextAndImage(index, text, imageIndex);
			}
		}


		private int InvokeAddImageOrLoad(Image image, bool largeItems)
		{
			if (this.parentCatalogListView.InvokeRequired)
			{
				return (int)this.parentCatalogListView.Invoke(new AddImageOrLoadDel(this.parentCatalogListView.AddImageToImageList), new object[]{image, largeItems});
			}
			else
			{
				return this.parentCatalogListView.AddImageToImageList(image, largeItems);
			}
		}

		/// <summary>
		/// Need this or it never finishes
		/// </summary>
		/// <returns></returns>
		private static bool ThumbnailCallback() 
		{
			// Returning false never asks GetThumbnailImage to abort early.
			return false;
		}
		
		/// <summary>
		/// InvokeRefresh() delegate. Used with thread invoke
		/// </summary>
		private delegate void Changed();
		/// <summary>
		/// GetItemCount() delegate. Used with thread invoke
		/// </summary>
		private delegate int GetCountDel();
		/// <summary>
		/// GetCatalogListViewItem() delegate. Used with thread invoke.
		/// </summary>
		/// <param name="index">The index.</param>
		private delegate CatalogListViewItem GetItemDel(int index);
		/// <summary>
		/// DisplayItemAsPreview() delegate. Used with thread invoke.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="text">The text.</param>
		/// <param name="imageIndex">Index of the image.</param>
		private delegate void DisplayDel(int index, string text, int imageIndex);
		/// <summary>
		/// InvokeAddImageOrLoad() delegate. Used with thread invoke.
		/// </summary>
		/// <param name="image">The image.</param>
		/// <param name="largeItems">if set to <c> true </c> [large items].</param>
		/// <returns></returns>
		private delegate int AddImageOrLoadDel(Image image, bool largeItems);


		/// <summary>
		/// Gets the tag for the lookup-table in the cfg-file.
		/// </summary>
		/// <param name="lowerCaseFileName">Name of the lower case file.</param>
		private delegate string GetFromLookUpTableDel(string lowerCaseFileName);

		/// <summary>
		/// Gets the tag for the lookup-table in the cfg-file.
		/// </summary>
		/// <param name="lowerCaseFileName">Name of the lower case file.</param>
		/// <returns></returns>
		private string InvokeGetFromLookUpTable(string lowerCaseFileName)
		{
			if (this.parentCatalogListView.InvokeRequired)
			{
				return (string)this.parentCatalogListView.Invoke(new GetFromLookUpTableDel(this.parentCatalogListView.GetImageName), new object[]{lowerCaseFileName});
			}
			else
			{
				return this.parentCatalogListView.GetImageName(lowerCaseFileName);
			}
		}
	}
}
