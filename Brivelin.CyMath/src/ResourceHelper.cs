/*
 * Looks up culture-specific strings by name in the assembly's Brivelin.CyMath.Resources.Strings
 * resources, through one ResourceManager built by the static constructor.
 */
using System.Reflection;
using System.Resources;

namespace Brivelin.CyMath
{
	public sealed class ResourceHelper
	{
		private static ResourceManager resMgr;

		static ResourceHelper()
		{
			resMgr = new ResourceManager("Brivelin.CyMath.Resources.Strings", Assembly.GetExecutingAssembly());
		}

		public ResourceHelper()
		{
		}
		public static string GetString(string name)
		{
			return resMgr.GetString(name);
		}

	}
}
