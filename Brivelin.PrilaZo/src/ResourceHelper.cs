/*
 * Reads strings from the assembly's Brivelin.PrilaZo.Resources.Strings resources through one
 * shared instance, which GetString reaches via Singleton<ResourceHelper>.Instance.
 */
using System;
using System.Text;
using System.Resources;
using Brivelin.PrilaZo.Globalization;
using System.Drawing;

namespace Brivelin.PrilaZo
{
	public class ResourceHelper : Singleton<ResourceHelper>, Globalization.IResourceReader
	{
		private readonly ResourceManager manager;

		protected ResourceHelper()
			: base()
		{
			manager = new ResourceManager("Brivelin.PrilaZo.Resources.Strings", typeof(ResourceHelper).Assembly);
		}

		#region IResourceReader Members

		public string ReadString(string name)
		{
			// Null when no resource has the name.
			return manager.GetString(name);
		}

		public Guid ReadGuid(string name)
		{
			// ReadGuid and ReadBitmap give Guid.Empty and null for any name.
			return Guid.Empty;
		}

		public Bitmap ReadBitmap(string name)
		{
			return null;
		}

		#endregion

		public static string GetString(string name)
		{
			return Singleton<ResourceHelper>.Instance.ReadString(name);
		}
	}
}
