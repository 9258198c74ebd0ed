/*
 * Highlights whole roofs for the roof-selection tool. The set of roofs is the tool's selected
 * roofs plus the roof that owns the surface under the cursor. In 2D, each global roof surface
 * whose parent roof is in that set is drawn as its closed outline plus its hatch lines. In 3D,
 * every surface of each roof in the set is raised to that roof's level and drawn as a slab. Both
 * draw methods return early when no surface is under the cursor, and they log any exception
 * instead of passing it on.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyGUI;
using Brivelin.CyCore.Collections;
using Brivelin.CyVisu;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyVisu.Public;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.PrilaZo;

namespace DortaRo.Common.Tools.Roof
{
    public class CursorSelectRoof : Cursor3dUniversal
    {
        public CursorSelectRoof(ToolSelectRoofs tool)
            : base(tool)
        {
            // Selects roof-under-cursor mode, which the overrides below draw.
            this.CursorFlags = Cursor3dUniversalFlags.roofUnderCursor;

        }
        
        protected override void DrawRoofUnderCursor2D(CadTool3dUniversal theTool, Vector3 point)
        {
            try
            {
                // This check must come first because GetRoofShapeList reads the Tag of
                // CurrRoofSurface.
                if (theTool.CurrRoofSurface == null)
                {
                    return;
                }
                lineColor = theTool.CursorLineColor;
                lineWidth = theTool.CursorLineWidth;

                List<BaseRoofShape> toolList = GetRoofShapeList(theTool);

                foreach (RepRoofSurface roofSurfaceRep in theTool.GlobalRoofSurfacesRep)
                {
                    // Each surface representation is traced back to its roof surface element and
                    // then to the roof that owns it, so that it can be matched against the set.
                    BaseRoofSurface surface = ((Poly3W)roofSurfaceRep.roofSurface).Tag as BaseRoofSurface;

                    BaseRoofShape parentRoofShape = ((AECElement)surface).FindParent(typeof(BaseRoofShape)) as BaseRoofShape;



                    foreach (BaseRoofShape roofShape in toolList)
                    {
                       
                        // The match is by reference, so only the owning roof object itself counts.
                        if (object.ReferenceEquals(roofShape, parentRoofShape))
                        {
                            for (int i = 0; i < roofSurfaceRep.roofSurface.PointCount; i++)
                            {
                                // The next index falls back to 0 after the last point so the
                                // outline closes; with 3 points the segments are 0-1, 1-2 and 2-0.
                                int indexI2 = 0;
                                if (i + 1 < roofSurfaceRep.roofSurface.PointCount)
                                {
                                    indexI2 = i + 1;
                                }
                                Line3 line = new Line3();
                                line.p1.CopyValuesFrom(roofSurfaceRep.roofSurface.Points[i]);
                                line.p2.CopyValuesFrom(roofSurfaceRep.roofSurface.Points[indexI2]);
                                Lines3DAddLine(line);
                            }
                            // Hatch lines are added as they are, next to the outline.
                            for (int i = 0; i < roofSurfaceRep.hatchLines.Count; i++)
                            {
                                Lines3DAddLine(roofSurfaceRep.hatchLines[i]);
                            }
                        }
                    }
                }


            }
            catch (Exception exp)
            {
                // Errors are logged at error level and not rethrown, so a failure only drops the
                // highlight.
                Logging.Log(this, "DrawRoofUnderCursor3D", exp, LoggingType.Error);
            }
        }



        /// <summary>
        /// Builds the set by starting from the tool's selected roofs and then adding the hovered
        /// surface's owner only if it is missing. For example, with {A} selected, hovering a
        /// surface of B gives {A, B}, and hovering a surface of A gives {A}.
        /// </summary>
        private static List<BaseRoofShape> GetRoofShapeList(CadTool3dUniversal theTool1)
        {
            List<BaseRoofShape> toolList = new List<BaseRoofShape>();
            ToolSelectRoofs toolSelectRoofs = theTool1 as ToolSelectRoofs;
            if (theTool1 != null)
            {
                toolList.AddRange(toolSelectRoofs.roofList);
            }


            BaseRoofSurface roofShape3 = ((Poly3W)theTool1.CurrRoofSurface).Tag as BaseRoofSurface;
            if (roofShape3 != null)
            {
                BaseRoofShape owner = ((AECElement)roofShape3).FindParent(typeof(BaseRoofShape)) as BaseRoofShape;

                if (owner != null && !toolList.Contains(owner))
                {
                    toolList.Add(owner);
                }
            }
            return toolList;
        }

        protected override void DrawRoofUnderCursor3D(CadTool3dUniversal theTool, Vector3 point)
        {
            
            try
            {
                if (theTool.CurrRoofSurface == null)
                {
                    return;
                }

                List<BaseRoofShape> toolList = GetRoofShapeList(theTool);


                Vector3 normal = new Vector3(0, 0, 1);
                foreach (BaseRoofShape roofShape in toolList)
                {
                    // Each roof's surfaces are shifted up by that roof's level height before
                    // drawing.
                    Matrix34 transMatrix = Matrix34.Translation(0, 0, ((AECRoofElement)roofShape).GetLevelZ());
                    BaseObjectCollList roofSurfaceColl = ((AECElement)roofShape).FindChildren(typeof(BaseRoofSurface), true);
                    foreach (IBaseObject obj in roofSurfaceColl)
                    {
                        BaseRoofSurface surface = (BaseRoofSurface)obj;


                        // Surfaces that are missing a polygon or have fewer than three points form
                        // no area and are skipped.
                        if (((AECRoofSurface)surface).RoofSurface != null && ((AECRoofSurface)surface).RoofSurface.PointCount > 2)
                        {
                            // The translated polygon returned by SurfacePolyCloneFrom is drawn as
                            // a slab with the fixed upward normal.
                            Poly3 surfacePoly = AECRoofSurface.SurfacePolyCloneFrom(((AECRoofSurface)surface).RoofSurface, transMatrix);
                            surfacePoly.GetPolygonPlane();
                            LocalDrawSlab3D(surfacePoly, normal, null, 0);
                        }

                    }
                }


            }
            catch (Exception exp)
            {
                Logging.Log(this, "DrawRoofUnderCursor3D", exp, LoggingType.Error);
            }
        }
    }
}
