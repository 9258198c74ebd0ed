using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;

using Brivelin.CyGUI.Controls.ControlListView;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// Kinds of content a catalog can browse.
    /// </summary>
    public enum CatalogCategoryType { Objects, Textures, Materials, Projects, Backgrounds, NormalMaps, Graphics2D, Patterns, AECElements,
        ProductSymbol, ProductTex1d, ProductTex2d, ProductMesh, ProductObjects = Objects, ProductTextures = Textures,
        ProductMaterials = Materials, Product2D = Graphics2D, ProductAec = AECElements,
        // Names of the constructional parts (walls, openings, ceilings, building tools).
        FileIO = Objects, BasicObjectElementType2Description = AECElements, Opening = AECElements,
        // Names of the roof window and solar panel pages: their 3D objects.
        eRoofWindow = Objects, RoofPanel = Objects
}
    public delegate void CatalogItemEventHandler(object sender, CatalogItemEventArgs e);
    public delegate void CatalogPathEventHandler(object sender, CatalogPathEventArgs e);
    public delegate void FileChangedEventHandler(object sender, FileChangedEventArgs e);
    /// <summary>
    /// The numbers are set by hand, so the values are not consecutive; keep them when mapping to
    /// other view modes.
    /// </summary>
    public enum CatalogViewType { LargeItems = 0, SmallItems = 3, LargeIcon = LargeItems, Details = SmallItems }
    /// <summary>
    /// Indexes of the standard icons at the start of the catalog list view's image lists.
    /// </summary>
    public enum ListViewItemImageType { Folder = 0, DirUp = 1, AnyDoc = 2, OwnDoc = 3 }
}

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// Arguments of <see cref="FileChangedEventHandler"/>: the newly chosen file and whether the object's own size
    /// is to be used.
    /// </summary>
    public class FileChangedEventArgs : System.EventArgs
    {
        private readonly string fileName;
        private readonly bool useObjectSize;

        public FileChangedEventArgs(string fileName, bool useObjectSize)
        {
            this.fileName = fileName;
            this.useObjectSize = useObjectSize;
        }

        public string FileName { get { return fileName; } }
        public bool UseObjectSize { get { return useObjectSize; } }
    }
}
