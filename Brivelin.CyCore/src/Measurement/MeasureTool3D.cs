/*
 * Places 3D measurements in the document from points picked in a single 3D view. Each picked point
 * goes through TransferPoint, which drops points from other views and repeated clicks, stores the
 * point through the base tool, and then either measures a snapped edge at once (edge mode) or
 * pairs the point with the previous one. Measure clears the cursor and inserts a BMeasure3D
 * between P1 and P2 unless the two points nearly coincide. In chain mode the end of one
 * measurement becomes the start of the next, and Escape returns Done; otherwise the point list is
 * emptied after each measurement.
 */
using System.Windows.Forms;


using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyGUI;

using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Tool = Brivelin.CyCore.Tools.Tool;

namespace Brivelin.CyCore.Measurement
{
    public class MeasureTool3D : ToolNPoints
    {
        /// <summary>
        /// When set, the second point of each measurement becomes the first point of the next, and
        /// Escape ends the tool with Done.
        /// </summary>
        private bool chainMode;
        /// <summary>
        /// When set, one click on a snapped line measures between that line's two end points.
        /// </summary>
        private bool edgeMode;
        /// <summary>
        /// View manager of the start view map at construction; `as` leaves it null when that
        /// manager is not a ViewMan3D.
        /// </summary>
        private readonly ViewMan3D startViewManager;

        /// <summary>
        /// End points of the current measurement in world coordinates. TransferPoint overwrites
        /// them in place with CopyValuesFrom, so assigning P1 or P2 replaces the instances those
        /// later calls write into.
        /// </summary>
        private Vector3 m_P1 = new Vector3();
        private Vector3 m_P2 = new Vector3();

        public MeasureTool3D
            (
                Document doc, BFoil foil, string undoText,
                bool chainMode, bool edgeMode
            ) : base(doc, foil, undoText, null, ExclusiveMode.Exclusive, 3)
        {
            // Picked points may lie anywhere in 3D, not only on the working plane.
            restrictToWorkingPlane = false;

            this.chainMode = chainMode;
            this.edgeMode  = edgeMode;
            startViewManager = StartViewMap.ViewMan as ViewMan3D;

            cursor = new CursorMeasure3D(this);

            EnsureVisibiliy(Application.ActiveView, typeof(BMeasure3D));
        }

        protected override Result TransferPoint(Vector3 point)
        {
            // Points from non-3D views are dropped without reaching the base tool, and the tool
            // keeps running.
            if (!(CurrentViewMap is ViewMap3D))
                return Result.GoOn;

            // The first 3D view that delivers a point becomes the measuring view. Points from any
            // other view are ignored afterwards, so both ends of a measurement always come from
            // the same view.
            if (startViewMap == null)
                startViewMap = CurrentViewMap as ViewMap3D;

            if (startViewMap == null || startViewMap != CurrentViewMap)
                return Result.GoOn;

            // A second click within 1e-3 of the first point is ignored. For example, start (0,0,0)
            // and click (0,0,0.0005) adds nothing.
            if (Count == 1 && Points[0].NearEqual(point, 1e-3))
                return Result.GoOn;

            // The branches below read Count and Points as they stand after this call.
            base.TransferPoint (point);

            if (edgeMode)
            {
                // Every line snap at this click produces its own measurement between that line's
                // end points. Count is reset each time, so the next click starts fresh.
                SnapInfo snapInfo = lastSnapInfo;
                if (snapInfo != null && snapInfo.Count > 0)
                {
                    for (int i = 0; i < snapInfo.Count; i++)
                        if (snapInfo[i].Type == SnapData.SnapType.Line)
                        {
                            m_P1.CopyValuesFrom (snapInfo[i].SnapLineWC.p1);
                            m_P2.CopyValuesFrom (snapInfo[i].SnapLineWC.p2);
                            Measure();
                            Count = 0;
                        }
                }

                // The point-pair logic below is skipped entirely in edge mode.
                return Result.GoOn;
            }

            // On the first point both ends are set to it, so P1 equals P2 until a second point
            // arrives.
            if (Count == 1)
            {
                m_P1.CopyValuesFrom (point);
                m_P2.CopyValuesFrom (point);
                return Result.GoOn;
            }

            m_P2.CopyValuesFrom (point);
            Measure();

            if (chainMode)
            {
                // Chain: clicks A, B, C measure A–B and then B–C, because B is kept as the new
                // start and Count returns to 1.
                Points[0] = Points[1];
                m_P1.CopyValuesFrom (m_P2);
                Count = 1;
            }
            else
            {
                Points.Clear();
                Count = 0;
            }

            return Result.GoOn;
        }

        public override Result OnKeyDown
            (
                object sender,
                KeyEventArgs e,
                IViewMapGeo viewMap
            )
        {
            // Base key handling runs first. Only in chain mode is its result replaced, and only
            // for Escape.
            Result result = base.OnKeyDown (sender, e, viewMap);
            if (!chainMode)
                return result;

            if (e.KeyCode == Keys.Escape)
                return Result.Done;

            return result;
        }

        public override void Menu_CancelClick(object sender, System.EventArgs e)
        {
            // The cursor is cleared before the tool is popped with Abort.
            UpdateAllViews (ViewUpdateReason.ClearCursor);
            document.ToolStack.Pop (Result.Abort);
        }

#region properties

        public Vector3 P1
        {
            get { return m_P1; }
            set { m_P1 = value; }
        }

        public Vector3 P2
        {
            get { return m_P2; }
            set { m_P2 = value; }
        }

        public bool ChainMode
        {
            get { return chainMode; }
            set {  chainMode = value;}
        }

        public bool EdgeMode
        {
            get { return edgeMode; }
            set {  edgeMode = value;}
        }

        public ViewMan3D StartViewMan
        {
            get { return startViewManager; }
        }

#endregion

        private void Measure()
        {
            UpdateAllViews (ViewUpdateReason.ClearCursor);

            // Measurements shorter than 1e-3 are not inserted, but the cursor is still cleared.
            if (m_P1.NearEqual (m_P2, 1e-3))
                return;

            // The new object is bound to the start view map and inserted with this tool's undo
            // text.
            BMeasure3D m = new BMeasure3D (document, startViewMap as ViewMap3D, m_P1, m_P2);
            document.InsertExclusively (m, startViewMap, undoText);
        }

    }
}
