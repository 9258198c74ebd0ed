/*
 * Looks up strings, images and GUID text from three resource sets embedded in this plug-in's
 * assembly, which a static constructor opens once before any helper method runs.
 */
using System;
using System.Resources;
using System.Drawing;
using Brivelin.CyCore.Graphics3D;


namespace Brivelin.PlugIns.Quantities {
	public sealed class ResourceHelper	{
		public static Bitmap LoadBitmap(string name) {
			// The loaded image is copied into a new Bitmap and then disposed, so the caller gets a
			// bitmap independent of the resource object.
			using (Image image = (Image)imgMgr.GetObject(name)) {
				return new Bitmap(image);
			}
		}

		public static string GetString(string name) {
			return strMgr.GetString(name);
		}

		public static Guid GetGuid(string guidName) {
			return new Guid(guidMgr.GetString(guidName));
		}

		static ResourceManager strMgr;
		static ResourceManager imgMgr;
		static ResourceManager guidMgr;
		static ResourceHelper() {
			strMgr = new ResourceManager("Brivelin.PlugIns.Quantities.Resources.Strings", typeof(ResourceHelper).Assembly);
			imgMgr = new ResourceManager("Brivelin.PlugIns.Quantities.Resources.Images", typeof(ResourceHelper).Assembly);
			guidMgr = new ResourceManager("Brivelin.PlugIns.Quantities.Resources.Guids", typeof(ResourceHelper).Assembly);
		}
	}
}
