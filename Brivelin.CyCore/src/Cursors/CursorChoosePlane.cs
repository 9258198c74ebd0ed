/*
 * Draws a plane-choosing cursor. In 2D views it adds a pair of small axis arrows and, in top
 * views, a drop-level label; in 3D views it highlights the triangles of the first usable snapped
 * object. The constructor builds the arrow segments and a label font once, and Dispose releases
 * that font. Draw first lets the base cursor render, then adds its extras only on the tool's
 * current view map. Draw3D rebuilds the lines and face geometry of the reused visual object on
 * every call before passing it to the 3D view.
 */
using System;
using System.Drawing;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Cursors
{
    public class CursorChoosePlane : Cursor
    {
        /// <summary>
        /// Filled once by the constructor through CreateViewManCursorLines and handed to
        /// DrawViewManLines2D on every 2D draw.
        /// </summary>
        protected readonly Line2List viewManCursorLines = new Line2List(6);
        private readonly Font drawFont;
        /// <summary>
        /// Set after the first pass through Dispose, so the font is released at most once even if
        /// Dispose runs again.
        /// </summary>
        private bool disposed;

        public CursorChoosePlane(Tool tool)
            : base(tool)
        {
            lineColor = Color.Red;
            lineWidth = 1;
            drawFont = new Font("Arial", 12.0f);
            CreateViewManCursorLines();
            CreateDefaultCursor3D();
        }
        /// <summary>
        /// The font is disposed only on explicit disposal. base.Dispose sits in finally so the base
        /// class still cleans up if disposing the font throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        if (drawFont != null)
                        {
                            drawFont.Dispose();
                        }
                    }
                    this.disposed = true;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            base.Draw(graphics, viewMap, point);
            // The extras belong only to the view the tool is working in; other views keep just the
            // base cursor drawn above.
            if (!object.ReferenceEquals(viewMap, tool.CurrentViewMap))
            {
                return;
            }
            ViewMap2D vm2d = viewMap as ViewMap2D;
            if (vm2d != null)
            {
                // For section views the point is offset by what Ve returns for the 2D zero vector
                // before the arrows are drawn. In every other 2D view tP stays null and the point
                // passes unchanged.
                Vector3 tP = null;
                if (vm2d.ViewMan is ViewManSection)
                {
                    tP = vm2d.Ve(Vector2.zeroVector);
                }
                DrawViewManLines2D(graphics, viewMap, tP != null ? point - tP : point, viewManCursorLines);

                if (vm2d.ViewMan is ViewManTopView)
                {
                    double z = vm2d.ActiveFoil.GetDropLevel(point.x, point.y);
                    Vector2 viewManPoint = vm2d.VD(point);
                    // The length unit is found by casting UnitType.Length to an index into the
                    // units array; a null entry switches to the plain fallback format below.
                    Unit unit = Application.Settings.Unit.Units[(int)UnitType.Length];
                    // Sign prefix: a near-zero level gets '±' and a positive one gets '+'. A
                    // negative level gets no prefix here.
                    String s = "";
                    if (Util.NearZero(z))
                    {
                        s += '±';
                    }
                    else if (0.0 < z)
                    {
                        s += '+';
                    }
                    if (unit != null)
                    {
                        s += unit.FormatValue(z, true);
                    }
                    else
                    {
                        // Fallback with three decimals and "m": z = 1.5 gives "+1.500 m", and z =
                        // -0.25 gives "-0.250 m".
                        s += String.Format("{0:F3} {1}",
                            z, "m");
                    }

                    // The label is placed 4 pixels right of and 28 pixels above the position
                    // ViewManCtoDC returns, because GDI Y grows downward.
                    Point PtDC = vm2d.ViewManCtoDC(viewManPoint);
                    PtDC.X += 4;
                    PtDC.Y -= 28;
                    graphics.DrawString(s, drawFont, Brushes.Red, PtDC.X, PtDC.Y);
                }
            }
        }
        /// <summary>
        /// Draws only in a 3D view and only when a visual object exists; otherwise it returns
        /// without touching the scene.
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            ViewMap3D vm3d = viewMap as ViewMap3D;
            if (vm3d == null)
            {
                return;
            }
            if (visuObject == null)
            {
                return;
            }

            // The same visual object is reused on each call, so its lines are cleared first to
            // stop earlier crosswires from piling up.
            visuObject.Lines3D.Clear();
            DrawCrosswire3D(point, null);
            DrawSnapObjectPlane3D();
            vm3d.AddVisuObject(visuObject);
        }

        /// <summary>
        /// Two arrows of length 0.8 start at the origin, one along +Y and one along +X. Each has
        /// two barbs running from the tip back to 0.6 along the axis and ±0.1 to the side.
        /// </summary>
        protected void CreateViewManCursorLines()
        {
            viewManCursorLines.Clear();
            viewManCursorLines.Add(new Line2(0.0, 0.0, 0.0, 0.8));
            viewManCursorLines.Add(new Line2(0.0, 0.8, 0.1, 0.6));
            viewManCursorLines.Add(new Line2(0.0, 0.8, -0.1, 0.6));
            viewManCursorLines.Add(new Line2(0.0, 0.0, 0.8, 0.0));
            viewManCursorLines.Add(new Line2(0.8, 0.0, 0.6, 0.1));
            viewManCursorLines.Add(new Line2(0.8, 0.0, 0.6, -0.1));
        }
        /// <summary>
        /// Old children and face geometry are cleared first, so the highlight disappears once
        /// nothing is snapped. Only the first entry with a 3D snap object, a non-negative triangle
        /// ID and a non-null triangle list is shown, and the break stops there. An entry whose list
        /// is null is skipped and the search goes on.
        /// </summary>
        protected virtual void DrawSnapObjectPlane3D()
        {
            visuObject.RemoveChildren();
            visuFaces.ClearGeometry();
            SnapInfo snapInfo = tool != null ? tool.SnapInfo : null;
            if (snapInfo != null && snapInfo.Count > 0)
            {
                for (int i = 0; i < snapInfo.Count; i++)
                {
                    if (snapInfo[i].SnapObject3D != null && snapInfo[i].SnapObject3DTriangleID >= 0)
                    {
                        Triangle3List triangles = snapInfo[i].GetSnapTriangles3D();
                        if (triangles != null)
                        {
                            foreach (Triangle3 triangle in triangles)
                            {
                                // Each triangle becomes one face. The second AddVertex argument
                                // reuses the vertex's own x and y, so that 2D value follows the
                                // world XY position.
                                visuFaces.AddVertex(triangle.p1, new Vector2(triangle.p1.x, triangle.p1.y));
                                visuFaces.AddVertex(triangle.p2, new Vector2(triangle.p2.x, triangle.p2.y));
                                visuFaces.AddVertex(triangle.p3, new Vector2(triangle.p3.x, triangle.p3.y));
                                visuFaces.AddFace();
                            }
                            visuObject.AddChild(visuFaces);
                            break;
                        }
                    }
                }
            }
        }
    }
}
