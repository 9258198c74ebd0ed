namespace Brivelin.PlugIns.RoofConsEx
{
    using System;
    using System.Resources;
    using System.Drawing;

    /// <summary>
    /// Strings, images and GUIDs of the RoofConsEx plug-in.
    /// </summary>
    public sealed class ResourceHelper
    {
        private static ResourceManager stringsResourceManager;
        private static ResourceManager imagesResourceManager;
        private static ResourceManager guidResourceManager;

        /// <summary>
        /// All three resource sets come from this assembly and are created once for the whole
        /// process.
        /// </summary>
        static ResourceHelper()
        {
            stringsResourceManager = new ResourceManager("Brivelin.PlugIns.RoofConsEx.Resources.Strings", typeof(ResourceHelper).Assembly);
            imagesResourceManager = new ResourceManager("Brivelin.PlugIns.RoofConsEx.Resources.Images", typeof(ResourceHelper).Assembly);
            guidResourceManager = new ResourceManager("Brivelin.PlugIns.RoofConsEx.Resources.Guids", typeof(ResourceHelper).Assembly);
        }

        /// <summary>
        /// The image stored under the name, as a new bitmap the caller owns.
        /// </summary>
        public static Bitmap LoadBitmap(string name)
        {
            using (Image image = (Image)imagesResourceManager.GetObject(name))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// The image stored under the name, scaled to a square of the size (the 16 and 32 pixel
        /// icons of the dialog pages and lists).
        /// </summary>
        public static Bitmap LoadBitmap(string name, int size)
        {
            using (Image image = (Image)imagesResourceManager.GetObject(name))
            {
                return new Bitmap(image, size, size);
            }
        }

        /// <summary>
        /// The string stored under the name.
        /// </summary>
        public static string GetString(string name)
        {
            return stringsResourceManager.GetString(name);
        }

        /// <summary>
        /// The GUID stored under the name.
        /// </summary>
        public static Guid GetGuid(string guidName)
        {
            return new Guid(guidResourceManager.GetString(guidName));
        }
    }
}
