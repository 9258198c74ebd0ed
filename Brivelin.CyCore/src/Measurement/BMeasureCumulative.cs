namespace Brivelin.CyCore.Measurement {
    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyMath.Geo2D;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.Text;
    using Brivelin.CyCore.V2D;
    using Brivelin.PrilaZo;
    using Brivelin.CyGUI.Drawing;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a cumulative measurement.
    /// </summary>
    [Serializable]
    public class BMeasureCumulative: BMeasure {
        private readonly Vector3 origin;
        private Vector3List measuredPoints;
        private DoubleList labelValues;
        private Vector3List labelPositions;
        private V2DTextModifier[] textModifiers;

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="doc">The parent document.</param>
        /// <param name="view">The view where this measurement will be inserted.</param>
        /// <param name="viewSpecific">If true indicates that this measurement should be 
        /// hosted only by 2D Views. If "false" only 3D Views will contain this measurement.
        /// If the view is not compatible with this setting it will not be created.</param>
        /// <param name="p1">The first point.</param>
        /// <param name="p2">the second point.</param>
        /// <param name="distance">The distance of the measurement from the referenced points.</param>
        /// <param name="onLeftSide">If true the measurement will be created on the left side of the
        /// directed line. If false the measurement will be created on the right side.</param>
        /// <param name="properties"></param>
        /// <param name="cumulativeOrigin"></param>
        public BMeasureCumulative(Document doc, IView view, bool viewSpecific, Vector3 p1,
                Vector3 p2, double distance, bool onLeftSide, MeasureCumulativeProperties properties,
                Vector3 cumulativeOrigin) :
            base(doc, viewSpecific, p1, p2, distance, onLeftSide, MeasureType.CumulativeAuto, properties) {
            // Without an explicit origin, the first point becomes the origin, so values start at 0
            // and never go negative.
            this.origin = cumulativeOrigin ?? new Vector3(p1);

            // set measurement representation on a 2D or Section view
            ViewMap2D vm = view.ViewMap as ViewMap2D;
            if (vm == null) {
                return;
            }

            this.CreateLines(vm.ViewMan2D);
            this.CreateChildTexts();
        }
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="doc">The parent document.</param>
        /// <param name="view">The view where this measurement will be inserted.</param>
        /// <param name="viewSpecific">If true indicates that this measurement should be 
        /// hosted only by 2D Views. If "false" only 3D Views will contain this measurement.
        /// If the view is not compatible with this setting it will not be created.</param>
        /// <param name="points">A list of points defining the measurement.</param>
        /// <param name="distance">The distance of the measurement from the referenced points.</param>
        /// <param name="onLeftSide">If true the measurement will be created on the left side of the
        /// directed line. If false the measurement will be created on the right side.</param>
        /// <param name="properties"></param>
        /// <param name="cumulativeOrigin"></param>
        public BMeasureCumulative(Document doc, IView view, bool viewSpecific, Vector3List points,
                double distance, bool onLeftSide, MeasureCumulativeProperties properties,
                Vector3 cumulativeOrigin) :
            base(doc, viewSpecific, points, distance, onLeftSide, MeasureType.CumulativeNPoints, properties) {
            // Without an explicit origin, the first listed point becomes the origin.
            this.origin = cumulativeOrigin ?? new Vector3(points[0]);

            // set measurement representation on a 2D or Section view
            ViewMap2D vm = view.ViewMap as ViewMap2D;
            if (vm == null) {
                return;
            }

            this.CreateLines(vm.ViewMan2D);
            this.CreateChildTexts();
        }

        /// <summary>
        /// Initializes a new instance of this class from an existing one.
        /// </summary>
        /// <param name="source">The instance to use as source.</param>
        public BMeasureCumulative(BMeasureCumulative source) : base(source) {
            // The origin is copied so the two instances do not share one vector.
            this.origin = new Vector3(source.origin);
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected BMeasureCumulative(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
            base(info, context) {
            // The key must match the one written in GetObjectData.
            this.origin = (Vector3)info.GetValue("Origin", typeof(Vector3));
        }

        /// <summary>
        /// Invoked after all objects of the document have been de-serialized.
        /// </summary>
        public override void OnDeserializationFinished() {
            base.OnDeserializationFinished();
            // Stored points are reused directly. Otherwise measured points are recomputed, which
            // needs a 2D view to exist.
            if ((object)this.Points != null && this.Points.Count > 0) {
                this.measuredPoints = new Vector3List(this.Points);
            } else {
                this.CreateLines(null);
            }
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/>
        /// with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>
        /// to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>)
        /// for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            info.AddValue("Origin", origin);
        }

        /// <summary>
        /// Inserts this measurement into the view.
        /// </summary>
        /// <param name="viewMan">The parent view of the annotation. It can be a 2D or section view</param>
        public override void Insert2DRep(ViewMan2D viewMan) {
            // Draws only when the view's preference matches this measurement's view-specific flag.
            // Otherwise it returns without drawing.
            if (viewMan.PrefersViewSpecific && !this.IsViewSpecific ||
               !viewMan.PrefersViewSpecific && this.IsViewSpecific) {
                return;
            }

            ViewManSection auxViewMan = viewMan as ViewManSection;

            // if lines are null, try to create them
            if ((object)this.measuredPoints == null || this.measuredPoints.Count <= 0) {
                this.FindMeasuredPoints(viewMan);
                this.ComputeLabelPositions(viewMan);
                if ((object)this.measuredPoints == null || this.measuredPoints.Capacity <= 0) {
                    return; // sanity check
                }
            }

            Vector2 v1 = new Vector2(viewMan.WCtoViewManC(this.P1));
            Vector2 v2 = new Vector2(viewMan.WCtoViewManC(this.P2));
            Vector2 v = v2.SubtractNormalized(v1); // the direction of the line
            Vector2 p = v.Perpendiculared();
            Vector2 pr = v.PerpendicularedRight();
            Vector2 a1, a2; // line after the offset

            // calculate the offset points
            if (this.OnLeftSide) {
                a1 = v1.AddedToPoint(this.Distance, p);
                a2 = v2.AddedToPoint(this.Distance, p);
            } else { // offset on the right side
                a1 = v1.AddedToPoint(this.Distance, pr);
                a2 = v2.AddedToPoint(this.Distance, pr);
            }

            // The dimension line reaches ExtensionLength past both offset ends, along the line
            // direction.
            Vector3
                cs = viewMan.ViewManCtoWC(a1 + v.Inverted() * this.Props.ExtensionLength),
                ce = viewMan.ViewManCtoWC(a2 + v * this.Props.ExtensionLength);


            // Section views insert without clipping, so the dimension stays visible outside the
            // section cut.
            if (auxViewMan != null) {
                auxViewMan.InsertLineSegmentNoClip(this, cs, ce, LineProperties.Default,
                    V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
            } else {
                viewMan.InsertLineSegment(this, cs, ce, LineProperties.Default,
                    V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
            }

            foreach (Vector3 p3 in this.measuredPoints) {
                Vector2 pv = new Vector2(viewMan.WCtoViewManC(p3));
                Vector2 tipv = new Vector2(pv);
                // The selection box starts 0.05 behind each point and runs distanceToText along
                // the line, with a half-width of 0.05 on both sides.
                tipv.AddToPoint(0.05, v.Inverted());

                // selection area
                Poly2 selArea = new Poly2();
                selArea.Points.Add(tipv.AddedToPoint(0.05, p));
                selArea.Points.Add(tipv.AddedToPoint(0.05, pr));
                selArea.Points.Add(selArea.Points[1].AddedToPoint(distanceToText, v));
                selArea.Points.Add(selArea.Points[0].AddedToPoint(distanceToText, v));
                selArea.Closed = true;
                viewMan.InsertPoly2(this, selArea, LineProperties.Default, BMeasure.fillProps, V2DObjectBehaviorFlags.DrawSelectedOnly);

                // leader lines
                pv.AddToPoint(this.Distance, this.OnLeftSide ? p : pr);

                // Each guide tick is centred on the point after the offset, perpendicular to the
                // line, and is GuideLength long.
                Vector3 pc1 = viewMan.ViewManCtoWC(pv.AddedToPoint(Props.GuideLength / 2.0, pr)), pc2 = viewMan.ViewManCtoWC(pv.AddedToPoint(Props.GuideLength / 2.0, p));

                // guide lines
                if (auxViewMan != null)
                    auxViewMan.InsertLineSegmentNoClip(this, pc1, pc2, this.Props.GuideLineProps,
                        V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
                else
                    viewMan.InsertLineSegment(this, pc1, pc2, this.Props.GuideLineProps,
                        V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);

                if (this.Props.MarginStyle == MarginStyle.Serif) {
                    // margin lines
                    Vector2 tpv = pv.AddedToPoint(Props.GuideLength / 2.0, v);
                    tpv = tpv.AddedToPoint(Props.GuideLength / 2.0, p);
                    Vector2 vmr = tpv.SubtractNormalized(pv);

                    Vector3 m1 = viewMan.ViewManCtoWC(pv.AddedToPoint(Props.MarginLength / 2.0, vmr));
                    Vector3 m2 = viewMan.ViewManCtoWC(pv.AddedToPoint(Props.MarginLength / 2.0, vmr.Inverted()));

                    if (auxViewMan != null)
                        auxViewMan.InsertLineSegmentNoClip(this, m1, m2, this.Props.MarginLineProps,
                            V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
                    else
                        viewMan.InsertLineSegment(this, m1, m2, this.Props.MarginLineProps,
                            V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);

                } else {
                    // margin circle
                    Circle2 c = new Circle2(pv, Props.MarginLength / 2.0);
                    // Any other margin style draws a circle of diameter MarginLength, approximated
                    // by 32 segments.
                    Poly2 pd = c.Discretize(32);

                    if (auxViewMan != null)
                        auxViewMan.InsertPoly2ExNoClip(this, new Poly2Ex(pd), LineProperties.Default, FillProperties.Empty, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
                    else
                        viewMan.InsertPoly2Ex(this, new Poly2Ex(pd), LineProperties.Default, FillProperties.Empty, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
                }

            }
        }

        /// <summary>
        /// Gets the position of the specified child text automatically (if possible).
        /// </summary>
        /// <param name="childTextIndex">The index of the child text inside this 
        /// measurement.</param>
        public override Vector3 GetAutoPosition(int childTextIndex) {
            // Building lines on demand needs a 2D view. Without one, labelPositions stays null and
            // the exception below is thrown.
            if ((object)this.measuredPoints == null || (object)this.labelPositions == null) {
                this.CreateLines(null);
            }
            if ((object)this.labelPositions == null) {
                throw new BaseNullReferenceException("labelPositions");
            }
            if (childTextIndex >= this.labelPositions.Count) {
                throw new BaseIndexOutOfRangeException("childTextIndex");
            }

            return new Vector3(this.labelPositions[childTextIndex]);
        }

        /// <summary>
        /// Gets the auto text for the specified index. Used internally.
        /// </summary>
        /// <param name="childTextIndex">The index of the child text inside this
        /// measurement.</param>
        public override string GetAutoText(int childTextIndex) {
            // Label values are computed lazily, and they stay null if there are no measured
            // points.
            if ((object)this.labelValues == null) {
                this.ComputeLabelValues();
            }
            if ((object)this.labelValues == null) {
                throw new BaseNullReferenceException("labelValues");
            }
            if (this.labelValues.Count <= childTextIndex) {
                throw new BaseIndexOutOfRangeException("childTextIndex");
            }
            double d = this.labelValues[childTextIndex];
            string res = this.Props.GetFormatedText(d);
            // A pending TextModifier on the properties is moved into this child's slot and then
            // cleared, so it applies to one label only.
            if (this.Props.TextModifier != null && this.textModifiers != null) {
                try {
                    this.textModifiers[childTextIndex] = this.Props.TextModifier;
                    this.Props.TextModifier = null;
                } catch (Exception ex) {
                    Logging.Log(this, ex);
                }
            }
            return res;
        }

        /// <summary>
        /// Gets the text angle for the specitified child (if possible).
        /// </summary>
        /// <param name="childTextIndex">The index of the child text inside this
        /// measurement.</param>
        public override double GetAutoAngle(int childTextIndex) {
            double a = this.Props.TextProps.Angle;
            // Uses the same angle folding as CreateChildTexts, so the result stays in (-PI/2,
            // PI/2].
            if (a >= 3.0 * System.Math.PI / 2.0 && a <= 2.0 * System.Math.PI) {
                a -= 2.0 * System.Math.PI;
            } else {
                if (a < -System.Math.PI / 2.0 || CyMath.Util.NearEqual(a, -System.Math.PI / 2.0)) {
                    a += System.Math.PI;
                } else {
                    if (a > System.Math.PI / 2.0) {
                        a -= System.Math.PI;
                    }
                }
            }
            return a;
        }

        /// <summary>
        /// Gets the auto horizontal text alignment (if possible)
        /// </summary>
        /// <param name="childTextIndex">The index of the child text inside this
        /// measurement.</param>
        public override HAlignment GetAutoHAlign(int childTextIndex) {
            HAlignment res = HAlignment.Center;
            if (this.Props.TextBehavior == TextBehavior.Top) {
                res = HAlignment.Left;
            } else if (this.Props.TextBehavior == TextBehavior.Bottom) {
                res = HAlignment.Right;
            }
            return res;
        }

        /// <summary>
        /// Gets the auto vertical text alignment (if possible)
        /// </summary>
        /// <param name="childTextIndex">The index of the child text inside this
        /// measurement.</param>
        public override VAlignment GetAutoVAlign(int childTextIndex) {
            return VAlignment.Middle;
        }

        /// <summary>
        /// Gets the auto text modifier for the specified index. Used internally.
        /// </summary>
        /// <param name="childTextIndex">The index of the child text inside this
        /// measurement.</param>
        public V2DTextModifier GetAutoModifier(int childTextIndex) {
            V2DTextModifier ret = null;
            if (this.textModifiers != null && this.textModifiers.Length > childTextIndex) {
                try {
                    ret = this.textModifiers[childTextIndex];
                } catch (Exception ex) {
                    ret = null;
                    Logging.Log(this, ex);
                }
            }
            return ret;
        }

        /// <summary>
        /// Recreates measurement lines. Used internally.
        /// </summary>
        /// <param name="viewMan2D"></param>
        public override void CreateLines(ViewMan2D viewMan2D) {
            // Without a given view, one is looked up. If none is found, nothing is recomputed.
            if (viewMan2D == null)
                viewMan2D = this.FindViewMan2D();
            if (viewMan2D == null) {
                return;
            }
            // NPoints measures the given points as they are. Auto derives its points from
            // intersections with drawing objects.
            if (this.Type == MeasureType.CumulativeNPoints) {
                if ((object)this.Points != null && this.Points.Count > 0) {
                    this.measuredPoints = new Vector3List(this.Points);
                }
                this.ComputeLabelPositions(viewMan2D);
            } else if (this.Type == MeasureType.CumulativeAuto) {
                this.FindMeasuredPoints(viewMan2D);
                this.ComputeLabelPositions(viewMan2D);
            }
        }

        /// <summary>
        /// Handles the <see cref="Document.OnViewCreated"/> event.
        /// </summary>
        protected override void OnViewCreated(ViewEventArgs e) {

        }

        private void FindMeasuredPoints(ViewMan2D viewMan2D) {
            if (viewMan2D == null) {
                return;
            }
            // View-specific views skip measurements that are not view-specific, the same rule
            // Insert2DRep applies.
            if (viewMan2D.PrefersViewSpecific && !this.IsViewSpecific) {
                return;
            }
            if (this.Type == MeasureType.CumulativeNPoints) {
                if ((object)this.Points != null && this.Points.Count > 0) {
                    this.measuredPoints = new Vector3List(this.Points);
                }
                return;
            }
            ViewMap2D vm = viewMan2D[0] as ViewMap2D;
            if (vm == null) {
                return;
            }
            Vector3
                p1 = viewMan2D.ViewPlane.Project(this.P1),
                p2 = viewMan2D.ViewPlane.Project(this.P2);

            BaseObjectCollList measuredObjects = new BaseObjectCollList();
            Vector3List measurePoints = new Vector3List();
            Line3 l3 = new Line3(p1, p2);
            BaseObjectCollList intersectedObjects = viewMan2D.ObjectsIntersectedByLine(vm, l3, null);
            // When nothing is hit, the measurement falls back to its two end points.
            if (intersectedObjects == null) {
                this.measuredPoints = new Vector3List();
                this.measuredPoints.Add(p1);
                this.measuredPoints.Add(p2);
                return;
            }
            foreach (IBaseObject oo in intersectedObjects) {
                BaseObject o = (BaseObject)oo;
                // Only objects on the active foil that can report measure intersections are used.
                // Each one that reports points becomes a reference of this measurement, added
                // once.
                if (ReferenceEquals(o.Foil, vm.ActiveFoil) && o is IMeasureIntersectionLinesProvider) {
                    Vector3List intersectionPoints = new Vector3List();
                    if (vm.GetMeasureIntersectionPoints(o, l3, intersectionPoints)) {
                        if (intersectionPoints.Count > 0) {
                            measurePoints.AddRange(intersectionPoints);
                        }
                        if (!measuredObjects.Contains(o)) {
                            measuredObjects.Add(o);
                        }
                    }
                }
            }
            Vector3List cuttingPoints1 = new Vector3List();

            Vector2 uv1 = new Vector2(viewMan2D.WCtoViewManC(this.P1)), uv2 = new Vector2(viewMan2D.WCtoViewManC(this.P2));

            // Selection sort by distance from the first end in view coordinates. Each pass removes
            // one point, the nearest to uv1, so cuttingPoints1 ends up ordered along the line.
            // Points that coincide with either end are dropped, because p1 and p2 are added
            // separately below.
            while (measurePoints.Count > 0) {
                bool bEdge = false;
                // The starting bound is the full length of the line, so a point farther than that
                // from uv1 is never picked. If no point qualifies, the rest are left out.
                double dist = p1.GetDistanceTo(p2);
                int ind = -1;
                int i;
                for (i = 0; i < measurePoints.Count; i++) {
                    Vector2 pp = new Vector2(viewMan2D.WCtoViewManC(measurePoints[i]));
                    bEdge = (pp.NearEqual(uv1) || pp.NearEqual(uv2));
                    if (bEdge) {
                        ind = i;
                        break;
                    }
                    if (uv1.GetDistanceTo(pp) < dist) {
                        dist = uv1.GetDistanceTo(pp);
                        ind = i;
                    }
                }
                if (ind != -1) {
                    if (!bEdge) {
                        cuttingPoints1.Add(measurePoints[ind]);
                    }
                    measurePoints.RemoveAt(ind);
                } else {
                    break;
                }
            }
            // Several objects can meet the line at the same point. Duplicates would give
            // zero-length segments and repeated labels.
            cuttingPoints1.RemoveDuplicates();
            this.measuredPoints = new Vector3List();
            this.measuredPoints.Add(p1);
            this.measuredPoints.AddRange(cuttingPoints1);
            this.measuredPoints.Add(p2);
            foreach (IBaseObject i_o in measuredObjects) {
                BaseObject bob = (BaseObject)i_o;
                if (!this.IsAlreadyReferenced(bob)) {
                    this.AddReferenceTo(bob);
                }

            }
        }

        private void CreateChildTexts() {
            if ((object)this.measuredPoints == null || this.measuredPoints.Count <= 0) {
                return;
            }

            ViewMan2D vm = null;
            IView view = null;
            // Prefers the active 2D view map. Otherwise it uses the first document view that has
            // one, and without any 2D view no texts are created.
            ViewMap2D a = Application.ActiveViewMap as ViewMap2D;
            if (a == null) {
                foreach (IView docView in this.Document.Views) {
                    a = docView.ViewMap as ViewMap2D;
                    if (a != null) {
                        vm = a.ViewMan as ViewMan2D;
                        view = docView;
                        break;
                    }
                }
            } else {
                vm = a.ViewMan as ViewMan2D;
                view = a.View;
            }
            if (vm == null || view == null) {
                return;
            }
            this.ComputeLabelValues();
            Vector2
                v1 = new Vector2(vm.WCtoViewManC(this.P1)),
                v2 = new Vector2(vm.WCtoViewManC(this.P2));

            Vector2 v = v2.SubtractNormalized(v1); // the direction of the line (normalized perpendicular);

            bool onLeft = this.OnLeftSide;
            if (onLeft)
                v.Perpendicular();
            else
                v.PerpendicularRight();

            // The same side flip is applied in ComputeLabelPositions, and both must agree or text
            // angle and placement will not match.
            if (v1.x > v2.x || v1.y > v2.y) {
                onLeft = !onLeft;
            }
            double angle = Props.TextProps.Angle;
            // Turns the text a quarter turn so it runs across the dimension line, toward the
            // chosen side.
            angle += (onLeft ? -System.Math.PI / 2.0 : System.Math.PI / 2.0);
            // Folds the angle into (-PI/2, PI/2], so text never reads upside down. For example,
            // 7PI/4 becomes -PI/4, and -PI/2 becomes PI/2.
            if (angle >= 3.0 * System.Math.PI / 2.0 && angle <= 2.0 * System.Math.PI) {
                angle -= 2.0 * System.Math.PI;
            } else {
                if (angle < -System.Math.PI / 2.0 || CyMath.Util.NearEqual(angle, -System.Math.PI / 2.0)) {
                    angle += System.Math.PI;
                } else {
                    if (angle > System.Math.PI / 2.0) {
                        angle -= System.Math.PI;
                    }
                }
            }
            // The folded angle is written back into the shared properties. Each child text then
            // copies those properties at creation.
            Props.TextProps.Angle = angle;

            int childIndex = 0;
            foreach (Vector3 mPoint in this.measuredPoints) {
                Vector2 p;
                p = new Vector2(vm.WCtoViewManC(mPoint));
                // Each label sits at the measured point shifted by Distance along the side
                // perpendicular, on the dimension line.
                p.AddToPoint(this.Distance, v);
                // The childIndex handed to each text is the index later used by GetAutoText,
                // GetAutoPosition and GetAutoModifier, so it must follow measuredPoints order.
                BMeasureText txt = new BMeasureText(this.Document, this, view, new TextProperties(Props.TextProps), childIndex);
                txt.Transformation.Reset();
                txt.Transformation.MoveTo(vm.ViewManCtoWC(p));

                childIndex++;
            }
        }

        /// <summary>
        /// Fills labelValues with one running distance per measured point, summed along the
        /// polyline. Without an origin match the first point is 0 and the rest add segment lengths,
        /// e.g. points at 0, 3 and 7 along a line give 0, 3, 7. When a point after the first equals
        /// the origin, the values are rebuilt around it: 0 there, negative before and positive
        /// after.
        /// </summary>
        private void ComputeLabelValues() {
            if ((object)this.measuredPoints == null || this.measuredPoints.Count <= 0) {
                return;
            }
            if ((object)this.labelValues == null) {
                this.labelValues = new DoubleList();
            } else {
                this.labelValues.Clear();
            }
            double dist = 0.0;
            this.labelValues.Add(dist);
            for (int i = 1; i < this.measuredPoints.Count; i++) {
                // Index 0 is never tested against the origin, so an origin at the first point
                // falls through to the plain running sum, which already starts at 0 there.
                if (this.origin.NearEqual(this.measuredPoints[i])) {
                    dist = 0.0;
                    int origInd = i;
                    // A fresh array sized to every point replaces the partial list built so far,
                    // so the loop below must fill every slot before the break.
                    double[] pos = new double[this.measuredPoints.Count];
                    pos[i] = 0.0;
                    // backwards from the origin
                    for (; i > 0; i--) {
                        double d = (this.measuredPoints[i] - this.measuredPoints[i - 1]).Length;
                        dist -= d;
                        pos[i - 1] = dist;
                    }
                    // forward from the origin
                    i = origInd + 1;
                    dist = 0.0;
                    for (; i < this.measuredPoints.Count; i++) {
                        double d = (this.measuredPoints[i] - this.measuredPoints[i - 1]).Length;
                        dist += d;
                        pos[i] = dist;
                    }
                    this.labelValues.Clear();
                    this.labelValues.AddRange(pos);
                    // The whole list was rebuilt from pos, so the outer loop must stop here.
                    // Otherwise it would go on adding values to the list.
                    break;
                } else {
                    dist += (this.measuredPoints[i] - this.measuredPoints[i - 1]).Length;
                    this.labelValues.Add(dist);
                }
            }
            // Sized to match the labels, one slot per child text. GetAutoText and GetAutoModifier
            // index into it by child index.
            this.textModifiers = new V2DTextModifier[this.labelValues.Count];
        }
        private void ComputeLabelPositions(ViewMan2D viewMan2D) {
            if (viewMan2D == null) {
                return;
            }
            if ((object)this.labelPositions == null) {
                this.labelPositions = new Vector3List();
            }
            this.labelPositions.Clear();
            Vector2
                v1 = new Vector2(viewMan2D.WCtoViewManC(this.P1)),
                v2 = new Vector2(viewMan2D.WCtoViewManC(this.P2));

            Vector2 v = v2.SubtractNormalized(v1); // the direction of the line (normalized perpendicular)

            bool onLeft = this.OnLeftSide;
            if (onLeft)
                v.Perpendicular();
            else
                v.PerpendicularRight();

            if (v1.x > v2.x || v1.y > v2.y) {
                onLeft = !onLeft;
            }
            // The label is offset by half the guide length along the side perpendicular, so Top
            // and Bottom text clears the guide tick. The sign depends on the side after the flip,
            // and Middle puts the text on the line.
            double offset = this.Props.GuideLength / 2.0;
            if (this.Props.TextBehavior == TextBehavior.Top && !onLeft) {
                offset *= -1.0;
            } else if (this.Props.TextBehavior == TextBehavior.Top && onLeft) {
                offset *= 1.0;
            } else if (this.Props.TextBehavior == TextBehavior.Bottom && !onLeft) {
                offset *= 1.0;
            } else if (this.Props.TextBehavior == TextBehavior.Bottom && onLeft) {
                offset *= -1.0;
            } else if (this.Props.TextBehavior == TextBehavior.Middle) {
                offset = 0.0;
            }

            foreach (Vector3 mPoint in this.measuredPoints) {
                Vector2 p;
                p = new Vector2(viewMan2D.WCtoViewManC(mPoint));
                p.AddToPoint(this.Distance, v);
                p.AddToPoint(offset, v);
                this.labelPositions.Add(viewMan2D.ViewManCtoWC(p));
            }
        }
    }
}
