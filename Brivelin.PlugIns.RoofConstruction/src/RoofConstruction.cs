/*
 * Plugs roof, dormer, roof-window and solar-panel construction into the host application. The
 * constructor fills a shared image list and hooks roof-conversion and document events. Initialize,
 * which can only run on an already constructed instance, builds the category tool tree and a
 * toolbar toggle, registers object types, properties objects, a menu entry and specialized
 * placement tools, and subscribes to dialog-page and cursor requests. Tool clicks land in static
 * handlers that push a construction tool onto the document's tool stack, while the dialog handler
 * builds the page tree for whichever properties object is being edited. The cladding toggle edits
 * the clicked view's visibility lists.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Reflection;      // fuer Assembly

using System.Windows.Forms;
using System.Drawing;         // fuer Bitmaps

using Brivelin.CyCore;         // fuer DocManager

using Brivelin.CyPlugIn;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using CyUtil = Brivelin.PrilaZo;


using Brivelin.CyMath;
using Brivelin.CyAEC.Elements.Roof;

using Brivelin.CyAEC.Elements;

using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Openings;

using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Collections;

using Brivelin.CyAEC.Elements.RoofPanels;

// wg Materials

using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof.Cladding;

using Brivelin.PlugIns.RoofConstruction.Dormers;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>
	///  MainClass;
	///  PropertiesPage RoofConstructionPage/ RoofSectionPage
	///  depends on AEC.BaseMaterial
	///  depends on GUIBase.CyDialogPage
	///  depends on GUIBase.CyDialogData
	///  depends on GUIBase.CyDialogObject
	/// </summary>
	public class RoofConstruction : IPlugIn
	{
		/// <summary>
		/// imageList for RoofConstruction
		/// </summary>
		static readonly ImageList imgList = new ImageList();

		#region roof construction

		/// <summary>
		/// RoofConstruction category	
		/// </summary>
		private readonly String pPlugInName = ResourceHelper.GetString("PlugInName");
		/// <summary>
		/// Description, author and name come from the plug-in's resources and are read once per
		/// instance when it is created; the properties below return these cached strings.
		/// </summary>
		private readonly String pPlugInDescription = ResourceHelper.GetString("PlugInDescription");
		private readonly String pPlugInAuthor = ResourceHelper.GetString("PlugInAuthor");
		/// <summary>
		/// The version is the executing assembly's own version, formatted by Version.ToString.
		/// </summary>
		private readonly String pPlugInVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		#endregion

		#region image index

		/// <summary>
		/// Positions of each bitmap in the static image list, set by the constructor as each image
		/// is added. Initialize copies them into the tools, so the constructor must have run first
		/// or every index would still be 0.
		/// </summary>
		private static int GIdxCategory_Roof;

		private static int GIdxClickPlaceRoof;
		private static int GIdxMethodRoofRect;
		private static int GIdxMethodRoofPoly;
		private static int GIdxMethodAuto;
		private static int GIdxDormerShed;
		private static int GIdxDormerGabled;
		private static int GIdxDormerTriangle;
		private static int GIdxDormerHip;
		private static int GIdxDormerTrapezoidal;
		private static int GIdxDormerArc;
		private static int GIdxDormerEyebrow;
		private static int GIdxMethodDormerHow1;
		private static int GIdxMethodDormer2P;
		private static int GIdxClickPlaceRoofWindow;
		private static int GIdxClickPlaceSolarPanel;
		private static int GIdxTBPlaceFree;
		private static int GIdxTBPlaceMatrix;
		private static int GIdxTBPlaceRelative;
		private static int GIdxTBCladdingOnOff;
		#endregion

		#region constructor / destructor

		/// <summary>
		///  construktor of plugin
		/// </summary>
		public RoofConstruction()
		{
			// - constructor	- - - - - - - - - - - - -
			imgList.TransparentColor = Color.Magenta;

			// The list is static and shared, so it is cleared before loading; a second instance
			// then rebuilds the same sequence instead of appending duplicates, and the indices
			// stored below stay valid.
			imgList.Images.Clear();
			// The category icon and the insert-roof tool load the same bitmap as two separate
			// entries, so each has its own index.
			GIdxCategory_Roof = imgList.Images.Add(new Bitmap(typeof(RoofConstruction), "Images.insertRoofShape.bmp"), imgList.TransparentColor);
			GIdxClickPlaceRoof = imgList.Images.Add(new Bitmap(typeof(RoofConstruction), "Images.insertRoofShape.bmp"), imgList.TransparentColor);
			GIdxMethodRoofRect = imgList.Images.Add(new Bitmap(typeof(RoofConstruction), "Images.howRoofRect.bmp"), imgList.TransparentColor);
			GIdxMethodRoofPoly = imgList.Images.Add(new Bitmap(typeof(RoofConstruction), "Images.howRoofPoly.bmp"), imgList.TransparentColor);
			GIdxMethodAuto = imgList.Images.Add(new Bitmap(typeof(RoofConstruction), "Images.howRoofAuto.bmp"), imgList.TransparentColor);
			GIdxDormerShed = imgList.Images.Add(new Bitmap(typeof(RoofConstruction), "Images.DormerShed.bmp"), imgList.TransparentColor);
			GIdxDormerGabled = imgList.Images.Add(new Bitmap(typeof(RoofConstruction), "Images.DormerGable.bmp"), imgList.TransparentColor);
			GIdxDormerTriangle = imgList.Images.Add(new Bitmap(typeof(RoofConstruction), "Images.DormerTriangle.bmp"), imgList.TransparentColor);
			GIdxDormerHip = imgList.Images.Add(new Bitmap(typeof(RoofConstruction), "Images.DormerHip.bmp"), imgList.TransparentColor);
			GIdxDormerTrapezoidal = imgList.Images.Add(new Bitmap(typeof(RoofConstruction), "Images.DormerTrapezoidal.bmp"), imgList.TransparentColor);
			GIdxDormerArc = imgList.Images.Add(new Bitmap(typeof(RoofConstruction), "Images.DormerArc.bmp"), imgList.TransparentColor);
			GIdxDormerEyebrow = imgList.Images.Add(new Bitmap(typeof(RoofConstruction), "Images.DormerEyebrow.bmp"), imgList.TransparentColor);
			// Some images come from embedded files addressed by type and resource name, others
			// through ResourceHelper by key; either way, Images.Add returns the new entry's index,
			// which is what the fields keep.
			GIdxMethodDormerHow1 = imgList.Images.Add((Bitmap)ResourceHelper.LoadBitmap("imgDormerHow1"), imgList.TransparentColor);
			GIdxMethodDormer2P = imgList.Images.Add(new Bitmap(typeof(RoofConstruction), "Images.DormerHow2Points.bmp"), imgList.TransparentColor);
			GIdxClickPlaceRoofWindow = imgList.Images.Add((Bitmap)ResourceHelper.LoadBitmap("btnRoofWindow"), imgList.TransparentColor);
			GIdxClickPlaceSolarPanel = imgList.Images.Add((Bitmap)ResourceHelper.LoadBitmap("btnSolarPanel"), imgList.TransparentColor);
			GIdxTBPlaceFree = imgList.Images.Add((Bitmap)ResourceHelper.LoadBitmap("btnDefaultHowFree"), imgList.TransparentColor);
			// This image and the cladding toggle image pass Color.Transparent instead of the
			// list's magenta transparent colour.
			GIdxTBPlaceMatrix = imgList.Images.Add((Bitmap)ResourceHelper.LoadBitmap("btnDefaultHowMatrix"), Color.Transparent);
			GIdxTBPlaceRelative = imgList.Images.Add((Bitmap)ResourceHelper.LoadBitmap("btnDefaultHowRelative"), imgList.TransparentColor);
			GIdxTBCladdingOnOff = imgList.Images.Add((Bitmap)ResourceHelper.LoadBitmap("imgCladdingOnOff"), Color.Transparent);

			// These subscriptions happen in the constructor rather than in Initialize, so they are
			// in place from the moment the plug-in object exists.
			BaseRoof.OnConvertRoof += new BaseRoof.OnConvertRoofEventHandler(Roof_OnConvertRoof);
			CyCore.Application.DocManager.DocumentCreated += new DocumentEventHandler(DocManager_DocumentCreated);
			CyCore.Application.DocManager.DocumentLoaded += new DocumentEventHandler(DocManager_DocumentLoaded);
		}

		#endregion

		#region IPlugIn Author\Name\Version

		/// <summary>
		///  initialize the plugin
		///  	-	roof construction category for AEC.BaseRoofShape object
		///  		-> tool: new roof
		///  	-	dormer construction category for AEC.DormerBaseShape object
		///  		-> tool: new Dormer
		/// </summary>
		/// <param name="plugInHost"></param>
		public void Initialize(IPlugInHost plugInHost)
		{
			// -  - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
			// initialize Dormer objects
			//
			String lCategoryName = ResourceHelper.GetString("strCategoryRoofConstruction");

			// The second argument is false; when no category with this localized name is found, a
			// new one is created below.
			BaseObjectCategory oCategory = CyCore.Application.Categories.FindCategoryByName(lCategoryName, false);

			if (oCategory == null)
			{
				// The new category has no parent; the meaning of the three true flags is set by
				// BaseObjectCategory.
				oCategory = new BaseObjectCategory(null, lCategoryName, true, true, true);
			}

			Type lRoofObjectType = typeof(BaseRoofShape);
			// Both roof shapes and dormer shapes are registered under the same category, each with
			// its localized display name.
			plugInHost.RegisterBaseObjectType(oCategory, lRoofObjectType, ResourceHelper.GetString("strRoof"), true);
			plugInHost.RegisterBaseObjectType(oCategory, typeof(BaseDormerShape), ResourceHelper.GetString("strDormerDetails"), true);

			// Three named sub-types are attached to the roof shape type: cladding, structure and
			// details, in that order. CladdingOn builds a three-flag visibility entry for
			// BaseRoofShape and uses flag 0, which lines up with the first entry here.
			oCategory.BaseObjectSubTypes.Add(lRoofObjectType,
				new String[] {
					 ResourceHelper.GetString("strRoofCladding")
					,ResourceHelper.GetString("strRoofStructure")
					,ResourceHelper.GetString("strRoofDetails")
				}
			);

			// The descriptor collects everything the host needs to show the category: owning
			// plug-in, image list, icon index, name and the tool tree built below.
			CategoryToolsData lCategoryToolsData = new CategoryToolsData(ResourceHelper.GetGuid("RoofConstruction"));
			lCategoryToolsData.CategoryPlugIn = this;
			lCategoryToolsData.CategoryAndToolsImageList = imgList;
			lCategoryToolsData.CategoryImageIndex = GIdxCategory_Roof;
			lCategoryToolsData.CategoryName = ResourceHelper.GetString("CategoryName");
			lCategoryToolsData.CategoryToolTipText = lCategoryToolsData.CategoryName;
			lCategoryToolsData.CategoryTools = new ToolsDataList();

			// ROOF - - - - - - - - - - - - - - - - - -
			ToolsData lTool_InsertRoof = new ToolsData(ResourceHelper.GetGuid("mt_RoofInsert"));
			// The top roof entry is of type empty; it only groups the start tool beneath it.
			lTool_InsertRoof.ToolName = ResourceHelper.GetString("strRoofInsert");
			lTool_InsertRoof.ToolType = ToolsData.TypeOfTool.empty;
			lTool_InsertRoof.ToolImageIndex = GIdxClickPlaceRoof;
			lTool_InsertRoof.ToolTipText = lTool_InsertRoof.ToolName;
			lTool_InsertRoof.SubOrHowTools = new ToolsDataList();

			// Tree built for roofs: insert-roof group, then a start tool bound to roof shapes with
			// sub-type 0, then three how-tools (rectangle, polygon, one point) under that start
			// tool.
			lCategoryToolsData.CategoryTools.Add(lTool_InsertRoof);

			//adding of roof object 
			ToolsData lTool_StartInsertRoof = new ToolsData(ResourceHelper.GetGuid("st_insertRoof"));
			lTool_StartInsertRoof.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_StartInsertRoof.ToolName = ResourceHelper.GetString("insertRoofShape");
			lTool_StartInsertRoof.ToolTipText = lTool_StartInsertRoof.ToolName;
			lTool_StartInsertRoof.ToolImageIndex = GIdxClickPlaceRoof;
			// Binds the start tool to roof shapes with sub-type 0.
			lTool_StartInsertRoof.AttachToBaseObjectType(typeof(BaseRoofShape), 0);
			lTool_InsertRoof.SubOrHowTools.Add(lTool_StartInsertRoof);

			// 1. Method: rect. defined roof object
			ToolsData lTool_RoofHow_Rect = new ToolsData(ResourceHelper.GetGuid("ht_howRoofRect"));
			// Each how-tool carries a click handler; the start and group tools above it have none
			// and only organise the tree.
			lTool_RoofHow_Rect.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_RoofHow_Rect.ToolName = ResourceHelper.GetString("howRoofRect");
			lTool_RoofHow_Rect.ToolTipText = lTool_RoofHow_Rect.ToolName;
			lTool_RoofHow_Rect.ToolImageIndex = GIdxMethodRoofRect;
			lTool_RoofHow_Rect.ToolClickHandler = new ToolClickEventHandler(OnNewRoofRect_Click);

			// SubOrHowTools is never assigned for the start tool above, so the list is created
			// here when still null; the same check before the polygon and auto methods then finds
			// it present.
			if (lTool_StartInsertRoof.SubOrHowTools == null)
			{
				lTool_StartInsertRoof.SubOrHowTools = new ToolsDataList();
			}

			lTool_StartInsertRoof.SubOrHowTools.Add(lTool_RoofHow_Rect);

			// 2. Method: poly. defined roof object
			ToolsData lTool_RoofHow_Poly = new ToolsData(ResourceHelper.GetGuid("ht_howRoofPoly"));
			lTool_RoofHow_Poly.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_RoofHow_Poly.ToolName = ResourceHelper.GetString("howRoofPoly");
			lTool_RoofHow_Poly.ToolTipText = lTool_RoofHow_Poly.ToolName;
			lTool_RoofHow_Poly.ToolImageIndex = GIdxMethodRoofPoly;
			lTool_RoofHow_Poly.ToolClickHandler = new ToolClickEventHandler(OnNewRoofPoly_Click);

			if (lTool_StartInsertRoof.SubOrHowTools == null)
			{
				lTool_StartInsertRoof.SubOrHowTools = new ToolsDataList();
			}

			lTool_StartInsertRoof.SubOrHowTools.Add(lTool_RoofHow_Poly);

			// 3. Method: auto. defined roof object
			ToolsData lTool_RoofHow_Auto = new ToolsData(ResourceHelper.GetGuid("ht_howRoofAuto"));
			lTool_RoofHow_Auto.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_RoofHow_Auto.ToolName = ResourceHelper.GetString("howRoofAuto");
			lTool_RoofHow_Auto.ToolTipText = lTool_RoofHow_Auto.ToolName;
			lTool_RoofHow_Auto.ToolImageIndex = GIdxMethodAuto;
			lTool_RoofHow_Auto.ToolClickHandler = new ToolClickEventHandler(OnNewRoofAuto_Click);

			if (lTool_StartInsertRoof.SubOrHowTools == null)
			{
				lTool_StartInsertRoof.SubOrHowTools = new ToolsDataList();
			}

			lTool_StartInsertRoof.SubOrHowTools.Add(lTool_RoofHow_Auto);

			// DORMER - - - - - - - - - - - - - - - - - -
			ToolsData lTool_InsertDormer = new ToolsData(ResourceHelper.GetGuid("Dormers"));
			// The dormer group uses the gable dormer icon.
			lTool_InsertDormer.ToolName = ResourceHelper.GetString("Dormers");
			lTool_InsertDormer.ToolType = ToolsData.TypeOfTool.empty;
			lTool_InsertDormer.ToolImageIndex = GIdxDormerGabled;
			lTool_InsertDormer.ToolTipText = lTool_InsertDormer.ToolName;
			// Seven dormer-type tools follow, each bound to BaseDormerShape with its eDormerTypes
			// value cast to int as sub-type.
			lTool_InsertDormer.SubOrHowTools = new ToolsDataList();

			lCategoryToolsData.CategoryTools.Add(lTool_InsertDormer);

			// 1. Typ : GABLE
			ToolsData lTool_InsertGable = new ToolsData(ResourceHelper.GetGuid("DormerGable"));
			lTool_InsertGable.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_InsertGable.ToolName = ResourceHelper.GetString("DormerGable");
			lTool_InsertGable.ToolTipText = lTool_InsertGable.ToolName;
			lTool_InsertGable.ToolImageIndex = GIdxDormerGabled;
			// The cast enum value is the sub-type number the host associates with this tool.
			lTool_InsertGable.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.eGable);
			lTool_InsertDormer.SubOrHowTools.Add(lTool_InsertGable);

			// 2. Typ : SHED
			ToolsData lTool_InsertShed = new ToolsData(ResourceHelper.GetGuid("DormerShed"));
			lTool_InsertShed.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_InsertShed.ToolName = ResourceHelper.GetString("DormerShed");
			lTool_InsertShed.ToolTipText = lTool_InsertShed.ToolName;
			lTool_InsertShed.ToolImageIndex = GIdxDormerShed;
			lTool_InsertShed.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.eShed);
			lTool_InsertDormer.SubOrHowTools.Add(lTool_InsertShed);

			// 3. Typ : HIP
			ToolsData lTool_InsertHip = new ToolsData(ResourceHelper.GetGuid("DormerHip"));
			lTool_InsertHip.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_InsertHip.ToolName = ResourceHelper.GetString("DormerHip");
			lTool_InsertHip.ToolTipText = lTool_InsertHip.ToolName;
			lTool_InsertHip.ToolImageIndex = GIdxDormerHip;
			lTool_InsertHip.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.eHip);
			lTool_InsertDormer.SubOrHowTools.Add(lTool_InsertHip);

			// 4. Typ : TRIANGLE
			ToolsData lTool_InsertTriangle = new ToolsData(ResourceHelper.GetGuid("DormerTriangle"));
			lTool_InsertTriangle.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_InsertTriangle.ToolName = ResourceHelper.GetString("DormerTriangle");
			lTool_InsertTriangle.ToolTipText = lTool_InsertTriangle.ToolName;
			lTool_InsertTriangle.ToolImageIndex = GIdxDormerTriangle;
			lTool_InsertTriangle.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.eTriangle);
			lTool_InsertDormer.SubOrHowTools.Add(lTool_InsertTriangle);

			// 5. Typ : Trapezoidal
			ToolsData lTool_InsertTrapezoidal = new ToolsData(ResourceHelper.GetGuid("DormerTrapezoidal"));
			lTool_InsertTrapezoidal.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_InsertTrapezoidal.ToolName = ResourceHelper.GetString("DormerTrapez");
			lTool_InsertTrapezoidal.ToolTipText = lTool_InsertTrapezoidal.ToolName;
			lTool_InsertTrapezoidal.ToolImageIndex = GIdxDormerTrapezoidal;
			lTool_InsertTrapezoidal.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.eTrapezoidal);
			lTool_InsertDormer.SubOrHowTools.Add(lTool_InsertTrapezoidal);

			// 6.
			ToolsData lTool_InsertArc = new ToolsData(ResourceHelper.GetGuid("DormerArc"));
			lTool_InsertArc.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_InsertArc.ToolName = ResourceHelper.GetString("DormerArc");
			lTool_InsertArc.ToolTipText = lTool_InsertArc.ToolName;
			lTool_InsertArc.ToolImageIndex = GIdxDormerArc;
			lTool_InsertArc.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.eArc);
			lTool_InsertDormer.SubOrHowTools.Add(lTool_InsertArc);

			// 7.
			ToolsData lTool_InsertEyebrow = new ToolsData(ResourceHelper.GetGuid("DormerEyebrow"));
			lTool_InsertEyebrow.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_InsertEyebrow.ToolName = ResourceHelper.GetString("DormerEyebrow");
			lTool_InsertEyebrow.ToolTipText = lTool_InsertEyebrow.ToolName;
			lTool_InsertEyebrow.ToolImageIndex = GIdxDormerEyebrow;
			lTool_InsertEyebrow.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.eEyebrow);
			lTool_InsertDormer.SubOrHowTools.Add(lTool_InsertEyebrow);

			// 8. Method: how 1 for all, defined dormer object
			ToolsData lTool_DormerHow1 = new ToolsData(ResourceHelper.GetGuid("DormerHow1"));
			// The how-tool instances are created once and attached to every dormer type in the
			// loop below, so all seven types share the same two how objects.
			lTool_DormerHow1.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_DormerHow1.ToolName = ResourceHelper.GetString("DormerHow1");
			lTool_DormerHow1.ToolTipText = lTool_DormerHow1.ToolName;
			lTool_DormerHow1.ToolImageIndex = GIdxMethodDormerHow1;
			lTool_DormerHow1.ToolClickHandler = new ToolClickEventHandler(OnNewDormerHow1_Click);

			// Unlike the other tools, this one uses a guid literal written into the code rather
			// than one from ResourceHelper.
			ToolsData lTool_DormerHow2P = new ToolsData(new Guid("{7D426692-636A-4B48-8075-47F35D6B23AD}"));
			lTool_DormerHow2P.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_DormerHow2P.ToolName = ResourceHelper.GetString("dormerHow2P");
			lTool_DormerHow2P.ToolTipText = lTool_DormerHow2P.ToolName;
			lTool_DormerHow2P.ToolImageIndex = GIdxMethodDormer2P;
			lTool_DormerHow2P.ToolClickHandler = new ToolClickEventHandler(OnNewDormerHow2P_Click);

			// else error
			foreach(ToolsData lData in lTool_InsertDormer.SubOrHowTools)
			{
				// Dormer-type tools are created without a sub-tool list, so one is made before
				// adding the shared how-tools.
				if (lData.SubOrHowTools == null)
				{
					lData.SubOrHowTools = new ToolsDataList();
				}

				// Each dormer type receives the one-point how first and the two-point how second.
				lData.SubOrHowTools.Add(lTool_DormerHow1);
				lData.SubOrHowTools.Add(lTool_DormerHow2P);
			}

			// ROOFWINDOW - - - - - - - - - - - - - - - - - -
			// grouptool for ROOFWINDOW
			ToolsData lTool_RoofWindow = new ToolsData(ResourceHelper.GetGuid("RoofWindowTool"));
			// The roof-window group tool is itself a startHowTool bound to BaseRoofWindow sub-type
			// 0, and its single how-tool places freely.
			lTool_RoofWindow.ToolName = ResourceHelper.GetString("strRoofWindowToolName");
			lTool_RoofWindow.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_RoofWindow.ToolImageIndex = GIdxClickPlaceRoofWindow;
			lTool_RoofWindow.ToolTipText = lTool_RoofWindow.ToolName;
			lTool_RoofWindow.AttachToBaseObjectType(typeof(BaseRoofWindow), 0);
			lTool_RoofWindow.SubOrHowTools = new ToolsDataList();

			lCategoryToolsData.CategoryTools.Add(lTool_RoofWindow);

			// grouptool: how1
			ToolsData lTool_RoofWindowHow1 = new ToolsData(ResourceHelper.GetGuid("RoofWindowHowFree"));
			lTool_RoofWindowHow1.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_RoofWindowHow1.ToolName = ResourceHelper.GetString("strHowPlaceFree");
			lTool_RoofWindowHow1.ToolTipText = lTool_RoofWindowHow1.ToolName;
			lTool_RoofWindowHow1.ToolImageIndex = GIdxTBPlaceFree;
			lTool_RoofWindowHow1.ToolClickHandler = new ToolClickEventHandler(OnPlaceRoofWindowAuto_Click);
			lTool_RoofWindow.SubOrHowTools.Add(lTool_RoofWindowHow1);

			// roofwindow propeties registrieren
			plugInHost.RegisterBasePropertiesObject(new BaseRoofWindowProperties());
			// Three properties objects are registered for roof windows: their own properties,
			// generic opening properties bound to BaseRoofWindow sub-type 0, and the
			// representation.
			plugInHost.RegisterBasePropertiesObject(new BaseOpeningProperties(typeof(BaseRoofWindow), 0));
			plugInHost.RegisterBasePropertiesObject(new RoofWindowRepresentationProperties());

			//observe event OnGetBaseObjectCursor
			BaseObject.CursorRequest += new BaseObject.CursorRequestEventHandler(BaseObject_CursorRequestRoofWindow);

			// SOLARPANEL - - - - - - - - - - - - - - - - - -
			// grouptool for SOLARPANEL
			ToolsData lTool_SolarPanel = new ToolsData(ResourceHelper.GetGuid("SolarPanelTool"));
			// The solar-panel group follows the roof-window pattern, with a matrix how-tool added
			// first and a free how-tool second.
			lTool_SolarPanel.ToolName = ResourceHelper.GetString("strSolarPanelToolName");
			lTool_SolarPanel.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_SolarPanel.ToolImageIndex = GIdxClickPlaceSolarPanel;
			lTool_SolarPanel.ToolTipText = lTool_SolarPanel.ToolName;
			lTool_SolarPanel.AttachToBaseObjectType(typeof(BaseSolarPanel), 0);
			// The list constructor receives 2, matching the two how-tools added below.
			lTool_SolarPanel.SubOrHowTools = new ToolsDataList(2);

			lCategoryToolsData.CategoryTools.Add(lTool_SolarPanel);

			// grouptool: how
			ToolsData lTool_SolarPanelHowMatrix = new ToolsData(ResourceHelper.GetGuid("SolarPanelHowMatrix"));
			lTool_SolarPanelHowMatrix.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_SolarPanelHowMatrix.ToolName = ResourceHelper.GetString("strHowPlaceMatrix");
			lTool_SolarPanelHowMatrix.ToolTipText = lTool_SolarPanelHowMatrix.ToolName;
			lTool_SolarPanelHowMatrix.ToolImageIndex = GIdxTBPlaceMatrix;
			// Matrix placement is handled by OnPlaceMatrix_Click, free placement by
			// OnPlaceSolarPanelAuto_Click.
			lTool_SolarPanelHowMatrix.ToolClickHandler = new ToolClickEventHandler(OnPlaceMatrix_Click);
			lTool_SolarPanel.SubOrHowTools.Add(lTool_SolarPanelHowMatrix);

			ToolsData lTool_SolarPanelHowFree = new ToolsData(ResourceHelper.GetGuid("SolarPanelHowFree"));
			lTool_SolarPanelHowFree.ToolType = ToolsData.TypeOfTool.startHowTool;
			lTool_SolarPanelHowFree.ToolName = ResourceHelper.GetString("strHowPlaceFree");
			lTool_SolarPanelHowFree.ToolTipText = lTool_SolarPanelHowFree.ToolName;
			lTool_SolarPanelHowFree.ToolImageIndex = GIdxTBPlaceFree;
			lTool_SolarPanelHowFree.ToolClickHandler = new ToolClickEventHandler(OnPlaceSolarPanelAuto_Click);
			lTool_SolarPanel.SubOrHowTools.Add(lTool_SolarPanelHowFree);

			// solarpanel propeties registrieren
			plugInHost.RegisterBasePropertiesObject(new BaseSolarPanelProperties());
			plugInHost.RegisterBasePropertiesObject(new RoofPanelRepresentationProperties(typeof(BaseSolarPanel), 0));

			//observe event OnGetBaseObjectCursor
			BaseObject.CursorRequest += new BaseObject.CursorRequestEventHandler(BaseObject_CursorRequestSolarPanel);

			// TOOLBARS - - - - - - - - - - - - - - - - - -
			ToolbarToolsData lToolbarToolsData = new ToolbarToolsData(ApplicationToolbars.Misc);

			// The toolbar descriptor targets the Misc toolbar, shares the category image list and
			// holds only the cladding toggle.
			lToolbarToolsData.ParentPlugIn = this;
			lToolbarToolsData.ToolbarToolsImageList = imgList;
			lToolbarToolsData.ToolbarTools = new ToolsDataList(1);

			ToolsData lTool_CladdingOnOff = new ToolsData(ResourceHelper.GetGuid("CladdingOnOff"));
			lTool_CladdingOnOff.ToolName = ResourceHelper.GetString("strCladdingOnOff");
			// A toggleTool shown as a plain button; each click runs CladdingOn.
			lTool_CladdingOnOff.ToolType = ToolsData.TypeOfTool.toggleTool;
			lTool_CladdingOnOff.ToolImageIndex = GIdxTBCladdingOnOff;
			lTool_CladdingOnOff.ToolTipText = lTool_CladdingOnOff.ToolName;
			lTool_CladdingOnOff.DisplayStyle = ToolsData.ToolStyle.button;
			lTool_CladdingOnOff.ToolClickHandler = new ToolClickEventHandler(CladdingOn);

			lToolbarToolsData.ToolbarTools.Add(lTool_CladdingOnOff);

			// add tools to bars and categories
			plugInHost.ToolbarAddTools(lToolbarToolsData);
			// The toolbar and category descriptors are handed over only after their tool trees are
			// complete.
			plugInHost.CategoryAddTools(lCategoryToolsData);

			// register element properties for dialogs
			// roof
			RoofShapeProperties lDefaultDlgProperties = new RoofShapeProperties();
			// The roof properties object is registered first, then one properties object for each
			// of the seven dormer types.
			plugInHost.RegisterBasePropertiesObject(lDefaultDlgProperties);

			// dormers
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.eShed));
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.eArc));
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.eEyebrow));
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.eGable));
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.eHip));
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.eTrapezoidal));
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.eTriangle));

			// dormer walls
			// dormer frontwall
			plugInHost.RegisterBasePropertiesObject(
					new BaseWallProperties(
						typeof(BaseDormerShape),
						BaseDormer.WallSubType(WallLocation.eFront),
						false
					)
			);
			// dormer leftwall
			plugInHost.RegisterBasePropertiesObject(
					new BaseWallProperties(
						typeof(BaseDormerShape),
						BaseDormer.WallSubType(WallLocation.eLeft),
						false
					)
			);
			// dormer rightwall
			plugInHost.RegisterBasePropertiesObject(
					new BaseWallProperties(
						typeof(BaseDormerShape),
						BaseDormer.WallSubType(WallLocation.eRight),
						false
					)
			);

			// dormer frontwall
			plugInHost.RegisterBasePropertiesObject(
					new BaseLayoutProperties(
						typeof(BaseDormerShape),
						BaseDormer.WallSubType(WallLocation.eFront),
						false
					)
			);
			// dormer leftwall
			plugInHost.RegisterBasePropertiesObject(
					new BaseLayoutProperties(
						typeof(BaseDormerShape),
						BaseDormer.WallSubType(WallLocation.eLeft),
						false
					)
			);
			// dormer rightwall
			plugInHost.RegisterBasePropertiesObject(
					new BaseLayoutProperties(
						typeof(BaseDormerShape),
						BaseDormer.WallSubType(WallLocation.eRight),
						false
					)
			);

			// register event for add other CyDialogPage
			BaseProperties.AddingDialogPages += new AddDialogPagesEventHandler(BaseProperties_AddingDialogPages);

			//**************************************************************
			// MENUEINTRAG

			PlugInMenuEntry lBarTimberListMenuEntry = new PlugInMenuEntry(
				this, 
				ResourceHelper.GetString("menuTimberList"), CyCore.PlugIn.MenuCategories.MainToolsExport, 
				CyCore.PlugIn.SubMenuCategories.ToolsExportDataExports,
				new MenuEntryEventHandler(OnTimberListClick)
			);

			// Active in any view, not only graphic ones.
			lBarTimberListMenuEntry.Activate = MenuEntryActivation.anyView;

			// The timber-list entry goes into the data-export submenu of the tools menu; a click
			// calls OnTimberListClick.
			plugInHost.MenuAddEntry(lBarTimberListMenuEntry);

			// Tool fuer Roof
			IFileTypeCategory xFileCategory = IOManager.IOCategories[CyAEC.AECCategoryType.RoofWindow];
			// An IO category may be absent; only when present is its specialized placement tool
			// type set, which replaces any earlier mapping for that category.
			if (xFileCategory != null)
			{
				ToolPlaceObject.SpecializedToolTypes[xFileCategory] = typeof(Brivelin.PlugIns.RoofConstruction.Openings.RoofWindowTool);
			}

			xFileCategory = IOManager.IOCategories[CyAEC.AECCategoryType.RoofPanel];
			if (xFileCategory != null)
			{
				ToolPlaceObject.SpecializedToolTypes[xFileCategory] = typeof(Brivelin.PlugIns.RoofConstruction.RoofPanels.SolarPanelTool);
			}

			// the automatic CNC joints the roofs' timber asks for
			FenviVan.MiviLio.NcStruct.CAM.Birdmouths.AutoBirdmouths.Register();
		}
		#endregion
		#region void Dispose()
		/// <summary>
		/// deregister plugin (DOESN'T WORK!!)
		/// </summary>
		public void Dispose()
		{

		}
		#endregion
		#region property Description
		/// <summary>
		///  description of this plugin
		/// </summary>
		public String Description
		{
			get { return pPlugInDescription; }
		}
		#endregion
		#region property Author
		/// <summary>
		///  name of author of this plugin
		/// </summary>
		public String Author
		{
			get { return pPlugInAuthor; }
		}
		#endregion
		#region property Name
		/// <summary>
		///  name of this plugin
		/// </summary>
		public String Name
		{
			get { return pPlugInName; }
		}
		#endregion
		#region property Version
		/// <summary>
		///  version of this plugin
		/// </summary>
		public String Version
		{
			get { return pPlugInVersion; }
		}
		#endregion

		#region Roof_OnConvertRoof
		/// <summary>
		/// Runs on every BaseRoof.OnConvertRoof and only queues the roof through
		/// Add_DocumentLoaded_ToConvert instead of converting it on the spot.
		/// </summary>
		static private void Roof_OnConvertRoof(object pBaseRoofShape)
		{
			// Wenn ein Doc geladen wird,
			// dann wuerden ALLE Roofs sofort konvertiert werden!!
			BaseRoofShape.Add_DocumentLoaded_ToConvert(pBaseRoofShape);
		}
		#endregion

		#region Document Handling
		#region DocManager_DocumentLoaded

		private void DocManager_DocumentLoaded(DocumentEventArgs argDocument)
		{
			// Removing before adding makes the subscription idempotent: if this event arrives
			// twice for the same document, the handler is still attached only once. The created
			// handler below does the same.
			argDocument.Document.ReroutePropertiesDialog -= new ReroutePropertiesDialogEventHandler(InsertDormerPropertiesDialog);
			argDocument.Document.ReroutePropertiesDialog += new ReroutePropertiesDialogEventHandler(InsertDormerPropertiesDialog);
		}
		#endregion
		#region DocManager_DocumentCreated

		private void DocManager_DocumentCreated(DocumentEventArgs argDocument)
		{
			argDocument.Document.ReroutePropertiesDialog -= new ReroutePropertiesDialogEventHandler(InsertDormerPropertiesDialog);
			argDocument.Document.ReroutePropertiesDialog += new ReroutePropertiesDialogEventHandler(InsertDormerPropertiesDialog);
		}

		/// <summary>
		/// forwards the request to reroute the properties dialog to the roof shape
		/// </summary>
		/// <param name="argObject"></param>
		/// <param name="argConstructionData"></param>
		private void InsertDormerPropertiesDialog(object argObject, ReroutePropertiesDialogEventArgs argConstructionData)
		{
			// The event's sender is ignored; only the event arguments are passed on to
			// BaseRoofShape.
			BaseRoofShape.ReroutePropertiesDialog(argConstructionData);
		}
		#endregion
		#endregion

		#region 
		/// <summary>
		/// Starts the construction of a roof object
		/// </summary>
		/// <param name="view"></param>
		/// <param name="argToolGuid"></param>
		private static void OnNewRoofRect_Click(IView view, Guid argToolGuid)
		{
			// The tool is created only for a non-null graphic view with a document; otherwise the
			// click is ignored.
			if ( (view != null)  && view.IsGraphicView && (view.Document != null))
			{
				Tool lTool = new RoofToolRect(
					view.Document, view.ActiveFoil,
					ResourceHelper.GetString("strRoofUndoText"),
					null, // optional arguments
					Tool.ExclusiveMode.Yes
				);

				// Pushing onto the tool stack activates the tool; it builds the roof in the view's
				// active foil, and the localized text is passed as the undo label.
				view.Document.ToolStack.Push(lTool, true);
			}
		}

		/// <summary>
		/// Starts the construction of a roof object
		/// </summary>
		/// <param name="view"></param>
		/// <param name="argToolGuid"></param>
		private static void OnNewRoofPoly_Click(IView view, Guid argToolGuid)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				Tool lTool = new RoofToolPoly(
					view.Document, view.ActiveFoil,
					ResourceHelper.GetString("strRoofUndoText"),
					null, // optional arguments
					Tool.ExclusiveMode.Yes
				);

				view.Document.ToolStack.Push(lTool, true);
			}
		}

		/// <summary>
		/// Starts the construction of a roof object
		/// </summary>
		/// <param name="view"></param>
		/// <param name="argToolGuid"></param>
		private static void OnNewRoofAuto_Click(IView view, Guid argToolGuid)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// The one-point roof tool takes no optional arguments or exclusive mode, unlike
				// the rectangle and polygon tools.
				Tool lTool = new RoofToolOnePoint(
					view.Document, view.ActiveFoil,
					ResourceHelper.GetString("strRoofUndoText")
				);

				view.Document.ToolStack.Push(lTool, true);
			}
		}

		/// <summary>
		/// Starts the construction of a Dormer object via MouseDraggin (How)
		/// </summary>
		/// <param name="view"></param>
		/// <param name="argToolGuid"></param>
		private static void OnNewDormerHow1_Click(IView view, Guid argToolGuid)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// eGable is the fallback: when the clicked guid matches no dormer-type tool,
				// SetDormerType returns this value unchanged.
				eDormerTypes lDormerType = eDormerTypes.eGable;
				lDormerType = SetDormerType(argToolGuid, lDormerType);

				// The dormer type chosen from the guid is passed into the one-point dormer tool,
				// so a single handler serves all seven dormer types.
				Tool lTool = new ToolDormerShapeOnePoint(
					view.Document, view.ActiveFoil,
					ResourceHelper.GetString("DormerHow1"),
					null, // optional arguments
					Tool.ExclusiveMode.Yes,
					lDormerType
				);

				view.Document.ToolStack.Push(lTool, true);
			}
		}

		/// <summary>
		/// Starts the construction of a Dormer object via MouseDraggin (How)
		/// </summary>
		/// <param name="view"></param>
		/// <param name="argToolGuid"></param>
		private static void OnNewDormerHow2P_Click(IView view, Guid argToolGuid)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				eDormerTypes lDormerType = eDormerTypes.eGable;
				lDormerType = SetDormerType(argToolGuid, lDormerType);

				// Same pattern as the one-point variant, with the two-point dormer tool and its
				// own undo label.
				Tool lTool = new DormerToolTwoPoints(
					view.Document, view.ActiveFoil,
					ResourceHelper.GetString("DormerHow2Points"),
					null, // optional arguments
					Tool.ExclusiveMode.Yes,
					lDormerType
				);

				view.Document.ToolStack.Push(lTool, true);
			}
		}

		/// <summary>
		/// Relative placement of a dormer follows the same guard, type lookup and push as the other
		/// dormer handlers, using ToolDormerShapeRelative.
		/// </summary>
		private static void OnNewDormerRelative_Click(IView view, Guid argToolGuid)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				eDormerTypes lDormerType = eDormerTypes.eGable;
				lDormerType = SetDormerType(argToolGuid, lDormerType);

				Tool lTool = new ToolDormerShapeRelative(
					view.Document, view.ActiveFoil,
					ResourceHelper.GetString("strHowPlaceReference"),
					null, // optional arguments
					Tool.ExclusiveMode.Yes,
					lDormerType
				);

				view.Document.ToolStack.Push(lTool, true);
			}
		}

		/// <summary>
		/// Compares the guid with each dormer-type tool guid in turn and returns the first match.
		/// With the guid of DormerHip the result is eHip; with a guid that matches none, the
		/// incoming lDormerType is returned unchanged.
		/// </summary>
		static eDormerTypes SetDormerType(Guid argToolGuid, eDormerTypes lDormerType)
		{
			if (argToolGuid == ResourceHelper.GetGuid("DormerShed"))
			{
				lDormerType = eDormerTypes.eShed;
			}
			else if (argToolGuid == ResourceHelper.GetGuid("DormerGable"))
			{
				lDormerType = eDormerTypes.eGable;
			}
			else if (argToolGuid == ResourceHelper.GetGuid("DormerTriangle"))
			{
				lDormerType = eDormerTypes.eTriangle;
			}
			else if (argToolGuid == ResourceHelper.GetGuid("DormerHip"))
			{
				lDormerType = eDormerTypes.eHip;
			}
			else if (argToolGuid == ResourceHelper.GetGuid("DormerTrapezoidal"))
			{
				lDormerType = eDormerTypes.eTrapezoidal;
			}
			else if (argToolGuid == ResourceHelper.GetGuid("DormerArc"))
			{
				lDormerType = eDormerTypes.eArc;
			}
			else if (argToolGuid == ResourceHelper.GetGuid("DormerEyebrow"))
			{
				lDormerType = eDormerTypes.eEyebrow;
			}
			return lDormerType;
		}
		#endregion

		#region Event Handling for other CyDialogPage
		#region BaseProperties_AddingDialogPages

		// dormer dialog
		static void AddDlgPageDormerProperties(DormerBaseProperties argProperties, AddDialogPagesEventArgs e)
		{
			// ---	- - -
			DormerMainPage lDormerPage = new DormerMainPage();
			// The dormer main page goes under the parent node when one is given, else into the
			// page container; when both are null it is attached nowhere, though the sub-pages
			// below are still added to it.
			lDormerPage.SetDataReference(argProperties);
			if (e.ParentPageNode != null)
			{
				e.ParentPageNode.PageNodes.Add(lDormerPage);
			}
			else if (e.PageContainer != null)
			{
				e.PageContainer.PageNodes.Add(lDormerPage);
			}

			// ---	common/base/neutral page	- - -
			RoofMaterialsPropertiesPage lRoofMatPage = new RoofMaterialsPropertiesPage(true);
			// Seven common pages sit beneath the dormer main page, each bound to the same
			// properties object.
			lRoofMatPage.SetDataReference(argProperties);
			lDormerPage.PageNodes.Add(lRoofMatPage);

			// ---	common/base/neutral page	- - -
			RoofCladdingPropertiesPage lRoofCldPage = new RoofCladdingPropertiesPage(true);
			lRoofCldPage.SetDataReference(argProperties);
			lDormerPage.PageNodes.Add(lRoofCldPage);

			// ---	common/base/neutral page	- - -
			WoodConstructionPage lWoodConstructionPage = new WoodConstructionPage(true);
			lWoodConstructionPage.SetDataReference(argProperties);
			lDormerPage.PageNodes.Add(lWoodConstructionPage);

			// ---	common/base/neutral page	- - -
			WoodDimensionsPage lWoodDimensionsPage = new WoodDimensionsPage(true);
			lWoodDimensionsPage.SetDataReference(argProperties);
			lDormerPage.PageNodes.Add(lWoodDimensionsPage);

			// ---	common/base/neutral page	- - -		.
			RafterPage lRafterPage = new RafterPage(false);
			// Rafter and eaves pages are built with false here, where the roof branch below builds
			// them with true.
			lRafterPage.SetDataReference(argProperties);
			lDormerPage.PageNodes.Add(lRafterPage);

			// ---	common/base/neutral page	- - -		.
			EavesDetails lEavesDetails = new EavesDetails(false);
			lEavesDetails.SetDataReference(argProperties);
			lDormerPage.PageNodes.Add(lEavesDetails);

			// ---	common/base/neutral page	- - -		.
			VergeDetailsPropertiesPage lRoofConstrPage = new VergeDetailsPropertiesPage(true);
			lRoofConstrPage.SetDataReference(argProperties);
			lDormerPage.PageNodes.Add(lRoofConstrPage);

			// ---	common/base/neutral page	- - -		.
			DormerWallPage lDormerWallPage = new DormerWallPage();
			lDormerWallPage.SetDataReference(argProperties);
			lDormerPage.PageNodes.Add(lDormerWallPage);

			// ---	dormer type pages	- - -
			try
			{
				// Section pages from AddRoofSectionPage and the wing pages go into the dialog's
				// top-level container rather than under the dormer main page. Shed, gable and hip
				// get nothing in this switch; their section pages come from the loop below.
				switch (argProperties.Typ)
				{
					case eDormerTypes.eShed:
						break;
					case eDormerTypes.eGable:
						break;
					
					// Triangle, trapezoidal, arc and eyebrow dormers each get a renamed main page,
					// one section page for index 0 and a wings page; triangle and arc require a
					// front section type there, trapezoidal and eyebrow a bottom type.
					case eDormerTypes.eTriangle:
						lDormerPage.Text = ResourceHelper.GetString("DormerTriangle");

						// for front
						AddRoofSectionPage(argProperties, e,
							new RoofSectionType[] { RoofSectionType.eFront }, null, 0
						);

						// for wings
						DormerTrianglePage lDormerTrianglePage = new DormerTrianglePage();
						// The wings page takes its data from the same properties object and is
						// titled with the shared wings string.
						lDormerTrianglePage.SetDataReference(argProperties);
						lDormerTrianglePage.Text = ResourceHelper.GetString("DormerWings");
						e.PageDialog.PageContainer.PageNodes.Add(lDormerTrianglePage);
						break;
					case eDormerTypes.eHip:
						break;
					case eDormerTypes.eTrapezoidal:
						lDormerPage.Text = ResourceHelper.GetString("DormerTrapez");

						// for front
						AddRoofSectionPage(argProperties, e,
							new RoofSectionType[] { RoofSectionType.eBottom }, null, 0
						);

						// for wings
						DormerTrapezPage lDormerTrappezPage = new DormerTrapezPage();
						lDormerTrappezPage.SetDataReference(argProperties);
						lDormerTrappezPage.Text = ResourceHelper.GetString("DormerWings");
						e.PageDialog.PageContainer.PageNodes.Add(lDormerTrappezPage);
						break;
					case eDormerTypes.eArc:
						lDormerPage.Text = ResourceHelper.GetString("DormerArc");

						// for front
						AddRoofSectionPage(argProperties, e,
							new RoofSectionType[] { RoofSectionType.eFront }, null, 0
						);

						// for wings
						DormerArcPage lDormerArcPage = new DormerArcPage();
						lDormerArcPage.SetDataReference(argProperties);
						lDormerArcPage.Text = ResourceHelper.GetString("DormerWings");
						e.PageDialog.PageContainer.PageNodes.Add(lDormerArcPage);
						break;

					case eDormerTypes.eEyebrow:
						lDormerPage.Text = ResourceHelper.GetString("DormerEyebrow");

						// for front
						AddRoofSectionPage(argProperties, e,
							new RoofSectionType[] { RoofSectionType.eBottom }, null, 0
						);

						// for wings
						DormerEyebrowPage lDormerEyebrowPage = new DormerEyebrowPage();
						lDormerEyebrowPage.SetDataReference(argProperties);
						lDormerEyebrowPage.Text = ResourceHelper.GetString("DormerWings");
						e.PageDialog.PageContainer.PageNodes.Add(lDormerEyebrowPage);
						break;
				}

				// Read once before the loop; AddRoofSectionPage creates pages only for indices 0,
				// 1 and 2, so with five sections the last two get no page.
				int lRoofSectionCount = argProperties.RoofSections.Count;

				for (int li_RoofSectionIndex = 0; li_RoofSectionIndex < lRoofSectionCount; li_RoofSectionIndex++)
				{
					// For shed, gable and hip this loop adds one page per section. For a gable
					// dormer the front section (index 0) requires front and bottom types, and the
					// side sections require bottom and top.
					switch (argProperties.Typ)
					{
						case eDormerTypes.eArc:
							break;
						case eDormerTypes.eEyebrow:
							break;
						// For a shed dormer, section 0 requires a bottom section type and sections
						// 1 and 2 use front.
						case eDormerTypes.eShed:
							// for front
							AddRoofSectionPage(argProperties, e,
								new RoofSectionType[] { RoofSectionType.eBottom }, new RoofSectionType[1] { RoofSectionType.eFront }, li_RoofSectionIndex
							);

							break;
						case eDormerTypes.eGable:
							// for front
							AddRoofSectionPage(argProperties, e,
								new RoofSectionType[] { RoofSectionType.eFront, RoofSectionType.eBottom }, new RoofSectionType[] { RoofSectionType.eBottom, RoofSectionType.eTop }, li_RoofSectionIndex
							);
							break;
						case eDormerTypes.eHip:
							// for front
							AddRoofSectionPage(argProperties, e,
								new RoofSectionType[] { RoofSectionType.eFront, RoofSectionType.eBottom, RoofSectionType.eLeft, RoofSectionType.eTop }, new RoofSectionType[] { RoofSectionType.eBottom, RoofSectionType.eTop }, li_RoofSectionIndex
							);
							break;
						case eDormerTypes.eTriangle:
							break;
						case eDormerTypes.eTrapezoidal:
							break;
					}
				}
			}
			catch (Exception exc)
			{
				// An exception anywhere in the page building is logged at debug level and ends it,
				// so pages added up to that point stay in the dialog.
				Logging.Log(null, "Dormer_Add", exc, LoggingType.Debug);
			}
		}

		/// <summary>
		/// Builds one page for a dormer's roof section: index 0 is the front and uses the mandatory
		/// types, 1 and 2 are the left and right sides and use the other types.
		/// </summary>
		private static void AddRoofSectionPage(DormerBaseProperties argSelectedObject,
			AddDialogPagesEventArgs e,
			RoofSectionType[] argMandatoryRoofSectionTypes, RoofSectionType[] argRoofSectionTypes,
			int argRoofSectionIndex)
		{
			// Properties page zusaetzliche dialogseiten dynamisch hinzufuegen
			// - - - for side_bottom using Class DormerPage	- - -
			String lPageName = "";
			// The section is looked up before the index is checked, so the index must be valid in
			// RoofSections even when no page is built for it.
			RoofSection lDef = argSelectedObject.RoofSections[argRoofSectionIndex];

			RoofSectionPage lRoofPage = null;
			// Any index other than 0, 1 or 2 leaves the page null and the method returns without
			// adding anything.
			switch (argRoofSectionIndex)
			{
				case 0: lRoofPage = new RoofSectionPage(argRoofSectionIndex, argMandatoryRoofSectionTypes);
					lPageName = ResourceHelper.GetString("DormerFront");
					break;
				case 1: lRoofPage = new RoofSectionPage(argRoofSectionIndex, argRoofSectionTypes);
					lPageName = ResourceHelper.GetString("DormerLeft");
					break;
				case 2: lRoofPage = new RoofSectionPage(argRoofSectionIndex, argRoofSectionTypes);
					lPageName = ResourceHelper.GetString("DormerRight");
					break;
			}

			if (lRoofPage == null)
			{
				return;
			}

			lRoofPage.SetDataReference(argSelectedObject);
			lRoofPage.Text = lPageName;
			// The section keeps a reference to its page, linking the section data to the dialog
			// page that edits it.
			argSelectedObject.RoofSections[argRoofSectionIndex].DialogPage = lRoofPage;
			e.PageDialog.PageContainer.PageNodes.Add(lRoofPage);
		}

		// roof / dormer dialog
		private static void BaseProperties_AddingDialogPages(Object argObject, AddDialogPagesEventArgs e)
		{
			// Returns early without a dialog; every branch below relies on e.PageDialog.
			if ((e == null) || (e.PageDialog == null))
			{
				return;
			}

			try
			{
				// add dialog pages for roofproperties
				if (argObject is RoofStyleProperties)
				{
					// For roofs the CommonPage takes the place of the dormer main page, and the
					// same common pages are hung below it.
					RoofStyleProperties lRoofProperties = argObject as RoofStyleProperties;

					// ---	- - -
					CommonPage lCommonPage = new CommonPage();
					lCommonPage.SetDataReference(lRoofProperties);
					// As in the dormer case, the parent node wins over the page container.
					if (e.ParentPageNode != null)
					{
						e.ParentPageNode.PageNodes.Add(lCommonPage);
					}
					else if (e.PageContainer != null)
					{
						e.PageContainer.PageNodes.Add(lCommonPage);
					}

					// ---	common/base/neutral page	- - -
					RoofMaterialsPropertiesPage lRoofMatPage = new RoofMaterialsPropertiesPage(true);
					lRoofMatPage.SetDataReference(lRoofProperties);
					lCommonPage.PageNodes.Add(lRoofMatPage);

					// ---	common/base/neutral page	- - -
					RoofCladdingPropertiesPage lRoofCldPage = new RoofCladdingPropertiesPage(true);
					lRoofCldPage.SetDataReference(lRoofProperties);
					lCommonPage.PageNodes.Add(lRoofCldPage);

					// ---	common/base/neutral page	- - -
					WoodConstructionPage lWoodConstructionPage = new WoodConstructionPage(true);
					lWoodConstructionPage.SetDataReference(lRoofProperties);
					lCommonPage.PageNodes.Add(lWoodConstructionPage);

					// ---	common/base/neutral page	- - -
					WoodDimensionsPage lWoodDimensionsPage = new WoodDimensionsPage(true);
					lWoodDimensionsPage.SetDataReference(lRoofProperties);
					lCommonPage.PageNodes.Add(lWoodDimensionsPage);	

					// ---	common/base/neutral page	- - -
					RafterPage lRafterPage = new RafterPage(true);
					lRafterPage.SetDataReference(lRoofProperties);
					lCommonPage.PageNodes.Add(lRafterPage);	

					// ---	common/base/neutral page	- - -	
					EavesDetails lEavesDetails = new EavesDetails(true);
					lEavesDetails.SetDataReference(lRoofProperties);
					lCommonPage.PageNodes.Add(lEavesDetails);

					// ---	common/base/neutral page	- - -
					VergeDetailsPropertiesPage lRoofConstrPage = new VergeDetailsPropertiesPage(true);
					lRoofConstrPage.SetDataReference(lRoofProperties);
					lCommonPage.PageNodes.Add(lRoofConstrPage);

					// ---	common/base/neutral page	- - -
					RoofConstructionPage lRoofPage = new RoofConstructionPage(true);
					lRoofPage.SetDataReference(lRoofProperties);
					// The roof construction page always goes into the top-level container,
					// independent of where the common page was placed.
					e.PageDialog.PageContainer.PageNodes.Add(lRoofPage);

					// Section pages are built only when the properties object has a parent;
					// without one, only the construction page is shown.
					if (lRoofProperties.Parent != null)
					{
						for (int li_RoofSectionIndex = 0; li_RoofSectionIndex < lRoofProperties.RoofSections.Count; li_RoofSectionIndex++)
						{
							// Properties page zusaetzliche dialogseiten dynamisch hinzufuegen
							// - - - for all sections	- - -
							RoofSection lRoofSection = lRoofProperties.RoofSections[li_RoofSectionIndex];

							// The section index identifies the section; each page is also stored
							// on its section and nested under the construction page.
							RoofSectionPage lRoofSectionPage = new RoofSectionPage(li_RoofSectionIndex, true);
							lRoofSectionPage.SetDataReference(lRoofProperties);
							lRoofProperties.RoofSections[li_RoofSectionIndex].DialogPage = lRoofSectionPage;
							lRoofPage.PageNodes.Add(lRoofSectionPage);

							// Jamb and sill pages are added only when the absolute cosine from the
							// first crease's pitch exceeds 0.0017: a value of 0.5 adds both pages,
							// 0.001 adds neither. RoofCreases must hold at least one entry.
							if (Util.Abs(Util.Cos(lRoofSection.RoofCreases[0].Pitch)) > 0.0017)
							{
								// JampSillProperties extra for front section(front plane) and using pitch
								JampSillPropertiesPage lJampSillPropertiesPage =
									new JampSillPropertiesPage(lRoofProperties, li_RoofSectionIndex, true);
								lJampSillPropertiesPage.SetDataReference(lRoofProperties);
								lRoofSectionPage.PageNodes.Add(lJampSillPropertiesPage);
								// JampSillInfPurlinProperties extra for front section(front plane) and using pitch
								JampSillInfPurlinPropertiesPage lJampSillInfPurlinPropertiesPage =
									new JampSillInfPurlinPropertiesPage(lRoofSection.JampPurlProps, lRoofProperties, li_RoofSectionIndex, true);
								lJampSillInfPurlinPropertiesPage.SetDataReference(lRoofProperties);
								lRoofSectionPage.PageNodes.Add(lJampSillInfPurlinPropertiesPage);
							}
						}
					}
				}
				else if(argObject is DormerBaseProperties)
				{
					// add dialog pages for dormerproperties
					DormerBaseProperties lDormerProperties = argObject as DormerBaseProperties;

					// default dlg ... else dormertyp name
					String lDlgName = ResourceHelper.GetString("DormerDefaultDlg");
					// The key is built from the enum value's name, so for eDormerTypes.eShed it
					// becomes "DormereShed"; the dialog title is the default text followed by that
					// string.
					String lDlgAnhang = ResourceHelper.GetString(String.Format("Dormer{0}", lDormerProperties.Typ));

					e.PageDialog.Text = lDlgName + lDlgAnhang;

					// 
					AddDlgPageDormerProperties(lDormerProperties, e);
				}

					// add dialog pages for roofwindowproperties
				else if (argObject is BaseRoofWindowProperties)
				{
					// Roof-window and representation pages set list and tree images and go under
					// the parent node if there is one, else into the container.
					Openings.RoofWindowPropertiesPage lRoofWindowPage = new Openings.RoofWindowPropertiesPage();
					lRoofWindowPage.SetDataReference(argObject as CyDialogData);
					lRoofWindowPage.ListImage = (Bitmap)ResourceHelper.LoadBitmap("imgBaseRoofWindow32");
					lRoofWindowPage.TreeImage = (Bitmap)ResourceHelper.LoadBitmap("imgBaseRoofWindow16");
					if (e.ParentPageNode != null)
					{
						e.ParentPageNode.PageNodes.Add(lRoofWindowPage);
					}
					else
					{
						e.PageContainer.PageNodes.Add(lRoofWindowPage);
					}
				}
					// add dialog pages for roofwindowrepresentationproperties
				else if (argObject is RoofWindowRepresentationProperties)
				{
					Openings.RoofWindowRepTopViewPage lTopViewPage = new Openings.RoofWindowRepTopViewPage();
					lTopViewPage.SetDataReference(argObject as CyDialogData);
					lTopViewPage.ListImage = (Bitmap)ResourceHelper.LoadBitmap("imgRoofWindowRepTopView32");
					lTopViewPage.TreeImage = (Bitmap)ResourceHelper.LoadBitmap("imgRoofWindowRepTopView16");
					if (e.ParentPageNode != null)
					{
						e.ParentPageNode.PageNodes.Add(lTopViewPage);
					}
					else
					{
						e.PageContainer.PageNodes.Add(lTopViewPage);
					}
				}
					// add dialog pages for solarpanelproperties
				else if (argObject is BaseSolarPanelProperties)
				{
					// could we add the SolarPanelDialog ?
					BaseSolarPanelProperties lLocalObj = argObject as BaseSolarPanelProperties;
					// For a solar plant, the roof page is skipped when either of two external page
					// types can be resolved by assembly-qualified name, leaving that page to the
					// other assembly.
					if (lLocalObj.BaseObjectType.Equals(typeof(BaseSolarPlant)))
					{
						Type lType = Type.GetType("Brivelin.PlugIns.SolarCalnovia.Plants.SolarPanelPropertiesPage, SolarCalnovia");
						Type lType2 = Type.GetType("Brivelin.PlugIns.SolarTorredex.Plants.SolarPanelPropertiesPage, SolarTorredex");
						// Type.GetType returns null for a type it cannot load, so the roof's own
						// page is used when neither assembly is present.
						if ((lType != null) || (lType2 != null))
						{
							return;
						}
					}

					// add the SolarPanelRoofDialog
					RoofPanels.SolarPanelPropertiesPage lSolarPanelPage = new RoofPanels.SolarPanelPropertiesPage();
					lSolarPanelPage.SetDataReference(argObject as CyDialogData);
					lSolarPanelPage.ListImage = (Bitmap)ResourceHelper.LoadBitmap("imgBaseSolarPanel32");
					lSolarPanelPage.TreeImage = (Bitmap)ResourceHelper.LoadBitmap("imgBaseSolarPanel16");
					// The singular title is set only for solar plants; other panel objects keep
					// the page's default text.
					if (lLocalObj.BaseObjectType.Equals(typeof(BaseSolarPlant)))
					{
						lSolarPanelPage.Text = CyAEC.ResourceHelper.GetString("strSolarPanelSingular");
					}

					if (e.ParentPageNode != null)
					{
						e.ParentPageNode.PageNodes.Add(lSolarPanelPage);
					}
					else
					{
						e.PageContainer.PageNodes.Add(lSolarPanelPage);
					}
				}
					// add dialog pages for solarpanelrepresentationproperties
				else if (argObject is RoofPanelRepresentationProperties)
				{
					// The panel representation page reuses the roof-window representation images.
					RoofPanels.SolarPanelRepTopViewPage lRoofPanelTopViewPage = new RoofPanels.SolarPanelRepTopViewPage();
					lRoofPanelTopViewPage.SetDataReference(argObject as CyDialogData);
					lRoofPanelTopViewPage.ListImage = (Bitmap)ResourceHelper.LoadBitmap("imgRoofWindowRepTopView32");
					lRoofPanelTopViewPage.TreeImage = (Bitmap)ResourceHelper.LoadBitmap("imgRoofWindowRepTopView16");
					if (e.ParentPageNode != null)
					{
						e.ParentPageNode.PageNodes.Add(lRoofPanelTopViewPage);
					}
					else
					{
						e.PageContainer.PageNodes.Add(lRoofPanelTopViewPage);
					}
				}
			}
			catch(Exception exc)
			{Logging.Log(null, "RoofConstruction_AddingDialogPages", exc, LoggingType.Debug);}
		}
		#endregion
		#endregion

		#region User_click_XML_importRoof
		/// <summary>
		/// Imports walls and a roof from XML through XMLRoofImport and inserts them into the view's
		/// document and active foil as one undo entry.
		/// </summary>
		void OnXML_Import_Click_SDS(IView argView, String argMenuGuid)
		{
			// Both flags record what was actually done, so the finally block only closes or
			// re-enables what was opened or disabled.
			bool lDocDisabled = false;
			bool lUndoOpen = false;
			Document lDoc = argView.Document;
			BFoil lFoil = argView.ActiveFoil;

			try
			{
				//-	- -
				lDocDisabled = lDoc.DisableAllViewMans(ViewManEnableToggleFlags.FinalResize);

				//-	- -
				XMLRoofImport lXmlImport = new XMLRoofImport(argView.Document, argView.ActiveFoil);

				// Nothing is inserted and no undo entry is opened when OpenAndCreate does not
				// return true.
				if (lXmlImport.OpenAndCreate() == true)
				{
					
					// The undo entry is opened only after a successful import.
					String sUndoText = ResourceHelper.GetString("strXML_Import_SDS");
					// Make it undo-able
					lUndoOpen = lDoc.DocUndoManager.OpenEntry(
						UndoManager.UndoType.AddOperation,
						sUndoText
					);

					//** Wall ***
					List<BaseWall> lWalls = lXmlImport.WallList;

					// Null wall entries are skipped; each wall is registered with the undo manager
					// before it is inserted.
					if((lWalls != null) && (lWalls.Count > 0))
					{
						foreach (BaseWall lWall in lWalls)
						{
							if(lWall != null)
							{
								lDoc.DocUndoManager.AddElement(lWall);
								lDoc.Insert(lWall, lFoil);
							}
						}
					}
					//** Roof ***

					// undo the roof inserting
					BaseRoofShape lBaseRoof = lXmlImport.RoofObject as BaseRoofShape;	// <-- instance
					// The roof object may be a single roof shape or a merge group; the two casts
					// below pick whichever it is, and each is processed the same way: rebuild
					// surfaces, fire the insert event, build solid geometry, add to undo, then
					// insert.
					if(lBaseRoof != null)
					{
						lBaseRoof.RebuildSurfaces(true);
						AECEvents.FireOnInsertBaseObject(lBaseRoof, new AECEventArgs(null, eAECEventArgsDescription.eAdd));
						lBaseRoof.ConstructSolidGeometryEx(true, true);
						lDoc.DocUndoManager.AddElement(lBaseRoof);
						argView.Document.Insert(lBaseRoof, argView.ActiveFoil);
					}

					BaseRoofMergeGroup lRoofMergeGroup = lXmlImport.RoofObject as BaseRoofMergeGroup;	// <-- instance
					if(lRoofMergeGroup != null)
					{
						lRoofMergeGroup.RebuildSurfaces(true, true);
						AECEvents.FireOnInsertBaseObject(lRoofMergeGroup, new AECEventArgs(null, eAECEventArgsDescription.eAdd));
						lRoofMergeGroup.ConstructSolidGeometryEx(true);
						lDoc.DocUndoManager.AddElement(lRoofMergeGroup);
						argView.Document.Insert(lRoofMergeGroup, argView.ActiveFoil);
					}
				}
			}
			catch (Exception lExc)
			{
				CyUtil.Logging.Log(this, "OnXML_Import_Click_SDS", lExc, LoggingType.Debug);
			}
			finally
			{
				// The entry is closed and views re-enabled even when the import throws, after the
				// exception has been logged.
				if(lUndoOpen)
				{
					lDoc.DocUndoManager.CloseEntry();
				}
				if (lDocDisabled)
				{
					lDoc.EnableAllViewMans(true);
				}
			}
		}
		#endregion	

		/// <summary>
		/// create a Timberlist of all Roof from all views
		/// </summary>
		private void OnTimberListClick(IView argView, String argEntry)
		{
			try
			{
				// Collects every BaseRoofShape and BaseRoofShapeEx in the document into one list
				// for the timber list.
				BEnvironment lEnv = CyAEC.AECManager.GetEnvironment(argView.Document);

				BaseObjectCollList lAEC_BaseRoofCollection = lEnv.GetObjects(
					ObjectSearchScope.Document, null, typeof(BaseRoofShape)
				);
				BaseObjectCollList lAEC_BaseExRoofCollection = lEnv.GetObjects(
					ObjectSearchScope.Document, null, typeof(BaseRoofShapeEx)
				);
				lAEC_BaseRoofCollection.AddRange(lAEC_BaseExRoofCollection);
				// With no roofs in the document nothing happens: no dialog and no report.
				if (lAEC_BaseRoofCollection.Count > 0)
				{
					// The document's own TimberListData object is reused when present, so earlier
					// settings carry over; otherwise a fresh one is made.
					TimberListData lTimberListData
						= argView.Document.DataObjects.GetTypedObject(typeof(TimberListData)) as TimberListData;

					if (lTimberListData == null)
					{
						lTimberListData = new TimberListData();
					}

					// The roofs are appended to whatever RoofCollection already holds.
					lTimberListData.RoofCollection.AddRange(lAEC_BaseRoofCollection);

					// The writer is built before the dialog, but Write runs only when the dialog
					// returns OK.
					TimberListReportWriter lReportWriter = new TimberListReportWriter(lTimberListData);

					if (lTimberListData.ShowDialog() == DialogResult.OK)
					{
						lReportWriter.Write();
					}
				}
			}
			catch (Exception lExc)
			{
				Logging.Log(this, "OnTimberListClick", lExc, LoggingType.Debug);
			}
		}

		/// <summary>
		///  hide/show cladding in the active view
		/// </summary>
		private static void CladdingOn(IView view, Guid argToolGuid)
		{
			// Tracks whether cladding is now hidden; it decides below whether the related element
			// types are excluded or included.
			bool lNew_Add_Element=false;

			// Looks for an excluded sub-type entry for BaseRoofShape in this view's visibility
			// settings.
			VisibilitySubType lSubType = view.ViewMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Find(
				delegate(VisibilitySubType types) { return types.BaseObjectType == typeof(BaseRoofShape); }
			);

			// No entry yet: one is created with three flags and only flag 0 set, so cladding is
			// hidden and lNew_Add_Element becomes true.
			if (lSubType == null)
			{
				lNew_Add_Element = true;
				lSubType = new VisibilitySubType(
				typeof(BaseRoofShape),
				3); //exclude bit No. 0
				lSubType.Flags[0] = true;
				lSubType.Flags[1] = false;
				lSubType.Flags[2] = false;
				view.ViewMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Add(lSubType);
			}
			else
			{
				// An existing entry has flag 0 inverted, and the new flag 0 becomes the hide
				// state.
				Toggle(lSubType);
				lNew_Add_Element = lSubType.Flags[0];
				bool lOnOff = false;
				// The entry is removed when all flags are false. With [true,false,false], one
				// click gives [false,false,false] and drops the entry; the next click finds none
				// and creates it again with flag 0 set.
				foreach (bool off in lSubType.Flags)
				{
					if (off)
					{
						lOnOff = true;
					}
				}

				if (!lOnOff)
				{
					view.ViewMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Remove(lSubType);
				}
			}

			// These element types follow the cladding flag: excluded while cladding is hidden and
			// included again when it is shown.
			ExcludeOrIncludeRoofElementType(view, typeof(BaseRoofShapeEx), lNew_Add_Element);
			ExcludeOrIncludeRoofElementType(view, typeof(FenviVan.MelvaTix.Elements.Beams.TrapezoidaleElement), lNew_Add_Element);
			ExcludeOrIncludeRoofElementType(view, typeof(FenviVan.MelvaTix.Elements.Beams.CorrugatedSheetElement), lNew_Add_Element);
			ExcludeOrIncludeRoofElementType(view, typeof(FenviVan.MelvaTix.Elements.Beams.StandingSeamElement), lNew_Add_Element);
			ExcludeOrIncludeRoofElementType(view, typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofDragg), lNew_Add_Element);
			ExcludeOrIncludeRoofElementType(view, typeof(FenviVan.MelvaTix.Elements.Roof.RoofOpening), lNew_Add_Element);
			ExcludeOrIncludeRoofElementType(view, typeof(FenviVan.MelvaTix.Elements.Roof.Cladding.SheetCladdingAreaElement), lNew_Add_Element);

			// The view recalculates what it shows only after the sub-type and the element types
			// have all been changed.
			view.ViewMap.ViewMan.AdjustVisibility();
		}

		/// <summary>
		/// Adds the type to the view's excluded types when the flag is true, without duplicates, or
		/// removes it when false. Types for which the categories return no name are left untouched.
		/// </summary>
		private static void ExcludeOrIncludeRoofElementType(IView argView, Type argType, bool argNewAddExcludedBaseObjectTypes)
		{
			String lName = CyCore.Application.Categories.FindBaseObjectTypeName(argType);

			if (lName != null)
			{
				if (argNewAddExcludedBaseObjectTypes == true)
				{
					if (argView.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(argType) == false)
					{
						argView.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(argType);
					}
				}
				else
				{
					argView.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(argType);
				}
			}
		}

		/// <summary>
		/// Inverts only flag 0; the other flags keep their values.
		/// </summary>
		static void Toggle(VisibilitySubType viewSubType)
		{
			viewSubType.Flags[0] = !viewSubType.Flags[0];
		}

		/// <summary>
		/// Neues Window auf dem Roof platzieren
		/// </summary>
		private static void OnPlaceRoofWindowAuto_Click(IView view, Guid argToolGuid)
		{
			// Unlike the roof and dormer handlers, these act only when the passed guid equals the
			// group tool's guid, and they call Initialize(null) on the tool before pushing it.
			if ((view != null) && view.IsGraphicView && (view.Document != null)
				&& (argToolGuid == ResourceHelper.GetGuid("RoofWindowTool")))
			{
				Openings.RoofWindowTool lTool = new Openings.RoofWindowTool(
					view.Document,
					view.ActiveFoil
				);
				lTool.Initialize(null);
				view.Document.ToolStack.Push(lTool, true);
			}
		}

		/// <summary>
		/// Neues Window auf dem Roof platzieren, relativ auf Roof plazieren
		/// </summary>
		private static void OnPlaceRoofWindowRelative_Click(IView view, Guid argToolGuid)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null)
				&& (argToolGuid == ResourceHelper.GetGuid("RoofWindowTool")))
			{
				Openings.RoofWindowToolRelative lTool = new Openings.RoofWindowToolRelative(
					view.Document,
					view.ActiveFoil
				);
				lTool.Initialize(null);
				view.Document.ToolStack.Push(lTool, true);
			}
		}

		/// <summary>
		/// User clicked on eSolarPanelTool in the menubar
		/// - create solarpanel on the roof
		/// </summary>
		private static void OnPlaceSolarPanelAuto_Click(IView view, Guid argToolGuid)
		{
			// Free solar-panel placement checks the solar-panel group guid, not the guid of its
			// own how-tool.
			if ((view != null) && view.IsGraphicView && (view.Document != null)
				&& (argToolGuid == ResourceHelper.GetGuid("SolarPanelTool")))
			{
				RoofPanels.SolarPanelTool lTool = new RoofPanels.SolarPanelTool(
					view.Document,
					view.ActiveFoil
				);
				lTool.Initialize(null);
				view.Document.ToolStack.Push(lTool, true);
			}
		}

		/// <summary>
		/// User clicked on  BaseSolarPanel in the menubar
		/// - create solarpanel matrix on the roof
		/// </summary>
		private static void OnPlaceMatrix_Click(IView view, Guid argToolGuid)
		{
			// Matrix placement uses the same guard as free placement but pushes PanelMatrixTool.
			if ((view != null) && view.IsGraphicView && (view.Document != null)
				&& (argToolGuid == ResourceHelper.GetGuid("SolarPanelTool")))
			{
				RoofPanels.PanelMatrixTool lTool = new RoofPanels.PanelMatrixTool(
					view.Document,
					view.ActiveFoil
				);
				lTool.Initialize(null);
				view.Document.ToolStack.Push(lTool, true);
			}
		}

		#region BaseWindow_CursorRequest
		/// <summary>
		/// when a AEC.Base_Window object got the cursor command then a "BaseWindow.nextCursor" was selected
		/// </summary>
		private static void BaseObject_CursorRequestRoofWindow(BaseObject o, CursorRequestEventArgs e)
		{
			// Each cursor handler sees every cursor request and sets the cursor only for its own
			// object type, leaving others untouched.
			if (o is BaseRoofWindow)
			{
				e.Cursor = new Openings.RoofWindowCursor(e.Tool);
			}
		}
		#endregion

		/// <summary>
		/// when a SolarPanel object got the cursor command then a "BaseSolarPanel.nextCursor" was selected
		/// </summary>
		private static void BaseObject_CursorRequestSolarPanel(BaseObject o, CursorRequestEventArgs e)
		{
			// A solar panel gets a SolarPanelCursor built from the requesting tool.
			if (o is BaseSolarPanel)
			{
				e.Cursor = new RoofPanels.SolarPanelCursor(e.Tool);
			}
		}
	}
}
