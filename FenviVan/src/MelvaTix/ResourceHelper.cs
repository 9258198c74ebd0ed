using System;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Brivelin.CySolid;

namespace FenviVan.MelvaTix
{
	public sealed class ResourceHelper
	{
		private static ResourceManager		m_StringResMngr;		// Resource for strings
		private static ResourceManager		m_GuidResMngr;			// Resource for ProgID strings

		/// <summary>
		/// Both managers read from this assembly's embedded resources, set up once before any
		/// lookup.
		/// </summary>
		static ResourceHelper()
		{
			m_StringResMngr = new ResourceManager("FenviVan.MelvaTix.Resources.Strings", typeof(ResourceHelper).Assembly);
			m_GuidResMngr = new ResourceManager("FenviVan.MelvaTix.Resources.Guids", typeof(ResourceHelper).Assembly);
		}

		public static Bitmap LoadBitmap(string name)
		{
			// The name is resolved relative to the namespace of AECEvents, under Images.
			Bitmap bmp = new Bitmap(typeof(AECEvents), "Images." + name);	//Image file should be declared as the EmbeddedResource to the assembly
			return bmp;
		}

		public static Bitmap LoadBitmap(string name, int size)
		{
			using (Bitmap bmp = new Bitmap(typeof(AECEvents), "Images." + name))	//Image file should be declared as the EmbeddedResource to the assembly
			{
				// The size overload resizes to a square of size by size pixels without keeping the
				// aspect ratio.
				return new Bitmap(bmp, size, size);								//resize bmp
			}
		}

		public static Bitmap LoadBitmap(string name, int x, int y)
		{
			using (Bitmap bmp = new Bitmap(typeof(AECEvents), "Images." + name))	//Image file should be declared as the EmbeddedResource to the assembly
			{
				return new Bitmap(bmp, x, y);									//resize bmp
			}
		}

		public static string GetString(string name)
		{
			try
			{
				return m_StringResMngr.GetString(name) ?? name;
			}
			catch
			{
				// Any failure in the lookup returns the key itself, so the caller always gets some
				// text back.
				return name;	//if failed to load a string from the resource, return the name as the replacement.
			}
		}

		public static System.Guid GetGuid(string guidName)
		{
			// Nothing is caught here: a missing key or a malformed identifier throws to the
			// caller.
			return new System.Guid(m_GuidResMngr.GetString(guidName));
		}
	}
}
