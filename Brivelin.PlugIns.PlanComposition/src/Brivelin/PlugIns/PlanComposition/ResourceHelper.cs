/*
 * Loads strings, images, icons and GUIDs by name from three resource sets embedded in the
 * executing assembly. Each set has one static ResourceManager, created once in the static
 * constructor before any loader runs. The bitmap and icon loaders return new objects built from
 * the stored ones.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;


namespace Brivelin.PlugIns.PlanComposition
{
	public sealed class ResourceHelper
	{	
		static private ResourceManager rmStrings;
		static private ResourceManager rmImages;
		static private ResourceManager rmGuids;

		static ResourceHelper()
		{
			// Initialize managed resource stuff
			rmStrings = new ResourceManager("Brivelin.PlugIns.PlanComposition.Resources.Strings", Assembly.GetExecutingAssembly());
			rmImages = new ResourceManager("Brivelin.PlugIns.PlanComposition.Resources.Images", Assembly.GetExecutingAssembly());
			rmGuids = new ResourceManager("Brivelin.PlugIns.PlanComposition.Resources.Guids", Assembly.GetExecutingAssembly());
		}

		static public Bitmap LoadBitmap(string resourceName)
		{
			// The image from the resource set is disposed when this block ends, so only the Bitmap
			// copied from it leaves the method.
			using (Image image = (Image)(rmImages.GetObject(resourceName)))
			{
				Bitmap bitmap = new Bitmap(image);

				return bitmap;
			}
		}

		static public Icon LoadIcon(string resourceName, int width, int height)
		{
			Icon icon = (Icon)(rmImages.GetObject(resourceName));
			// Builds a new icon from the stored one at the requested width and height.
			Icon newIcon = new Icon(icon, width, height);

			return newIcon;
		}

		static public string GetString(string resourceName)
		{
			return rmStrings.GetString(resourceName);
		}

		static public Guid GetGuid(string guidName)
		{
			// GUIDs are kept as strings, so the Guid constructor throws if the name is missing or
			// the stored text is not in a valid GUID format.
			return new Guid(rmGuids.GetString(guidName));
		}
	}
}
