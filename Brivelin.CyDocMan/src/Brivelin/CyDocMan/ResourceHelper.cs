/*
 * Reads strings, images and GUIDs from three resource sets embedded in this assembly, each through
 * its own static ResourceManager built once with the class. Callers pass a resource name and get
 * back a typed value.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace Brivelin.CyDocMan
{
    public sealed class ResourceHelper
    {
        #region fields (3) 

        static ResourceManager stringResources = new ResourceManager("Brivelin.CyDocMan.Resources.Strings", typeof(ResourceHelper).Assembly);
                        
        static ResourceManager imageResources = new ResourceManager("Brivelin.CyDocMan.Resources.Images", typeof(ResourceHelper).Assembly);
                       
        static ResourceManager guidResources = new ResourceManager("Brivelin.CyDocMan.Resources.Guids", typeof(ResourceHelper).Assembly);

        #endregion fields


        #region methods (3) 

        // Public methods (3) 

        public static Bitmap LoadBitmap(string name)
        {
            using (Image image = (Image)imageResources.GetObject(name))
            {
                // Copies the image into a new Bitmap, so the returned bitmap stays usable after
                // the using block disposes the resource object.
                return new Bitmap(image);
            }
        }

        public static string GetString(string name)
        {
            return stringResources.GetString(name);
        }

        public static Guid GetGuid(string guidName)
        {
            // The stored text must parse as a Guid; otherwise the constructor throws.
            return new Guid(guidResources.GetString(guidName));
        }

        #endregion methods
    }
}
