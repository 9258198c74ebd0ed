/*
 * Loads the plug-in's strings, images and GUIDs from three resource sets embedded in its own
 * assembly, each through a static ResourceManager created when the class is first used.
 */
using System;
using System.Resources;

namespace Brivelin.PlugIns.ItemList
{
    public sealed class ResourceHelper
    {
        private static ResourceManager stringManager = new ResourceManager("Brivelin.PlugIns.ItemList.Resources.Strings", typeof(ResourceHelper).Assembly);
        private static ResourceManager imageManager = new ResourceManager("Brivelin.PlugIns.ItemList.Resources.Images", typeof(ResourceHelper).Assembly);
        private static ResourceManager guidManager = new ResourceManager("Brivelin.PlugIns.ItemList.Resources.Guids", typeof(ResourceHelper).Assembly);

        public static System.Drawing.Bitmap LoadBitmap(string name)
        {
            // The resource image is copied into a new Bitmap and then disposed, so the caller owns
            // the returned bitmap.
            using (System.Drawing.Image image = imageManager.GetObject(name) as System.Drawing.Image)
            {
                return new System.Drawing.Bitmap(image);
            }
        }

        public static string GetString(string name)
        {
            return stringManager.GetString(name);
        }

        public static Guid GetGuid(string guidName)
        {
            // The stored string must be in a Guid format; a missing entry gives null, which the
            // Guid constructor rejects.
            return new Guid(guidManager.GetString(guidName));
        }

    }
}
