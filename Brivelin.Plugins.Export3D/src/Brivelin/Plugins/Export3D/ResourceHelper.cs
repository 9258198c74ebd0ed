/*
 * Serves localized strings, images and GUIDs from three resource sets embedded in this assembly.
 * The three ResourceManager instances are created once, in the static constructor, and shared by
 * all callers.
 */
using System;
using System.Drawing;
using System.Resources;

namespace Brivelin.Plugins.Export3D
{
	public sealed class ResourceHelper
	{
		private static ResourceManager StringResourceManager;

		private static ResourceManager ImageResourceManager;

		private static ResourceManager GuidResourceManager;

		static ResourceHelper()
		{
			ResourceHelper.StringResourceManager = new System.Resources.ResourceManager("Brivelin.PlugIns.Export3D.Resources.Strings", typeof(ResourceHelper).Assembly);
			ResourceHelper.ImageResourceManager = new System.Resources.ResourceManager("Brivelin.PlugIns.Export3D.Resources.Images", typeof(ResourceHelper).Assembly);
			ResourceHelper.GuidResourceManager = new System.Resources.ResourceManager("Brivelin.PlugIns.Export3D.Resources.Guids", typeof(ResourceHelper).Assembly);
		}

		public static Bitmap LoadBitmap(string name)
		{
			// The resource image is copied into a new Bitmap and then disposed, so the caller
			// owns, and must dispose, the returned copy. An unknown name yields null here, and the
			// copy step then throws.
			using (Image image = (Image)ResourceHelper.ImageResourceManager.GetObject(name))
			{
				return new System.Drawing.Bitmap(image);
			}
		}

		public static string GetString(string name)
		{
			// ResourceManager returns null for a name it cannot find, so callers may get null
			// instead of text.
			return ResourceHelper.StringResourceManager.GetString(name);
		}

		public static Guid GetGuid(string guidName)
		{
			// The stored text is parsed by the Guid constructor. A missing name passes null and
			// throws ArgumentNullException, while malformed text throws FormatException.
			return new Guid(ResourceHelper.GuidResourceManager.GetString(guidName));
		}
	}
}
