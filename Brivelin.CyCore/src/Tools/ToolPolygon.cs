/*
 * Collects clicked points into a Poly3 whose open or closed state is fixed by the PolyType passed
 * to the constructor. Each transferred point is appended. The first one sets StartPoint and
 * creates the options control, and a later point equal to the first returns Done. A Done from the
 * key handling also ends the polygon, but only if it is valid. An abort clears the points and
 * keeps the tool running, or exits when there were none. While the mouse moves,
 * NextPointOptionsControl gets the distance and angle from the last point.
 */
using System;
using System.Text;
using System.Windows.Forms;
using U = Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// Zeichnet ein Polygon/Polynomzug
    /// </summary>
    public class ToolPolygon : Tool, INextPointTool
    {
        #region Variablen

        private Vector3 startPoint;
        private readonly Poly3 poly;
        private readonly PolyType type;

        #endregion

        #region ENUMS

        /// <summary>
        /// Every name is an alias of Open or Closed, so the type has only two values: Triangle ==
        /// Closed and Polyline == Open are both true.
        /// </summary>
        public enum PolyType
        {
            Open,
            Closed,
            Polygon = Open, Clipped = Open, ClosedArea = Closed,
            // Names the solid and stair tools use: a polyline or line is open; a polygon whose last
            // point joins the first, a triangle or a closed outline is closed.
            Polyline = Open, Line = Open, Normal = Open,
            LastAutomaticallySetToFirstPoint = Closed, ClosedFixNumSlaves = Closed, Triangle = Closed,
            OpenPolygon = Open, OpenPolyCurve = Open, Poly = Closed, ClosedPolygon = Closed,
            // Names of the surface editor.
            PolyLine = Open,
            // Names of the constructional parts (walls, openings, ceilings, building tools).
            Surface = Closed,
            // Names of the roof elements (026 MelvaTix)
            Rect = Closed,
            // Names of the beams and beam tools (FenviVan).
            normal = Open,
            // Names of the RoofConsEx plug-in (007 DortaRo)
            type3d = Open, Orthogonal = Closed
        }

        #endregion

        #region Konstruktoren

        public ToolPolygon(Document doc, BFoil foil, string undoText, Cursors.Cursor cursor,
                       ExclusiveMode exclusiveMode, PolyType polyType)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            // Lets a key end the polygon through the base handling, checked in OnKeyDown.
            this.flags |= ToolFlags.DoneByEnter;
            this.startPoint = null;
            this.poly = new Poly3();
            this.type = polyType;
            // Only a Closed type, or any alias of it, starts the polygon closed.
            this.poly.Closed = (polyType == PolyType.Closed);
        }

        #endregion

        #region gettet und settet

        public double CurrentDistance
        {
            get
            {
                // World-space distance from the last stored point to the current point, or 0 with
                // no points.
                if (this.poly.Points.Count > 0) return this.currentPoint.GetDistanceTo(this.poly.Points[this.poly.Points.Count - 1]);
                return 0;
            }
        }

        /// <summary>
        /// In 2D maps both points are first converted to ViewMan coordinates, while in 3D maps they
        /// are used directly. Any other map type, or no stored points, gives 0.
        /// </summary>
        public double CurrentAngle
        {
            get
            {
                if (this.poly.Points.Count > 0)
                {
                    Vector2 start = null, end = null;
                    ViewMap2D viewMap2D = this.currentViewMap as ViewMap2D;
                    if (viewMap2D != null)
                    {
                        start = new Vector2(viewMap2D.ViewMan2D.WCtoViewManC(this.poly.Points[this.poly.Points.Count - 1]));
                        end = new Vector2(viewMap2D.ViewMan2D.WCtoViewManC(this.currentPoint));
                    }
                    ViewMap3D viewMap3D = this.currentViewMap as ViewMap3D;
                    if (viewMap3D != null)
                    {
                        start = new Vector2(this.poly.Points[this.poly.Points.Count - 1]);
                        end = new Vector2(this.currentPoint);
                    }
                    if (start != null)
                    {
                        Vector2 diff = end - start;
                        return diff.Angle;
                    }
                }
                return 0;
            }
        }

        public Vector3 PreviousPoint
        {
            get
            {
                // Last stored point, or null while the polygon is empty.
                if (this.poly != null && this.poly.Points.Count > 0) return this.poly.Points[this.poly.Points.Count - 1];
                return null;
            }
        }

        #endregion

        #region Methoden

        public override Tool.Result Finish(bool aborted)
        {
            Tool.Result r = base.Finish(aborted);
            // An abort with points clears them and keeps the tool (GoOn); with no points the tool
            // exits.
            if (aborted)
            {
                if (this.Poly.PointCount > 0)
                {
                    this.Poly.Points.Clear();
                    r = Tool.Result.GoOn;
                }
                else
                {
                    r = Tool.Result.Exit;
                }
            }
            else if (r == Tool.Result.Done && this.ShouldCloseToolOptionsWindow) Application.CloseToolOptionsWindow();
            return r;
        }

        protected override Result TransferPoint(Vector3 point)
        {
            // The base call updates currentPoint, which is then stored.
            base.TransferPoint(point);
            this.poly.Points.Add(new Vector3(this.currentPoint));
            // The first point becomes the start point and brings up the options control.
            if (this.poly.PointCount <= 1)
            {
                this.startPoint = this.CurrentPoint;
                this.CreateOptionsControl();
            }
            else
            {
                // Clicking the start point again ends the polygon, and the repeated point stays
                // stored. MeasuringToolPolygon checks for that repeat to close the polygon.
                if (this.poly.Points[0].Equals(this.currentPoint))
                {
                    if (this.ShouldCloseToolOptionsWindow) Application.CloseToolOptionsWindow();
                    return Result.Done;
                }
            }
            return Result.GoOn;
        }


        /// <summary>
        /// Zeichnet Statustext neu
        /// </summary>
        public override void SetStatusbarText()
        {
            // Count is the number of stored points, so Count - 1 is the last point for the
            // distance shown in the status bar.
            if (this.Count == 0) Application.StatusbarText = String.Format("{0}: {1}.", ResourceHelper.GetString("strStatusToolPolygon"), ResourceHelper.GetString("strStatusHintPoint"));
            else
            {
                double distance = this.poly.Points[this.Count - 1].GetDistanceTo(this.CurrentPoint);
                U.Unit unit = Application.DefaultLengthUnit;
                string baseText = String.Format("{0}: {1}. ({2}  x: {3}, y: {4}, z: {5};  {6}: {7})",
                                            ResourceHelper.GetString("strStatusToolPolygon"),
                                            ResourceHelper.GetString("strStatusHintPoint"),
                                            ResourceHelper.GetString("strStatusToolLastPoint"),
                                            unit.FormatValue(this.poly.Points[this.Count - 1].x, false),
                                            unit.FormatValue(this.poly.Points[this.Count - 1].y, false),
                                            unit.FormatValue(this.poly.Points[this.Count - 1].z, false),
                                            ResourceHelper.GetString("strStatusToolDistance"),
                                            unit.FormatValue(distance, false));
                Application.StatusbarText = baseText + "; " + ResourceHelper.GetString("strStatusToolDoneByEnter");
            }
        }

        protected override void CreateOptionsControl()
        {
            // The options control is created only when the settings enable it for this tool's
            // type.
            if (Application.Settings.Tool.ShowOptionsControl(this.GetType())) this.optionsControl = new NextPointOptionsControl(this);
        }

        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result r = base.OnKeyDown(sender, e, viewMap);
            if (r == Result.Done)
            {
                // An invalid polygon turns Done back into GoOn, so point collection continues.
                if (!this.poly.IsValid) return Result.GoOn;
                if (this.ShouldCloseToolOptionsWindow) Application.CloseToolOptionsWindow();
            }
            else if (r == Result.Abort)
            {
                // An abort with points clears them and keeps the tool; with none it exits.
                if (this.Poly.PointCount > 0)
                {
                    this.Poly.Points.Clear();
                    r = Result.GoOn;
                    if (this.ShouldCloseToolOptionsWindow) Application.CloseToolOptionsWindow();
                }
                else
                {
                    r = Result.Exit;
                }
            }
            return r;
        }

        public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
        {
            Result r = base.OnMouseMove(sender, e, viewMap);
            // Only a NextPointOptionsControl receives the live distance and angle.
            NextPointOptionsControl npoc = this.optionsControl as NextPointOptionsControl;
            if (npoc != null)
            {
                npoc.CurrentDistance = this.CurrentDistance;
                npoc.CurrentAngle = this.CurrentAngle;
            }
            return r;
        }

        protected void CreateDefaultCursor(bool show3D)
        {
            // Replaces the cursor given to the constructor with a CursorPolygon.
            this.cursor = new CursorPolygon(this, show3D);
        }

        #endregion

        #region Properties

        public virtual Vector3 StartPoint
        {
            get { return this.startPoint; }
            set { this.startPoint = value; }
        }

        /// <summary>
        /// Number of stored points, including a repeated closing point.
        /// </summary>
        public int Count
        {
            get { return this.poly.PointCount; }
        }

        public virtual Poly3 Poly
        {
            get { return this.poly; }
        }

        public virtual PolyType Type
        {
            get { return this.type; }
        }
        #endregion

    }
}
