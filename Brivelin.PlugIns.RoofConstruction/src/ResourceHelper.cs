/*
 * Loads images, strings and GUIDs from three resource sets embedded in the plug-in assembly,
 * through static managers created once in the static constructor.
 */
namespace Brivelin.PlugIns.RoofConstruction
{
    using System;
    using System.Resources;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Brivelin.PlugIns.RoofConstructiōXg[
    /// </summary>
    public sealed class ResourceHelper
    {
        private static ResourceManager stringsResourceManager;
        private static ResourceManager imagesResourceManager;
        private static ResourceManager guidResourceManager;

        /// <summary>
        /// Each manager is bound to one base name in this assembly and loads its resources only
        /// when a getter first asks.
        /// </summary>
        static ResourceHelper()
        {
            stringsResourceManager = new ResourceManager("Brivelin.PlugIns.RoofConstruction.Resources.Strings", typeof(ResourceHelper).Assembly);
            imagesResourceManager = new ResourceManager("Brivelin.PlugIns.RoofConstruction.Resources.Images", typeof(ResourceHelper).Assembly);
            guidResourceManager = new ResourceManager("Brivelin.PlugIns.RoofConstruction.Resources.Guids", typeof(ResourceHelper).Assembly);
        }

        /// <summary>
        /// 摜t@C
        /// </summary>
        /// <param name="name">摜t@C</param>
        /// <returns>\[X摜</returns>
        public static Bitmap LoadBitmap(string name)
        {
            // The resource image is copied into a new Bitmap and the original is disposed, so the
            // caller owns an independent bitmap. A missing name leaves nothing to copy, and the
            // call throws.
            using (Image image = (Image)imagesResourceManager.GetObject(name))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// XgŤo
        /// </summary>
        public static string GetString(string name)
        {
            // Returns null when the name is absent from the strings set.
            return stringsResourceManager.GetString(name);
        }

        /// <summary>
        /// XgGUID\[Xo
        /// </summary>
        /// <param name="guidName"></param>
        /// <returns></returns>
        public static Guid GetGuid(string guidName)
        {
            // GUIDs are stored as strings and parsed here; a missing or malformed entry makes the
            // Guid constructor throw.
            return new Guid(guidResourceManager.GetString(guidName));
        }
    }
}
