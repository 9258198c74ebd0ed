/*
 * Registers a solid-modelling plug-in with its host and answers the host's licensing queries.
 * Initialize first checks the host's application GUID. It then calls LoadImageLists, which fills
 * one static ImageList and reads the static tool GUIDs, and builds a ToolsData tree: a category
 * holding a primitives folder, extrusion, rotation and sweep tools, and a subtraction folder, with
 * how-to entries whose click handlers push interactive tools onto the document's ToolStack. It
 * also registers properties objects and seven edit tools, and hooks AddDialogPages, which walks a
 * solid's CSG tree recursively to build its property pages. The licensing members call
 * SevLockApi.InitializeAccess before each trial query or key-file read.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyPlugIn;
using Brivelin.CySolid.Csg;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PlugIns.SolidConstruction.Solids;
using Brivelin.PlugIns.SolidConstruction.Tools;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;
namespace Brivelin.PlugIns.SolidConstruction
{
    /// <summary>
    /// Implements both the host's plug-in contract and its licensing contract. Per-instance state
    /// is only the four read-only strings. Images, image indices and tool IDs are static, so every
    /// instance shares them, and LoadImageLists fills them once for the life of the process.
    /// </summary>
    public class SolidConstruction : IPlugIn, ILicenseComponent
    {
        #region Private fields

        /// <summary>
        /// The three descriptive strings are read from resources once, when the instance is
        /// constructed. The matching properties below only return the stored values and do no
        /// further lookup.
        /// </summary>
        private readonly string m_Description = ResourceHelper.GetString("strPlugInDescription");
        private readonly string m_Author = ResourceHelper.GetString("strPlugInAuthor");
        private readonly string m_Name = ResourceHelper.GetString("strPlugInName");
        /// <summary>
        /// Read from the version of the assembly that holds this code and formatted by
        /// Version.ToString. It is computed once, at construction, like the resource strings above
        /// it.
        /// </summary>
        private readonly string m_Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// Passed to every SevLockApi.InitializeAccess call and returned by ApplicationID, so the
        /// licensing calls and the host's ApplicationID query use one identifier.
        /// </summary>
        private const string k_PlugInAppID = "SolidConstruction";
        /// <summary>
        /// Trial length in days. It is given to InitializeAccess, subtracted from in TrialDaysLeft
        /// and passed to SevLockApi.TrialExpired, so changing it changes all three at once.
        /// </summary>
        private const int k_NumDaysTrial = 5;
        /// <summary>
        /// One ImageList shared by the category, the modification toolbar and the AddTool calls.
        /// Every index field below is a position in this list, so an index has meaning only against
        /// it, and the list is never replaced because the field is readonly.
        /// </summary>
        private static readonly ImageList s_CategoryAndToolsImageList = new ImageList();

        /// <summary>
        /// Each index is the value returned by ImageCollection.Add in LoadImageLists, so it follows
        /// load order. Starting from an empty list, s_BoxImage is 0, s_BoxToolImage is 1,
        /// s_SphereImage is 2, s_TorusImage is 3, and so on up to s_SweepImage at 10.
        /// </summary>
        private static int s_BoxImage;
        private static int s_BoxToolImage;
        private static int s_SphereImage;
        private static int s_TorusImage;
        private static int s_ConeImage;
        private static int s_CylinderImage;
        private static int s_WedgeImage;
        private static int s_PyramidImage;
        private static int s_ExtrusionImage;
        private static int s_RotationImage;
        private static int s_SweepImage;

        /// <summary>
        /// How-to icons are shared across tools. Every rectangle how-to, including the subtraction
        /// one, shows s_HowRectImage, and every place how-to shows s_HowPlaceImage. Loaded from
        /// empty, these sit at indices 11 and 12.
        /// </summary>
        private static int s_HowRectImage;
        private static int s_HowPlaceImage;
        private static int s_HowPolygonImage;
        private static int s_HowPolylineImage;
        private static int s_HowChoosePolyImage;
        private static int s_HowChoosePathImage;

        /// <summary>
        /// s_SubBoxImage serves both the subtraction folder and the subtract-box tool. The plane
        /// images cover the plane tool and two of its three how-tos. The third how-to reuses
        /// s_HowChoosePolyImage.
        /// </summary>
        private static int s_SubBoxImage;
        private static int s_SubPlaneImage;
        private static int s_SubPlaneVertImage;
        private static int s_SubPlanePointsImage;
        
        /// <summary>
        /// s_EditImage is the group icon passed with every ModificationToolbarAddTool call. The
        /// other seven edit indices are the per-tool icons, loaded from empty at indices 22 to 28.
        /// </summary>
        private static int s_EditImage;
        private static int s_EditMergeImage;
        private static int s_EditSeparateImage;
        private static int s_EditDissolveImage;
        private static int s_EditUnionImage;
        private static int s_EditIntersectionImage;
        private static int s_EditDifferenceImage;
        private static int s_EditSplitImage;

        /// <summary>
        /// Tool IDs read from GUID resources in LoadImageLists. Initialize builds ToolsData entries
        /// from them, and GetPrimitiveTypeForToolID compares click IDs against them. Both therefore
        /// depend on LoadImageLists having run without failing before the GUID block.
        /// </summary>
        private static Guid s_BoxToolID;
        private static Guid s_SphereID;
        private static Guid s_TorusID;
        private static Guid s_ConeID;
        private static Guid s_CylinderID;
        private static Guid s_WedgeID;
        private static Guid s_PyramidID;
        /// <summary>
        /// Unlike the per-primitive IDs, s_HowRectID and s_HowPlaceID are each given to seven
        /// how-to entries, one per primitive in the solid folder. The subtraction how-tos read IDs
        /// of their own from resources instead.
        /// </summary>
        private static Guid s_HowRectID;
        private static Guid s_HowPlaceID;
        private static Guid s_ExtrusionID;
        private static Guid s_RotationID;
        private static Guid s_SweepID;
        /// <summary>
        /// s_SubtractBoxID serves both as a tool ID and as the subtract flag in StartBoxRect and
        /// StartBoxPlace. s_SubtractPlaneID is used only to construct the plane tool, and
        /// GetPrimitiveTypeForToolID maps it to None.
        /// </summary>
        private static Guid s_SubtractBoxID;
        private static Guid s_SubtractPlaneID;

        #endregion

        #region IPlugIn Members

        /// <summary>
        /// Initializes the PlugIn by registering required objects, commands, tools and events.
        /// </summary>
        /// <param name="plugInHost">A reference to the plug-in host.</param>
		public void Initialize(IPlugInHost plugInHost)
        {
            // Verify that this plug-in if being loaded by the correct application.
            if (!Brivelin.CyCore.Application.AppGuid.Equals(new Guid("{FD8E15E6-3CA1-4ACF-AE4C-49DEEC11E542}")))
            {
                // Loading stops here when the running host's application GUID differs from the one
                // this plug-in accepts, so no tools, pages or events are registered.
                throw new InvalidHostAppException();
            }

            // This must run before any ToolsData is built. Besides the images, it fills the static
            // tool GUIDs (s_BoxToolID, s_HowRectID and the others) that the constructors below
            // read.
            LoadImageLists();

            // Create a Solid Construction category.
            CategoryToolsData solidCategory = new CategoryToolsData(ResourceHelper.GetGuid("SolidConstruction"));
            solidCategory.CategoryPlugIn = this;
            // The category carries the shared static image list. Its CategoryImageIndex and every
            // ToolImageIndex set below are positions in that same list, loaded by LoadImageLists
            // just above.
            solidCategory.CategoryAndToolsImageList = s_CategoryAndToolsImageList;
            // The category icon and the solid folder icon come from separate ImageList entries,
            // even though both load "imgBox16".
            solidCategory.CategoryImageIndex = s_BoxImage;
            // The category name is localised and the tooltip reuses it. Every tool and how-to
            // below follows the same pattern, with ToolTipText copied from ToolName right after
            // the name is set.
            solidCategory.CategoryName = ResourceHelper.GetString("strCategoryName");
            solidCategory.CategoryToolTipText = solidCategory.CategoryName;

            // Top-level entries go into this list in a fixed order: the solid folder, extrusion,
            // rotation, sweep, then the subtraction folder. The edit tools are never added here.
            solidCategory.CategoryTools = new ToolsDataList();

            // Create the solid construction tool folder.
            ToolsData solidTool = new ToolsData(ResourceHelper.GetGuid("ToolSolid"));
            // The folder's ID comes from the GUID resource ToolSolid and its name from
            // strToolSolid. Folder IDs, unlike primitive IDs, are not kept in static fields,
            // because no handler compares against them.
            solidTool.ToolName = ResourceHelper.GetString("strToolSolid");
            // Folder is given only to this entry and to subtractTool. Every other entry in the
            // tree is an Activity, including the primitives that carry how-tos instead of a click
            // handler.
            solidTool.ToolType = ToolsData.TypeOfTool.Folder;
            // The folder shows the box tool's icon index, which is 1 when the list was filled from
            // empty, rather than the category's index 0. Both indices hold copies of the same
            // imgBox16 bitmap.
            solidTool.ToolImageIndex = s_BoxToolImage;
            solidTool.ToolTipText = solidTool.ToolName;
            // Built without a count. It receives seven primitives below, in this order: box, cone,
            // cylinder, sphere, torus, wedge and pyramid.
            solidTool.SubOrHowTools = new ToolsDataList();

            // The folder joins the category before it has children. The primitives are added later
            // to solidTool.SubOrHowTools, the list object the folder already holds.
            solidCategory.CategoryTools.Add(solidTool);

            // Create box tool.
            ToolsData boxTool = new ToolsData(s_BoxToolID);
            // No ToolClickHandler is set on a primitive entry itself. In this file, handlers are
            // attached only to the how-to entries beneath each primitive.
            boxTool.ToolType = ToolsData.TypeOfTool.Activity;
            boxTool.ToolName = ResourceHelper.GetString("strToolSolidBox");
            boxTool.ToolTipText = boxTool.ToolName;
            boxTool.ToolImageIndex = s_BoxToolImage;
            // The number passed to ToolsDataList matches the how-tos added beneath. It is two for
            // each solid primitive and for extrusion, one for rotation, and three for sweep and
            // for the subtraction plane.
            boxTool.SubOrHowTools = new ToolsDataList(2);
            // Links this tool to BaseSolidConstruction objects whose primitive type is Box. Each
            // primitive tool below attaches the same way with its own PrimitiveType value.
            boxTool.AttachToBaseObjectType(typeof(BaseSolidConstruction), (int)PrimitiveType.Box);

            solidTool.SubOrHowTools.Add(boxTool);

            // Register the properties dialog page for box tool.
            plugInHost.RegisterBasePropertiesObject(new SolidConstructionProperties(PrimitiveType.Box));

            // Add HowTos for box tool.
            ToolsData boxHowToRect = new ToolsData(s_HowRectID);
            boxHowToRect.ToolType = ToolsData.TypeOfTool.Activity;
            boxHowToRect.ToolName = ResourceHelper.GetString("strToolSolidHowRect");
            boxHowToRect.ToolTipText = boxHowToRect.ToolName;
            boxHowToRect.ToolImageIndex = s_HowRectImage;
            // StartBoxRect takes both the primitive and the subtract flag from the functionID it
            // is called with, through GetPrimitiveTypeForToolID. It does not take them from the
            // ToolsData the handler was attached to.
            boxHowToRect.ToolClickHandler = StartBoxRect;

            boxTool.SubOrHowTools.Add(boxHowToRect);

            // The place how-to differs from the rectangle how-to only in its ID, name, icon and
            // handler. StartBoxPlace pushes a one-point tool and no plane chooser.
            ToolsData boxHowToPlace = new ToolsData(s_HowPlaceID);
            boxHowToPlace.ToolType = ToolsData.TypeOfTool.Activity;
            boxHowToPlace.ToolName = ResourceHelper.GetString("strToolSolidHowPlace");
            boxHowToPlace.ToolTipText = boxHowToPlace.ToolName;
            boxHowToPlace.ToolImageIndex = s_HowPlaceImage;
            boxHowToPlace.ToolClickHandler = StartBoxPlace;

            boxTool.SubOrHowTools.Add(boxHowToPlace);

            // Create cone tool.
            ToolsData coneTool = new ToolsData(s_ConeID);
            // The cone block repeats the box block step for step. It has the same two how-tos,
            // handlers and properties registration, and differs only in ID, name key, icon index
            // and PrimitiveType.
            coneTool.ToolType = ToolsData.TypeOfTool.Activity;
            coneTool.ToolName = ResourceHelper.GetString("strToolSolidCone");
            coneTool.ToolTipText = coneTool.ToolName;
            coneTool.ToolImageIndex = s_ConeImage;
            coneTool.SubOrHowTools = new ToolsDataList(2);
            // The PrimitiveType given here is the same one the SolidConstructionProperties
            // registration below is built with. This keeps the tool and its properties page on one
            // primitive.
            coneTool.AttachToBaseObjectType(typeof(BaseSolidConstruction), (int)PrimitiveType.Cone);

            solidTool.SubOrHowTools.Add(coneTool);

            // Register the properties dialog page for cone tool.
            plugInHost.RegisterBasePropertiesObject(new SolidConstructionProperties(PrimitiveType.Cone));

            // Add HowTos for cone tool.
            ToolsData coneHowToRect = new ToolsData(s_HowRectID);
            coneHowToRect.ToolType = ToolsData.TypeOfTool.Activity;
            coneHowToRect.ToolName = ResourceHelper.GetString("strToolSolidHowRect");
            coneHowToRect.ToolTipText = coneHowToRect.ToolName;
            coneHowToRect.ToolImageIndex = s_HowRectImage;
            // The cone's rectangle how-to uses s_HowRectID, the same ID as the box's, so the two
            // entries differ only in their parent in the tree.
            coneHowToRect.ToolClickHandler = StartBoxRect;

            coneTool.SubOrHowTools.Add(coneHowToRect);

            ToolsData coneHowToPlace = new ToolsData(s_HowPlaceID);
            coneHowToPlace.ToolType = ToolsData.TypeOfTool.Activity;
            coneHowToPlace.ToolName = ResourceHelper.GetString("strToolSolidHowPlace");
            coneHowToPlace.ToolTipText = coneHowToPlace.ToolName;
            coneHowToPlace.ToolImageIndex = s_HowPlaceImage;
            coneHowToPlace.ToolClickHandler = StartBoxPlace;

            coneTool.SubOrHowTools.Add(coneHowToPlace);

            // Create cylinder tool.
            ToolsData cylinderTool = new ToolsData(s_CylinderID);
            // Cylinder, sphere, torus, wedge and pyramid repeat the cone block exactly, changing
            // only the ID field, the name key, the icon index and the PrimitiveType.
            cylinderTool.ToolType = ToolsData.TypeOfTool.Activity;
            cylinderTool.ToolName = ResourceHelper.GetString("strToolSolidCylinder");
            cylinderTool.ToolTipText = cylinderTool.ToolName;
            cylinderTool.ToolImageIndex = s_CylinderImage;
            cylinderTool.SubOrHowTools = new ToolsDataList(2);
            cylinderTool.AttachToBaseObjectType(typeof(BaseSolidConstruction), (int)PrimitiveType.Cylinder);

            solidTool.SubOrHowTools.Add(cylinderTool);

            // Register the properties dialog page for cylinder tool.
            plugInHost.RegisterBasePropertiesObject(new SolidConstructionProperties(PrimitiveType.Cylinder));

            // Add HowTos for cylinder tool.
            ToolsData cylinderHowToRect = new ToolsData(s_HowRectID);
            cylinderHowToRect.ToolType = ToolsData.TypeOfTool.Activity;
            cylinderHowToRect.ToolName = ResourceHelper.GetString("strToolSolidHowRect");
            cylinderHowToRect.ToolTipText = cylinderHowToRect.ToolName;
            cylinderHowToRect.ToolImageIndex = s_HowRectImage;
            cylinderHowToRect.ToolClickHandler = StartBoxRect;

            cylinderTool.SubOrHowTools.Add(cylinderHowToRect);

            ToolsData cylinderHowToPlace = new ToolsData(s_HowPlaceID);
            cylinderHowToPlace.ToolType = ToolsData.TypeOfTool.Activity;
            cylinderHowToPlace.ToolName = ResourceHelper.GetString("strToolSolidHowPlace");
            cylinderHowToPlace.ToolTipText = cylinderHowToPlace.ToolName;
            cylinderHowToPlace.ToolImageIndex = s_HowPlaceImage;
            cylinderHowToPlace.ToolClickHandler = StartBoxPlace;

            cylinderTool.SubOrHowTools.Add(cylinderHowToPlace);

            // Create sphere tool.
            ToolsData sphereTool = new ToolsData(s_SphereID);
            // Sphere shows s_SphereImage, which is index 2 when the list was filled from empty,
            // and attaches with PrimitiveType.Sphere.
            sphereTool.ToolType = ToolsData.TypeOfTool.Activity;
            sphereTool.ToolName = ResourceHelper.GetString("strToolSolidSphere");
            sphereTool.ToolTipText = sphereTool.ToolName;
            sphereTool.ToolImageIndex = s_SphereImage;
            sphereTool.SubOrHowTools = new ToolsDataList(2);
            sphereTool.AttachToBaseObjectType(typeof(BaseSolidConstruction), (int)PrimitiveType.Sphere);

            solidTool.SubOrHowTools.Add(sphereTool);

            // Register the properties dialog page for sphere tool.
            plugInHost.RegisterBasePropertiesObject(new SolidConstructionProperties(PrimitiveType.Sphere));

            // Add HowTos for sphere tool.
            ToolsData sphereHowToRect = new ToolsData(s_HowRectID);
            sphereHowToRect.ToolType = ToolsData.TypeOfTool.Activity;
            sphereHowToRect.ToolName = ResourceHelper.GetString("strToolSolidHowRect");
            sphereHowToRect.ToolTipText = sphereHowToRect.ToolName;
            sphereHowToRect.ToolImageIndex = s_HowRectImage;
            sphereHowToRect.ToolClickHandler = StartBoxRect;

            sphereTool.SubOrHowTools.Add(sphereHowToRect);

            ToolsData sphereHowToPlace = new ToolsData(s_HowPlaceID);
            sphereHowToPlace.ToolType = ToolsData.TypeOfTool.Activity;
            sphereHowToPlace.ToolName = ResourceHelper.GetString("strToolSolidHowPlace");
            sphereHowToPlace.ToolTipText = sphereHowToPlace.ToolName;
            sphereHowToPlace.ToolImageIndex = s_HowPlaceImage;
            sphereHowToPlace.ToolClickHandler = StartBoxPlace;

            sphereTool.SubOrHowTools.Add(sphereHowToPlace);

            // Create torus tool.
            ToolsData torusTool = new ToolsData(s_TorusID);
            // Torus shows index 3 under the same load order. Its two how-tos are set up exactly
            // like the box's.
            torusTool.ToolType = ToolsData.TypeOfTool.Activity;
            torusTool.ToolName = ResourceHelper.GetString("strToolSolidTorus");
            torusTool.ToolTipText = torusTool.ToolName;
            torusTool.ToolImageIndex = s_TorusImage;
            torusTool.SubOrHowTools = new ToolsDataList(2);
            torusTool.AttachToBaseObjectType(typeof(BaseSolidConstruction), (int)PrimitiveType.Torus);

            solidTool.SubOrHowTools.Add(torusTool);

            // Register the properties dialog page for torus tool.
            plugInHost.RegisterBasePropertiesObject(new SolidConstructionProperties(PrimitiveType.Torus));

            // Add HowTos for torus tool.
            ToolsData torusHowToRect = new ToolsData(s_HowRectID);
            torusHowToRect.ToolType = ToolsData.TypeOfTool.Activity;
            torusHowToRect.ToolName = ResourceHelper.GetString("strToolSolidHowRect");
            torusHowToRect.ToolTipText = torusHowToRect.ToolName;
            torusHowToRect.ToolImageIndex = s_HowRectImage;
            torusHowToRect.ToolClickHandler = StartBoxRect;

            torusTool.SubOrHowTools.Add(torusHowToRect);

            ToolsData torusHowToPlace = new ToolsData(s_HowPlaceID);
            torusHowToPlace.ToolType = ToolsData.TypeOfTool.Activity;
            torusHowToPlace.ToolName = ResourceHelper.GetString("strToolSolidHowPlace");
            torusHowToPlace.ToolTipText = torusHowToPlace.ToolName;
            torusHowToPlace.ToolImageIndex = s_HowPlaceImage;
            torusHowToPlace.ToolClickHandler = StartBoxPlace;

            torusTool.SubOrHowTools.Add(torusHowToPlace);

            // Create wedge tool.
            ToolsData wedgeTool = new ToolsData(s_WedgeID);
            // Wedge and pyramid images are loaded right after cylinder, so from empty their
            // indices are 6 and 7, even though torus and sphere are registered before them.
            wedgeTool.ToolType = ToolsData.TypeOfTool.Activity;
            wedgeTool.ToolName = ResourceHelper.GetString("strToolSolidWedge");
            wedgeTool.ToolTipText = wedgeTool.ToolName;
            wedgeTool.ToolImageIndex = s_WedgeImage;
            wedgeTool.SubOrHowTools = new ToolsDataList(2);
            wedgeTool.AttachToBaseObjectType(typeof(BaseSolidConstruction), (int)PrimitiveType.Wedge);

            solidTool.SubOrHowTools.Add(wedgeTool);

            // Register the properties dialog page for wedge tool.
            plugInHost.RegisterBasePropertiesObject(new SolidConstructionProperties(PrimitiveType.Wedge));

            // Add HowTos for wedge tool.
            ToolsData wedgeHowToRect = new ToolsData(s_HowRectID);
            wedgeHowToRect.ToolType = ToolsData.TypeOfTool.Activity;
            wedgeHowToRect.ToolName = ResourceHelper.GetString("strToolSolidHowRect");
            wedgeHowToRect.ToolTipText = wedgeHowToRect.ToolName;
            wedgeHowToRect.ToolImageIndex = s_HowRectImage;
            wedgeHowToRect.ToolClickHandler = StartBoxRect;

            wedgeTool.SubOrHowTools.Add(wedgeHowToRect);

            ToolsData wedgeHowToPlace = new ToolsData(s_HowPlaceID);
            wedgeHowToPlace.ToolType = ToolsData.TypeOfTool.Activity;
            wedgeHowToPlace.ToolName = ResourceHelper.GetString("strToolSolidHowPlace");
            wedgeHowToPlace.ToolTipText = wedgeHowToPlace.ToolName;
            wedgeHowToPlace.ToolImageIndex = s_HowPlaceImage;
            wedgeHowToPlace.ToolClickHandler = StartBoxPlace;

            wedgeTool.SubOrHowTools.Add(wedgeHowToPlace);

            // Create pyramid tool.
            ToolsData pyramidTool = new ToolsData(s_PyramidID);
            pyramidTool.ToolType = ToolsData.TypeOfTool.Activity;
            pyramidTool.ToolName = ResourceHelper.GetString("strToolSolidPyramid");
            pyramidTool.ToolTipText = pyramidTool.ToolName;
            pyramidTool.ToolImageIndex = s_PyramidImage;
            pyramidTool.SubOrHowTools = new ToolsDataList(2);
            pyramidTool.AttachToBaseObjectType(typeof(BaseSolidConstruction), (int)PrimitiveType.Pyramid);

            solidTool.SubOrHowTools.Add(pyramidTool);

            // Register the properties dialog page for pyramid tool.
            plugInHost.RegisterBasePropertiesObject(new SolidConstructionProperties(PrimitiveType.Pyramid));

            // Add HowTos for pyramid tool.
            ToolsData pyramidHowToRect = new ToolsData(s_HowRectID);
            pyramidHowToRect.ToolType = ToolsData.TypeOfTool.Activity;
            pyramidHowToRect.ToolName = ResourceHelper.GetString("strToolSolidHowRect");
            pyramidHowToRect.ToolTipText = pyramidHowToRect.ToolName;
            pyramidHowToRect.ToolImageIndex = s_HowRectImage;
            pyramidHowToRect.ToolClickHandler = StartBoxRect;

            pyramidTool.SubOrHowTools.Add(pyramidHowToRect);

            ToolsData pyramidHowToPlace = new ToolsData(s_HowPlaceID);
            pyramidHowToPlace.ToolType = ToolsData.TypeOfTool.Activity;
            pyramidHowToPlace.ToolName = ResourceHelper.GetString("strToolSolidHowPlace");
            pyramidHowToPlace.ToolTipText = pyramidHowToPlace.ToolName;
            pyramidHowToPlace.ToolImageIndex = s_HowPlaceImage;
            pyramidHowToPlace.ToolClickHandler = StartBoxPlace;

            pyramidTool.SubOrHowTools.Add(pyramidHowToPlace);

            // Create extrusion tool.
            ToolsData extrusionTool = new ToolsData(s_ExtrusionID);
            // Extrusion drops the rectangle and place pair. Its two how-tos, polygon and
            // choose-poly, have IDs read directly from resources rather than from static fields.
            extrusionTool.ToolType = ToolsData.TypeOfTool.Activity;
            extrusionTool.ToolName = ResourceHelper.GetString("strToolSolidExtrusion");
            extrusionTool.ToolTipText = extrusionTool.ToolName;
            extrusionTool.ToolImageIndex = s_ExtrusionImage;
            extrusionTool.SubOrHowTools = new ToolsDataList(2);
            // Extrusion still attaches to BaseSolidConstruction with its own PrimitiveType,
            // exactly as the primitives inside the folder do.
            extrusionTool.AttachToBaseObjectType(typeof(BaseSolidConstruction), (int)PrimitiveType.Extrusion);

            // Extrusion, rotation and sweep go straight into the category rather than into the
            // solid folder, so they appear at the top level next to it.
            solidCategory.CategoryTools.Add(extrusionTool);

            // Register the properties dialog page for extrusion tool.
            plugInHost.RegisterBasePropertiesObject(new SolidConstructionProperties(PrimitiveType.Extrusion));

            // Add HowTos for extrusion tool.
            ToolsData extrusionHowToPolygon = new ToolsData(ResourceHelper.GetGuid("ToolSolidHowPolygon"));
            extrusionHowToPolygon.ToolType = ToolsData.TypeOfTool.Activity;
            extrusionHowToPolygon.ToolName = ResourceHelper.GetString("strToolSolidHowPolygon");
            extrusionHowToPolygon.ToolTipText = extrusionHowToPolygon.ToolName;
            extrusionHowToPolygon.ToolImageIndex = s_HowPolygonImage;
            // StartHowToPolygon ignores its functionId argument. The tools it pushes are the same
            // whichever entry invoked it.
            extrusionHowToPolygon.ToolClickHandler = StartHowToPolygon;

            extrusionTool.SubOrHowTools.Add(extrusionHowToPolygon);

            // This how-to pushes the same SolidToolPolygon as the polygon how-to, but tops it with
            // a poly chooser instead of a plane chooser.
            ToolsData extrusionHowToChoosePoly = new ToolsData(ResourceHelper.GetGuid("ToolSolidHowChoosePoly"));
            extrusionHowToChoosePoly.ToolType = ToolsData.TypeOfTool.Activity;
            extrusionHowToChoosePoly.ToolName = ResourceHelper.GetString("strToolSolidHowChoosePoly");
            extrusionHowToChoosePoly.ToolTipText = extrusionHowToChoosePoly.ToolName;
            extrusionHowToChoosePoly.ToolImageIndex = s_HowChoosePolyImage;
            extrusionHowToChoosePoly.ToolClickHandler = StartHowToChoosePoly;

            extrusionTool.SubOrHowTools.Add(extrusionHowToChoosePoly);

            // Create rotation tool.
            ToolsData rotationTool = new ToolsData(s_RotationID);
            rotationTool.ToolType = ToolsData.TypeOfTool.Activity;
            rotationTool.ToolName = ResourceHelper.GetString("strToolSolidRotation");
            rotationTool.ToolTipText = rotationTool.ToolName;
            rotationTool.ToolImageIndex = s_RotationImage;
            // Rotation gets a single how-to, so its list is created with one.
            rotationTool.SubOrHowTools = new ToolsDataList(1);
            rotationTool.AttachToBaseObjectType(typeof(BaseSolidConstruction), (int)PrimitiveType.Rotation);

            solidCategory.CategoryTools.Add(rotationTool);

            // Register the properties dialog page for rotation tool.
            plugInHost.RegisterBasePropertiesObject(new SolidConstructionProperties(PrimitiveType.Rotation));

            // Add HowTos for rotation tool.
            ToolsData rotationHowToRotation = new ToolsData(ResourceHelper.GetGuid("ToolSolidHowRotation"));
            // The how-to ID is read straight from resource ToolSolidHowRotation.
            // StartHowToRotation never compares its functionId, so no static field is kept for it.
            rotationHowToRotation.ToolType = ToolsData.TypeOfTool.Activity;
            rotationHowToRotation.ToolName = ResourceHelper.GetString("strToolSolidHowRotation");
            rotationHowToRotation.ToolTipText = rotationHowToRotation.ToolName;
            // The rotation how-to reuses the rotation tool's own icon.
            rotationHowToRotation.ToolImageIndex = s_RotationImage;
            rotationHowToRotation.ToolClickHandler = StartHowToRotation;

            rotationTool.SubOrHowTools.Add(rotationHowToRotation);

            // Create sweep tool.
            ToolsData sweepTool = new ToolsData(s_SweepID);
            sweepTool.ToolType = ToolsData.TypeOfTool.Activity;
            sweepTool.ToolName = ResourceHelper.GetString("strToolSolidSweep");
            sweepTool.ToolTipText = sweepTool.ToolName;
            sweepTool.ToolImageIndex = s_SweepImage;
            // Sweep offers three how-tos. The polyline and polygon entries reach PlaceSweep with
            // false and true. The choose-path entry builds SolidToolSweep directly with false.
            sweepTool.SubOrHowTools = new ToolsDataList(3);
            sweepTool.AttachToBaseObjectType(typeof(BaseSolidConstruction), (int)PrimitiveType.Sweep);

            solidCategory.CategoryTools.Add(sweepTool);

            // Register the properties dialog page for sweep tool.
            plugInHost.RegisterBasePropertiesObject(new SolidConstructionProperties(PrimitiveType.Sweep));

            // Add HowTos for sweep tool.
            ToolsData sweepHowToPolyline = new ToolsData(ResourceHelper.GetGuid("ToolSolidHowSweepPolyline"));
            sweepHowToPolyline.ToolType = ToolsData.TypeOfTool.Activity;
            sweepHowToPolyline.ToolName = ResourceHelper.GetString("strToolSolidHowPolyline");
            sweepHowToPolyline.ToolTipText = sweepHowToPolyline.ToolName;
            sweepHowToPolyline.ToolImageIndex = s_HowPolylineImage;
            sweepHowToPolyline.ToolClickHandler = StartHowToSweepPolyline;

            sweepTool.SubOrHowTools.Add(sweepHowToPolyline);

            ToolsData sweepHowToPolygon = new ToolsData(ResourceHelper.GetGuid("ToolSolidHowSweepPolygon"));
            sweepHowToPolygon.ToolType = ToolsData.TypeOfTool.Activity;
            // This entry reuses the extrusion polygon how-to's name string and icon, but has its
            // own ID, ToolSolidHowSweepPolygon, and its own handler.
            sweepHowToPolygon.ToolName = ResourceHelper.GetString("strToolSolidHowPolygon");
            sweepHowToPolygon.ToolTipText = sweepHowToPolygon.ToolName;
            sweepHowToPolygon.ToolImageIndex = s_HowPolygonImage;
            sweepHowToPolygon.ToolClickHandler = StartHowToSweepPolygon;

            sweepTool.SubOrHowTools.Add(sweepHowToPolygon);

            ToolsData sweepHowToChoosePath = new ToolsData(ResourceHelper.GetGuid("ToolSolidHowChoosePath"));
            sweepHowToChoosePath.ToolType = ToolsData.TypeOfTool.Activity;
            sweepHowToChoosePath.ToolName = ResourceHelper.GetString("strToolSolidHowChoosePath");
            sweepHowToChoosePath.ToolTipText = sweepHowToChoosePath.ToolName;
            sweepHowToChoosePath.ToolImageIndex = s_HowChoosePathImage;
            // StartHowToChoosePath stacks a poly chooser above the sweep tool, where the other two
            // sweep how-tos stack a plane chooser.
            sweepHowToChoosePath.ToolClickHandler = StartHowToChoosePath;

            sweepTool.SubOrHowTools.Add(sweepHowToChoosePath);

            // Create subtraction folder.
            ToolsData subtractTool = new ToolsData(ResourceHelper.GetGuid("ToolSubtract"));
            // The subtraction folder reuses the subtract-box icon, the same index the subtract-box
            // tool shows.
            subtractTool.ToolName = ResourceHelper.GetString("strToolSubtract");
            subtractTool.ToolType = ToolsData.TypeOfTool.Folder;
            subtractTool.ToolImageIndex = s_SubBoxImage;
            subtractTool.ToolTipText = subtractTool.ToolName;
            // The count of two matches the folder's two children, the subtract box and the
            // subtract plane.
            subtractTool.SubOrHowTools = new ToolsDataList(2);

            solidCategory.CategoryTools.Add(subtractTool);

            // Create subtraction box tool.
            ToolsData subBoxTool = new ToolsData(s_SubtractBoxID);
            subBoxTool.ToolType = ToolsData.TypeOfTool.Activity;
            // The subtract box reuses the solid box's name string strToolSolidBox. Only its parent
            // folder, its ID and the base type it attaches to set it apart.
            subBoxTool.ToolName = ResourceHelper.GetString("strToolSolidBox");
            subBoxTool.ToolTipText = subBoxTool.ToolName;
            subBoxTool.ToolImageIndex = s_SubBoxImage;
            subBoxTool.SubOrHowTools = new ToolsDataList(2);
            // The subtraction box attaches to BaseSolidSubtraction, not BaseSolidConstruction.
            // StartBoxRect and StartBoxPlace treat s_SubtractBoxID as a Box with the subtract flag
            // set.
            subBoxTool.AttachToBaseObjectType(typeof(BaseSolidSubtraction), (int)PrimitiveType.Box);

            subtractTool.SubOrHowTools.Add(subBoxTool);

            // Register the properties dialog page for subtract box tool.
            plugInHost.RegisterBasePropertiesObject(new SolidSubtractionProperties(PrimitiveType.Box));

            // Add HowTos for subtract box tool.
            ToolsData subBoxHowToRect = new ToolsData(ResourceHelper.GetGuid("ToolSubtractHowRect"));
            // The subtraction how-tos get their own IDs, ToolSubtractHowRect and
            // ToolSubtractHowPlace, but reuse the shared rectangle and place names and icons.
            subBoxHowToRect.ToolType = ToolsData.TypeOfTool.Activity;
            subBoxHowToRect.ToolName = ResourceHelper.GetString("strToolSolidHowRect");
            subBoxHowToRect.ToolTipText = subBoxHowToRect.ToolName;
            subBoxHowToRect.ToolImageIndex = s_HowRectImage;
            // Subtraction uses the same rectangle and place handlers as the solid primitives. Only
            // the subtract flag, which comes from s_SubtractBoxID, tells them apart.
            subBoxHowToRect.ToolClickHandler = StartBoxRect;

            subBoxTool.SubOrHowTools.Add(subBoxHowToRect);

            ToolsData subBoxHowToPlace = new ToolsData(ResourceHelper.GetGuid("ToolSubtractHowPlace"));
            subBoxHowToPlace.ToolType = ToolsData.TypeOfTool.Activity;
            subBoxHowToPlace.ToolName = ResourceHelper.GetString("strToolSolidHowPlace");
            subBoxHowToPlace.ToolTipText = subBoxHowToPlace.ToolName;
            subBoxHowToPlace.ToolImageIndex = s_HowPlaceImage;
            // As with the rectangle how-to, StartBoxPlace turns this click into a subtraction only
            // when the ID it receives equals s_SubtractBoxID.
            subBoxHowToPlace.ToolClickHandler = StartBoxPlace;

            subBoxTool.SubOrHowTools.Add(subBoxHowToPlace);

            // Create subtraction plane tool.
            ToolsData subPlaneTool = new ToolsData(s_SubtractPlaneID);
            subPlaneTool.ToolType = ToolsData.TypeOfTool.Activity;
            subPlaneTool.ToolName = ResourceHelper.GetString("strToolSolidPlane");
            subPlaneTool.ToolTipText = subPlaneTool.ToolName;
            subPlaneTool.ToolImageIndex = s_SubPlaneImage;
            // The count of three covers the choose, vertical and points how-tos added below.
            subPlaneTool.SubOrHowTools = new ToolsDataList(3);
            // The subtraction plane is the only tool attached with PrimitiveType.Plane.
            // GetPrimitiveTypeForToolID has no mapping for it, so it must never reach
            // StartBoxRect.
            subPlaneTool.AttachToBaseObjectType(typeof(BaseSolidSubtraction), (int)PrimitiveType.Plane);

            subtractTool.SubOrHowTools.Add(subPlaneTool);

            // Register the properties dialog page for subtract plane tool.
            plugInHost.RegisterBasePropertiesObject(new SolidSubtractionProperties(PrimitiveType.Plane));

            // Add HowTos for subtract plane tool.
            ToolsData subPlaneHowToChoose = new ToolsData(ResourceHelper.GetGuid("ToolSubtractHowChoose"));
            // Each of the three plane how-tos has its own handler. All three build SolidToolPlane,
            // differing in its bool argument and in whether a plane chooser is stacked on top.
            subPlaneHowToChoose.ToolType = ToolsData.TypeOfTool.Activity;
            subPlaneHowToChoose.ToolName = ResourceHelper.GetString("strToolSubtractHowChoose");
            subPlaneHowToChoose.ToolTipText = subPlaneHowToChoose.ToolName;
            // The "choose" how-to reuses the choose-poly icon.
            subPlaneHowToChoose.ToolImageIndex = s_HowChoosePolyImage;
            subPlaneHowToChoose.ToolClickHandler = StartSubtractPlaneHowToChoose;

            subPlaneTool.SubOrHowTools.Add(subPlaneHowToChoose);

            ToolsData subPlaneHowToVert = new ToolsData(ResourceHelper.GetGuid("ToolSubtractHowVert"));
            subPlaneHowToVert.ToolType = ToolsData.TypeOfTool.Activity;
            subPlaneHowToVert.ToolName = ResourceHelper.GetString("strToolSubtractHowVert");
            subPlaneHowToVert.ToolTipText = subPlaneHowToVert.ToolName;
            subPlaneHowToVert.ToolImageIndex = s_SubPlaneVertImage;
            // StartSubtractPlaneHowToVert is the only plane handler that passes true to
            // SolidToolPlane.
            subPlaneHowToVert.ToolClickHandler = StartSubtractPlaneHowToVert;

            subPlaneTool.SubOrHowTools.Add(subPlaneHowToVert);

            ToolsData subPlaneHowToPoints = new ToolsData(ResourceHelper.GetGuid("ToolSubtractHowPoints"));
            subPlaneHowToPoints.ToolType = ToolsData.TypeOfTool.Activity;
            subPlaneHowToPoints.ToolName = ResourceHelper.GetString("strToolSubtractHowPoints");
            subPlaneHowToPoints.ToolTipText = subPlaneHowToPoints.ToolName;
            subPlaneHowToPoints.ToolImageIndex = s_SubPlanePointsImage;
            subPlaneHowToPoints.ToolClickHandler = StartSubtractPlaneHowToPoints;

            subPlaneTool.SubOrHowTools.Add(subPlaneHowToPoints);

            // EditTools.
            string EditFunctionHeader = ResourceHelper.GetString("strEditObjectsCategory");

            // Merge.
            EditToolsData editMergeTool = new EditToolsData(ResourceHelper.GetGuid("EditObjectsMerge"));
            // Edit tools are EditToolsData, not ToolsData, and none of them is added to
            // solidCategory. They reach the host only through RegisterEditToolsData and
            // ModificationToolbarAddTool below.
            editMergeTool.ToolType = ToolsData.TypeOfTool.Activity;
            editMergeTool.ToolName = ResourceHelper.GetString("strEditObjectsMerge");
            editMergeTool.ToolTipText = editMergeTool.ToolName;
            editMergeTool.ToolImageIndex = s_EditMergeImage;
            // StartMergeSolids targets the selected solid only when invoked with the context-menu
            // ID. Otherwise BooleanTool starts without a target.
            editMergeTool.ToolClickHandler = StartMergeSolids;

            // Each edit tool is offered only for objects that pass this type filter, here
            // BaseSolidConstruction.
            editMergeTool.TypeFilter.IncludeTypes.Add(typeof(BaseSolidConstruction));

            // Each edit tool is registered twice: with the application through
            // RegisterEditToolsData, and on the modification toolbar under the shared edit header.
            Brivelin.CyCore.Application.RegisterEditToolsData(editMergeTool);

            // Every edit tool passes the same header string, group icon s_EditImage and shared
            // image list, so all seven are added under one header.
            plugInHost.ModificationToolbarAddTool(EditFunctionHeader, s_EditImage, s_CategoryAndToolsImageList, editMergeTool);

            // Separate.
            EditToolsData editSeparateTool = new EditToolsData(ResourceHelper.GetGuid("EditObjectsSeparate"));
            editSeparateTool.ToolType = ToolsData.TypeOfTool.Activity;
            editSeparateTool.ToolName = ResourceHelper.GetString("strEditObjectsSeparate");
            editSeparateTool.ToolTipText = editSeparateTool.ToolName;
            editSeparateTool.ToolImageIndex = s_EditSeparateImage;
            // Separate and dissolve both use SeparateTool. They are told apart by the bool passed
            // to its constructor and by which static method the handler calls for a preselected
            // solid.
            editSeparateTool.ToolClickHandler = StartSeparateSolids;

            editSeparateTool.TypeFilter.IncludeTypes.Add(typeof(BaseSolidConstruction));

            Brivelin.CyCore.Application.RegisterEditToolsData(editSeparateTool);

            plugInHost.ModificationToolbarAddTool(EditFunctionHeader, s_EditImage, s_CategoryAndToolsImageList, editSeparateTool);

            // Dissolve.
            EditToolsData dissolveTool = new EditToolsData(ResourceHelper.GetGuid("EditObjectsDissolve"));
            dissolveTool.ToolType = ToolsData.TypeOfTool.Activity;
            dissolveTool.ToolName = ResourceHelper.GetString("strEditObjectsDissolve");
            dissolveTool.ToolTipText = dissolveTool.ToolName;
            dissolveTool.ToolImageIndex = s_EditDissolveImage;
            // StartDissolveSolids mirrors StartSeparateSolids, calling DoDissolving instead of
            // DoSeparation on a context-menu selection.
            dissolveTool.ToolClickHandler = StartDissolveSolids;

            dissolveTool.TypeFilter.IncludeTypes.Add(typeof(BaseSolidConstruction));

            Brivelin.CyCore.Application.RegisterEditToolsData(dissolveTool);

            plugInHost.ModificationToolbarAddTool(EditFunctionHeader, s_EditImage, s_CategoryAndToolsImageList, dissolveTool);

            // Union.
            EditToolsData unionTool = new EditToolsData(ResourceHelper.GetGuid("EditObjectsUnion"));
            unionTool.ToolType = ToolsData.TypeOfTool.Activity;
            unionTool.ToolName = ResourceHelper.GetString("strEditObjectsUnion");
            unionTool.ToolTipText = unionTool.ToolName;
            unionTool.ToolImageIndex = s_EditUnionImage;
            // Union passes BooleanOperation.Union, a different value from the BooleanOperation.Add
            // used by merge, so the two edit tools give BooleanTool different operations.
            unionTool.ToolClickHandler = StartUnionSolids;

            unionTool.TypeFilter.IncludeTypes.Add(typeof(BaseSolidConstruction));

            Brivelin.CyCore.Application.RegisterEditToolsData(unionTool);

            plugInHost.ModificationToolbarAddTool(EditFunctionHeader, s_EditImage, s_CategoryAndToolsImageList, unionTool);

            // Intersection.
            EditToolsData intersectionTool = new EditToolsData(ResourceHelper.GetGuid("EditObjectsIntersection"));
            intersectionTool.ToolType = ToolsData.TypeOfTool.Activity;
            intersectionTool.ToolName = ResourceHelper.GetString("strEditObjectsIntersection");
            intersectionTool.ToolTipText = intersectionTool.ToolName;
            intersectionTool.ToolImageIndex = s_EditIntersectionImage;
            // Intersection and difference follow the same target rules as merge, passing
            // BooleanOperation.Intersection and BooleanOperation.Difference.
            intersectionTool.ToolClickHandler = StartIntersectSolids;

            intersectionTool.TypeFilter.IncludeTypes.Add(typeof(BaseSolidConstruction));

            Brivelin.CyCore.Application.RegisterEditToolsData(intersectionTool);

            plugInHost.ModificationToolbarAddTool(EditFunctionHeader, s_EditImage, s_CategoryAndToolsImageList, intersectionTool);

            // Difference.
            EditToolsData differenceTool = new EditToolsData(ResourceHelper.GetGuid("EditObjectsDifference"));
            differenceTool.ToolType = ToolsData.TypeOfTool.Activity;
            differenceTool.ToolName = ResourceHelper.GetString("strEditObjectsDifference");
            differenceTool.ToolTipText = differenceTool.ToolName;
            differenceTool.ToolImageIndex = s_EditDifferenceImage;
            differenceTool.ToolClickHandler = StartDifferenceSolids;

            differenceTool.TypeFilter.IncludeTypes.Add(typeof(BaseSolidConstruction));

            Brivelin.CyCore.Application.RegisterEditToolsData(differenceTool);

            plugInHost.ModificationToolbarAddTool(EditFunctionHeader, s_EditImage, s_CategoryAndToolsImageList, differenceTool);

            // Split.
            EditToolsData splitTool = new EditToolsData(ResourceHelper.GetGuid("EditObjectsSplit"));
            splitTool.ToolType = ToolsData.TypeOfTool.Activity;
            splitTool.ToolName = ResourceHelper.GetString("strEditObjectsSplit");
            splitTool.ToolTipText = splitTool.ToolName;
            splitTool.ToolImageIndex = s_EditSplitImage;
            // Split is the only edit tool whose handler chooses between two tool classes,
            // SolidToolSplit3D or SolidToolSplit2D, depending on the view map.
            splitTool.ToolClickHandler = StartSplitSolids;

            splitTool.TypeFilter.IncludeTypes.Add(typeof(BaseSolidConstruction));

            Brivelin.CyCore.Application.RegisterEditToolsData(splitTool);

            plugInHost.ModificationToolbarAddTool(EditFunctionHeader, s_EditImage, s_CategoryAndToolsImageList, splitTool);

            // Register the tools with the application.
            plugInHost.CategoryAddTools(solidCategory);

            // The handler is static and hooked to a static event. Every properties dialog raises
            // it, and the handler checks the sender's type itself.
            BaseProperties.AddingDialogPages += AddDialogPages;

            // IOCategories is indexed by AECCategoryType.Construction3D. The null test below
            // covers a host that returns nothing for that key.
            IFileTypeCategory solidCategory3D = IOManager.IOCategories[AECCategoryType.Construction3D];
            // When the host has no Construction3D IO category, the specialized place tool is not
            // registered and the default placement applies.
            if (solidCategory3D != null)
            {
                // The table is reached through the ToolPlaceObject type, so the entry is static
                // and outlives this plug-in instance.
                ToolPlaceObject.SpecializedToolTypes[solidCategory3D] = typeof(SolidConstructionTool);
            }
        }

        /// <summary>
        /// Disposes of any resources owned by the PlugIn.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Description, Author and Name each return the string read from resources at construction.
        /// No lookup happens on each read.
        /// </summary>
        public string Description
        {
            get { return m_Description; }
        }

        public string Author
        {
            get { return m_Author; }
        }

        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// Returns the assembly version string captured once when the instance was built.
        /// </summary>
        public string Version
        {
            get { return m_Version; }
        }

        #endregion

        #region ILicenseComponent Members

        /// <summary>
        /// Returns k_PlugInAppID, the same identifier every licensing call passes to
        /// SevLockApi.InitializeAccess.
        /// </summary>
        public string ApplicationID
        {
            get { return k_PlugInAppID; }
        }

        /// <summary>
        /// Returns true unconditionally, without consulting SevLockApi, unlike TrialDaysLeft,
        /// TrialExpired and ReadLicenseFile.
        /// </summary>
        public bool IsLicensed
        {
            get { return true; }
        }

        public int TrialDaysLeft
        {
            get
            {
                // Every licensing query calls InitializeAccess with the same app ID and trial
                // length first, so each property is correct whichever one the host reads first.
                SevLockApi.InitializeAccess(k_PlugInAppID, k_NumDaysTrial);
                // Not clamped: once more days are used than the trial allows, the result is
                // negative. For example, 2 days used gives 3, and 7 gives -2.
                return k_NumDaysTrial - SevLockApi.DaysUsed();
            }
        }

        public bool TrialExpired
        {
            get
            {
                SevLockApi.InitializeAccess(k_PlugInAppID, k_NumDaysTrial);
                // The trial length is passed again here, the same five-day k_NumDaysTrial value
                // just given to InitializeAccess.
                return SevLockApi.TrialExpired(k_NumDaysTrial);
            }
        }

        /// <summary>
        /// Only the existence of path is checked in this method. Reading and validating the key
        /// file is left entirely to SevLockApi.ReadKeyFile.
        /// </summary>
        public int ReadLicenseFile(string path)
        {
            // Make sure the license file exists.
            if (!System.IO.File.Exists(path))
            {
                // Returned before the licensing API is touched, so a missing file never
                // initialises access.
                return 9; //ERR_KEYPATH;
            }

            SevLockApi.InitializeAccess(k_PlugInAppID, k_NumDaysTrial);

            // Any other return value comes straight from ReadKeyFile.
            return SevLockApi.ReadKeyFile(path, 0);
        }
        #endregion

        #region Private helper methods

        /// <summary>
        /// Starts drawing a primitive from a rectangle. The view must exist, have a document and be
        /// a graphic view; otherwise nothing happens.
        /// </summary>
        private static void StartBoxRect(IView view, Guid functionID)
        {
            // Every click handler in this file reaches this same guard, directly or through
            // PlaceSweep. The || operators short-circuit, so view.Document is never read on a null
            // view, and a non-graphic view ends the click with nothing pushed.
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            // The subtraction box shares this handler, and only its ID makes the new solid a
            // subtraction.
            bool subtract = (functionID == s_SubtractBoxID);

            // For example, a click ID equal to s_ConeID yields Cone with subtract false, so a
            // plain cone is drawn. s_SubtractBoxID yields Box with subtract true.
            PrimitiveType primitiveType = GetPrimitiveTypeForToolID(functionID);

            // IDs with no primitive mapping, such as the plane, push no tools at all.
            if (primitiveType != PrimitiveType.None)
            {
                // The rectangle tool is given the document, the view's active foil, the primitive
                // and the subtract flag. It is pushed before the chooser, so it sits beneath it on
                // the stack.
                SolidToolRectangle tool = new SolidToolRectangle(view.Document, view.ActiveFoil, primitiveType, subtract);
                // Pushed with true. The polygon, rotation, sweep and choose-plane handlers push
                // their underlying tool with false instead.
                view.Document.ToolStack.Push(tool, true);

                // Animate popping up a plane chooser.
                Tool chooseBoxPlane = new ToolChoosePlane(view.Document, view.ActiveFoil, string.Empty);
                // Last pushed is top of stack, so the plane chooser runs before the rectangle tool
                // beneath it.
                view.Document.ToolStack.Push(chooseBoxPlane, true);
            }

        }

        /// <summary>
        /// Starts placing a primitive with one point. No plane chooser is pushed, unlike
        /// StartBoxRect.
        /// </summary>
        private static void StartBoxPlace(IView view, Guid functionID)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            bool subtract = (functionID == s_SubtractBoxID);
            
            // The same ID mapping as in StartBoxRect applies here. Any ID that gives None leaves
            // the document's tool stack unchanged.
            PrimitiveType primitiveType = GetPrimitiveTypeForToolID(functionID);

            if (primitiveType != PrimitiveType.None)
            {
                // SolidToolOnePoint takes the same four arguments as SolidToolRectangle. Rectangle
                // and place therefore differ only in the tool class and in whether a plane chooser
                // is stacked.
                SolidToolOnePoint tool = new SolidToolOnePoint(view.Document, view.ActiveFoil, primitiveType, subtract);
                view.Document.ToolStack.Push(tool, true);
            }

        }

        /// <summary>
        /// Starts drawing an extrusion outline: a plane chooser goes on top of the polygon tool.
        /// </summary>
        private static void StartHowToPolygon(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            // Both extrusion how-tos build this same SolidToolPolygon, which takes only the
            // document and the active foil, with no primitive type or subtract flag.
            SolidToolPolygon polyTool = new SolidToolPolygon(view.Document, view.ActiveFoil);
            // Pushed with false, unlike the chooser placed above it, which is pushed with true.
            view.Document.ToolStack.Push(polyTool, false);

            // Animate popping up a plane chooser.
            Tool chooseBoxPlane = new ToolChoosePlane(view.Document, view.ActiveFoil, string.Empty);
            view.Document.ToolStack.Push(chooseBoxPlane, true);
        }


        /// <summary>
        /// Starts an extrusion from an existing poly: the poly chooser sits above the same polygon
        /// tool.
        /// </summary>
        private static void StartHowToChoosePoly(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            SolidToolPolygon polyTool = new SolidToolPolygon(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(polyTool, false);

            // Animate popping up a poly chooser.
            Tool choosePoly = new ToolChoosePoly(view.Document, view.ActiveFoil, false, string.Empty);
            // The poly chooser is built with false. Only the rotation how-to passes true for this
            // argument.
            view.Document.ToolStack.Push(choosePoly, true);
        }

        private static void StartHowToRotation(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            // The rotation tool takes only the document and the active foil, like the polygon tool
            // of the extrusion how-tos.
            SolidToolRotation rotTool = new SolidToolRotation(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(rotTool, false);

            // Animate popping up a poly chooser.
            Tool choosePoly = new ToolChoosePoly(view.Document, view.ActiveFoil, true, string.Empty);
            // The poly chooser here is built with true, while the extrusion and sweep-path
            // choosers are built with false.
            view.Document.ToolStack.Push(choosePoly, true);
        }

        /// <summary>
        /// The polyline and polygon sweeps differ only in the flag they pass to PlaceSweep.
        /// </summary>
        private static void StartHowToSweepPolyline(IView view, Guid functionId)
        {
            // Passes false for sweepPolygon, the same value StartHowToChoosePath gives
            // SolidToolSweep directly.
            PlaceSweep(view, false);
        }

        private static void StartHowToSweepPolygon(IView view, Guid functionId)
        {
            // Passes true for sweepPolygon. This is the only path in the file that builds
            // SolidToolSweep with true.
            PlaceSweep(view, true);
        }

        /// <summary>
        /// Starts a sweep along an existing path: a poly chooser is pushed over a polyline sweep
        /// tool.
        /// </summary>
        private static void StartHowToChoosePath(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            // Built with false, as for the polyline how-to, but the tool above it is a poly
            // chooser rather than the plane chooser PlaceSweep uses.
            SolidToolSweep sweepTool = new SolidToolSweep(view.Document, view.ActiveFoil, false);
            view.Document.ToolStack.Push(sweepTool, false);

            // Animate popping up a poly chooser.
            Tool choosePoly = new ToolChoosePoly(view.Document, view.ActiveFoil, false, string.Empty);
            view.Document.ToolStack.Push(choosePoly, true);
        }


        /// <summary>
        /// Pushes the sweep tool, then a plane chooser on top of it, so the plane is picked first.
        /// </summary>
        private static void PlaceSweep(IView view, bool sweepPolygon)
        {
            // StartHowToSweepPolyline and StartHowToSweepPolygon have no guard of their own, so
            // this check is the one that protects them.
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            SolidToolSweep sweepTool = new SolidToolSweep(view.Document, view.ActiveFoil, sweepPolygon);
            // The sweep tool is pushed with false and sits beneath the plane chooser pushed next
            // with true.
            view.Document.ToolStack.Push(sweepTool, false);

            // Animate popping up a plane chooser.
            Tool choosePlane = new ToolChoosePlane(view.Document, view.ActiveFoil, string.Empty);
            view.Document.ToolStack.Push(choosePlane, true);
        }

        private static void StartSubtractPlaneHowToChoose(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            // The plane tool here and in the points variant is created with false. Only the
            // vertical variant passes true.
            SolidToolPlane planeTool = new SolidToolPlane(view.Document, view.ActiveFoil, false);
            // Of the three plane how-tos, only this one stacks a chooser, and only here is the
            // plane tool pushed with false.
            view.Document.ToolStack.Push(planeTool, false);

            // Animate popping up a plane chooser.
            Tool chooseBoxPlane = new ToolChoosePlane(view.Document, view.ActiveFoil, string.Empty);
            view.Document.ToolStack.Push(chooseBoxPlane, true);
        }

        /// <summary>
        /// No chooser is stacked for the vertical and points variants; the plane tool is pushed by
        /// itself.
        /// </summary>
        private static void StartSubtractPlaneHowToVert(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            // true in the constructor is the sole difference from StartSubtractPlaneHowToPoints.
            // Both push the plane tool alone, with true.
            SolidToolPlane planeTool = new SolidToolPlane(view.Document, view.ActiveFoil, true);
            view.Document.ToolStack.Push(planeTool, true);
        }

        private static void StartSubtractPlaneHowToPoints(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            SolidToolPlane planeTool = new SolidToolPlane(view.Document, view.ActiveFoil, false);
            // Built with false like the choose variant, but pushed alone and with true, since no
            // chooser goes on top.
            view.Document.ToolStack.Push(planeTool, true);
        }

        /// <summary>
        /// A merge target is taken only when the call comes from the edit context menu with exactly
        /// one selected object. If that object is not a BaseSolidConstruction, or the call comes
        /// from elsewhere, the target stays null.
        /// </summary>
        private static void StartMergeSolids(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            BaseSolidConstruction targetSolid = null;

            // Any other functionId skips the selection lookup entirely, even when exactly one
            // solid is selected.
            if (ViewMapGeo.EditToolContextMenuID == functionId)
            {
                // Zero selected objects, or two or more, give no target. For example, selecting
                // two solids and using the context menu still starts merge with a null target.
                if (view.Document.SelectedObjects.Count == 1)
                {
                    targetSolid = view.Document.SelectedObjects[0] as BaseSolidConstruction;
                }
            }

            // BooleanOperation.Add is the merge operation here. The union handler passes
            // BooleanOperation.Union, so the two entries give BooleanTool different operations.
            BooleanTool tool = new BooleanTool(view.Document, view.ActiveFoil, BooleanOperation.Add, targetSolid);
            view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// With a usable context-menu selection, separation runs at once and no tool is pushed.
        /// Otherwise an interactive SeparateTool is pushed.
        /// </summary>
        private static void StartSeparateSolids(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            BaseSolidConstruction currentSelection = null;

            if (ViewMapGeo.EditToolContextMenuID == functionId)
            {
                if (view.Document.SelectedObjects.Count == 1)
                {
                    currentSelection = view.Document.SelectedObjects[0] as BaseSolidConstruction;
                }
            }

            // A null selection covers every case in which no target was found: the call did not
            // come from the context menu, the selection count was not exactly one, or the selected
            // object was not a BaseSolidConstruction.
            if (currentSelection == null)
            {
                // false makes this tool separate; StartDissolveSolids creates the same class with
                // true to dissolve.
                SeparateTool tool = new SeparateTool(view.Document, view.ActiveFoil, false);
                view.Document.ToolStack.Push(tool, true);
            }
            else
            {
                // The static call works on the selected solid at once, so this branch leaves the
                // tool stack unchanged.
                SeparateTool.DoSeparation(currentSelection);
            }
        }

        /// <summary>
        /// Same flow as separation, but it calls DoDissolving, and the interactive tool gets true.
        /// </summary>
        private static void StartDissolveSolids(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            BaseSolidConstruction currentSelection = null;

            if (ViewMapGeo.EditToolContextMenuID == functionId)
            {
                if (view.Document.SelectedObjects.Count == 1)
                {
                    currentSelection = view.Document.SelectedObjects[0] as BaseSolidConstruction;
                }
            }

            if (currentSelection == null)
            {
                SeparateTool tool = new SeparateTool(view.Document, view.ActiveFoil, true);
                view.Document.ToolStack.Push(tool, true);
            }
            else
            {
                // As with separation, a preselected solid is dissolved immediately and no
                // interactive tool is pushed.
                SeparateTool.DoDissolving(currentSelection);
            }
        }

        /// <summary>
        /// Union, intersection and difference follow the merge pattern and differ only in the
        /// BooleanOperation they pass.
        /// </summary>
        private static void StartUnionSolids(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            BaseSolidConstruction targetSolid = null;

            if (ViewMapGeo.EditToolContextMenuID == functionId)
            {
                if (view.Document.SelectedObjects.Count == 1)
                {
                    targetSolid = view.Document.SelectedObjects[0] as BaseSolidConstruction;
                }
            }

            // The target is found exactly as for merge. Only the operation passed to BooleanTool
            // differs.
            BooleanTool tool = new BooleanTool(view.Document, view.ActiveFoil, BooleanOperation.Union, targetSolid);
            view.Document.ToolStack.Push(tool, true);
        }

        private static void StartIntersectSolids(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            BaseSolidConstruction targetSolid = null;

            if (ViewMapGeo.EditToolContextMenuID == functionId)
            {
                if (view.Document.SelectedObjects.Count == 1)
                {
                    targetSolid = view.Document.SelectedObjects[0] as BaseSolidConstruction;
                }
            }

            // With a context-menu target, that solid is handed to BooleanTool together with
            // BooleanOperation.Intersection. Otherwise the tool starts with null.
            BooleanTool tool = new BooleanTool(view.Document, view.ActiveFoil, BooleanOperation.Intersection, targetSolid);
            view.Document.ToolStack.Push(tool, true);
        }

        private static void StartDifferenceSolids(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            BaseSolidConstruction targetSolid = null;

            if (ViewMapGeo.EditToolContextMenuID == functionId)
            {
                if (view.Document.SelectedObjects.Count == 1)
                {
                    targetSolid = view.Document.SelectedObjects[0] as BaseSolidConstruction;
                }
            }

            // Same target rules again, passing BooleanOperation.Difference.
            BooleanTool tool = new BooleanTool(view.Document, view.ActiveFoil, BooleanOperation.Difference, targetSolid);
            view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// Splitting uses the 3D tool in a 3D view map and the 2D tool otherwise. The second Push
        /// argument is true only when a target solid is already known.
        /// </summary>
        private static void StartSplitSolids(IView view, Guid functionId)
        {
            if ((null == view) || (null == view.Document) || (!view.IsGraphicView))
            {
                return;
            }

            BaseSolidConstruction targetSolid = null;

            if (ViewMapGeo.EditToolContextMenuID == functionId)
            {
                if (view.Document.SelectedObjects.Count == 1)
                {
                    targetSolid = view.Document.SelectedObjects[0] as BaseSolidConstruction;
                }
            }

            // The tool class depends on the view's map type, not on the solid, so the same solid
            // goes to the 3D or 2D split tool depending on the view it is split in.
            if (view.ViewMap is ViewMap3D)
            {
                SolidToolSplit3D tool = new SolidToolSplit3D(view.Document, view.ActiveFoil, targetSolid);
                // For example, a context-menu split on one selected solid pushes the split tool
                // with true and no chooser. A split without a target pushes it with false, then
                // the chooser with true.
                view.Document.ToolStack.Push(tool, (targetSolid != null));
            }
            else
            {
                SolidToolSplit2D tool = new SolidToolSplit2D(view.Document, view.ActiveFoil, targetSolid);
                view.Document.ToolStack.Push(tool, (targetSolid != null));
            }

            // Without a preselected target, an object chooser is pushed above the split tool so
            // the solid is picked first.
            if (targetSolid == null)
            {
                // Animate choosing an target solid.
                ToolChooseObject chooseObject = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);
                view.Document.ToolStack.Push(chooseObject, true);
            }
        }

        /// <summary>
        /// Builds the page tree for both kinds of solid properties. The main page is added first
        /// and the pages for each CSG node follow it at the same level. Other senders are ignored.
        /// </summary>
        private static void AddDialogPages(object sender, AddDialogPagesEventArgs e)
        {
            // The is tests pick the branch. A sender of any other type adds no pages, since the
            // handler sees every properties dialog.
            if (sender is SolidConstructionProperties)
            {
                SolidConstructionProperties objectProperties = sender as SolidConstructionProperties;

                // The main page is built with false, while every node page built in AddSolidPages
                // receives true.
                SolidConstructionPropertiesPage gs = new SolidConstructionPropertiesPage(false);
                gs.SetDataReference(objectProperties);

                // The construction main page uses the 3D icons. The subtraction main page in the
                // other branch uses the subtract-box icons.
                gs.TreeImage = ResourceHelper.GetBitmap("img3D16");
                gs.ListImage = ResourceHelper.GetBitmap("img3D32");

                // Pages go under the parent node when the dialog provides one; otherwise they go
                // straight into the page container.
                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(gs);
                    // Node pages are siblings of the main page, in the same collection. For a root
                    // operation with box and cylinder leaves, the collection gets the main page
                    // and the operation page, and the box and cylinder pages nest under the
                    // operation page.
                    AddSolidPages(objectProperties, objectProperties.SolidTree.Root, e.ParentPageNode.PageNodes);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(gs);
                    // Same layout as the branch above, placed in the page container's top-level
                    // collection.
                    AddSolidPages(objectProperties, objectProperties.SolidTree.Root, e.PageContainer.PageNodes);
                }
            }
            else if (sender is SolidSubtractionProperties)
            {
                // The as cast cannot yield null here, because the is test on the line above has
                // already matched this type.
                SolidSubtractionProperties objectProperties = sender as SolidSubtractionProperties;

                SolidSubtractionPropertiesPage sbPage = new SolidSubtractionPropertiesPage(false);
                sbPage.SetDataReference(objectProperties);

                sbPage.TreeImage = ResourceHelper.GetBitmap("imgSubBox16");
                sbPage.ListImage = ResourceHelper.GetBitmap("imgSubBox32");

                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(sbPage);
                    // Subtraction properties are walked by the same AddSolidPages used for
                    // constructions, starting from their own SolidTree.Root.
                    AddSolidPages(objectProperties, objectProperties.SolidTree.Root, e.ParentPageNode.PageNodes);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(sbPage);
                    AddSolidPages(objectProperties, objectProperties.SolidTree.Root, e.PageContainer.PageNodes);
                }
            }
        }

        /// <summary>
        /// Maps a primitive to its localized tool name. None and any unlisted value give an empty
        /// string.
        /// </summary>
        internal static string GetToolName(PrimitiveType primitiveType)
        {
            // The switch includes Plane, which GetPrimitiveTypeForToolID never returns. For
            // example, GetToolName(PrimitiveType.Plane) returns the strToolSolidPlane string.
            switch (primitiveType)
            {
                case PrimitiveType.Box:
                    return ResourceHelper.GetString("strToolSolidBox");
                case PrimitiveType.Sphere:
                    return ResourceHelper.GetString("strToolSolidSphere");
                case PrimitiveType.Torus:
                    return ResourceHelper.GetString("strToolSolidTorus");
                case PrimitiveType.Cone:
                    return ResourceHelper.GetString("strToolSolidCone");
                case PrimitiveType.Cylinder:
                    return ResourceHelper.GetString("strToolSolidCylinder");
                case PrimitiveType.Pyramid:
                    return ResourceHelper.GetString("strToolSolidPyramid");
                case PrimitiveType.Wedge:
                    return ResourceHelper.GetString("strToolSolidWedge");
                case PrimitiveType.Extrusion:
                    return ResourceHelper.GetString("strToolSolidExtrusion");
                case PrimitiveType.Rotation:
                    return ResourceHelper.GetString("strToolSolidRotation");
                case PrimitiveType.Sweep:
                    return ResourceHelper.GetString("strToolSolidSweep");
                case PrimitiveType.Plane:
                    return ResourceHelper.GetString("strToolSolidPlane");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the tilt of a vector against its projection on the ground plane, negated. For
        /// example, (1, 0, 1) projects to (1, 0, 0), the angle between them is 45°, and the result
        /// is -π/4.
        /// </summary>
        internal static double ComputeTiltAngle(Vector3 vector)
        {
            // Check for degenerate case
            if (vector.NearEqual(Vector3.zeroVector))
            {
                // A zero vector has no direction, so it reports no tilt and never reaches
                // GetAngleTo.
                return 0.0;
            }

            // Check if vector is along the z-axis.
            if (vector.NearEqual(Vector3.unitZ) || vector.NearEqual(Vector3.negativeUnitZ))
            {
                // A vertical vector would project onto the zero vector, leaving GetAngleTo nothing
                // to compare with. Both unitZ and negativeUnitZ return 0.
                return 0.0;
            }

            // The z component is dropped to get the projection onto the ground plane.
            Vector3 groundPlaneVector = new Vector3(vector.x, vector.y, 0.0);

            // Is the plane vertical?
            if (vector.NearEqual(groundPlaneVector))
            {
                // A vector with no z component equals its own projection and returns -π/2, not the
                // 0 that GetAngleTo would give. For example, (0, 1, 0) gives -π/2.
                return -(Math.PI / 2);
            }

            // For (2, 0, 1) the projection is (2, 0, 0), the angle between them is atan(1/2),
            // about 0.464 rad, and the result is about -0.464 rad.
            return -vector.GetAngleTo(groundPlaneVector);
        }

        /// <summary>
        /// Returns the heading of the vector's ground projection, turned by a quarter turn, negated
        /// and wrapped into [-π, π]. For example, a projection at angle 0 gives -(0 + π/2) = -π/2,
        /// and one at π/2 gives -π.
        /// </summary>
        internal static double ComputeRotationAngle(Vector3 vector)
        {
            // Check for degenerate case
            if (vector.NearEqual(Vector3.zeroVector) || vector.NearEqual(Vector3.unitZ) || vector.NearEqual(Vector3.negativeUnitZ))
            {
                // Zero and vertical vectors have no ground heading, so 0 is returned before
                // Vector2.Angle is read.
                return 0.0;
            }

            // Only x and y are kept, so the size of the z component has no effect on the heading.
            Vector2 groundPlaneVector = new Vector2(vector.x, vector.y);
            // A projection whose Angle is π gives -3π/2 before wrapping, which NormalizeAngle
            // brings to π/2, inside the [-π, π] range.
            return Util.NormalizeAngle(-(groundPlaneVector.Angle + (Math.PI / 2)), -Math.PI, Math.PI);
        }

        /// <summary>
        /// Fills the shared image list once and records each image's index. It also reads the tool
        /// GUIDs, so Initialize depends on it for both.
        /// </summary>
        private static void LoadImageLists()
        {
            // When the list already holds images, everything is skipped, including the GUID reads.
            if (s_CategoryAndToolsImageList == null || !s_CategoryAndToolsImageList.Images.Empty)
            {
                // Not in a good state.
                return;
            }

            // Every load below sits in one try, so an exception from any single image or GUID read
            // stops all later reads. It is logged and swallowed, and Initialize goes on with
            // whatever had been set.
            try
            {
                // Both settings are made before the first Add, because each Add takes its
                // transparency from the list's TransparentColor.
                s_CategoryAndToolsImageList.TransparentColor = Color.Magenta;
                s_CategoryAndToolsImageList.ColorDepth = ColorDepth.Depth32Bit;

                // Solid construction category.
                s_BoxImage = LoadCategoryAndToolsImageList("imgBox16");
                s_BoxToolImage = LoadCategoryAndToolsImageList("imgBox16");
                s_SphereImage = LoadCategoryAndToolsImageList("imgSphere16");
                s_TorusImage = LoadCategoryAndToolsImageList("imgTorus16");
                s_ConeImage = LoadCategoryAndToolsImageList("imgCone16");
                s_CylinderImage = LoadCategoryAndToolsImageList("imgCylinder16");
                s_WedgeImage = LoadCategoryAndToolsImageList("imgWedge16");
                s_PyramidImage = LoadCategoryAndToolsImageList("imgPyramid16");
                s_ExtrusionImage = LoadCategoryAndToolsImageList("imgExtrusion16");
                s_RotationImage = LoadCategoryAndToolsImageList("imgRotation16");
                s_SweepImage = LoadCategoryAndToolsImageList("imgSweep16");

                // How-to icons follow the eleven solid icons, so from empty they take indices 11
                // to 16.
                s_HowRectImage = LoadCategoryAndToolsImageList("imgHowRect");
                s_HowPlaceImage = LoadCategoryAndToolsImageList("imgHowPlace");
                s_HowPolygonImage = LoadCategoryAndToolsImageList("imgHowPolygon");
                s_HowPolylineImage = LoadCategoryAndToolsImageList("imgHowPolyline");
                s_HowChoosePolyImage = LoadCategoryAndToolsImageList("imgHowChoosePoly");
                s_HowChoosePathImage = LoadCategoryAndToolsImageList("imgHowChoosePath");

                // From empty, the four subtraction icons take indices 17 to 20.
                s_SubBoxImage = LoadCategoryAndToolsImageList("imgSubBox16");
                s_SubPlaneImage = LoadCategoryAndToolsImageList("imgSubPlane16");
                s_SubPlaneVertImage = LoadCategoryAndToolsImageList("imgSubPlaneVert");
                s_SubPlanePointsImage = LoadCategoryAndToolsImageList("imgSubPlanePoints");

                // From empty, this block assigns indices 21 to 28, and the list holds 29 images
                // after the last Add.
                s_EditImage = LoadCategoryAndToolsImageList("imgEditObjectsTool");
                s_EditMergeImage = LoadCategoryAndToolsImageList("imgEditObjectsMerge");
                s_EditSeparateImage = LoadCategoryAndToolsImageList("imgEditObjectsSeparate");
                s_EditDissolveImage = LoadCategoryAndToolsImageList("imgEditObjectsDissolve");
                s_EditUnionImage = LoadCategoryAndToolsImageList("imgEditObjectsUnion");
                s_EditIntersectionImage = LoadCategoryAndToolsImageList("imgEditObjectsIntersection");
                s_EditDifferenceImage = LoadCategoryAndToolsImageList("imgEditObjectsDifference");
                s_EditSplitImage = LoadCategoryAndToolsImageList("imgEditObjectsSplit");

                // The GUID reads come after all image loads, so a failing image load also leaves
                // every one of these IDs unread, including all the IDs GetPrimitiveTypeForToolID
                // compares against.
                s_BoxToolID = ResourceHelper.GetGuid("ToolSolidBox");
                s_SphereID = ResourceHelper.GetGuid("ToolSolidSphere");
                s_TorusID = ResourceHelper.GetGuid("ToolSolidTorus");
                s_ConeID = ResourceHelper.GetGuid("ToolSolidCone");
                s_CylinderID = ResourceHelper.GetGuid("ToolSolidCylinder");
                s_WedgeID = ResourceHelper.GetGuid("ToolSolidWedge");
                s_PyramidID = ResourceHelper.GetGuid("ToolSolidPyramid");
                s_HowRectID = ResourceHelper.GetGuid("ToolSolidHowRect");
                s_HowPlaceID = ResourceHelper.GetGuid("ToolSolidHowPlace");
                s_ExtrusionID = ResourceHelper.GetGuid("ToolSolidExtrusion");
                s_RotationID = ResourceHelper.GetGuid("ToolSolidRotation");
                s_SweepID = ResourceHelper.GetGuid("ToolSolidSweep");
                s_SubtractBoxID = ResourceHelper.GetGuid("ToolSubtractBox");
                s_SubtractPlaneID = ResourceHelper.GetGuid("ToolSubtractPlane");
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so Initialize still builds the tool
                // tree after a failed load.
                Logging.Log(null, ex);
            }
        }

        /// <summary>
        /// Returns the index of the newly added bitmap, with magenta treated as transparent.
        /// </summary>
        private static int LoadCategoryAndToolsImageList(string bitmapName)
        {
            // An exception from GetBitmap or Add is not caught here. It reaches the catch in
            // LoadImageLists and ends the remaining loads.
            return s_CategoryAndToolsImageList.Images.Add(ResourceHelper.GetBitmap(bitmapName), s_CategoryAndToolsImageList.TransparentColor);
        }

        /// <remarks>
        /// This method is called recursively. Only enumerated leaf nodes and operations have property dialog pages.
        /// </remarks>
        private static void AddSolidPages(SolidProperties objectProperties, CsgTreeNode node, CyPageNodeCollection pageNodes)
        {
            // Any null argument ends this call quietly. In particular, a SolidTree whose Root is
            // null gives no node pages, while the main page added by AddDialogPages stays.
            if ((null == objectProperties) || (node == null) || (pageNodes == null))
            {
                return;
            }

            // Node types are tested in a fixed order: box, cylinder, sphere, cone, torus, pyramid,
            // wedge, extrusion, rotation, sweep, plane, operation. The first match builds the
            // page. A node that matches none is skipped together with its whole subtree.
            CsgNodeBox box = node as CsgNodeBox;
            if (box != null)
            {
                // true is passed to every primitive node page constructor, the opposite of the
                // false given to the main pages in AddDialogPages.
                SolidBoxPropertiesPage boxPage = new SolidBoxPropertiesPage(true);
                boxPage.SetDataReference(objectProperties);
                // SetDataReference gives the page the whole properties object, while TreeNode ties
                // it to this one CSG node. Both are set before the page is added.
                boxPage.TreeNode = box;
                boxPage.TreeImage = ResourceHelper.GetBitmap("imgBox16");
                boxPage.ListImage = ResourceHelper.GetBitmap("imgBox32");
                // The page label is the node's Name, so two nodes with the same name show the same
                // label.
                boxPage.Text = box.Name;
                pageNodes.Add(boxPage);

                // Add subnodes if there are any
                if (!node.IsLeaf)
                {
                    // Children go into this page's own PageNodes, so nesting in the page tree
                    // mirrors nesting in the CSG tree, one level per recursive call.
                    foreach (CsgTreeNode leaf in node.Leaves)
                    {
                        AddSolidPages(objectProperties, leaf, boxPage.PageNodes);
                    }
                }
            }
            else
            {
                CsgNodeCylinder cyl = node as CsgNodeCylinder;
                if (cyl != null)
                {
                    // Same steps as the box branch, with the cylinder page class and the
                    // imgCylinder16 and imgCylinder32 images.
                    SolidCylinderPropertiesPage cylPage = new SolidCylinderPropertiesPage(true);
                    cylPage.SetDataReference(objectProperties);
                    cylPage.TreeNode = cyl;
                    cylPage.TreeImage = ResourceHelper.GetBitmap("imgCylinder16");
                    cylPage.ListImage = ResourceHelper.GetBitmap("imgCylinder32");
                    cylPage.Text = cyl.Name;
                    pageNodes.Add(cylPage);

                    // Add subnodes if there are any
                    if (!node.IsLeaf)
                    {
                        foreach (CsgTreeNode leaf in node.Leaves)
                        {
                            AddSolidPages(objectProperties, leaf, cylPage.PageNodes);
                        }
                    }
                }
                else
                {
                    CsgNodeSphere sphere = node as CsgNodeSphere;
                    if (sphere != null)
                    {
                        // Sphere pages follow the same steps, using the sphere bitmaps for both
                        // tree and list images.
                        SolidSpherePropertiesPage spherePage = new SolidSpherePropertiesPage(true);
                        spherePage.SetDataReference(objectProperties);
                        spherePage.TreeNode = sphere;
                        spherePage.TreeImage = ResourceHelper.GetBitmap("imgSphere16");
                        spherePage.ListImage = ResourceHelper.GetBitmap("imgSphere32");
                        spherePage.Text = sphere.Name;
                        pageNodes.Add(spherePage);

                        // Add subnodes if there are any
                        if (!node.IsLeaf)
                        {
                            foreach (CsgTreeNode leaf in node.Leaves)
                            {
                                AddSolidPages(objectProperties, leaf, spherePage.PageNodes);
                            }
                        }
                    }
                    else
                    {
                        CsgNodeCone cone = node as CsgNodeCone;
                        if (cone != null)
                        {
                            // Cone branch, identical in shape to the box branch above it.
                            SolidConePropertiesPage conePage = new SolidConePropertiesPage(true);
                            conePage.SetDataReference(objectProperties);
                            conePage.TreeNode = cone;
                            conePage.TreeImage = ResourceHelper.GetBitmap("imgCone16");
                            conePage.ListImage = ResourceHelper.GetBitmap("imgCone32");
                            conePage.Text = cone.Name;
                            pageNodes.Add(conePage);

                            // Add subnodes if there are any
                            if (!node.IsLeaf)
                            {
                                foreach (CsgTreeNode leaf in node.Leaves)
                                {
                                    AddSolidPages(objectProperties, leaf, conePage.PageNodes);
                                }
                            }
                        }
                        else
                        {
                            CsgNodeTorus torus = node as CsgNodeTorus;
                            if (torus != null)
                            {
                                // Torus branch, same steps with the torus page class and images.
                                SolidTorusPropertiesPage torusPage = new SolidTorusPropertiesPage(true);
                                torusPage.SetDataReference(objectProperties);
                                torusPage.TreeNode = torus;
                                torusPage.TreeImage = ResourceHelper.GetBitmap("imgTorus16");
                                torusPage.ListImage = ResourceHelper.GetBitmap("imgTorus32");
                                torusPage.Text = torus.Name;
                                pageNodes.Add(torusPage);

                                // Add subnodes if there are any
                                if (!node.IsLeaf)
                                {
                                    foreach (CsgTreeNode leaf in node.Leaves)
                                    {
                                        AddSolidPages(objectProperties, leaf, torusPage.PageNodes);
                                    }
                                }
                            }
                            else
                            {
                                CsgNodePyramid pyramid = node as CsgNodePyramid;
                                if (pyramid != null)
                                {
                                    // The variable is named torusPage, but it holds the pyramid
                                    // page.
                                    SolidPyramidPropertiesPage torusPage = new SolidPyramidPropertiesPage(true);
                                    torusPage.SetDataReference(objectProperties);
                                    torusPage.TreeNode = pyramid;
                                    torusPage.TreeImage = ResourceHelper.GetBitmap("imgPyramid16");
                                    torusPage.ListImage = ResourceHelper.GetBitmap("imgPyramid32");
                                    torusPage.Text = pyramid.Name;
                                    pageNodes.Add(torusPage);

                                    // Add subnodes if there are any
                                    if (!node.IsLeaf)
                                    {
                                        foreach (CsgTreeNode leaf in node.Leaves)
                                        {
                                            AddSolidPages(objectProperties, leaf, torusPage.PageNodes);
                                        }
                                    }
                                }
                                else
                                {
                                    CsgNodeWedge wedge = node as CsgNodeWedge;
                                    if (wedge != null)
                                    {
                                        // Wedge branch, same steps with the wedge page class and
                                        // images.
                                        SolidWedgePropertiesPage wedgePage = new SolidWedgePropertiesPage(true);
                                        wedgePage.SetDataReference(objectProperties);
                                        wedgePage.TreeNode = wedge;
                                        wedgePage.TreeImage = ResourceHelper.GetBitmap("imgWedge16");
                                        wedgePage.ListImage = ResourceHelper.GetBitmap("imgWedge32");
                                        wedgePage.Text = wedge.Name;
                                        pageNodes.Add(wedgePage);

                                        // Add subnodes if there are any
                                        if (!node.IsLeaf)
                                        {
                                            foreach (CsgTreeNode leaf in node.Leaves)
                                            {
                                                AddSolidPages(objectProperties, leaf, wedgePage.PageNodes);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        CsgNodeExtrusion extrusion = node as CsgNodeExtrusion;
                                        if (extrusion != null)
                                        {
                                            // Extrusion, rotation and sweep pages use
                                            // ExtrusionPropertiesPage, RotationPropertiesPage and
                                            // SweepPropertiesPage, which lack the Solid prefix of
                                            // the primitive page classes, but are set up the same
                                            // way.
                                            ExtrusionPropertiesPage extrusionPage = new ExtrusionPropertiesPage(true);
                                            extrusionPage.SetDataReference(objectProperties);
                                            extrusionPage.TreeNode = extrusion;
                                            extrusionPage.TreeImage = ResourceHelper.GetBitmap("imgExtrusion16");
                                            extrusionPage.ListImage = ResourceHelper.GetBitmap("imgExtrusion32");
                                            extrusionPage.Text = extrusion.Name;
                                            pageNodes.Add(extrusionPage);

                                            // Add subnodes if there are any
                                            if (!node.IsLeaf)
                                            {
                                                foreach (CsgTreeNode leaf in node.Leaves)
                                                {
                                                    AddSolidPages(objectProperties, leaf, extrusionPage.PageNodes);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            CsgNodeRotation rotation = node as CsgNodeRotation;
                                            if (rotation != null)
                                            {
                                                RotationPropertiesPage rotationPage = new RotationPropertiesPage(true);
                                                rotationPage.SetDataReference(objectProperties);
                                                rotationPage.TreeNode = rotation;
                                                rotationPage.TreeImage = ResourceHelper.GetBitmap("imgRotation16");
                                                rotationPage.ListImage = ResourceHelper.GetBitmap("imgRotation32");
                                                rotationPage.Text = rotation.Name;
                                                pageNodes.Add(rotationPage);

                                                // Add subnodes if there are any
                                                if (!node.IsLeaf)
                                                {
                                                    foreach (CsgTreeNode leaf in node.Leaves)
                                                    {
                                                        AddSolidPages(objectProperties, leaf, rotationPage.PageNodes);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                CsgNodeSweep sweep = node as CsgNodeSweep;
                                                if (sweep != null)
                                                {
                                                    // The sweep page is the last non-subtraction node
                                                    // page built with true.
                                                    SweepPropertiesPage sweepPage = new SweepPropertiesPage(true);
                                                    sweepPage.SetDataReference(objectProperties);
                                                    sweepPage.TreeNode = sweep;
                                                    sweepPage.TreeImage = ResourceHelper.GetBitmap("imgSweep16");
                                                    sweepPage.ListImage = ResourceHelper.GetBitmap("imgSweep32");
                                                    sweepPage.Text = sweep.Name;
                                                    pageNodes.Add(sweepPage);

                                                    // Add subnodes if there are any
                                                    if (!node.IsLeaf)
                                                    {
                                                        foreach (CsgTreeNode leaf in node.Leaves)
                                                        {
                                                            AddSolidPages(objectProperties, leaf, sweepPage.PageNodes);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    CsgNodePlane plane = node as CsgNodePlane;
                                                    if (plane != null)
                                                    {
                                                        SolidPlanePropertiesPage planePage = new SolidPlanePropertiesPage(true);
                                                        planePage.SetDataReference(objectProperties);
                                                        planePage.TreeNode = plane;
                                                        // The plane page shows the subtract-plane icons, the
                                                        // same imgSubPlane16 bitmap used by the subtraction
                                                        // plane tool.
                                                        planePage.TreeImage = ResourceHelper.GetBitmap("imgSubPlane16");
                                                        planePage.ListImage = ResourceHelper.GetBitmap("imgSubPlane32");
                                                        planePage.Text = plane.Name;
                                                        pageNodes.Add(planePage);

                                                        // Add subnodes if there are any
                                                        if (!node.IsLeaf)
                                                        {
                                                            foreach (CsgTreeNode leaf in node.Leaves)
                                                            {
                                                                AddSolidPages(objectProperties, leaf, planePage.PageNodes);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        CsgNodeOperation op = node as CsgNodeOperation;
                                                        if (op != null)
                                                        {
                                                            // Operation pages are built without the bool
                                                            // argument and get no tree or list images.
                                                            BooleanOperationPropertiesPage opPage = new BooleanOperationPropertiesPage();
                                                            opPage.SetDataReference(objectProperties);
                                                            opPage.TreeNode = op;
                                                            opPage.Text = op.Name;
                                                            pageNodes.Add(opPage);

                                                            // Add subnodes if there are any
                                                            if (!node.IsLeaf)
                                                            {
                                                                // Each operation page holds the pages of its own
                                                                // children, so a tree of nested operations gives
                                                                // nested operation pages, each containing its
                                                                // operands' pages.
                                                                foreach (CsgTreeNode leaf in node.Leaves)
                                                                {
                                                                    AddSolidPages(objectProperties, leaf, opPage.PageNodes);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }                                                
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a primitive tool ID to its type. The subtraction box also maps to Box. Unknown IDs,
        /// including the how-to and plane IDs, give None.
        /// </summary>
        private static PrimitiveType GetPrimitiveTypeForToolID(Guid functionID)
        {
            // None is the starting value and is returned only when no comparison below matches.
            PrimitiveType primitiveType = PrimitiveType.None;

            // The tests run in order and the first match wins. Both the solid box ID and the
            // subtraction box ID give Box, which is why StartBoxRect and StartBoxPlace test for
            // the subtraction ID separately.
            if ((functionID == s_BoxToolID) || (functionID == s_SubtractBoxID))
            {
                primitiveType = PrimitiveType.Box;
            }
            else if (functionID == s_SphereID)
            {
                primitiveType = PrimitiveType.Sphere;

            }
            else if (functionID == s_TorusID)
            {
                primitiveType = PrimitiveType.Torus;
            }
            else if (functionID == s_ConeID)
            {
                primitiveType = PrimitiveType.Cone;
            }
            else if (functionID == s_CylinderID)
            {
                primitiveType = PrimitiveType.Cylinder;
            }
            else if (functionID == s_WedgeID)
            {
                primitiveType = PrimitiveType.Wedge;
            }
            else if (functionID == s_PyramidID)
            {
                primitiveType = PrimitiveType.Pyramid;
            }
            else if (functionID == s_ExtrusionID)
            {
                primitiveType = PrimitiveType.Extrusion;
            }
            else if (functionID == s_RotationID)
            {
                primitiveType = PrimitiveType.Rotation;
            }
            else if (functionID == s_SweepID)
            {
                primitiveType = PrimitiveType.Sweep;
            }
            // s_SubtractPlaneID and every how-to ID fall through to None, so a handler given one
            // of them pushes nothing.
            return primitiveType;
        }

        #endregion
    }
}
