/*
 * Gives static access to localized strings and images stored as two resource sets embedded in this
 * assembly. The static constructor creates both resource managers once, before any member is used.
 */
using System.Drawing;
using System.Resources;
using System.Reflection;
using Brivelin.PrilaZo;

namespace Brivelin.CyApp
{
	/// <summary>
	/// Helper class for localizable strings
	/// </summary>
	public sealed class ResourceHelper
	{
		public ResourceHelper()
		{
		}

		static ResourceHelper()
		{
			resManager = new ResourceManager("Brivelin.CyApp.Resources.Strings", typeof(ResourceHelper).Assembly);
			resManagerImages = new ResourceManager("Brivelin.CyApp.Resources.Images", typeof(ResourceHelper).Assembly);
		}

        /// <summary>
        /// Copies the stored image into a new Bitmap and then disposes the loaded image, so the
        /// caller owns the returned bitmap.
        /// </summary>
        public static Bitmap LoadBitmap(string name)
        {
            using (Image image = (Image)resManagerImages.GetObject(name))
            {
                return new Bitmap(image);
            }
        }

		public static string GetString(string name)
		{
			// Looks up the name for the current UI culture and returns null if no string with that
			// name exists.
			return resManager.GetString(name);
		}
		

		private static ResourceManager resManager;
		
		private static ResourceManager resManagerImages;
	}
}
