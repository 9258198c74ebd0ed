/*
 * Looks up this plugin's localized strings, bitmaps and GUIDs through three ResourceManagers. They
 * read resources embedded in this assembly and are created once by the static constructor before
 * first use.
 */
using System;
using System.Text;
using System.Drawing;
using System.Resources;

namespace Brivelin.Plugins.Terrain
{
    public sealed class ResourceHelper
    {
        private static ResourceManager stringResourceManager;
        private static ResourceManager imageResourceManager;
        private static ResourceManager guidResourceManager;

        static ResourceHelper()
        {
            stringResourceManager = new ResourceManager(
                "Brivelin.PlugIns.Terrain.Resources.Strings", typeof(ResourceHelper).Assembly);
            imageResourceManager = new ResourceManager(
                "Brivelin.PlugIns.Terrain.Resources.Images", typeof(ResourceHelper).Assembly);
            guidResourceManager = new ResourceManager(
                "Brivelin.PlugIns.Terrain.Resources.Guids", typeof(ResourceHelper).Assembly);
        }

        public static Bitmap LoadBitmap(string name)
        {
            // The loaded image is copied into a new Bitmap and then disposed; the caller owns the
            // copy.
            using (Image image = (Image)imageResourceManager.GetObject(name))
            {
                return new Bitmap(image);
            }
        }

        public static string GetString(string name)
        {
            return stringResourceManager.GetString(name);
        }

        public static Guid GetGuid(string guidName)
        {
            // The stored string must be in a format Guid accepts; a missing name yields null and
            // makes the constructor throw.
            return new Guid(guidResourceManager.GetString(guidName));
        }
    }
}
