/*
 * Builds the host's toolbar category of building-part tools and links each toolbar entry to the
 * drawing tool it starts. The constructor fills one static ImageList with the toolbar icons and
 * stores each icon's position in a static index field, so it must run before Initialize, which
 * reads those indices. Initialize builds a tree of ToolsData entries: the category, tool groups,
 * tool kinds attached to an element type, and shared "how" entries that carry click handlers. It
 * also registers a properties object for each element kind, adds the wall and building edit
 * entries to the modification toolbar, and subscribes to the static property-dialog event. When an
 * entry is clicked, an Eventhandler method checks the view, picks a Tool subclass from the clicked
 * tool's id and pushes it onto the document's ToolStack; EventhandlerAddingTab turns each
 * properties object it recognizes into dialog pages.
 */
namespace Brivelin.PlugIns.ConstructionalParts
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Reflection;
  using System.Resources;

  using Brivelin.CyCore;
  using Brivelin.CyCore.Tools;
  using Brivelin.CyCore.Cursors;

  using Brivelin.CyAEC;
  using Brivelin.CyAEC.Elements;
  using Brivelin.CyAEC.Elements.Layer;
  using Brivelin.CyAEC.Elements.Wall;
  using Brivelin.CyAEC.Elements.Ceiling;
  using Brivelin.CyAEC.Elements.Openings;
  using Brivelin.CyAEC.Elements.OpeningConstruction;
  using Brivelin.CyAEC.Elements.Chimney;
  using Brivelin.CyAEC.Elements.Support;
  using Brivelin.CyAEC.Elements.Floor;

  using Brivelin.CyMath;
  
  using Brivelin.PrilaZo;
  using Brivelin.PrilaZo.IO;

  using Brivelin.CyGUI.Base;

  using Brivelin.CyVisu;
  using Brivelin.CyPlugIn;

  using Brivelin.PlugIns.ConstructionalParts.Wall;
  using Brivelin.PlugIns.ConstructionalParts.OpeningConstruction;
  using Brivelin.PlugIns.ConstructionalParts.Openings;
  using Brivelin.PlugIns.ConstructionalParts.Chimney;
  using Brivelin.PlugIns.ConstructionalParts.Ceiling;
  using Brivelin.PlugIns.ConstructionalParts.Layer;
  using Brivelin.PlugIns.ConstructionalParts.Bearer;
  using Brivelin.PlugIns.ConstructionalParts.Support;
  using Brivelin.PlugIns.ConstructionalParts.Floor;
  using Brivelin.PlugIns.ConstructionalParts.Building;

  using Brivelin.CyCore.PlugIn;

  /// <summary>
  /// <para>Summary description for ConstructionalParts.
  /// </para>
  /// <para>This class contains all tools used for drawing the constructional parts of a building 
  ///			like walls, ceiling, floors, openings and some extra building parts.</para>
  /// </summary>
  public class ConstructionalParts : Brivelin.CyPlugIn.IPlugIn
  {
    #region static Attributes

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the category-Image
    /// </para>
    /// </summary>
    private static int ImageIndexConstructionalParts;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the wall-Image
    /// </para>
    /// </summary>
    private static int ImageIndexWallOuter;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the wall-Image
    /// </para>
    /// </summary>
    private static int ImageIndexWallCarryingInner;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the wall-Image
    /// </para>
    /// </summary>
    private static int ImageIndexWallNotCarryingInner;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the wall-Image
    /// </para>
    /// </summary>
    private static int ImageIndexWallLightWeight;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the wall-Image
    /// </para>
    /// </summary>
    private static int ImageIndexWallMoveable;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the wall-Image
    /// </para>
    /// </summary>
    private static int ImageIndexWallDivideRoom;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the wall-Image,
    /// which indicates a straight wall building
    /// </para>
    /// </summary>
    private static int ImageIndexWallHow1;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the wall-Image,
    /// which indicates  a open spline building
    /// </para>
    /// </summary>
    private static int ImageIndexWallHow2;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the wall-Image,
    /// which indicates a closed spline building
    /// </para>
    /// </summary>
    private static int ImageIndexWallHow3;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the wall-Image,
    /// which indicates a closed  building
    /// </para>
    /// </summary>
    private static int ImageIndexWallHow4;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the support-Image
    /// </para>
    /// </summary>
    private static int ImageIndexSupportEllipse;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the support-Image
    /// </para>
    /// </summary>
    private static int ImageIndexSupportRect;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the ceiling-Image
    /// </para>
    /// </summary>
    private static int ImageIndexCeiling;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the window-Image
    /// </para>
    /// </summary>
    private static int ImageIndexWindow;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the window-Image
    /// </para>
    /// </summary>
    private static int ImageIndexWindowConstruction;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the default wall-Image,
    /// which indicates that the wall building is independent
    /// </para>
    /// </summary>
    private static int ImageIndexDefaultHowFree;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the default wall-Image,
    /// which indicates that the wall building is rectangular
    /// </para>
    /// </summary>
    private static int ImageIndexDefaultHowRect;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the default wall-Image,
    /// which indicates that the wall building is circular
    /// </para>
    /// </summary>
    private static int ImageIndexDefaultHowCircle;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the default wall-Image,
    /// which indicates that the wall building is polygonal
    /// </para>
    /// </summary>
    private static int ImageIndexDefaultHowPolygon;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the default wall-Image,
    /// which indicates that the wall building is independent or relative
    /// </para>
    /// </summary>
    private static int ImageIndexDefaultHowRelative;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the door-Image
    /// </para>
    /// </summary>
    private static int ImageIndexDoor;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the hole-image
    /// </para>
    /// </summary>
    private static int ImageIndexHoleWall;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the hole-image
    /// </para>
    /// </summary>
    private static int ImageIndexHoleCeiling;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the cut out-image
    /// </para>
    /// </summary>
    private static int ImageIndexCutOut;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the chimney-image
    /// </para>
    /// </summary>
    private static int ImageIndexChimney;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the under beam image.
    /// </para>
    /// </summary>
    private static int ImageIndexBearerUnderBeam;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the over beam image.
    /// </para>
    /// </summary>
    private static int ImageIndexBearerUpstandBeam;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the AEC bearer to toolbar.
    /// </para>
    /// </summary>
    private static int ImageIndexBearerHow1;

    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the AEC bearer to toolbar.
    /// </para>
    /// </summary>
    private static int ImageIndexBearerHow2;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the edit image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditWall;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the extend image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditWallHow1;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the trim image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditWallHow2;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the direction image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditWallHow3;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the split image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditWallHow4;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the intersect image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditWallHow5;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the edit image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditBuilding;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the extend story image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditBuildingHow1;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the extend building image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditBuildingHow2;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the extend buildings image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditBuildingHow3;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the rotate building image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditBuildingHow4;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the rotate buildings image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditBuildingHow5;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the mirror building image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditBuildingHow6;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the move building image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditBuildingHow7;
    
    /// <summary>
    /// <para>Represents the index in toolbar.ImageList of the copy building image.
    /// </para>
    /// </summary>
    private static int ImageIndexEditBuildingHow8;
    
    #endregion static Attributes

		#region Attributes

    /// <summary>
		/// <para>Represents the name of the plug-In.
		/// </para>
		/// </summary>
    private readonly string name = ResourceHelper.GetString("PlugInName");

		/// <summary>
		/// <para>Represents the description of the plug-In.
		/// </para>
		/// </summary>
    private readonly string description = ResourceHelper.GetString("PlugInDescription");

		/// <summary>
		/// <para>Represents the author of the plug-In.
		/// </para>
		/// </summary>
    private readonly string author = ResourceHelper.GetString("PlugInAuthor");

		/// <summary>
		/// <para>Represents the version of the plug-In.
		/// </para>
		/// </summary>
    private readonly string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
    
    /// <summary>
		/// <para>Represents the ImageList of the categoryAndToolsData.
		/// </para>
		/// </summary>
    private static readonly ImageList categoryAndToolsImageList = new ImageList();

		#endregion Attributes
    
    /// <summary>
    /// <para>Represents the constructor of this plug-In. Loads the images of the category and its tools.
    /// </para>
    /// </summary>
    public ConstructionalParts()
    {
      // If any bitmap fails to load, the catch below runs and every index field from the failing
      // statement onward keeps its old value. On a first construction that value is the static
      // default 0, so those tools would show the category icon at index 0.
      try
      {
        // The transparent colour is set before any image is added because each Add call below
        // passes this colour as its mask. Magenta pixels in every bitmap therefore become
        // transparent.
        categoryAndToolsImageList.TransparentColor = System.Drawing.Color.Magenta;

        // The list and all index fields are static and shared by every instance of the plug-in.
        // Clearing first makes each construction rebuild the list from index 0, so the indices
        // stored below match the images actually held, instead of new copies being appended after
        // the old ones.
        categoryAndToolsImageList.Images.Clear();
        // ImageList.Images.Add returns the index of the image it just added. Because the list was
        // cleared, this category icon gets index 0 and each later statement gets the next number,
        // in statement order.
        ImageIndexConstructionalParts = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("ConstructionalParts.bmp"), categoryAndToolsImageList.TransparentColor);
        // wall building
        ImageIndexWallOuter = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnWallOuter"), categoryAndToolsImageList.TransparentColor);
        // The six wall-kind icons take indices 1 to 6 when every load succeeds: outer 1, carrying
        // inner 2, not carrying inner 3, light weight 4, moveable 5, divide room 6.
        ImageIndexWallCarryingInner = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnWallCarryingInner"), categoryAndToolsImageList.TransparentColor);
        ImageIndexWallNotCarryingInner = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnWallNotCarryingInner"), categoryAndToolsImageList.TransparentColor);
        ImageIndexWallLightWeight = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnWallLightWeight"), categoryAndToolsImageList.TransparentColor);
        ImageIndexWallMoveable = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnWallMoveable"), categoryAndToolsImageList.TransparentColor);
        ImageIndexWallDivideRoom = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnWallDivideRoom"), categoryAndToolsImageList.TransparentColor);        
        
        // The four wall drawing-mode icons follow at indices 7 to 10. Initialize gives them to the
        // four "how" entries that are shared by the wall kinds.
        ImageIndexWallHow1 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("WallHow1.bmp"), categoryAndToolsImageList.TransparentColor);
        ImageIndexWallHow2 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("WallHow2.bmp"), categoryAndToolsImageList.TransparentColor);
        ImageIndexWallHow3 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("WallHow3.bmp"), categoryAndToolsImageList.TransparentColor);
        ImageIndexWallHow4 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("WallHow4.bmp"), categoryAndToolsImageList.TransparentColor);

        // Support icons take 11 and 12, the ceiling 13, the window 14 and the window construction
        // 15. Initialize also reuses the elliptical support icon as the image of the whole support
        // group.
        ImageIndexSupportEllipse = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnSupportElliptical"), categoryAndToolsImageList.TransparentColor);
        ImageIndexSupportRect = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnSupportRect"), categoryAndToolsImageList.TransparentColor);
        ImageIndexCeiling = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnCeiling"), categoryAndToolsImageList.TransparentColor);
        ImageIndexWindow = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnWindow"), categoryAndToolsImageList.TransparentColor);
        ImageIndexWindowConstruction = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnWindowConstruction"), categoryAndToolsImageList.TransparentColor);
        // The DefaultHow icons (16 to 20) are shared by several groups. Initialize uses
        // DefaultHowFree for the support, chimney, window, door, hole and cut-out placement
        // entries, DefaultHowRect and DefaultHowPolygon for the ceiling and hole entries, and
        // DefaultHowCircle for holes.
        ImageIndexDefaultHowFree = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnDefaultHowFree"), categoryAndToolsImageList.TransparentColor);
        ImageIndexDefaultHowRect = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnDefaultHowRect"), categoryAndToolsImageList.TransparentColor);
        ImageIndexDefaultHowCircle = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnDefaultHowCircle"), categoryAndToolsImageList.TransparentColor);
        ImageIndexDefaultHowPolygon = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnDefaultHowPolygon"), categoryAndToolsImageList.TransparentColor);
        ImageIndexDefaultHowRelative = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnDefaultHowRelative"), categoryAndToolsImageList.TransparentColor);
        // The door, the two hole kinds, the cut-out and the chimney take indices 21 to 25 in this
        // order.
        ImageIndexDoor = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnDoor"), categoryAndToolsImageList.TransparentColor);
        ImageIndexHoleWall = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnHoleWall"), categoryAndToolsImageList.TransparentColor);
        ImageIndexHoleCeiling = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnHoleCeiling"), categoryAndToolsImageList.TransparentColor);
        ImageIndexCutOut = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnCutOut"), categoryAndToolsImageList.TransparentColor);
        ImageIndexChimney = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnChimney"), categoryAndToolsImageList.TransparentColor);

        // The bearer icons take 26 to 29. The under-beam icon also serves as the image of the
        // bearer group entry in Initialize.
        ImageIndexBearerUnderBeam = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnBearerUnderBeam"), categoryAndToolsImageList.TransparentColor);
        ImageIndexBearerUpstandBeam = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnBearerUpstandBeam"), categoryAndToolsImageList.TransparentColor);
        ImageIndexBearerHow1 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("BearerHow1"), categoryAndToolsImageList.TransparentColor);
        ImageIndexBearerHow2 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("BearerHow2"), categoryAndToolsImageList.TransparentColor);
        
        // The edit-wall icon at 30 and the edit-building icon at 36 are the group images passed to
        // ModificationToolbarAddTool. The How icons around them (31 to 35 and 37 to 44) are the
        // images of the individual edit entries.
        ImageIndexEditWall = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditWall"), categoryAndToolsImageList.TransparentColor);
        ImageIndexEditWallHow1= categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditWallHow1"), categoryAndToolsImageList.TransparentColor);
        ImageIndexEditWallHow2 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditWallHow2"), categoryAndToolsImageList.TransparentColor);
        ImageIndexEditWallHow3 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditWallHow3"), categoryAndToolsImageList.TransparentColor);
        ImageIndexEditWallHow4 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditWallHow4"), categoryAndToolsImageList.TransparentColor);
        ImageIndexEditWallHow5 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditWallHow5"), categoryAndToolsImageList.TransparentColor);    
        ImageIndexEditBuilding = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditBuilding"), categoryAndToolsImageList.TransparentColor);
        ImageIndexEditBuildingHow1 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditBuildingHow1"), categoryAndToolsImageList.TransparentColor);
        ImageIndexEditBuildingHow2 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditBuildingHow2"), categoryAndToolsImageList.TransparentColor);
        ImageIndexEditBuildingHow3 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditBuildingHow3"), categoryAndToolsImageList.TransparentColor);
        ImageIndexEditBuildingHow4 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditBuildingHow4"), categoryAndToolsImageList.TransparentColor);
        ImageIndexEditBuildingHow5 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditBuildingHow5"), categoryAndToolsImageList.TransparentColor);
        ImageIndexEditBuildingHow6 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditBuildingHow6"), categoryAndToolsImageList.TransparentColor);
        ImageIndexEditBuildingHow7 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditBuildingHow7"), categoryAndToolsImageList.TransparentColor);
        // When every load succeeds this is the last image, at index 44, so the list holds 45
        // images in total.
        ImageIndexEditBuildingHow8 = categoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnEditBuildingHow8"), categoryAndToolsImageList.TransparentColor);
      }
      catch (System.Exception exc)
      {
        // The exception is only reported, not rethrown, so the plug-in object is still created and
        // Initialize can run with a partly filled image list.
        MessageBox.Show(exc.Message);
      }
    }

    #region IPlugIn Member

    /// <summary>
    /// <para>Initializes the plug-In. All inheriting plug-Ins must override this
    /// method for customizing the start-up behavior of the plug-In.</para>
    /// </summary>
    /// <param name="plugInHost">Reference to the PlugInManager. The plug-In can use the 
    ///			interface IPlugInHost for adding menu items and context menu items.</param>
    public void Initialize(IPlugInHost plugInHost)
    {
      // The subscribed handler has an empty body and leaves CancelEventArgs.Cancel untouched, so
      // this plug-in never holds back application closing.
      plugInHost.ApplicationClosing +=new ApplicationClosingEventHandler(this.PlugInApplicationClosingEventHandler);

      #region CategoryToolsData

      // The category entry carries the plug-in itself, the shared image list and its own icon
      // index. Its CategoryTools list is filled throughout this method and is handed to the host
      // only near the end through CategoryAddTools.
      CategoryToolsData categoryToolsData = new CategoryToolsData(ResourceHelper.GetGuid("ConstructionalParts"));
      categoryToolsData.CategoryPlugIn = this;
      categoryToolsData.CategoryAndToolsImageList = ConstructionalParts.categoryAndToolsImageList;
      categoryToolsData.CategoryImageIndex = ConstructionalParts.ImageIndexConstructionalParts;
      categoryToolsData.CategoryName = ResourceHelper.GetString("CategoryName");
      // The category tooltip is the category name that was just read.
      categoryToolsData.CategoryToolTipText = categoryToolsData.CategoryName;
      categoryToolsData.CategoryTools = new ToolsDataList();
      
      // The wall group is a Simple entry with no click handler and no attached element type. It
      // only groups the six wall kinds in its SubOrHowTools list and borrows the outer-wall icon.
      ToolsData wallToolData = new ToolsData(ResourceHelper.GetGuid("WallTool"));
      wallToolData.ToolName = ResourceHelper.GetString("WallTool");
      wallToolData.ToolType = ToolsData.TypeOfTool.Simple;
      wallToolData.ToolImageIndex = ConstructionalParts.ImageIndexWallOuter;
      wallToolData.ToolTipText = wallToolData.ToolName;
      wallToolData.SubOrHowTools = new ToolsDataList();
      categoryToolsData.CategoryTools.Add(wallToolData);
      
      // Each wall kind is an Attachable entry bound to an element type plus an integer subtype
      // taken from WallType. The same type and subtype pairs are registered further below with
      // BaseWallProperties and BaseLayoutProperties.
      ToolsData wallOuterToolData = new ToolsData(ResourceHelper.GetGuid("WallOuter"));
      wallOuterToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      wallOuterToolData.ToolName = ResourceHelper.GetString("strWallOuter");
      wallOuterToolData.ToolTipText = wallOuterToolData.ToolName;
      wallOuterToolData.ToolImageIndex = ConstructionalParts.ImageIndexWallOuter;
      // AttachToBaseObjectType takes the subtype as an int, hence the enum cast. The handlers
      // later tell the kinds apart by this entry's guid, not by the subtype.
      wallOuterToolData.AttachToBaseObjectType(typeof(BaseWall), (int)WallType.Outer);
      wallToolData.SubOrHowTools.Add(wallOuterToolData);

      // The carrying inner wall follows the outer-wall pattern; only the guid key, name key, icon
      // and WallType differ.
      ToolsData wallCarryingInnerToolData = new ToolsData(ResourceHelper.GetGuid("WallCarryingInner"));
      wallCarryingInnerToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      wallCarryingInnerToolData.ToolName = ResourceHelper.GetString("strWallCarryingInner");
      wallCarryingInnerToolData.ToolTipText = wallCarryingInnerToolData.ToolName;
      wallCarryingInnerToolData.ToolImageIndex = ConstructionalParts.ImageIndexWallCarryingInner;
      wallCarryingInnerToolData.AttachToBaseObjectType(typeof(BaseWall), (int)WallType.CarryingInner);
      wallToolData.SubOrHowTools.Add(wallCarryingInnerToolData);

      ToolsData wallNotCarryingInnerToolData = new ToolsData(ResourceHelper.GetGuid("WallNotCarryingInner"));
      wallNotCarryingInnerToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      wallNotCarryingInnerToolData.ToolName = ResourceHelper.GetString("strWallNotCarryingInner");
      wallNotCarryingInnerToolData.ToolTipText = wallNotCarryingInnerToolData.ToolName;
      wallNotCarryingInnerToolData.ToolImageIndex = ConstructionalParts.ImageIndexWallNotCarryingInner;
      wallNotCarryingInnerToolData.AttachToBaseObjectType(typeof(BaseWall), (int)WallType.NotCarryingInner);
      wallToolData.SubOrHowTools.Add(wallNotCarryingInnerToolData);  

      ToolsData wallLightWeightToolData = new ToolsData(ResourceHelper.GetGuid("WallLightWeight"));
      wallLightWeightToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      wallLightWeightToolData.ToolName = ResourceHelper.GetString("strWallLightWeight");
      wallLightWeightToolData.ToolTipText = wallLightWeightToolData.ToolName;
      wallLightWeightToolData.ToolImageIndex = ConstructionalParts.ImageIndexWallLightWeight;
      wallLightWeightToolData.AttachToBaseObjectType(typeof(BaseWall), (int)WallType.LightWeight);
      wallToolData.SubOrHowTools.Add(wallLightWeightToolData);  

      ToolsData wallMoveableToolData = new ToolsData(ResourceHelper.GetGuid("WallMoveable"));
      wallMoveableToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      wallMoveableToolData.ToolName = ResourceHelper.GetString("strWallMoveable");
      wallMoveableToolData.ToolTipText = wallMoveableToolData.ToolName;
      wallMoveableToolData.ToolImageIndex = ConstructionalParts.ImageIndexWallMoveable;
      wallMoveableToolData.AttachToBaseObjectType(typeof(BaseWall), (int)WallType.Moveable);
      wallToolData.SubOrHowTools.Add(wallMoveableToolData);  

      ToolsData wallDivideRoomToolData = new ToolsData(ResourceHelper.GetGuid("WallDivideRoom"));
      wallDivideRoomToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      wallDivideRoomToolData.ToolName = ResourceHelper.GetString("strWallDivideRoom");
      wallDivideRoomToolData.ToolTipText = wallDivideRoomToolData.ToolName;
      wallDivideRoomToolData.ToolImageIndex = ConstructionalParts.ImageIndexWallDivideRoom;
      // The divide-room kind is the only wall kind attached to DivideRoomWall instead of BaseWall.
      // EventhandlerAddingTab relies on that type to give it DivideRoomWallPropertyPage and to
      // skip its layout page.
      wallDivideRoomToolData.AttachToBaseObjectType(typeof(DivideRoomWall), (int)WallType.DivideRoom);
      wallToolData.SubOrHowTools.Add(wallDivideRoomToolData);  

      // A single "how" entry object is created, and the loop below adds that same object under
      // every wall kind. The click handler therefore cannot tell the kinds apart by the entry
      // itself; it uses the guid it receives instead.
      ToolsData wallHow1ToolData = new ToolsData(ResourceHelper.GetGuid("WallHow1"));
      wallHow1ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      wallHow1ToolData.ToolName = ResourceHelper.GetString("strWallHow1");
      wallHow1ToolData.ToolTipText = wallHow1ToolData.ToolName;
      wallHow1ToolData.ToolImageIndex = ConstructionalParts.ImageIndexWallHow1;
      // EventhandlerWallHow1 compares the guid it is called with against the six wall-kind ids and
      // starts the matching sequenced wall tool.
      wallHow1ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerWallHow1);
      // The loop visits the six wall kinds in the order they were added: outer, carrying inner,
      // not carrying inner, light weight, moveable, divide room.
      foreach (ToolsData toolData in wallToolData.SubOrHowTools)
      {
        // The wall-kind entries were created without a SubOrHowTools list, so the first loop
        // creates it here. Later loops find the list already set and only append to it.
        if (toolData.SubOrHowTools == null)
        {
          toolData.SubOrHowTools = new ToolsDataList();
        }
        toolData.SubOrHowTools.Add(wallHow1ToolData);
      }

      // This second shared entry is appended after How1, so every wall kind then lists How1, How2.
      ToolsData wallHow2ToolData = new ToolsData(ResourceHelper.GetGuid("WallHow2"));
      wallHow2ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      wallHow2ToolData.ToolName = ResourceHelper.GetString("strWallHow2");
      wallHow2ToolData.ToolTipText = wallHow2ToolData.ToolName;
      wallHow2ToolData.ToolImageIndex = ConstructionalParts.ImageIndexWallHow2;
      wallHow2ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerWallHow2);
      foreach (ToolsData toolData in wallToolData.SubOrHowTools)
      {
        if (toolData.SubOrHowTools == null)
        {
          toolData.SubOrHowTools = new ToolsDataList();
        }
        toolData.SubOrHowTools.Add(wallHow2ToolData);
      }

      // The third entry starts closed wall sequences through EventhandlerWallHow3.
      ToolsData wallHow3ToolData = new ToolsData(ResourceHelper.GetGuid("WallHow3"));
      wallHow3ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      wallHow3ToolData.ToolName = ResourceHelper.GetString("strWallHow3");
      wallHow3ToolData.ToolTipText = wallHow3ToolData.ToolName;
      wallHow3ToolData.ToolImageIndex = ConstructionalParts.ImageIndexWallHow3;
      wallHow3ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerWallHow3);
      foreach (ToolsData toolData in wallToolData.SubOrHowTools)
      {
        // The divide-room kind is skipped for How3 and How4. After all four loops it lists [How1,
        // How2], while the other five kinds list [How1, How2, How3, How4], which matches
        // EventhandlerWallHow3 and EventhandlerWallHow4 having no divide-room branch.
        if (toolData.ToolID == ResourceHelper.GetGuid("WallDivideRoom"))
        {
          continue;
        }
        if (toolData.SubOrHowTools == null)
        {
          toolData.SubOrHowTools = new ToolsDataList();
        }
        toolData.SubOrHowTools.Add(wallHow3ToolData);
      }

      // The fourth entry starts closed-building drawing through EventhandlerWallHow4 and, like
      // How3, is skipped for the divide-room kind.
      ToolsData wallHow4ToolData = new ToolsData(ResourceHelper.GetGuid("WallHow4"));
      wallHow4ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      wallHow4ToolData.ToolName = ResourceHelper.GetString("strWallHow4");
      wallHow4ToolData.ToolTipText = wallHow4ToolData.ToolName;
      wallHow4ToolData.ToolImageIndex = ConstructionalParts.ImageIndexWallHow4;
      wallHow4ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerWallHow4);
      foreach (ToolsData toolData in wallToolData.SubOrHowTools)
      {
        if (toolData.ToolID == ResourceHelper.GetGuid("WallDivideRoom"))
        {
          continue;
        }
        if (toolData.SubOrHowTools == null)
        {
          toolData.SubOrHowTools = new ToolsDataList();
        }
        toolData.SubOrHowTools.Add(wallHow4ToolData);
      }
      
      // One BaseWallProperties object is registered for each of the six wall kinds, keyed by the
      // same element type and subtype used in AttachToBaseObjectType. EventhandlerAddingTab picks
      // the wall or divide-room page by the WallType they carry.
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseWall), (int)WallType.Outer, false));
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseWall), (int)WallType.CarryingInner, false));
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseWall), (int)WallType.NotCarryingInner, false));
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseWall), (int)WallType.LightWeight, false));
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseWall), (int)WallType.Moveable, false));
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(DivideRoomWall), (int)WallType.DivideRoom, false));

      // Matching layout properties objects follow for the same six kinds. EventhandlerAddingTab
      // later gives the divide-room one no page.
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.Outer, false));
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.CarryingInner, false));
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.NotCarryingInner, false));
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.LightWeight, false));
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.Moveable, false));
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(DivideRoomWall), (int)WallType.DivideRoom, false));

      // add bearer
      
      ToolsData bearerToolData = new ToolsData(ResourceHelper.GetGuid("BearerTool"));
      // The bearer group follows the wall pattern: a Simple parent, two Attachable beam kinds and
      // two shared "how" entries that select sequenced or single drawing.
      bearerToolData.ToolName = ResourceHelper.GetString("strBearerTool");
      bearerToolData.ToolType = ToolsData.TypeOfTool.Simple;
      bearerToolData.ToolImageIndex = ConstructionalParts.ImageIndexBearerUnderBeam;
      bearerToolData.ToolTipText = bearerToolData.ToolName;
      bearerToolData.SubOrHowTools = new ToolsDataList();
      categoryToolsData.CategoryTools.Add(bearerToolData);
      
      ToolsData bearerUnderBeamToolData = new ToolsData(ResourceHelper.GetGuid("BearerUnderBeam"));
      bearerUnderBeamToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      bearerUnderBeamToolData.ToolName = ResourceHelper.GetString("strBearerUnderBeam");
      // The tooltip is taken from this tool's own name.
      bearerUnderBeamToolData.ToolTipText = bearerUnderBeamToolData.ToolName;
      bearerUnderBeamToolData.ToolImageIndex = ConstructionalParts.ImageIndexBearerUnderBeam;
      // Bearers attach to BaseBearer but take their subtype from WallType. EventhandlerAddingTab
      // uses the WallType range to send bearer properties to BearerPropertiesPage.
      bearerUnderBeamToolData.AttachToBaseObjectType(typeof(BaseBearer), (int)WallType.UnderBeam);
      bearerToolData.SubOrHowTools.Add(bearerUnderBeamToolData);

      ToolsData bearerUpstandBeamToolData = new ToolsData(ResourceHelper.GetGuid("BearerUpstandBeam"));
      bearerUpstandBeamToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      bearerUpstandBeamToolData.ToolName = ResourceHelper.GetString("strBearerUpstandBeam");
      // The tooltip is taken from this tool's own name, as with the under beam.
      bearerUpstandBeamToolData.ToolTipText = bearerUpstandBeamToolData.ToolName;
      bearerUpstandBeamToolData.ToolImageIndex = ConstructionalParts.ImageIndexBearerUpstandBeam;
      bearerUpstandBeamToolData.AttachToBaseObjectType(typeof(BaseBearer), (int)WallType.UpstandBeam);
      bearerToolData.SubOrHowTools.Add(bearerUpstandBeamToolData);
      
      // As with the walls, this one entry object is added under both beam kinds, and
      // EventhandlerBearerHow1 tells them apart by guid.
      ToolsData bearerHow1ToolData = new ToolsData(ResourceHelper.GetGuid("BearerHow1"));
      bearerHow1ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      bearerHow1ToolData.ToolName = ResourceHelper.GetString("strBearerHow1");
      // The tooltip is taken from this tool's own name.
      bearerHow1ToolData.ToolTipText = bearerHow1ToolData.ToolName;
      bearerHow1ToolData.ToolImageIndex = ConstructionalParts.ImageIndexBearerHow1;
      bearerHow1ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerBearerHow1);
      // The beam-kind entries have no list yet, so the first loop creates one. After both loops
      // each beam kind lists [BearerHow1, BearerHow2].
      foreach (ToolsData toolData in bearerToolData.SubOrHowTools)
      {
        if (toolData.SubOrHowTools == null)
        {
          toolData.SubOrHowTools = new ToolsDataList();
        }
        toolData.SubOrHowTools.Add(bearerHow1ToolData);
      }

      // The second bearer entry starts single two-point beams through EventhandlerBearerHow2.
      ToolsData bearerHow2ToolData = new ToolsData(ResourceHelper.GetGuid("BearerHow2"));
      bearerHow2ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      bearerHow2ToolData.ToolName = ResourceHelper.GetString("strBearerHow2");
      bearerHow2ToolData.ToolTipText = bearerHow2ToolData.ToolName;
      bearerHow2ToolData.ToolImageIndex = ConstructionalParts.ImageIndexBearerHow2;
      bearerHow2ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerBearerHow2);
      foreach (ToolsData toolData in bearerToolData.SubOrHowTools)
      {
        if (toolData.SubOrHowTools == null)
        {
          toolData.SubOrHowTools = new ToolsDataList();
        }
        toolData.SubOrHowTools.Add(bearerHow2ToolData);
      }
      // Bearer settings reuse BaseWallProperties, but with the BaseBearer type. This is why the
      // wall branch of EventhandlerAddingTab also handles bearers.
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseBearer), (int)WallType.UnderBeam, false));
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseBearer), (int)WallType.UpstandBeam, false));

      // Bearer layout objects go to the layout branch of EventhandlerAddingTab. Since their type
      // is not BaseWall, that page gets the generic layout images.
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseBearer), (int)WallType.UnderBeam, false));
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseBearer), (int)WallType.UpstandBeam, false));

      // add ceiling

      ToolsData ceilingMultiToolData = new ToolsData(ResourceHelper.GetGuid("CeilingMultiTool"));
      // The ceiling group has a Simple parent with one Attachable child. Unlike the wall kinds,
      // the child gets its own SubOrHowTools list here, so no null check is needed when the
      // rectangle and polygon entries are added.
      ceilingMultiToolData.ToolName = ResourceHelper.GetString("strCeilingToolName");
      ceilingMultiToolData.ToolType = ToolsData.TypeOfTool.Simple;
      ceilingMultiToolData.ToolImageIndex = ConstructionalParts.ImageIndexCeiling;
      ceilingMultiToolData.ToolTipText = ceilingMultiToolData.ToolName;
      ceilingMultiToolData.SubOrHowTools = new ToolsDataList();
      categoryToolsData.CategoryTools.Add(ceilingMultiToolData);
      
      ToolsData ceilingToolData = new ToolsData(ResourceHelper.GetGuid("CeilingTool"));
      ceilingToolData.ToolName = ResourceHelper.GetString("strCeilingToolName");
      ceilingToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      ceilingToolData.ToolImageIndex = ConstructionalParts.ImageIndexCeiling;
      ceilingToolData.ToolTipText = ceilingToolData.ToolName;
      // The ceiling child shares its name key and icon with the parent group and is the only
      // ceiling kind, attached with CeilingType.Ceiling.
      ceilingToolData.AttachToBaseObjectType(typeof(BaseCeiling), (int)CeilingType.Ceiling);
      ceilingToolData.SubOrHowTools = new ToolsDataList();
      ceilingMultiToolData.SubOrHowTools.Add(ceilingToolData);
    
      ToolsData ceilingHowRectToolData = new ToolsData(ResourceHelper.GetGuid("CeilingHowRect"));
      ceilingHowRectToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      ceilingHowRectToolData.ToolName = ResourceHelper.GetString("strCeilingHowRect");
      ceilingHowRectToolData.ToolTipText = ceilingHowRectToolData.ToolName;
      ceilingHowRectToolData.ToolImageIndex = ConstructionalParts.ImageIndexDefaultHowRect;
      // EventhandlerCeilingHowRect ignores the guid, which works because the ceiling group has
      // just one kind.
      ceilingHowRectToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerCeilingHowRect);
      ceilingToolData.SubOrHowTools.Add(ceilingHowRectToolData);

      ToolsData ceilingHowPolygonToolData = new ToolsData(ResourceHelper.GetGuid("CeilingHowPolygon"));
      ceilingHowPolygonToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      ceilingHowPolygonToolData.ToolName = ResourceHelper.GetString("strCeilingHowPolygon");
      ceilingHowPolygonToolData.ToolTipText = ceilingHowPolygonToolData.ToolName;
      ceilingHowPolygonToolData.ToolImageIndex = ConstructionalParts.ImageIndexDefaultHowPolygon;
      // The polygon entry is appended after the rectangle, so the ceiling child lists [rectangle,
      // polygon].
      ceilingHowPolygonToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerCeilingHowPolygon);
      ceilingToolData.SubOrHowTools.Add(ceilingHowPolygonToolData);

      // The ceiling properties object is registered without a type argument, and a layout object
      // is registered for BaseCeiling with the ceiling subtype.
      plugInHost.RegisterBasePropertiesObject(new BaseCeilingProperties(false));
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseCeiling), (int)CeilingType.Ceiling, false));

      #region AddSupportToCategoryToolsData

      // add support
      
      ToolsData supportToolsData = new ToolsData(ResourceHelper.GetGuid("SupportTools"));
      // The support group has a Simple parent with two Attachable kinds, elliptical and
      // rectangular, both bound to BaseSupport and told apart by SupportType.
      supportToolsData.ToolName = ResourceHelper.GetString("strSupportToolName");
      supportToolsData.ToolType = ToolsData.TypeOfTool.Simple;
      supportToolsData.ToolImageIndex = ConstructionalParts.ImageIndexSupportEllipse;
      supportToolsData.ToolTipText = supportToolsData.ToolName;
      supportToolsData.SubOrHowTools = new ToolsDataList();
      categoryToolsData.CategoryTools.Add(supportToolsData);
      
      ToolsData supportEllipticalToolData = new ToolsData(ResourceHelper.GetGuid("SupportEllipticalTool"));
      supportEllipticalToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      supportEllipticalToolData.ToolName = ResourceHelper.GetString("strSupportEllipticalToolName");
      supportEllipticalToolData.ToolTipText = supportEllipticalToolData.ToolName;
      supportEllipticalToolData.ToolImageIndex = ConstructionalParts.ImageIndexSupportEllipse;
      supportEllipticalToolData.AttachToBaseObjectType(typeof(BaseSupport), (int)SupportType.Elliptical);
      supportToolsData.SubOrHowTools.Add(supportEllipticalToolData);

      ToolsData supportRectToolData = new ToolsData(ResourceHelper.GetGuid("SupportRectTool"));
      supportRectToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      supportRectToolData.ToolName = ResourceHelper.GetString("strSupportRectToolName");
      supportRectToolData.ToolTipText = supportRectToolData.ToolName;
      supportRectToolData.ToolImageIndex = ConstructionalParts.ImageIndexSupportRect;
      supportRectToolData.AttachToBaseObjectType(typeof(BaseSupport), (int)SupportType.Rect);
      supportToolsData.SubOrHowTools.Add(supportRectToolData);

      // One properties object is registered per support type. EventhandlerAddingTab uses that
      // SupportType to choose between the rectangle and ellipse page images.
      plugInHost.RegisterBasePropertiesObject(new BaseSupportProperties(SupportType.Elliptical));
      plugInHost.RegisterBasePropertiesObject(new BaseSupportProperties(SupportType.Rect));

      // One shared placement entry is added under both support kinds. EventhandlerSupportHowFree
      // then starts the elliptical or the rectangular tool depending on the guid.
      ToolsData supportHowFreeToolData = new ToolsData(ResourceHelper.GetGuid("SupportHowFree"));
      supportHowFreeToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      supportHowFreeToolData.ToolName = ResourceHelper.GetString("strSupportHowFree");
      supportHowFreeToolData.ToolTipText = supportHowFreeToolData.ToolName;
      supportHowFreeToolData.ToolImageIndex = ConstructionalParts.ImageIndexDefaultHowFree;
      supportHowFreeToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerSupportHowFree);
      // The support kinds have no list yet, so this loop creates one for each, and each ends with
      // the single placement entry.
      foreach (ToolsData toolData in supportToolsData.SubOrHowTools)
      {
        if (toolData.SubOrHowTools == null)
        {
          toolData.SubOrHowTools = new ToolsDataList();
        }
        toolData.SubOrHowTools.Add(supportHowFreeToolData);
      }
      #endregion
      // add chimney

      ToolsData chimneyToolData = new ToolsData(ResourceHelper.GetGuid("ChimneyTool"));
      // The chimney is added to the category directly as an Attachable entry, without a Simple
      // parent group. Its only "how" entry is the free-placement one below.
      chimneyToolData.ToolName = ResourceHelper.GetString("ChimneyTool");
      chimneyToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      chimneyToolData.ToolImageIndex = ConstructionalParts.ImageIndexChimney;
      // The tooltip is taken from the chimney tool's own name.
      chimneyToolData.ToolTipText = chimneyToolData.ToolName;
      // ChimneyType.Ellipticall is the subtype the chimney entry is attached with.
      chimneyToolData.AttachToBaseObjectType(typeof(BaseChimney), (int)ChimneyType.Ellipticall);
      chimneyToolData.SubOrHowTools = new ToolsDataList();
      categoryToolsData.CategoryTools.Add(chimneyToolData);
      
      ToolsData chimneyHow1ToolData = new ToolsData(ResourceHelper.GetGuid("Chimney1"));
      chimneyHow1ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      chimneyHow1ToolData.ToolName = ResourceHelper.GetString("strHowPlaceFree");
      // The tooltip is taken from the placement tool's own name.
      chimneyHow1ToolData.ToolTipText = chimneyHow1ToolData.ToolName;
      chimneyHow1ToolData.ToolImageIndex = ConstructionalParts.ImageIndexDefaultHowFree;
      // EventhandlerChimneyHow1 starts a ChimneyTool when the guid is the chimney entry's id or
      // Guid.Empty.
      chimneyHow1ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerChimneyHow1);
      chimneyToolData.SubOrHowTools.Add(chimneyHow1ToolData);

      // A single chimney properties object is registered; EventhandlerAddingTab gives it
      // ChimneyPropertiesPage.
      plugInHost.RegisterBasePropertiesObject(new BaseChimneyProperties(false));

      // add windows

      ToolsData windowToolData = new ToolsData(ResourceHelper.GetGuid("WindowTool"));
      // The window group holds two children, in this order: the window construction and the
      // default window.
      windowToolData.ToolName = ResourceHelper.GetString("strWindowToolName");
      windowToolData.ToolType = ToolsData.TypeOfTool.Simple;
      windowToolData.ToolImageIndex = ConstructionalParts.ImageIndexWindow;
      windowToolData.ToolTipText = windowToolData.ToolName;
      // The list is created with the argument 2, the number of children added below.
      windowToolData.SubOrHowTools = new ToolsDataList(2);
      categoryToolsData.CategoryTools.Add(windowToolData);
      
      ToolsData windowToolDataConstruction = new ToolsData(ResourceHelper.GetGuid("WindowToolConstruction"));
      windowToolDataConstruction.ToolName = ResourceHelper.GetString("strWindowConstructionToolName");
      windowToolDataConstruction.ToolType = ToolsData.TypeOfTool.Attachable;
      windowToolDataConstruction.ToolTipText = windowToolDataConstruction.ToolName;
      windowToolDataConstruction.ToolImageIndex = ConstructionalParts.ImageIndexWindowConstruction;
      // The construction child attaches to BaseWindowConstruction with ConstructionType.Normal,
      // and its free-placement entry checks for this child's guid.
      windowToolDataConstruction.AttachToBaseObjectType(typeof(BaseWindowConstruction), (int)ConstructionType.Normal);
      windowToolDataConstruction.SubOrHowTools = new ToolsDataList(1);
      windowToolData.SubOrHowTools.Add(windowToolDataConstruction);
      
      ToolsData windowHowConstructionFreeToolData = new ToolsData(ResourceHelper.GetGuid("WindowHowConstructionFree"));
      windowHowConstructionFreeToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      windowHowConstructionFreeToolData.ToolName = ResourceHelper.GetString("strWindowHowFree");
      windowHowConstructionFreeToolData.ToolTipText = windowHowConstructionFreeToolData.ToolName;
      windowHowConstructionFreeToolData.ToolImageIndex = ConstructionalParts.ImageIndexDefaultHowFree;
      // The free-placement entry of the construction child calls
      // EventhandlerWindowHowConstruction, which starts a WindowConstructionTool only for the
      // WindowToolConstruction guid.
      windowHowConstructionFreeToolData.ToolClickHandler += new ToolClickEventHandler(this.EventhandlerWindowHowConstruction);
      windowToolDataConstruction.SubOrHowTools.Add(windowHowConstructionFreeToolData);

      // Four properties objects describe a window construction. EventhandlerAddingTab maps them to
      // the construction page, the opening page, the top-view and section representation pages,
      // and the sill page.
      plugInHost.RegisterBasePropertiesObject(new WindowConstructionProperties());
      plugInHost.RegisterBasePropertiesObject(new BaseOpeningProperties(typeof(BaseWindowConstruction), (int)ConstructionType.Normal));
      plugInHost.RegisterBasePropertiesObject(new WindowRepresentationProperties(typeof(BaseWindowConstruction), (int)ConstructionType.Normal));
      plugInHost.RegisterBasePropertiesObject(new SillProperties(typeof(BaseWindowConstruction), (int)ConstructionType.Normal));

      // The default window child reuses the group's name key and window icon but has its own guid,
      // which EventhandlerWindowHowDefault checks.
      ToolsData windowToolDataDefault = new ToolsData(ResourceHelper.GetGuid("WindowToolDefault"));
      windowToolDataDefault.ToolName = ResourceHelper.GetString("strWindowToolName");
      windowToolDataDefault.ToolType = ToolsData.TypeOfTool.Attachable;
      windowToolDataDefault.ToolImageIndex = ConstructionalParts.ImageIndexWindow;
      windowToolDataDefault.ToolTipText = windowToolDataDefault.ToolName;
      windowToolDataDefault.AttachToBaseObjectType(typeof(BaseWindow), (int)OpeningType.Window);
      windowToolDataDefault.SubOrHowTools = new ToolsDataList(1);
      windowToolData.SubOrHowTools.Add(windowToolDataDefault);

      ToolsData windowHowFreeToolData = new ToolsData(ResourceHelper.GetGuid("WindowHowFree"));
      windowHowFreeToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      windowHowFreeToolData.ToolName = ResourceHelper.GetString("strWindowHowFree");
      windowHowFreeToolData.ToolTipText = windowHowFreeToolData.ToolName;
      windowHowFreeToolData.ToolImageIndex = ConstructionalParts.ImageIndexDefaultHowFree;
      // A second free-placement entry is created for the default window, with its own guid and
      // handler, rather than sharing the construction child's entry.
      windowHowFreeToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerWindowHowDefault);
      windowToolDataDefault.SubOrHowTools.Add(windowHowFreeToolData);

      // The default window gets the same set of four properties objects as the construction,
      // except that BaseWindowProperties takes the place of WindowConstructionProperties. The
      // BaseWindowProperties object later produces two dialog pages.
      plugInHost.RegisterBasePropertiesObject(new BaseWindowProperties());
      plugInHost.RegisterBasePropertiesObject(new BaseOpeningProperties(typeof(BaseWindow), (int)OpeningType.Window));
      plugInHost.RegisterBasePropertiesObject(new WindowRepresentationProperties(typeof(BaseWindow), (int)OpeningType.Window));
      plugInHost.RegisterBasePropertiesObject(new SillProperties(typeof(BaseWindow), (int)OpeningType.Window));

      // add door

      ToolsData doorToolData = new ToolsData(ResourceHelper.GetGuid("DoorTool"));
      // The door group has one Attachable child bound to BaseDoor with OpeningType.Door and a
      // single free-placement entry.
      doorToolData.ToolName = ResourceHelper.GetString("strDoorToolName");
      doorToolData.ToolType = ToolsData.TypeOfTool.Simple;
      doorToolData.ToolImageIndex = ConstructionalParts.ImageIndexDoor;
      doorToolData.ToolTipText = doorToolData.ToolName;
      doorToolData.SubOrHowTools = new ToolsDataList();
      categoryToolsData.CategoryTools.Add(doorToolData);
      
      ToolsData doorToolDataDefault = new ToolsData(ResourceHelper.GetGuid("DoorToolDefault"));
      doorToolDataDefault.ToolName = ResourceHelper.GetString("strDoorToolName");
      doorToolDataDefault.ToolType = ToolsData.TypeOfTool.Attachable;
      doorToolDataDefault.ToolImageIndex = ConstructionalParts.ImageIndexDoor;
      doorToolDataDefault.ToolTipText = doorToolDataDefault.ToolName;
      doorToolDataDefault.AttachToBaseObjectType(typeof(BaseDoor), (int)OpeningType.Door);
      doorToolDataDefault.SubOrHowTools = new ToolsDataList();
      doorToolData.SubOrHowTools.Add(doorToolDataDefault);

      ToolsData doorHowFreeToolData = new ToolsData(ResourceHelper.GetGuid("DoorHowFree"));
      doorHowFreeToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      doorHowFreeToolData.ToolName = ResourceHelper.GetString("strHowPlaceFree");
      doorHowFreeToolData.ToolTipText = doorHowFreeToolData.ToolName;
      doorHowFreeToolData.ToolImageIndex = ConstructionalParts.ImageIndexDefaultHowFree;
      // EventhandlerDoorHowFree starts a DoorTool only when the guid is the DoorToolDefault id.
      doorHowFreeToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerDoorHowFree);
      doorToolDataDefault.SubOrHowTools.Add(doorHowFreeToolData);

      // Three properties objects cover a door: its own settings (two pages), the opening settings
      // (one page) and the representation (two pages).
      plugInHost.RegisterBasePropertiesObject(new BaseDoorProperties());
      plugInHost.RegisterBasePropertiesObject(new BaseOpeningProperties(typeof(BaseDoor), (int)OpeningType.Door));
      plugInHost.RegisterBasePropertiesObject(new DoorRepresentationProperties());
      
      // add Hole
      ToolsData holeToolData = new ToolsData(ResourceHelper.GetGuid("HoleTools"));
      // The hole group holds two Attachable kinds, one for walls and one for ceilings. Both attach
      // to BaseHole and differ only in HoleType.
      holeToolData.ToolName = ResourceHelper.GetString("strHoleToolName");
      holeToolData.ToolType = ToolsData.TypeOfTool.Simple;
      holeToolData.ToolImageIndex = ConstructionalParts.ImageIndexHoleWall;
      holeToolData.ToolTipText = holeToolData.ToolName;
      holeToolData.SubOrHowTools = new ToolsDataList();
      categoryToolsData.CategoryTools.Add(holeToolData);
      
      ToolsData holeWallToolData = new ToolsData(ResourceHelper.GetGuid("HoleWallTool"));
      holeWallToolData.ToolName = ResourceHelper.GetString("strHoleWallToolName");
      holeWallToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      holeWallToolData.ToolImageIndex = ConstructionalParts.ImageIndexHoleWall;
      holeWallToolData.ToolTipText = holeWallToolData.ToolName;
      holeWallToolData.AttachToBaseObjectType(typeof(BaseHole), (int)HoleType.HoleWall);
      holeToolData.SubOrHowTools.Add(holeWallToolData);

      ToolsData holeCeilingToolData = new ToolsData(ResourceHelper.GetGuid("HoleCeilingTool"));
      holeCeilingToolData.ToolName = ResourceHelper.GetString("strHoleCeilingToolName");
      holeCeilingToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      holeCeilingToolData.ToolImageIndex = ConstructionalParts.ImageIndexHoleCeiling;
      holeCeilingToolData.ToolTipText = holeCeilingToolData.ToolName;
      holeCeilingToolData.AttachToBaseObjectType(typeof(BaseHole), (int)HoleType.HoleCeiling);
      holeToolData.SubOrHowTools.Add(holeCeilingToolData);

      // The four hole placement entries are only created here. The loop further down attaches
      // them, so their order of addition decides the order shown: free, rectangle, circle,
      // polygon.
      ToolsData holeHowFreeToolData = new ToolsData(ResourceHelper.GetGuid("HoleHowFree"));
      holeHowFreeToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      holeHowFreeToolData.ToolName = ResourceHelper.GetString("strHoleHowFree");
      holeHowFreeToolData.ToolTipText = holeHowFreeToolData.ToolName;
      holeHowFreeToolData.ToolImageIndex = ConstructionalParts.ImageIndexDefaultHowFree;
      // Each hole handler starts the wall variant for the HoleWallTool guid or Guid.Empty, and the
      // ceiling variant for the HoleCeilingTool guid.
      holeHowFreeToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerHoleHowFree);

      ToolsData holeHowRectToolData = new ToolsData(ResourceHelper.GetGuid("HoleHowRect"));
      holeHowRectToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      holeHowRectToolData.ToolName = ResourceHelper.GetString("strHoleHowRect");
      holeHowRectToolData.ToolTipText = holeHowRectToolData.ToolName;
      holeHowRectToolData.ToolImageIndex = ConstructionalParts.ImageIndexDefaultHowRect;
      holeHowRectToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerHoleHowRect);

      ToolsData holeHowCircle = new ToolsData(ResourceHelper.GetGuid("HoleHowCircle"));
      holeHowCircle.ToolType = ToolsData.TypeOfTool.Attachable;
      holeHowCircle.ToolName = ResourceHelper.GetString("strHoleHowCircle");
      holeHowCircle.ToolTipText = holeHowCircle.ToolName;
      holeHowCircle.ToolImageIndex = ConstructionalParts.ImageIndexDefaultHowCircle;
      holeHowCircle.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerHoleHowCircle);

      ToolsData holeHowPolygonToolData = new ToolsData(ResourceHelper.GetGuid("HoleHowPolygon"));
      holeHowPolygonToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      holeHowPolygonToolData.ToolName = ResourceHelper.GetString("strHoleHowPolygon");
      holeHowPolygonToolData.ToolTipText = holeHowPolygonToolData.ToolName;
      holeHowPolygonToolData.ToolImageIndex = ConstructionalParts.ImageIndexDefaultHowPolygon;
      holeHowPolygonToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerHoleHowPolygon);

      // Both hole kinds receive the same four entry objects in the same order, so each of the two
      // lists ends as [free, rectangle, circle, polygon].
      foreach (ToolsData toolData in holeToolData.SubOrHowTools)
      {
        if (toolData.SubOrHowTools == null)
        {
          toolData.SubOrHowTools = new ToolsDataList();
        }
        toolData.SubOrHowTools.Add(holeHowFreeToolData);
        toolData.SubOrHowTools.Add(holeHowRectToolData);
        toolData.SubOrHowTools.Add(holeHowCircle);
        toolData.SubOrHowTools.Add(holeHowPolygonToolData);
      }

      // Each hole type gets three properties objects: hole settings, opening settings and the
      // top-view representation.
      plugInHost.RegisterBasePropertiesObject(new BaseHoleProperties(HoleType.HoleWall));
      plugInHost.RegisterBasePropertiesObject(new BaseOpeningProperties(typeof(BaseHole), (int)HoleType.HoleWall));
      plugInHost.RegisterBasePropertiesObject(new HoleRepresentationProperties(HoleType.HoleWall));

      // The ceiling-hole objects mirror the wall-hole ones, with HoleType.HoleCeiling passed the
      // same way.
      plugInHost.RegisterBasePropertiesObject(new BaseHoleProperties(HoleType.HoleCeiling));
      plugInHost.RegisterBasePropertiesObject(new BaseOpeningProperties(typeof(BaseHole), (int)HoleType.HoleCeiling));
      plugInHost.RegisterBasePropertiesObject(new HoleRepresentationProperties(HoleType.HoleCeiling));

      // add cutout
      ToolsData cutOutToolData = new ToolsData(ResourceHelper.GetGuid("CutOutTool"));
      // The cut-out is added to the category directly as an Attachable entry bound to BaseCutOut
      // with CutOutType.Default, like the chimney.
      cutOutToolData.ToolName = ResourceHelper.GetString("strCutOutToolName");
      cutOutToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      cutOutToolData.ToolImageIndex = ConstructionalParts.ImageIndexCutOut;
      cutOutToolData.ToolTipText = cutOutToolData.ToolName;
      cutOutToolData.AttachToBaseObjectType(typeof(BaseCutOut), (int)CutOutType.Default);
      cutOutToolData.SubOrHowTools = new ToolsDataList();
      categoryToolsData.CategoryTools.Add(cutOutToolData);
      
      ToolsData cutOutHowFreeToolData = new ToolsData(ResourceHelper.GetGuid("CutOutHowFree"));
      cutOutHowFreeToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      cutOutHowFreeToolData.ToolName = ResourceHelper.GetString("strHowPlaceFree");
      cutOutHowFreeToolData.ToolTipText = cutOutHowFreeToolData.ToolName;
      cutOutHowFreeToolData.ToolImageIndex = ConstructionalParts.ImageIndexDefaultHowFree;
      // EventhandlerCutOutHowFree starts a CutOutTool only for the CutOutTool guid, which is this
      // entry's parent id.
      cutOutHowFreeToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerCutOutHowFree);
      cutOutToolData.SubOrHowTools.Add(cutOutHowFreeToolData);

      // Cut-outs get a settings object and a representation object, which EventhandlerAddingTab
      // maps to one page each.
      plugInHost.RegisterBasePropertiesObject(new BaseCutOutProperties());
      plugInHost.RegisterBasePropertiesObject(new CutOutRepresentationProperties());
      
      // wall-modify

      ToolsData editWallHow1ToolData = new ToolsData(ResourceHelper.GetGuid("EditWallHow1"));
      // The edit entries are stand-alone "how" entries with no parent kind. Their handlers ignore
      // the guid and always start the same tool.
      editWallHow1ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      editWallHow1ToolData.ToolName = ResourceHelper.GetString("strEditWallHowExtend");
      editWallHow1ToolData.ToolTipText = editWallHow1ToolData.ToolName;
      editWallHow1ToolData.ToolImageIndex = ConstructionalParts.ImageIndexEditWallHow1;
      editWallHow1ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerEditWallHow1);
      // Modification tools go to the host's modification toolbar, grouped under the edit-wall name
      // and using the edit-wall image; they are not added to this category.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditWallToolName"),
        ConstructionalParts.ImageIndexEditWall,
        categoryAndToolsImageList,
        editWallHow1ToolData);
  
      // The trim entry goes into the same edit-wall group, so the name key and group image match
      // the call above.
      ToolsData editWallHow2ToolData = new ToolsData(ResourceHelper.GetGuid("EditWallHow2"));
      editWallHow2ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      editWallHow2ToolData.ToolName = ResourceHelper.GetString("strEditWallHowTrim");
      editWallHow2ToolData.ToolTipText = editWallHow2ToolData.ToolName;
      editWallHow2ToolData.ToolImageIndex = ConstructionalParts.ImageIndexEditWallHow2;
      editWallHow2ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerEditWallHow2);
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditWallToolName"),
        ConstructionalParts.ImageIndexEditWall,
        categoryAndToolsImageList, 
        editWallHow2ToolData);

      // The direction entry follows the same pattern with the third edit-wall icon.
      ToolsData editWallHow3ToolData = new ToolsData(ResourceHelper.GetGuid("EditWallHow3"));
      editWallHow3ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      editWallHow3ToolData.ToolName = ResourceHelper.GetString("strEditWallHowDirection");
      editWallHow3ToolData.ToolTipText = editWallHow3ToolData.ToolName;
      editWallHow3ToolData.ToolImageIndex = ConstructionalParts.ImageIndexEditWallHow3;
      editWallHow3ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerEditWallHow3);
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditWallToolName"),
        ConstructionalParts.ImageIndexEditWall,
        categoryAndToolsImageList, 
        editWallHow3ToolData);

      // The split entry uses the fourth edit-wall icon.
      ToolsData editWallHow4ToolData = new ToolsData(ResourceHelper.GetGuid("EditWallHow4"));
      editWallHow4ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      editWallHow4ToolData.ToolName = ResourceHelper.GetString("strEditWallHowSplit");
      editWallHow4ToolData.ToolTipText = editWallHow4ToolData.ToolName;
      editWallHow4ToolData.ToolImageIndex = ConstructionalParts.ImageIndexEditWallHow4;
      editWallHow4ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerEditWallHow4);
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditWallToolName"),
        ConstructionalParts.ImageIndexEditWall,
        categoryAndToolsImageList,
        editWallHow4ToolData);

      // The intersect entry is the fifth and last edit-wall entry.
      ToolsData editWallHow5ToolData = new ToolsData(ResourceHelper.GetGuid("EditWallHow5"));
      editWallHow5ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      editWallHow5ToolData.ToolName = ResourceHelper.GetString("strEditWallHowIntersect");
      editWallHow5ToolData.ToolTipText = editWallHow5ToolData.ToolName;
      editWallHow5ToolData.ToolImageIndex = ConstructionalParts.ImageIndexEditWallHow5;
      editWallHow5ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerEditWallHow5);
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditWallToolName"),
        ConstructionalParts.ImageIndexEditWall,
        categoryAndToolsImageList,
        editWallHow5ToolData);
      
      // Building-modify
      ToolsData editBuildingHow1ToolData = new ToolsData(ResourceHelper.GetGuid("EditBuildingHow1"));
      // The eight building edit entries are grouped under the edit-building name and image. Their
      // handlers differ only in the tool class and one selection argument.
      editBuildingHow1ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      editBuildingHow1ToolData.ToolName = ResourceHelper.GetString("strEditBuildingHow1");
      editBuildingHow1ToolData.ToolTipText = editBuildingHow1ToolData.ToolName;
      editBuildingHow1ToolData.ToolImageIndex = ConstructionalParts.ImageIndexEditBuildingHow1;
      editBuildingHow1ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerEditBuildingHow1);
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        ConstructionalParts.ImageIndexEditBuilding,
        categoryAndToolsImageList,
        editBuildingHow1ToolData);
  
      // The second building entry's handler passes ChooseType.CurrentBuilding where the first
      // passes CurrentStory.
      ToolsData editBuildingHow2ToolData = new ToolsData(ResourceHelper.GetGuid("EditBuildingHow2"));
      editBuildingHow2ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      editBuildingHow2ToolData.ToolName = ResourceHelper.GetString("strEditBuildingHow2");
      editBuildingHow2ToolData.ToolTipText = editBuildingHow2ToolData.ToolName;
      editBuildingHow2ToolData.ToolImageIndex = ConstructionalParts.ImageIndexEditBuildingHow2;
      editBuildingHow2ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerEditBuildingHow2);
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        ConstructionalParts.ImageIndexEditBuilding,
        categoryAndToolsImageList,
        editBuildingHow2ToolData);

      // The third entry's handler selects ChooseType.AllBuildings.
      ToolsData editBuildingHow3ToolData = new ToolsData(ResourceHelper.GetGuid("EditBuildingHow3"));
      editBuildingHow3ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      editBuildingHow3ToolData.ToolName = ResourceHelper.GetString("strEditBuildingHow3");
      editBuildingHow3ToolData.ToolTipText = editBuildingHow3ToolData.ToolName;
      editBuildingHow3ToolData.ToolImageIndex = ConstructionalParts.ImageIndexEditBuildingHow3;
      editBuildingHow3ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerEditBuildingHow3);
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        ConstructionalParts.ImageIndexEditBuilding,
        categoryAndToolsImageList,
        editBuildingHow3ToolData);

      // Entries four and five both start a RotateBuildingTool and differ only in its final boolean
      // argument.
      ToolsData editBuildingHow4ToolData = new ToolsData(ResourceHelper.GetGuid("EditBuildingHow4"));
      editBuildingHow4ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      editBuildingHow4ToolData.ToolName = ResourceHelper.GetString("strEditBuildingHow4");
      editBuildingHow4ToolData.ToolTipText = editBuildingHow4ToolData.ToolName;
      editBuildingHow4ToolData.ToolImageIndex = ConstructionalParts.ImageIndexEditBuildingHow4;
      editBuildingHow4ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerEditBuildingHow4);
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        ConstructionalParts.ImageIndexEditBuilding,
        categoryAndToolsImageList,
        editBuildingHow4ToolData);

      ToolsData editBuildingHow5ToolData = new ToolsData(ResourceHelper.GetGuid("EditBuildingHow5"));
      editBuildingHow5ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      editBuildingHow5ToolData.ToolName = ResourceHelper.GetString("strEditBuildingHow5");
      editBuildingHow5ToolData.ToolTipText = editBuildingHow5ToolData.ToolName;
      editBuildingHow5ToolData.ToolImageIndex = ConstructionalParts.ImageIndexEditBuildingHow5;
      editBuildingHow5ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerEditBuildingHow5);
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        ConstructionalParts.ImageIndexEditBuilding,
        categoryAndToolsImageList,
        editBuildingHow5ToolData);

      // Entries six to eight start mirror, move and copy tools.
      ToolsData editBuildingHow6ToolData = new ToolsData(ResourceHelper.GetGuid("EditBuildingHow6"));
      editBuildingHow6ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      editBuildingHow6ToolData.ToolName = ResourceHelper.GetString("strEditBuildingHow6");
      editBuildingHow6ToolData.ToolTipText = editBuildingHow6ToolData.ToolName;
      editBuildingHow6ToolData.ToolImageIndex = ConstructionalParts.ImageIndexEditBuildingHow6;
      editBuildingHow6ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerEditBuildingHow6);
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        ConstructionalParts.ImageIndexEditBuilding,
        categoryAndToolsImageList,
        editBuildingHow6ToolData);

      ToolsData editBuildingHow7ToolData = new ToolsData(ResourceHelper.GetGuid("EditBuildingHow7"));
      editBuildingHow7ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      editBuildingHow7ToolData.ToolName = ResourceHelper.GetString("strEditBuildingHow7");
      editBuildingHow7ToolData.ToolTipText = editBuildingHow7ToolData.ToolName;
      editBuildingHow7ToolData.ToolImageIndex = ConstructionalParts.ImageIndexEditBuildingHow7;
      editBuildingHow7ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerEditBuildingHow7);
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        ConstructionalParts.ImageIndexEditBuilding,
        categoryAndToolsImageList,
        editBuildingHow7ToolData);

      ToolsData editBuildingHow8ToolData = new ToolsData(ResourceHelper.GetGuid("EditBuildingHow8"));
      editBuildingHow8ToolData.ToolType = ToolsData.TypeOfTool.Attachable;
      editBuildingHow8ToolData.ToolName = ResourceHelper.GetString("strEditBuildingHow8");
      editBuildingHow8ToolData.ToolTipText = editBuildingHow8ToolData.ToolName;
      editBuildingHow8ToolData.ToolImageIndex = ConstructionalParts.ImageIndexEditBuildingHow8;
      editBuildingHow8ToolData.ToolClickHandler = new ToolClickEventHandler(this.EventhandlerEditBuildingHow8);
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        ConstructionalParts.ImageIndexEditBuilding,
        categoryAndToolsImageList, 
        editBuildingHow8ToolData);

      //floor
      plugInHost.RegisterBasePropertiesObject(new BaseFloorProperties());
      // Floors get properties objects only. No floor tool entry is added to this category.
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseFloor), (int)FloorType.Floor, false));

      // The category, with its complete tool tree, is handed to the host only now, after every
      // group has been added to CategoryTools. The edit entries were already given to the host
      // above through the modification toolbar.
      plugInHost.CategoryAddTools(categoryToolsData);

      // AddingDialogPages is a static event on BaseProperties. Each call of Initialize adds one
      // more subscription, and each subscription adds its own set of pages whenever the event is
      // raised.
      BaseProperties.AddingDialogPages += new AddDialogPagesEventHandler(this.EventhandlerAddingTab);

      // For the window, door and construction file categories, the matching placement tool class
      // is stored in ToolPlaceObject.SpecializedToolTypes. The null check skips any category for
      // which the indexer yields null.
      IFileTypeCategory fileTypeCategory = IOManager.IOCategories[AECCategoryType.Windows];
      if (fileTypeCategory != null)
      {
        // The Openings namespace qualifier selects the plug-in's WindowTool class for window
        // files.
        ToolPlaceObject.SpecializedToolTypes[fileTypeCategory] = typeof(Openings.WindowTool);
      }
      fileTypeCategory = IOManager.IOCategories[AECCategoryType.Doors];
      if (fileTypeCategory != null)
      {
        ToolPlaceObject.SpecializedToolTypes[fileTypeCategory] = typeof(Openings.DoorTool);
      }
      fileTypeCategory = IOManager.IOCategories[AECCategoryType.Constructions];
      if (fileTypeCategory != null)
      {
        // Construction files map to the window construction tool of the OpeningConstruction
        // namespace.
        ToolPlaceObject.SpecializedToolTypes[fileTypeCategory] = typeof(OpeningConstruction.WindowConstructionTool);
      }
      // add options controls for some of the tools

      Brivelin.CyCore.Application.RegisterOptionsControlTool(typeof(WallTool), ResourceHelper.GetString("strWallToolDescription"));
      // Only the wall tool, the polygon ceiling tool and the polygon hole tool get options
      // controls, each described by a resource string.
      Brivelin.CyCore.Application.RegisterOptionsControlTool(typeof(CeilingToolPolygon), ResourceHelper.GetString("strCeilingToolDescription"));
      Brivelin.CyCore.Application.RegisterOptionsControlTool(typeof(Openings.HoleToolPolygon), ResourceHelper.GetString("strHoleToolPolygonDescription"));

      #endregion
    }

    #endregion

    #region Class code

    /// <summary>
    /// <para>Release all your resources here.</para>
    /// </summary>
    public void Dispose()
    {
    }

    #endregion

    #region IPlugIn properties

    /// <summary>
    /// <para>Returns the description of this plug-In.
    /// </para>
    /// </summary>
    public string Description
    {
      // The property getters only return fields filled in by field initializers when the instance
      // is created; nothing is looked up again on read.
      get
      {
        return this.description;
      }
    }

    /// <summary>
    /// <para>Returns the information about the author of this plug-In.
    /// </para>
    /// </summary>
    public string Author
    {
      get
      {
        return this.author;
      }
    }

    /// <summary>
    /// <para>Returns the name of this plug-In.
    /// </para>
    /// </summary>
    public string Name
    {
      get
      {
        return this.name;
      }
    }
    
    /// <summary>
    /// <para>Returns the version of this plug-In.
    /// </para>
    /// </summary>
    public string Version
    {
      // The version string comes from the executing assembly's name, read once during
      // construction.
      get
      {
        return this.version;
      }
    }

    #endregion

		#region Eventhandler

		/// <summary>
		/// <para>
		/// Method handles the ImageClick-Event.
		/// </para>
		/// <para>
		/// It creates an instance of class WallTool drawing sequenced walls.
		/// </para>
		/// </summary>
		/// <param name="e">The view in which the tool is started.</param>
		/// <param name="guid">The id of the selected wall tool.</param>
		private void EventhandlerWallHow1(IView e, Guid guid)
		{
      // The short-circuit order matters: IsOwnPlugInsTool rejects a null view before e.ActiveFoil
      // is read. On rejection StopTools, whose body is empty, runs and no tool is started.
      if (!IsOwnPlugInsTool(e) || !IsOwnPlugInsDocument(e.ActiveFoil))
      {
        StopTools();
        return;
      }

      // The guid names the wall kind whose "how" entry was clicked, because the same How1 entry
      // object sits under all six kinds. GetGuid is called again in each branch.
      if (guid == ResourceHelper.GetGuid("WallOuter"))
      {
        // The four wall handlers differ only in three arguments. How1 uses TwoPointsSequenced,
        // false, false; How2 uses TwoPoints, false, false; How3 uses TwoPointsSequenced, true,
        // false; How4 uses TwoPoints, false, true.
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPointsSequenced,
          WallType.Outer,
          false,
          false);

        // Each branch builds its tool and hands it to the document's ToolStack in the same way.
        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallCarryingInner"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPointsSequenced,
          WallType.CarryingInner,
          false,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallNotCarryingInner"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPointsSequenced,
          WallType.NotCarryingInner,
          false,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallLightWeight"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPointsSequenced,
          WallType.LightWeight,
          false,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallMoveable"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPointsSequenced,
          WallType.Moveable,
          false,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallDivideRoom"))
      {
        // The divide-room kind uses its own tool class, which takes no WallType and no boolean
        // arguments and is named by the strDivideRoomWall string.
        Tool tool = new DivideRoomWallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strDivideRoomWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPointsSequenced);

        e.Document.ToolStack.Push(tool, true);
      }
      else
      {
        // Any other id, including Guid.Empty, aborts all tools on the stack. The support, hole and
        // chimney handlers handle Guid.Empty differently.
        e.Document.ToolStack.AbortAllTools();
      }
		}

		/// <summary>
		/// <para>
		/// Method handles the ImageClick-Event.
		/// </para>
		/// <para>
		/// It creates an instance of class WallTool drawing single walls.
		/// </para>
		/// </summary>
		/// <param name="e">The view in which the tool is started.</param>
		/// <param name="guid">The id of the selected wall tool.</param>
		private void EventhandlerWallHow2(IView e, Guid guid)
		{
      // The guard and dispatch match EventhandlerWallHow1. Only the cursor type changes, to
      // TwoPoints, for single walls.
      if (!IsOwnPlugInsTool(e) || !IsOwnPlugInsDocument(e.ActiveFoil))
      {
        StopTools();
        return;
      }

      if (guid == ResourceHelper.GetGuid("WallOuter"))
      {
        // The arguments are the same as in How1 except for CursorType.TwoPoints.
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPoints,
          WallType.Outer,
          false,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallCarryingInner"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPoints,
          WallType.CarryingInner,
          false,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallNotCarryingInner"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPoints,
          WallType.NotCarryingInner,
          false,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallLightWeight"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPoints,
          WallType.LightWeight,
          false,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallMoveable"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPoints,
          WallType.Moveable,
          false,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallDivideRoom"))
      {
        // The divide-room tool is also offered in single mode, since Initialize adds How2 to the
        // divide-room kind.
        Tool tool = new DivideRoomWallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strDivideRoomWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPoints);

        e.Document.ToolStack.Push(tool, true);
      }
      else
      {
        e.Document.ToolStack.AbortAllTools();
      }
		}

		/// <summary>
		/// <para>
		/// Method handles the ImageClick-Event.
		/// </para>
		/// <para>
		/// It creates an instance of class WallTool drawing a closed sequence of walls.
		/// </para>
		/// </summary>
		/// <param name="e">The view in which the tool is started.</param>
		/// <param name="guid">The id of the selected wall tool.</param>
		private void EventhandlerWallHow3(IView e, Guid guid)
		{
      // The same guard as the other wall handlers is applied before any tool is built.
      if (!IsOwnPlugInsTool(e) || !IsOwnPlugInsDocument(e.ActiveFoil))
      {
        StopTools();
        return;
      }

      if (guid == ResourceHelper.GetGuid("WallOuter"))
      {
        // Closed sequences differ from How1 only in the first boolean argument, which is true
        // here.
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPointsSequenced,
          WallType.Outer,
          true,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallCarryingInner"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPointsSequenced,
          WallType.CarryingInner,
          true,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallNotCarryingInner"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPointsSequenced,
          WallType.NotCarryingInner,
          true,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallLightWeight"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPointsSequenced,
          WallType.LightWeight,
          true,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallMoveable"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPointsSequenced,
          WallType.Moveable,
          true,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else
      {
        // There is no divide-room branch, so that id ends here and aborts all tools. Initialize
        // never adds How3 to the divide-room kind.
        e.Document.ToolStack.AbortAllTools();
      }
		}

		/// <summary>
		/// <para>
		/// Method handles the ImageClick-Event.
		/// </para>
		/// <para>
		/// It creates an instance of class WallTool drawing a closed building.
		/// </para>
		/// </summary>
		/// <param name="e">The view in which the tool is started.</param>
		/// <param name="guid">The id of the selected wall tool.</param>
		private void EventhandlerWallHow4(IView e, Guid guid)
		{
      // The guard is identical to the other wall handlers.
      if (!IsOwnPlugInsTool(e) || !IsOwnPlugInsDocument(e.ActiveFoil))
      {
        StopTools();
        return;
      }

      if (guid == ResourceHelper.GetGuid("WallOuter"))
      {
        // Closed buildings use two-point cursors with the second boolean argument set to true.
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPoints,
          WallType.Outer,
          false,
          true);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallCarryingInner"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPoints,
          WallType.CarryingInner,
          false,
          true);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallNotCarryingInner"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPoints,
          WallType.NotCarryingInner,
          false,
          true);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallLightWeight"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPoints,
          WallType.LightWeight,
          false,
          true);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("WallMoveable"))
      {
        Tool tool = new WallTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPoints,
          WallType.Moveable,
          false,
          true);

        e.Document.ToolStack.Push(tool, true);
      }
      else
      {
        // As in How3, a divide-room or unknown id aborts all tools.
        e.Document.ToolStack.AbortAllTools();
      }
		}

    /// <summary>
    /// <para>
    /// Method ensures that the given view is a graphic view with a document.
    /// </para>
    /// </summary>
    /// <param name="e">The view in which the tool is started.</param>
    /// <returns>True if the check of the event data was successfull, otherwise false is returned.</returns>
    private static bool IsOwnPlugInsTool(IView e)
    {
      // The null check on e comes first so that e.Document is never read from a null view. A view
      // that has a document but is not a graphic view is also rejected.
      if (e == null || e.Document == null || !e.IsGraphicView)
      {
        return false;
      }
      return true;
    }


    /// <summary>
    /// <para>
    /// Method ensures that the active foil is from this plug-ins document.
    /// </para>
    /// </summary>
    /// <param name="foil">The active foil of the view.</param>
    /// <returns>True if the check of the event data was successfull, otherwise false is returned.</returns>
    private static bool IsOwnPlugInsDocument(BFoil foil)
    {
      // The is checks also match subclasses of the two foil types. A null foil fails both checks,
      // so this method returns true for it.
      if ((foil is BFoilInternal) || (foil is BFoilShell))
      {
        return false;
      }
      return true;
    }
    /// <summary>
    /// <para>
    /// Method is called when the clicked tool cannot be used in the current view.
    /// </para>
    /// </summary>
    private static void StopTools()
    {
    }

		/// <summary>
		/// <para>
		/// Method handles the ImageClick-Event.
		/// </para>
		/// <para>
		/// It creates an instance of class SupportEllipticalToolOnePoint or SupportRectToolOnePoint.
		/// </para>
		/// </summary>
		/// <param name="e">The view in which the tool is started.</param>
		/// <param name="guid">The id of the selected support tool.</param>
		private void EventhandlerSupportHowFree(IView e, Guid guid)
		{
      // Unlike the wall handlers, this one checks the view inline and does not test the foil type.
      // It returns quietly instead of aborting tools.
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }
			// The elliptical id starts the one-point elliptical support tool.
			if (guid == ResourceHelper.GetGuid("SupportEllipticalTool"))
			{
				Tool tool = new SupportEllipticalToolOnePoint(e.Document,
					e.ActiveFoil,
					ResourceHelper.GetString("strSupport"),
					null,
					Tool.ExclusiveMode.RunUnlimited);

				e.Document.ToolStack.Push(tool, true);
			}
      else if (guid == ResourceHelper.GetGuid("SupportRectTool"))
      {
        // The rectangular id starts the one-point rectangular tool, with the same name string and
        // run mode.
        Tool tool = new SupportRectToolOnePoint(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strSupport"),
          null,
          Tool.ExclusiveMode.RunUnlimited);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == Guid.Empty)
			{
				// A Guid.Empty id also starts the elliptical tool. Any other id starts nothing and
				// leaves the tool stack as it is.
				Tool tool = new SupportEllipticalToolOnePoint( e.Document,
					e.ActiveFoil,
					ResourceHelper.GetString("strSupport"),
					null,
					Tool.ExclusiveMode.RunUnlimited);

				e.Document.ToolStack.Push(tool, true);
			}
		}

    /// <summary>
    /// Starts a rectangle ceiling tool whatever the guid is, since the ceiling group has only one
    /// kind. It returns without effect when the view is null, not graphic or has no document.
    /// </summary>
    private void EventhandlerCeilingHowRect(IView e, System.Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      Tool tool = new CeilingToolRectangle(e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strCeiling"),
        null,
        Tool.ExclusiveMode.RunUnlimited);

      e.Document.ToolStack.Push(tool, true);
    }

    /// <summary>
    /// Starts the polygon ceiling tool, whose options control Initialize registers. It ignores the
    /// guid in the same way as the rectangle handler.
    /// </summary>
    private void EventhandlerCeilingHowPolygon(IView e, System.Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      Tool tool = new CeilingToolPolygon(e.Document,
         e.ActiveFoil,
         ResourceHelper.GetString("strCeiling"),
         null,
         Tool.ExclusiveMode.RunUnlimited);

      e.Document.ToolStack.Push(tool, true);
    }

		/// <summary>
		/// <para>
		/// Method handles the ImageClick-Event.
		/// </para>
		/// <para>
		/// It creates an instance of class WindowTool.
		/// </para>
		/// </summary>
		/// <param name="e">The view in which the tool is started.</param>
		/// <param name="guid">The id of the selected window tool.</param>
		private void EventhandlerWindowHowDefault(IView e, Guid guid)
		{
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

			// Only the default window id starts a tool; any other id is ignored without aborting
			// anything.
			if (guid == ResourceHelper.GetGuid("WindowToolDefault"))
			{
        WindowTool tool = new WindowTool(e.Document, e.ActiveFoil);
        // Unlike the tools built with name and mode arguments, this tool is created from the
        // document and foil only, and Initialize(null) is called on it before it is pushed.
        tool.Initialize(null);
				e.Document.ToolStack.Push(tool, true);
			}
		}

    /// <summary>
    /// <para>
    /// Method handles the ImageClick-Event.
    /// </para>
    /// <para>
    /// It creates an instance of class WindowConstructionTool.
    /// </para>
    /// </summary>
    /// <param name="e">The view in which the tool is started.</param>
    /// <param name="guid">The id of the selected window construction tool.</param>
    private void EventhandlerWindowHowConstruction(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      // Only the construction child's id starts the tool, which is set up through Initialize(null)
      // before the push, like the window tool.
      if (guid == ResourceHelper.GetGuid("WindowToolConstruction"))
      {
        WindowConstructionTool tool = new WindowConstructionTool(e.Document, e.ActiveFoil);
        tool.Initialize(null);
        e.Document.ToolStack.Push(tool, true);
      }
    }

		/// <summary>
		/// <para>
		/// Method handles the ImageClick-Event.
		/// </para>
		/// <para>
		/// It creates an instance of class DoorTool.
		/// </para>
		/// </summary>
		/// <param name="e">The view in which the tool is started.</param>
		/// <param name="guid">The id of the selected door tool.</param>
		private void EventhandlerDoorHowFree(IView e, Guid guid)
		{
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }
			// The door tool is created and initialized the same way as the window tool, and only
			// for the DoorToolDefault id.
			if (guid == ResourceHelper.GetGuid("DoorToolDefault"))
			{
        DoorTool tool = new DoorTool(e.Document, e.ActiveFoil);
        tool.Initialize(null);
				e.Document.ToolStack.Push(tool, true);
			}
		}

		/// <summary>
		/// <para>
		/// Method handles the ImageClick-Event.
		/// </para>
		/// <para>
		/// It creates an instance of class HoleWallTool or HoleCeilingTool.
		/// </para>
		/// </summary>
		/// <param name="e">The view in which the tool is started.</param>
		/// <param name="guid">The id of the selected hole tool.</param>
		private void EventhandlerHoleHowFree(IView e, Guid guid)
		{
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }
			// Guid.Empty is treated like the wall-hole id, so an empty id starts a wall hole.
			if (guid == ResourceHelper.GetGuid("HoleWallTool") || guid == Guid.Empty)
			{
				Tool tool = new HoleWallTool(e.Document,
					e.ActiveFoil,
					ResourceHelper.GetString("strHole"),
					null,
					Tool.ExclusiveMode.RunUnlimited);

				e.Document.ToolStack.Push(tool, true);
			}
			else if (guid == ResourceHelper.GetGuid("HoleCeilingTool"))
			{
				// The ceiling-hole id starts the ceiling variant; any other id starts nothing.
				Tool tool = new HoleCeilingTool(e.Document,
					e.ActiveFoil,
					ResourceHelper.GetString("strHole"),
					null,
					Tool.ExclusiveMode.RunUnlimited);
				
				e.Document.ToolStack.Push(tool, true);
			}
		}

    /// <summary>
    /// Starts a rectangular hole. A single tool class covers both hole kinds, and the kind is
    /// passed as the last HoleType argument, with wall holes also chosen for Guid.Empty.
    /// </summary>
    private void EventhandlerHoleHowRect(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      if (guid == ResourceHelper.GetGuid("HoleWallTool") || guid == Guid.Empty)
      {
        Tool tool = new HoleToolRectangle(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strHole"),
          null,
          Tool.ExclusiveMode.RunUnlimited, HoleType.HoleWall);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("HoleCeilingTool"))
      {
        Tool tool = new HoleToolRectangle(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strHole"),
          null,
          Tool.ExclusiveMode.RunUnlimited, HoleType.HoleCeiling);

        e.Document.ToolStack.Push(tool, true);
      }
    }

    /// <summary>
    /// Starts a circular hole, choosing between wall and ceiling in the same way as the rectangle
    /// handler.
    /// </summary>
    private void EventhandlerHoleHowCircle(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      if (guid == ResourceHelper.GetGuid("HoleWallTool") || guid == Guid.Empty)
      {
        Tool tool = new HoleToolCircle(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strHole"),
          null,
          Tool.ExclusiveMode.RunUnlimited, HoleType.HoleWall);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("HoleCeilingTool"))
      {
        Tool tool = new HoleToolCircle(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strHole"),
          null,
          Tool.ExclusiveMode.RunUnlimited, HoleType.HoleCeiling);

        e.Document.ToolStack.Push(tool, true);
      }
    }

    /// <summary>
    /// Starts a polygonal hole with the same dispatch. Initialize registers an options control for
    /// this tool class.
    /// </summary>
    private void EventhandlerHoleHowPolygon(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      if (guid == ResourceHelper.GetGuid("HoleWallTool") || guid == Guid.Empty)
      {
        Tool tool = new HoleToolPolygon(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strHole"),
          null,
          Tool.ExclusiveMode.RunUnlimited, HoleType.HoleWall);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("HoleCeilingTool"))
      {
        Tool tool = new HoleToolPolygon(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strHole"),
          null,
          Tool.ExclusiveMode.RunUnlimited, HoleType.HoleCeiling);

        e.Document.ToolStack.Push(tool, true);
      }
    }

    /// <summary>
    /// Starts a cut-out tool only for the CutOutTool id, which is the parent entry of the cut-out
    /// placement entry. Other ids are ignored.
    /// </summary>
    private void EventhandlerCutOutHowFree(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      if (guid == ResourceHelper.GetGuid("CutOutTool"))
      {
        Tool tool = new CutOutTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strCutOut"),
          null,
          Tool.ExclusiveMode.RunUnlimited);

        e.Document.ToolStack.Push(tool, true);
      }
    }

		/// <summary>
		/// <para>
		/// Method handles the ImageClick-Event.
		/// </para>
		/// <para>
		/// It creates an instance of class ChimneyTool.
		/// </para>
		/// </summary>
		/// <param name="e">The view in which the tool is started.</param>
		/// <param name="guid">The id of the selected chimney tool.</param>
		private void EventhandlerChimneyHow1(IView e, System.Guid guid)
		{
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }
			// The chimney id and Guid.Empty both build an identical ChimneyTool; any other id
			// starts nothing.
			if (guid == ResourceHelper.GetGuid("ChimneyTool"))
			{
				Tool tool = new ChimneyTool(e.Document,
					e.ActiveFoil,
					ResourceHelper.GetString("strSupport"),
					null,
					Tool.ExclusiveMode.RunUnlimited);
				
				e.Document.ToolStack.Push(tool, true);
			}
			else if (guid == System.Guid.Empty)
			{
				Tool tool = new ChimneyTool(e.Document,
					e.ActiveFoil,
					ResourceHelper.GetString("strSupport"),
					null,
					Tool.ExclusiveMode.RunUnlimited);

				e.Document.ToolStack.Push(tool, true);
			}
		}

    /// <summary>
    /// Starts a ChimneyToolRelative for any guid when the view passes the usual checks.
    /// </summary>
    private void EventhandlerChimneyHow2(IView e, System.Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      Tool tool = new ChimneyToolRelative(e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strSupport"),
        null,
        Tool.ExclusiveMode.RunUnlimited);

      e.Document.ToolStack.Push(tool, true);
    }

    /// <summary>
    /// Starts a sequenced beam of the clicked kind. The beam kind also selects the tool's name
    /// string, and BearerTool takes one boolean, passed as false.
    /// </summary>
    private void EventhandlerBearerHow1(IView e, System.Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      if (guid == ResourceHelper.GetGuid("BearerUnderBeam"))
      {
        Tool tool = new BearerTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strBearerUnderBeam"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPointsSequenced,
          WallType.UnderBeam,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("BearerUpstandBeam"))
      {
        Tool tool = new BearerTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strBearerUpstandBeam"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPointsSequenced,
          WallType.UpstandBeam,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else
      {
        // An unknown id aborts all tools, as in the wall handlers.
        e.Document.ToolStack.AbortAllTools();
      }
    }

    /// <summary>
    /// Same dispatch as EventhandlerBearerHow1, but with TwoPoints cursors for single beams.
    /// </summary>
    private void EventhandlerBearerHow2(IView e, System.Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      if (guid == ResourceHelper.GetGuid("BearerUnderBeam"))
      {
        Tool tool = new BearerTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strBearerUnderBeam"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPoints,
          WallType.UnderBeam,
          false);
        e.Document.ToolStack.Push(tool, true);
      }
      else if (guid == ResourceHelper.GetGuid("BearerUpstandBeam"))
      {
        Tool tool = new BearerTool(e.Document,
          e.ActiveFoil,
          ResourceHelper.GetString("strBearerUpstandBeam"),
          null,
          Tool.ExclusiveMode.RunUnlimited,
          WallTool.CursorType.TwoPoints,
          WallType.UpstandBeam,
          false);

        e.Document.ToolStack.Push(tool, true);
      }
      else
      {
        e.Document.ToolStack.AbortAllTools();
      }
    }
		
    /// <summary>
		/// <para>
		/// Method handles the ImageClick-Event.
		/// </para>
		/// <para>
		/// It creates an instance of class ExtendWallTool.
		/// </para>
		/// </summary>
		/// <param name="e">The view in which the tool is started.</param>
		/// <param name="guid">The id of the selected tool.</param>
		private void EventhandlerEditWallHow1(IView e, Guid guid)
		{
      // The extend tool is the only edit-wall tool given an extra boolean argument, which is true
      // here. The guid is not used.
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }
      Tool tool = new ExtendWallTool(e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strWall"),
        true);

      e.Document.ToolStack.Push(tool, true);
		}

    /// <summary>
    /// Starts the trim tool for any guid, named by the shared strWall string.
    /// </summary>
    private void EventhandlerEditWallHow2(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }
      Tool tool = new TrimWallTool(e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strWall"));

      e.Document.ToolStack.Push(tool, true);
    }

    /// <summary>
    /// Starts the direction tool for any guid, built like the trim tool.
    /// </summary>
    private void EventhandlerEditWallHow3(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }
      Tool tool = new DirectionWallTool(e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strWall"));

      e.Document.ToolStack.Push(tool, true);
    }

    /// <summary>
    /// Starts the split tool for any guid.
    /// </summary>
    private void EventhandlerEditWallHow4(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }
      Tool tool = new SplitWallTool(e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strWall"));

      e.Document.ToolStack.Push(tool, true);
    }

    /// <summary>
    /// Starts the intersect tool for any guid.
    /// </summary>
    private void EventhandlerEditWallHow5(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      Tool tool = new IntersectWallTool(e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strWall"));

      e.Document.ToolStack.Push(tool, true);
    }

    /// <summary>
    /// The building edit tools also need the view's ViewMap. The three extend handlers pass
    /// identical arguments except the final ChooseType, which is CurrentStory here.
    /// </summary>
    private void EventhandlerEditBuildingHow1(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      // The literal 5, RectType.Building and true are shared by all three extend handlers.
      Tool tool = new ExtendBuildingTool(e.ViewMap,
        e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strBuilding"),
        null,
        Tool.ExclusiveMode.RunUnlimited,
        5,
        ToolRectangle.RectType.Building,
        true,
        ExtendBuildingTool.ChooseType.CurrentStory);

      e.Document.ToolStack.Push(tool, true);  
    }

    /// <summary>
    /// The same extend tool, but with ChooseType.CurrentBuilding.
    /// </summary>
    private void EventhandlerEditBuildingHow2(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      Tool tool = new ExtendBuildingTool(e.ViewMap,
        e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strBuilding"),
        null,
        Tool.ExclusiveMode.RunUnlimited,
        5,
        ToolRectangle.RectType.Building,
        true,
        ExtendBuildingTool.ChooseType.CurrentBuilding);

      e.Document.ToolStack.Push(tool, true);  
    }

    /// <summary>
    /// The same extend tool, but with ChooseType.AllBuildings.
    /// </summary>
    private void EventhandlerEditBuildingHow3(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }
      
      Tool tool = new ExtendBuildingTool(e.ViewMap,
        e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strBuilding"),
        null,
        Tool.ExclusiveMode.RunUnlimited,
        5,
        ToolRectangle.RectType.Building,
        true,
        ExtendBuildingTool.ChooseType.AllBuildings);

      e.Document.ToolStack.Push(tool, true);  
    }

    /// <summary>
    /// Rotation with the final argument false; EventhandlerEditBuildingHow5 builds the same tool
    /// with true.
    /// </summary>
    private void EventhandlerEditBuildingHow4(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }
      Tool tool = new RotateBuildingTool(e.ViewMap,
        e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strBuilding"),
        null,
        Tool.ExclusiveMode.RunUnlimited,
        false);

      e.Document.ToolStack.Push(tool, true); 
    }

    /// <summary>
    /// Rotation with the final argument true.
    /// </summary>
    private void EventhandlerEditBuildingHow5(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }

      Tool tool = new RotateBuildingTool(e.ViewMap,
        e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strBuilding"),
        null,
        Tool.ExclusiveMode.RunUnlimited,
        true);

      e.Document.ToolStack.Push(tool, true);
    }

    /// <summary>
    /// Starts the mirror tool with its final argument false.
    /// </summary>
    private void EventhandlerEditBuildingHow6(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }
      
      Tool tool = new MirrorBuildingTool(e.ViewMap,
        e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strBuilding"),
        null,
        Tool.ExclusiveMode.RunUnlimited,
        false);

      e.Document.ToolStack.Push(tool, true);
    }

    /// <summary>
    /// Starts the move tool with its final argument true.
    /// </summary>
    private void EventhandlerEditBuildingHow7(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }
      
      Tool tool = new MoveBuildingTool(e.ViewMap,
        e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strBuilding"),
        null,
        Tool.ExclusiveMode.RunUnlimited,
        true);

      e.Document.ToolStack.Push(tool, true);
    }

    /// <summary>
    /// Starts the copy tool with its final argument false.
    /// </summary>
    private void EventhandlerEditBuildingHow8(IView e, Guid guid)
    {
      if (e == null || !e.IsGraphicView || e.Document == null)
      {
        return;
      }
      
      Tool tool = new CopyBuildingTool(e.ViewMap,
        e.Document,
        e.ActiveFoil,
        ResourceHelper.GetString("strBuilding"),
        null,
        Tool.ExclusiveMode.RunUnlimited,
        false);

      e.Document.ToolStack.Push(tool, true);
    }

    /// <summary>
    /// <para>
    /// Implements the AddDialogPagesEventHandler.
    /// </para>
    /// <para>
    /// Adds the property pages matching the given properties object to the dialog.
    /// </para>
    /// </summary>
    /// <param name="s">The properties object the pages are created for.</param>
    /// <param name="e">Event arguments.</param>
    private void EventhandlerAddingTab(object s, AddDialogPagesEventArgs e)
    {
      // The branches form one else-if chain, and is also matches subclasses. A properties object
      // therefore gets only the pages of the first type it matches, so the order of the branches
      // decides the pages shown.
      if (s is BaseLayoutProperties)
      {
        // Layout objects for the divide-room wall get no page at all; every other layout object
        // gets a layout page.
        if((s as BaseLayoutProperties).BaseObjectType != typeof(DivideRoomWall))
        {
          LayoutPropertiesPage layoutPage = new LayoutPropertiesPage(true);
          layoutPage.SetDataReference(s as CyDialogData);
          // The comparison is an exact type match. Layout objects for walls get wall images, while
          // bearers, ceilings and floors get the generic layout images.
          if ((s as BaseProperties).BaseObjectType == typeof(BaseWall))
          {
            layoutPage.TreeImage = ResourceHelper.LoadBitmap("imgWallLayout16");
            layoutPage.ListImage = ResourceHelper.LoadBitmap("imgWallLayout32");
          }
          else
          {
            layoutPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseLayout16");
            layoutPage.ListImage = ResourceHelper.LoadBitmap("imgBaseLayout32");
          }
          // Every page in this method is added under e.ParentPageNode when one is given, and
          // otherwise at the top level of e.PageContainer.
          if (e.ParentPageNode != null)
          {
            e.ParentPageNode.PageNodes.Add(layoutPage);
          }
          else
          {
            e.PageContainer.PageNodes.Add(layoutPage);
          }
        }
      }
      else if(s is BaseWallProperties)
      {
        BaseWallProperties baseWallProperties = s as BaseWallProperties;
        // Wall properties are split by WallType value. Values from Outer up to but not including
        // UnderBeam get wall pages, and every other value, UnderBeam included, gets the bearer
        // page.
        if(baseWallProperties.WallType >= WallType.Outer && baseWallProperties.WallType < WallType.UnderBeam)
        {
          // Divide-room walls, which fall inside the wall range, get their own page class instead
          // of WallPropertiesPage.
          if(baseWallProperties.WallType == WallType.DivideRoom) //DivideRoom
          {
            DivideRoomWallPropertyPage wallPage = new DivideRoomWallPropertyPage();
            wallPage.SetDataReference(baseWallProperties);
	
            wallPage.TreeImage = ResourceHelper.LoadBitmap("imgWall16");
            wallPage.ListImage = ResourceHelper.LoadBitmap("imgWall32");
            if (e.ParentPageNode != null)
            {
              e.ParentPageNode.PageNodes.Add(wallPage);
            }
            else
            {
              e.PageContainer.PageNodes.Add(wallPage);
            }
          }
          else
          {
            WallPropertiesPage wallPage = new WallPropertiesPage(true);
            wallPage.SetDataReference(baseWallProperties);
          
            wallPage.TreeImage = ResourceHelper.LoadBitmap("imgWall16");
            wallPage.ListImage = ResourceHelper.LoadBitmap("imgWall32");
            if (e.ParentPageNode != null)
            {
              e.ParentPageNode.PageNodes.Add(wallPage);
            }
            else
            {
              e.PageContainer.PageNodes.Add(wallPage);
            }
          }
        }
        else
        {
          // Bearer properties arrive here because Initialize registers them as BaseWallProperties
          // with a BaseBearer type.
          BearerPropertiesPage bearerPage = new BearerPropertiesPage();
          bearerPage.SetDataReference(baseWallProperties);
          
          bearerPage.TreeImage = ResourceHelper.LoadBitmap("imgWall16");
          bearerPage.ListImage = ResourceHelper.LoadBitmap("imgWall32");
          if (e.ParentPageNode != null)
          {
            e.ParentPageNode.PageNodes.Add(bearerPage);
          }
          else
          {
            e.PageContainer.PageNodes.Add(bearerPage);
          }
        }
      }
      else if(s is BaseSupportProperties)
      {
        BaseSupportProperties baseSupportProperties = s as BaseSupportProperties;

        SupportPropertyPage supportPage = new SupportPropertyPage();
        supportPage.SetDataReference(baseSupportProperties);

        // Only SupportType.Rect gets the rectangle images; any other support type, elliptical
        // included, gets the ellipse images.
        if(baseSupportProperties.SupportType == SupportType.Rect )//rect
        {
          supportPage.TreeImage = ResourceHelper.LoadBitmap("imgSupportRect16");
          supportPage.ListImage = ResourceHelper.LoadBitmap("imgSupportRect32");
        }
        else
        {
          supportPage.TreeImage = ResourceHelper.LoadBitmap("imgSupportEllipse16");
          supportPage.ListImage = ResourceHelper.LoadBitmap("imgSupportEllipse32");
        }
        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(supportPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(supportPage);
        }
      }
      else if(s is BaseChimneyProperties)
      {
        BaseChimneyProperties baseChimneyProperties = s as BaseChimneyProperties;

        // The chimney page gets its own 16 and 32 pixel images.
        ChimneyPropertiesPage radialPage = new ChimneyPropertiesPage();
        radialPage.SetDataReference(baseChimneyProperties);

        radialPage.TreeImage = ResourceHelper.LoadBitmap("imgChimney16");
        radialPage.ListImage = ResourceHelper.LoadBitmap("imgChimney32");
        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(radialPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(radialPage);
        }
      }
      else if(s is BaseCeilingProperties)
      {
        // The ceiling page is linked to the properties object through SetDataReference, as are all
        // pages here.
        CeilingPropertiesPage ceilingPage = new CeilingPropertiesPage();
        ceilingPage.SetDataReference(s as CyDialogData);

        ceilingPage.ListImage = ResourceHelper.LoadBitmap("imgBaseCeiling32");
        ceilingPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseCeiling16");
        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(ceilingPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(ceilingPage);
        }
      }
      else if(s is BaseOpeningProperties)
      {
        // One opening page is produced for each BaseOpeningProperties object, which Initialize
        // registers for window constructions, windows, doors and both hole types.
        OpeningPropertiesPage openingPage = new OpeningPropertiesPage(true);
        openingPage.SetDataReference(s as CyDialogData);

        openingPage.ListImage = ResourceHelper.LoadBitmap("imgBaseOpening32");
        openingPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseOpening16");
        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(openingPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(openingPage);
        }
      }
      else if(s is BaseWindowProperties)
      {
        // Window settings yield two pages, added in order: the window page, then an opening object
        // page. Both use the window images.
        WindowPropertiesPage windowPage = new WindowPropertiesPage(true);
        windowPage.SetDataReference(s as CyDialogData);

        windowPage.ListImage = ResourceHelper.LoadBitmap("imgBaseWindow32");
        windowPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseWindow16");

        OpeningObjectPage openingObjectPage = new OpeningObjectPage(true);
        openingObjectPage.SetDataReference(s as CyDialogData);

        openingObjectPage.ListImage = ResourceHelper.LoadBitmap("imgBaseWindow32");
        openingObjectPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseWindow16");

        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(windowPage);
          e.ParentPageNode.PageNodes.Add(openingObjectPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(windowPage);
          e.PageContainer.PageNodes.Add(openingObjectPage);
        }
      }
      else if(s is WindowRepresentationProperties)
      {
        // Window representation yields a top-view page followed by a section page, both linked to
        // the same properties object.
        WindowRepTopViewPage windowRepTopViewPage = new WindowRepTopViewPage(true);
        windowRepTopViewPage.SetDataReference(s as CyDialogData);
        windowRepTopViewPage.ListImage = ResourceHelper.LoadBitmap("imgWindowRepTopView32");
        windowRepTopViewPage.TreeImage = ResourceHelper.LoadBitmap("imgWindowRepTopView16");		
      
        WindowRepSectionPage windowRepSectionPage = new WindowRepSectionPage(true);
        windowRepSectionPage.SetDataReference(s as CyDialogData);
        windowRepSectionPage.ListImage = ResourceHelper.LoadBitmap("imgWindowRepSection32");
        windowRepSectionPage.TreeImage = ResourceHelper.LoadBitmap("imgWindowRepSection16");
		
        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(windowRepTopViewPage);
          e.ParentPageNode.PageNodes.Add(windowRepSectionPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(windowRepTopViewPage);
          e.PageContainer.PageNodes.Add(windowRepSectionPage);
        }
      }
      else if(s is SillProperties)
      {
        // Sill properties, registered for both window kinds, get one sill page each.
        SillPropertiesPage sillPage = new SillPropertiesPage(true);
        sillPage.SetDataReference(s as CyDialogData);

        sillPage.ListImage = ResourceHelper.LoadBitmap("imgSill32");
        sillPage.TreeImage = ResourceHelper.LoadBitmap("imgSill16");
        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(sillPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(sillPage);
        }
      }
      else if(s is WindowConstructionProperties)
      {
        // The window construction page uses the same images as the window page.
        WindowConstructionPropertiesPage windowConstructionPage = new WindowConstructionPropertiesPage(true);
        windowConstructionPage.SetDataReference(s as CyDialogData);

        windowConstructionPage.ListImage = ResourceHelper.LoadBitmap("imgBaseWindow32");
        windowConstructionPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseWindow16");
        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(windowConstructionPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(windowConstructionPage);
        }
      }
      else if(s is BaseDoorProperties)
      {
        // Door settings also yield two pages. Here the opening object page is created without the
        // true argument used in the window branch.
        DoorPropertiesPage doorPage = new DoorPropertiesPage();
        doorPage.SetDataReference(s as CyDialogData);

        doorPage.ListImage = ResourceHelper.LoadBitmap("imgBaseDoor32");
        doorPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseDoor16");

        OpeningObjectPage openingObjectPage = new OpeningObjectPage();
        openingObjectPage.SetDataReference(s as CyDialogData);

        openingObjectPage.ListImage = ResourceHelper.LoadBitmap("imgBaseDoor32");
        openingObjectPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseDoor16");

        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(doorPage);
          e.ParentPageNode.PageNodes.Add(openingObjectPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(doorPage);
          e.PageContainer.PageNodes.Add(openingObjectPage);
        }
      }
      else if(s is DoorRepresentationProperties)
      {
        // Door representation yields a top-view page followed by a section page.
        DoorRepTopViewPage doorRepTopViewPage = new DoorRepTopViewPage(true);
        doorRepTopViewPage.SetDataReference(s as CyDialogData);
        doorRepTopViewPage.ListImage = ResourceHelper.LoadBitmap("imgDoorRepTopView32");
        doorRepTopViewPage.TreeImage = ResourceHelper.LoadBitmap("imgDoorRepTopView16");
      
        DoorRepSectionPage doorRepSectionPage = new DoorRepSectionPage();
        doorRepSectionPage.SetDataReference(s as CyDialogData);
        doorRepSectionPage.ListImage = ResourceHelper.LoadBitmap("imgWindowRepSection32");
        doorRepSectionPage.TreeImage = ResourceHelper.LoadBitmap("imgWindowRepSection16");
		
        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(doorRepTopViewPage);
          e.ParentPageNode.PageNodes.Add(doorRepSectionPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(doorRepTopViewPage);
          e.PageContainer.PageNodes.Add(doorRepSectionPage);
        }
      }
      else if (s is BaseHoleProperties)
      {
        // Both hole types share one page class and one set of images.
        HolePropertiesPage holePage = new HolePropertiesPage();
        holePage.SetDataReference(s as CyDialogData);

        holePage.ListImage = ResourceHelper.LoadBitmap("imgBaseHole32");
        holePage.TreeImage = ResourceHelper.LoadBitmap("imgBaseHole16");
        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(holePage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(holePage);
        }
      }
      else if (s is HoleRepresentationProperties)
      {
        // Each hole type gets only a top-view representation page.
        HoleRepTopViewPage holeRepTopViewPage = new HoleRepTopViewPage();
        holeRepTopViewPage.SetDataReference(s as CyDialogData);
        holeRepTopViewPage.ListImage = ResourceHelper.LoadBitmap("imgHoleRepTopView32");
        holeRepTopViewPage.TreeImage = ResourceHelper.LoadBitmap("imgHoleRepTopView16");
		
        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(holeRepTopViewPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(holeRepTopViewPage);
        }
      }
      else if (s is BaseCutOutProperties)
      {
        // The cut-out settings page is built like the hole page.
        CutOutPropertiesPage cutOutPage = new CutOutPropertiesPage();
        cutOutPage.SetDataReference(s as CyDialogData);

        cutOutPage.ListImage = ResourceHelper.LoadBitmap("imgBaseCutOut32");
        cutOutPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseCutOut16");
        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(cutOutPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(cutOutPage);
        }
      }
      else if (s is CutOutRepresentationProperties)
      {
        // The cut-out representation gets a single top-view page.
        CutOutRepTopViewPage cutOutRepTopViewPage = new CutOutRepTopViewPage();
        cutOutRepTopViewPage.SetDataReference(s as CyDialogData);
        cutOutRepTopViewPage.ListImage = ResourceHelper.LoadBitmap("imgCutOutRepTopView32");
        cutOutRepTopViewPage.TreeImage = ResourceHelper.LoadBitmap("imgCutOutRepTopView16");
		
        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(cutOutRepTopViewPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(cutOutRepTopViewPage);
        }
      }
      else if(s is BaseFloorProperties)
      {
        // Floor properties get one FloorPropertiesPage linked to the object.
        FloorPropertiesPage floorPage = new FloorPropertiesPage();
        floorPage.SetDataReference(s as CyDialogData);

        floorPage.ListImage = ResourceHelper.LoadBitmap("imgFloor32");
        if (e.ParentPageNode != null)
        {
          e.ParentPageNode.PageNodes.Add(floorPage);
        }
        else
        {
          e.PageContainer.PageNodes.Add(floorPage);
        }
      }
		}
    
    /// <summary>
    /// Has an empty body, so the Cancel flag in the arguments keeps whatever value it had when the
    /// application closes.
    /// </summary>
    private void PlugInApplicationClosingEventHandler(System.ComponentModel.CancelEventArgs e)
    {
    }
  
    #endregion Eventhandler
	}
}
