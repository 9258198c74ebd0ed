// Stand-in for CygnitureCore (outside library): its string resources (the plan file extension).
using System.Resources;

namespace CygnitureCore
{
	public static class ResourceHelper
	{
		private static readonly ResourceManager strings = new ResourceManager("CygnitureCore.Resources.Strings", typeof(ResourceHelper).Assembly);

		public static string GetString(string name)
		{
			return strings.GetString(name);
		}
	}
}
