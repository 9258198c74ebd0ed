/*
 * Static access to three resource tables embedded in this assembly: strings, images and GUID
 * strings. Each ResourceManager is created once in the static constructor.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Drawing;

namespace Brivelin.PlugIns.Diagnostics {
  public sealed class ResourceHelper {
    private static ResourceManager m_rmStrings;
    private static ResourceManager m_rmImages;
    private static ResourceManager m_rmGuids;

    static ResourceHelper() {
      m_rmStrings = new ResourceManager("Brivelin.PlugIns.Diagnostics.Resources.Strings", typeof(ResourceHelper).Assembly);
      m_rmImages = new ResourceManager("Brivelin.PlugIns.Diagnostics.Resources.Images", typeof(ResourceHelper).Assembly);
      m_rmGuids = new ResourceManager("Brivelin.PlugIns.Diagnostics.Resources.Guids", typeof(ResourceHelper).Assembly);
    }

    /// <summary>
    /// Copies the stored image into a new Bitmap and disposes the one returned by the resource
    /// manager, so the caller owns the result. An unknown name gives null, which the Bitmap
    /// constructor cannot use.
    /// </summary>
    public static Bitmap LoadBitmap(string name) {
      using (Image image = (Image)m_rmImages.GetObject(name)) {
        return new Bitmap(image);
      }
    }

    public static string GetString(string name) {
      return m_rmStrings.GetString(name);
    }

    /// <summary>
    /// The stored string must be in a format that Guid accepts; otherwise the constructor throws,
    /// and an unknown name gives null, which also throws.
    /// </summary>
    public static Guid GetGuid(string guidName) {
      return new Guid(m_rmGuids.GetString(guidName));
    }
  }
}
