using System;
using System.Drawing ;

using System.Windows.Forms ;

namespace Brivelin.CyGUI.Controls.CatalogTreeView
{
	/// <summary>
	/// Base class for the nodes of the catalog tree.
	/// </summary>
	public abstract class CatalogTreeNode 
	{

		private string							iPreviewImagePath = string.Empty;
		private string							iPreviewImageDescription = string.Empty;
		private CatalogTreeNodeType				iNodeType;
		private string							iRootDirectory = string.Empty;
		private object							iAdvancedDataContainer;

		protected Image							icon = null;

		public string PreviewImagePath
		{
			get { return this.iPreviewImagePath; }
			set { this.iPreviewImagePath = value;}
		}

		public string PreviewDescription
		{
			get { return this.iPreviewImageDescription; }
			set { this.iPreviewImageDescription = value; }
		}

		public CatalogTreeNodeType NodeType
		{
			get { return this.iNodeType; }
			set { this.iNodeType = value; }
		}

		public string RootDirectory
		{
			get { return this.iRootDirectory; }
            set { this.iRootDirectory = value; }
		}

		public object AdvancedDataContainer
		{
			get { return this.iAdvancedDataContainer; }
			set { this.iAdvancedDataContainer = value; }
		}

		public Image Icon
		{
			get { return this.icon; }
			set { this.icon = value; }
		}

        #region Object Blocks
        /// <summary>
        /// returns true if the two nodes are equal
        /// </summary>
        public override bool Equals(object obj)
        {
            // Two nodes are equal when root directory, description, node type and preview path
            // match. Icon and AdvancedDataContainer are ignored.
            CatalogTreeNode node = obj as CatalogTreeNode;
            if (node == null)
            {
                return false;
            }

            return (this.iRootDirectory == node.iRootDirectory &&
                this.iPreviewImageDescription == node.iPreviewImageDescription &&
                this.iNodeType == node.iNodeType &&
                this.iPreviewImagePath == node.iPreviewImagePath);
        }

        /// <summary>
        /// returns the hash code of the object (for efficient searching)
        /// </summary>
        public override int GetHashCode()
        {
            // String properties that were set to null contribute zero to the hash.
            return (this.iPreviewImageDescription == null ? 0 : this.iPreviewImageDescription.GetHashCode()) ^
                (this.iRootDirectory == null ? 0 : this.iRootDirectory.GetHashCode()) ^
                this.iNodeType.GetHashCode() ^
                (this.iPreviewImagePath == null ? 0 : this.iPreviewImagePath.GetHashCode());
        }

        /// <summary>
        /// returns true if the left and right nodes are equal
        /// </summary>
        public static bool operator ==(CatalogTreeNode left, CatalogTreeNode right)
        {
            // Reference checks come first so that null operands never reach Equals, and two null
            // nodes compare equal.
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }
            if (object.ReferenceEquals(left, null) || object.ReferenceEquals(right, null))
            {
                return false;
            }

            return left.Equals(right);
        }

        /// <summary>
        /// returns false if the left and right nodes are equal, true if the nodes are not equal.
        /// </summary>
        public static bool operator !=(CatalogTreeNode left, CatalogTreeNode right)
        {
            return (!(left == right));
        }
        #endregion
	}

	
}

namespace Brivelin.CyGUI.Controls.CatalogTreeView
{
	/// <summary>
	/// A producer found in the catalog folders: its folder (RootDirectory), name (PreviewDescription), logo
	/// (PreviewImagePath) and information archive.
	/// </summary>
	public class CatalogTreeNodeProducerInfo : CatalogTreeNode
	{
		private string pathToHTMLInfo = string.Empty;

		public CatalogTreeNodeProducerInfo()
		{
			NodeType = CatalogTreeNodeType.Producer;
		}

		/// <summary>
		/// The producer's information archive, or empty.
		/// </summary>
		public string PathToHTMLInfo
		{
			get { return pathToHTMLInfo; }
			set { pathToHTMLInfo = value ?? string.Empty; }
		}
	}
}
