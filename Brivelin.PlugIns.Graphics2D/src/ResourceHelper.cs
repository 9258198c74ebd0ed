/*
 * Loads strings, images and GUIDs from three resource sets embedded in this assembly, each read
 * through a ResourceManager created once in the static constructor.
 */
using System;
using System.Text;
using System.Resources;
using System.Drawing;

namespace Brivelin.PlugIns.Graphics2D
{
	/**StyleGuideCs.Redesigned**/
	public sealed class ResourceHelper
	{
		private static ResourceManager strings;
		private static ResourceManager images;
		private static ResourceManager guids;

		static ResourceHelper()
		{
			strings = new ResourceManager("Brivelin.PlugIns.Graphics2D.Resources.Strings", typeof(ResourceHelper).Assembly);
			images = new ResourceManager("Brivelin.PlugIns.Graphics2D.Resources.Images", typeof(ResourceHelper).Assembly);
			guids = new ResourceManager("Brivelin.PlugIns.Graphics2D.Resources.Guids", typeof(ResourceHelper).Assembly);
		}

		public static System.Drawing.Bitmap LoadBitmap(string name)
		{
			// The image is copied into a new Bitmap and then disposed, so the caller owns a
			// separate bitmap.
			using (Image image = (Image)images.GetObject(name))
			{
				return new System.Drawing.Bitmap(image);
			}
		}

		public static string GetString(string name)
		{
			return strings.GetString(name);
		}

		public static Guid GetGuid(string guidName)
		{
			// The entry must hold GUID text; a missing or malformed entry makes the Guid
			// constructor throw.
			return new Guid(guids.GetString(guidName));
		}
	}
}
