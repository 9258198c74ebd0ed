using System;
using System.Drawing;
using System.Resources;

namespace Brivelin.PlugIns.StairConstruction
{
	/// <summary>
	/// Helper class for resources.
	/// </summary>
	public sealed class ResourceHelper
	{
		/// <summary>
		/// All three managers read embedded resources of this assembly under the given base names,
		/// so renaming the resource files breaks every lookup.
		/// </summary>
		static ResourceHelper()
		{
			// Holds resource strings
			mResourceManager = new ResourceManager("Brivelin.PlugIns.StairConstruction.Resources.Strings", typeof(ResourceHelper).Assembly);

			// Holds resource images
			mImageManager = new ResourceManager("Brivelin.PlugIns.StairConstruction.Resources.Images", typeof(ResourceHelper).Assembly);

			// Holds resource GUIDs
			mGuidManager = new ResourceManager("Brivelin.PlugIns.StairConstruction.Resources.Guids", typeof(ResourceHelper).Assembly);
		}

		/// <summary>
		/// Gets a bitmap from the image resources.
		/// </summary>
		/// <param name="name">The name of the image.</param>
		public static Bitmap LoadBitmap(string name)
		{
			// The image is copied into a new Bitmap; a missing name gives null to the constructor,
			// which throws.
			using (Image image = (Image)mImageManager.GetObject(name))
			{
				return new Bitmap(image);
			}
		}

		public static string GetString(string name)
		{
			return mResourceManager.GetString(name);
		}

		public static Guid GetGuid(string guidName)
		{
			// The GUID text must be in a format Guid accepts, or this throws.
			return new Guid(mGuidManager.GetString(guidName));
		}

		// Resource managers
		private static ResourceManager mResourceManager;
		private static ResourceManager mImageManager;
		private static ResourceManager mGuidManager;
	}
}
