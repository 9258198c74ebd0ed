using System;
using System.Windows.Forms;
using System.Security.Cryptography;

using Brivelin.CyGUI.Controls.ControlListView;

namespace Brivelin.CyGUI.Controls.CatalogTreeView
{
    /// <summary>
    /// Distinguishes between catalog tree node types
    /// </summary>
    public enum CatalogTreeNodeType
    {
        // Do not change this order. Index of enum constants also refer to
        // image lists' image indices!
        Producer      = 0,
        /// <summary>
        /// The numbers are image list indices, so a new type must be added at the end with a
        /// matching image.
        /// </summary>
        Category      = 1,
        Product       = 2,
        Information   = 3,
        Presentation  = 4,
        ProducerInfo  = Producer,
        Info          = Information
    }

    /// <summary>
    /// Distinguishes between catalog tree node category types
    /// </summary>
    public enum CatalogTreeNodeCategoryType
    {
        /// <summary>
        /// Tells whether a category comes from the catalog itself or is defined outside it.
        /// </summary>
        ExternalDefined,
        CatalogIncluded,
        // A category read from the producer catalog's own database.
        Folder = CatalogIncluded,
        // Producer catalog categories: top level, and those below them.
        CategoryTopLevel = 2,
        SublevelCategory = 3
    }

    /// <summary>
    /// Index of each image in the catalog tree's image list; the order must match that list.
    /// </summary>
    public enum ImageListIndex
    {
        Category,
        Company,
        Internet,
        Information,
        Product
    }

    #region Event Handler

    /// <summary>
    /// Raised for actions on catalog tree nodes.
    /// </summary>
    public delegate void TreeNodeEventHandler(object sender, CatalogTreeViewEventArgs e);

    #endregion
}
