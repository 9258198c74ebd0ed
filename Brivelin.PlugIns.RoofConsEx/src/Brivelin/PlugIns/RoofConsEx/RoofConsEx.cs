/*
 * Adds roof construction tools to a CAD host. The constructor loads every icon into one static
 * ImageList and subscribes to host AEC events. Initialize then registers property objects, object
 * categories, tool groups and a timber visibility toggle, using the icon indices the constructor
 * stored. Each tool click pushes an insertion or trim tool onto the document's tool stack, usually
 * topped by a selection tool that passes its picks down. A static dialog event adds property pages
 * by the sender's type, and string-named AEC command events keep a roof's free timber work flag in
 * step with hand edits.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyGUI.Base;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;

using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;

using Brivelin.PlugIns.RoofConsEx.Tools;
using Brivelin.PlugIns.RoofConsEx.Pages;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using DortaRo.Elements.BarElements;
using DortaRo.Tools.BarElements;
using DortaRo.Common.Tools.Roof;
using DortaRo.Elements.BarTools;
using DortaRo.Elements.Edit;
using DortaRo.Elements.Pages;
using Brivelin.PlugIns.RoofConsEx.RoofProfile;
using RoofTools;

namespace Brivelin.PlugIns.RoofConsEx
{
	/// <summary>
	/// Implements IPlugIn. The constructor must run before Initialize, because Initialize reads the
	/// static icon indices that the constructor fills. Name, Description and Author are looked up
	/// in the plug-in resources once, when the instance is built. Version is the executing assembly
	/// version. All four stay fixed for the life of the instance.
	/// </summary>
	public class RoofConsEx : IPlugIn
	{
		#region for plugInDescription
		/// <summary>
		/// Set only in Initialize and read only there. The click and event handlers get what they
		/// need from the view or event arguments passed to them, so they do not read this field.
		/// </summary>
		private Brivelin.CyPlugIn.IPlugInHost mIPlugInHost = null;
		/// <summary>
		/// Static, so every instance shares one list and one set of indices. The same list object
		/// is handed to each CategoryAddTool call and to the toolbar set. Removing or reordering an
		/// Add call in the constructor therefore shifts the index of every icon added after it.
		/// </summary>
		private static ImageList tools_ImageList = new ImageList();
        /// <summary>
        /// Each index is the value Images.Add returned. After the Clear in the constructor the
        /// first icon gets 0, so the current order gives Rafter 0, RoofCircFloor 1, EditElements 2,
        /// Trim_OnOnePlane 3, Trim_OnTwoPlanes 4, ConflatRoof 5, RoofVerge 6, Hole 7, Hole_Rect 8,
        /// Hole_Circular 9, Hole_Poly 10, Battens 11, SurfaceSelect 12, SurfaceSelectSingle 13,
        /// BarElements 14, BarElements2P 15, BarElements2Planes 16, BarElements2Plumb 17,
        /// BarElements2Field 18, RafterPlumb 19 and TimberViewOnOff 20.
        /// </summary>
        private static int tools_bmpIndexRafter;
        private static int tools_bmpIndexConflatRoof;
        private static int toolsegs_bmpIndexEditElements;
        private static int toolsegs_bmpIndexTrim_OnOnePlane;
        private static int toolsegs_bmpIndexTrim_OnTwoPlanes;
        private static int tools_bmpIndexRoofCircFloor;
        private static int tools_bmpIndexRoofVerge;
        private static int tools_bmpIndexHole;
        private static int tools_bmpIndexHole_Rect;
        private static int tools_bmpIndexHole_Circular;
        private static int tools_bmpIndexHole_Poly;
        private static int tools_bmpIndexBattens;
        private static int tools_bmpIndexSurfaceSelect;
        private static int tools_bmpIndexSurfaceSelectSingle;
        private static int tools_bmpIndexBarElements;
        private static int tools_bmpIndexBarElements2P;
        private static int tools_bmpIndexBarElements2Planes;
        private static int tools_bmpIndexBarElements2Plumb;
        private static int tools_bmpIndexBarElements2Field;
        private static int tools_bmpIndexRafterPlumb;
        private static int tools_bmpIndexTimberViewOnOff;
	
		/// <summary>
		/// These resource lookups run when the instance is constructed, before the constructor
		/// body. The properties further down only return the stored strings.
		/// </summary>
		private readonly string m_name = ResourceHelper.GetString("PlugInName");
		private readonly string m_description = ResourceHelper.GetString("PlugInDescription");
		private readonly string m_author = ResourceHelper.GetString("PlugInAuthor");

        /// <summary>
        /// Taken from the assembly that holds this class, in the four-part form that
        /// Version.ToString produces.
        /// </summary>
        private readonly string m_version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// All icons go into one shared static ImageList. Each index is stored in the order the
        /// icons are added, and the tool definitions in Initialize use those indices. The list is
        /// cleared first so that a second instance does not add the icons again and shift the
        /// indices.
        /// </summary>
        public RoofConsEx()
        {
            // Magenta pixels are drawn transparent, because every Add call passes this color.
            tools_ImageList.TransparentColor = Color.Magenta;
            tools_ImageList.Images.Clear();

            //eventhandle gets raised when a special object is created
            AECEvents.OnInsertObject += new FenviVan.MelvaTix.AECEvents.OnInsertObjectEventHandler(Internal_OnObjectInserted);

            // The Bitmap(Type, string) constructor reads a manifest resource from the assembly of
            // the given type, with the name qualified by that type's namespace. A missing resource
            // makes it throw, which stops the constructor before the later indices are set. The
            // bmp variable is reused for each icon that follows.
            Bitmap bmp = new Bitmap(typeof(RoofConsEx), "Images.HallPurlin.HallPurlin16.png");
            // Images.Add returns the position the image took in the list. Storing that position
            // here links this icon to the ToolImageIndex values set in Initialize.
            tools_bmpIndexRafter = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);
            //...............Roof construction..............
            bmp = new Bitmap(typeof(RoofConsEx), "Images.Roof.howRoofCircFloor.bmp");
            tools_bmpIndexRoofCircFloor = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);
            bmp = new Bitmap(typeof(RoofConsEx), "Images.EditElements.EditElements.png");
            toolsegs_bmpIndexEditElements = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);
            bmp = new Bitmap(typeof(RoofConsEx), "Images.EditElements.TrimOn1Plane16.png");
            toolsegs_bmpIndexTrim_OnOnePlane = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);
            bmp = new Bitmap(typeof(RoofConsEx), "Images.EditElements.TrimOn2Planes16.png");
            toolsegs_bmpIndexTrim_OnTwoPlanes = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.Roof.conflateRoofs.bmp");
            tools_bmpIndexConflatRoof = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.Roof.insertRoofVerges.bmp");
            tools_bmpIndexRoofVerge = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            //insert roof holes
            bmp = new Bitmap(typeof(RoofConsEx), "Images.Roof.insertRoofHoles.bmp");
            tools_bmpIndexHole = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.Roof.howRoofHoleRect.bmp");
            tools_bmpIndexHole_Rect = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.Roof.howRoofHoleCircular.bmp");
            tools_bmpIndexHole_Circular = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.Roof.howRoofHolePoly.bmp");
            tools_bmpIndexHole_Poly = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            //battens
            bmp = new Bitmap(typeof(RoofConsEx), "Images.Roof.insertBattens.bmp");
            tools_bmpIndexBattens = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.Roof.chooseAllRoofFaces.bmp");
            tools_bmpIndexSurfaceSelect = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.Roof.chooseSingleRoofFace.bmp");
            tools_bmpIndexSurfaceSelectSingle = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.BarElements.InsertBarElements.bmp");
            tools_bmpIndexBarElements = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.BarElements.howBarEle2P.bmp");
            tools_bmpIndexBarElements2P = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.BarElements.howBarElePlane2P.bmp");
            tools_bmpIndexBarElements2Planes = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.BarElements.howBarElePlumb.bmp");
            tools_bmpIndexBarElements2Plumb = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.BarElements.howBarEleField.bmp");
            tools_bmpIndexBarElements2Field = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.BarElements.howRafterPlumb.bmp");
            tools_bmpIndexRafterPlumb = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);

            bmp = new Bitmap(typeof(RoofConsEx), "Images.VisibilityButtons.btnTimberWorkOnOff.png");
            // The toggle icon is added last, so it has the highest index, 20 with the current
            // order.
            tools_bmpIndexTimberViewOnOff = tools_ImageList.Images.Add(bmp, tools_ImageList.TransparentColor);
        }

        /// <summary>
        /// Registers property objects, object categories, the insertion tools with their how-to
        /// sub-tools, and the timber toggle on the main toolbar.
        /// </summary>
        public void Initialize(IPlugInHost plugInHost)
        {
            // Stored before any registration so the rest of the method can use the field. The
            // plugInHost parameter and the field refer to the same object, and both are used
            // below.
            mIPlugInHost = plugInHost;
            //...............Roof construction..............
            mIPlugInHost.RegisterBasePropertiesObject(new BaseNcBeamProperties(typeof(BeamCouplingPurlin), eNcBeamTypes.BeamCouplingPurlin, true));
            mIPlugInHost.RegisterBasePropertiesObject(new TrapezoidaleProperties(typeof(TrapezoidaleElement), true));
            mIPlugInHost.RegisterBasePropertiesObject(new CorrugatedProperties(typeof(CorrugatedSheetElement), true));
            mIPlugInHost.RegisterBasePropertiesObject(new StandingSeamProperties(typeof(StandingSeamElement), true));
            mIPlugInHost.RegisterBasePropertiesObject(new RoofWindZoneProperties(typeof(RoofWindZoneElement), 0));

            string roofConstructionCategoryName = ResourceHelper.GetString("strCategoryRoofConstruction");
            // The new categories are placed under the existing roof construction category, which
            // is looked up by its localized name.
            BaseObjectCategory roofConstructionCategory = Brivelin.CyCore.Application.Categories.FindCategoryByName(roofConstructionCategoryName, false);
            // The cladding and roof shape types go into this new category. Their display names
            // come from two resource sets: the roof surface, shape, dragg and opening names from
            // FenviVan.MelvaTix.ResourceHelper, and the rest from this plug-in's ResourceHelper.
            BaseObjectCategory category = new BaseObjectCategory(roofConstructionCategory, ResourceHelper.GetString("strCategoryRoofConsEx"), true, true, true);
            // The last argument is false for BaseRoofSurface, SheetCladdingAreaElement and
            // RoofWindZoneElement, and true for every other type in this category.
            plugInHost.RegisterBaseObjectType(category, typeof(BaseRoofSurface), FenviVan.MelvaTix.ResourceHelper.GetString("strRoofSurfaces"), false);
            plugInHost.RegisterBaseObjectType(category, typeof(BaseRoofShapeEx), FenviVan.MelvaTix.ResourceHelper.GetString("strBaseRoofShapeEx"), true);
            plugInHost.RegisterBaseObjectType(category, typeof(BaseRoofDragg), FenviVan.MelvaTix.ResourceHelper.GetString("strRoofDragg"), true);
            plugInHost.RegisterBaseObjectType(category, typeof(RoofOpening), FenviVan.MelvaTix.ResourceHelper.GetString("strRoofOpening"), true);
            plugInHost.RegisterBaseObjectType(category, typeof(SheetCladdingAreaElement), ResourceHelper.GetString("strSheetCladdingAreaElements"), false);
            plugInHost.RegisterBaseObjectType(category, typeof(TrapezoidaleElement), ResourceHelper.GetString("strTrapezoidaleElements"), true);
            plugInHost.RegisterBaseObjectType(category, typeof(CorrugatedSheetElement), ResourceHelper.GetString("strCorrugatedSheetElements"), true);
            plugInHost.RegisterBaseObjectType(category, typeof(StandingSeamElement), ResourceHelper.GetString("strStandingSeamElements"), true);
            plugInHost.RegisterBaseObjectType(category, typeof(RoofWindZoneElement), ResourceHelper.GetString("strRoofWindZoneElement"), false);

            // A second category under the same parent holds the timber types. The eleven types
            // registered here are the same eleven that OnViewToggleTimber hides and shows, so a
            // type added here follows the toggle only if it is also listed there. BaseBeamArea and
            // BeamCouplingPurlinArea are the two registered with false.
            BaseObjectCategory structureCategory = new BaseObjectCategory(roofConstructionCategory, ResourceHelper.GetString("strCategoryRoofStructure"), true, true, true);
            plugInHost.RegisterBaseObjectType(structureCategory, typeof(BarBaseElement), ResourceHelper.GetString("strBarBaseElement"), true);
            plugInHost.RegisterBaseObjectType(structureCategory, typeof(BeamRafter), ResourceHelper.GetString("strBeamRafter"), true);
            plugInHost.RegisterBaseObjectType(structureCategory, typeof(BeamPurlin), ResourceHelper.GetString("strBeamPurlin"), true);
            plugInHost.RegisterBaseObjectType(structureCategory, typeof(BeamAngleValley), ResourceHelper.GetString("strBeamAngleValley"), true);
            plugInHost.RegisterBaseObjectType(structureCategory, typeof(BeamValleyBoard), ResourceHelper.GetString("strBeamValleyBoard"), true);
            plugInHost.RegisterBaseObjectType(structureCategory, typeof(BeamTiePiece), ResourceHelper.GetString("strBeamTiePiece"), true);
            plugInHost.RegisterBaseObjectType(structureCategory, typeof(BeamTrimmerJoint), ResourceHelper.GetString("strBeamTrimmerJoint"), true);
            plugInHost.RegisterBaseObjectType(structureCategory, typeof(BeamCouplingPurlin), ResourceHelper.GetString("strBeamCouplingPurlin"), true);
            plugInHost.RegisterBaseObjectType(structureCategory, typeof(BaseBeamArea), ResourceHelper.GetString("strBaseBeamArea"), false);
            plugInHost.RegisterBaseObjectType(structureCategory, typeof(BeamCouplingPurlinArea), ResourceHelper.GetString("strBeamCouplingPurlinArea"), false);
            plugInHost.RegisterBaseObjectType(structureCategory, typeof(BeamBattens), ResourceHelper.GetString("strBeamBattens"), true);

            // category3 and mainCategory hold the same GUID, written once with braces and once
            // without.
            Guid category3 = new Guid("{3f85afbc-7ff9-45c3-8b01-71a14d08c6e4}");
            Guid mainCategory = new Guid("3f85afbc-7ff9-45c3-8b01-71a14d08c6e4");
            // tbFile and tbView pick the toolbar a tool lands on. The floor-plan roof tool goes to
            // tbView, and every other group added with mainCategory goes to tbFile.
            Guid tbFile = new Guid("48ba7e56-bed5-437d-8ccb-468922f51804");
            Guid tbView = new Guid("d42bfd3c-ee68-4127-a7ba-e1f830835234");

            //conflate roofs
            Guid guid = new Guid("{75DD70D6-7A5D-455C-87B0-885C2F7B9F3C}");
            // Each grouped tool below has the same shape. A parent ToolsData has a name, tooltip
            // and icon but no click handler, and one or more how-to sub-tools carry the click
            // handlers. In these groups each tooltip repeats its tool name.
            ToolsData toolsConflateRoofs = new ToolsData(guid);
            toolsConflateRoofs.ToolType = ToolsData.TypeOfTool.Tool;
            toolsConflateRoofs.ToolName = ResourceHelper.GetString("strInsertConflateRoofs");
            toolsConflateRoofs.ToolTipText = toolsConflateRoofs.ToolName;
            toolsConflateRoofs.ToolImageIndex = tools_bmpIndexConflatRoof;

            Guid guid1 = new Guid("{80519FF4-E8A5-4DC2-B16A-3D5F62606BD6}");
            ToolsData tools_strHowConflatRoofs = new ToolsData(guid1);
            tools_strHowConflatRoofs.ToolType = ToolsData.TypeOfTool.Tool;
            tools_strHowConflatRoofs.ToolName = ResourceHelper.GetString("strhowConflateRoofs");
            tools_strHowConflatRoofs.ToolTipText = tools_strHowConflatRoofs.ToolName;
            // The sub-tool reuses the all-surfaces selection icon. The multi-surface entries of
            // the verge, battens and hall purlin groups do the same.
            tools_strHowConflatRoofs.ToolImageIndex = tools_bmpIndexSurfaceSelect;
            tools_strHowConflatRoofs.ToolClickHandler += new ToolClickEventHandler(ToolInsertConflateRoof_click);

            // Sub-tools are added to a list that is created here only if none exists yet. The
            // parent is passed to the host after its sub-tools are filled in.
            if (toolsConflateRoofs.SubOrHowTools == null)
                toolsConflateRoofs.SubOrHowTools = new ToolsDataList();
            toolsConflateRoofs.SubOrHowTools.Add(tools_strHowConflatRoofs);

            // The parent is added after its sub-tool list is complete, so the whole group reaches
            // the host in one call.
            mIPlugInHost.CategoryAddTool(mainCategory, tbFile, tools_ImageList, toolsConflateRoofs);

            //the roof verge
            guid = new Guid("{D2326AB6-41AD-4C53-8BB1-D08E488369D2}");
            ToolsData tools_InsertRoofVerges = new ToolsData(guid);
            tools_InsertRoofVerges.ToolType = ToolsData.TypeOfTool.Tool;
            tools_InsertRoofVerges.ToolName = ResourceHelper.GetString("strInsertRoofVerges");
            tools_InsertRoofVerges.ToolTipText = tools_InsertRoofVerges.ToolName;
            tools_InsertRoofVerges.ToolImageIndex = tools_bmpIndexRoofVerge;

            guid1 = new Guid("{6D99A317-441D-433B-9EB4-A16DB1EC6D57}");
            // tools_OpnieuwEoc is the only sub-tool of the verge group. Its handler pushes a
            // single verge tool with no selection step.
            ToolsData tools_OpnieuwEoc = new ToolsData(guid1);
            tools_OpnieuwEoc.ToolType = ToolsData.TypeOfTool.Tool;
            tools_OpnieuwEoc.ToolName = ResourceHelper.GetString("strhowRoofVerges");
            tools_OpnieuwEoc.ToolTipText = tools_OpnieuwEoc.ToolName;
            tools_OpnieuwEoc.ToolImageIndex = tools_bmpIndexSurfaceSelect;
            tools_OpnieuwEoc.ToolClickHandler += new ToolClickEventHandler(ToolInsertRoofVerge_click);

            if (tools_InsertRoofVerges.SubOrHowTools == null)
                tools_InsertRoofVerges.SubOrHowTools = new ToolsDataList();
            tools_InsertRoofVerges.SubOrHowTools.Add(tools_OpnieuwEoc);

            mIPlugInHost.CategoryAddTool(mainCategory, tbFile, tools_ImageList, tools_InsertRoofVerges);

            //roof holes
            guid = new Guid("{ACCBA363-6259-4138-936C-31316C8DFE35}");
            // toolsResetSettings is the parent of the roof hole tools, and toolsResetSettingsHelp
            // is reused for each of its sub-tools. Each reuse assigns a new ToolsData, so the
            // object already added to the list stays unchanged.
            ToolsData toolsResetSettings = new ToolsData(guid);
            toolsResetSettings.ToolType = ToolsData.TypeOfTool.Tool;
            toolsResetSettings.ToolName = ResourceHelper.GetString("strInsertRoofHole");
            toolsResetSettings.ToolTipText = toolsResetSettings.ToolName;
            toolsResetSettings.ToolImageIndex = tools_bmpIndexHole;
            // The roof hole tool is attached to the RoofOpening type.
            toolsResetSettings.AttachToBaseObjectType(typeof(RoofOpening));


            Guid guid2 = new Guid("{2823C62A-BD99-48B2-87BC-826B9990F32E}");
            ToolsData toolsResetSettingsHelp = new ToolsData(guid2);
            toolsResetSettingsHelp.ToolType = ToolsData.TypeOfTool.Tool;
            toolsResetSettingsHelp.ToolName = ResourceHelper.GetString("strHowRoofHoleRect");
            toolsResetSettingsHelp.ToolTipText = toolsResetSettingsHelp.ToolName;
            toolsResetSettingsHelp.ToolImageIndex = tools_bmpIndexHole_Rect;
            toolsResetSettingsHelp.ToolClickHandler += new ToolClickEventHandler(ToolInsertRoofHoleRect_click);
            
            if (toolsResetSettings.SubOrHowTools == null)
                toolsResetSettings.SubOrHowTools = new ToolsDataList();
            toolsResetSettings.SubOrHowTools.Add(toolsResetSettingsHelp);

            guid2 = new Guid("{C0FF16B8-4EBB-4C86-B3BF-5E5761C3E6F7}");
            toolsResetSettingsHelp = new ToolsData(guid2);
            toolsResetSettingsHelp.ToolType = ToolsData.TypeOfTool.Tool;
            toolsResetSettingsHelp.ToolName = ResourceHelper.GetString("strHowRoofHolePolys");
            toolsResetSettingsHelp.ToolTipText = toolsResetSettingsHelp.ToolName;
            toolsResetSettingsHelp.ToolImageIndex = tools_bmpIndexHole_Poly;
            toolsResetSettingsHelp.ToolClickHandler += new ToolClickEventHandler(ToolInsertRoofHolePoly_click);
            
            // The list already exists from the null check above, so the second sub-tool is added
            // without another check.
            toolsResetSettings.SubOrHowTools.Add(toolsResetSettingsHelp);

            mIPlugInHost.CategoryAddTool(mainCategory, tbFile, tools_ImageList, toolsResetSettings);

            //How to enter roof with the floor plan
            guid2 = new Guid("{647F48E9-E6DB-46A5-AA0A-C8A984FBBE97}");
            // This tool is added on its own, without sub-tools, to the tbView toolbar. It goes
            // through the plugInHost parameter rather than the field.
            toolsResetSettingsHelp = new ToolsData(guid2);
            toolsResetSettingsHelp.ToolType = ToolsData.TypeOfTool.Tool;
            toolsResetSettingsHelp.ToolName = ResourceHelper.GetString("strHowRoofCircFloor");
            toolsResetSettingsHelp.ToolTipText = toolsResetSettingsHelp.ToolName;
            toolsResetSettingsHelp.ToolImageIndex = tools_bmpIndexRoofCircFloor;
            toolsResetSettingsHelp.ToolClickHandler += new ToolClickEventHandler(ToolHowRoofFloor_click);

            plugInHost.CategoryAddTool(mainCategory, tbView, tools_ImageList, toolsResetSettingsHelp);

            //Battens
            guid = new Guid("{1800AF6E-5933-400B-A098-96DC423EFB7E}");
            // Both battens sub-tools start the same ToolInsertRoofBattens tool. They differ only
            // in how many roof surfaces the selection step accepts: 99999 for all surfaces and 1
            // for a single one. The parent is attached to BeamBattens.
            ToolsData tools_InsertBattens = new ToolsData(guid);
            tools_InsertBattens.ToolType = ToolsData.TypeOfTool.Tool;
            tools_InsertBattens.ToolName = ResourceHelper.GetString("strInsertBattens");
            tools_InsertBattens.ToolTipText = tools_InsertBattens.ToolName;
            tools_InsertBattens.ToolImageIndex = tools_bmpIndexBattens;
            tools_InsertBattens.AttachToBaseObjectType(typeof(BeamBattens));

            guid1 = new Guid("{79561C7B-2C0C-4CF7-9CC9-B462FFC66457}");
            ToolsData tools_AllRoofFaces = new ToolsData(guid1);
            tools_AllRoofFaces.ToolType = ToolsData.TypeOfTool.Tool;
            tools_AllRoofFaces.ToolName = ResourceHelper.GetString("strBattensAllSurfaces");
            tools_AllRoofFaces.ToolTipText = tools_AllRoofFaces.ToolName;
            tools_AllRoofFaces.ToolImageIndex = tools_bmpIndexSurfaceSelect;
            tools_AllRoofFaces.ToolClickHandler += new ToolClickEventHandler(ToolInsertRoofBattens_click);
            if (tools_InsertBattens.SubOrHowTools == null)
                tools_InsertBattens.SubOrHowTools = new ToolsDataList();
            tools_InsertBattens.SubOrHowTools.Add(tools_AllRoofFaces);

            guid1 = new Guid("{3A9D5578-1748-4130-BFFC-753E8E409D04}");
            ToolsData tools_RoofSingle = new ToolsData(guid1);
            tools_RoofSingle.ToolType = ToolsData.TypeOfTool.Tool;
            tools_RoofSingle.ToolName = ResourceHelper.GetString("strBattensSingleSurfaces");
            tools_RoofSingle.ToolTipText = tools_RoofSingle.ToolName;
            tools_RoofSingle.ToolImageIndex = tools_bmpIndexSurfaceSelectSingle;
            tools_RoofSingle.ToolClickHandler += new ToolClickEventHandler(ToolInsertRoofBattensSingle_click);
            tools_InsertBattens.SubOrHowTools.Add(tools_RoofSingle);

            mIPlugInHost.CategoryAddTool(mainCategory, tbFile, tools_ImageList, tools_InsertBattens);

            //hall purlins
            guid = new Guid("{5AD774FB-C5BB-41FD-877D-E6011D36AE2B}");
            // The tools_InsertRidge variables build the hall purlin group. Its name keys start
            // with strInsertHallPur and strHallPur, and its icon is index 0, loaded from the
            // HallPurlin image. The group is attached to BeamCouplingPurlin. As with battens, the
            // two sub-tools differ only in their selection limit.
            ToolsData tools_InsertRidge = new ToolsData(guid);
            tools_InsertRidge.ToolType = ToolsData.TypeOfTool.Tool;
            tools_InsertRidge.ToolName = ResourceHelper.GetString("strInsertHallPur");
            tools_InsertRidge.ToolTipText = tools_InsertRidge.ToolName;
            tools_InsertRidge.ToolImageIndex = tools_bmpIndexRafter;
            tools_InsertRidge.AttachToBaseObjectType(typeof(BeamCouplingPurlin));

            guid1 = new Guid("{6911E466-5167-4423-8B2D-08F2FFB766A1}");
            ToolsData tools_AllRidgesFaces = new ToolsData(guid1);
            tools_AllRidgesFaces.ToolType = ToolsData.TypeOfTool.Tool;
            tools_AllRidgesFaces.ToolName = ResourceHelper.GetString("strHallPurAllSurfaces");
            tools_AllRidgesFaces.ToolTipText = tools_AllRidgesFaces.ToolName;
            tools_AllRidgesFaces.ToolImageIndex = tools_bmpIndexSurfaceSelect;
            tools_AllRidgesFaces.ToolClickHandler += new ToolClickEventHandler(ToolInsertRoofRidges_click);
            if (tools_InsertRidge.SubOrHowTools == null)
                tools_InsertRidge.SubOrHowTools = new ToolsDataList();
            tools_InsertRidge.SubOrHowTools.Add(tools_AllRidgesFaces);

            guid1 = new Guid("{188CA75A-20A9-4C54-9848-F8A925E948A9}");
            ToolsData tools_RidgesSingle = new ToolsData(guid1);
            tools_RidgesSingle.ToolType = ToolsData.TypeOfTool.Tool;
            tools_RidgesSingle.ToolName = ResourceHelper.GetString("strHallPurSingleSurfaces");
            tools_RidgesSingle.ToolTipText = tools_RidgesSingle.ToolName;
            tools_RidgesSingle.ToolImageIndex = tools_bmpIndexSurfaceSelectSingle;
            tools_RidgesSingle.ToolClickHandler += new ToolClickEventHandler(ToolInsertRoofRidgesSingle_click);
            tools_InsertRidge.SubOrHowTools.Add(tools_RidgesSingle);

            mIPlugInHost.CategoryAddTool(mainCategory, tbFile, tools_ImageList, tools_InsertRidge);

            //bar elements
            Guid barEleGuid = new Guid("{9DC17BC2-3962-4FDF-8CD4-1A2E044F814D}");
            // The bar element parent is freshly created, so its sub-tool list is assigned directly
            // without a null check. It is attached to BaseNcBeam. Its three sub-tools start
            // ToolInsertBar2P, ToolInsertBarSurface and ToolInsertRafter.
            ToolsData toolInsertBarElements = new ToolsData(barEleGuid);
            toolInsertBarElements.ToolName = ResourceHelper.GetString("strInsertBarElements");
            toolInsertBarElements.ToolType = ToolsData.TypeOfTool.Tool;
            toolInsertBarElements.ToolImageIndex = tools_bmpIndexBarElements;
            toolInsertBarElements.ToolTipText = toolInsertBarElements.ToolName;
            toolInsertBarElements.AttachToBaseObjectType(typeof(BaseNcBeam));
            toolInsertBarElements.SubOrHowTools = new ToolsDataList();

            Guid barE2pGuid = new Guid("{9C957E76-0CE5-4ED2-AE34-185A4D575EDC}");
            ToolsData toolInsertBarElements2P = new ToolsData(barE2pGuid);
            toolInsertBarElements2P.ToolType = ToolsData.TypeOfTool.Tool;
            toolInsertBarElements2P.ToolName = ResourceHelper.GetString("howBarEle2P");
            toolInsertBarElements2P.ToolTipText = toolInsertBarElements2P.ToolName;
            toolInsertBarElements2P.ToolImageIndex = tools_bmpIndexBarElements2P;
            toolInsertBarElements2P.ToolClickHandler += new ToolClickEventHandler(ToolInsertBarEle2P_click);
            toolInsertBarElements.SubOrHowTools.Add(toolInsertBarElements2P);

            Guid barEle2PlaneGuid = new Guid("{7FEBAEB0-915D-4F6F-87B8-25F296D65DDA}");
            ToolsData toolInsertBarElements2PPlane = new ToolsData(barEle2PlaneGuid);
            toolInsertBarElements2PPlane.ToolType = ToolsData.TypeOfTool.Tool;
            toolInsertBarElements2PPlane.ToolName = ResourceHelper.GetString("howBarElePlane2P");
            toolInsertBarElements2PPlane.ToolTipText = toolInsertBarElements2PPlane.ToolName;
            toolInsertBarElements2PPlane.ToolImageIndex = tools_bmpIndexBarElements2Planes;
            toolInsertBarElements2PPlane.ToolClickHandler += new ToolClickEventHandler(ToolInsertBarEle2PPlane_click);
            toolInsertBarElements.SubOrHowTools.Add(toolInsertBarElements2PPlane);

            Guid barEle2PlumbGuid = new Guid("{9243DA55-BCD8-4EBB-939B-96C78A9D5CE8}");
            ToolsData toolInsertBarElements2PPlumb = new ToolsData(barEle2PlumbGuid);
            toolInsertBarElements2PPlumb.ToolType = ToolsData.TypeOfTool.Tool;
            toolInsertBarElements2PPlumb.ToolName = ResourceHelper.GetString("howRafterPlumb");
            toolInsertBarElements2PPlumb.ToolTipText = toolInsertBarElements2PPlumb.ToolName;
            toolInsertBarElements2PPlumb.ToolImageIndex = tools_bmpIndexRafterPlumb;
            toolInsertBarElements2PPlumb.ToolClickHandler += new ToolClickEventHandler(ToolInsertBarEle2PPlumb_click);
            toolInsertBarElements.SubOrHowTools.Add(toolInsertBarElements2PPlumb);

            mIPlugInHost.CategoryAddTool(mainCategory, tbFile, tools_ImageList, toolInsertBarElements);

            // Edit Elements
            Guid editElementsGuid = new Guid("{E0A73947-869A-4A44-87E6-C8C453A7C3DF}");
            // The edit group is not attached to an object type. Its second sub-tool reuses the
            // toolsEdit_Trim_OnOnePlane variable and m_ToolGuid for the two-plane trim, which gets
            // its own GUID, name, icon and handler.
            ToolsData toolsEditElements = new ToolsData(editElementsGuid);
            toolsEditElements.ToolName = ResourceHelper.GetString("strEditElements");
            toolsEditElements.ToolType = ToolsData.TypeOfTool.Tool;
            toolsEditElements.ToolImageIndex = toolsegs_bmpIndexEditElements;
            toolsEditElements.ToolTipText = toolsEditElements.ToolName;
            toolsEditElements.SubOrHowTools = new ToolsDataList();

            Guid m_ToolGuid = new Guid("{F2C14E2D-B7AF-46A2-9EDC-D570E720C235}");
            ToolsData toolsEdit_Trim_OnOnePlane = new ToolsData(m_ToolGuid);
            toolsEdit_Trim_OnOnePlane.ToolType = ToolsData.TypeOfTool.Tool;
            toolsEdit_Trim_OnOnePlane.ToolName = ResourceHelper.GetString("strTrimOn1Plane");
            toolsEdit_Trim_OnOnePlane.ToolTipText = toolsEdit_Trim_OnOnePlane.ToolName;
            toolsEdit_Trim_OnOnePlane.ToolImageIndex = toolsegs_bmpIndexTrim_OnOnePlane;
            toolsEdit_Trim_OnOnePlane.ToolClickHandler += new ToolClickEventHandler(ToolTrimOnOnePlane_click);
            toolsEditElements.SubOrHowTools.Add(toolsEdit_Trim_OnOnePlane);

            m_ToolGuid = new Guid("{7ECC7612-29F7-4F5B-B6EC-C85868F0A5D9}");
            toolsEdit_Trim_OnOnePlane = new ToolsData(m_ToolGuid);
            toolsEdit_Trim_OnOnePlane.ToolType = ToolsData.TypeOfTool.Tool;
            toolsEdit_Trim_OnOnePlane.ToolName = ResourceHelper.GetString("strTrimOn2Planes");
            toolsEdit_Trim_OnOnePlane.ToolTipText = toolsEdit_Trim_OnOnePlane.ToolName;
            toolsEdit_Trim_OnOnePlane.ToolImageIndex = toolsegs_bmpIndexTrim_OnTwoPlanes;
            toolsEdit_Trim_OnOnePlane.ToolClickHandler += new ToolClickEventHandler(ToolTrimOnTwoPlanes_click);
            toolsEditElements.SubOrHowTools.Add(toolsEdit_Trim_OnOnePlane);

            // Edit tools are added to the category with Guid.Empty instead of a toolbar id.
            mIPlugInHost.CategoryAddTool(category3, Guid.Empty, tools_ImageList, toolsEditElements);

            // The handler runs whenever BaseProperties raises this static event, whatever the
            // properties type. That is why the handler filters by the sender's type.
            BaseProperties.AddingDialogPages += new AddDialogPagesEventHandler(BaseProperties_AddingDialogPages);
            //toolbars
            ToolbarToolsData toolSet = new ToolbarToolsData(ApplicationToolbars.WindoesMainToolbar);
            toolSet.ParentPlugIn = this;
            toolSet.ToolbarToolsImageList = tools_ImageList;
            toolSet.ToolbarTools = new ToolsDataList(1);

            Guid m_toolGuid = new Guid("{340149C9-C5EE-44FC-842E-303269F27F31}");
            ToolsData toolsToggleTimber = new ToolsData(m_toolGuid);
            toolsToggleTimber.ToolName = ResourceHelper.GetString("strTimberWorkOnOff");
            // Registered as an Option tool, so the toolbar shows it as a toggle.
            toolsToggleTimber.ToolType = ToolsData.TypeOfTool.Option;
            toolsToggleTimber.ToolImageIndex = tools_bmpIndexTimberViewOnOff;
            toolsToggleTimber.ToolTipText = ResourceHelper.GetString("strTimberWorkOnOff");
            toolsToggleTimber.DisplayStyle = ToolsData.ToolStyle.Default;
            toolsToggleTimber.ToolClickHandler += new ToolClickEventHandler(OnViewToggleTimber);
            
            toolSet.ToolbarTools.Add(toolsToggleTimber);
            mIPlugInHost.ToolbarAddTools(toolSet);
        }

        /// <summary>
        /// Toggles all timber types together. Whether BarBaseElement is currently excluded decides
        /// the direction: if it is excluded, every type is shown again; if not, every missing type
        /// is added. The Contains checks keep duplicate entries out of the list when the other
        /// types were already excluded.
        /// </summary>
        private void OnViewToggleTimber(IView view, Guid Id)
        {
            // Worked case: only BeamRafter is already excluded, so BarBaseElement is absent. This
            // branch then adds BarBaseElement and the nine other missing types and skips
            // BeamRafter, leaving each of the eleven types in the list once. The next click finds
            // BarBaseElement and removes all eleven, BeamRafter included.
            if (!view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BarBaseElement)))
            {
                // Added without a Contains check because the if above has just shown that it is
                // absent.
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BarBaseElement));

                if (!view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BeamRafter)))
                    view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BeamRafter));

                if (!view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BeamPurlin)))
                    view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BeamPurlin));

                if (!view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BeamAngleValley)))
                    view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BeamAngleValley));

                if (!view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BeamValleyBoard)))
                    view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BeamValleyBoard));

                if (!view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BeamTiePiece)))
                    view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BeamTiePiece));

                if (!view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BeamTrimmerJoint)))
                    view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BeamTrimmerJoint));

                if (!view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BeamCouplingPurlin)))
                    view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BeamCouplingPurlin));

                if (!view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BaseBeamArea)))
                    view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BaseBeamArea));

                if (!view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BeamCouplingPurlinArea)))
                    view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BeamCouplingPurlinArea));

                if (!view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BeamBattens)))
                    view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BeamBattens));
            }
            else
            {
                // All eleven are removed without checks. A type that was in the list before the
                // toggle hid anything is shown again too.
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(typeof(BarBaseElement));
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(typeof(BeamRafter));
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(typeof(BeamPurlin));
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(typeof(BeamAngleValley));
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(typeof(BeamValleyBoard));
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(typeof(BeamTiePiece));
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(typeof(BeamTrimmerJoint));
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(typeof(BeamCouplingPurlin));
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(typeof(BaseBeamArea));
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(typeof(BeamCouplingPurlinArea));
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(typeof(BeamBattens));
            }
            // The exclusion list changes nothing on screen until AdjustVisibility is called.
            view.ViewMap.ViewMan.AdjustVisibility();
        }

        public void Dispose()
        {
        }


		#region propery stuff
		/// <summary>
		/// These four properties only return values stored at construction.
		/// </summary>
		public string Description
		{
			get
			{
				return m_description;
			}
		}
		public string Author
		{
			get
			{
				return m_author;
			}		
		}
		public string Name
		{
			get
			{
				return m_name;
			}
		}
		public string Version
		{
			get
			{
				return m_version;
			}
		}
		#endregion

		#endregion

        //toolbar Tools click
        #region tool and toolbar click implementations
        private void ToolInsertBarEle2P_click(IView pView, Guid guid)
        {
            // Each insert handler pushes the insertion tool first and then a select tool that
            // points to it. The select tool ends up on top of the stack, so it runs first and
            // passes its selection on. The last number sets how many surfaces may be picked: 1 for
            // a single surface, 2 for merging roofs, and 99999 for effectively no limit.
            try
            {
                // The registered bar properties are used if they exist; otherwise fresh defaults
                // are created, so the tool always has properties to work with.
                BarBaseProperties barFlagProperty = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BarBaseElement), 0, typeof(BarBaseProperties)) as BarBaseProperties;
                // The fallback properties object serves this one tool and is not registered with
                // the host here. The next click looks the properties up again and creates another
                // object if they are still missing.
                if (barFlagProperty == null)
                {
                    barFlagProperty = new BarBaseProperties(typeof(BarBaseElement), 0, true);
                }
                // ToolInsertBar2P takes the bar properties as its last argument, so it works with
                // either the registered or the fallback values. Its undo text comes from
                // strUndoBarEle2P.
                ToolInsertBar2P tool = new ToolInsertBar2P(pView.Document, pView.ActiveFoil, ResourceHelper.GetString("strUndoBarEle2P"), null, Tool.ExclusiveMode.SingleExclusiveHandler, barFlagProperty);
                pView.Document.ToolStack.Push(tool, true);

                ToolSelectRoofSurfaces selectTool = new ToolSelectRoofSurfaces(pView.Document, pView.ActiveFoil, tool, ResourceHelper.GetString("strUndoBarEle2P"), null, 99999);
                 // The status text is a string literal, not a resource lookup. The plane variant
                 // uses the same literal.
                 selectTool.statusText = "Dach selektieren";
                pView.Document.ToolStack.Push(selectTool, true);
            }
            catch(Exception exc)
            {
                // Only the stack trace is logged and the click is otherwise ignored; no message is
                // shown to the user.
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }

        /// <summary>
        /// Same sequence as ToolInsertBarEle2P_click, except that the insert tool is a
        /// ToolInsertBarSurface with the strUndoBarEle2PPlane undo text. The selection tool keeps
        /// the strUndoBarEle2P text and the 99999 limit.
        /// </summary>
        private void ToolInsertBarEle2PPlane_click(IView pView, Guid guid)
        {
            try
            {
                BarBaseProperties barFlagProperty = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BarBaseElement), 0, typeof(BarBaseProperties)) as BarBaseProperties;
                if (barFlagProperty == null)
                {
                    barFlagProperty = new BarBaseProperties(typeof(BarBaseElement), 0, true);
                }
                ToolInsertBarSurface tool = new ToolInsertBarSurface(pView.Document, pView.ActiveFoil, ResourceHelper.GetString("strUndoBarEle2PPlane"), null, Tool.ExclusiveMode.SingleExclusiveHandler, barFlagProperty);
                pView.Document.ToolStack.Push(tool, true);

                ToolSelectRoofSurfaces selectTool = new ToolSelectRoofSurfaces(pView.Document, pView.ActiveFoil, tool, ResourceHelper.GetString("strUndoBarEle2P"), null, 99999);
                selectTool.statusText = "Dach selektieren";
                pView.Document.ToolStack.Push(selectTool, true);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }

        /// <summary>
        /// Plumb variant. The insert tool is ToolInsertRafter with the same plane undo text. The
        /// selection tool accepts one roof surface only and shows a different literal status
        /// string.
        /// </summary>
        private void ToolInsertBarEle2PPlumb_click(IView pView, Guid guid)
        {
            try
            {
                BarBaseProperties barFlagProperty = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BarBaseElement), 0, typeof(BarBaseProperties)) as BarBaseProperties;
                if (barFlagProperty == null)
                {
                    barFlagProperty = new BarBaseProperties(typeof(BarBaseElement), 0, true);
                }
                ToolInsertRafter tool = new ToolInsertRafter(pView.Document, pView.ActiveFoil, ResourceHelper.GetString("strUndoBarEle2PPlane"), null, Tool.ExclusiveMode.SingleExclusiveHandler, barFlagProperty);
                pView.Document.ToolStack.Push(tool, true);

                ToolSelectRoofSurfaces selectTool = new ToolSelectRoofSurfaces(pView.Document, pView.ActiveFoil, tool, ResourceHelper.GetString("strUndoBarEle2P"), null, 1);
                selectTool.statusText = "Dachfläche selektieren";
                pView.Document.ToolStack.Push(selectTool, true);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }

        #region editelemns
        /// <summary>
        /// Both trim handlers use one status string from strBarTrim and one undo text from
        /// undoBarTrim for the trim tool and its selection tool alike. BarToolSelect receives null
        /// as its last argument, while the roof selection tools receive a count.
        /// </summary>
        private void ToolTrimOnOnePlane_click(IView pView, Guid guid)
        {
            try
            {
                string strInfoToText = ResourceHelper.GetString("strBarTrim");
                // The final argument gives the number of trimming planes, 1 here and 2 in the
                // two-plane handler.
                BarToolTrim tool = new BarToolTrim(pView.Document, pView.ActiveFoil, ResourceHelper.GetString("undoBarTrim"), null, Tool.ExclusiveMode.SingleExclusiveHandler, 1);
                tool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(tool, true);

                BarToolSelect selectTool = new BarToolSelect(pView.Document, pView.ActiveFoil, tool, ResourceHelper.GetString("undoBarTrim"), null, null);
                selectTool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(selectTool, true);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }

        /// <summary>
        /// Identical to ToolTrimOnOnePlane_click except for the plane count 2 passed to
        /// BarToolTrim.
        /// </summary>
        private void ToolTrimOnTwoPlanes_click(IView pView, Guid guid)
        {
            try
            {
                string strInfoToText = ResourceHelper.GetString("strBarTrim");
                BarToolTrim tool = new BarToolTrim(pView.Document, pView.ActiveFoil, ResourceHelper.GetString("undoBarTrim"), null, Tool.ExclusiveMode.SingleExclusiveHandler, 2);
                tool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(tool, true);

                BarToolSelect selectTool = new BarToolSelect(pView.Document, pView.ActiveFoil, tool, ResourceHelper.GetString("undoBarTrim"), null, null);
                selectTool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(selectTool, true);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }
        #endregion editelemns

        /// <summary>
        /// Unlike the other click handlers, this one has no try/catch, so an exception from the
        /// tool constructor or from the push reaches the caller. No selection tool is pushed.
        /// ToolRoofCircFloor starts directly in orthogonal polygon mode with the
        /// strRoofShapeUndoText undo text.
        /// </summary>
        private void ToolHowRoofFloor_click(Brivelin.CyCore.IView pView, Guid guid)
        {
            // No tool is pushed unless the view is a graphic view with a document.
            if (pView != null && pView.IsGraphicView)
            {
                if (pView.Document != null)
                {
                    ToolRoofCircFloor tool = new ToolRoofCircFloor( pView.Document, pView.ActiveFoil, ResourceHelper.GetString("strRoofShapeUndoText"), null, Tool.ExclusiveMode.SingleExclusiveHandler, ToolPolygon.PolyType.Orthogonal);
                    pView.Document.ToolStack.Push(tool, true);
                }
            }
        }

        /// <summary>
        /// The selection step here is a ToolSelectRoofs, not a ToolSelectRoofSurfaces. The
        /// strInsertConflateRoofs resource serves as tool name, status text and undo text alike.
        /// </summary>
        private void ToolInsertConflateRoof_click(IView pView, Guid guid)
        {
            try
            {
                string strInfoToText2 = ResourceHelper.GetString("strInsertConflateRoofs");

                string strUndoBarText = ResourceHelper.GetString("strInsertConflateRoofs");
                ToolRoofConflate tool = new ToolRoofConflate(pView.Document, pView.ActiveFoil, strUndoBarText, null, Tool.ExclusiveMode.SingleExclusiveHandler);
                tool.statusText = strInfoToText2;
                pView.Document.ToolStack.Push(tool, true);

                ToolSelectRoofs selectTool = new ToolSelectRoofs(pView.Document, pView.ActiveFoil, tool, strUndoBarText, null, 2);
                selectTool.statusText = strInfoToText2;
                pView.Document.ToolStack.Push(selectTool, true);
            }
            catch(Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }
        
        /// <summary>
        /// Only the verge tool is pushed, with three constructor arguments and no selection tool
        /// above it. Both strings read here come from the same strInsertRoofVerges key.
        /// </summary>
        private void ToolInsertRoofVerge_click(IView pView, Guid guid)
        {
            try
            {
                string strInsertRoofVerges = ResourceHelper.GetString("strInsertRoofVerges");
                string strUndoBarText = ResourceHelper.GetString("strInsertRoofVerges");

                ToolRoofVerge tool = new ToolRoofVerge(pView.Document, pView.ActiveFoil, strUndoBarText);
                pView.Document.ToolStack.Push(tool, true);
            }
            catch(Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }

        /// <summary>
        /// Both hole handlers use strInsertRoofHole as the undo text and a selection limit of 1, so
        /// the hole tool receives one roof surface. The rectangle and polygon versions differ only
        /// in the tool class and the status text key.
        /// </summary>
        private void ToolInsertRoofHoleRect_click(IView pView, Guid guid)
        {
            try
            {
                string strInfoToText = ResourceHelper.GetString("howRoofHoleRect");
                string strUndoBarText = ResourceHelper.GetString("strInsertRoofHole");
                ToolRoofHoleRect tool = new ToolRoofHoleRect(pView.Document, pView.ActiveFoil, strUndoBarText);
                tool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(tool, true);

                ToolSelectRoofSurfaces selectTool = new ToolSelectRoofSurfaces(pView.Document, pView.ActiveFoil, tool, strUndoBarText, null, 1);
                selectTool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(selectTool, true);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }

        /// <summary>
        /// Same sequence as the rectangle handler, with ToolRoofHolePoly and the howRoofHolePoly
        /// status text.
        /// </summary>
        private void ToolInsertRoofHolePoly_click(IView pView, Guid guid)
        {
            try
            {
                string strInfoToText = ResourceHelper.GetString("howRoofHolePoly");
                string strUndoBarText = ResourceHelper.GetString("strInsertRoofHole");

                ToolRoofHolePoly tool = new ToolRoofHolePoly(pView.Document, pView.ActiveFoil, strUndoBarText);
                tool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(tool, true);

                ToolSelectRoofSurfaces selectTool = new ToolSelectRoofSurfaces(pView.Document, pView.ActiveFoil, tool, strUndoBarText, null, 1);
                selectTool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(selectTool, true);
            }
            catch(Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }

        /// <summary>
        /// The battens and hall purlin handlers use a literal undo string rather than a resource
        /// lookup. Within each pair, the all-surfaces and single-surface handlers differ only in
        /// the status text key and the selection limit, 99999 or 1.
        /// </summary>
        private void ToolInsertRoofBattens_click(IView pView, Guid guid)
        {
            try
            {
                string strInfoToText = ResourceHelper.GetString("strBattensAllSurfaces");

                string strUndoBarText = "Dachlatten einfügen / ändern";

                ToolInsertRoofBattens tool = new ToolInsertRoofBattens(pView.Document, pView.ActiveFoil, strUndoBarText, null, Tool.ExclusiveMode.SingleExclusiveHandler);
                tool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(tool, true);

                ToolSelectRoofSurfaces selectTool = new ToolSelectRoofSurfaces(pView.Document, pView.ActiveFoil, tool, strUndoBarText, null, 99999);
                selectTool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(selectTool, true);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }

        /// <summary>
        /// Single-surface version of ToolInsertRoofBattens_click: same tool and undo text, with a
        /// limit of 1.
        /// </summary>
        private void ToolInsertRoofBattensSingle_click(IView pView, Guid guid)
        {
            try
            {
                string strInfoToText = ResourceHelper.GetString("strBattensSingleSurfaces");
                
                string strUndoBarText = "Dachlatten einfügen / ändern";

                ToolInsertRoofBattens tool = new ToolInsertRoofBattens(pView.Document, pView.ActiveFoil, strUndoBarText, null, Tool.ExclusiveMode.SingleExclusiveHandler);
                tool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(tool, true);

                ToolSelectRoofSurfaces selectTool = new ToolSelectRoofSurfaces(pView.Document, pView.ActiveFoil, tool, strUndoBarText, null, 1);
                selectTool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(selectTool, true);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }

        /// <summary>
        /// Starts ToolInsertHallPurlins on any number of selected roof surfaces. The tool arguments
        /// match those of the battens handler.
        /// </summary>
        private void ToolInsertRoofRidges_click(IView pView, Guid guid)
        {
            try
            {
                string strInfoToText = ResourceHelper.GetString("strHallPurAllSurfaces");

                string strUndoBarText = "Hallenpfetten / Koppelpfetten einfügen / ändern";

                ToolInsertHallPurlins tool = new ToolInsertHallPurlins(pView.Document, pView.ActiveFoil, strUndoBarText, null, Tool.ExclusiveMode.SingleExclusiveHandler);
                tool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(tool, true);

                ToolSelectRoofSurfaces selectTool = new ToolSelectRoofSurfaces(pView.Document, pView.ActiveFoil, tool, strUndoBarText, null, 99999);
                selectTool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(selectTool, true);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }

        /// <summary>
        /// Single-surface version of ToolInsertRoofRidges_click, with a selection limit of 1.
        /// </summary>
        private void ToolInsertRoofRidgesSingle_click(IView pView, Guid guid)
        {
            try
            {
                string strInfoToText = ResourceHelper.GetString("strHallPurSingleSurfaces");

                string strUndoBarText = "Hallenpfetten / Koppelpfetten einfügen / ändern";

                ToolInsertHallPurlins tool = new ToolInsertHallPurlins(pView.Document, pView.ActiveFoil, strUndoBarText, null, Tool.ExclusiveMode.SingleExclusiveHandler);
                tool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(tool, true);

                ToolSelectRoofSurfaces selectTool = new ToolSelectRoofSurfaces(pView.Document, pView.ActiveFoil, tool, strUndoBarText, null, 1);
                selectTool.statusText = strInfoToText;
                pView.Document.ToolStack.Push(selectTool, true);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }
        #endregion Tool and ToolBar click implementation

        //zusätzliche Dlg Pages
        #region property dialog
        void BaseProperties_AddingDialogPages(Object sender, AddDialogPagesEventArgs e)
        {
            // Pages are added according to the type of properties object that opens the dialog.
            // Several branches can match the same sender, for example when a bar properties object
            // also implements IBarNcBaseProperties.
            try
            {
                //roof shape properties
                if (sender is RoofShapeProperties)
                {
                    // All branches sit in one try block. An exception in one branch skips every
                    // later branch for that sender, and it is only logged.
                    RoofShapeProperties properties = sender as RoofShapeProperties;
                    if (properties != null)
                    {
                        // The hall construction page goes under the first top-level node. The
                        // three cladding pages go under the node of the roof cladding page of the
                        // roof construction plug-in, which is found by the type name of its page.
                        CyPageNode pageNode = e.PageContainer.PageNodes[0];
                        if (pageNode != null)
                        {
                            // This page is added before the loop below, so the loop also visits
                            // the new node while it looks for the cladding page.
                            RoofHallConsPage hallConsPages = new RoofHallConsPage();
                            hallConsPages.SetDataReference(properties);
                            pageNode.PageNodes.Add(hallConsPages);

                            foreach (CyPageNode childNode in pageNode.PageNodes)
                            {
                                // The match compares DialogPage.ToString() with a full type name.
                                // It works while the page class keeps the default object.ToString,
                                // which returns the type name. If that class is renamed or moved,
                                // the three cladding pages are no longer added and no error is
                                // raised.
                                if (childNode.DialogPage.ToString() == "Brivelin.PlugIns.RoofConstruction.RoofCladdingPropertiesPage")
                                {
                                    TrapezProfileCladdingPage CladdingTrapezPropPage = new TrapezProfileCladdingPage();
                                    CladdingTrapezPropPage.SetDataReference(properties);
                                    childNode.PageNodes.Add(CladdingTrapezPropPage);

                                    CorrugatedSheetCladdingPage CladdingCorPropPage = new CorrugatedSheetCladdingPage();
                                    CladdingCorPropPage.SetDataReference(properties);
                                    childNode.PageNodes.Add(CladdingCorPropPage);

                                    StandingSeamCladdingPage CladdingStandSeamPropPage = new StandingSeamCladdingPage();
                                    CladdingStandSeamPropPage.SetDataReference(properties);
                                    childNode.PageNodes.Add(CladdingStandSeamPropPage);
                                    // Stopping at the first match adds each cladding page once,
                                    // even if several nodes have that page type.
                                    break;
                                }
                            }
                        }

                        // The profile page is attached under the roof construction node when one
                        // is found. Otherwise it falls back to the second top-level node. A
                        // fallback node that already has child pages is left unchanged, so the
                        // page is never added twice.
                        CyPageNode parentProfilePage = FindRoofProfilePageNodeRow4(e, properties);
                        if (parentProfilePage == null)
                        {
                            if (e.PageContainer.PageNodes.Count > 1)
                            {
                                parentProfilePage = e.PageContainer.PageNodes[1];
                            }
                        }

                        if ((parentProfilePage != null) && (parentProfilePage.PageNodes.Count == 0))
                        {
                            // An index of -1 is passed for the page attached at the top level; the
                            // per-row pages built below use the index of their node.
                            RoofProfilePairPage roofProfilePage = new RoofProfilePairPage(-1);
                            roofProfilePage.SetDataReference(properties);
                            parentProfilePage.PageNodes.Add(roofProfilePage);
                        }

                    }
                }
                //trim cuts
                if (sender is TrimCutProperties)
                {
                    // Trim cut properties get one page. Like the pages added below, it goes under
                    // e.ParentPageNode when the event supplies one, and at the top of the page
                    // container otherwise.
                    TrimCutProperties props = sender as TrimCutProperties;
                    TrimCutPage dlgPage = new TrimCutPage();
                    dlgPage.SetDataReference(props);
                    // LoadBitmap is given 16 for the tree image and 32 for the list image,
                    // matching the sizes in the resource names. The other pages follow the same
                    // pattern.
                    dlgPage.TreeImage = ResourceHelper.LoadBitmap("EditElements.DialogBarTrim16.png", 16);
                    dlgPage.ListImage = ResourceHelper.LoadBitmap("EditElements.DialogBarTrim32.png", 32);
                    dlgPage.Text = ResourceHelper.GetString("strTrimCutPage");
                    if (e.ParentPageNode != null)
                    {
                        e.ParentPageNode.PageNodes.Add(dlgPage);
                    }
                    else
                    {
                        e.PageContainer.PageNodes.Add(dlgPage);
                    }
                }
                //bar element beams
                if (sender is BeamDivideProperties)
                {
                    BeamDivideProperties divProps = sender as BeamDivideProperties;
                    // The dialog title depends on the exact type in BaseObjectType. Only
                    // BarBaseElement itself gives the bar field title; any other type, including a
                    // subclass, gives the rafter field title. The divide page is the same in both
                    // cases.
                    if (divProps.BaseObjectType == typeof(global::DortaRo.Elements.BarElements.BarBaseElement))
                    {
                        e.PageDialog.Text = ResourceHelper.GetString("strBarField");
                    }
                    else
                    {
                        e.PageDialog.Text = ResourceHelper.GetString("strRafterField");
                    }
                    BeamAreaDividePage divPage = new BeamAreaDividePage();
                    divPage.SetDataReference(divProps);
                    divPage.TreeImage = ResourceHelper.LoadBitmap("BarElements.DialogDivide16.bmp", 16);
                    divPage.ListImage = ResourceHelper.LoadBitmap("BarElements.DialogDivide32.bmp", 32);
                    divPage.Text = ResourceHelper.GetString("strBarDivide");

                    if (e.ParentPageNode != null)
                    {
                        e.ParentPageNode.PageNodes.Add(divPage);
                    }
                    else
                    {
                        e.PageContainer.PageNodes.Add(divPage);
                    }
                }
                //bar element properties
                if (sender is IBarNcBaseProperties)
                {
                    // Bar element properties get a common page and then a dimension page, both
                    // bound through props as CyDialogData.
                    IBarNcBaseProperties props = sender as IBarNcBaseProperties;
                    EleCommonPage commonPage = new EleCommonPage();
                    commonPage.SetDataReference(props as CyDialogData);
                    commonPage.TreeImage = ResourceHelper.LoadBitmap("BarElements.DialogBarEle16.bmp", 16);
                    commonPage.ListImage = ResourceHelper.LoadBitmap("BarElements.DialogBarEle32.bmp", 32);
                    commonPage.Text = ResourceHelper.GetString("strDialogBarElement");
                    if (e.ParentPageNode != null)
                    {
                        e.ParentPageNode.PageNodes.Add(commonPage);
                    }
                    else
                    {
                        e.PageContainer.PageNodes.Add(commonPage);
                    }

                    BarEleBasePage dimensionPage = new BarEleBasePage();
                    dimensionPage.SetDataReference(props as CyDialogData);
                    dimensionPage.TreeImage = ResourceHelper.LoadBitmap("BarElements.DialogBarSize16.bmp", 16);
                    dimensionPage.ListImage = ResourceHelper.LoadBitmap("BarElements.DialogBarSize32.bmp", 32);
                    dimensionPage.Text = ResourceHelper.GetString("strDialogSizeElement");
                    if (e.ParentPageNode != null)
                    {
                        e.ParentPageNode.PageNodes.Add(dimensionPage);
                    }
                    else
                    {
                        e.PageContainer.PageNodes.Add(dimensionPage);
                    }

                    // The position page is added only when the parent element has a 3D tool.
                    IBarNcBaseElement aecElement = (props as AECProperties).Parent as IBarNcBaseElement;
                    // If Parent is not an IBarNcBaseElement, or its Tool3D is null, only the
                    // common and dimension pages appear.
                    if (aecElement != null && aecElement.Tool3D != null)
                    {
                        BarElePositionPage positionPage = new BarElePositionPage();
                        positionPage.SetDataReference(props as CyDialogData);
                        positionPage.TreeImage = ResourceHelper.LoadBitmap("BarElements.DialogBarPos16.bmp", 16);
                        positionPage.ListImage = ResourceHelper.LoadBitmap("BarElements.DialogBarPos32.bmp", 32);
                        positionPage.Text = ResourceHelper.GetString("strDialogBarPosition");
                        if (e.ParentPageNode != null)
                        {
                            e.ParentPageNode.PageNodes.Add(positionPage);
                        }
                        else
                        {
                            e.PageContainer.PageNodes.Add(positionPage);
                        }
                    }
                }

                //wind zone
                if (sender.GetType() == typeof(RoofWindZoneProperties))
                {
                    RoofWindZoneProperties props = sender as RoofWindZoneProperties;
                    RoofWindZonePage dlgPage = new RoofWindZonePage();
                    dlgPage.SetDataReference(props);
                    dlgPage.TreeImage = ResourceHelper.LoadBitmap("WindZone.DialogWindZone16.png", 16);
                    dlgPage.ListImage = ResourceHelper.LoadBitmap("WindZone.DialogWindZone32.png", 32);
                    dlgPage.Text = ResourceHelper.GetString("strRoofWindZoneElement");
                    if (e.ParentPageNode != null)
                    {
                        e.ParentPageNode.PageNodes.Add(dlgPage);
                    }
                    else
                    {
                        e.PageContainer.PageNodes.Add(dlgPage);
                    }
                }
            }
            catch (Exception exc)
            {
                // Only the stack trace is logged, at Information level. Pages added before the
                // exception stay in the container.
                Logging.Log(this, exc.StackTrace, LoggingType.Information);
            }
        }

        /// <summary>
        /// Finds the node of the roof construction dialog that belongs to these properties. A
        /// profile page is added under each child row of that node, and the node itself is
        /// returned, or null if none is found.
        /// </summary>
        private static CyPageNode FindRoofProfilePageNodeRow4(AddDialogPagesEventArgs e, RoofShapeProperties properties1)
        {
            // Only top-level nodes are searched. Worked case: a matched node with three child rows
            // gets three RoofProfilePairPage entries, each built with its own child's Index. Back
            // in the caller that node has children, so no -1 page is added to it. A matched node
            // without children gets nothing here and then receives the -1 page in the caller.
            CyPageNode tmpProfilePage = null;
            foreach (CyPageNode node in e.PageContainer.PageNodes)
            {               
                if(ProfilePageMatching (properties1, node) == true)
                {
                    tmpProfilePage = node;
                    foreach (CyPageNode childNode in tmpProfilePage.PageNodes)
                    {
                        RoofProfilePairPage roofProfilesPage = new RoofProfilePairPage(childNode.Index);
                        roofProfilesPage.SetDataReference(properties1);
                        childNode.PageNodes.Add(roofProfilesPage);
                    }
                    // The search ends at the first matching node, so rows under one node only get
                    // pages.
                    break;
                }                
            }
            return tmpProfilePage;
        }

        /// <summary>
        /// Data is checked for null before Equals is called on it. Equals is called on the node's
        /// data with the properties as argument, so the data object's own Equals decides the match.
        /// </summary>
        private static bool ProfilePageMatching(RoofShapeProperties properties1, CyPageNode pNode)
        {
            // A node matches only when its localized text and its data object both match, so a
            // node from another roof with the same title is not picked.
            return ((pNode.DialogPage.Data != null) && (pNode.Text == FenviVan.MelvaTix.ResourceHelper.GetString("strRoofConstDlg")) && (pNode.DialogPage.Data.Equals(properties1)));
        }
        #endregion property dialog

        #region events get raised
        /// <summary>
        /// One handler receives string-named AEC command events from other components. The sender
        /// string picks the action and e.data carries the object. Exceptions are swallowed so that
        /// a failure here never breaks the command that raised the event.
        /// </summary>
        private void Internal_OnObjectInserted(Object sender, AECEventArgs e)
        {
            try
            {
                // Events with any other description are ignored. So are CommandAEC events whose
                // sender is not a string.
                if (e.description == eAECEventArgsDescription.CommandAEC)
                {
                    string strEventName = sender as string;
                    if (strEventName != null)
                    {
                        switch (strEventName)
                        {
                            // A node removed from a roof section of a BaseRoofShapeEx roof marks
                            // the roof as having free timber work. Later recalculations then ask
                            // before overwriting.
                            case "AECNcNodeElement.UpdateModified.ObjectDocRemoved":
                                // An exception in this case is swallowed by the inner catch, and
                                // the case still reaches its break.
                                try
                                {
                                    AECNcNodeElement newNode = e.data as AECNcNodeElement;

                                    if (newNode != null)
                                    {
                                        BaseRoofShapeEx baseRoofExt = newNode.FindParent(typeof(BaseRoofShapeEx)) as BaseRoofShapeEx;
                                        if (baseRoofExt != null)
                                        {
                                            // The section is looked up only as a condition. A node
                                            // with a BaseRoofShapeEx parent but no BaseRoofSection
                                            // parent leaves the flag unchanged.
                                            BaseRoofSection baseRoofSection = newNode.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                                            if (baseRoofSection != null)
                                            {
                                                baseRoofExt.ShapeProps.IsFreeTimberWork = true;
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                break;
                            // Only a manual change that uses the RemoveThisOne flag marks the roof
                            // as free timber work; other manual flags leave it unchanged.
                            case "AECNcNodeElement.SetManuel":
                                try
                                {
                                    AECNcNodeElement newNode = e.data as AECNcNodeElement;

                                    if (newNode != null)
                                    {
                                        if (newNode.IsManuel(ComponentManuelFlags.RemoveThisOne))
                                        {
                                            BaseRoofShapeEx baseRoofExt = newNode.FindParent(typeof(BaseRoofShapeEx)) as BaseRoofShapeEx;
                                            if (baseRoofExt != null)
                                            {
                                                baseRoofExt.ShapeProps.IsFreeTimberWork = true;
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                break;
                            case "WoodConstructionPage.chkFreeTimberCons_FALSE":
                                // Both checkbox events go to eventFreeTimberWork_FALSE. The second
                                // argument is false for the cleared event and true for the ticked
                                // one.
                                eventFreeTimberWork_FALSE(e, false);
                                break;
                            case "WoodConstructionPage.chkFreeTimberCons_TRUE":
                                eventFreeTimberWork_FALSE(e, true);
                                break;
                            case "WoodConstructionPage.ShowChkFreeTimberCons":
                                // Asks for the checkbox state; the answer comes back in
                                // e.returnedData.
                                eventShowFreeTimberHallCons(e);
                                break;

                            // Always answers true, which tells the caller that this plug-in is
                            // loaded.
                            case "CreateAndInsertRoof.CheckRoofConsExPlugin":
                                bool retValue = true;
                                // The answer is stored boxed as a bool, unlike the string answers
                                // the other cases return.
                                e.returnedData = retValue;
                                break;

                            //recreate the roof timber work
                            case "RoofHallConsPage.ckWithHallRoofChanged":
                            // All six settings changes share one handler. That handler may put
                            // "CANCEL" in e.returnedData before the roof is rebuilt.
                            case "RoofHallConsPage.TrussDistanceChanged":
                            case "RoofSectionPage.ProjectionChanged":
                            case "VergeDetailsPropertiesPage.RafterDistanceChanged":
                            case "WoodDimensionsPage.RafterChanged":
                            case "WoodConstructionPage.RafterDistanceChanged":
                                eventCreateRoofExt(e);
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles both states of the free timber work checkbox; freeTimberConsFlag is true when
        /// the box was ticked, false when it was cleared. Ticking only sets the flag. Clearing asks
        /// first when free timber work is on, because the generated timber will replace the hand
        /// edits.
        /// </summary>
        private static void eventFreeTimberWork_FALSE(AECEventArgs e, bool freeTimberConsFlag)
        {
            // Only RoofShapeProperties whose roof buffer is a BaseRoofShapeEx are handled. For any
            // other data the method returns without touching e.returnedData.
            RoofShapeProperties RoofProps = e.data as RoofShapeProperties;
            if (RoofProps != null)
            {
                BaseRoofShapeEx roofBegin = RoofProps.TheRoofBuffer as BaseRoofShapeEx;
                if (roofBegin != null)
                {
                    if (freeTimberConsFlag == false)
                    {
                        string mesgToDisplay, mesgTitleToDisplay;
                        // The message is built before it is known whether it will be shown. Its
                        // wording depends on IsHallConstruction.
                        eventDisplayMsg(roofBegin, out mesgToDisplay, out mesgTitleToDisplay);
                        // Worked cases for a cleared box. With IsFreeTimberWork already false
                        // nothing happens: no prompt and no flag changes. With it true the user is
                        // asked, and Yes clears the flag and strips the geometric flags of every
                        // BaseBeamArea and BeamCouplingPurlinArea found under the roof.
                        if (RoofProps.IsFreeTimberWork)
                        {
                            // If the user answers anything but Yes, "CANCEL" goes back in
                            // e.returnedData and IsFreeTimberWork is set back to true, so the
                            // checkbox stays ticked and no area flags are touched.
                            DialogResult resultType = MessageBox.Show(mesgToDisplay, mesgTitleToDisplay, MessageBoxButtons.YesNo);
                            if (resultType != DialogResult.Yes)
                            {
                                e.returnedData = "CANCEL";
                                RoofProps.IsFreeTimberWork = true;
                                return;
                            }
                            // The flag is cleared before the flags are stripped. Areas of both
                            // types are stripped, so the roof is recalculated without any of the
                            // hand changes.
                            RoofProps.IsFreeTimberWork = false;
                            BaseObjectCollList baseBeamAreasList = roofBegin.FindChildren(typeof(BaseBeamArea), true);
                            BaseObjectCollList couplingPurlinArasList = roofBegin.FindChildren(typeof(BeamCouplingPurlinArea), true);
                            foreach (BaseBeamArea baseBeamArea in baseBeamAreasList)
                            {
                                baseBeamArea.DivideProperties.RemoveAllGeometricalFlags();
                            }
                            foreach (BeamCouplingPurlinArea copPurlinArea in couplingPurlinArasList)
                            {
                                copPurlinArea.DivideProperties.RemoveAllGeometricalFlags();
                            }
                        }
                    }
                    else
                    {
                        // Ticking the box sets the flag without a prompt and without touching any
                        // area flags. e.returnedData is left as the caller set it.
                        RoofProps.IsFreeTimberWork = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reports the checkbox state as the string "Checked" or "UnChecked" in e.returnedData. The
        /// default is "UnChecked"; it becomes "Checked" only when IsFreeTimberWork is already set
        /// on a BaseRoofShapeEx roof.
        /// </summary>
        private static void eventShowFreeTimberHallCons(AECEventArgs e)
        {
            if (e != null)
            {
                e.returnedData = "UnChecked";
            }
            // e.data is read even when e is null, so this line depends on the caller never passing
            // null.
            RoofShapeProperties roofProperies = e.data as RoofShapeProperties;
            // If e.data is not RoofShapeProperties, or its roof buffer is not a BaseRoofShapeEx,
            // the preset "UnChecked" stays as the answer.
            if (roofProperies != null)
            {
                BaseRoofShapeEx  roofBegin1 = roofProperies.TheRoofBuffer as BaseRoofShapeEx;
                if (roofBegin1 != null)
                {
                    if (roofProperies.IsFreeTimberWork)
                    {
                        e.returnedData = "Checked";
                        return;
                    }
                    else
                    {
                        // Inside this else branch IsFreeTimberWork is already false, so the check
                        // on the result can only return "UnChecked".
                        bool tmpTimberWorkFlag = eventIsTimberWorkModified(roofBegin1);

                        if (tmpTimberWorkFlag)
                        {
                            if (roofProperies.IsFreeTimberWork == false)
                            {
                                e.returnedData = "UnChecked";
                                return;
                            }
                            else
                            {
                                e.returnedData = "Checked";
                            }
                        }
                    }
                }                
            }
        }
        
        /// <summary>
        /// Returns true on the first BaseBeamArea whose divide properties carry the Invisible
        /// manual flag. Only BaseBeamArea is checked here, not coupling purlin areas or nodes.
        /// </summary>
        private static bool eventIsTimberWorkModified(BaseRoofShapeEx roofBegin2)
        {
            bool modificationFlag1 = false;

            // FindChildren is called with the same arguments as in eventCreateRoofExt, but this
            // check looks for the Invisible flag while that method looks for RemoveThisOne. The
            // two can therefore disagree about the same roof. Worked case: with two areas where
            // only the second is Invisible, the loop returns true after checking both; with no
            // areas it returns false.
            BaseObjectCollList fullAreaList = roofBegin2.FindChildren(typeof(BaseBeamArea), true);
            foreach (BaseBeamArea inObj in fullAreaList)
            {
                if (inObj.DivideProperties.IsManuel(ComponentManuelFlags.Invisible) == true)
                {
                    modificationFlag1 = true;
                    break;
                }
            }
            return modificationFlag1;            
        }

        /// <summary>
        /// Runs when a rafter, truss or projection setting changes and the roof is about to be
        /// rebuilt. It asks before dropping hand edits only when it finds any; with no hand edits
        /// it returns without asking and without changing anything.
        /// </summary>
        private static void eventCreateRoofExt(AECEventArgs e)
        {
            RoofShapeProperties roofProperies = e.data as RoofShapeProperties;
            if (roofProperies != null)
            {
                BaseRoofShapeEx roofBegin2 = roofProperies.TheRoofBuffer as BaseRoofShapeEx;

                if (roofBegin2 != null)
                {
                    string textToDisplay;
                    string noteToDisplay;
                    // The message is built before it is known whether there is anything to ask
                    // about.
                    eventDisplayMsg(roofBegin2, out textToDisplay, out noteToDisplay);
                    bool modificationFlag1 = false;

                    // Both area lists are gathered before the question, so on Yes the objects that
                    // were inspected are the ones cleared. Only BaseBeamArea entries are checked
                    // for the flag. BeamCouplingPurlinArea entries are cleared on Yes but never
                    // decide whether the question is asked.
                    BaseObjectCollList fullAreaList = roofBegin2.FindChildren(typeof(BaseBeamArea), true);
                    BaseObjectCollList fullAreaList1 = roofBegin2.FindChildren(typeof(BeamCouplingPurlinArea), true);

                    // look for manual changes of the timber work
                    foreach (BaseBeamArea inObj in fullAreaList)
                    {
                        if (inObj.DivideProperties.IsManuel(ComponentManuelFlags.RemoveThisOne) == true)
                        {
                            modificationFlag1 = true;
                            break;
                        }
                    }
                   
                    // A null type is passed so that every descendant is returned. Any
                    // AECNcNodeElement flagged RemoveThisOne also counts as a hand change, and
                    // these nodes are kept so their flags can be cleared after the user confirms.
                    BaseObjectCollList AECNcList1 = roofBegin2.FindChildren(null, true);
                    BaseObjectCollList aecNcFullList1 = new BaseObjectCollList();
                    foreach (BaseObject inObj1 in AECNcList1)
                    {
                        AECNcNodeElement aecNcRetel = inObj1 as AECNcNodeElement;
                        if (aecNcRetel != null)
                        {
                            if (aecNcRetel.IsManuel(ComponentManuelFlags.RemoveThisOne) == true)
                            {
                                aecNcFullList1.Add(aecNcRetel);
                            }
                        }
                    }
                    // Worked case: no area carries RemoveThisOne, but one node does. The list then
                    // holds that one node and modificationFlag1 becomes true, so the user is
                    // asked. Yes clears all areas of both types plus that node.
                    if (aecNcFullList1.Count > 0)
                    {
                        modificationFlag1 = true;
                    }

                    if (modificationFlag1)
                    {
                        DialogResult resultType = MessageBox.Show(textToDisplay, noteToDisplay, MessageBoxButtons.YesNo);
                        // Any answer other than Yes returns "CANCEL" to the caller before anything
                        // is cleared. The caller has to check for this value to stop the rebuild.
                        if (resultType != DialogResult.Yes)
                        {
                            e.returnedData = "CANCEL";
                            return;
                        }

                        // IsFreeTimberWork is not changed here; only the geometric flags are
                        // stripped. When the user answers Yes, e.returnedData keeps whatever the
                        // caller set.
                        foreach (BaseBeamArea inObj in fullAreaList)
                        {
                            inObj.DivideProperties.RemoveAllGeometricalFlags();
                        }
                        foreach (BeamCouplingPurlinArea inObj1 in fullAreaList1)
                        {
                            inObj1.DivideProperties.RemoveAllGeometricalFlags();
                        }

                        foreach (AECNcNodeElement aecNcRetel in aecNcFullList1)
                        {
                            aecNcRetel.RemoveAllGeometricalFlags();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the message and title shown before hand edits are overwritten. The wording
        /// depends on whether the roof is a hall (truss) construction or a rafter roof.
        /// </summary>
        private static void eventDisplayMsg(BaseRoofShapeEx roof, out string textToDisplay, out string noteToDisplay)
        {
            // Both branches assign both out parameters, as C# requires for out arguments. The
            // branches differ only in wording and title. The texts are string literals and are not
            // read from resources.
            if (roof.ShapeProps.IsHallConstruction)
            {
                textToDisplay = "Es extistieren bereits Binderbauteile.";
                textToDisplay = textToDisplay + " Zur Durchführung dieser Änderung müssen die Binder neu berechnet werden.";
                textToDisplay = textToDisplay + " Dabei werden individuelle Bauteilbearbeitungen überschrieben.";
                textToDisplay = textToDisplay + " Möchten Sie diese Aktion wirklich durchführen ?";
                noteToDisplay = "Binder / Sparren erzeugen";
            }
            else
            {
                textToDisplay = "Es extistieren bereits Sparrenbauteile.";
                textToDisplay = textToDisplay + " Zur Durchführung dieser Änderung müssen die Sparren neu berechnet werden.";
                textToDisplay = textToDisplay + " Dabei werden individuelle Bauteilbearbeitungen überschrieben.";
                textToDisplay = textToDisplay + " Möchten Sie diese Aktion wirklich durchführen ?";
                noteToDisplay = "Sparren / Binder erzeugen";
            }
        }
        #endregion
    }
}
