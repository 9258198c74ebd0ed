/*
 * Reads strings, images and GUID texts from three embedded resource sets in this assembly. The
 * static constructor creates each ResourceManager once, and every lookup after that goes through
 * these static methods.
 */
using System;
using System.Drawing;
using System.Resources;

namespace Brivelin.PlugIns.AshWeb
{
    public sealed class ResourceHelper
    {
        static readonly ResourceManager resourceStrings;

        static readonly ResourceManager resourceImages;

        static readonly ResourceManager resourceGuids;

        static ResourceHelper()
        {
            resourceStrings = new ResourceManager("Brivelin.PlugIns.AshWeb.Resources.Strings",
                typeof(ResourceHelper).Assembly);
            resourceImages = new ResourceManager("Brivelin.PlugIns.AshWeb.Resources.Images",
                typeof(ResourceHelper).Assembly);
            resourceGuids = new ResourceManager("Brivelin.PlugIns.AshWeb.Resources.Guids",
                typeof(ResourceHelper).Assembly);
        }

        /// <summary>
        /// Copies the resource image into a new Bitmap and disposes the original, so the caller
        /// owns the returned bitmap.
        /// </summary>
        public static Bitmap LoadBitmap(string name)
        {
            using (Image image = (Image)resourceImages.GetObject(name))
            {
                return new Bitmap(image);
            }
        }

        public static string GetString(string name)
        {
            return resourceStrings.GetString(name);
        }

        /// <summary>
        /// GUIDs are stored as text; the Guid constructor throws FormatException if the text is not
        /// a valid GUID.
        /// </summary>
        public static Guid GetGuid(string guidName)
        {
            return new Guid(resourceGuids.GetString(guidName));
        }
    }
}
