using System;
using System.Windows.Forms;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>
    /// This class holds information of a user bar entries category.
    /// </summary>
    public class CategoryToolsData
    {
        #region Fields

        /// <summary>
        /// Id of the category.
        /// </summary>
        private readonly Guid categoryID;
        /// <summary>
        /// Name of the category.
        /// </summary>
        private string categoryName = string.Empty;
        /// <summary>
        /// ToolTip text of the category.
        /// </summary>
        private string toolTipText = string.Empty;
        /// <summary>
        /// Image index in the attached image list.
        /// </summary>
        private int imageIndex = -1;
        /// <summary>
        /// The image list containing the category image.
        /// </summary>
        private ImageList imageList = null;
        /// <summary>
        /// Tools list of the category.
        /// </summary>
        private ToolsDataList tools = null;
        /// <summary>
        /// Handler for tool click.
        /// </summary>
        private ToolClickEventHandler toolClickHandler = null;
        /// <summary>
        /// Handler for tool right-click.
        /// </summary>
        private ToolRightClickEventHandler toolRightClickHandler;
        /// <summary>
        /// Plug-In that is the owner of the category.
        /// </summary>
        private IPlugIn plugIn = null;
        /// <summary>
        /// Indicates whether a tool of this toolbar is related to a specific document.
        /// </summary>
        private bool documentRelated = true;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="categoryID">Id of the category.</param>
        public CategoryToolsData(Guid categoryID)
        {
            // The id is checked after it is stored, but the throw aborts construction, so no
            // instance ever has an empty id. It is readonly with no setter, so it stays fixed for
            // the object's lifetime.
            this.categoryID = categoryID;
            if (this.categoryID == Guid.Empty)
	        {
                throw new BaseArgumentException(ResourceHelper.GetString("strExcGuidArgumentEmpty"));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Plug-In that is the owner of the category.
        /// </summary>
        public IPlugIn CategoryPlugIn
        {
            // Starts as null and is not set by the constructor, so a category may have no owning
            // plug-in unless a caller assigns one.
            get
            {
                return this.plugIn;
            }
            set
            {
                this.plugIn = value;
            }
        }
        
        /// <summary>
        /// Id of the category.
        /// </summary>
        public Guid CategoryID
        {
            get
            {
                return this.categoryID;
            }
        }
        
        /// <summary>
        /// Name of the category.
        /// </summary>
        public string CategoryName
        {
            get
            {
                return this.categoryName;
            }
            set
            {
                this.categoryName = value;
            }
        }
        
        /// <summary>
        /// ToolTip text of the category.
        /// </summary>
        public string CategoryToolTipText
        {
            get
            {
                return this.toolTipText;
            }
            set
            {
                this.toolTipText = value;
            }
        }
        
        /// <summary>
        /// Image index in the attached image list.
        /// </summary>
        public int CategoryImageIndex
        {
            // Defaults to -1 when no image is chosen. The value is not checked against
            // CategoryAndToolsImageList, so it can point past the end of that list.
            get
            {
                return this.imageIndex;
            }
            set
            {
                this.imageIndex = value;
            }
        }
        
        /// <summary>
        /// The image list containing the category image.
        /// </summary>
        public ImageList CategoryAndToolsImageList
        {
            get
            {
                return this.imageList;
            }
            set
            {
                this.imageList = value;
            }
        }

        /// <summary>
        /// Tools list of the category.
        /// </summary>
        public ToolsDataList CategoryTools
        {
            // Starts as null. This class never creates the list, so readers must handle a category
            // without tools.
            get
            {
                return this.tools;
            }
            set
            {
                this.tools = value;
            }
        }
        
        /// <summary>
        /// Handler for all tool click events of this category.
        /// </summary>
        public ToolClickEventHandler CategoryToolClickHandler
        {
            // Both handlers start as null. One handler serves every tool in the category, and no
            // per-tool handler is held here.
            get
            {
                return this.toolClickHandler;
            }
            set
            {
                this.toolClickHandler = value;
            }
        }

        /// <summary>
        /// The handler for all tool right-click events of this category.
        /// </summary>
        public ToolRightClickEventHandler CategoryToolRightClickHandler
        {
            get
            {
                return this.toolRightClickHandler;
            }
            set
            {
                this.toolRightClickHandler = value;
            }
        }
        
        /// <summary>
        /// Indicates whether a tool of this toolbar is related to a specific document.
        /// </summary>
        public bool DocumentRelated
        {
            // Defaults to true, so a category counts as document-related unless a caller clears
            // it.
            get
            {
                return this.documentRelated;
            }
            set
            {
                this.documentRelated = value;
            }
        }
        #endregion
    }
}
