/*
 * Looks up the plug-in's strings, images and GUIDs by name in three resource tables embedded in
 * this assembly; the static constructor creates them once, before any member is used.
 */
using System;
using System.Drawing;
using System.Resources;

namespace Brivelin.PlugIns.Converter
{
	public sealed class ResourceHelper
	{
		/// <summary>
		/// ресурсы для строк
		/// </summary>
        private static readonly System.Resources.ResourceManager m_IconsStringsTable;
        private static readonly System.Resources.ResourceManager m_IconsImagesTable;        
		private static readonly System.Resources.ResourceManager m_IconsGuidsTable;
		static ResourceHelper()
        {
            m_IconsStringsTable = new System.Resources.ResourceManager ("Brivelin.PlugIns.Converter.Resources.Strings", typeof (ResourceHelper).Assembly);
            m_IconsImagesTable  = new System.Resources.ResourceManager ("Brivelin.PlugIns.Converter.Resources.Images", typeof (ResourceHelper).Assembly);                        
			m_IconsGuidsTable   = new System.Resources.ResourceManager ("Brivelin.PlugIns.Converter.Resources.Guids", typeof (ResourceHelper).Assembly);
        }
         
        public static System.Drawing.Bitmap LoadBitmap (String name)
        {
            // The image is copied into a new Bitmap so the one read from the resources can be
            // disposed when the using block ends.
            using (Image unscaledImage = (Image)m_IconsImagesTable.GetObject (name))
            {
            return new System.Drawing.Bitmap (unscaledImage);                       
            }
		}

		public static string GetString(string name)
		{
			// Gives null when no string has that name.
			return m_IconsStringsTable.GetString (name);
		}
		

		public static Guid GetGuid(string guidName)
		{
			// The stored text must be in a format the Guid constructor parses, or it throws.
			return new Guid ( m_IconsGuidsTable.GetString(guidName) );
		}
	}
}
