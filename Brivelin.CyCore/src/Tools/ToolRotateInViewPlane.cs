/*
 * Rotates the selected objects in a 2D view about the axis pointing out of that view, keeping
 * points in the view's 2D coordinates. The steps match the world-axis rotation tool: pivot,
 * base-axis direction, then target angle, each set by TransferPoint once the previous field is no
 * longer null. Angles are measured by lifting the 2D points back into 3D with Ve and reusing
 * ToolRotate.CalculateRotationAngle. CyMForm rotates about the lifted pivot. Only the view the
 * tool started in takes part.
 */
using System;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Tools {
    public class ToolRotateInViewPlane : Tool, IRotationTool, IRefPointTool {
        private Vector2 startPoint;
        private Vector2 baseAxisPoint;
        private readonly Vector3 axis;
        private readonly Vector2 baseAxis2D;
        private double currentAngle;
        protected BaseObjectCollList transformableObjects = new BaseObjectCollList();

        #region Constructor
        public ToolRotateInViewPlane(Document doc, BFoil foil, IView view, bool withReferencePoint) : base(doc, foil, null, null, Tool.ExclusiveMode.Exclusive) {
            restrictToWorkingPlane = false;
            // Mouse moves over any other view are ignored (see OnMouseMove).
            restrictToStartViewMap = true;

            foreach (IBaseObject iObj in doc.SelectedObjects) {
                BaseObject bObj = (BaseObject)iObj;
                if (bObj.IsMutableBy(Modifications.RotateInViewPlane)) {
                    transformableObjects.Add(bObj);
                }
            }

            ViewMap2D viewMap2D = view.ViewMap as ViewMap2D;
            if (viewMap2D == null) {
                // Only 2D views have a view plane to rotate in, so any other view makes
                // construction fail.
                throw new BaseInvalidOperationException("This rotation tool is restricted to 2D-Views.");
            }
            axis = new Vector3(viewMap2D.ViewMan2D.Transform.ZAxis);
			// In section views, an axis of exactly (0,−1,0) is flipped to (0,1,0), so angles there
			// are measured about +Y.
			if (viewMap2D.ViewMan2D is ViewManSection && axis.NearEqual(new Vector3(0, -1, 0))) {
				axis.Invert();
			}

            // Starts as the view's x direction; the base-axis click overwrites its contents in
            // place.
            baseAxis2D = new Vector2(1, 0);

            // Without a reference point, the pivot is the centre of the box around all outline
            // points of the transformable objects in the current 2D view. If no points are found,
            // the first click sets the pivot.
            if (!withReferencePoint) {
                V2DBoundingBox bounds = new V2DBoundingBox();
                foreach (BaseObject bObject in transformableObjects) {
                    ViewMap2D viewMap2D1 = currentViewMap as ViewMap2D;
                    if (viewMap2D1 != null) {
                        Poly2 poly2 = bObject.GetPoly2D(viewMap2D1.ViewMan as ViewMan2D);
                        foreach (Vector2 v2 in poly2.Points) {
                            bounds.Add(v2);
                        }
                    }
                }

                if (!bounds.IsEmpty) {
                    startPoint = bounds.GetCenter();
                }
            }

            if (!withReferencePoint) {
                cursor = new CursorStandard(this, CursorStandard.CursorType.RubberLine);
            } else {
                cursor = new CursorStandard(this, CursorStandard.CursorType.CrossWire);
            }
        }
        #endregion

        #region Finish
        /// <summary>
        /// As in the world-axis tool, the angle from the last mouse move is applied only when
        /// finishing with Done and no abort.
        /// </summary>
        public override Tool.Result Finish(bool aborted) {
            Tool.Result result = base.Finish(aborted);
            if (!aborted && result == Tool.Result.Done) {
                CyMForm();
            }
            return result;
        }
        #endregion

        #region TransferPoint
        protected override Result TransferPoint(Vector3 point) {
            base.TransferPoint(point);
            ViewMap2D viewMap2D = startViewMap as ViewMap2D;
            if (viewMap2D == null) {
                // A start view that is not 2D cannot supply view coordinates, so the tool aborts.
                return Result.Abort;
            }

            if (startPoint == null) {
                startPoint = viewMap2D.VD(currentPoint);
                UpdateAllViews(ViewUpdateReason.ClearCursor);

                cursor = new CursorStandard(this, CursorStandard.CursorType.RubberLine);
                UpdateAllViews(ViewUpdateReason.DrawCursor);

                return Result.GoOn;
            }
            if (baseAxisPoint == null) {
                // Second click: the base axis is the unit direction from the pivot to this point
                // in view coordinates. For example, a pivot at (2,2) and a click at (2,5) give
                // (0,1).
                baseAxisPoint = new Vector2(viewMap2D.ViewMan2D.WCtoViewManC(currentPoint));
                baseAxis2D.CopyValuesFrom(baseAxisPoint - startPoint);
                baseAxis2D.Normalize();
                // The mouse stands on the new base axis: no angle yet (the last one was measured before
                // the base axis was set).
                currentAngle = 0;

                UpdateAllViews(ViewUpdateReason.ClearCursor);
                cursor = new CursorRotateInViewPlane(this);
                optionsControl = new ToolRotateOptionsControl(this);
                UpdateAllViews(ViewUpdateReason.DrawCursor);

                return Result.GoOn;
            }


            // Third click: the angle is applied at once and the tool reports Done.
            currentAngle = CalculateAngle(point);
            CyMForm();

            return Result.Done;
        }
        #endregion

        #region SetStatusbarText
        public override void SetStatusbarText() {
            if (startPoint == null) {
                Application.StatusbarText = ResourceHelper.GetString("strReferencePoint");
            } else if (baseAxisPoint == null) {
                Application.StatusbarText = ResourceHelper.GetString("strBaseAxis");
            } else {
                double angle = Util.Round(Util.RadiansToDegrees(currentAngle), 1);
                Application.StatusbarText = string.Format("{0}: {1} °", ResourceHelper.GetString("strStatusToolAngle"), angle);
            }
        }
        #endregion

        #region OnMouseMove
        public override Tool.Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap) {
            // Moves over another view leave the angle and the status bar as they were.
            if (restrictToStartViewMap && !ReferenceEquals(startViewMap, viewMap)) {
                return Result.GoOn;
            }
            Tool.Result res = base.OnMouseMove(sender, e, viewMap);

            // Through CurrentAngle, which shows a changed angle on the status bar: the base shows it
            // before the angle of the new point is taken.
            CurrentAngle = CalculateAngle(currentPoint);
            ToolRotateOptionsControl options = optionsControl as ToolRotateOptionsControl;
            if (options != null) {
                options.CurrentAngle = currentAngle;
            }

            return res;
        }
        #endregion

        #region IRotationTool Implementation
        public double CurrentAngle {
            set {
                if (!Util.NearEqual(currentAngle, value)) {
                    currentAngle = value;
                    SetStatusbarText();
                }
            }
        }
        #endregion

        #region IRefPointTool Implementation
        public Vector3 RefPoint {
            get {
                // The pivot is lifted into the start view's 3D space on each call. It is null
                // before a pivot exists or without a 2D start view.
                if (startViewMap != null && startPoint != null) {
                    ViewMap2D viewMap2D = startViewMap as ViewMap2D;
                    if (viewMap2D != null) {
                        return viewMap2D.Ve(startPoint);
                    }
                }
                return null;
            }
        }
        #endregion

        public Vector3 Axis {
            get { return axis; }
        }

        public Vector2 BaseAxis2D {
            get { return baseAxis2D; }
        }

        public Vector2 StartPoint2D {
            get { return startPoint; }
        }

        public BaseObjectCollList TransformableObjects {
            get { return transformableObjects; }
        }

        public double CalculateAngle(Vector3 point) {
            // The base axis is rebuilt in 3D from the stored points, because the shared angle
            // routine works in world space. Before the second click, baseAxisPoint is null and
            // startPoint stands in for it.
            if (startPoint == null || baseAxis2D == null) return 0;

            ViewMap2D viewMap2D = startViewMap as ViewMap2D;
            if (viewMap2D == null) return 0;

            Vector3 baseAxisPoint3D = viewMap2D.Ve(baseAxisPoint ?? startPoint);
            Vector3 startPoint3D = viewMap2D.Ve(startPoint);
            Vector3 baseAxis3D = baseAxisPoint3D - startPoint3D;
            baseAxis3D.Normalize();
            return ToolRotate.CalculateRotationAngle(startPoint3D, point, axis, baseAxis3D);
        }

        private void CyMForm() {
            // A zero angle leaves the objects untouched.
            if (Util.Abs(currentAngle) < double.Epsilon) {
                return;
            }

            ViewMap2D viewMap2D = startViewMap as ViewMap2D;
            if (viewMap2D == null) return;

            // The pivot is lifted into 3D because the document rotates in world coordinates.
            Vector3 v3D = viewMap2D.Ve(startPoint);

            // The angle is counter-clockwise about the axis, as the rotation matrix turns, in plan
            // and top views as in the others.
            document.RotateObjects(transformableObjects, v3D, axis, currentAngle, true);

            UpdateAllViews(ViewUpdateReason.ClearCursor);
        }
    }
}
