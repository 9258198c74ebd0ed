/*
 * Loads strings, images and GUIDs from three resource sets embedded in this assembly, through
 * static methods that share resource managers created once in the static constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;


using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;


namespace Brivelin.CyCatalog {
  public sealed class ResourceHelper {
    private static ResourceManager stringResources, imageResources, guidResources;
    /// <summary>
    /// The runtime runs this before any static member is used, so every lookup method finds its
    /// manager already created.
    /// </summary>
    static ResourceHelper() {
      stringResources = new ResourceManager("Brivelin.CyCatalog.Resources.Strings", typeof(ResourceHelper).Assembly);
      imageResources = new ResourceManager("Brivelin.CyCatalog.Resources.Images", typeof(ResourceHelper).Assembly);
      guidResources = new ResourceManager("Brivelin.CyCatalog.Resources.Guids", typeof(ResourceHelper).Assembly);
    }
    public static Bitmap LoadBitmap(string name) {
      // Copies the resource image into a new Bitmap, so callers own and may dispose the result;
      // the image read from the resources is disposed here.
      using (Image image = (Image)imageResources.GetObject(name)) {
        return new Bitmap(image);
      }
    }
    public static string GetString(string name) { return stringResources.GetString(name); }    
    /// <summary>
    /// The stored text is parsed as a GUID: a missing name gives null, so the constructor throws
    /// ArgumentNullException, and badly formed text throws FormatException.
    /// </summary>
    public static Guid GetGuid(string guidName) { return new System.Guid(guidResources.GetString(guidName)); }        
  }  
}
