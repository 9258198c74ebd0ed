using System;
using System.Drawing;
using System.Runtime.InteropServices;
using NineRays.Obfuscator;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>
    /// Base class to be used as super-class for all Cursor classes. Implements basic functionalities
    /// for drawing using CyVisu (3D) or GDI (2D).
    /// </summary>
    public abstract class Cursor : IDisposable
    {
        /// <summary>
        /// This constant stores the default line color.
        /// </summary>
        private static readonly Color4 DEFAULT_LINE_COLOR = new Color4(0d, 1d, 0d);
        /// <summary>
        /// The bitmap shown by the "not allowed" cursor.
        /// </summary>
        private static readonly Image s_bmpNotAllowed = ResourceHelper.LoadBitmap("imgNotAllowedCursor");
        /// <summary>
        /// Constant that contains all drawing flags for a cursor.
        /// </summary>
        protected const CursorDrawingFlags drawingFlagsAll = CursorDrawingFlags.DrawCursor3D | CursorDrawingFlags.DrawCrosswire3D | CursorDrawingFlags.FillFaces3D;

        /// <summary>
        /// This constant is the epsilon substraction used when drawing temporary parts in the 3D viewport
        /// </summary>
        private const double OFFSET_EPSILON = 0.001;
        /// <summary>
        /// This constant contains the "size" of a crosswire drawn in 3D
        /// </summary>
        private const double CROSSWIRE_3D_SIZE = 0.1;

        /// <summary>
        /// Thickness of the cursor lines (2D)
        /// </summary>
        protected int lineWidth = 1;
        /// <summary>
        /// Color of the cursor lines.
        /// </summary>
        protected Color lineColor = Color.Black;
        /// <summary>
        /// Drawing flags for the cursor.
        /// </summary>
        protected CursorDrawingFlags drawFlags = CursorDrawingFlags.DrawCursor3D | CursorDrawingFlags.DrawCrosswire3D | CursorDrawingFlags.FillFaces3D;
        /// <summary>
        /// Flag to indicate whether the cursor was already disposed, or not.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// True, if the next drawing action is expected to be an old drawing that should be removed.
        /// </summary>
        protected bool drawOldCursor = false;

        /// <summary>
        /// The tool associated with this cursor.
        /// </summary>
        protected Tool tool;
        /// <summary>
        /// Store a list of 3D line segments (part of the cursor that is drawn in 3d)
        /// </summary>
        protected Line3List lines3D;
        /// <summary>
        /// Store a list of 2D line segments for drawing
        /// </summary>
        protected LinePixList pixelLines;

        /// <summary>
        /// The CyVisu group node containing the cursor visualization nodes.
        /// </summary>
        protected ISceneNode visuObject;
        /// <summary>
        /// The CyVisu 3d geometry node containing the faces for the cursor.
        /// </summary>
        protected IGeometryNode visuFaces;

        /// <summary>
        /// Protected constructor. 
        /// </summary>
        /// <param name="tool">the Tool using this cursor</param>
        protected Cursor(Tool tool)
        {
            // No node is created here. The 3D helpers do nothing until CreateDefaultCursor3D runs
            // or Cursor3D is set.
            this.tool = tool;

            lines3D = new Line3List();
            pixelLines = new LinePixList();

            visuObject = null;
            visuFaces = null;
        }


        /// <summary>
        /// Release the visualization scene node of this cursor.
        /// </summary>
        /// <param name="disposing">true, if called explicitly by Dispose()</param>
        protected virtual void Dispose(bool disposing)
        {
            // Dispose is idempotent: the scene node is released only on the first explicit call.
            // Calls from a finalizer (disposing false) touch no managed scene objects.
            if (!disposed)
            {
                // we dispose managed objects only if we were explicitly disposed, so they
                // are still valid.
                if (disposing)
                {
                    if (visuObject != null)
                    {
                        // The lock is cleared first, because CreateDefaultCursor3D set LockDispose
                        // to keep the node alive while the cursor uses it, and the scene manager
                        // may otherwise refuse to dispose it.
                        visuObject.LockDispose = false;
                        SceneManager.DisposeSceneNode(visuObject);
                        // The field is nulled so the drawing helpers, which all return early on a
                        // null visuObject, turn into no-ops after disposal.
                        visuObject = null;
                    }
                }
            }
            disposed = true;
        }

        /// <summary>
        /// Public Dispose - clean up
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Protected wrapper for Lines3D.
        /// </summary>
        /// <returns>the lines3D member list</returns>
        protected internal Line3List Lines3D { get { return lines3D; } }
        /// <summary>
        /// Protected wrapper for PixelLines.
        /// </summary>
        /// <returns>the pixelLines member list</returns>
        protected LinePixList PixelLines { get { return pixelLines; } }


        /// <summary>
        /// Create the lines and return it. The first line added is the original line, but cloned. The second and third lines are forming the 
        /// arrow head.
        /// </summary>
        /// <param name="line">the source line to be cloned and to clone the arrow from</param>
        /// <param name="normal">the normal vector to align the arrow with(optional; pass null when default parameters should be used)</param>
        /// <returns>the arrow lines</returns>
        protected Line3List CreateArrowLines(Line3 line, Vector3 normal)
        {
            return CreateArrowLines(line, normal, false);
        }

        /// <summary>
        /// Create the lines and return it. The first line added is the original line, or its clone. The second and third lines are forming the 
        /// arrow head.
        /// </summary>
        /// <param name="line">the source line to be cloned and to clone the arrow from</param>
        /// <param name="normal">the normal vector to align the arrow with(optional; pass null when default parameters should be used)</param>
        /// <param name="cloneLine">true, if the first line should be cloned</param>
        /// <returns>the arrow lines</returns>
        protected Line3List CreateArrowLines(Line3 line, Vector3 normal, bool cloneLine)
        {
            // The arrow head scales with the line. For a line of length 10, the barbs end 2.5 back
            // from p2, and their ends are 1.8 apart, 0.9 on each side of the line.
            double length = line.Length;

            double fDist = 0.25 * length;
            double fSmallRatio = 0.18 * length;

            Line3List lines3List = new Line3List(3);
            // create the clone or add the original!
            if (cloneLine)
            {
                // Without the clone, the returned list shares the caller's Line3, so later edits
                // to either one affect both.
                lines3List.Add(new Line3(line));
            }
            else
            {
                lines3List.Add(line);
            }

            Vector3 vDirection = line.GetDirection(true);
            // When normal is null, the arrow lies in the XY plane. A direction parallel to the
            // normal gives a zero cross product, and the barbs then collapse onto the line.
            Vector3 vNormal = normal ?? Vector3.unitZ;
            Vector3 vAxis = vDirection.CrossProduct(vNormal);
            vAxis.Normalize();
            Vector3 vInvAxis = vAxis.Inverted();

            // create the two outer lines!
            Vector3 p1New1 = line.p2 - vDirection * fDist + vAxis * (0.5 * fSmallRatio);
            lines3List.Add(new Line3(line.p2, p1New1));
            Vector3 p1New2 = p1New1 + vInvAxis * fSmallRatio;
            lines3List.Add(new Line3(line.p2, p1New2));

            return lines3List;
        }

        /// <summary>
        /// Draw the view manager lines of the cursor (if any) at the given point and in the given view map.
        /// </summary>
        /// <param name="graphics">the graphics object used for drawing</param>
        /// <param name="viewMap">the viewmap to draw on</param>
        /// <param name="point">the reference point (relative 0.0.0) where the cursor should be drawns</param>
        /// <param name="viewManLines">the lines to be drawn</param>
        protected virtual void DrawViewManLines2D(Graphics graphics, IViewMapGeo viewMap, Vector3 point, Line2List viewManLines)
        {
            // Only 2D view maps can convert plan coordinates to device coordinates, so any other
            // map draws nothing.
            ViewMap2D myViewMap = viewMap as ViewMap2D;
            if (myViewMap == null || viewManLines.Count == 0)
            {
                return;
            }

            LinePixList innerLines = new LinePixList();
            foreach (Line2 planLine in viewManLines)
            {
                Point dcPoint1 = myViewMap.ViewManCtoDC(planLine.p1);
                Point dcPoint2 = myViewMap.ViewManCtoDC(planLine.p2);

                // A segment that collapses to a single pixel is skipped. It would add nothing
                // visible, and as a reference line it would make SectionIndicator degenerate.
                if (dcPoint1 == dcPoint2)
                {
                    continue;
                }

                LinePix linePix = new LinePix(dcPoint1, dcPoint2);
                // This merges collinear overlapping segments into one. Because drawing uses XOR, a
                // pixel drawn twice would be erased, so overlaps must be drawn only once.
                foreach (LinePix innerLine in innerLines)
                {
                    // Both endpoints must lie on the infinite line through innerLine, which makes
                    // the segments collinear.
                    if (innerLine.Contains(dcPoint1) && innerLine.Contains(dcPoint2))
                    {
                        // SectionIndicator places a point along innerLine: 1 is at p1 and 0 is at
                        // p2. Ranges that do not touch [0, 1] within a 1e-05 tolerance are
                        // disjoint, so the search goes on with the next stored line.
                        double indicator1 = innerLine.SectionIndicator(dcPoint1);
                        double indicator2 = innerLine.SectionIndicator(dcPoint2);
                        if (indicator1 < indicator2)
                        {
                            if (indicator2 < -1e-05 || 1.00001 < indicator1)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (indicator1 < -1e-05 || 1.00001 < indicator2)
                            {
                                continue;
                            }
                        }

                        // An endpoint before p1 or past p2 stretches innerLine to cover it. Points
                        // already inside leave it unchanged, so the merged line covers the union
                        // of both segments.
                        if (indicator1 < 0)
                        {
                            innerLine.p2 = dcPoint1;
                        }
                        else if (indicator1 > 1)
                        {
                            innerLine.p1 = dcPoint1;
                        }

                        if (indicator2 < 0)
                        {
                            innerLine.p2 = dcPoint2;
                        }
                        else if (indicator2 > 1)
                        {
                            innerLine.p1 = dcPoint2;
                        }

                        // Clearing linePix marks the segment as absorbed into an existing line, so
                        // it is not added separately.
                        linePix = null;
                        break;
                    }
                }

                if (linePix != null)
                {
                    innerLines.Add(linePix);
                }
            }

            using (GdiXorDrawing drawing = new GdiXorDrawing(graphics, lineWidth, lineColor))
            {
                try
                {
                    // Lines were mapped with the view's own transform. Shifting them by the pixel
                    // distance between the world origin and point places the shape at point
                    // without mapping every line again.
                    Point deltaPosition = viewMap.WCtoDC(point) - new Size(viewMap.WCtoDC(new Vector3(0d, 0d, 0d)));
                    Size delta = new(deltaPosition);
                    foreach (LinePix innerLine in innerLines)
                    {
                        Point pixelPoint1 = innerLine.p1 + delta;
                        Point pixelPoint2 = innerLine.p2 + delta;
                        drawing.DrawLine(pixelPoint1, pixelPoint2);
                    }
                }
                finally
                {
                    // This Dispose runs inside the using block as well. The second call only sets
                    // the disposed flag again.
                    drawing.Dispose();
                }
            }
        }

        /// <summary>
        /// Create the default cursor visualization used by all tools that are not overwriting this behaviour:
        /// a group node holding a geometry node with a red, semi-transparent, two-sided material for the faces.
        /// The group node is locked against disposal while the cursor uses it.
        /// </summary>
        protected void CreateDefaultCursor3D()
        {
            visuObject = SceneManager.CreateGroupNode();
            // The lock keeps the scene manager from disposing the group while the cursor still
            // holds it. Dispose clears the lock before releasing the node.
            visuObject.LockDispose = true;


            visuFaces = SceneManager.CreateGeometryNode();
            // The faces node is a child of visuObject, so it moves with the group and is disposed
            // with it. Its material is red at 50% transparency and two-sided, so faces show from
            // both directions.
            visuFaces.Parent = visuObject;
            visuFaces.Material = SceneManager.CreateBaseMaterial();
            visuFaces.Material.BaseColor.Set(1.0, 0.0, 0.0);
            visuFaces.Material.Transparency = 0.5;
            visuFaces.Material.TwoSided = true;
        }

        /// <summary>
        /// Draw a line (without any arrows) from the first given point to the other point in the given color.
        /// </summary>
        /// <param name="p1">the first point of the lie</param>
        /// <param name="p2">the second point of the line</param>
        /// <param name="color">the color of the line</param>
        protected void DrawLine3D(Vector3 p1, Vector3 p2, Color4 color)
        {
            DrawLine3D(p1, p2, color, false, false, false);
        }

        /// <summary>
        /// Draw a line (without any arrows) from the first given point to the other point in the given color.
        /// </summary>
        /// <param name="p1">the first point of the lie</param>
        /// <param name="p2">the second point of the line</param>
        /// <param name="color">the color of the line</param>
        /// <param name="endless">the flag whether the line is endless or not</param>
        /// <param name="stayOnTop">the flag whether a line should stay on top of the traverser or at the position ordered by the visu traverser</param>
        /// <param name="selected">the flag whether a line is selected or not</param>
        /// <param name="lineThickness">the line thickness. Has to be a positive number. Default is 1.</param>
        protected void DrawLine3D(Vector3 p1, Vector3 p2, Color4 color, bool endless, bool stayOnTop, bool selected, int lineThickness = 1)
        {
            // Calls are silently ignored before a 3D node exists or when 3D cursor drawing is
            // turned off in drawFlags.
            if (visuObject == null || p1 == null || p2 == null)
            {
                return;
            }
            if (!FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.DrawCursor3D))
            {
                return;
            }
            // A null color falls back to green.
            ColoredLine3 line = new()
            {
                Color = color ?? DEFAULT_LINE_COLOR
            };
            // The coordinates are copied, so later changes to the caller's vectors do not move the
            // stored line.
            line.Line.p1.CopyValuesFrom(p1);
            line.Line.p2.CopyValuesFrom(p2);
            line.Endless = endless;
            line.ParentNode = visuObject;
            line.StayOnTop = stayOnTop;
            line.Selected = selected;
            line.Width = lineThickness;
            visuObject.Lines3D.Add(line);
        }

        /// <summary>
        /// Draw a crosswire exactly at the current position in the given color.
        /// </summary>
        /// <param name="point">the point where the crosswire visualization should be placed</param>
        /// <param name="color">the color of the line</param>
        /// <summary>Draws the 3D cross wire in the cursor's line color.</summary>
        protected void DrawCrosswire3D(Vector3 point)
        {
            DrawCrosswire3D(point, new Color4(LineColor));
        }

        protected void DrawCrosswire3D(Vector3 point, Color4 color)
        {
            if (visuObject == null || point == null)
            {
                return;
            }
            if (!FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.DrawCrosswire3D))
            {
                return;
            }
            ColoredLine3 line = new()
            {
                Color = color ?? DEFAULT_LINE_COLOR
            };
            line.Line.p1.CopyValuesFrom(point);
            // Three axis-aligned segments, each 0.2 long in world units, cross at point, for
            // example from x-0.1 to x+0.1. The size does not scale with zoom.
            line.Line.p1.x -= CROSSWIRE_3D_SIZE;
            line.Line.p2.CopyValuesFrom(point);
            line.Line.p2.x += CROSSWIRE_3D_SIZE;
            line.Endless = false;
            line.ParentNode = visuObject;
            visuObject.Lines3D.Add(line);


            line = new ColoredLine3
            {
                Color = color ?? DEFAULT_LINE_COLOR
            };
            line.Line.p1.CopyValuesFrom(point);
            line.Line.p1.y -= CROSSWIRE_3D_SIZE;
            line.Line.p2.CopyValuesFrom(point);
            line.Line.p2.y += CROSSWIRE_3D_SIZE;
            line.Endless = false;
            line.ParentNode = visuObject;
            visuObject.Lines3D.Add(line);

            line = new ColoredLine3
            {
                Color = color ?? DEFAULT_LINE_COLOR
            };
            line.Line.p1.CopyValuesFrom(point);
            line.Line.p1.z -= CROSSWIRE_3D_SIZE;
            line.Line.p2.CopyValuesFrom(point);
            line.Line.p2.z += CROSSWIRE_3D_SIZE;
            line.Endless = false;
            line.ParentNode = visuObject;
            visuObject.Lines3D.Add(line);
        }

        /// <summary>
        /// Draw a polygon in this exact position with the given color in 3D mode using CyVisu.
        /// </summary>
        /// <param name="poly">the polygon to be drawn</param>
        /// <param name="color">the color of the polygon</param>
        protected void DrawPolygon3D(Poly3 poly, Color4 color)
        {
            if (visuObject == null || poly == null)
            {
                return;
            }
            if (!FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.DrawCursor3D))
            {
                return;
            }
            DrawPolygon3Internally(poly, Vector3.unitZ, color);
        }

        /// <summary>Fills a polygon in the default cursor colour.</summary>
        protected void DrawPolygon3D(Poly3 poly, Vector3 planeNormal)
        {
            DrawPolygon3D(poly, planeNormal, null);
        }

        /// <summary>
        /// Draw a polygon in this exact position with the given color in 3D mode using CyVisu.
        /// </summary>
        /// <param name="poly">the polygon to be drawn</param>
        /// <param name="planeNormal">the normal of the plane in which the polygon lays</param>
        /// <param name="color">the color of the polygon</param>
        protected void DrawPolygon3D(Poly3 poly, Vector3 planeNormal, Color4 color)
        {
            if (visuObject == null || poly == null)
            {
                return;
            }
            if (!FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.DrawCursor3D))
            {
                return;
            }
            DrawPolygon3Internally(poly, planeNormal, color);
        }

        /// <summary>
        /// Draw a rectangle parallel with the planes defined by the three axis with dimension defined by 
        /// the FIRST point of this cursor and the given point.
        /// </summary>
        /// <param name="point">the opposite point of the first point to draw the rectangle</param>
        protected void DrawRectangle3D(Vector3 point)
        {
            // The rectangle needs the tool's first picked point, so nothing is drawn until a
            // ToolNPoints tool has at least one point.
            if (tool is not ToolNPoints toolNPoint || toolNPoint.Count < 1)
            {
                return;
            }
            if (!FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.DrawCursor3D))
            {
                return;
            }

            Poly3 poly = Poly3.CreateShapeRectangular(toolNPoint.Points[0], point);
            // A null color falls back to green in DrawLine3D.
            DrawPolygon3Internally(poly, Vector3.unitZ, null);
        }

        /// <summary>
        /// Draw a rectangle parallel to the given plane with dimension defined by the FIRST point of this 
        /// cursor and the given point.
        /// </summary>
        /// <param name="point">the opposite point of the first point to draw the rectangle</param>
        /// <param name="planeNormal">the normal of the plane in which the rectangle will be drawn</param>
        /// <returns>the polygon that was drawn</returns>
        protected Poly3 DrawRectangle3D(Vector3 point, Vector3 planeNormal)
        {
            if (tool is not ToolNPoints toolNPoint || toolNPoint.Count < 1)
            {
                return null;
            }
            if (!FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.DrawCursor3D))
            {
                return null;
            }

            // The vectors are copied so that building the shape cannot change the tool's stored
            // point or the caller's point.
            Poly3 poly = Poly3.CreateShapeRectangular(new Vector3(toolNPoint.Points[0]), new Vector3(point), planeNormal);
            DrawPolygon3Internally(poly, planeNormal, null);
            return poly;
        }

        /// <summary>
        /// Draw a box defined by its "min" and "max" points in the given color.
        /// </summary>
        /// <param name="bounds">the bounds of the box to be drawn</param>
        /// <param name="color">the color of the box</param>
        protected void DrawBounds3D(IBounds bounds, Color4 color)
        {
            DrawBounds3D(bounds, color, false, false, false);
        }

        /// <summary>
        /// Draw a box defined by its "min" and "max" points in the given color.
        /// </summary>
        /// <param name="bounds">the bounds of the box to be drawn</param>
        /// <param name="color">the color of the box</param>
        /// <param name="endless">the flag whether the line is endless or not</param>
        /// <param name="stayOnTop">the flag whether a line should stay on top of the traverser or at the position ordered by the visu traverser</param>
        /// <param name="selected">the flag whether a line is selected or not</param>
        protected void DrawBounds3D(IBounds bounds, Color4 color, bool endless, bool stayOnTop, bool selected)
        {
            if (visuObject == null || bounds == null)
            {
                return;
            }
            if (!FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.DrawCursor3D))
            {
                return;
            }

            // p1 to p4 form the max-z face and p5 to p8 the min-z face, in matching order. The
            // first eight lines draw the two face rims and the last four join matching corners,
            // giving the 12 box edges.
            Vector3 p1 = new(bounds.BoxMin.x, bounds.BoxMin.y, bounds.BoxMax.z);
            Vector3 p2 = new(bounds.BoxMin.x, bounds.BoxMax.y, bounds.BoxMax.z);
            Vector3 p3 = new(bounds.BoxMax.x, bounds.BoxMax.y, bounds.BoxMax.z);
            Vector3 p4 = new(bounds.BoxMax.x, bounds.BoxMin.y, bounds.BoxMax.z);

            Vector3 p5 = new(bounds.BoxMin.x, bounds.BoxMin.y, bounds.BoxMin.z);
            Vector3 p6 = new(bounds.BoxMin.x, bounds.BoxMax.y, bounds.BoxMin.z);
            Vector3 p7 = new(bounds.BoxMax.x, bounds.BoxMax.y, bounds.BoxMin.z);
            Vector3 p8 = new(bounds.BoxMax.x, bounds.BoxMin.y, bounds.BoxMin.z);

            DrawLine3D(p1, p2, color, endless, stayOnTop, selected);
            DrawLine3D(p2, p3, color, endless, stayOnTop, selected);
            DrawLine3D(p3, p4, color, endless, stayOnTop, selected);
            DrawLine3D(p4, p1, color, endless, stayOnTop, selected);
            DrawLine3D(p5, p6, color, endless, stayOnTop, selected);
            DrawLine3D(p6, p7, color, endless, stayOnTop, selected);
            DrawLine3D(p7, p8, color, endless, stayOnTop, selected);
            DrawLine3D(p8, p5, color, endless, stayOnTop, selected);
            DrawLine3D(p5, p1, color, endless, stayOnTop, selected);
            DrawLine3D(p6, p2, color, endless, stayOnTop, selected);
            DrawLine3D(p7, p3, color, endless, stayOnTop, selected);
            DrawLine3D(p8, p4, color, endless, stayOnTop, selected);
        }

        /// <summary>
        /// Draw a box defined by its "min" and "max" points in the given color.
        /// </summary>
        /// <param name="bounds">the bounds of the box to be drawn</param>
        /// <param name="color">the color of the box</param>
        /// <summary>Draws a bounding box in the cursor's line color.</summary>
        protected void DrawBoundingBox3D(IBounds bounds)
        {
            DrawBoundingBox3D(bounds, new Color4(LineColor));
        }

        protected void DrawBoundingBox3D(IBounds bounds, Color4 color)
        {
            if (visuObject == null || bounds == null)
            {
                return;
            }
            if (!FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.DrawCursor3D))
            {
                return;
            }

            Vector3 p1 = new(bounds.BoxMin.x, bounds.BoxMin.y, bounds.BoxMax.z);
            Vector3 p2 = new(bounds.BoxMin.x, bounds.BoxMax.y, bounds.BoxMax.z);
            Vector3 p3 = new(bounds.BoxMax.x, bounds.BoxMax.y, bounds.BoxMax.z);
            Vector3 p4 = new(bounds.BoxMax.x, bounds.BoxMin.y, bounds.BoxMax.z);
            Vector3 p5 = new(bounds.BoxMin.x, bounds.BoxMin.y, bounds.BoxMin.z);
            Vector3 p6 = new(bounds.BoxMin.x, bounds.BoxMax.y, bounds.BoxMin.z);
            Vector3 p7 = new(bounds.BoxMax.x, bounds.BoxMax.y, bounds.BoxMin.z);
            Vector3 p8 = new(bounds.BoxMax.x, bounds.BoxMin.y, bounds.BoxMin.z);

            // A single polygon is reused: it is filled, drawn and cleared for each face.
            // DrawPolygon3Internally copies it before offsetting when a normal is given, and
            // visuFaces receives that copy.
            Poly3 poly = new(4, true);

            // front
            poly.Points.Add(p1);
            poly.Points.Add(p2);
            poly.Points.Add(p3);
            poly.Points.Add(p4);
            DrawPolygon3D(poly, Vector3.unitZ, null);
            poly.Points.Clear();

            // bottom
            poly.Points.Add(p5);
            poly.Points.Add(p1);
            poly.Points.Add(p4);
            poly.Points.Add(p8);
            // The normals passed here only set the small offset direction that lifts each face off
            // coplanar geometry. They are not the true outward normals of each face.
            DrawPolygon3D(poly, Vector3.negativeUnitY, null);
            poly.Points.Clear();

            // right
            poly.Points.Add(p8);
            poly.Points.Add(p4);
            poly.Points.Add(p3);
            poly.Points.Add(p7);
            DrawPolygon3D(poly, Vector3.negativeUnitY, null);
            poly.Points.Clear();

            // top
            poly.Points.Add(p7);
            poly.Points.Add(p3);
            poly.Points.Add(p2);
            poly.Points.Add(p6);
            DrawPolygon3D(poly, Vector3.negativeUnitY, null);
            poly.Points.Clear();

            // left
            poly.Points.Add(p6);
            poly.Points.Add(p2);
            poly.Points.Add(p1);
            poly.Points.Add(p5);
            DrawPolygon3D(poly, Vector3.negativeUnitY, null);
            poly.Points.Clear();

            // back
            poly.Points.Add(p5);
            poly.Points.Add(p8);
            poly.Points.Add(p7);
            poly.Points.Add(p6);
            DrawPolygon3D(poly, Vector3.unitZ, null);
        }

        /// <summary>
        /// Draw the faces of the given solid, centered around the origin, in a real 3D environment.
        /// </summary>
        /// <param name="solid">the 3D solid to be drawn</param>
        /// <param name="color">the color of the solid faces</param>
        /// <summary>Draws a solid in the cursor's line color.</summary>
        protected void DrawSolid3D(Solid solid)
        {
            DrawSolid3D(solid, new Color4(LineColor));
        }

        protected void DrawSolid3D(Solid solid, Color4 color)
        {
            if (visuObject == null || solid == null)
            {
                return;
            }
            if (!FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.DrawCursor3D))
            {
                return;
            }

            // The faces are moved so the solid's bounding box is centered on the origin. Only the
            // outer contour of each face is drawn, so holes are not shown.
            Poly3ExList facesPolyList = solid.FacesPolys();
            BBox3 bBox3 = facesPolyList.GetBBox();
            facesPolyList.Translate(-bBox3.GetCenter());
            foreach (Poly3Ex faceCont in facesPolyList)
            {
                // Passing a null color goes to the two-argument overload, which offsets along +Z
                // and draws the edges in green.
                DrawPolygon3D(faceCont.Contours[0], (Color4)null);
            }
        }

        /// <summary>
        /// Draw a 3D polygon in 3D mode given by its Vertices in the argument in this exact point with
        /// the given "color", that can be null!, the filled faces (if not null) are used to draw the filled
        /// version of the same plane!
        /// </summary>
        /// <param name="poly">the current polygon to be drawn</param>
        /// <param name="planeNormal">the normal that is used to offset the poly</param>
        /// <param name="color">the color that is used</param>
        private void DrawPolygon3Internally(Poly3 poly, Vector3 planeNormal, Color4 color)
        {
            if (visuObject == null || poly == null)
            {
                return;
            }
            if (!FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.DrawCursor3D))
            {
                return;
            }

            // The offset along the plane normal, 0.001 world units, lifts the cursor off coplanar
            // model faces so depth testing does not hide it. The copy keeps the caller's polygon
            // unchanged.
            Poly3 offsetPoly = poly;
            if (planeNormal != null)
            {
                offsetPoly = new Poly3(poly);
                offsetPoly.Translate(OFFSET_EPSILON * planeNormal);
            }
            Line3List polyEdgeList = offsetPoly.GetEdges();
            foreach (Line3 line in polyEdgeList)
            {
                DrawLine3D(line.p1, line.p2, color);
            }

            // Only closed polygons with at least three points become filled faces. Open polylines
            // get edge lines only.
            if (poly.Closed && offsetPoly.Points.Count > 2)
            {
                if (visuFaces != null && FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.FillFaces3D))
                {
                    visuFaces.AddPolygon(offsetPoly);
                }
            }
        }

        /// <summary>
        /// Get/Set the tool attached to this Cursor
        /// </summary>
        public virtual Tool Tool
        {
            get
            {
                return tool;
            }
            set
            {
                tool = value;
            }
        }

        /// <summary>
        /// Get/Set the 3D visualization object for this cursor!
        /// </summary>
        public virtual ISceneNode Cursor3D
        {
            get
            {
                return visuObject;
            }
            set
            {
                // Assigning a new node disposes the old one. The lock of the cursor's own node
                // (CreateDefaultCursor3D, the one with visuFaces) is cleared first, as in Dispose;
                // a node a tool assigned keeps its owner's lock.
                if (visuObject != null && visuObject != value)
                {
                    // release memory and dat stuff from the last cursor to avoid memory leaks!
                    if (visuFaces != null)
                    {
                        visuObject.LockDispose = false;
                        visuFaces = null;
                    }
                    SceneManager.DisposeSceneNode(visuObject);
                }
                visuObject = value;
            }
        }

        /// <summary>
        /// Get/Set the DrawOldCursor flag
        /// </summary>
        public virtual bool DrawOldCursor
        {
            get
            {
                return drawOldCursor;
            }
            set
            {
                drawOldCursor = value;
            }
        }

        /// <summary>
        /// Get/Set the LineColor member
        /// </summary>
        public virtual Color LineColor
        {
            get
            {
                return lineColor;
            }
            set
            {
                lineColor = value;
            }
        }

        /// <summary>
        /// Draw the cursor at the given point in the world coordinate system.
        /// </summary>
        /// <param name="graphics">the graphics where the cursor should be drawn in</param>
        /// <param name="point">the point where this cursor should be placed at</param>
        public virtual void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            if (lines3D.Count > 0)
            {
                // ToggleOffset moves the drawn cursor away from the pointer position by the tool's
                // current toggle offset.
                DrawLines3D(graphics, viewMap, point + tool.ToggleOffset);
            }
        }

        /// <summary>
        /// Draw the cursor of a snap action/object.
        /// </summary>
        /// <param name="graphics">the graphics where the cursor should be drawn in</param>
        /// <param name="viewMap">the viewmap that should be used for drawing the cursor</param>
        /// <param name="point">the point where the cursor should be placed at</param>
        public virtual void DrawSnap(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            // Snap markers need snap info from the tool. Without it, only an old marker is erased.
            if (tool.SnapInfo == null && !drawOldCursor)
            {
                return;
            }
            // Both markers are drawn at the current point, so erasing by XOR only works if the
            // point has not changed since the marker was drawn.
            Point dcPoint = viewMap.WCtoDC(point);

            // Only the snap belonging to this view map is drawn. The first entry's type chooses
            // the marker. Drawing a new marker records it on the view map, and erasing the old
            // marker (drawOldCursor) clears that record.
            if (!drawOldCursor && tool.SnapInfo != null && tool.SnapInfo.ViewMap == viewMap)
            {
                SnapInfo snapInfo = tool.SnapInfo;
                if (snapInfo != null && snapInfo.Count > 0)
                {
                    if (snapInfo[0].Type == SnapData.SnapType.Intersection)
                    {
                        DrawSnapIntersection(graphics, dcPoint);
                    }
                    else if (snapInfo[0].Type == SnapData.SnapType.Line)
                    {
                        DrawSnapLine(graphics, dcPoint);
                    }
                    else if (snapInfo[0].Type == SnapData.SnapType.Point)
                    {
                        DrawSnapPoint(graphics, dcPoint);
                    }
                }

                viewMap.CursorSnapInfo = snapInfo;
            }
            else if (drawOldCursor && tool.LastSnapInfo != null && tool.LastSnapInfo.ViewMap == viewMap)
            {
                SnapInfo lastSnapInfo = tool.LastSnapInfo;
                if (lastSnapInfo != null && lastSnapInfo.Count > 0)
                {
                    if (lastSnapInfo[0].Type == SnapData.SnapType.Intersection)
                    {
                        DrawSnapIntersection(graphics, dcPoint);
                    }
                    else if (lastSnapInfo[0].Type == SnapData.SnapType.Line)
                    {
                        DrawSnapLine(graphics, dcPoint);
                    }
                    else if (lastSnapInfo[0].Type == SnapData.SnapType.Point)
                    {
                        DrawSnapPoint(graphics, dcPoint);
                    }
                }

                viewMap.CursorSnapInfo = null;
            }
        }

        /// <summary>
        /// Draw the cursor at the given point in the world coordinate system using the 3D visualization from cyVisu.
        /// </summary>
        /// <param name="viewMap">the viewmap to draw the cursor</param>
        /// <param name="point">the point where this cursor should be placed at</param>
        public virtual void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            if (visuObject == null)
            {
                return;
            }

            ViewMap3D myViewMap = viewMap as ViewMap3D;
            if (myViewMap != null)
            {
                // The node is moved up by half its world height, so a box centered on its origin
                // rests on the picked point rather than cutting through it.
                IBounds bounds = visuObject.WorldBounds;
                Vector3 pointOnFloor = new(point);
                if (!bounds.Empty)
                {
                    pointOnFloor.z += 0.5 * bounds.BoxHeight;
                }
                pointOnFloor += tool.ToggleOffset;
                // MoveBy takes a relative offset, so the current world position is subtracted to
                // place the node at an absolute position.
                visuObject.TransformControl.MoveBy(pointOnFloor - visuObject.GetWorldPosition());
                myViewMap.AddVisuObject(visuObject);
            }
        }

        /// <summary>
        /// Remove the cursor from the given viewMap giving the point.
        /// </summary>
        /// <param name="viewMap">the 3D viewmap to remove the object from</param>
        public virtual void Clear3D(IViewMapGeo viewMap)
        {
            if (visuObject == null)
            {
                return;
            }

            ViewMap3D myViewMap = viewMap as ViewMap3D;
            if (myViewMap != null)
            {
                myViewMap.RemoveVisuObject(visuObject, true);
            }
        }

        /// <summary>
        /// Draw a snap cursor lien in the given graphics and dc Point 
        /// </summary>
        /// <param name="graphics">the graphics where to draw</param>
        /// <param name="dcPoint">the current point in DC coordinates</param>        
        public virtual void DrawSnapLine(Graphics graphics, Point dcPoint)
        {
            using GdiXorDrawing drawing = new(graphics, 1, GdiXorDrawing.RGB(0, 0, 255));
            // This draws a hollow 10-pixel circle around the point, hollow because of the null
            // brush.
            drawing.DrawEllipse(new Point(dcPoint.X - 5, dcPoint.Y - 5), new Point(dcPoint.X + 5, dcPoint.Y + 5));
        }

        /// <summary>
        /// Draw a snap cursor crossing in the given graphics and dc Point
        /// </summary>
        /// <param name="graphics">the graphics where to draw</param>
        /// <param name="dcPoint">the current point in DC coordinates</param>        
        public virtual void DrawSnapIntersection(Graphics graphics, Point dcPoint)
        {
            using GdiXorDrawing drawing = new(graphics, 1, GdiXorDrawing.RGB(255, 0, 0));
            // The end points are offset by -4 and +5 because LineTo leaves out its last pixel, so
            // each diagonal ends up symmetric around dcPoint.
            drawing.DrawLine(new Point(dcPoint.X - 4, dcPoint.Y - 4), new Point(dcPoint.X + 5, dcPoint.Y + 5));
            drawing.DrawLine(new Point(dcPoint.X - 4, dcPoint.Y + 4), new Point(dcPoint.X + 5, dcPoint.Y - 5));
        }

        /// <summary>
        /// Draw a snap cursor on a end point in the given graphics and dc Point
        /// </summary>
        /// <param name="graphics">the graphics where to draw</param>
        /// <param name="dcPoint">the current point in DC coordinates</param>
        public virtual void DrawSnapPoint(Graphics graphics, Point dcPoint)
        {
            using (GdiXorDrawing drawing = new(graphics, 1, GdiXorDrawing.RGB(0, 0, 255)))
            {
                drawing.DrawLine(new Point(dcPoint.X - 4, dcPoint.Y - 4), new Point(dcPoint.X + 5, dcPoint.Y + 5));
                drawing.DrawLine(new Point(dcPoint.X - 4, dcPoint.Y + 4), new Point(dcPoint.X + 5, dcPoint.Y - 5));
            }

            // Flush makes the queued managed drawing finish before control returns.
            graphics.Flush();
        }

        /// <summary>
        /// Draw the cursor on the screen, thus replacing the previous cursor (the previous cursor will be deleted)
        /// </summary>
        /// <param name="graphics">the graphics where the cursor should be drawn in</param>
        /// <param name="viewMap">the viewmap that should be used for drawing the cursor</param>
        public virtual void Replace(Graphics graphics, IViewMapGeo viewMap)
        {
            // In 3D, the old cursor is taken out of the scene and placed again. In 2D, the view is
            // repainted to wipe out the XOR marks, and then the cursor is drawn fresh, so
            // drawOldCursor is false there.
            if (viewMap is ViewMap3D)
            {
                drawOldCursor = true;
                Clear3D(viewMap);
                drawOldCursor = false;

                if (tool != null)
                {
                    tool.ModifyCursorOnReplace(viewMap);
                    // The cursor is placed again only when a tool is attached.
                    Draw3D(viewMap, tool.CurrentPoint);
                }
            }
            else
            {
                ViewMap2D myViewMap = viewMap as ViewMap2D;
                if (myViewMap != null)
                {
                    myViewMap.Repaint(graphics);
                }
                drawOldCursor = false;

                if (tool != null)
                {
                    tool.ModifyCursorOnReplace(viewMap);
                    Draw(graphics, viewMap, tool.CurrentPoint);
                    DrawSnap(graphics, viewMap, tool.CurrentPoint);
                }
            }
        }

        /// <summary>
        /// Clear the 3D lines and the face geometry of the cursor visualization.
        /// </summary>        
        public virtual void ClearCursor3D()
        {
            if (visuObject != null)
            {
                visuObject.Lines3D.Clear();
            }

            if (visuFaces != null)
            {
                visuFaces.ClearGeometry();
            }
        }

        /// <summary>
        /// Clear the lines3D object
        /// </summary>
        public virtual void Lines3DClear()
        {
            lines3D.Clear();
        }

        /// <summary>
        /// Add the given line3 object to the lineslist member!
        /// </summary>
        /// <param name="line">the line to be added</param>
        public virtual void Lines3DAddLine(Line3 line)
        {
            lines3D.Add(line);
        }

        /// <summary>
        /// Add the given Line3List to the current lines3D collection
        /// </summary>
        /// <param name="lines">the line list to be added</param>
        public virtual void Lines3DAddLines(Line3List lines)
        {
            lines3D.AddRange(lines);
        }

        /// <summary>
        /// Add the edges of the given poly3 to the current 3D lines collection!
        /// </summary>
        /// <param name="poly">tzheHe pol to get the edges from</param>
        public virtual void Lines3DAddPoly(Poly3 poly)
        {
            for (int i = 0; i < poly.EdgeCount; i++)
            {
                lines3D.Add(poly.GetEdge(i));
            }
        }

        /// <summary>
        /// Add the edges of the given poly3 to the current 3D lines collection!
        /// </summary>
        /// <param name="poly">tzheHe pol to get the edges from</param>
        public virtual void Lines3DAddPoly(Poly3Ex poly)
        {
            foreach (Poly3 contour in poly.Contours)
            {
                Lines3DAddPoly(contour);
            }
        }

        /// <summary>
        /// Add the edges of all contained poly3 objects to the current 3D lines collection!
        /// </summary>
        /// <param name="polyList">the current poly list to get the edges from </param>
        public virtual void Lines3DAddPolys(Poly3List polyList)
        {
            foreach (Poly3 poly in polyList)
            {
                Lines3DAddPoly(poly);
            }
        }

        /// <summary>
        /// Add the edges of all contained poly3 objects to the current 3D lines collection!
        /// </summary>
        /// <param name="polyList">the current poly list to get the edges from </param>
        public virtual void Lines3DAddPolys(Poly3ExList polyList)
        {
            foreach (Poly3Ex poly in polyList)
            {
                Lines3DAddPoly(poly);
            }
        }

        /// <summary>
        /// Draw the 3D shape cursor (the lines3D) at the given point in the given viewmap
        /// </summary>
        /// <param name="graphics">the graphics object used for drawing</param>
        /// <param name="viewMap">the viewmap to draw this cursor in</param>
        /// <param name="point">the world coordinates where the cursor should be placed and drawn in world coordinates</param>
        public virtual void DrawLines3D(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            // pixelLines is rebuilt from lines3D on every call, merging collinear overlaps just as
            // DrawViewManLines2D does. Overlapping segments would cancel out under XOR.
            pixelLines.Clear();
            foreach (Line3 worldLine in lines3D)
            {
                Point dcPoint1 = viewMap.WCtoDC(worldLine.p1);
                Point dcPoint2 = viewMap.WCtoDC(worldLine.p2);
                if (dcPoint1 == dcPoint2)
                {
                    continue;
                }
                LinePix linePix = new(dcPoint1, dcPoint2);
                foreach (LinePix innerLine in pixelLines)
                {
                    if (innerLine.Contains(dcPoint1) && innerLine.Contains(dcPoint2))
                    {
                        double indicator1 = innerLine.SectionIndicator(dcPoint1);
                        double indicator2 = innerLine.SectionIndicator(dcPoint2);
                        if (indicator1 < indicator2)
                        {
                            if (indicator2 < -1e-05 || 1.00001 < indicator1)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (indicator1 < -1e-05 || 1.00001 < indicator2)
                            {
                                continue;
                            }
                        }

                        if (indicator1 < 0)
                        {
                            innerLine.p2 = dcPoint1;
                        }
                        else if (indicator1 > 1)
                        {
                            innerLine.p1 = dcPoint1;
                        }

                        if (indicator2 < 0)
                        {
                            innerLine.p2 = dcPoint2;
                        }
                        else if (indicator2 > 1)
                        {
                            innerLine.p1 = dcPoint2;
                        }

                        linePix = null;
                        break;
                    }
                }

                if (linePix != null)
                {
                    pixelLines.Add(linePix);
                }
            }

            using (GdiXorDrawing drawing = new(graphics, lineWidth, lineColor))
            {
                try
                {
                    // Lines are mapped relative to the world origin and then shifted by the pixel
                    // offset of point, so lines3D is expected to be defined around the origin.
                    Point deltaPosition = viewMap.WCtoDC(point) - new Size(viewMap.WCtoDC(new Vector3(0d, 0d, 0d)));
                    foreach (LinePix innerLine in pixelLines)
                    {
                        Point pixelPoint1 = innerLine.p1 + new Size(deltaPosition);
                        Point pixelPoint2 = innerLine.p2 + new Size(deltaPosition);
                        drawing.DrawLine(pixelPoint1, pixelPoint2);
                    }
                }
                finally
                {
                    drawing.Dispose();
                }
            }
        }

        /// <summary>
        /// Set the statusbar text to be empty!
        /// </summary>
        public virtual void ClearStatusbarText()
        {
            Application.StatusbarText = "";
        }

        /// <summary>
        /// Draw the "no way" cursor - the traditional cross with a circle that means: NOT ALLOWED!
        /// </summary>
        /// <param name="graphics">the graphics where the cursor should be drawn in</param>
        /// <param name="viewMap">the viewmap used to place the cursor</param>
        /// <param name="point">the point where the cursor should be drawn at in world coordinates</param>
        public static void DrawNotAllowedCursor(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            if (graphics == null || viewMap == null || point == null || s_bmpNotAllowed == null)
            {
                return;
            }

            // The bitmap is centered on the point using integer halves. For example, a 32×32 image
            // is drawn 16 pixels up and to the left.
            Point dcPos = viewMap.WCtoDC(point);
            dcPos.X -= s_bmpNotAllowed.Width / 2;
            dcPos.Y -= s_bmpNotAllowed.Height / 2;
            graphics.DrawImageUnscaled(s_bmpNotAllowed, dcPos);
        }

        /// <summary>
        /// The following is a collection of GDI functions that helps us drawing on the screen and, 
        /// departing from WM_PAINT message events.
        /// </summary>
        [NotObfuscate]
        protected sealed class GdiXorDrawing : IDisposable
        {
            /// <summary>
            /// Stock object index of the null (hollow) brush.
            /// </summary>
            private const int NULL_BRUSH = 5;
            /// <summary>
            /// Transparent background mode.
            /// </summary>
            private const int TRANSPARENT = 1;
            /// <summary>
            /// XOR pen mix mode.
            /// </summary>
            private const int R2_XORPEN = 7;

            #region Native methods
            [DllImport("gdi32.dll", EntryPoint = "SelectClipRgn")]
            private static extern int SelectClipRgn(IntPtr hdc, IntPtr hrgn);
            [DllImport("gdi32.dll", EntryPoint = "SetViewportOrgEx")]
            private static extern bool SetViewportOrgEx(IntPtr hdc, int x, int y, IntPtr lpPoint);
            [DllImport("gdi32.dll", EntryPoint = "CreatePen")]
            private static extern IntPtr CreatePen(PenStyles fnPenStyle, int nWidth, int crColor);
            [DllImport("gdi32.dll", EntryPoint = "CreateSolidBrush")]
            private static extern IntPtr CreateSolidBrush(int crColor);
            [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
            private static extern bool DeleteObject(IntPtr hObject);
            [DllImport("gdi32.dll", EntryPoint = "SelectObject")]
            private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);
            [DllImport("gdi32.dll", EntryPoint = "Rectangle")]
            private static extern void Rectangle(IntPtr hdc, int left, int top, int right, int bottom);
            [DllImport("gdi32.dll", EntryPoint = "Ellipse")]
            private static extern void Ellipse(IntPtr hdc, int left, int top, int right, int bottom);
            [DllImport("gdi32.dll", EntryPoint = "Arc")]
            private static extern void Arc(IntPtr hdc, int left, int top, int right, int bottom, int xStart, int yStart, int xEnd, int yEnd);
            [DllImport("gdi32.dll", EntryPoint = "GetStockObject")]
            private static extern IntPtr GetStockObject(int fnObject);
            [DllImport("gdi32.dll", EntryPoint = "MoveToEx")]
            private static extern bool MoveToEx(IntPtr hdc, int x, int y, IntPtr lpPoint);
            [DllImport("gdi32.dll", EntryPoint = "LineTo")]
            private static extern bool LineTo(IntPtr hdc, int x, int y);
            [DllImport("gdi32.dll", EntryPoint = "BeginPath")]
            private static extern bool BeginPath(IntPtr hdc);
            [DllImport("gdi32.dll", EntryPoint = "EndPath")]
            private static extern bool EndPath(IntPtr hdc);
            [DllImport("gdi32.dll", EntryPoint = "FillPath")]
            private static extern bool FillPath(IntPtr hdc);
            [DllImport("gdi32.dll", EntryPoint = "SaveDC")]
            private static extern int SaveDC(IntPtr hdc);
            [DllImport("gdi32.dll", EntryPoint = "RestoreDC")]
            private static extern bool RestoreDC(IntPtr hdc, int nSavedDC);
            [DllImport("gdi32.dll", EntryPoint = "SetBkMode")]
            private static extern int SetBkMode(IntPtr hdc, int iBkMode);
            [DllImport("gdi32.dll", EntryPoint = "SetROP2")]
            private static extern int SetROP2(IntPtr hdc, int fnDrawMode);

            /// <summary>
            /// GDI pen styles.
            /// </summary>
            private enum PenStyles : int
            {
                PS_SOLID = 0,
                PS_DASH = 1,
                PS_DOT = 2,
                PS_DASHDOT = 3,
                PS_DASHDOTDOT = 4,
            }
            #endregion Native methods

            #region Public Operations
            #region Init and Clean up
            /// <summary>
            /// Use this constructor to choose the default color and pen width.
            /// </summary>
            /// <param name="graphics">the graphics where to draw the shapes in</param>
            [NotObfuscate]
            public GdiXorDrawing(Graphics graphics) : this(graphics, 1, 0x000000)
            {
            }

            /// <summary>
            /// Use this constructor to choose your very own pen specifications.
            /// </summary>
            /// <param name="graphics">the graphics where to draw the shapes in</param>
            /// <param name="penWidth">the pen width to draw with</param>
            /// <param name="penColor">the color to draw iwth</param>
            [NotObfuscate]
            public GdiXorDrawing(Graphics graphics, int penWidth, Color penColor)
                : this(graphics, penWidth, RGB(penColor.R, penColor.G, penColor.B))
            {
            }

            /// <summary>
            /// Manege to use this constructor basiclly only you REALLY need to!</summary>
            /// <param name="graphics">the graphics where to draw the shapes in</param>
            /// <param name="penWidth">the pen width to draw with</param>
            /// <param name="penColorRGB">the color to draw iwth</param>
            [NotObfuscate]
            public GdiXorDrawing(Graphics graphics, int penWidth, int penColorRGB)
            {
                // Throws before any GDI state is touched, so on failure there are no handles to
                // release.
                if (graphics == null)
                {
                    throw new BaseArgumentNullException("graphics");
                }

                m_graphics = graphics;
                using Region clip = graphics.Clip;
                if (clip != null)
                {
                    // GetHrgn returns a new region handle that this instance owns, and Dispose
                    // deletes it. When no clip is set the field stays zero and the DC keeps its
                    // own clipping.
                    m_hClipRgn = clip.GetHrgn(graphics);
                }

                // The Graphics translation is read before GetHdc, because the Graphics object
                // cannot be used while the HDC is checked out. Only the offset is carried over, so
                // rotation or scaling on the Graphics has no effect on the native drawing.
                int originX = (int)graphics.Transform.OffsetX;
                int originY = (int)graphics.Transform.OffsetY;
                // Between GetHdc and ReleaseHdc in Dispose, the Graphics object must not be used
                // for drawing. Callers therefore wrap this type in a using block, which is why
                // Dispose must run before the Graphics draws again.
                m_hDC = graphics.GetHdc();
                if (m_hClipRgn != IntPtr.Zero)
                {
                    SelectClipRgn(m_hDC, m_hClipRgn);
                }
                if (originX != 0 || originY != 0)
                {
                    // This moves the native origin to match the Graphics translation, so device
                    // coordinates handed to DrawLine land where managed drawing would put them.
                    // For example, a transform offset of (20, 30) moves point (0, 0) to pixel (20,
                    // 30).
                    SetViewportOrgEx(m_hDC, originX, originY, IntPtr.Zero);
                }

                // the only thing of interest here!
                m_iOldRop2 = SetROP2(m_hDC, R2_XORPEN);
                // if you don't particulary need a pencil, choose any other changing hDC properties
                m_hdPen = CreatePen(PenStyles.PS_SOLID, penWidth, penColorRGB);
                // The previous pen is kept so Dispose can put it back before the created pen is
                // deleted.
                m_hOldPen = SelectObject(m_hDC, m_hdPen);

                // stock new brush in a handler
                m_hNewBrush = GetStockObject(NULL_BRUSH);
                m_hOldBrush = SelectObject(m_hDC, m_hNewBrush);

                // stock new font in a hanlder
                Gdi32Api.LOGFONT newFont = new();
                // A zero-filled LOGFONT gives the default font. It is selected so that Dispose can
                // always restore and delete a font, whichever constructor was used.
                m_hNewFont = Gdi32Api.CreateFontIndirect(ref newFont);
                m_hOldFont = SelectObject(m_hDC, m_hNewFont);
            }
            private readonly Graphics m_graphics;
            private IntPtr m_hdPen;
            private IntPtr m_hDC;
            private IntPtr m_hNewFont;
            private IntPtr m_hOldFont;
            private IntPtr m_hOldPen;
            private IntPtr m_hNewBrush;
            private IntPtr m_hOldBrush;
            private readonly IntPtr m_hClipRgn;
            private int m_iOldRop2;

            /// <summary>
            /// Contructor to be used manegeable only when you REALLY need it!!!
            /// </summary>
            /// <param name="graphics">the graphics where to draw the shapes in</param>
            /// <param name="logFont">the LOGFONT for this instance</param>
            [NotObfuscate]
            public GdiXorDrawing(Graphics graphics, Gdi32Api.LOGFONT logFont)
            {
                if (graphics == null)
                {
                    throw new BaseArgumentNullException("graphics");
                }

                m_graphics = graphics;
                // This constructor sets no clip region and no viewport origin, so it draws in raw
                // device coordinates whatever transform the Graphics has. m_hClipRgn stays zero.
                m_hDC = graphics.GetHdc();
                m_hdPen = CreatePen(PenStyles.PS_SOLID, 1, 0x000000);
                m_hOldPen = SelectObject(m_hDC, m_hdPen);

                // stock new brush in a hanlder
                m_hNewBrush = GetStockObject(NULL_BRUSH);
                m_hOldBrush = SelectObject(m_hDC, m_hNewBrush);

                // create a new font for this instance
                m_hNewFont = Gdi32Api.CreateFontIndirect(ref logFont);
                m_hOldFont = SelectObject(m_hDC, m_hNewFont);
            }

            /// <summary>
            /// Finalizer - releases the GDI handles.
            /// </summary>        
            ~GdiXorDrawing()
            {
                Dispose(false);
            }

            /// <summary>
            /// Clean up Dispose - Private one!
            /// </summary>
            /// <param name="disposing">wehther to dispose or not</param>        
            /// <since>v4.0.0.8</since>
            private void Dispose(bool disposing)
            {
                // Runs once: the first call releases the handles and later calls only set the flag
                // again. The old pen, font and brush go back into the DC before the new ones are
                // deleted, because GDI does not delete an object while it is selected into a DC.
                if (!m_disposed)
                {
                    // put back the old pen, brush, and font
                    SelectObject(m_hDC, m_hOldPen);
                    DeleteObject(m_hdPen);

                    SelectObject(m_hDC, m_hOldFont);
                    DeleteObject(m_hNewFont);

                    // and, finally, put back the old brush
                    SelectObject(m_hDC, m_hOldBrush);
                    DeleteObject(m_hNewBrush);

                    if (m_iOldRop2 != 0)
                    {
                        SetROP2(m_hDC, m_iOldRop2);
                    }

                    // clip cleanup
                    DeleteObject(m_hClipRgn);

                    // clean up the mess
                    m_graphics.ReleaseHdc(m_hDC);
                    // Zeroing the handles makes any later GDI call through this instance act on a
                    // null handle instead of on a handle that may already be reused.
                    m_hDC = IntPtr.Zero;
                    m_hdPen = IntPtr.Zero;
                    m_hOldPen = IntPtr.Zero;
                    m_hNewFont = IntPtr.Zero;
                    m_hOldFont = IntPtr.Zero;
                    m_hOldBrush = IntPtr.Zero;
                    m_hNewBrush = IntPtr.Zero;
                }
                m_disposed = true;
            }

            /// <summary>
            /// Public Dispose - clean up
            /// </summary>        
            public void Dispose()
            {
                Dispose(true);
                // Once Dispose has run, the finalizer is not needed, so it is suppressed to keep
                // it from running again.
                GC.SuppressFinalize(this);
            }
            private bool m_disposed;
            #endregion Init and clean up

            #region Draw primitives and movement directives
            /// <summary>
            /// This method draws any line you want to
            /// </summary>
            /// <param name="startPoint">polyline start point</param>
            /// <param name="endPoint">polyline end point</param>
            [NotObfuscate]
            public void DrawLine(Point startPoint, Point endPoint)
            {
                // do the moving
                MoveToEx(m_hDC, startPoint.X, startPoint.Y, IntPtr.Zero);
                // do the magic
                LineTo(m_hDC, endPoint.X, endPoint.Y);
            }

            /// <summary>
            /// This method draws any rectengular shapes you want to
            /// </summary>
            /// <param name="topLeft">the top-left point</param>
            /// <param name="bottomRight">the bottom-right point</param>
            [NotObfuscate]
            public void DrawRectangle(Point topLeft, Point bottomRight)
            {
                // do the magic!
                Rectangle(m_hDC, topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
            }

            /// <summary>
            /// Use this method to draw an arc
            /// </summary>
            /// <param name="topLeft">the top-left point</param>
            /// <param name="bottomRight">the bottom-right point</param>
            /// <param name="startPoint">arc start point</param>
            /// <param name="endPoint"> are end point</param>
            [NotObfuscate]
            public void DrawArc(Point topLeft, Point bottomRight, Point startPoint, Point endPoint)
            {
                // do the magic!
                Arc(m_hDC, topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y, startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);
            }

            /// <summary>
            /// Method to draw ellipses!!
            /// </summary>
            /// <param name="topLeft">the top-left point</param>
            /// <param name="bottomRight">the bottom-right point</param>
            [NotObfuscate]
            public void DrawEllipse(Point topLeft, Point bottomRight)
            {
                // do the magic :-)
                Ellipse(m_hDC, topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
            }

            /// <summary>
            /// Use it to a draw string of text!
            /// </summary>
            /// <param name="pos">the position</param>
            /// <param name="text">the text content</param>
            [NotObfuscate]
            public void DrawText(Point pos, string text)
            {
                // first save the current device context
                int iSaveDC = SaveDC(m_hDC);
                // then set a transparent background mode
                int iOldColor = SetBkMode(m_hDC, TRANSPARENT);
                // begin a new path
                BeginPath(m_hDC);
                // the text
                Gdi32Api.TextOut(m_hDC, pos.X, pos.Y, text, text.Length);
                // and end the path			
                EndPath(m_hDC);

                // backup anyway the old brush and stock one in a virtual object done handler		
                IntPtr hOldBrush = SelectObject(m_hDC, CreateSolidBrush(RGB(0x00, 0x00, 0x00)));
                // fill the path
                FillPath(m_hDC);
                // restore background mode
                SetBkMode(m_hDC, iOldColor);
                // restore brush
                DeleteObject(SelectObject(m_hDC, hOldBrush));
                // restore saved dc
                RestoreDC(m_hDC, iSaveDC);
            }
            #endregion Draw primitives and movement directives

            #region Helper methods
            /// <summary>
            /// Since Windows COLORDEF format is different from .NET format use this method to alter colors!
            /// </summary>
            /// <param name="R">the red component</param>
            /// <param name="G">the green component</param>
            /// <param name="B">teh blue component</param>
            [NotObfuscate]
            public static int RGB(int R, int G, int B)
            {
                // make it for once at all
                return R | (G << 8) | (B << 16);
            }

            /// <summary>
            /// Use this method to align text horizontally and vertical to given coordinates
            /// </summary>
            /// <param name="wFlags">orientation: TA_TOP/TA_BOTTOM and TA_CENTER/TA_LEFT/TA_RIGHT</param>        
            [NotObfuscate]
            public void TextAlign(int wFlags)
            {
                // "hook" it up onto the desired position!
                Gdi32Api.SetTextAlign(m_hDC, wFlags);
            }
            #endregion Helper methods
            #endregion Public Operations
        }
    }
}
