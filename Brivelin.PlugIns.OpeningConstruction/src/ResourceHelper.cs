using System;
using System.Drawing;
using System.Resources;

namespace Brivelin.PlugIns.OpeningConstruction {

    /// <summary>Resource helper class.</summary>
public sealed class ResourceHelper {

  /// <summary>Resource manager for strings.</summary>
  static readonly ResourceManager strmgr;

  /// <summary>Resource manager for images.</summary>
  static readonly ResourceManager imagemgr;

  /// <summary>Resource manager for guids.</summary>
  static readonly ResourceManager guidmgr;

  /// <summary>Initializes this class.</summary>
  static ResourceHelper() {
    // The base names must match the embedded .resources names in this assembly; a mismatch only
    // fails when a resource is first looked up.
    strmgr   = new ResourceManager("Brivelin.PlugIns.OpeningConstruction.Resources.Strings", typeof(ResourceHelper).Assembly);
    imagemgr = new ResourceManager("Brivelin.PlugIns.OpeningConstruction.Resources.Images", typeof(ResourceHelper).Assembly);
    guidmgr  = new ResourceManager("Brivelin.PlugIns.OpeningConstruction.Resources.Guids", typeof(ResourceHelper).Assembly);
  }

  /// <summary>Returns a resource image within a bitmap.</summary>
  public static Bitmap LoadBitmap(string name) {
    // The image is copied into a new Bitmap, so the caller owns and may dispose the result;
    // the image read from the resources is disposed here.
    using (Image image = (Image)imagemgr.GetObject(name)) {
      return new Bitmap(image);
    }
  }

  /// <summary>Returns an icon resource in a specific size.</summary>
  public static Icon LoadIcon(string name, int width, int height) {
    // Picks the icon image closest to the requested size from the resource icon.
    return new Icon((Icon)imagemgr.GetObject(name), width, height);
  }

  /// <summary>Returns a string resource.</summary>
  public static string GetString(string name) {
    return strmgr.GetString(name);
  }

  /// <summary>Return guid of the specified resources file.</summary>
  public static Guid GetGuid(string guidName) {
    // Throws if the stored string is missing or not a valid guid format.
    return new Guid(guidmgr.GetString(guidName));
  }
} // class ResourceHelper
} // namespace Brivelin.PlugIns.OpeningConstruction
