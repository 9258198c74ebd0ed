/*
 * Handles clicks, drags and double-clicks in a view to pick objects, draw a selection rectangle or
 * pan. A mouse press clears the shared selection and records the start point. Unless rectangle
 * mode was asked for, it also hit-tests the point and picks one of the objects under it. Dragging
 * past a small distance starts a rubber band or pans the view, and release selects inside the
 * rectangle and ends the tool. The two selection lists are static, so every instance of the tool
 * reads and resets the same lists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Tools
{
    public class ToolSelect : Tool
    {
        #region Properties, Private Fields and Constructor

        /// <summary>
        /// Static, shared by all instances; reset on every mouse press and handed to the view and
        /// the document as the working selection.
        /// </summary>
        protected static SelectionList currentSelection = new SelectionList();
        /// <summary>
        /// Every object found under the pressed point, kept so a drag can tell whether one of them
        /// is already selected.
        /// </summary>
        protected static SelectionList selectionObjects = new SelectionList();
        protected bool multiSelect = false;
        protected bool rectSelect = false;
        protected bool panMode = false;

        /// <summary>
        /// Fixed when the tool is created: true only if multi-select was asked for and Shift was
        /// held at that moment; the document's selection is then added to instead of replaced.
        /// </summary>
        protected bool addSelect = false;
        /// <summary>
        /// World point of the last mouse press; null until the first press, which makes OnMouseMove
        /// ignore every move.
        /// </summary>
        protected Vector3 firstPoint = null;

        /// <summary>
        /// Set once a drag with nothing hit turns into a rubber band (or a pan); OnMouseUp then
        /// acts on the rectangle.
        /// </summary>
        private bool mRectSelect = false;

        /// <summary>
        /// World-space distance from the press point below which a drag is ignored, so a slightly
        /// shaky click does not start a rectangle or pan.
        /// </summary>
        private const double kMinimumDist = 0.05;

        public static SelectionList CurrentSelection
        {
            get { return currentSelection; }
        }

        [Flags]
        public enum BehaviourFlags
        {
            None = 0,
            MultiSelect = 1,
            RectSelect = 2,
            PanMode = 4
        }

        public ToolSelect(Document doc, BehaviourFlags behaviourFlags)
            : base(doc, null, null, null, Tool.ExclusiveMode.Exclusive)
        {
            this.multiSelect = (behaviourFlags & BehaviourFlags.MultiSelect) == BehaviourFlags.MultiSelect;
            this.rectSelect = (behaviourFlags & BehaviourFlags.RectSelect) == BehaviourFlags.RectSelect;
            this.panMode = (behaviourFlags & BehaviourFlags.PanMode) == BehaviourFlags.PanMode;

            this.addSelect = multiSelect && (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

            if (cursor is CursorStandard)
            {
                (cursor as CursorStandard).TypeOfCursor = CursorStandard.CursorType.None;
            }
        }

        #endregion Properties, Constructor & Destructors
        #region Mouse Event Handlers

        public override Tool.Result OnMouseDown(object sender, MouseEventArgs e, IViewMapGeo viewMap)
        {
            mRectSelect = false;

            currentViewMap = viewMap;
            currentPixPoint = new Point(e.X, e.Y);
            lastCurrentPoint = currentPoint;

            currentPoint = viewMap.DCtoWC(currentPixPoint);
            firstPoint = new Vector3(currentPoint);

            // clear current selection
            currentSelection.Clear();
            currentSelection.BangPoint = currentPoint;
            currentSelection.ViewMap = viewMap;

            selectionObjects.Clear();

            // Rectangle mode skips hit-testing entirely; the selection stays empty, so the first
            // move past kMinimumDist starts the rubber band or the pan.
            if (rectSelect)
            {
                if (panMode)
                {
                    FormCursor = System.Windows.Forms.Cursors.Hand;
                    ViewMap2D viewMap2D = currentViewMap as ViewMap2D;
                    if (viewMap2D != null)
                    {
                        // Marks the 2D view as panning until OnMouseUp clears the flag.
                        viewMap2D.mIsTemporaryPanning = true;
                    }
                }
                return Result.GoOn;
            }


            // check wether current point hits at least one object
            if (viewMap.SelectByPoint(currentPoint, currentSelection))
            {
                // Cycles through stacked objects: the pick is the one after the last hit that is
                // already selected, wrapping to the first. With three hits and the second
                // selected, firstSelected is 2; with the third selected, 3 wraps to 0; with none
                // selected it stays 0.
                int firstSelected = 0;

                // gets all objects of the current point and stores them to selectionObjects
                for (int i = 0; i < currentSelection.Count; i++)
                {
                    if (currentSelection[i].SelectedObject.IsSelected)
                    {
                        firstSelected = i + 1;
                        if (firstSelected >= currentSelection.Count)
                        {
                            firstSelected = 0;
                        }
                    }
                    selectionObjects.Add(currentSelection[i]);
                }

                // Only the chosen object stays in the working selection; the full hit list remains
                // in selectionObjects.
                Selection s = currentSelection[firstSelected];

                currentSelection.Clear();
                currentSelection.Add(s);

                // exchanges results of select method with thist from document
                document.SelectObjects(currentSelection, !addSelect);

                UpdateAllViews(ViewUpdateReason.ClearCursor);
            }
            else
            {
                // A miss without Shift passes the emptied list to the document with replace set; a
                // miss with Shift leaves the document's selection untouched.
                if (!addSelect)
                {
                    document.SelectObjects(currentSelection, !addSelect);
                }
            }
            return Result.GoOn;
        }

        public override Tool.Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
        {
            Point ap = new Point(e.X, e.Y);
            Vector3 p = viewMap.DCtoWC(ap);

            // Ignores moves before any press and those still within kMinimumDist of the press
            // point.
            if (firstPoint == null || firstPoint.GetDistanceTo(p) < kMinimumDist)
            {
                return Result.GoOn;
            }

            // A drag with any other button ends the tool.
            if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Middle)
            {
                return Result.Done;
            }

            // Pixel movement since the previous event, used for panning; currentPixPoint is then
            // moved on to the new position.
            int dx = e.X - currentPixPoint.X;
            int dy = e.Y - currentPixPoint.Y;

            currentPixPoint.X = e.X;
            currentPixPoint.Y = e.Y;

            lastCurrentPoint = currentPoint;
            currentPoint = viewMap.DCtoWC(currentPixPoint);

            Application.SetCurrentCoordinates(currentPoint);
            SetStatusbarText();

            BaseObject selObj = null;

            // Keeps the last hit object that is selected now.
            foreach (Selection sel in selectionObjects)
            {
                if (sel.SelectedObject.IsSelected)
                {
                    selObj = sel.SelectedObject;
                }
            }

            if (selObj == null && currentSelection.Count == 1)
            {
                selObj = currentSelection[0].SelectedObject;
            }

            // Starts the rubber band only when nothing was hit; in pan mode the cursor is left as
            // it is and the same flag marks the pan.
            if (selObj == null && currentSelection.Count == 0 && !mRectSelect)
            {
                mRectSelect = true;
                if (!panMode)
                {
                    cursor = new CursorSelectionRect(this);
                }
            }

            if (currentPoint != lastCurrentPoint)
            {
                if (panMode)
                {
                    ViewMap2D viewMap2D = currentViewMap as ViewMap2D;
                    if (viewMap2D != null)
                    {
                        // Pans against the mouse delta, then invalidates and updates at once so
                        // the view repaints during the drag.
                        viewMap2D.PanStepXY(-dx, -dy);
                        currentViewMap.ViewForm.Invalidate(true);
                        currentViewMap.ViewForm.Update();
                    }
                }

                UpdateAllViews(ViewUpdateReason.ReplaceCursor);
            }

            return Result.GoOn;
        }

        public override Tool.Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
        {
            // Restores the cursor and clears the panning flag set in OnMouseDown.
            if (panMode)
            {
                FormCursor = System.Windows.Forms.Cursors.Default;
                ViewMap2D viewMap2D = currentViewMap as ViewMap2D;
                if (viewMap2D != null)
                {
                    viewMap2D.mIsTemporaryPanning = false;
                }
            }

            if (mRectSelect)
            {
                UpdateAllViews(ViewUpdateReason.ClearCursor);

                if (!panMode)
                {
                    Vector3 FirstPoint = firstPoint;
                    Vector3 SecondPoint = currentPoint;

                    // In a 2D view both corners are converted into the view manager's coordinates
                    // before the rectangle is built.
                    if (viewMap is ViewMap2D)
                    {
                        ViewMan2D vm2D = viewMap.ViewMan as ViewMan2D;
                        if (vm2D != null)
                        {
                            FirstPoint = vm2D.WCtoViewManC(firstPoint);
                            SecondPoint = vm2D.WCtoViewManC(currentPoint);
                        }
                    }

                    // Orders the corners whatever the drag direction: a drag from (5, 1) to (2, 4)
                    // gives p1 (2, 1) and p2 (5, 4).
                    Vector2 p1 = new Vector2(Brivelin.CyMath.Util.Min(FirstPoint.x, SecondPoint.x),
                        Brivelin.CyMath.Util.Min(FirstPoint.y, SecondPoint.y));

                    Vector2 p2 = new Vector2(Brivelin.CyMath.Util.Max(FirstPoint.x, SecondPoint.x),
                        Brivelin.CyMath.Util.Max(FirstPoint.y, SecondPoint.y));

                    BBox2 rect = new BBox2(p1, p2);

                    // The document's selection changes only if the rectangle caught something.
                    if (viewMap.SelectByRect(rect, currentSelection))
                    {
                        document.SelectObjects(currentSelection, !addSelect);
                    }
                }
                else
                {
                    // Pan mode: repaints the view once after the drag.
                    currentViewMap.UpdateView(ViewUpdateReason.InvalidateView, currentViewMap);
                }
            }

            // Every release ends the tool, whether it selected, panned or did nothing.
            return Result.Done;
        }

        public override Tool.Result OnDoubleClick(object sender, EventArgs e, IViewMapGeo viewMap)
        {
            // Opens the properties dialog only when the working selection holds exactly one
            // object.
            if (currentSelection.Count == 1)
            {
                document.PropertiesDialog(viewMap);
            }

            return Result.Done;
        }

        /// <summary>
        /// Null until the first mouse press.
        /// </summary>
        public Vector3 FirstPoint
        {
            get { return firstPoint; }
        }

        #endregion Mouse Event Handlers
    }
}
