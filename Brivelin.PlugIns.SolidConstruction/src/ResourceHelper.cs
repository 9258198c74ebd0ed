/*
 * Serves localized strings, GUIDs and bitmaps from three embedded resource sets in the plug-in's
 * own assembly through one shared instance. The private constructor builds one ResourceManager per
 * set, and the instance Read methods look names up in them. The static Get methods forward to
 * Instance, so callers need no reference to the helper.
 */
using System;
using System.Drawing;
using System.Resources;

using Brivelin.PrilaZo.Globalization;

namespace Brivelin.PlugIns.SolidConstruction
{
    public sealed class ResourceHelper : Brivelin.PrilaZo.Globalization.IResourceReader
    {
        private readonly ResourceManager rmStrings;
        private readonly ResourceManager rmGuids;
        private readonly ResourceManager rmImages;

        /// <summary>
        /// Created once when the class is first used; because the constructor is private, every
        /// lookup goes through these same three managers.
        /// </summary>
        public static readonly ResourceHelper Instance = new ResourceHelper();

        private ResourceHelper()
        {
            Type type = typeof (ResourceHelper);
            // Each base name must match an embedded resource set in this assembly; a wrong name
            // surfaces as MissingManifestResourceException only when a value is first read.
            rmStrings = new ResourceManager("Brivelin.PlugIns.SolidConstruction.Resources.Strings", type.Assembly);
            rmGuids = new ResourceManager("Brivelin.PlugIns.SolidConstruction.Resources.Guids", type.Assembly);
            rmImages = new ResourceManager("Brivelin.PlugIns.SolidConstruction.Resources.Images", type.Assembly);
        }
        #region CyUtil.Globalization.IResourceReader Members

        public string ReadString(string name)
        {
            return rmStrings.GetString(name);
        }
        public Guid ReadGuid(string name)
        {
            // GUIDs are stored as string resources and parsed here; an unknown name makes
            // GetString return null, which the Guid constructor rejects with
            // ArgumentNullException, and malformed text throws FormatException.
            return new Guid(rmGuids.GetString(name));
        }
        public Bitmap ReadBitmap(string name)
        {
            // Returns a new bitmap copied from the resource image, so callers own it and may
            // dispose it; the image read from the resources is disposed here.
            using (Image image = (Image)rmImages.GetObject(name))
            {
                return new Bitmap(image);
            }
        }
        public static string GetString(string name)
        {
            return Instance.ReadString(name);
        }
        public static Bitmap GetBitmap(string name)
        {
            return Instance.ReadBitmap(name);
        }
        public static Guid GetGuid(string name)
        {
            return Instance.ReadGuid(name);
        }
        #endregion
    }
}
