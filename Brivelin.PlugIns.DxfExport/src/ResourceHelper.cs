using System.Resources;
using System.Reflection;
using System.Text;
namespace Brivelin.PlugIns.DxfExport {
    /// <summary>
    /// Looks up the plug-in's strings by key; an unknown key returns null.
    /// </summary>
    public sealed class ResourceHelper {

        /// <summary>
        /// Provides access to the resources assembly - where the code and resources live.
        /// </summary>
        private static readonly ResourceManager rm;

        /// <summary>
        /// Static constructor.  We just need to get our manager all setup.
        /// </summary>
        static ResourceHelper() {
            rm = new ResourceManager("Brivelin.PlugIns.DxfExport.Resources.Strings", Assembly.GetAssembly(typeof(ResourceHelper)));
        }

        /// <summary>
        /// Retrieve a specified string from the resources.
        /// </summary>
        /// <param name="name">Name of the string to return.</param>
        public static string GetString(string name) {
            return rm.GetString(name);
        }
    }
}
