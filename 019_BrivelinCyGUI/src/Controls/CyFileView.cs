using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;

using Brivelin.CyGUI.Controls.ControlListView;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// Kinds of content a catalog can browse.
    /// </summary>
    public enum CatalogCategoryType { Objects, Textures, Materials, Projects, Backgrounds, NormalMaps, Graphics2D, Patterns, AECElements }
    public delegate void CatalogItemEventHandler(object sender, CatalogItemEventArgs e);
    public delegate void CatalogPathEventHandler(object sender, CatalogPathEventArgs e);
    public delegate void FileChangedEventHandler(object sender, FileChangedEventArgs e);
    /// <summary>
    /// The numbers are set by hand, so the values are not consecutive; keep them when mapping to
    /// other view modes.
    /// </summary>
    public enum CatalogViewType { LargeItems = 0, SmallItems = 3 }
}
