/*
 * Shows the default media folder of a catalog category, or of an optional file-type subcategory,
 * in the inherited catalog list view. Setting Category or FileTypeCategory while AutoUpdate is on
 * calls UpdateOnCategoryChange. InitialUpdate calls it regardless of AutoUpdate. That method takes
 * a default path and a filter list from the IO registry, lets the subcategory override both, and
 * then sets RootPath and CurrentPath on the base. GetIORegister applies the same
 * category-to-register mapping, and the same subcategory override, to report the matching
 * register.
 */
using System.ComponentModel;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// This UIComponent is a ListView which displays the
	/// contents of the default media folders of a passed category.
	/// 
	/// The currently active path can be set at any time, even if the ListView is already populated.
	/// </summary>
	[ToolboxItem(true)]
	public class CatalogCategoryListView : CatalogListView 
	{
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CatalogCategoryListView"/> class.
		/// </summary>
		public CatalogCategoryListView()
			: this(null) 
		{ 
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CatalogCategoryListView"/> class.
		/// </summary>
		/// <param name="container">The container.</param>
		public CatalogCategoryListView(IContainer container) 
			: base(container) 
		{ 
		}

		#region Public Prop & Methods

		/// <summary>
		/// Starts as Textures, which matches the DefaultValue attribute, so the designer does not
		/// serialize this default.
		/// </summary>
		CatalogCategoryType category = CatalogCategoryType.Textures;
		/// <summary>
		/// Gets or sets the current category.
		/// </summary>
		[DefaultValue(CatalogCategoryType.Textures)]
		[Description("The current category shown in this ListView.")]
		[Category("Paths")]
		[Browsable(true)]
		public CatalogCategoryType Category
		{
			get
			{
				return this.category;
			}
			set	
			{
				// Assigning the value it already holds does nothing, so setting the same category
				// again does not reload the view.
				if (this.category != value)
				{
					this.category = value;
					// With AutoUpdate off, only the field changes; the view keeps its old paths
					// until InitialUpdate is called.
					if (base.AutoUpdate)
					{
						this.UpdateOnCategoryChange();
					}	
				}
			}
		}

		
		IFileTypeCategory fileTypeCategory = null;
		/// <summary>
		/// Gets or sets the current file-type-category.
		/// </summary>
		[Category("Paths")]
		[Browsable(false)]
		[Description("The current file-type-category shown in this ListView.")]
		[DefaultValue(null)]
		public IFileTypeCategory FileTypeCategory
		{
			get
			{
				return this.fileTypeCategory;
			}
			set	
			{
				// Compares references, so a different instance that describes the same subcategory
				// still triggers a reload.
				if (!object.ReferenceEquals(this.fileTypeCategory, value))
				{
					this.fileTypeCategory = value;
					if (base.AutoUpdate)
					{
						this.UpdateOnCategoryChange();
					}	
				}	

			}
		}

		/// <summary>
		/// Gets or sets the current path
		/// </summary>
		/// <value>The path.</value>
		[Browsable(false)]
		[Description("The current path shown in this ListView.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Paths")]
		public override string CurrentPath
		{
			// Passes straight through to the base; this override exists only to carry the
			// attributes above.
			get { return base.CurrentPath; }
			set { base.CurrentPath = value;}
		}

		/// <summary>
		/// Gets or sets the root path of this CatalogListView.
		/// </summary>
		[Description("The root path of this ListView.")]
		[Category("Paths")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override string RootPath
		{
			get { return base.RootPath; }
			set { base.RootPath = value;}
		}

		/// <summary>
		/// Gets the IORegister of the current category/subCategory.
		/// </summary>
		/// <value>The IO register.</value>
		[Description("The IORegister of the current category/subCategory.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IORegister IORegister
		{
			get
			{
				// Recomputed on every read from the current category and subcategory fields.
				return CatalogCategoryListView.GetIORegister(this.category, this.fileTypeCategory);
			}
		}

		/// <summary>
		/// Backgrounds, NormalMaps and any other unlisted category fall to the default branch and
		/// get the Texture register. AECElements gets null unless a subcategory is given.
		/// </summary>
		public static IORegister GetIORegister(CatalogCategoryType category, IFileTypeCategory subCategory)
		{
			IORegister registry = null;
			switch (category)
			{
				case CatalogCategoryType.Objects:
					registry = IOManager.IORegistry[CyFileType.Object];
                    break;
				case CatalogCategoryType.Materials:
					registry = IOManager.IORegistry[CyFileType.Material];
					break;
				case CatalogCategoryType.Projects:
					registry = IOManager.IORegistry[CyFileType.Document];
					break;
				case CatalogCategoryType.Graphics2D:
					registry = IOManager.IORegistry[CyFileType.Graphics2D];
					break;
				case CatalogCategoryType.Patterns:
					registry = IOManager.IORegistry[CyFileType.Pattern];
					break;				
				case CatalogCategoryType.AECElements:
					registry = null;
					break;
				default:
					registry = IOManager.IORegistry[CyFileType.Texture];
                    break;
			}

			// A non-null subcategory replaces the category's register entirely. A Custom
			// subcategory is looked up by CustomFileTypeID, and any other by its FileType.
			if (subCategory != null)
			{
                if (subCategory.FileType == CyFileType.Custom)
                {
                    registry = IOManager.IORegistry[subCategory.CustomFileTypeID];
                }
                else
                {
                    registry = IOManager.IORegistry[subCategory.FileType];
                }
			}

			return registry;
		}


		/// <summary>
		/// Initials the update.
		/// </summary>
		public void InitialUpdate()
		{			
			// Runs the update even when AutoUpdate is off, so callers can populate the view once
			// the properties are set.
			this.UpdateOnCategoryChange();
		}
		#endregion

		#region Private/Internal Methods

		/// <summary>
		/// Ons the category changed.
		/// </summary>
		private void UpdateOnCategoryChange()
		{		
			PathListItem def = null;
			IFileTypeCategory dir;

			// Each case picks a default path item and, except for AECElements, a FilterList.
			// AECElements leaves the previous FilterList in place.
			switch(this.category)
			{
				case CatalogCategoryType.Objects: 
					def = IOManager.IORegistry[CyFileType.Object].DefaultPaths.GetDefaultPathListItem();
					this.FilterList = IOManager.IORegistry[CyFileType.Object].LoadableFileTypes;
					break;
				case CatalogCategoryType.Materials: 
					def  = IOManager.IORegistry[CyFileType.Material].DefaultPaths.GetDefaultPathListItem();					
					this.FilterList = IOManager.IORegistry[CyFileType.Material].LoadableFileTypes;
					break;
				case CatalogCategoryType.Projects: 
					def = IOManager.IORegistry[CyFileType.Document].DefaultPaths.GetDefaultPathListItem();					
					this.FilterList = IOManager.IORegistry[CyFileType.Document].LoadableFileTypes;
					break;
				case CatalogCategoryType.Backgrounds: 
					// Backgrounds and NormalMaps take their path from a file-type category rather
					// than a register. If that category is missing, def stays null, and the method
					// returns after setting the Texture filter list.
					dir = IOManager.IOCategories[FileTypeCategoryType.Background];
					if (dir != null)
					{
						def  = dir.DefaultPaths.GetDefaultPathListItem();	
					}

					this.FilterList = IOManager.IORegistry[CyFileType.Texture].LoadableFileTypes;
					break;
				case CatalogCategoryType.NormalMaps: 
					dir = IOManager.IOCategories[FileTypeCategoryType.NormalMap];
					if (dir != null)
					{
						def = dir.DefaultPaths.GetDefaultPathListItem();					
					}
					
					this.FilterList = IOManager.IORegistry[CyFileType.Texture].LoadableFileTypes;
					break;
				case CatalogCategoryType.Graphics2D:
					def = IOManager.IORegistry[CyFileType.Graphics2D].DefaultPaths.GetDefaultPathListItem();					
					this.FilterList = IOManager.IORegistry[CyFileType.Graphics2D].LoadableFileTypes;
					break;	
				case CatalogCategoryType.Patterns:
					def = IOManager.IORegistry[CyFileType.Pattern].DefaultPaths.GetDefaultPathListItem();					
					this.FilterList = IOManager.IORegistry[CyFileType.Pattern].LoadableFileTypes;
					break;				
				case CatalogCategoryType.AECElements:
					def = GlobalConfig.AECPaths.GetDefaultPathListItem();
					break;
				default:
					def = IOManager.IORegistry[CyFileType.Texture].DefaultPaths.GetDefaultPathListItem();
					this.FilterList = IOManager.IORegistry[CyFileType.Texture].LoadableFileTypes;
					break;
			}

            // A subcategory always overrides the default path chosen above. It replaces the filter
            // list only when its register is found; otherwise the category's filter list stays.
            if (this.fileTypeCategory != null)
            {

                def = this.fileTypeCategory.DefaultPaths.GetDefaultPathListItem();
                IORegister registry = null;

                if (this.fileTypeCategory.FileType == CyFileType.Custom)
                {
                    registry = IOManager.IORegistry[this.fileTypeCategory.CustomFileTypeID];
                }
                else
                {
                    registry = IOManager.IORegistry[this.fileTypeCategory.FileType];
                }

                if (registry != null)
                {
                    this.FilterList = registry.LoadableFileTypes;
                }
            }
		
			// With no default path item, RootPath and CurrentPath keep their previous values.
			if (def == null)
			{
				return;
			}

			string path = def.Path;

			// RootPath is assigned with AutoUpdate off and CurrentPath with AutoUpdate on,
			// whatever the caller's setting was. The original AutoUpdate value is restored
			// afterwards. For example, Category = Backgrounds gives the Background default path
			// for both the root and the current path, with Texture file types as the filter.
			bool autoUpdate = base.AutoUpdate;
			base.AutoUpdate = false;
			this.RootPath = path;
			base.AutoUpdate = true;			

			this.CurrentPath = path;
			base.AutoUpdate = autoUpdate;
		}
		#endregion		 		
	}
}
