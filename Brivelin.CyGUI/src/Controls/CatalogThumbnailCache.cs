using System;
using System.Drawing;
using System.Collections.Generic;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Drawing;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// Provides a small memory cache for quick access to already loaded thumbnail images.
	/// </summary>
	public class CatalogThumbnailCache : IDisposable
	{
		/// <summary>
		/// When either dictionary holds more than 256 images, both are emptied completely. There is
		/// no eviction of single entries.
		/// </summary>
		const int CACHE_SIZE = 256;

		readonly Dictionary<string, Image>					bigPreviewImages = new Dictionary<string, Image>();
		readonly Dictionary<string, Image>					smallPreviewImages = new Dictionary<string, Image>();

		bool disposed;
		///<param name="disposing"><c> true</c> to release both managed and unmanaged resources; <c> false</c> to release only unmanaged resources.</param>
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					this.ClearCache();
				}
			}
			disposed = true;
		}

		/// <summary>
		/// Releases the cached preview images.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Checks the cache for a limit overflow and keeps it small.
		/// </summary>
		public void CheckCacheLimits()
		{
			if (this.smallPreviewImages.Count > CACHE_SIZE
				|| this.bigPreviewImages.Count > CACHE_SIZE)
			{
				this.ClearCache();
			}
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		private void ClearCache()
		{
			lock (this.bigPreviewImages)
			lock (this.smallPreviewImages)
			{
			// The cache owns every stored image and disposes it here, so images returned by
			// GetImageRef become invalid after a clear.
			foreach (KeyValuePair<string, Image> preview in this.bigPreviewImages)
			{
				if (preview.Value != null)
				{
					preview.Value.Dispose();
				}
			}
			this.bigPreviewImages.Clear();

			foreach (KeyValuePair<string, Image> preview in this.smallPreviewImages)
			{
				if (preview.Value != null)
				{
					preview.Value.Dispose();
				}
			}
			this.smallPreviewImages.Clear();
			}
		}

		/// <summary>
		/// Gets an instance of a loaded preview image.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="large">if set to <c>true</c> a larger preview image is returned.</param>
		/// <returns>A reference to the preview image.</returns>
		public Image GetImageRef(string fileName, bool large)
		{
			Dictionary<string, Image> previews = large ? this.bigPreviewImages : this.smallPreviewImages;

			Image image;

			// Locking per dictionary serializes the file read for one size, so two threads never
			// add the same key twice.
			lock (previews)
			{
				if (previews.TryGetValue(fileName, out image))
				{
					return image;
				}

				try
				{
                    image = IconUtils.ReadImageFromFile(fileName);         
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}

				// Failed reads are not cached, so a broken file is read again on every request.
				if (image != null)
				{
					previews.Add(fileName, image);	
				}					

				return image;
			}
		}
	}
}
