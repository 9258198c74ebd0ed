/*
 * Builds the live preview that follows the mouse while a CadTool3dUniversal is in use, in both a
 * 2D and a 3D view. The bits in _cursorFlags pick which primitives are drawn: bars along axes, the
 * roof surface or roof shape under the cursor, snapped edges with parallel or perpendicular
 * helpers, a polygon being drawn, a rectangle and a crosswire. All geometry is read from the tool
 * (P1, P3, TargetPoint, AxisList, Poly, Referenceplane, cross-section sizes) each time it is
 * drawn, and nothing is kept between frames. Draw clears the inherited 2D line list, fills it
 * through Lines3DAddLine and Lines3DAddPoly, then calls base.Draw. Draw3D empties the red, yellow
 * and green geometry nodes and the ColoredLine3 list of the group node, rebuilds them, and then
 * hands the group to the 3D view map.
 */
using System;
using System.Drawing;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;


using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CySolid;
using System.Drawing.Drawing2D;

namespace DortaRo.Common.Tools
{
    /// <summary>
    /// Cursor that rebuilds its whole preview on every Draw or Draw3D call. The only state it keeps
    /// is the three geometry nodes, the unit box template and the two settings exposed by the
    /// properties at the end of the class.
    /// </summary>
    public class Cursor3dUniversal : Brivelin.CyCore.Cursors.Cursor
    {
        /// <summary>
        /// Receives the translucent red triangles: filled bar bodies, polygon and rectangle fills,
        /// and roof slabs. Draw3D clears it before each rebuild.
        /// </summary>
        protected readonly IGeometryNode nodeRed;
        /// <summary>
        /// Receives the opaque yellow triangles that mark the end of each bar when barEleArrowOnEnd
        /// is set.
        /// </summary>
        protected readonly IGeometryNode nodeYellow;
        /// <summary>
        /// Receives the translucent green triangles of the surface found by SurfaceUnderCursor. It
        /// is also cleared when drawing that surface or the roof slab throws.
        /// </summary>
        protected readonly IGeometryNode nodeGreen;

        /// <summary>
        /// Read only by DrawCrosswire3D, and only when the crossWireBox flag is set: true draws the
        /// box at the cursor point in red, false draws it in blue.
        /// </summary>
        bool _crossWireOnIntersection = false;

        /// <summary>
        /// Template solid for every bar. The draw methods work on its Clone() and scale that clone
        /// by bar length, width and height, so the extent of this solid sets the bar size.
        /// </summary>
        Solid _theUnitBox = new Solid();
        /// <summary>
        /// Bit set tested with FlagSet.AnyFlagsSet throughout the class. Each set bit adds its own
        /// primitive, so several bits can be combined.
        /// </summary>
        Cursor3dUniversalFlags _cursorFlags = Cursor3dUniversalFlags.surfaceUnderCursor;

        /// <summary>
        /// Builds a group node that holds three colored geometry children. This group is the single
        /// object that Draw3D passes to the view.
        /// </summary>
        public Cursor3dUniversal(Brivelin.CyCore.Tools.Tool tool)
            : base(tool)
        {
            // visuObject is inherited from the base Cursor. Every geometry node and ColoredLine3
            // created by this class is attached to it.
            visuObject = SceneManager.CreateGroupNode();
            visuObject.LockDispose = true;

            nodeRed = SceneManager.CreateGeometryNode();
            nodeYellow = SceneManager.CreateGeometryNode();
            nodeGreen = SceneManager.CreateGeometryNode();
            // Parenting the three nodes to the group is what makes their triangles appear when the
            // group is added to a view.
            nodeRed.Parent = visuObject;
            nodeYellow.Parent = visuObject;
            nodeGreen.Parent = visuObject;

            // Each node gets its own material, so the colors and transparency below can differ
            // without affecting each other.
            nodeRed.Material = SceneManager.CreateBaseMaterial();
            nodeYellow.Material = SceneManager.CreateBaseMaterial();
            nodeGreen.Material = SceneManager.CreateBaseMaterial();

            // Red at half transparency keeps the bars and fills from hiding the model behind them.
            nodeRed.Material.BaseColor = new Color4(1, 0, 0);
            nodeRed.Material.Transparency = 0.5;

            // No transparency is set for yellow, so the end markers stand out against the
            // translucent red bars.
            nodeYellow.Material.BaseColor = new Color4(1, 1, 0);

            nodeGreen.Material.BaseColor = new Color4(0, 1, 0);
            nodeGreen.Material.Transparency = 0.5;

            // Shapes the template as a 1 x 1 x 1 box. The bar matrices later stretch it to the
            // real length, width and height.
            _theUnitBox.Box(new Vector3(1, 1, 1));
        }

        #region Zeichnungs-Funktionen
        #region 2D
        /// <summary>
        /// Wraps two points into a Line3 and adds it to the inherited 2D line list, which Draw
        /// clears at the start of each frame.
        /// </summary>
        protected void DrawLine2D(Vector3 point1, Vector3 point2)
        {
            Lines3DAddLine(new Line3(point1, point2));
        }

        /// <summary>
        /// Draws an X whose arms reach size in both x and y from point, with z forced to 0. For
        /// example, point (2,3) and size 1 give the segments (1,2)-(3,4) and (3,2)-(1,4).
        /// </summary>
        protected void DrawCrosswire2D(Vector3 point, double size)
        {
            // First diagonal, running from lower left to upper right.
            DrawLine2D(new Vector3(point.x - size, point.y - size, 0), 
                new Vector3(point.x + size, point.y + size, 0));

            // Second diagonal, running from lower right to upper left.
            DrawLine2D(new Vector3(point.x + size, point.y - size, 0), 
                new Vector3(point.x - size, point.y + size, 0));
        }

        /// <summary>
        /// 2D bar preview. It draws an optional rubber band from P1 to TargetPoint, then the
        /// outline of a bar along every axis, or along P1 to TargetPoint when the tool has no axes.
        /// It draws nothing until the tool has at least one point or one axis.
        /// </summary>
        void DrawBar2D(CadTool3dUniversal theTool, Vector3 point)
        {
            // Count > 0 means at least one point has been picked. A non-empty AxisList is enough
            // on its own, even before any point is picked.
            if (theTool.Count > 0 || theTool.AxisList.Count > 0)
            {
                // Color and width come from the tool and apply to the lines added below.
                lineColor = theTool.CursorLineColor;
                lineWidth = theTool.CursorLineWidth;

                Line3 anLine = null;

                // The rubber band is drawn unless the noRubberBand bit is set.
                if (!FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.noRubberBand))
                {
                    anLine = new Line3();
                    anLine.p1.CopyValuesFrom(theTool.P1);
                    anLine.p2.CopyValuesFrom(theTool.TargetPoint);
                    Lines3DAddLine(anLine);
                }

                // With no stored axes, the bar is previewed along a temporary single segment from
                // the first point to the current target.
                if (theTool.AxisList.Count < 1)
                {
                    Line3List coll = new Line3List();
                    coll.Add(new Line3(theTool.P1, theTool.TargetPoint));
                    // DrawBar3DList3D pushes the box outlines into the 2D line list, so the 2D
                    // view shows a wireframe bar.
                    DrawBar3DList3D(theTool, coll);
                }
                else {
                    // Every stored axis gets its own bar outline.
                    DrawBar3DList3D(theTool, theTool.AxisList);
                }
            }
        }

        /// <summary>
        /// Outlines the tool's current roof surface as a closed ring. It then adds the precomputed
        /// hatch lines of the matching entry in GlobalRoofSurfacesRep.
        /// </summary>
        protected void DrawRoofSurface2D(CadTool3dUniversal theTool, Vector3 point)
        {
            if (theTool.CurrRoofSurface != null)
            {
                lineColor = theTool.CursorLineColor;
                lineWidth = theTool.CursorLineWidth;

                // j wraps to 0 on the last point, which closes the ring. With 4 points the edges
                // are 0-1, 1-2, 2-3 and 3-0.
                for (int i = 0; i < theTool.CurrRoofSurface.PointCount; i++)
                {
                    int j = 0;
                    if (i + 1 < theTool.CurrRoofSurface.PointCount)
                    {
                        j = i + 1;
                    }
                    Line3 l1 = new Line3();
                    l1.p1.CopyValuesFrom(theTool.CurrRoofSurface.Points[i]);
                    l1.p2.CopyValuesFrom(theTool.CurrRoofSurface.Points[j]);
                    Lines3DAddLine(l1);
                }

                #region Farbliche Darstellung Dachfläche
                // The hatch lines are optional. If no representation list exists, only the outline
                // is drawn.
                if (theTool.GlobalRoofSurfacesRep != null)
                {
                    foreach (RepRoofSurface rep in theTool.GlobalRoofSurfacesRep)
                    {
                        // Entries are matched by the identity of their Tag object, not by
                        // geometry.
                        if (ReferenceEquals(theTool.CurrRoofSurface.Tag, rep.roofSurface.Tag))
                        {
                            for (int i = 0; i < rep.hatchLines.Count; i++)
                            {
                                Lines3DAddLine(rep.hatchLines[i]);
                            }

                            // Only the first matching entry contributes hatch lines.
                            break;
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Outlines and hatches every representation whose surface belongs to the same
        /// BaseRoofShape as the current surface, so the whole roof part under the cursor is
        /// highlighted. It is virtual so derived cursors can draw the roof differently.
        /// </summary>
        protected virtual void DrawRoofUnderCursor2D(CadTool3dUniversal theTool, Vector3 point)
        {
            if (theTool.CurrRoofSurface != null)
            {
                lineColor = theTool.CursorLineColor;
                lineWidth = theTool.CursorLineWidth;

                // The Tag must be a BaseRoofSurface. Any other tag draws nothing.
                BaseRoofSurface surface = theTool.CurrRoofSurface.Tag as BaseRoofSurface;
                if (surface != null)
                {
                    // The parent roof shape is the key used to collect the sibling surfaces below.
                    BaseRoofShape shape = surface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                    if (shape != null && theTool.GlobalRoofSurfacesRep != null)
                    {
                        foreach (RepRoofSurface rep in theTool.GlobalRoofSurfacesRep)
                        {
                            bool bo = false;
                            BaseRoofSurface surfRep = rep.roofSurface.Tag as BaseRoofSurface;
                            // When a representation has no BaseRoofSurface tag, shaperep is null.
                            // Because shape is known to be non-null, that entry is then skipped.
                            BaseRoofShape shaperep = surfRep == null ? null : surfRep.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                            // Shapes are compared by reference, so only surfaces under the same
                            // shape object are drawn.
                            bo = ReferenceEquals(shape, shaperep);

                            // Unlike DrawRoofSurface2D there is no break here, so every matching
                            // surface of the shape is drawn.
                            if (bo)
                            {
                                #region Dachflächen
                                // Same closed-ring walk as in DrawRoofSurface2D, with the last
                                // point joining back to point 0.
                                for (int i = 0; i < rep.roofSurface.PointCount; i++)
                                {
                                    int j = 0;
                                    if (i + 1 < rep.roofSurface.PointCount)
                                    {
                                        j = i + 1;
                                    }
                                    Line3 l1 = new Line3();
                                    l1.p1.CopyValuesFrom(rep.roofSurface.Points[i]);
                                    l1.p2.CopyValuesFrom(rep.roofSurface.Points[j]);
                                    Lines3DAddLine(l1);
                                }
                                #endregion

                                #region Farbliche Darstellung Dachfläche
                                // Adds the hatch lines stored for this surface.
                                for (int i = 0; i < rep.hatchLines.Count; i++)
                                {
                                    Lines3DAddLine(rep.hatchLines[i]);
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 2D helper lines for a perpendicular construction. It draws the reference edge, the
        /// perpendicular from P3 to that edge, the perpendicular from TargetPoint, and a line
        /// carrying P3's offset over to the foot of TargetPoint. Every line is lifted by 0.001
        /// along the reference plane normal.
        /// </summary>
        void DrawEdgeAndPlumbEdge2D(CadTool3dUniversal theTool, Vector3 point)
        {
            try
            {
                // Nothing is drawn without a reference plane, because the lift uses its normal.
                if (theTool.Referenceplane != null)
                {
                    // A 0.001 shift along the normal places the helper lines just off the plane.
                    Vector3 aStdDeltaNormal = theTool.Referenceplane.Normal * 0.001;

                    // A reference edge of length 0.001 or less is not drawn, but the construction
                    // still goes on.
                    if (theTool.RefEdge.Length > 0.001)
                        Lines3DAddLine(new Line3(theTool.RefEdge.p1 + aStdDeltaNormal, theTool.RefEdge.p2 + aStdDeltaNormal));

                    // p1 is the point PerpendicularPoint gives for P3 on the reference edge.
                    Vector3 p1 = CadTool3dUniversal.PerpendicularPoint(
                        theTool.RefEdge.p1, theTool.RefEdge.p2, theTool.P3);
                    // A null result, or P3 lying within 0.001 of p1, ends the drawing here, so the
                    // remaining lines need a real offset from the edge.
                    if (p1 == null) return;
                    if (p1.GetDistanceTo(theTool.P3) < 0.001) return;

                    // Segment from p1 up to P3.
                    Lines3DAddLine(new Line3(p1 + aStdDeltaNormal, theTool.P3 + aStdDeltaNormal));

                    // p2 is the matching point for the current TargetPoint.
                    Vector3 p2 = CadTool3dUniversal.PerpendicularPoint(
                        theTool.RefEdge.p1, theTool.RefEdge.p2, theTool.TargetPoint);
                    if (p2 == null) return;

                    // Moves P3's offset from p1 over to p2. For example, p1 = (0,0,0), P3 =
                    // (0,2,0) and p2 = (5,0,0) give p3 = (5,2,0).
                    Vector3 p3 = p2 + (theTool.P3 - p1);

                    // Segment from p2 to TargetPoint, skipped when it is shorter than 0.001.
                    if (p2.GetDistanceTo(theTool.TargetPoint) > 0.001)
                        Lines3DAddLine(new Line3(p2 + aStdDeltaNormal, theTool.TargetPoint + aStdDeltaNormal));

                    // Segment joining p3 and P3, skipped when it is shorter than 0.001.
                    if (p3.GetDistanceTo(theTool.P3) > 0.001)
                        Lines3DAddLine(new Line3(p3 + aStdDeltaNormal, theTool.P3 + aStdDeltaNormal));
                }
            }
            catch (Exception e) { Logging.Log(this, "DrawEdgeAndPlumbEdge2D", e); }
        }
        
        #endregion

        #region 3D
        /// <summary>
        /// Draws one solid bar from a placement matrix and a size vector, where x is the length, y
        /// the width and z the height. Faces go to the red node when barEle is set and white edges
        /// when barEleWireframe is set. A yellow end box is added when barEleArrowOnEnd is set.
        /// Bars shorter than 0.01 are not drawn.
        /// </summary>
        void DrawBar3D(Matrix34 barMatrix, Vector3 size)
        {
            try
            {
                double l = size.x;
                if (l < 0.01) return;

                // The template is cloned, so the transform below is applied to the clone and not
                // to _theUnitBox itself.
                Solid solid1 = _theUnitBox.Clone() as Solid;

                double w = size.y;
                double h = size.z;

                // Scales the box to the bar size, shifts it by half the width in -y and the full
                // height in -z, then places it with barMatrix.
                Matrix34 rotmatWorld =
                    Matrix34.Scaling(l, w, h)
                    * Matrix34.Translation(0, -0.5 * w, -1 * h)
                    * barMatrix;

                solid1.Transform(new Matrix4(rotmatWorld));

                // The face polygons feed both the filled triangles and the wireframe.
                Poly3ExList lstPoly = solid1.FacesPolys();
                if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEle))
                {
                    foreach (Poly3Ex itPoly in lstPoly)
                    {
                        // Each face is tessellated on its own. A face that returns null is
                        // skipped.
                        Triangle3List lstTri = Tesselator.Tesselate(itPoly);
                        if (lstTri != null)
                        {
                            foreach (Triangle3 itTri in lstTri)
                            {
                                // The texture coordinate is just the vertex x and y.
                                nodeRed.AddVertex(itTri.p1, new Vector2(itTri.p1.x, itTri.p1.y));
                                nodeRed.AddVertex(itTri.p2, new Vector2(itTri.p2.x, itTri.p2.y));
                                nodeRed.AddVertex(itTri.p3, new Vector2(itTri.p3.x, itTri.p3.y));
                                nodeRed.AddFace();
                            }
                        }
                    }
                }
                {
                    // Edge lines join consecutive contour points. They are added directly as
                    // ColoredLine3 objects, not as 2D lines.
                    if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEleWireframe))
                    {
                        Color4 aLineColor = new Color4(1, 1, 1);

                        foreach (Poly3Ex p in lstPoly)
                        {
                            foreach (Poly3 itPoly in p.Contours)
                            {
                                for (int i = 0; i < itPoly.Points.Count - 1; i++)
                                {
                                    // Begrenzungslinien
                                    ColoredLine3 aColLine = new ColoredLine3();
                                    aColLine.Line.p1.CopyValuesFrom(itPoly.Points[i]);
                                    aColLine.Line.p2.CopyValuesFrom(itPoly.Points[i + 1]);
                                    aColLine.Color = aLineColor;
                                    aColLine.Endless = false;
                                    aColLine.ParentNode = visuObject;
                                    visuObject.Lines3D.Add(aColLine);
                                }
                            }
                        }
                    }

                    // A fresh clone is taken for the end box, so the box is built from the unit
                    // template and not from the already transformed bar.
                    solid1 = _theUnitBox.Clone() as Solid;
                    if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEleArrowOnEnd))
                    {
                        // Arrow
                        double deltam = 0.005;
                        // The end box is 0.2 long. If the bar is shorter than 0.1, it is 0.3 of
                        // the bar length instead. For l = 1 it covers x 0.8 to 1.0; for l = 0.05
                        // it is 0.015 long and starts at 0.035.
                        double la = 0.2;
                        if (la > l + 0.1) la = 0.3 * l;

                        // Grows the box by deltam in width and height. The extra -0.5*deltam shift
                        // spreads that growth, so with a box spanning 0..1 the end box overlaps
                        // the bar by deltam/2 on each side. It is then moved to start at l - la.
                        rotmatWorld =
                            Matrix34.Scaling(la, w + deltam, h + deltam)
                            * Matrix34.Translation(0, -0.5 * w, -1 * h)
                            * Matrix34.Translation(l - la, -0.5 * deltam, -0.5 * deltam)
                            * barMatrix;

                        solid1.Transform(new Matrix4(rotmatWorld));

                        // The transformed end box replaces lstPoly before it is tessellated into
                        // yellow triangles.
                        lstPoly = solid1.FacesPolys();

                        foreach (Poly3Ex itPoly in lstPoly)
                        {
                            Triangle3List lstTri = Tesselator.Tesselate(itPoly);
                            if (lstTri != null)
                            {
                                foreach (Triangle3 itTri in lstTri)
                                {
                                    nodeYellow.AddVertex(itTri.p1, new Vector2(itTri.p1.x, itTri.p1.y));
                                    nodeYellow.AddVertex(itTri.p2, new Vector2(itTri.p2.x, itTri.p2.y));
                                    nodeYellow.AddVertex(itTri.p3, new Vector2(itTri.p3.x, itTri.p3.y));
                                    nodeYellow.AddFace();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e) { Logging.Log(this, "DrawBar3D", e); }
        }

        /// <summary>
        /// Filled 3D bars along a list of segments. The unit box is tessellated once, and each
        /// segment then transforms copies of those triangles with its own matrix. This gives red
        /// faces, optional black edges and optional yellow end boxes. Any exception is logged, and
        /// everything added before it stays visible.
        /// </summary>
        void DrawBar3DList(CadTool3dUniversal theTool, Line3List lstLines)
        {
            try
            {
                Solid solid1 = _theUnitBox.Clone() as Solid;

                double l = 0;
                // Defaults for the cross-section. They are reset for every line because a line's
                // Tag can override them.
                double w = theTool.CrossSectionWidth;
                double h = theTool.CrossSectionHeight;

                double deltam = 0.005;
                double la = 0.2;

                // Tesselation
                Poly3ExList lstPoly = solid1.FacesPolys();
                Triangle3List lstTri = null;
                // Triangles are only prepared for barEle or barEleTwoPoints. When lstTri stays
                // null, no faces, edges or end boxes are drawn for any line.
                if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEle)
                    || FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEleTwoPoints))
                {
                    // Tessellating the template once here avoids running the tessellator again for
                    // every segment.
                    lstTri = new Triangle3List();
                    foreach (Poly3Ex itPoly in lstPoly)
                    {
                        Triangle3List lstTriTemp = Tesselator.Tesselate(itPoly);
                        if (lstTriTemp != null)
                        {
                            lstTri.AddRange(lstTriTemp);
                        }
                    }
                }

                foreach (Line3 itLine in lstLines)
                {
                    l = itLine.Length;
                    w = theTool.CrossSectionWidth;
                    h = theTool.CrossSectionHeight;
                    // Segments shorter than 0.001 are skipped.
                    if (Util.Abs(l) < 0.001) continue;

                    // GetBarMatrix on the tool supplies the placement of a bar along this segment.
                    Matrix34 MatTrans = theTool.GetBarMatrix(itLine);

                    // A Vector3 stored in p1.Tag overrides the section for this segment only: its
                    // y is the width and its z is the height.
                    Vector3 aHeight = itLine.p1.Tag as Vector3;
                    if (aHeight != null)
                    {
                        w = aHeight.y;
                        h = aHeight.z;
                    }

                    if (lstTri != null)
                    {
                        // Same arrangement as DrawBar3D. For example, a segment of length 3 with
                        // section 0.1 x 0.2 scales by (3, 0.1, 0.2) and then shifts by (0, -0.05,
                        // -0.2).
                        Matrix34 MatTransAll =
                            Matrix34.Scaling(l, w, h)
                            * Matrix34.Translation(0, -0.5 * w, -1 * h)
                            * MatTrans;

                        foreach (Triangle3 itTri in lstTri)
                        {
                            // Each template triangle is mapped into world space for this segment.
                            Triangle3 trTemp = new Triangle3(MatTransAll.MultPoint(itTri.p1), MatTransAll.MultPoint(itTri.p2), MatTransAll.MultPoint(itTri.p3));
                            
                            nodeRed.AddVertex(trTemp.p1, new Vector2(trTemp.p1.x, trTemp.p1.y));
                            nodeRed.AddVertex(trTemp.p2, new Vector2(trTemp.p2.x, trTemp.p2.y));
                            nodeRed.AddVertex(trTemp.p3, new Vector2(trTemp.p3.x, trTemp.p3.y));
                            nodeRed.AddFace();
                        }

                        // Black edges follow the same contour walk as DrawBar3D, using this
                        // segment's matrix.
                        if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEleWireframe))
                        {
                            Color4 aLineColor = new Color4(Color.Black);
                            foreach (Poly3Ex p in lstPoly)
                            {
                                foreach (Poly3 itPoly in p.Contours)
                                {
                                    for (int i = 0; i < itPoly.Points.Count - 1; i++)
                                    {
                                        // Begrenzungslinien
                                        ColoredLine3 aColLine = new ColoredLine3();
                                        aColLine.Line.p1.CopyValuesFrom(MatTransAll.MultPoint(itPoly.Points[i]));
                                        aColLine.Line.p2.CopyValuesFrom(MatTransAll.MultPoint(itPoly.Points[i + 1]));
                                        aColLine.Color = aLineColor;
                                        aColLine.Endless = false;
                                        aColLine.ParentNode = visuObject;
                                        visuObject.Lines3D.Add(aColLine);
                                    }
                                }
                            }
                        }
                        // The end box rule is the same as in DrawBar3D, with la recomputed from
                        // each segment's length.
                        if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEleArrowOnEnd))
                        {
                            la = 0.2;
                            if (la > l + 0.1) la = 0.3 * l;
                            MatTransAll =
                                Matrix34.Scaling(la, w + deltam, h + deltam)
                                * Matrix34.Translation(0, -0.5 * w, -1 * h)
                                * Matrix34.Translation(l - la, -0.5 * deltam, -0.5 * deltam)
                                * MatTrans;

                            foreach (Triangle3 itTri in lstTri)
                            {
                                Triangle3 trTemp = new Triangle3(MatTransAll.MultPoint(itTri.p1), MatTransAll.MultPoint(itTri.p2), MatTransAll.MultPoint(itTri.p3));

                                nodeYellow.AddVertex(trTemp.p1, new Vector2(trTemp.p1.x, trTemp.p1.y));
                                nodeYellow.AddVertex(trTemp.p2, new Vector2(trTemp.p2.x, trTemp.p2.y));
                                nodeYellow.AddVertex(trTemp.p3, new Vector2(trTemp.p3.x, trTemp.p3.y));
                                nodeYellow.AddFace();
                            }
                        }
                    }
                }
            }
            catch (Exception e) { Logging.Log(this, "DrawBar3DList", e); }
        }

        /// <summary>
        /// Wireframe version of DrawBar3DList. Each face contour of the unit box is transformed per
        /// segment and sent to the 2D line list through Lines3DAddPoly, plus end box contours when
        /// barEleArrowOnEnd is set. It has no try/catch of its own, so an exception leaves this
        /// method uncaught.
        /// </summary>
        void DrawBar3DList3D(CadTool3dUniversal theTool, Line3List lstLines)
        {
            Solid solid1 = _theUnitBox.Clone() as Solid;

            double l = 0;
            double w = theTool.CrossSectionWidth;
            double h = theTool.CrossSectionHeight;

            // Stops when the tool's own section is below 1e-4 in width or height. This check uses
            // the tool values only, before any per-line Tag override is read.
            if (w < 1e-4 || h < 1e-4)
                return;

            double deltam = 0.005;
            double la = 0.2;

            // Tesselation
            Poly3ExList lstPoly = solid1.FacesPolys();

            foreach (Line3 itLine in lstLines)
            {
                l = itLine.Length;
                w = theTool.CrossSectionWidth;
                h = theTool.CrossSectionHeight;
                // Zero-length segments are skipped, as in DrawBar3DList.
                if (Util.Abs(l) < 0.001) continue;

                Matrix34 MatTrans = theTool.GetBarMatrix(itLine);

                // Per-segment section override read from the p1 Tag, with y as width and z as
                // height.
                Vector3 aHeight = itLine.p1.Tag as Vector3;
                if (aHeight != null)
                {
                    w = aHeight.y;
                    h = aHeight.z;
                }

                    // Same scale-shift-place matrix as the filled version.
                    Matrix34 MatTransAll =
                        Matrix34.Scaling(l, w, h)
                        * Matrix34.Translation(0, -0.5 * w, -1 * h)
                        * MatTrans;

                    // Unlike the filled version, no flag is needed here: the outline of every face
                    // contour is always added.
                    foreach(Poly3Ex itPoly in lstPoly)
                    {
                        foreach (Poly3 itCont in itPoly.Contours)
                        {
                            Poly3 itNewCont = new Poly3();
                            foreach(Vector3 vecP in itCont.Points)
                            {
                                itNewCont.Points.Add(MatTransAll.MultPoint(vecP));
                            }
                            this.Lines3DAddPoly(itNewCont);
                        }
                    }

                    // End box contours, sized by the same 0.2 or 0.3*l rule.
                    if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEleArrowOnEnd))
                    {
                        la = 0.2;
                        if (la > l + 0.1) la = 0.3 * l;
                        MatTransAll =
                            Matrix34.Scaling(la, w + deltam, h + deltam)
                            * Matrix34.Translation(0, -0.5 * w, -1 * h)
                            * Matrix34.Translation(l - la, -0.5 * deltam, -0.5 * deltam)
                            * MatTrans;

                        foreach(Poly3Ex itPoly in lstPoly)
                        {
                            foreach(Poly3 itCont in itPoly.Contours)
                            {
                                Poly3 itNewCont = new Poly3();
                                foreach(Vector3 vecP in itCont.Points)
                                {
                                    itNewCont.Points.Add(MatTransAll.MultPoint(vecP));
                                }
                                this.Lines3DAddPoly(itNewCont);
                            }
                        }
                    }
            }
        }
        /// <summary>
        /// 3D bar preview. It builds a ColoredLine3 rubber band from P1 to point unless
        /// noRubberBand is set, draws filled bars along the axes or along P1 to point, and adds the
        /// rubber band last.
        /// </summary>
        void DrawBar3D2(CadTool3dUniversal theTool, Vector3 point)
        {
            // Same start condition as DrawBar2D: at least one picked point or one stored axis.
            if (theTool.Count > 0 || theTool.AxisList.Count > 0)
            {
                ColoredLine3 anLine = null;

                if (!FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.noRubberBand))
                {
                    anLine = new ColoredLine3();
                    anLine.Line.p1.CopyValuesFrom(theTool.P1);
                    anLine.Line.p2.CopyValuesFrom(point);
                    anLine.Endless = false;
                    anLine.ParentNode = visuObject;
                }

                if (theTool.AxisList.Count < 1)
                {
                    Line3List coll = new Line3List();
                    // The temporary segment is built from the Clone() of P1 and of point.
                    coll.Add(new Line3(theTool.P1.Clone() as Vector3, point.Clone() as Vector3));
                    DrawBar3DList(theTool, coll);
                }
                else
                {
                    DrawBar3DList(theTool, theTool.AxisList);
                }

                // The rubber band is appended after all bar edges.
                if (anLine != null)
                    visuObject.Lines3D.Add(anLine);
            }
        }

        /// <summary>
        /// Calculate area of a 3d triangle.
        /// </summary>
        /// <param name="tri"></param>
        /// <returns></returns>
        static double Area3DTri(Triangle3 tri)
        {
            //Get the vector on 2 sides
            Vector3 u = tri.p2 - tri.p1;
            // u and v are the two edges leaving p1.
            Vector3 v = tri.p3- tri.p1;
 
            //Cross them
            Vector3 crossprod = Vector3.CrossProduct(u, v); 
 
            // Half the cross product length. For (0,0,0), (1,0,0), (0,1,0) the cross product is
            // (0,0,1), which gives an area of 0.5.
            return Util.Abs( 0.5 * crossprod.Length);

        }

        /// <summary>
        /// Fills the green node with the triangles returned by SurfaceUnderCursor. A null result
        /// draws nothing. On an exception the green node is cleared, so a half-filled surface is
        /// not left on screen.
        /// </summary>
        protected void DrawSurfaceUnderCursor3D(CadTool3dUniversal theTool, Vector3 point)
        {
            try
            {
                Triangle3List res = SurfaceUnderCursor(theTool, point);
                if (res == null)
                    return;

                foreach (Triangle3 tria in res)
                {
                    nodeGreen.AddVertex(tria.p1, new Vector2(tria.p1.x, tria.p1.y));
                    nodeGreen.AddVertex(tria.p2, new Vector2(tria.p2.x, tria.p2.y));
                    nodeGreen.AddVertex(tria.p3, new Vector2(tria.p3.x, tria.p3.y));
                    nodeGreen.AddFace();
                }
            }
            catch (Exception e) { Logging.Log(this, "DrawSurfaceUnderCursor3D", e); nodeGreen.ClearGeometry(); }
        }

        /// <summary>
        /// Draws polyIN as a slab. A copy is raised by levelZ, a second ring is made by adding
        /// sweepVec to each point, and the result gets edge lines, two tessellated caps and side
        /// walls in the red node. For example, a 4-point square with sweepVec (0,0,1) and levelZ 2
        /// gets its base at z+2 and its top at z+3. That gives 12 lines and 8 wall triangles.
        /// </summary>
        protected void LocalDrawSlab3D(Poly3 polyIN, Vector3 sweepVec, Color4 col, double levelZ = 0.0)
        {
            try
            {
                // The work is done on the Clone() result, so Translate is not called on polyIN
                // itself.
                Poly3 poly = polyIN.Clone() as Poly3;
                poly.Translate(0, 0, levelZ);

                // sweptPoly has the same point count as poly, so index i refers to matching
                // corners on both rings.
                Poly3 sweptPoly = new Poly3();
                foreach (Vector3 vec in poly.Points)
                {
                    sweptPoly.Points.Add(vec + sweepVec);
                }

                for (int i = 0; i < poly.Points.Count; i++)
                {
                    // j wraps to 0, so both rings close and every corner gets a vertical edge.
                    int j = (i + 1) % poly.Points.Count;
                    ColoredLine3 lineCol = new ColoredLine3();
                    // A null col leaves the ColoredLine3's own default color.
                    if (col != null)
                        lineCol.Color = col;
                    lineCol.Line.p1.CopyValuesFrom(poly.Points[i]);
                    lineCol.Line.p2.CopyValuesFrom(poly.Points[j]);
                    lineCol.Endless = false;
                    lineCol.ParentNode = visuObject;
					visuObject.Lines3D.Add(lineCol);

                    lineCol = new ColoredLine3();
                    if (col != null)
                        lineCol.Color = col;
                    lineCol.Line.p1.CopyValuesFrom(sweptPoly.Points[i]);
                    lineCol.Line.p2.CopyValuesFrom(sweptPoly.Points[j]);
                    lineCol.Endless = false;
                    lineCol.ParentNode = visuObject;
					visuObject.Lines3D.Add(lineCol);

                    lineCol = new ColoredLine3();
                    if (col != null)
                        lineCol.Color = col;
                    lineCol.Line.p1.CopyValuesFrom(poly.Points[i]);
                    lineCol.Line.p2.CopyValuesFrom(sweptPoly.Points[i]);
                    lineCol.Endless = false;
                    lineCol.ParentNode = visuObject;
					visuObject.Lines3D.Add(lineCol);
                }
				
                // Caps need at least 3 points to tessellate.
                if (poly.Points.Count > 2)
                {
                    Triangle3List tri = Tesselator.Tesselate(poly);

                    if (tri != null)
                    {
                        foreach (Triangle3 itTri in tri)
                        {
                            // The base cap is added in the order p3, p2, p1, which is the opposite
                            // winding of the top cap added below.
                            nodeRed.AddVertex(itTri.p3, new Vector2(itTri.p1.x, itTri.p1.y));
                            nodeRed.AddVertex(itTri.p2, new Vector2(itTri.p2.x, itTri.p2.y));
                            nodeRed.AddVertex(itTri.p1, new Vector2(itTri.p3.x, itTri.p3.y));
                            nodeRed.AddFace();
                        }
                    }

                    tri = Tesselator.Tesselate(sweptPoly);

                    if (tri != null)
                    {
                        foreach (Triangle3 itTri in tri)
                        {
                            nodeRed.AddVertex(itTri.p1, new Vector2(itTri.p1.x, itTri.p1.y));
                            nodeRed.AddVertex(itTri.p2, new Vector2(itTri.p2.x, itTri.p2.y));
                            nodeRed.AddVertex(itTri.p3, new Vector2(itTri.p3.x, itTri.p3.y));
                            nodeRed.AddFace();
                        }
                    }
                }

                // Each wall quad between corner i, corner j and their swept copies becomes two
                // triangles.
                if (poly.Points.Count > 1)
                {
                    for (int i = 0; i < poly.Points.Count; i++)
                    {
                        int j = (i + 1) % poly.Points.Count;

                        nodeRed.AddVertex(poly.Points[i], new Vector2(0, 0));
                        nodeRed.AddVertex(poly.Points[j], new Vector2(1, 0));
                        nodeRed.AddVertex(sweptPoly.Points[i], new Vector2(0, 1));
                        nodeRed.AddFace();

                        nodeRed.AddVertex(poly.Points[j], new Vector2(0, 0));
                        nodeRed.AddVertex(sweptPoly.Points[j], new Vector2(1, 1));
                        nodeRed.AddVertex(sweptPoly.Points[i], new Vector2(-1, 0));
                        nodeRed.AddFace();
                    }
                }
            }
            catch (Exception e) { Logging.Log(this, "LocalDrawPolygon3D", e); }
        }

        /// <summary>
        /// Draws every surface of the roof shape that owns the current roof surface as a slab 1
        /// unit thick in z, starting at the shape's level. If the surface has no parent shape, it
        /// falls back to the green surface under the cursor. It is virtual so derived cursors can
        /// replace the drawing.
        /// </summary>
        protected virtual void DrawRoofUnderCursor3D(CadTool3dUniversal theTool, Vector3 point)
        {
            try
            {
                if (theTool.CurrRoofSurface != null)
                {
                    BaseRoofSurface surface = theTool.CurrRoofSurface.Tag as BaseRoofSurface;
                    if (surface != null)
                    {
                        BaseRoofShape shape = surface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                        if (shape != null)
                        {
                            Vector3 vec = new Vector3(0, 0, 1);
                            // FindChildren is called with true and collects the BaseRoofSurface
                            // children of the shape, so the whole roof part is drawn and not just
                            // the surface under the cursor.
                            BaseObjectCollList objs = shape.FindChildren(typeof(BaseRoofSurface), true);
                            foreach (BaseRoofSurface sur in objs)
                            {
                                // Surfaces without a polygon, or with fewer than 3 points, are
                                // skipped because they cannot be capped.
                                if (sur.RoofSurface != null && sur.RoofSurface.PointCount > 2)
                                {
                                    Poly3 surs = sur.RoofSurface;
                                    theTool.CurrRoofSurface.GetPolygonPlane();
                                    // A null color leaves the slab edges in the default line
                                    // color. GetLevelZ raises each slab to the shape's level.
                                    LocalDrawSlab3D(surs, vec, null, shape.GetLevelZ());
                                }
                            }
                        }
                        else
                        {
                            // A BaseRoofSurface without a BaseRoofShape parent still gets
                            // feedback, through the green snapped surface.
                            DrawSurfaceUnderCursor3D(theTool, point);
                        }
                    }
                }

            }
            catch (Exception e) { Logging.Log(this, "DrawRoofUnderCursor3D", e); }
        }

        /// <summary>
        /// Create an list of all triangles of a surface on which the cursor is placed. The return value has the 'Triangle3' type.
        /// </summary>
        /// <param name="theTool"></param>
        /// <param name="point"></param>
        /// <returns>List of triangles</returns>
        // Workaround for complex models with more than 10,000 triangles on one surface 
        public static Triangle3List SurfaceUnderCursor (Tool theTool, Vector3 point)
        {
           // Only the first snap entry is used. No snap info, or an empty one, returns null.
           SnapInfo snapInfo = theTool.SnapInfo;

            Vector3 theOrigPointNormal = new Vector3();
            Vector3 theTestPointNormal = new Vector3();
            // This list is filled and returned for a valid snap.
            Triangle3List resTriList = new Triangle3List();

            try
            {
                if ((snapInfo != null) && (snapInfo.Count > 0))
                {
                    SnapData itSnapData = snapInfo[0];
                    // A snap without a 3D object or with a negative triangle id returns null.
                    if ((itSnapData.SnapObject3D == null) || (itSnapData.SnapObject3DTriangleID < 0))
                    {
                        return null;
                    }
                    IDisplayList theDisplayList = itSnapData.SnapObject3D.DisplayList;

                    int iVerticeIndex1 = 0;
                    int iVerticeIndex2 = 0;
                    int iVerticeIndex3 = 0;

                    Vector3 calcVector31 = new Vector3();
                    Vector3 calcVector32 = new Vector3();
                    Vector3 calcVector33 = new Vector3();

                    // Reads the three vertex indices of the snapped triangle, then their
                    // positions, from the object's display list.
                    theDisplayList.GetFace(itSnapData.SnapObject3DTriangleID, ref iVerticeIndex1, ref iVerticeIndex2, ref iVerticeIndex3);
                    theDisplayList.GetVertex(iVerticeIndex1, calcVector31);
                    theDisplayList.GetVertex(iVerticeIndex2, calcVector32);
                    theDisplayList.GetVertex(iVerticeIndex3, calcVector33);

                    Triangle3 intersectTri = new Triangle3(calcVector31, calcVector32, calcVector33);

                    // A degenerate snapped triangle, with area below 1e-8, has no usable normal,
                    // so the search stops with null.
                    double tempDouble = Area3DTri(intersectTri);
                    if (tempDouble < 1.0E-8)
                    {
                        return null;
                    }

                    // The reference normal that every other face is compared against.
                    theOrigPointNormal = intersectTri.Normal.Clone() as Vector3;

                    // With more than 10000 faces only the snapped triangle is returned, moved to
                    // world space by the object's WorldTransform.
                    if (theDisplayList.FaceCount > 10000)
                    {
                        intersectTri.Transform(itSnapData.SnapObject3D.WorldTransform.Matrix);
                        resTriList.Add(intersectTri);
                    }
                    else
                    {
                        for (int triFaces = 0; triFaces < theDisplayList.FaceCount; triFaces++)
                        {
                            theDisplayList.GetFaceNormal(triFaces, theTestPointNormal);
                            // For unit normals this is 0 only when both point the same way. For
                            // example (0,0,1) against (0,0,1) gives 0 and passes, while (0,0,-1)
                            // gives -2 and fails, so faces facing the other way are excluded.
                            double compareDouble1 = Vector3.DotProduct(theOrigPointNormal, theTestPointNormal) - 1.0;
                            if (Util.Abs(compareDouble1) < 1.0E-5)
                            {
                                theDisplayList.GetFace(triFaces, ref iVerticeIndex1, ref iVerticeIndex2, ref iVerticeIndex3);
                                theDisplayList.GetVertex(iVerticeIndex1, calcVector31);
                                theDisplayList.GetVertex(iVerticeIndex2, calcVector32);
                                theDisplayList.GetVertex(iVerticeIndex3, calcVector33);

                                theDisplayList.GetFaceNormal(triFaces, theTestPointNormal);

                                // Builds one plane through this face and one through the snapped
                                // triangle. Equal D values within 1e-5 mean the two faces are
                                // coplanar, not just parallel.
                                Plane plane1 = new Plane(theTestPointNormal, calcVector31);
                                Plane plane2 = new Plane(theOrigPointNormal, intersectTri.p1);
                                if (Util.Abs(plane1.D - plane2.D) < 1.0E-5)
                                {
                                    Triangle3 theTest = new Triangle3(calcVector31, calcVector32, calcVector33);

                                    double tempDouble2 = Area3DTri(theTest);
                                    // Degenerate faces are dropped. Kept faces are moved to world
                                    // space with the same matrix as the snapped one.
                                    if (tempDouble2 > 1.0E-8)
                                    {
                                        theTest.Transform(itSnapData.SnapObject3D.WorldTransform.Matrix);
                                        resTriList.Add(theTest);
                                    }
                                }
                            }
                        }
                    }
                    // Every kept face is coplanar with the snapped triangle and faces the same
                    // way. The snapped triangle passes its own tests, so the list is normally
                    // non-empty.
                    return resTriList;
                }
                return null;
            }
            catch (Exception e) { Logging.Log(null, "SurfaceUnderCursor", e); return null; }
        }

        /// <summary>
        /// Highlights the edge the tool snaps to. The edge is projected onto the reference plane
        /// and drawn in red. The original edge is added in blue when it lies off the plane. Without
        /// a reference plane, the edge is drawn once, in red, where it is.
        /// </summary>
        void DrawEdgeUnderCursor3D(CadTool3dUniversal theTool, Vector3 point)
        {
            try
            {
                Line3 edge = theTool.GetSnapEdge(theTool.SnapInfo);
                if (edge != null)
                {
                    ColoredLine3 edg1 = null;
                    double d1 = 0;
                    double d2 = 0;
                    // The endpoints are cloned so the projection below builds new vectors instead
                    // of changing the snap edge.
                    Vector3 p1 = edge.p1.Clone() as Vector3;
                    Vector3 p2 = edge.p2.Clone() as Vector3;
                    if (theTool.Referenceplane != null)
                    {
                        d1 = theTool.Referenceplane.DistanceToPoint(edge.p1);
                        d2 = theTool.Referenceplane.DistanceToPoint(edge.p2);
                        Vector3 aTmpDelta = theTool.Referenceplane.Normal * 0.002;
                        // Moves each endpoint back along the normal by its plane distance, then
                        // lifts it by 0.002. If DistanceToPoint gives 5 for a point 5 above a
                        // plane with normal (0,0,1), that point ends up 0.002 above the plane.
                        p1 = p1 - (theTool.Referenceplane.Normal* d1) + aTmpDelta;
                        p2 = p2 - theTool.Referenceplane.Normal * d2 + aTmpDelta;
                    }
                    Line3 newedge = new Line3(p1, p2);

                    edg1 = new ColoredLine3();
                    edg1.Color = new Color4(1, 0, 0);
                    edg1.Line.p1.CopyValuesFrom(newedge.p1);
                    edg1.Line.p2.CopyValuesFrom(newedge.p2);
                    edg1.Endless = false;
                    edg1.ParentNode = visuObject;
                    visuObject.Lines3D.Add(edg1);

                    // The blue original is only drawn when an endpoint lies more than 0.0001 off
                    // the plane, so it does not duplicate an edge that already lies in the plane.
                    if (Util.Abs(d1) > 0.0001 || Util.Abs(d2) > 0.0001)
                    {
                        edg1 = new ColoredLine3();
                        edg1.Color = new Color4(0, 0, 1);
                        edg1.Line.p1.CopyValuesFrom(edge.p1);
                        edg1.Line.p2.CopyValuesFrom(edge.p2);
                        edg1.Endless = false;
                        edg1.ParentNode = visuObject;
                        visuObject.Lines3D.Add(edg1);
                    }
                }
            }
            catch (Exception e) { Logging.Log(this, "DrawEdgeUnderCursor3D", e); }
        }
		
        /// <summary>
        /// Projects the reference edge and TargetPoint onto the reference plane and builds a copy
        /// of the edge moved through the projected target. It draws that parallel copy in red. When
        /// the offset is larger than 0.001 it also draws the original edge in red and a green
        /// connector from the edge to the target.
        /// </summary>
        void DrawEdgeAndParallelEdge3D(CadTool3dUniversal theTool)
        {
            try
            {
                if (theTool.Referenceplane != null)
                {
                    double d1 = theTool.Referenceplane.DistanceToPoint(theTool.RefEdge.p1);
                    double d2 = theTool.Referenceplane.DistanceToPoint(theTool.RefEdge.p2);

                    Vector3 aStdDeltaNormal = theTool.Referenceplane.Normal * 0.001;

                    // Projects each reference edge endpoint onto the plane along its normal.
                    Vector3 p1 = theTool.RefEdge.p1 - theTool.Referenceplane.Normal * d1;
                    Vector3 p2 = theTool.RefEdge.p2 - theTool.Referenceplane.Normal * d2;

                    Line3 newedge = new Line3(p1, p2);

                    double d3 = theTool.Referenceplane.DistanceToPoint(theTool.TargetPoint);
                    Vector3 p3 = theTool.TargetPoint - theTool.Referenceplane.Normal * d3;

                    // lam is the parameter GetLambdaPlumb gives for p3 against the edge p1-p2. It
                    // is used as a distance along the normalized edge direction.
                    double lam = Vector3.GetLambdaPlumb(p1, p2, p3);

                    Vector3 pPlumb = p1 + Vector3.Normalize(p2 - p1) * lam;
                    // p3t is the offset from the edge to the projected target. For example, with
                    // p1 = (0,0,0), p2 = (4,0,0), p3 = (1,2,0) and lam = 1, pPlumb is (1,0,0), p3t
                    // is (0,2,0) and the parallel copy runs from (0,2,0) to (4,2,0).
                    Vector3 p3t = p3 - pPlumb;
                    Vector3 ptel1 = p1 + p3t;
                    Vector3 ptel2 = p2 + p3t;

                    // All drawn points are lifted 0.001 off the plane. pPlumb and p3 get the same
                    // lift when the connector is built.
                    p1 = p1 + aStdDeltaNormal;
                    p2 = p2 + aStdDeltaNormal;
                    ptel1 = ptel1 + aStdDeltaNormal;
                    ptel2 = ptel2 + aStdDeltaNormal;

                    ColoredLine3 edg1 = null, edg2 = null;

                    edg1 = new ColoredLine3();
                    edg1.Color = new Color4(1, 0, 0);
                    edg1.Line.p1.CopyValuesFrom(ptel1);
                    edg1.Line.p2.CopyValuesFrom(ptel2);
                    edg1.Endless = false;
                    edg1.ParentNode = visuObject;
                    visuObject.Lines3D.Add(edg1);

                    // With an offset of 0.001 or less the copy lies on the edge, so the edge and
                    // connector are not drawn a second time.
                    if (p3t.Length > 0.001)
                    {
                        edg1 = new ColoredLine3();
                        edg1.Color = new Color4(1, 0, 0);
                        edg1.Line.p1.CopyValuesFrom(p1);
                        edg1.Line.p2.CopyValuesFrom(p2);
                        edg1.Endless = false;
                        edg1.ParentNode = visuObject;
                        visuObject.Lines3D.Add(edg1);

                        edg2 = new ColoredLine3();
                        edg2.Color = new Color4(0, 1, 0);
                        edg2.Line.p1.CopyValuesFrom(pPlumb + aStdDeltaNormal);
                        edg2.Line.p2.CopyValuesFrom(p3 + aStdDeltaNormal);
                        edg2.Endless = false;
                        edg2.ParentNode = visuObject;
                        visuObject.Lines3D.Add(edg2);
                    }
                }
            }
            catch (Exception e) { Logging.Log(this, "DrawEdgeAndParallelEdge", e); }
        }

        /// <summary>
        /// 3D version of DrawEdgeAndPlumbEdge2D. It uses the same points, the same 0.001 lift and
        /// the same early exits, but adds ColoredLine3 objects: red for the edge and the two
        /// perpendiculars, green for the line joining the moved point and P3.
        /// </summary>
        void DrawEdgeAndPlumbEdge3D(CadTool3dUniversal theTool)
        {
            try
            {
                if (theTool.Referenceplane != null)
                {
                    ColoredLine3 edg1 = new ColoredLine3();
                    Vector3 aStdDeltaNormal = theTool.Referenceplane.Normal * 0.001;

                    if (theTool.RefEdge.Length > 0.001)
                    {
                        edg1 = new ColoredLine3();
                        edg1.Color = new Color4(1, 0, 0);
                        edg1.Line.p1.CopyValuesFrom(theTool.RefEdge.p1 + aStdDeltaNormal);
                        edg1.Line.p2.CopyValuesFrom(theTool.RefEdge.p2 + aStdDeltaNormal);
                        edg1.Endless = false;
                        edg1.ParentNode = visuObject;
                        visuObject.Lines3D.Add(edg1);
                    }

                    // The perpendicular point for P3 on the reference edge. Null, or P3 lying on
                    // the edge, ends the drawing.
                    Vector3 p1 = CadTool3dUniversal.PerpendicularPoint(
                        theTool.RefEdge.p1, theTool.RefEdge.p2, theTool.P3);
                    if (p1 == null) return;
                    if (p1.GetDistanceTo(theTool.P3) < 0.001) return;

                    edg1 = new ColoredLine3();
                    edg1.Color = new Color4(1, 0, 0);
                    edg1.Line.p1.CopyValuesFrom(p1 + aStdDeltaNormal);
                    edg1.Line.p2.CopyValuesFrom(theTool.P3 + aStdDeltaNormal);
                    edg1.Endless = false;
                    edg1.ParentNode = visuObject;
                    visuObject.Lines3D.Add(edg1);

                    Vector3 p2 = CadTool3dUniversal.PerpendicularPoint(
                        theTool.RefEdge.p1, theTool.RefEdge.p2, theTool.TargetPoint);
                    if (p2 == null) return;

                    // Moves P3's offset from p1 over to p2, as in the 2D version.
                    Vector3 p3 = p2 + (theTool.P3 - p1);

                    if (p2.GetDistanceTo(theTool.TargetPoint) > 0.001)
                    {
                        edg1 = new ColoredLine3();
                        edg1.Color = new Color4(1, 0, 0);
                        edg1.Line.p1.CopyValuesFrom(p2 + aStdDeltaNormal);
                        edg1.Line.p2.CopyValuesFrom(theTool.TargetPoint + aStdDeltaNormal);
                        edg1.Endless = false;
                        edg1.ParentNode = visuObject;
                        visuObject.Lines3D.Add(edg1);
                    }

                    // The green line is drawn only when p3 and P3 are more than 0.001 apart.
                    if (p3.GetDistanceTo(theTool.P3) > 0.001)
                    {
                        edg1 = new ColoredLine3();
                        edg1.Color = new Color4(0, 1, 0);
                        edg1.Line.p1.CopyValuesFrom(p3 + aStdDeltaNormal);
                        edg1.Line.p2.CopyValuesFrom(theTool.P3 + aStdDeltaNormal);
                        edg1.Endless = false;
                        edg1.ParentNode = visuObject;
                        visuObject.Lines3D.Add(edg1);
                    }
                }
            }
            catch (Exception e) { Logging.Log(this, "DrawEdgeAndPlumbEdge", e); }
        }

        /// <summary>
        /// 2D polygon preview. It draws the picked polygon edges, then a line from the first point
        /// to TargetPoint and from TargetPoint back to the last point, so the preview looks closed.
        /// For points A, B, C and target T the lines are A-B, B-C, A-T and T-C. It is virtual so
        /// derived cursors can change it.
        /// </summary>
        protected virtual void DrawPolygon2D(CadTool3dUniversal theTool, Vector3 point)
        {
            // At least one picked point is needed, because index 0 is read below.
            if (theTool.Poly.Points.Count < 1) 
                return;

            // The tool polygon is converted to a Poly2 and its points are used for the lines
            // below.
            Poly2 oPoly = new Poly2(theTool.Poly);

            lineColor = theTool.CursorLineColor;
            lineWidth = theTool.CursorLineWidth;
            for (int i = 0; i < theTool.Poly.Points.Count - 1; i++)
            {
                Line2 l1 = new Line2();
                l1.p1.CopyValuesFrom(oPoly.Points[i]);
                l1.p2.CopyValuesFrom(oPoly.Points[i + 1]);
                Lines3DAddLine(new Line3(l1));
            }

            // Special treatment for first and last points
            Vector2 p1 = oPoly.Points[0];
            Vector2 p2 = new Vector2(theTool.TargetPoint);
            Vector2 p3 = oPoly.Points[oPoly.PointCount - 1];
            
            if (theTool.Poly.PointCount > 0)
                Lines3DAddLine(new Line3(new Line2(p1, p2)));
            // With only one point, p3 would equal p1, so the second rubber line is added only from
            // two points on.
            if (theTool.Poly.PointCount > 1)
                Lines3DAddLine(new Line3(new Line2(p2, p3)));
        }

        /// <summary>
        /// 3D polygon preview. The polygon is built 0.001 above the reference plane, then drawn as
        /// lines with a red fill.
        /// </summary>
        protected virtual void DrawPolygon3D(CadTool3dUniversal theTool, Vector3 point)
        {
            if (theTool.Poly.Points.Count < 1) return;

            Poly3 cursorPoly = CalcCursorPoly3(theTool, point, 0.001);
            LocalDrawPolygon3D(cursorPoly, null);
        }

        /// <summary>
        /// Returns the tool polygon with the cursor point appended. If there is a reference plane,
        /// each point is flattened onto it at height deltaZ. When the result has more than two
        /// points, it is closed by repeating the first point, so tool points A, B plus the cursor C
        /// give A, B, C, A.
        /// </summary>
        protected Poly3 CalcCursorPoly3(CadTool3dUniversal theTool, Vector3 point, double deltaZ)
        {
            Poly3 resPoly = new Poly3();
            if (theTool.Referenceplane != null)
            {
                Poly2 uvPoly = new Poly2();

                foreach (Vector3 aPt in theTool.Poly.Points)
                {
                    // MultPointUV maps each point into the plane's own 2D coordinates, dropping
                    // its height above the plane.
                    uvPoly.Points.Add(theTool.ReferenceplaneMatrixInvers.MultPointUV(aPt));
                }
                uvPoly.Points.Add(theTool.ReferenceplaneMatrixInvers.MultPointUV(point));

                if (theTool.Poly.Points.Count > 2)
                    uvPoly.Winding = Util.WindingRule.NonZero;

                // Maps each plane coordinate back to world space at height deltaZ, so every point
                // lies the same distance above the plane.
                foreach (Vector2 aPt2 in uvPoly.Points)
                    resPoly.Points.Add(theTool.ReferenceplaneMatrix.MultPoint(aPt2.x, aPt2.y, deltaZ));
            }
            else
            {
                // Without a reference plane, the points are used exactly as picked.
                foreach (Vector3 aPt in theTool.Poly.Points)
                    resPoly.Points.Add(aPt);
                resPoly.Points.Add(point);
            }

            if (resPoly.Points.Count > 2)
            {
                // The closing point is added only if the ring is not already closed within 1e-8.
                if (resPoly.Points[0].GetDistanceTo(resPoly.Points[resPoly.Points.Count - 1]) > 1E-8)
                {
                    resPoly.Points.Add(resPoly.Points[0]);
                }
            }

            return resPoly;
        }

        /// <summary>
        /// Draws lines between consecutive points, without joining the last point to the first, so
        /// callers pass a ring that is already closed. With more than two points it also adds a
        /// tessellated red fill. A null col keeps the default line color.
        /// </summary>
        protected void LocalDrawPolygon3D(Poly3 poly, Color4 col)
        {
            try
            {
                for (int i = 0; i < poly.Points.Count - 1; i++)
                {
                    ColoredLine3 lineCol = new ColoredLine3();
					if (col != null)
						lineCol.Color = col;
                    lineCol.Line.p1.CopyValuesFrom(poly.Points[i]);
                    lineCol.Line.p2.CopyValuesFrom(poly.Points[i + 1]);
                    lineCol.Endless = false;
                    lineCol.ParentNode = visuObject;
					visuObject.Lines3D.Add(lineCol);
                }
				
                if (poly.Points.Count > 2)
                {
                    // A tessellator result of null skips the fill but keeps the lines.
                    Triangle3List tri = Tesselator.Tesselate(poly);

                    if (tri != null)
                    {
                        foreach (Triangle3 itTri in tri)
                        {
                            nodeRed.AddVertex(itTri.p1, new Vector2(itTri.p1.x, itTri.p1.y));
                            nodeRed.AddVertex(itTri.p2, new Vector2(itTri.p2.x, itTri.p2.y));
                            nodeRed.AddVertex(itTri.p3, new Vector2(itTri.p3.x, itTri.p3.y));
                            nodeRed.AddFace();
                        }
                    }
                }
            }
            catch (Exception e) { Logging.Log(this, "LocalDrawPolygon3D", e); }
        }

        /// <summary>
        /// 2D rectangle preview: the axis-aligned box of P1 and TargetPoint in x and y, drawn as a
        /// closed five-point ring. For P1 (0,0) and target (2,1) the corners are (0,0), (2,0),
        /// (2,1), (0,1) and back to (0,0). Nothing is drawn before the first point is picked.
        /// </summary>
        private void DrawRect2D(CadTool3dUniversal theTool, Vector3 point)
        {
            if (theTool.Count < 1)
                return;

            BBox2 bbox = new BBox2(new Vector2(theTool.P1),
                                    new Vector2(theTool.TargetPoint));

            Poly2 oPoly = new Poly2();
            oPoly.Points.Add(new Vector2(bbox.min.x, bbox.min.y));
            oPoly.Points.Add(new Vector2(bbox.max.x, bbox.min.y));
            oPoly.Points.Add(new Vector2(bbox.max.x, bbox.max.y));
            oPoly.Points.Add(new Vector2(bbox.min.x, bbox.max.y));
            // The repeated first corner lets the loop below draw the fourth side.
            oPoly.Points.Add(new Vector2(bbox.min.x, bbox.min.y));

            lineColor = theTool.CursorLineColor;
            lineWidth = theTool.CursorLineWidth;
            for (int i = 0; i < oPoly.Points.Count - 1; i++)
            {
                Line2 l1 = new Line2();
                l1.p1.CopyValuesFrom(oPoly.Points[i]);
                l1.p2.CopyValuesFrom(oPoly.Points[i + 1]);
                Lines3DAddLine(new Line3(l1));
            }
        }

        /// <summary>
        /// 3D rectangle preview. Both corners are moved into reference-plane coordinates, the
        /// rectangle is built in that local x-y at the lower local z plus 0.001, and it is mapped
        /// back and drawn filled. Without a plane, world coordinates are used directly.
        /// </summary>
        protected virtual void DrawRect3D(CadTool3dUniversal theTool, Vector3 point)
        {
            if (theTool.Count < 1)
                return;

            Vector3 pts1 = new Vector3(theTool.P1);
            Vector3 pts2 = new Vector3(theTool.TargetPoint);
            if (theTool.Referenceplane != null)
            {
                // The inverse plane matrix makes the rectangle line up with the plane axes instead
                // of the world axes.
                pts1 = theTool.ReferenceplaneMatrixInvers.MultPoint(pts1);
                pts2 = theTool.ReferenceplaneMatrixInvers.MultPoint(pts2);
            }

            BBox3 bbox = new BBox3(pts1, pts2);

            Poly3 oPoly = new Poly3();
            // The 0.001 lift keeps the fill just off the base level.
            double deltaZ1 = 0.001;
            oPoly.Points.Add(new Vector3(bbox.min.x, bbox.min.y, bbox.min.z + deltaZ1));
            oPoly.Points.Add(new Vector3(bbox.max.x, bbox.min.y, bbox.min.z + deltaZ1));
            oPoly.Points.Add(new Vector3(bbox.max.x, bbox.max.y, bbox.min.z + deltaZ1));
            oPoly.Points.Add(new Vector3(bbox.min.x, bbox.max.y, bbox.min.z + deltaZ1));

            oPoly.Points.Add(new Vector3(bbox.min.x, bbox.min.y, bbox.min.z + deltaZ1));


            // Maps the local rectangle back to world space with the forward plane matrix.
            if (theTool.Referenceplane != null)
            {
                Poly3 planePoly = new Poly3();
                foreach (Vector3 aPt in oPoly.Points)
                {
                    planePoly.Points.Add(theTool.ReferenceplaneMatrix.MultPoint(aPt));
                }
                oPoly = planePoly;
            }

            LocalDrawPolygon3D(oPoly, null);
        }

        /// <summary>
        /// Runs the 2D primitive for each flag that is set, in this fixed order, so earlier
        /// primitives add their lines first. It does nothing when the active tool is not a
        /// CadTool3dUniversal. It is virtual so derived cursors can add or replace primitives.
        /// </summary>
        protected virtual void Draw2DPrimitives(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            CadTool3dUniversal theTool = Tool as CadTool3dUniversal;
            if (theTool == null)
                return;

            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEle)
                || FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEleWireframe))                   // Fenster-Balken/BarElement (Parallel, mit Hoehe) folgt dem Cursor
                DrawBar2D(theTool, point);

            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEleTwoPoints))                      // Mit 2 Punkten zu definierendes Objekt (neue Berechnung!!)
                DrawBar2D(theTool, theTool.P2);

            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.surfaceUnderCursor))                   // Dachfläche unter Cursor
                DrawRoofSurface2D(theTool, point);

            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.roofUnderCursor))                      // Dachteil unter Cursor
                DrawRoofUnderCursor2D(theTool, point);
			
            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.edgeAndPlumbEdge))                     // Kante und Lotkante zu Kante unter Cursor
                DrawEdgeAndPlumbEdge2D(theTool, point);

            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.polygon))                              // Begleitendes Erzeugen/Verändern eines Polygons
                DrawPolygon2D(theTool, point);

            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.rect))                                 // Rechteck
                DrawRect2D(theTool, point);
        }

        /// <summary>
        /// Entry point for the 2D view.
        /// </summary>
        public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            // The 2D line list is cleared first so lines from the previous frame are not drawn
            // again.
            Lines3DClear();

            Draw2DPrimitives(graphics, viewMap, point);
            // Passes the freshly filled line list on to the base cursor's drawing.
            base.Draw(graphics, viewMap, new Vector3());
        }

        /// <summary>
        /// Adds three segments through point, parallel to the x, y and z axes, each reaching size
        /// on both sides. Point (1,1,1) with size 0.1 gives x from 0.9 to 1.1, and the same for y
        /// and z. A null point draws nothing.
        /// </summary>
        protected void DrawCrosswire3D(Vector3 point, double size, Color4 col)
        {
            if (point == null)
                return;

            ColoredLine3 line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.CopyValuesFrom(point);
            line3.Line.p1.x = line3.Line.p1.x - size;
            line3.Line.p2.CopyValuesFrom(point);
            line3.Line.p2.x = line3.Line.p2.x + size;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);

            line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.CopyValuesFrom(point);
            line3.Line.p1.y = line3.Line.p1.y - size;
            line3.Line.p2.CopyValuesFrom(point);
            line3.Line.p2.y = line3.Line.p2.y + size;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);

            line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.CopyValuesFrom(point);
            line3.Line.p1.z = line3.Line.p1.z - size;
            line3.Line.p2.CopyValuesFrom(point);
            line3.Line.p2.z = line3.Line.p2.z + size;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);
        }

        /// <summary>
        /// Adds the 12 edges of an axis-aligned cube centered on point, each size from the center,
        /// so the full edge length is 2*size. It adds four edges around the -y face, four around
        /// the +y face, then the four edges running along y. A null point draws nothing.
        /// </summary>
        void DrawBox3D(Vector3 point, double size, Color4 col)
        {
            double width = size;
            if (point == null)
                return;

            ColoredLine3 line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.x = point.x - width;
            line3.Line.p1.y = point.y - width;
            line3.Line.p1.z = point.z - width;
            line3.Line.p2.x = point.x + width;
            line3.Line.p2.y = point.y - width;
            line3.Line.p2.z = point.z - width;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);

            // Edge along z at (+x, -y).
            line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.x = point.x + width;
            line3.Line.p1.y = point.y - width;
            line3.Line.p1.z = point.z - width;
            line3.Line.p2.x = point.x + width;
            line3.Line.p2.y = point.y - width;
            line3.Line.p2.z = point.z + width;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);

            line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.x = point.x + width;
            line3.Line.p1.y = point.y - width;
            line3.Line.p1.z = point.z + width;
            line3.Line.p2.x = point.x - width;
            line3.Line.p2.y = point.y - width;
            line3.Line.p2.z = point.z + width;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);

            line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.x = point.x - width;
            line3.Line.p1.y = point.y - width;
            line3.Line.p1.z = point.z + width;
            line3.Line.p2.x = point.x - width;
            line3.Line.p2.y = point.y - width;
            line3.Line.p2.z = point.z - width;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);

            line3 = new ColoredLine3();
            line3.Color = col;

            // The same four edges repeated on the +y side.
            line3.Line.p1.x = point.x - width;
            line3.Line.p1.y = point.y + width;
            line3.Line.p1.z = point.z - width;
            line3.Line.p2.x = point.x + width;
            line3.Line.p2.y = point.y + width;
            line3.Line.p2.z = point.z - width;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);

            line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.x = point.x + width;
            line3.Line.p1.y = point.y + width;
            line3.Line.p1.z = point.z - width;
            line3.Line.p2.x = point.x + width;
            line3.Line.p2.y = point.y + width;
            line3.Line.p2.z = point.z + width;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);

            line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.x = point.x + width;
            line3.Line.p1.y = point.y + width;
            line3.Line.p1.z = point.z + width;
            line3.Line.p2.x = point.x - width;
            line3.Line.p2.y = point.y + width;
            line3.Line.p2.z = point.z + width;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);

            line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.x = point.x - width;
            line3.Line.p1.y = point.y + width;
            line3.Line.p1.z = point.z + width;
            line3.Line.p2.x = point.x - width;
            line3.Line.p2.y = point.y + width;
            line3.Line.p2.z = point.z - width;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);

            // The four edges parallel to y, joining the two faces, begin here.
            line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.x = point.x - width;
            line3.Line.p1.y = point.y - width;
            line3.Line.p1.z = point.z - width;
            line3.Line.p2.x = point.x - width;
            line3.Line.p2.y = point.y + width;
            line3.Line.p2.z = point.z - width;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);

            line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.x = point.x + width;
            line3.Line.p1.y = point.y - width;
            line3.Line.p1.z = point.z - width;
            line3.Line.p2.x = point.x + width;
            line3.Line.p2.y = point.y + width;
            line3.Line.p2.z = point.z - width;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);

            line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.x = point.x + width;
            line3.Line.p1.y = point.y - width;
            line3.Line.p1.z = point.z + width;
            line3.Line.p2.x = point.x + width;
            line3.Line.p2.y = point.y + width;
            line3.Line.p2.z = point.z + width;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);

            line3 = new ColoredLine3();
            line3.Color = col;

            line3.Line.p1.x = point.x - width;
            line3.Line.p1.y = point.y - width;
            line3.Line.p1.z = point.z + width;
            line3.Line.p2.x = point.x - width;
            line3.Line.p2.y = point.y + width;
            line3.Line.p2.z = point.z + width;
            line3.Endless = false;
            line3.ParentNode = visuObject;
            visuObject.Lines3D.Add(line3);
        }

        /// <summary>
        /// Draws a red cross at targetPoint. When crossWireBox is set, it adds a box at point,
        /// colored by CrossWireOnIntersection. When a reference plane exists and point is more than
        /// 0.001 from targetPoint, it also adds a blue cross at point and a green line linking the
        /// two.
        /// </summary>
        protected void DrawCrosswire3D(PlanePN paraRefPlane, double size, Vector3 targetPoint, Vector3 point)
        {
            DrawCrosswire3D(targetPoint, size, new Color4(1,0,0));
            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.crossWireBox))
            {
                if (_crossWireOnIntersection)
                    DrawBox3D(point, size, new Color4(1, 0, 0));
                else
                    DrawBox3D(point, size, new Color4(0, 0, 1));
            }
            // paraRefPlane is only tested for null. It decides whether the second cross and the
            // link line are drawn, and plays no part in their geometry.
            if(paraRefPlane != null && point.GetDistanceTo(targetPoint) > 0.001)
            {
                DrawCrosswire3D(point, size, new Color4(0,0,1));
                ColoredLine3 line3 = new ColoredLine3();
                line3.Color = new Color4(0,1,0);

                line3.Line.p1.CopyValuesFrom(targetPoint);
                line3.Line.p2.CopyValuesFrom(point);
                line3.Endless = false;
                line3.ParentNode = visuObject;
                visuObject.Lines3D.Add(line3);
            }
        }

        /// <summary>
        /// Sizes the crosswire from the tool's world snap radius and falls back to 0.10 when that
        /// radius is not positive. For example, a radius of 0.25 gives arms reaching 0.25 on each
        /// side.
        /// </summary>
        void DrawCrosswire3D(CadTool3dUniversal theTool, Vector3 point)
        {
            double size = 0.10;
            double s1 = theTool.GetWourldSnapRadius();
            if (s1 > 0)
                size = s1;
            DrawCrosswire3D(theTool.Referenceplane, size, theTool.TargetPoint, point);
        }

        /// <summary>
        /// Draws only the tool's current roof surface as a slab 1 unit thick at its shape's level.
        /// It needs at least 3 points and a BaseRoofSurface tag with a BaseRoofShape parent.
        /// </summary>
        void DrawRoofSurfaceUnderCursor3D(CadTool3dUniversal theTool, Vector3 point)
        {
            try
            {
                if (theTool.CurrRoofSurface != null
                    && theTool.CurrRoofSurface.PointCount > 2)
                {
                    BaseRoofSurface surface = theTool.CurrRoofSurface.Tag as BaseRoofSurface;
                    if (surface != null)
                    {
                        BaseRoofShape shape = surface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                        if (shape != null)
                        {
                            Poly3 surs = theTool.CurrRoofSurface;
                            Vector3 vec = new Vector3(0, 0, 1);
                            LocalDrawSlab3D(surs, vec, null, shape.GetLevelZ());
                        }
                    }
                }
            }
            catch (Exception e) { Logging.Log(this, "DrawRoofSurfaceUnderCursor3D", e); nodeGreen.ClearGeometry(); }
        }

        /// <summary>
        /// Runs the 3D primitive for each flag that is set, in a fixed order. The two
        /// IsElementTypOK checks can end the whole run early, and it is virtual so derived cursors
        /// can change the set.
        /// </summary>
        protected virtual void Draw3DPrimitives(Vector3 point)
        {
            CadTool3dUniversal theTool = Tool as CadTool3dUniversal;
            if (theTool == null)
                return;

            // With surfaceUnderCursor set, an element type that IsElementTypOK rejects stops all
            // 3D drawing, including the crosswire.
            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.surfaceUnderCursor)
                && !theTool.IsElementTypOK())
                return;
                
            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.crosswire))                            // Begleitendes Kreuz mit der Mausposition
                DrawCrosswire3D(theTool, point);

            // Both bar flags draw the bar up to TargetPoint. The cursor point passed in is not
            // used for the bar.
            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEle)
                || FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEleWireframe))                   // Fenster-Balken/BarElement (Parallel, mit Hoehe) folgt dem Cursor
                DrawBar3D2(theTool, theTool.TargetPoint);

            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.barEleTwoPoints))                      // Mit 2 Punkten zu definierendes Objekt
                DrawBar3D2(theTool, theTool.TargetPoint);

            // Draws both the green snapped surface and the red slab of the current roof surface.
            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.surfaceUnderCursor))                   // Decken-Teil unter Cursor
            {
                DrawSurfaceUnderCursor3D(theTool, point);
                DrawRoofSurfaceUnderCursor3D(theTool, point);
            }

            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.roofUnderCursor))                      // Dachteil unter Cursor
            {
                // If this check fails, the return also skips the edge, polygon and rectangle
                // primitives below.
                if (!theTool.IsElementTypOK())
                    return;

                DrawRoofUnderCursor3D(theTool, point);
            }

            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.edgeUnderCursor))                      // Kante unter Cursor
                DrawEdgeUnderCursor3D(theTool, point);

            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.edgeAndParaEdge))                      // Kante unter Cursor und parallele Kante
				DrawEdgeAndParallelEdge3D(theTool);

            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.edgeAndPlumbEdge))                     // Kante und Lotkante zu Kante unter Cursor
                DrawEdgeAndPlumbEdge3D(theTool);
            
            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.polygon))                              // Begleitendes Erzeugen/Verändern eines Polygons
                DrawPolygon3D(theTool, point);

            if (FlagSet.AnyFlagsSet(_cursorFlags, Cursor3dUniversalFlags.rect))                                 // Rechteck
                DrawRect3D(theTool, point);
        }

        /// <summary>
        /// Entry point for the 3D view. It needs a ViewMap3D and an existing group node. It clears
        /// the three geometry nodes and the line list so every call rebuilds from scratch, then
        /// draws the primitives and adds the group to the view.
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            ViewMap3D v = viewMap as ViewMap3D;
            if (v == null)
                return;
            if (visuObject == null)
                return;

            nodeRed.ClearGeometry();
            nodeYellow.ClearGeometry();
            nodeGreen.ClearGeometry();

            // ColoredLine3 objects added in the previous call are removed here.
            visuObject.Lines3D.Clear();

            Draw3DPrimitives(point);

            // The group is added after it has been filled, so the view receives the finished
            // frame.
            v.AddVisuObject(visuObject);
        }
        #endregion

        /// <summary>
        /// Chooses the box color in the crosswire: red when true, blue when false. It only has an
        /// effect when crossWireBox is set.
        /// </summary>
        public bool CrossWireOnIntersection
        {
            get { return _crossWireOnIntersection; }
            set { _crossWireOnIntersection = value; }
        }

        /// <summary>
        /// Changing the flags takes effect on the next Draw or Draw3D. Bits combine, and each set
        /// bit adds its own primitive.
        /// </summary>
        public Cursor3dUniversalFlags CursorFlags
        {
            get { return _cursorFlags; }
            set { _cursorFlags = value; }
        }

        /// <summary>
        /// Write-only replacement for the bar template. The new solid is used as given, without the
        /// 1 x 1 x 1 Box call from the constructor, so its extent directly scales every bar drawn
        /// afterwards.
        /// </summary>
        public Solid TheUnitBox
        {
            set { _theUnitBox = value; }
        }

        #endregion
    }
}
