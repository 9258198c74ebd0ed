using System.Reflection;
using System.Resources;

namespace Brivelin.CySolid
{
	/// <summary>
	/// Reads the string resources of this assembly (names of the CSG nodes).
	/// </summary>
	public sealed class ResourceHelper
	{
		private static readonly ResourceManager resMgr =
			new ResourceManager("Brivelin.CySolid.Resources.Strings", Assembly.GetExecutingAssembly());

		private ResourceHelper()
		{
		}

		/// <summary>Returns null when no resource of that name is found.</summary>
		public static string GetString(string name)
		{
			return resMgr.GetString(name);
		}
	}
}
