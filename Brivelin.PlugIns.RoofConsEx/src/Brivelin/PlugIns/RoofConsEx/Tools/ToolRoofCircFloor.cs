/*
 * Draws a circular roof with a two-click polygon tool. The first point becomes the centre; while
 * the cursor moves, a 32-point circle through it is previewed. The second point opens a dialog,
 * and on OK a roof is built from the dialog's polygon. Walls along that polygon can be added as
 * well. CreateAndInsertRoof inserts the walls first, then records one undo group and adds the roof
 * tree. The roof properties come from the application defaults and are created when none are
 * registered.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements.Layer;
using FenviVan.MelvaTix;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC;
using Brivelin.PlugIns.RoofConsEx.DortaRo.Elements.RoofEdit;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Base;
using System.Windows.Forms;

namespace Brivelin.PlugIns.RoofConsEx.Tools
{
    public class ToolRoofCircFloor : ToolPolygon
    {
        RoofShapeProperties roofProps;
        /// <summary>
        /// 2π/32, or 11.25 degrees, so 32 steps make a full turn.
        /// </summary>
        double deltaAngle = 2.0 * Math.PI / 32.0;
        /// <summary>
        /// Null until the first click; both the preview and TransferPoint use it to tell the first
        /// click from the second.
        /// </summary>
        Vector3 centerPoint;

        public ToolRoofCircFloor(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode, PolyType polyType)
            : base(doc, foil, undoText, cursor, exclusiveMode, polyType)
        {
            // Registered roof defaults are used when there are some; otherwise a fresh property
            // set is created, and an empty material list gets default materials.
            roofProps = (RoofShapeProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseRoofShape), 0);
            if (roofProps == null)
            {
                roofProps = new RoofShapeProperties();
            }
            if (roofProps.Materials != null)
            {
                if (roofProps.Materials.Count <= 0)
                {
                    roofProps.CreateDefaultMaterials();
                }
            }
            roofProps.Materials.InstantiateVisuMaterials(true);

            if (cursor == null)
            {
                CreateDefaultCursor(true);
            }
        }

        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);

            // Before the first click there is no centre, so only the base cursor is drawn.
            if (centerPoint != null)
            {
                //circle
                Poly.Points.Clear();
                // The preview holds the centre and the cursor point, then 32 circle points at z
                // 0.0 that start in the cursor's direction. For example, centre (0,0) and cursor
                // (2,0) give radius 2 and base angle 0, so Index 8 lands at (0,2).
                Poly.Points.Add(centerPoint);
                Poly.Points.Add(CurrentPoint);
                centerPoint.z = CurrentPoint.z;
                double radius = centerPoint.GetDistanceTo(CurrentPoint);
                Vector3 diff = CurrentPoint - centerPoint;
                double baseAngle = Util.Atan2(diff.y, diff.x);
                for (int Index = 0; Index < 32; Index++)
                {
                    double Angle = baseAngle + Index * deltaAngle;
                    Poly.Points.Add(new Vector3(centerPoint.x + radius * Util.Cos(Angle), centerPoint.y + radius * Util.Sin(Angle), 0.0));
                }
            }
        }

        /// <summary>
        /// Builds the roof from the polygon, inserts the given walls first, then records one undo
        /// group and puts the roof tree into the document. Errors are passed on to the caller and
        /// views are re-enabled only if disabled here.
        /// </summary>
        private static void CreateAndInsertRoof(Document doc, BFoil foil, Poly3 newPoly, RoofShapeProperties roofProps, Brivelin.CyCore.Collections.BaseObjectCollList walls, string undoText)
        {
            bool viewmansDisabled = false;
            try
            {
                viewmansDisabled = doc.DisableAllViewMans(ViewManEnableToggleFlags.SDL_2);
                Brivelin.CyAEC.Model.BStory currentStory = AECManager.GetStoryFromFoil(doc, foil);
                BaseRoofShape roofShape = null;

                // An event asks whether the plugin is installed; a non-null returnedData selects
                // BaseRoofShapeEx, otherwise a plain BaseRoofShape is built.
                AECEventArgs args = new AECEventArgs(null, eAECEventArgsDescription.AECEvents_OnCheckRoofConsExPluginInstalled);
                AECEvents.FireOnInsertBaseObject("CreateAndInsertRoof.CheckRoofConsExPlugin", args);

                if (args.returnedData != null)
                {
                    roofShape = new BaseRoofShapeEx(doc, currentStory, newPoly, roofProps);
                }
                else
                {
                    roofShape = new BaseRoofShape(doc, currentStory, newPoly, roofProps);
                }

                if (roofShape != null)
                {
                    roofShape.Document = doc;
                    // Surfaces are rebuilt and solid geometry is built before anything is
                    // inserted.
                    roofShape.RebuildSurfaces(true);
                    roofShape.FireBeforeConstructGeometrie();
                    roofShape.ConstructSolidGeometryEx(true, true);

                    if (walls != null)
                    {
                        foreach (IBaseObject i in walls)
                        {
                            // A list item that is not a BaseWall makes this cast throw, which ends
                            // insertion and passes the error to the caller.
                            BaseWall wall = (BaseWall)i;
                            // A null item casts to null and is skipped.
                            if (wall != null)
                            {
                                doc.Insert(wall, foil, null);
                            }
                        }
                    }

                    // The undo group is added after the walls are inserted and before the roof
                    // tree goes into the document.
                    roofShape.AddUndoEntry(Document.UndoMode.UndoWithRedoGroup, default(Brivelin.CyCore.UndoRedo.UndoManager.UndoType));
                    roofShape.InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);
                }
            }
            finally
            {
                if (viewmansDisabled) doc.EnableAllViewMans(true);
            }
        }

        /// <summary>
        /// The first point only stores the centre and returns notFinished. The second opens the
        /// dialog and returns finished whether it was accepted or cancelled.
        /// </summary>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);

            if (centerPoint == null)
            {
                centerPoint = CurrentPoint;
            }
            else
            {
                RoofCircFloorForm circForm = new RoofCircFloorForm(roofProps, centerPoint, CurrentPoint);
                if (circForm.ShowDialog() == DialogResult.OK)
                {
                    BaseObjectCollList walls = null;

                    // Walls are created only when the dialog's wall option is checked, and they
                    // follow the dialog's polygon.
                    if (circForm.chkWithWalls.Checked)
                    {
                        walls = this.Create3DWallArray(circForm.RoofPoly);
                    }

                    CreateAndInsertRoof(this.document, this.foil, circForm.RoofPoly, circForm.Props, walls, this.undoText);
                }

                return Result.finished;
            }

            return Result.notFinished;
        }

        /// <summary>
        /// Builds one straight wall per polygon edge, at the centre's z, on the story of the start
        /// view's foil or else the current one. It throws when no story is found.
        /// </summary>
        private BaseObjectCollList Create3DWallArray(Poly3 poly3)
        {
            BaseObjectCollList wallList = new BaseObjectCollList();

            double z = centerPoint.z;

            BFoil foil = this.CurrentViewMap.ActiveFoil;
            if (this.StartViewMap != null)
            {
                foil = this.StartViewMap.ActiveFoil;
            }

            BStory story = AECManager.GetStoryFromFoil(document, foil);
            if (story == null)
            {
                throw new BaseNullReferenceException("Walls cant create");
            }

            // When no wall properties are registered, fresh wall and layout properties are added
            // to this list. Properties that are still missing get new objects that read their
            // configured defaults.
            BasePropertiesCollList propsList = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseWall), 0);
            if (propsList.Count == 0)
            {
                propsList.Add(new BaseWallProperties(typeof(BaseWall), 0, false));
                propsList.Add(new BaseLayoutProperties(typeof(BaseWall), 0, false));
            }

            BaseWallProperties struppy_props = propsList.GetTypedObject(typeof(BaseWallProperties)) as BaseWallProperties;
            BaseLayoutProperties layout = propsList.GetTypedObject(typeof(BaseLayoutProperties)) as BaseLayoutProperties;

            if (struppy_props == null)
            {
                struppy_props = new BaseWallProperties(typeof(BaseWall), 0, true);

                CyDialogDefaultsEventArgs e = new CyDialogDefaultsEventArgs();
                e.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Object, struppy_props)];
                struppy_props.ReadDefaults(e);
            }
            if (struppy_props.Materials.Count == 0)
            {
                struppy_props.CreateDefaultMaterials();
            }
            struppy_props.Materials.InstantiateVisuMaterials(true);

            if (layout == null)
            {
                layout = new BaseLayoutProperties(typeof(BaseWall), 0, true);
                CyDialogDefaultsEventArgs e = new CyDialogDefaultsEventArgs();
                e.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Object, layout)];
                layout.ReadDefaults(e);
            }
            layout.Materials.InstantiateVisuMaterials(true);

            // d is half the wall thickness; for example, a thickness of 0.24 gives edges shifted
            // by 0.12 through MoveEdgesParallel(-d).
            double d = struppy_props.Thickness * 0.5;
            Poly3 polyTemp = new Poly3(poly3);
            // Repeating the first point closes the loop, so n polygon points give n walls, the
            // last one joining the end back to the start.
            polyTemp.Points.Add(poly3.Points[0]);
            polyTemp.MoveEdgesParallel(-d);
            polyTemp.Closed = true;
            for (int i = 0; i < polyTemp.PointCount - 1; i++)
            {
                // Vector2 drops z; each wall end is put back at the centre's z.
                Vector2 v1 = new Vector2(polyTemp.Points[i]);
                Vector2 v3 = new Vector2(polyTemp.Points[i + 1]);

                BaseWall baseWall = new BaseWall(document, story, new Vector3(v1, z), new Vector3(v3, z), 0.0, 0.0, propsList);
                wallList.Add(baseWall);
            }

            return wallList;
        }

    }
}
