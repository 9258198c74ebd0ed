/*
 * Rotates the selected objects about one fixed world axis (X, Y or Z) in at most three clicks: a
 * pivot, a base-axis direction, then the target angle. Without a reference point, the constructor
 * takes the centre of the selection's bounds as the pivot. In a 3D view it also fixes the base
 * axis, so only one click remains. TransferPoint moves through the steps by checking which of
 * startPoint and baseAxisPoint are still null, and mouse moves keep currentAngle current for the
 * status bar and the options control. CyMForm applies the rotation, either on the last click or
 * when the tool finishes without abort.
 */
using System;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;

namespace Brivelin.CyCore.Tools {
    public class ToolRotate : Tool, IRotationTool, IRefPointTool {
        private Vector3 startPoint;
        /// <summary>
        /// Null until the base axis is known. Once it is set, only the angle click remains.
        /// </summary>
        private Vector3 baseAxisPoint;
        private readonly Vector3 axis;
        /// <summary>
        /// Readonly only as a reference: after the base-axis click its contents are overwritten in
        /// place with the projected, normalized direction to the clicked point.
        /// </summary>
        private readonly Vector3 baseAxis;
        private double currentAngle;
        protected BaseObjectCollList transformableObjects = new BaseObjectCollList();

        #region Constructor
        public ToolRotate(Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode, Util.AxisType axisType, bool withReferencePoint) : base(doc, foil, undoText, cursor, exclusiveMode) {
            restrictToWorkingPlane = false;

            // Only objects that allow rotation about the chosen axis are collected; the others are
            // left out of the rotation.
            foreach (IBaseObject iObj in doc.SelectedObjects) {
                BaseObject bObj = (BaseObject)iObj;
                switch (axisType) {
                    case Util.AxisType.Z:
                        if (bObj.IsMutableBy(Modifications.RotateZ)) {
                            transformableObjects.Add(bObj);
                        }
                        break;
                    case Util.AxisType.X:
                        if (bObj.IsMutableBy(Modifications.RotateX)) {
                            transformableObjects.Add(bObj);
                        }
                        break;
                    case Util.AxisType.Y:
                        if (bObj.IsMutableBy(Modifications.RotateY)) {
                            transformableObjects.Add(bObj);
                        }
                        break;
                }
            }
            // The base axis lies at right angles to the rotation axis and is where angles are
            // measured from: Y for rotation about Z or X, and X for rotation about Y.
            switch (axisType) {
                case Util.AxisType.Z:
                    axis = new Vector3(0, 0, 1);
                    baseAxis = new Vector3(0, 1, 0);
                    break;
                case Util.AxisType.X:
                    axis = new Vector3(1, 0, 0);
                    baseAxis = new Vector3(0, 1, 0);
                    break;
                case Util.AxisType.Y:
                    axis = new Vector3(0, 1, 0);
                    baseAxis = new Vector3(1, 0, 0);
                    break;
            }

            if (!withReferencePoint) {
                BoundingBox bounds = new BoundingBox();
                foreach (BaseObject bObject in transformableObjects) {
                    // An object without a visualization, or with empty visual bounds, falls back
                    // to its 2D outline in the current view, lifted into 3D. Outside a 2D view
                    // such an object adds nothing.
                    bool extraBounds = false;
                    if (bObject is BConstructionalElement) {
                        BConstructionalElement bCE = bObject as BConstructionalElement;
                        ISceneNode visu = bCE.GetVisualizationObject();
                        if (visu != null) {
                            IBounds visualBounds = visu.WorldBounds;
                            if (visualBounds.Empty) {
                                extraBounds = true;
                            } else {
                                bounds.AddBounds(visualBounds);
                            }
                        } else {
                            extraBounds = true;
                        }
                    } else {
                        extraBounds = true;
                    }
                    if (extraBounds) {
                        ViewMap2D viewMap2D = currentViewMap as ViewMap2D;
                        if (viewMap2D != null) {
                            Poly2 poly2 = bObject.GetPoly2D(viewMap2D.ViewMan as ViewMan2D);
                            BoundingBox extBounds = new BoundingBox();
                            foreach (Vector2 v2 in poly2.Points) {
                                Vector3 v3 = viewMap2D.Ve(v2);
                                extBounds.AddPoint(v3.x, v3.y, v3.z);
                            }
                            bounds.AddBounds(extBounds);
                        }
                    }
                }

                // With no usable bounds, startPoint stays null and the first click sets it
                // instead.
                if (!bounds.Empty) {
                    startPoint = bounds.SphereCenter;
                    lastTransferPoint = new Vector3(startPoint);
                }
            }

            // In a 3D view with a known pivot, the base-axis point is placed one unit along the
            // base axis, which skips the base-axis click. In a 2D view, the rubber line lets the
            // user draw the base axis.
            if (startViewMap is ViewMap3D) {
                if (!withReferencePoint && startPoint != null) {
                    baseAxisPoint = startPoint + baseAxis;
                    this.cursor = new CursorRotate(this, transformableObjects, startPoint);

                    optionsControl = new ToolRotateOptionsControl(this);
                } else {
                    this.cursor = new CursorStandard(this, CursorStandard.CursorType.CrossWire);
                }
			} else {
                if (!withReferencePoint) {
				    this.cursor = new CursorStandard(this, CursorStandard.CursorType.RubberLine);
                } else {
				    this.cursor = new CursorStandard(this, CursorStandard.CursorType.CrossWire);
                }
			}
        }
        #endregion

        #region Finish
        public override Tool.Result Finish(bool aborted) {
            Tool.Result result = base.Finish(aborted);
            // The angle from the last mouse move is applied only when the tool ends normally with
            // Done. An abort rotates nothing.
            if (!aborted && result == Tool.Result.Done) {
                CyMForm();
            }
            return result;
        }
        #endregion

        #region TransferPoint
        protected override Result TransferPoint(Vector3 point) {
            base.TransferPoint(point);

            if (startPoint == null) {
                startPoint = new Vector3(currentPoint);

                UpdateAllViews(ViewUpdateReason.ClearCursor);
                if (startViewMap is ViewMap3D) {
                    baseAxisPoint = startPoint + baseAxis;
                    cursor = new CursorRotate(this, transformableObjects, startPoint);
                    optionsControl = new ToolRotateOptionsControl(this);
                } else {
                    cursor = new CursorStandard(this, CursorStandard.CursorType.RubberLine);
                }
                UpdateAllViews(ViewUpdateReason.DrawCursor);

                return Result.GoOn;
            }
            if (baseAxisPoint == null) {
                baseAxisPoint = new Vector3(currentPoint);

                //normalisieren
                Plane viewPlane;
                ViewMan2D viewMan2D = currentViewMap == null ? null : currentViewMap.ViewMan as ViewMan2D;
                if (viewMan2D != null) {
                    viewPlane = viewMan2D.ViewPlane;
                } else {
                    viewPlane = new Plane(foil.WorkingPlane.Normal, foil.WorkingPlane.PlanePoint);
                }
                Vector3 s = viewPlane.Project(startPoint);
                startPoint.CopyValuesFrom(s);
                Vector3 e = viewPlane.Project(baseAxisPoint);

                Vector3 neu = e - s;
                neu.Normalize();
                baseAxis.CopyValuesFrom(neu);
                // The mouse stands on the new base axis: no angle yet (the last one was measured before
                // the base axis was set).
                currentAngle = 0;

                UpdateAllViews(ViewUpdateReason.ClearCursor);
                cursor = new CursorRotate(this, transformableObjects, startPoint);
                optionsControl = new ToolRotateOptionsControl(this);
                UpdateAllViews(ViewUpdateReason.DrawCursor);

                return Result.GoOn;
            }


            // Third click: the angle to this point is applied at once and the tool reports Done.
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
                // The angle is kept in radians and shown in degrees to one decimal, so 1.5708
                // shows as 90.0 °.
                double angle = Util.Round(Util.RadiansToDegrees(currentAngle), 1);
                Application.StatusbarText = string.Format("{0}: {1} °", ResourceHelper.GetString("strStatusToolAngle"), angle);
            }
        }
        #endregion

        #region OnMouseMove
        public override Tool.Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap) {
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
                // The status bar is rewritten only when the angle changes beyond the NearEqual
                // tolerance.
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
                if (startPoint != null) {
                    return startPoint;
                }
                return null;
            }
        }
        #endregion

        public Vector3 Axis {
            get { return axis; }
        }

        public Vector3 BaseAxis {
            get { return baseAxis; }
        }

        public Vector3 StartPoint {
            get { return startPoint; }
        }

        public double CalculateAngle(Vector3 point) {
            return CalculateRotationAngle(startPoint, point, axis, baseAxis);
        }

        #region DoIt
        private void CyMForm() {
            // A zero angle leaves the objects and the views as they are.
            if (Util.Abs(currentAngle) < double.Epsilon) {
                return;
            }

            // The angle is counter-clockwise about the axis, as the rotation matrix turns, in plan
            // and top views as in the others.
            document.RotateObjects(transformableObjects, startPoint, axis, currentAngle, true);

            UpdateAllViews(ViewUpdateReason.ClearCursor);
        }
        #endregion

        /// <summary>
        /// Measures the angle from baseAxis to the direction from startPoint to endPoint, about
        /// axis, in the range 0 up to 2π. When axis is exactly +X, +Y or +Z, the direction's
        /// component along it is zeroed. Null input, a zero direction or a direction equal to
        /// baseAxis gives 0. Example with axis Z and base axis Y: r = Z×Y = (−1,0,0). A direction
        /// of (−1,0,0) gives cos 0, α = π/2 and r·v = 1, so 90°. A direction of (1,0,0) gives r·v =
        /// −1, so 2π − π/2 = 270°.
        /// </summary>
        public static double CalculateRotationAngle(Vector3 startPoint, Vector3 endPoint, Vector3 axis, Vector3 baseAxis) {
            if (startPoint == null || endPoint == null || axis == null || baseAxis == null) {
                return 0;
            }
            Vector3 v = endPoint - startPoint;
            v.Normalize();
            if (axis.NearEqual(Vector3.unitX)) {
                v.x = 0;
            } else if (axis.NearEqual(Vector3.unitY)) {
                v.y = 0;
            } else if (axis.NearEqual(Vector3.unitZ)) {
                v.z = 0;
            }
            v.Normalize();
            if (v.NearEqual(Vector3.zeroVector) || v.NearEqual(baseAxis)) {
                return 0;
            }

            Vector3 r = axis.CrossProduct(baseAxis);
            double cosAlpha = baseAxis.DotProduct(v);
            // Clamping to [−1, 1] keeps rounding error from making Acos return NaN.
            double alpha = Math.Acos(Util.Min(1, Util.Max(-1, cosAlpha)));

            //Rotation von -360° bis 360° möglich machen
            for (; alpha < 0; alpha += 2D * Math.PI) {
            }
            for (; alpha > 2D * Math.PI; alpha -= 2D * Math.PI) {
            }

            if (alpha < double.Epsilon) {
                return 0;
            }

            // Acos alone cannot tell the two sides apart. On the negative side of r, the angle is
            // taken the long way round, which covers the full circle.
            if (r.DotProduct(v) < 0) {
                alpha = 2D * Math.PI - alpha;
            }
            return alpha;
        }
    }
}
