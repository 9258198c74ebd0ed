namespace Brivelin.CyGUI
{
	using System;
	using System.Drawing;
	using System.Resources;

	/// <summary>
	/// Gives access to the strings, images and guids stored in the assembly resources.
	/// </summary>
	public sealed class ResourceHelper
	{
		#region Private data
		/// <summary>
		/// The string resources.
		/// </summary>
		static ResourceManager stringResources;

		/// <summary>
		/// The image resources.
		/// </summary>
		static ResourceManager imageResources;

		/// <summary>
		/// The guid resources.
		/// </summary>
		static ResourceManager guidResources;
		#endregion


		#region Constructors
		/// <summary>
		/// Loads the resource managers.
		/// </summary>
		static ResourceHelper()
		{
			// Each resource manager reads its own named resource set from this assembly; a wrong
			// base name only fails later, on the first lookup.
			stringResources = new ResourceManager("Brivelin.WelneRel.Resources.Strings", typeof(ResourceHelper).Assembly);
			imageResources = new ResourceManager("Brivelin.WelneRel.Resources.Images", typeof(ResourceHelper).Assembly);
			guidResources = new ResourceManager("Brivelin.WelneRel.Resources.Guids", typeof(ResourceHelper).Assembly);
		}
		#endregion


		#region Public methods
		/// <summary>
		/// Loads a bitmap from the image resources.
		/// </summary>
		/// <param name="name">The name of the image.</param>
		/// <returns>A new bitmap.</returns>
		public static Bitmap LoadBitmap(string name)
		{
			// Copies the resource image into a new bitmap, so the caller owns the result and may
			// dispose it; the image read from the resources is disposed here.
			using (Image image = (Image)imageResources.GetObject(name))
			{
				return new Bitmap(image);
			}
		}

		/// <summary>
		/// Gets a string from the string resources.
		/// </summary>
		/// <param name="name">The name of the string.</param>
		/// <returns>The string.</returns>
		public static string GetString(string name)
		{
			return stringResources.GetString(name);
		}

		/// <summary>
		/// Gets a guid from the guid resources.
		/// </summary>
		/// <param name="guidName">The name of the guid.</param>
		/// <returns>The guid.</returns>
		public static Guid GetGuid(string guidName)
		{
			// The resource string must be in a format the Guid constructor accepts; an unknown
			// name passes null to it and throws.
			return new Guid(guidResources.GetString(guidName));
		}
		#endregion
	}
}
