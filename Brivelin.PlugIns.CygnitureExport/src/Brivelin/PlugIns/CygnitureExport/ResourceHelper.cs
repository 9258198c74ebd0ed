/*
 * Looks up strings, images and GUIDs by name in three resource tables embedded in this assembly.
 * The static constructor creates one ResourceManager per table before any lookup, and each method
 * reads its table and converts the entry.
 */
namespace Brivelin.PlugIns.CygnitureExport
{
	using System;
	using System.Drawing;
	using System.Resources;

	public sealed class ResourceHelper
	{
        private static ResourceManager stringManager;
        private static ResourceManager imageManager;
        private static ResourceManager guidManager;

        static ResourceHelper()
        {
            stringManager = new ResourceManager("Brivelin.PlugIns.CygnitureExport.Resources.Strings", typeof(ResourceHelper).Assembly);
            imageManager = new ResourceManager("Brivelin.PlugIns.CygnitureExport.Resources.Images", typeof(ResourceHelper).Assembly);
            guidManager = new ResourceManager("Brivelin.PlugIns.CygnitureExport.Resources.Guids", typeof(ResourceHelper).Assembly);
        }

		public static Bitmap LoadBitmap(string name)
		{
			using (Image image = (Image)imageManager.GetObject(name))
			{
				// Copying lets the caller keep the bitmap after the loaded image is disposed.
				return new Bitmap(image);
			}
		}

		public static string GetString(string name)
		{
			return stringManager.GetString(name);
		}

		public static Guid GetGuid(string guidName)
		{
			// The stored text must parse as a Guid.
			return new Guid(guidManager.GetString(guidName));
		}
	}
}
