using System;
using System.Drawing;
using System.Resources;

namespace Brivelin.PlugIns.DxfImport
{
	/// <summary>
	/// Some resource helper functions.
	/// </summary>
	public sealed class ResourceHelper
	{
		// the resource manager of the String table
		private static readonly ResourceManager _resManString;

		// the resource manager of the Images
		private static readonly ResourceManager _resManImages;

		static ResourceHelper()
		{
			// The base names must match the embedded resource names, otherwise every lookup fails
			// at runtime.
			_resManString = new ResourceManager("Brivelin.PlugIns.DxfImport.Resources.Strings", typeof(ResourceHelper).Assembly);
			_resManImages = new ResourceManager("Brivelin.PlugIns.DxfImport.Resources.Images", typeof(ResourceHelper).Assembly);
		}

		/// <overloads>Overloaded. Gets a resource string.</overloads>
		/// <summary>
		/// Gets a string from the String Table of satellite file.
		/// </summary>
		/// <param name="name">The name of the string resource.</param>
		/// <returns>The requested string resource.</returns>
		public static string GetString(string name)
		{
			// Looks up the current UI culture and falls back to the neutral strings.
			return _resManString.GetString(name);
		}

		/// <summary>
		/// Loads a <see cref="Bitmap"/> from the Image resources.
		/// </summary>
		/// <param name="name">The name of the bitmap resource.</param>
		/// <returns>The requested <see cref="Bitmap"/> icon.</returns>
		public static Bitmap LoadBitmap(string name)
		{
			// Copies the image into a new Bitmap, so the caller owns and disposes it; the image
			// read from the resources is disposed here.
			using (Image image = (Image)_resManImages.GetObject(name))
			{
				return new Bitmap(image);
			}
		}
	}
}
