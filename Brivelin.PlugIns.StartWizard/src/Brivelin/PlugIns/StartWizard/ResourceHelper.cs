/*
 * Loads strings, bitmaps and GUIDs for the plug-in from three resource sets embedded in its own
 * assembly. The static constructor creates the three managers once, and every call shares them.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Drawing;

namespace Brivelin.PlugIns.StartWizard
{
	public sealed class ResourceHelper
	{
		#region Static Constructors

		/// <summary>
		/// The class constructor.
		/// </summary>
		static ResourceHelper()
		{
            resourceManagerStrings = new ResourceManager("Brivelin.PlugIns.StartWizard.Resources.Strings", typeof(ResourceHelper).Assembly);
            resourceManagerImages = new ResourceManager("Brivelin.PlugIns.StartWizard.Resources.Images", typeof(ResourceHelper).Assembly);
			resourceManagerGuids  = new ResourceManager("Brivelin.PlugIns.StartWizard.Resources.Guids", typeof(ResourceHelper).Assembly);
		}

		#endregion

		#region Static Methods
		public static Bitmap LoadBitmap(string name)
		{
			// The loaded image is disposed once it has been copied, so the caller owns an
			// independent Bitmap.
			using (Image image = (Image)resourceManagerImages.GetObject(name))
			{
				return new Bitmap( image );
			}
		}

		public static string GetString(string name)
		{
			return resourceManagerStrings.GetString(name);
		}
		
		public static Guid GetGuid(string guidName)
		{
			// The resource string must parse as a GUID. A missing or malformed entry makes the
			// Guid constructor throw.
			return new Guid( resourceManagerGuids.GetString(guidName) );
		}

		#endregion

		#region Static Fields

		private static readonly ResourceManager resourceManagerStrings; 
		private static readonly ResourceManager resourceManagerImages; 
		private static readonly ResourceManager resourceManagerGuids;

		#endregion
	}
}
