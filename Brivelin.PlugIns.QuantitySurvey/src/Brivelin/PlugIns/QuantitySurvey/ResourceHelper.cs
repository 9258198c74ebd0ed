using System;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.PlugIns.QuantitySurvey {
	/// <summary>
	/// Provides some simple helper functions for loading strings and
	/// icons from the assembly resources.
	/// </summary>
	public sealed class ResourceHelper {
		private static ResourceManager m_resManager;
		private static ResourceManager m_resImages;
		private static ResourceManager m_resGuids;

		static ResourceHelper () {
			// initialize resource manager
			m_resManager = new ResourceManager ("Brivelin.PlugIns.QuantitySurvey.Resources.Strings", typeof (ResourceHelper).Assembly);
			m_resImages = new ResourceManager ("Brivelin.PlugIns.QuantitySurvey.Resources.Images", typeof (ResourceHelper).Assembly);
			m_resGuids = new ResourceManager ("Brivelin.PlugIns.QuantitySurvey.Resources.Guids", typeof (ResourceHelper).Assembly);
		}

		/// <summary>
		/// Get a bitmap from the embedded resources.
		/// </summary>
		public static Bitmap LoadBitmap(string name) {
			// get icon from resources
			using (Image bmp = (Image) m_resImages.GetObject (name)) {
				// return new instance of the bitmap
				return new Bitmap (bmp);
			}
		}

		/// <summary>
		/// Get a string from the embedded resources.
		/// </summary>
		public static string GetString (string name) {
			return m_resManager.GetString (name);
		}

		/// <summary>
		/// The stored string must be in a format Guid accepts, or a FormatException is thrown.
		/// </summary>
		public static Guid GetGuid (string guidName) {
			return new Guid (m_resGuids.GetString (guidName));
		}
	}
}
