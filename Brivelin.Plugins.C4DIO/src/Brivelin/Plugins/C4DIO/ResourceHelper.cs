/*
 * Holds three ResourceManagers over this assembly's embedded string, image and GUID resource sets,
 * built once in the static constructor, and exposes static lookups on them.
 */
using System;
using System.Drawing;
using System.Resources;

namespace Brivelin.Plugins.C4DIO
{
    public sealed class ResourceHelper
    {
        private static ResourceManager stringResMan;
        private static ResourceManager imageResMan;
        private static ResourceManager guidResMan;
        
        static ResourceHelper()
        {
            stringResMan = new ResourceManager("Brivelin.PlugIns.C4DIO.Resources.Strings", typeof(ResourceHelper).Assembly);
            imageResMan = new ResourceManager("Brivelin.PlugIns.C4DIO.Resources.Images", typeof(ResourceHelper).Assembly);
            guidResMan = new ResourceManager("Brivelin.PlugIns.C4DIO.Resources.Guids", typeof(ResourceHelper).Assembly);
        }
        public static Bitmap LoadBitmap(string name)
        {
            // The resource image is disposed after being copied, so each call returns a new Bitmap
            // that the caller owns.
            using (Image image = (Image)imageResMan.GetObject(name))
            {
                return new Bitmap(image);
            }
        }
        public static string GetString(string name)
        {
            return stringResMan.GetString(name);
        }
        
        public static Guid GetGuid(string guidName)
        {
            // A missing name gives null and the Guid constructor throws; text that is not a valid
            // GUID throws FormatException.
            return new Guid(guidResMan.GetString(guidName));
        }
    }
}
