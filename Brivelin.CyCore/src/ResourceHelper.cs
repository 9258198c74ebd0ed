using System.Drawing;
using System.Resources;

namespace Brivelin.CyCore {
	/// <summary>
	/// Static helper class to load resources like strings, images and guids.
	/// </summary>
	public sealed class ResourceHelper {
		private static ResourceManager stringManager;
		private static ResourceManager imagesManager;
		private static ResourceManager guidsManager;
		/// <summary>
		/// The base names must match the embedded .resources names in this assembly, or every
		/// lookup fails when it is first used.
		/// </summary>
		static ResourceHelper() {
			stringManager = new ResourceManager("Brivelin.CyCore.Resources.Strings", typeof(ResourceHelper).Assembly);
			imagesManager = new ResourceManager("Brivelin.CyCore.Resources.Images", typeof(ResourceHelper).Assembly);
			guidsManager = new ResourceManager("Brivelin.CyCore.Resources.Guids", typeof(ResourceHelper).Assembly);
		}

		/// <summary>
		/// Loads the bitmap with the specified name from the embedded resources.
		/// </summary>
		/// <param name="name">The name of the bitmap to load.</param>
		/// <returns>The loaded bitmap.</returns>
		public static Bitmap LoadBitmap(string name) {
			// Returns a new Bitmap each call, so the caller owns and disposes it. A missing name
			// gives a null image, which the Bitmap constructor rejects.
			using (Image image = (Image)imagesManager.GetObject(name)) {
				return new Bitmap(image);
			}
		}

		/// <summary>
		/// Gets the string with the specified name from the embedded resources.
		/// </summary>
		/// <param name="name">The name of the string.</param>
		/// <returns>The string.</returns>
		public static string GetString(string name) {
			return stringManager.GetString(name);
		}

		/// <summary>
		/// Gets the guid with the specified name from the embedded resources.
		/// </summary>
		/// <param name="guidName">The name of the guid.</param>
		/// <returns>The guid.</returns>
		public static System.Guid GetGuid(string guidName) {
			// A missing name or a string that is not a GUID makes the Guid constructor throw.
			string guidString = guidsManager.GetString(guidName);
			return new System.Guid(guidString);
		}
	}
}
