/*
 * Loads strings, images and GUID text for the plug-in from three embedded resource sets in this
 * assembly, each opened once by the static constructor and shared by all callers.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;

namespace Brivelin.PlugIns.CygnitureImport
{
	public sealed class ResourceHelper
	{
		static ResourceManager stringsResManager;
		static ResourceManager bitmapResManager;
		static ResourceManager guidResManager;

		static ResourceHelper()
		{
			stringsResManager = new ResourceManager("Brivelin.PlugIns.CygnitureImport.Resources.Strings", Assembly.GetExecutingAssembly());

			bitmapResManager = new ResourceManager("Brivelin.PlugIns.CygnitureImport.Resources.Images", Assembly.GetExecutingAssembly());

			guidResManager = new ResourceManager("Brivelin.PlugIns.CygnitureImport.Resources.Guids", Assembly.GetExecutingAssembly());
		}

		public static Bitmap LoadBitmap(string name)
		{
			// The resource image is copied into a new Bitmap and then disposed, so callers own an
			// independent bitmap.
			using (Image image = (Image)bitmapResManager.GetObject(name))
			{
				return new Bitmap(image);
			}
		}

		public static string GetString(string name)
		{
			return stringsResManager.GetString(name);
		}

		public static Guid GetGuid(string guidName)
		{
			// The stored text is parsed by the Guid constructor, which throws when the entry is
			// missing or badly formatted.
			return new Guid(guidResManager.GetString(guidName));
		}
	}
}
