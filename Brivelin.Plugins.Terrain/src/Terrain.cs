/*
 * Registers a terrain design plug-in with a host. The constructor fills a shared image list of
 * icons. Initialize then builds a tree of category, groups, tools and how-tools as ToolsData,
 * hands it to the host, and registers property objects and a config category. Each how-tool
 * carries a static click handler that builds a drawing tool for the clicked view's document and
 * active foil and pushes it onto that document's tool stack. A static handler on
 * BaseProperties.AddingDialogPages picks a property page by the runtime type of the edited object.
 * The constructor must run before Initialize, which reads the static list and indices it fills.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyPlugIn;
using CyAECTerrain = Brivelin.CyAEC.Elements.Terrain;


namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// The image list and icon indices are static and are rewritten by every constructor call, so
	/// after several constructions they hold the values from the last one.
	/// </summary>
	public class Terrain : IPlugIn
	{
		#region Type Members

		#region Private Static Images / Indices

		/// <summary>
		/// Index of the category icon in imageList; it is the first image added to a fresh list, so
		/// it ends up as 0.
		/// </summary>
		private static int categoryImageIndex = 0;


		/// <summary>
		/// Icon list handed to the host through CategoryAndToolsImageList; every ImageIndex field
		/// is a position in this list, so the fields stay valid only while images are added in the
		/// constructor's order.
		/// </summary>
		private static ImageList imageList = null;


		/// <summary>
		/// Ends up as 1, because the category bitmap is added a second time right after the
		/// category icon.
		/// </summary>
		private static int terrainImageIndex = 0;


		/// <summary>
		/// Ends up as 6; shown on the plateau form tool.
		/// </summary>
		private static int plateauImageIndex = 0;


		/// <summary>
		/// Ends up as 7; shown on the bank form tool.
		/// </summary>
		private static int bankImageIndex = 0;


		/// <summary>
		/// Ends up as 8; shown on the slope form tool.
		/// </summary>
		private static int slopeImageIndex = 0;


		/// <summary>
		/// Ends up as 9; shared by the form group entry and the hill form tool.
		/// </summary>
		private static int hillImageIndex = 0;


		/// <summary>
		/// Ends up as 11; shown on the drain form tool.
		/// </summary>
		private static int drainImageIndex = 0;


		/// <summary>
		/// Ends up as 10; shown on the hollow form tool.
		/// </summary>
		private static int hollowImageIndex = 0;


		/// <summary>
		/// Ends up as 4; shared by the elements group entry and the bed element tool.
		/// </summary>
		private static int bedImageIndex = 0;


		/// <summary>
		/// Ends up as 3; shown on the path element tool.
		/// </summary>
		private static int pathImageIndex = 0;


		/// <summary>
		/// Ends up as 2; shown on the terrace element tool.
		/// </summary>
		private static int terraceImageIndex = 0;


		/// <summary>
		/// Ends up as 5; shown on the water element tool.
		/// </summary>
		private static int waterImageIndex = 0;


		/// <summary>
		/// Ends up as 12; shown on the hill, hollow, plateau and slope rectangle how-tools.
		/// </summary>
		private static int rectImageIndex = 0;


		/// <summary>
		/// Ends up as 13; shown on the bed, terrace and water polygon how-tools.
		/// </summary>
		private static int polygonImageIndex = 0;


		/// <summary>
		/// Ends up as 19, the last image added; shown on the bank and drain line how-tools and the
		/// path and river polygon how-tools.
		/// </summary>
		private static int lineSegmentImageIndex = 0;


		/// <summary>
		/// Ends up as 14; shown on the contour editing entry.
		/// </summary>
		private static int editContourImageIndex = 0;


		/// <summary>
		/// Ends up as 15; shown on the first contour how-tool, the height point.
		/// </summary>
		private static int geoPointImageIndex = 0;


		/// <summary>
		/// Ends up as 16; shown on the path and river spline how-tools and the height line
		/// how-tool.
		/// </summary>
		private static int splineImageIndex = 0;


		/// <summary>
		/// Ends up as 17; shown on the estate entry.
		/// </summary>
		private static int estateImageIndex = 0;


		/// <summary>
		/// Ends up as 18; shown on the estate polygon how-tool.
		/// </summary>
		private static int estateHow1ImageIndex = 0;

		#endregion

		#endregion

		#region Instance Members

		#region Private Fields

		/// <summary>
		/// Set in Initialize from the host's RegisterConfigCategory result; static, so a later
		/// Initialize call overwrites it.
		/// </summary>
		private static Brivelin.PrilaZo.Configuration.CyConfigCategory configCategory;



		/// <summary>
		/// Localized author text read once in the constructor.
		/// </summary>
		private string author;



		/// <summary>
		/// Localized description text read once in the constructor.
		/// </summary>
		private string description;



		/// <summary>
		/// Version text of this plug-in's own assembly, read once in the constructor.
		/// </summary>
		private string version;



		/// <summary>
		/// Root of the tool tree; null until Initialize builds it and hands it to the host.
		/// </summary>
		private Brivelin.CyCore.PlugIn.CategoryToolsData categoryToolsData;



		/// <summary>
		/// Host passed to Initialize; null before that, and every host call in Initialize goes
		/// through it.
		/// </summary>
		private Brivelin.CyPlugIn.IPlugInHost plugInHost;



		/// <summary>
		/// Localized plug-in name read once in the constructor.
		/// </summary>
		private string name;

		#endregion


		#region Public Constructors & Destructor

		/// <summary>
		/// Reads the plug-in texts and fills the shared image list. The order of the Add calls
		/// fixes every icon index that Initialize later assigns.
		/// </summary>
		public Terrain()
		{
			// Texts are copied into fields here, so the properties keep returning these values
			// even if the resources would give other text later.
			this.name = ResourceHelper.GetString("strTerrainName");
			this.description = ResourceHelper.GetString("strTerrainDescription");
			this.author = ResourceHelper.GetString("strTerrainAuthor");
			// Version.ToString gives the full four-part major.minor.build.revision form of the
			// executing assembly's version.
			this.version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

			// Both stay null until Initialize, so nothing that needs the host or the tree may run
			// before it.
			this.plugInHost = null;
			this.categoryToolsData = null;
			// A new list replaces any list from an earlier construction; the indices below are
			// positions in this new list only.
			Terrain.imageList = new ImageList();
			// Magenta pixels become transparent; the same colour is passed to every Add below.
			Terrain.imageList.TransparentColor = Color.Magenta;
			Terrain.imageList.Images.Clear();
			// Images.Add returns the new image's position, so the call order fixes the indices:
			// category 0, terrain 1, terrace 2, path 3, bed 4, water 5, plateau 6, bank 7, slope
			// 8, hill 9, hollow 10, drain 11, rect 12, polygon 13, edit contour 14, geo point 15,
			// spline 16, estate 17, estate how 18, line segment 19.
			Terrain.categoryImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgTerrainName16"), Terrain.imageList.TransparentColor);

			// Same bitmap as the category icon, added again so that it gets its own index, 1.
			Terrain.terrainImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgTerrainName16"), Terrain.imageList.TransparentColor);
			Terrain.terraceImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgTerrace"), Terrain.imageList.TransparentColor);
			Terrain.pathImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgPath"), Terrain.imageList.TransparentColor);
			Terrain.bedImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgBed"), Terrain.imageList.TransparentColor);
			Terrain.waterImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgWater"), Terrain.imageList.TransparentColor);
			Terrain.plateauImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgPlateau"), Terrain.imageList.TransparentColor);
			Terrain.bankImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgBank"), Terrain.imageList.TransparentColor);
			Terrain.slopeImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgSlope"), Terrain.imageList.TransparentColor);
			Terrain.hillImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgHill"), Terrain.imageList.TransparentColor);
			Terrain.hollowImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgHollow"), Terrain.imageList.TransparentColor);
			Terrain.drainImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgDrain"), Terrain.imageList.TransparentColor);

			// Shape icons that several how-tools share rather than per-element icons.
			Terrain.rectImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgRect"), Terrain.imageList.TransparentColor);
			Terrain.polygonImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgPolygon"), Terrain.imageList.TransparentColor);

			// The contour entry's icon followed by the icons for its point and line how-tools.
			Terrain.editContourImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgEditContour"), Terrain.imageList.TransparentColor);
			Terrain.geoPointImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgGeoPoint"), Terrain.imageList.TransparentColor);
			Terrain.splineImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgSpline"), Terrain.imageList.TransparentColor);

			// Estate entry icon, then the icon for its single polygon how-tool.
			Terrain.estateImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgEstate"), Terrain.imageList.TransparentColor);
			Terrain.estateHow1ImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgEstateHow1"), Terrain.imageList.TransparentColor);

			// Added after all others, so inserting a new image anywhere above shifts this index
			// and every index after the insertion point.
			Terrain.lineSegmentImageIndex = Terrain.imageList.Images.Add(ResourceHelper.LoadBitmap("imgLineSegment"), Terrain.imageList.TransparentColor);
		}

		#endregion


		#region Implementation of IDisposable

		/// <summary>
		/// Has no body, so disposing an instance releases neither the static image list nor the
		/// host reference.
		/// </summary>
		public void Dispose()
		{
		}

		#endregion


		#region Implementation of IPlugIn


		#region Read-Only Properties

		/// <summary>
		/// Returns the localized description read in the constructor; no shown code changes it
		/// afterwards.
		/// </summary>
		public string Description
		{
			get
			{
				return this.description;
			}
		}


		/// <summary>
		/// Returns the localized author text read in the constructor.
		/// </summary>
		public string Author
		{
			get
			{
				return this.author;
			}
		}


		/// <summary>
		/// Returns the localized plug-in name read in the constructor.
		/// </summary>
		public string Name
		{
			get
			{
				return this.name;
			}
		}


		/// <summary>
		/// Returns the assembly version text read in the constructor.
		/// </summary>
		public string Version
		{
			get
			{
				return this.version;
			}
		}

		#endregion


		#region Public Methods

		/// <summary>
		/// Builds the full tool tree, passes it to the host in one CategoryAddTools call, then
		/// registers the config category, a fallback properties object and the dialog page hook.
		/// The tree has four top-level entries, in this order: the form group, the elements group,
		/// the contour editing entry and the estate entry. Each form or element tool gets one
		/// registered properties instance and one or more how-tools whose click handlers are the
		/// static methods below.
		/// </summary>
		public void Initialize( IPlugInHost plugInHost )
		{
			// Stored first, because every later host call in this method goes through this field.
			this.plugInHost = plugInHost;

			// The category identity is a Guid looked up by resource key; every ToolsData below is
			// keyed the same way from its own key.
			this.categoryToolsData = new Brivelin.CyCore.PlugIn.CategoryToolsData( ResourceHelper.GetGuid( "TerrainDesigner" ) );
			this.categoryToolsData.CategoryPlugIn = this;
			// Passes the shared static list, so every ToolImageIndex set below must be a position
			// in it.
			this.categoryToolsData.CategoryAndToolsImageList = Terrain.imageList;
			this.categoryToolsData.CategoryImageIndex = Terrain.categoryImageIndex;
			this.categoryToolsData.CategoryName = ResourceHelper.GetString("TerrainDesigner");
			// The tooltip reuses the localized category name.
			this.categoryToolsData.CategoryToolTipText = this.categoryToolsData.CategoryName;
			this.categoryToolsData.CategoryTools = new Brivelin.CyCore.PlugIn.ToolsDataList();

			// toolsdata is reused for each form or element tool and childTool for each how-tool.
			// Each is assigned a new instance before reuse, so objects already added to a list are
			// not changed afterwards.
			Brivelin.CyCore.PlugIn.ToolsData toolsdata, childTool;

			// First top-level group, typed CategoryChild. Its SubOrHowTools list collects six form
			// tools in the order hill, hollow, plateau, bank, drain, slope.
			Brivelin.CyCore.PlugIn.ToolsData toolsFormArea = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainForm" ) );
			toolsFormArea.ToolName = ResourceHelper.GetString("TerrainForm");
			toolsFormArea.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.CategoryChild;
			// The group shows the hill icon (index 9), the same icon as the hill tool.
			toolsFormArea.ToolImageIndex = Terrain.hillImageIndex;
			toolsFormArea.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			this.categoryToolsData.CategoryTools.Add( toolsFormArea );

			// The steps here repeat for each form and element tool below: create the tool by Guid,
			// mark it SubTool, take its name and tooltip from resources, give it its own list,
			// attach it to an element type, add it to its group, register a properties object,
			// then add its how-tools.
			toolsdata = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainFormHill" ) );
			toolsdata.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			toolsdata.ToolName = ResourceHelper.GetString("TerrainFormHill");
			toolsdata.ToolTipText = toolsdata.ToolName;
			toolsdata.ToolImageIndex = Terrain.hillImageIndex;
			// This list receives the rectangle how-tool created a few steps further down.
			toolsdata.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			// Links the hill tool to the TerrainFormHill element type; every element-bound tool in
			// this method passes NotExists.
			toolsdata.AttachToBaseObjectType( typeof( Brivelin.CyAEC.Elements.Terrain.TerrainFormHill ), Brivelin.CyCore.PlugIn.ToolsData.ExistingTool.NotExists );
			toolsFormArea.SubOrHowTools.Add( toolsdata );

			// Gives the host a hill properties instance; OnAddProperties later maps objects of
			// this type to the hill property page.
			this.plugInHost.RegisterBasePropertiesObject( new CyAECTerrain.TerrainFormHillProperties() );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainFormHillToolRect" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainFormHillToolRect");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.rectImageIndex;
			// A click runs OnClickFormDemoRect, which pushes a TerrainFormHillToolRect.
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickFormDemoRect );
			toolsdata.SubOrHowTools.Add( childTool );

			// Hollow form tool with the hollow icon (index 10), built the same way as the hill.
			toolsdata = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainFormHollow" ) );
			toolsdata.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			toolsdata.ToolName = ResourceHelper.GetString("TerrainFormHollow");
			toolsdata.ToolTipText = toolsdata.ToolName;
			toolsdata.ToolImageIndex = Terrain.hollowImageIndex;
			toolsdata.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			toolsdata.AttachToBaseObjectType( typeof( Brivelin.CyAEC.Elements.Terrain.TerrainFormHollow ), Brivelin.CyCore.PlugIn.ToolsData.ExistingTool.NotExists );
			toolsFormArea.SubOrHowTools.Add( toolsdata );

			this.plugInHost.RegisterBasePropertiesObject( new CyAECTerrain.TerrainFormHollowProperties() );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainFormHollowToolRect" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainFormHollowToolRect");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.rectImageIndex;
			// A click runs OnClickFormDemoHollow, which pushes a TerrainFormHollowToolRect.
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickFormDemoHollow );
			toolsdata.SubOrHowTools.Add( childTool );

			// Plateau form tool with icon index 6.
			toolsdata = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainFormPlateau" ) );
			toolsdata.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			toolsdata.ToolName = ResourceHelper.GetString("TerrainFormPlateau");
			toolsdata.ToolTipText = toolsdata.ToolName;
			toolsdata.ToolImageIndex = Terrain.plateauImageIndex;
			toolsdata.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			toolsdata.AttachToBaseObjectType( typeof( CyAECTerrain.TerrainFormPlateau ), Brivelin.CyCore.PlugIn.ToolsData.ExistingTool.NotExists );
			toolsFormArea.SubOrHowTools.Add( toolsdata );

			this.plugInHost.RegisterBasePropertiesObject( new CyAECTerrain.TerrainFormPlateauProperties() );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainFormPlateauToolRect" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainFormPlateauToolRect");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.rectImageIndex;
			// A click runs OnClickFormPlateauRect, which pushes a TerrainFormPlateauToolRect.
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickFormPlateauRect );
			toolsdata.SubOrHowTools.Add( childTool );

			// The bank and drain form tools use line how-tools with the line segment icon, where
			// the other form tools use rectangle how-tools.
			toolsdata = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainFormBank" ) );
			toolsdata.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			toolsdata.ToolName = ResourceHelper.GetString("TerrainFormBank");
			toolsdata.ToolTipText = toolsdata.ToolName;
			toolsdata.ToolImageIndex = Terrain.bankImageIndex;
			toolsdata.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			toolsdata.AttachToBaseObjectType( typeof( CyAECTerrain.TerrainFormBank ), Brivelin.CyCore.PlugIn.ToolsData.ExistingTool.NotExists );
			toolsFormArea.SubOrHowTools.Add( toolsdata );

			this.plugInHost.RegisterBasePropertiesObject( new CyAECTerrain.TerrainFormBankProperties() );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainFormBankToolLine" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainFormBankToolLine");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.lineSegmentImageIndex;
			// A click runs OnClickFormBankLine, which pushes a TerrainFormBankToolLine.
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickFormBankLine );
			toolsdata.SubOrHowTools.Add( childTool );

			// Drain form tool with icon index 11.
			toolsdata = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainFormDrain" ) );
			toolsdata.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			toolsdata.ToolName = ResourceHelper.GetString("TerrainFormDrain");
			toolsdata.ToolTipText = toolsdata.ToolName;
			toolsdata.ToolImageIndex = Terrain.drainImageIndex;
			toolsdata.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			toolsdata.AttachToBaseObjectType( typeof( CyAECTerrain.TerrainFormDrain ), Brivelin.CyCore.PlugIn.ToolsData.ExistingTool.NotExists );
			toolsFormArea.SubOrHowTools.Add( toolsdata );

			this.plugInHost.RegisterBasePropertiesObject( new CyAECTerrain.TerrainFormDrainProperties() );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainFormDrainToolLine" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainFormDrainToolLine");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.lineSegmentImageIndex;
			// A click runs OnClickFormBankLineDrain, which pushes a TerrainFormDrainToolLine.
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickFormBankLineDrain );
			toolsdata.SubOrHowTools.Add( childTool );

			// Slope form tool with icon index 8, the last entry of the form group.
			toolsdata = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainFormSlope" ) );
			toolsdata.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			toolsdata.ToolName = ResourceHelper.GetString("TerrainFormSlope");
			toolsdata.ToolTipText = toolsdata.ToolName;
			toolsdata.ToolImageIndex = Terrain.slopeImageIndex;
			toolsdata.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			toolsdata.AttachToBaseObjectType( typeof( CyAECTerrain.TerrainFormSlope ), Brivelin.CyCore.PlugIn.ToolsData.ExistingTool.NotExists );
			toolsFormArea.SubOrHowTools.Add( toolsdata );

			this.plugInHost.RegisterBasePropertiesObject( new CyAECTerrain.TerrainFormSlopeProperties() );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainFormSlopeToolRect" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainFormSlopeToolRect");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.rectImageIndex;
			// A click runs OnClickFormDrainRect, which pushes a TerrainFormSlopeToolRect.
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickFormDrainRect );
			toolsdata.SubOrHowTools.Add( childTool );

			// Second top-level group, typed CategoryChild. It holds bed, path, terrace and water
			// in that order and shows the bed icon (index 4), as the bed tool does.
			Brivelin.CyCore.PlugIn.ToolsData toolsElements = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainElements" ) );
			toolsElements.ToolName = ResourceHelper.GetString("TerrainElements");
			toolsElements.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.CategoryChild;
			toolsElements.ToolImageIndex = Terrain.bedImageIndex;
			toolsElements.ToolTipText = toolsElements.ToolName;
			toolsElements.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			this.categoryToolsData.CategoryTools.Add( toolsElements );

			toolsdata = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainElementBed" ) );
			toolsdata.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			toolsdata.ToolName = ResourceHelper.GetString("TerrainElementBed");
			toolsdata.ToolTipText = toolsdata.ToolName;
			toolsdata.ToolImageIndex = Terrain.bedImageIndex;
			toolsdata.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			// Binds the bed tool to the TerrainElementBed type.
			toolsdata.AttachToBaseObjectType( typeof( CyAECTerrain.TerrainElementBed ), Brivelin.CyCore.PlugIn.ToolsData.ExistingTool.NotExists );
			toolsElements.SubOrHowTools.Add( toolsdata );

			this.plugInHost.RegisterBasePropertiesObject( new CyAECTerrain.TerrainElementBedProperties() );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainElementBedToolPolygon" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainElementBedToolPolygon");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.polygonImageIndex;
			// A click runs OnClickDefaultBedPolygon.
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickDefaultBedPolygon );
			toolsdata.SubOrHowTools.Add( childTool );

			// Path element tool with icon index 3; it has two how-tools, polygon then spline.
			toolsdata = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainElementPath" ) );
			toolsdata.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			toolsdata.ToolName = ResourceHelper.GetString("TerrainElementPath");
			toolsdata.ToolTipText = toolsdata.ToolName;
			toolsdata.ToolImageIndex = Terrain.pathImageIndex;
			toolsdata.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			toolsdata.AttachToBaseObjectType( typeof( CyAECTerrain.TerrainElementPath ), Brivelin.CyCore.PlugIn.ToolsData.ExistingTool.NotExists );
			toolsElements.SubOrHowTools.Add( toolsdata );

			this.plugInHost.RegisterBasePropertiesObject( new CyAECTerrain.TerrainElementPathProperties() );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainElementPathToolPolygon" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainElementPathToolPolygon");
			childTool.ToolTipText = childTool.ToolName;
			// The path polygon how-tool shows the line segment icon (19), not the polygon icon
			// (13).
			childTool.ToolImageIndex = Terrain.lineSegmentImageIndex;
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickDefaultPathPolygon );
			toolsdata.SubOrHowTools.Add( childTool );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainElementPathToolSpline" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainElementPathToolSpline");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.splineImageIndex;
			// A click runs OnClickDefaultPathSpline, which pushes a TerrainElementPathToolSpline.
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickDefaultPathSpline );
			toolsdata.SubOrHowTools.Add( childTool );

			// Terrace element tool with icon index 2 and one polygon how-tool.
			toolsdata = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainElementTerrace" ) );
			toolsdata.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			toolsdata.ToolName = ResourceHelper.GetString("TerrainElementTerrace");
			toolsdata.ToolTipText = toolsdata.ToolName;
			toolsdata.ToolImageIndex = Terrain.terraceImageIndex;
			toolsdata.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			toolsdata.AttachToBaseObjectType( typeof( CyAECTerrain.TerrainElementTerrace ), Brivelin.CyCore.PlugIn.ToolsData.ExistingTool.NotExists );
			toolsElements.SubOrHowTools.Add( toolsdata );

			this.plugInHost.RegisterBasePropertiesObject( new CyAECTerrain.TerrainElementTerraceProperties() );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainElementTerraceToolPolygon" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainElementTerraceToolPolygon");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.polygonImageIndex;
			// A click runs OnClickDefaultTerrace, which pushes a TerrainElementTerraceToolPolygon.
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickDefaultTerrace );
			toolsdata.SubOrHowTools.Add( childTool );

			// The water element tool carries three how-tools: water polygon, river polygon and
			// river spline. All three sit under this one tool and its single registered properties
			// type.
			toolsdata = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainElementWater" ) );
			toolsdata.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			toolsdata.ToolName = ResourceHelper.GetString("TerrainElementWater");
			toolsdata.ToolTipText = toolsdata.ToolName;
			toolsdata.ToolImageIndex = Terrain.waterImageIndex;
			toolsdata.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			toolsdata.AttachToBaseObjectType( typeof( CyAECTerrain.TerrainElementWater ), Brivelin.CyCore.PlugIn.ToolsData.ExistingTool.NotExists );
			toolsElements.SubOrHowTools.Add( toolsdata );

			this.plugInHost.RegisterBasePropertiesObject( new CyAECTerrain.TerrainElementWaterProperties() );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainElementWaterToolPolygon" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainElementWaterToolPolygon");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.polygonImageIndex;
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickDefaultWaterPolygon );
			toolsdata.SubOrHowTools.Add( childTool );

			// River polygon how-tool, shown with the line segment icon.
			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainElementRiverToolPolygon" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainElementRiverToolPolygon");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.lineSegmentImageIndex;
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickDefaultRiverPolygon );
			toolsdata.SubOrHowTools.Add( childTool );

			// River spline how-tool, shown with the spline icon (16).
			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainElementRiverToolSpline" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainElementRiverToolSpline");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.splineImageIndex;
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickDefaultRiverSpline );
			toolsdata.SubOrHowTools.Add( childTool );

			// Added straight to the category as a SubTool, not as a CategoryChild like the two
			// groups. No element type is attached and no properties object is registered for it
			// here.
			Brivelin.CyCore.PlugIn.ToolsData toolsdataEdit = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainEditContour" ) );
			toolsdataEdit.ToolName = ResourceHelper.GetString("TerrainEditContour");
			toolsdataEdit.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			toolsdataEdit.ToolImageIndex = Terrain.editContourImageIndex;
			toolsdataEdit.ToolTipText = toolsdataEdit.ToolName;
			toolsdataEdit.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			this.categoryToolsData.CategoryTools.Add( toolsdataEdit );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainContoursHow1" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainContoursHow1");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.geoPointImageIndex;
			// A click runs OnClickHeightPoint, which pushes a TerrainFormHeightPointToolPoint.
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickHeightPoint );
			toolsdataEdit.SubOrHowTools.Add( childTool );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "TerrainContoursHow2" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("TerrainContoursHow2");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.splineImageIndex;
			// A click runs OnClickHeightLine, which pushes a TerrainFormHeightLineToolPolygon.
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickHeightLine );
			toolsdataEdit.SubOrHowTools.Add( childTool );

			// Estate entry, also a SubTool directly under the category, with one polygon how-tool.
			Brivelin.CyCore.PlugIn.ToolsData toolsdataEstate = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "Estate" ) );
			toolsdataEstate.ToolName = ResourceHelper.GetString("Estate");
			toolsdataEstate.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			toolsdataEstate.ToolImageIndex = Terrain.estateImageIndex;
			toolsdataEstate.ToolTipText = toolsdataEstate.ToolName;
			toolsdataEstate.SubOrHowTools = new Brivelin.CyCore.PlugIn.ToolsDataList();
			this.categoryToolsData.CategoryTools.Add( toolsdataEstate );

			childTool = new Brivelin.CyCore.PlugIn.ToolsData( ResourceHelper.GetGuid( "EstateHow1" ) );
			childTool.ToolType = Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.SubTool;
			childTool.ToolName = ResourceHelper.GetString("EstateHow1");
			childTool.ToolTipText = childTool.ToolName;
			childTool.ToolImageIndex = Terrain.estateHow1ImageIndex;
			// A click runs OnClickEstatePolygon.
			childTool.ToolClickHandler = new Brivelin.CyCore.PlugIn.ToolClickEventHandler( OnClickEstatePolygon );
			toolsdataEstate.SubOrHowTools.Add( childTool );

			// The tree is handed over only here, after all four top-level entries and their
			// children are filled in.
			this.plugInHost.CategoryAddTools( this.categoryToolsData );


			// register config category

			Terrain.configCategory = (Brivelin.PrilaZo.Configuration.CyConfigCategory)this.plugInHost.RegisterConfigCategory( this );


			// register object fallback properties

			this.plugInHost.RegisterBasePropertiesObject( new CyAECTerrain.BaseTerrainProperties( false ) );
			// Runs after the config category and the BaseTerrainProperties(false) fallback are
			// registered. The handler and the event are both static, so the subscription holds no
			// reference to this instance.
			Brivelin.CyCore.BaseProperties.AddingDialogPages += new Brivelin.CyGUI.Base.AddDialogPagesEventHandler( OnAddProperties );
		}

		#endregion


		#endregion


		#region Event Handling

		#region Static Event Handling

		#region Private Static Methods

		/// <summary>
		/// Each click handler here builds a new tool on every click. The tool gets the clicked
		/// view's document and active foil, a name from resources, null as fourth argument and
		/// Exclusive mode. The handler then pushes the tool onto that document's ToolStack with
		/// true.
		/// </summary>
		private static void OnClickDefaultBedPolygon( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainElementBedToolPolygon( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainElementBedToolPolygon"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Pushes a new TerrainElementPathToolPolygon named from the matching resource key.
		/// </summary>
		private static void OnClickDefaultPathPolygon( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainElementPathToolPolygon( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainElementPathToolPolygon"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Pushes a new TerrainElementPathToolSpline for the path spline how-tool.
		/// </summary>
		private static void OnClickDefaultPathSpline( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainElementPathToolSpline( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainElementPathToolSpline"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Pushes a new TerrainElementTerraceToolPolygon for the terrace polygon how-tool.
		/// </summary>
		private static void OnClickDefaultTerrace( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainElementTerraceToolPolygon( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainElementTerraceToolPolygon"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Pushes a new TerrainElementWaterToolPolygon for the water polygon how-tool.
		/// </summary>
		private static void OnClickDefaultWaterPolygon( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainElementWaterToolPolygon( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainElementWaterToolPolygon"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Pushes a new TerrainElementRiverToolPolygon for the river polygon how-tool under the
		/// water tool.
		/// </summary>
		private static void OnClickDefaultRiverPolygon( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainElementRiverToolPolygon( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainElementRiverToolPolygon"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Pushes a new TerrainElementRiverToolSpline for the river spline how-tool.
		/// </summary>
		private static void OnClickDefaultRiverSpline( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainElementRiverToolSpline( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainElementRiverToolSpline"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Wired to the hill rectangle how-tool; it builds a TerrainFormHillToolRect.
		/// </summary>
		private static void OnClickFormDemoRect( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainFormHillToolRect( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainFormHillToolRect"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Wired to the hollow rectangle how-tool; it builds a TerrainFormHollowToolRect.
		/// </summary>
		private static void OnClickFormDemoHollow( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainFormHollowToolRect( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainFormHollowToolRect"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Wired to the plateau rectangle how-tool; it builds a TerrainFormPlateauToolRect.
		/// </summary>
		private static void OnClickFormPlateauRect( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainFormPlateauToolRect( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainFormPlateauToolRect"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Wired to the bank line how-tool; it builds a TerrainFormBankToolLine.
		/// </summary>
		private static void OnClickFormBankLine( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainFormBankToolLine( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainFormBankToolLine"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Wired to the drain line how-tool; it builds a TerrainFormDrainToolLine.
		/// </summary>
		private static void OnClickFormBankLineDrain( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainFormDrainToolLine( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainFormDrainToolLine"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Wired to the slope rectangle how-tool; it builds a TerrainFormSlopeToolRect.
		/// </summary>
		private static void OnClickFormDrainRect( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainFormSlopeToolRect( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainFormSlopeToolRect"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Wired to the first contour how-tool; the tool name comes from the same
		/// TerrainContoursHow1 key as the menu entry.
		/// </summary>
		private static void OnClickHeightPoint( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainFormHeightPointToolPoint( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainContoursHow1"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Wired to the second contour how-tool; it builds a TerrainFormHeightLineToolPolygon named
		/// from TerrainContoursHow2.
		/// </summary>
		private static void OnClickHeightLine( Brivelin.CyCore.IView view, Guid identify )
		{
			Brivelin.CyCore.Tools.Tool tool = new TerrainFormHeightLineToolPolygon( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainContoursHow2"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		private static void OnClickEstatePolygon( Brivelin.CyCore.IView view, Guid identify )
		{
			// The tool name is read from the TerrainElementsHow4 key, while the menu entry uses
			// EstateHow1, so the two texts can differ.
			Brivelin.CyCore.Tools.Tool tool = new EstateToolPolygon( view.Document, view.ActiveFoil, ResourceHelper.GetString("TerrainElementsHow4"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive );
			view.Document.ToolStack.Push( tool, true );
		}


		/// <summary>
		/// Adds one property page chosen by the runtime type of dataObj. The is-tests run in order
		/// and only the first match takes effect. Because BaseTerrainProperties is tested first,
		/// any later-listed type that derives from it would get the base page. A null dataObj, or
		/// an object of an unlisted type, matches no test and adds nothing.
		/// </summary>
		private static void OnAddProperties( object dataObj, Brivelin.CyGUI.Base.AddDialogPagesEventArgs args )
		{
			if ( dataObj is CyAECTerrain.BaseTerrainProperties )
			{
				// The as-cast cannot give null here, since the is-test above has already passed.
				CyAECTerrain.BaseTerrainProperties terrainProps = dataObj as CyAECTerrain.BaseTerrainProperties;

				// Every page in this handler gets the same imgTerrain16 tree image and
				// imgTerrain32 list image.
				BaseTerrainPropertiesPage page = new BaseTerrainPropertiesPage();
				// The page is bound to the edited object before it is placed in the tree.
				page.SetDataReference( terrainProps );
				page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
				page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

				// The page nests under the parent node when the dialog supplies one; otherwise it
				// goes at the container's top level.
				if ( args.ParentPageNode != null )
					args.ParentPageNode.PageNodes.Add( page );
				else
					args.PageContainer.PageNodes.Add( page );

			}
			else if ( dataObj is CyAECTerrain.TerrainFormHillProperties )
			{
				// Hill properties get the hill page, built and placed like the base page.
				CyAECTerrain.TerrainFormHillProperties terrainProps = dataObj as CyAECTerrain.TerrainFormHillProperties;

				TerrainFormHillPropertiesPage page = new TerrainFormHillPropertiesPage();
				page.SetDataReference( terrainProps );
				page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
				page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

				if ( args.ParentPageNode != null )
					args.ParentPageNode.PageNodes.Add( page );
				else
					args.PageContainer.PageNodes.Add( page );
			}
			else if ( dataObj is CyAECTerrain.TerrainFormHollowProperties )
			{
				// Hollow properties get the hollow page.
				CyAECTerrain.TerrainFormHollowProperties terrainProps = dataObj as CyAECTerrain.TerrainFormHollowProperties;

				TerrainFormHollowPropertiesPage page = new TerrainFormHollowPropertiesPage();
				page.SetDataReference( terrainProps );
				page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
				page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

				if ( args.ParentPageNode != null )
					args.ParentPageNode.PageNodes.Add( page );
				else
					args.PageContainer.PageNodes.Add( page );
			}
			else if ( dataObj is CyAECTerrain.TerrainFormPlateauProperties )
			{
				// Plateau properties get the plateau page.
				CyAECTerrain.TerrainFormPlateauProperties terrainProps = dataObj as CyAECTerrain.TerrainFormPlateauProperties;

				TerrainFormPlateauPropertiesPage page = new TerrainFormPlateauPropertiesPage();
				page.SetDataReference( terrainProps );
				page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
				page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

				if ( args.ParentPageNode != null )
					args.ParentPageNode.PageNodes.Add( page );
				else
					args.PageContainer.PageNodes.Add( page );
			}
			else if ( dataObj is CyAECTerrain.TerrainFormBankProperties )
			{
				// Bank properties get the bank page.
				CyAECTerrain.TerrainFormBankProperties terrainProps = dataObj as CyAECTerrain.TerrainFormBankProperties;

				TerrainFormBankPropertiesPage page = new TerrainFormBankPropertiesPage();
				page.SetDataReference( terrainProps );
				page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
				page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

				if ( args.ParentPageNode != null )
					args.ParentPageNode.PageNodes.Add( page );
				else
					args.PageContainer.PageNodes.Add( page );
			}
			else if ( dataObj is CyAECTerrain.TerrainFormDrainProperties )
			{
				// Drain properties get the drain page.
				CyAECTerrain.TerrainFormDrainProperties terrainProps = dataObj as CyAECTerrain.TerrainFormDrainProperties;

				TerrainFormDrainPropertiesPage page = new TerrainFormDrainPropertiesPage();
				page.SetDataReference( terrainProps );
				page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
				page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

				if ( args.ParentPageNode != null )
					args.ParentPageNode.PageNodes.Add( page );
				else
					args.PageContainer.PageNodes.Add( page );
			}
			else if ( dataObj is CyAECTerrain.TerrainFormSlopeProperties )
			{
				// Slope properties get the slope page.
				CyAECTerrain.TerrainFormSlopeProperties terrainProps = dataObj as CyAECTerrain.TerrainFormSlopeProperties;

				TerrainFormSlopePropertiesPage page = new TerrainFormSlopePropertiesPage();
				page.SetDataReference( terrainProps );
				page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
				page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

				if ( args.ParentPageNode != null )
					args.ParentPageNode.PageNodes.Add( page );
				else
					args.PageContainer.PageNodes.Add( page );
			}
			else if ( dataObj is CyAECTerrain.TerrainFormHeightPointProperties )
			{
				// Height point properties get the height point page.
				CyAECTerrain.TerrainFormHeightPointProperties terrainProps = dataObj as CyAECTerrain.TerrainFormHeightPointProperties;

				TerrainFormHeightPointPropertiesPage page = new TerrainFormHeightPointPropertiesPage();
				page.SetDataReference( terrainProps );
				page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
				page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

				if ( args.ParentPageNode != null )
					args.ParentPageNode.PageNodes.Add( page );
				else
					args.PageContainer.PageNodes.Add( page );
			}
			else if ( dataObj is CyAECTerrain.TerrainElementBedProperties )
			{
				// Bed properties get the bed page.
				CyAECTerrain.TerrainElementBedProperties terrainProps = dataObj as CyAECTerrain.TerrainElementBedProperties;

				TerrainElementBedPropertiesPage page = new TerrainElementBedPropertiesPage();
				page.SetDataReference( terrainProps );
				page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
				page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

				if ( args.ParentPageNode != null )
					args.ParentPageNode.PageNodes.Add( page );
				else
					args.PageContainer.PageNodes.Add( page );
			}
			else if ( dataObj is CyAECTerrain.TerrainElementPathProperties )
			{
				// Path properties get the path page.
				CyAECTerrain.TerrainElementPathProperties terrainProps = dataObj as CyAECTerrain.TerrainElementPathProperties;

				TerrainElementPathPropertiesPage page = new TerrainElementPathPropertiesPage();
				page.SetDataReference( terrainProps );
				page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
				page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

				if ( args.ParentPageNode != null )
					args.ParentPageNode.PageNodes.Add( page );
				else
					args.PageContainer.PageNodes.Add( page );
			}
			else if ( dataObj is CyAECTerrain.TerrainElementTerraceProperties )
			{
				// Terrace properties get the terrace page.
				CyAECTerrain.TerrainElementTerraceProperties terrainProps = dataObj as CyAECTerrain.TerrainElementTerraceProperties;

				TerrainElementTerracePropertiesPage page = new TerrainElementTerracePropertiesPage();
				page.SetDataReference( terrainProps );
				page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
				page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

				if ( args.ParentPageNode != null )
					args.ParentPageNode.PageNodes.Add( page );
				else
					args.PageContainer.PageNodes.Add( page );
			}
			else if ( dataObj is CyAECTerrain.TerrainElementWaterProperties )
			{
				CyAECTerrain.TerrainElementWaterProperties terrainProps = dataObj as CyAECTerrain.TerrainElementWaterProperties;

				// The single water properties type serves two pages. A POLYGON Style gets the
				// water page, and any other Style value gets the river page.
				if ( terrainProps.Style == CyAECTerrain.TerrainElementWater.Style.POLYGON )
				{
					TerrainElementWaterPropertiesPage page = new TerrainElementWaterPropertiesPage();
					page.SetDataReference( terrainProps );
					page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
					page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

					if ( args.ParentPageNode != null )
						args.ParentPageNode.PageNodes.Add( page );
					else
						args.PageContainer.PageNodes.Add( page );

				}
				else
				{
					// The river page is bound to the same TerrainElementWaterProperties object the
					// water page would use.
					TerrainElementRiverPropertiesPage page = new TerrainElementRiverPropertiesPage();
					page.SetDataReference( terrainProps );
					page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
					page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

					if ( args.ParentPageNode != null )
						args.ParentPageNode.PageNodes.Add( page );
					else
						args.PageContainer.PageNodes.Add( page );
				}
			}
			else if ( dataObj is CyAECTerrain.TerrainFormHeightLineProperties )
			{
				// Height line properties get the height line page; this is the last branch, so any
				// type that matched none of the tests above adds no page.
				CyAECTerrain.TerrainFormHeightLineProperties terrainProps = dataObj as CyAECTerrain.TerrainFormHeightLineProperties;

				TerrainFormHeightLinePropertiesPage page = new TerrainFormHeightLinePropertiesPage();
				page.SetDataReference( terrainProps );
				page.TreeImage = ResourceHelper.LoadBitmap( "imgTerrain16" );
				page.ListImage = ResourceHelper.LoadBitmap( "imgTerrain32" );

				if ( args.ParentPageNode != null )
					args.ParentPageNode.PageNodes.Add( page );
				else
					args.PageContainer.PageNodes.Add( page );
			}
		}

		#endregion

		#endregion

		#endregion

		#endregion
	}
}
