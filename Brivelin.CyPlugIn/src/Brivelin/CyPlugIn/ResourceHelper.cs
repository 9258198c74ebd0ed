/*
 * Looks up named strings from the assembly's Strings resources through one shared ResourceManager.
 */
namespace Brivelin.CyPlugIn
{
    using System.Resources;

    public sealed class ResourceHelper
    {
        private static ResourceManager resourceMan;

        static ResourceHelper()
        {
            resourceMan = new ResourceManager("Brivelin.CyPlugIn.Resources.Strings", typeof(ResourceHelper).Assembly);
        }

        public static string GetString(string name)
        {
            // Uses the current UI culture and returns null when no resource has this name.
            return resourceMan.GetString(name);
        }
    }
}
