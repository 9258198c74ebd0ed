/*
 * Moves a whole building horizontally by a translation taken from the cursor. The constructor
 * gathers every movable top-level object of the current building, plus the building itself, and
 * computes an outline contour. Without a reference point, the contour's bounding-box center
 * becomes the start point at once; otherwise the first click sets it. Mouse moves recompute the
 * translation (cursor minus start plus the chosen corner offset, with z cleared) and show it in
 * the options control. The next click, or a successful Finish, applies it to all objects through
 * the document. CalculateAngle measures the cursor's angle around Z from the Y axis.
 */
using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
    public class MoveBuildingTool : Tool
    {
        /// <summary>
        /// Objects moved together; the building object is appended last, after its stories'
        /// objects.
        /// </summary>
        private readonly BaseObjectCollList allBaseObjects = new BaseObjectCollList();
        private readonly Vector3 axis = new Vector3(0, 0, 1);
        private readonly Vector3 baseAxis = new Vector3(0, 1, 0);
        private readonly BBuilding building;
        /// <summary>
        /// Updated in place by each mouse move; Translation exposes this same instance.
        /// </summary>
        protected readonly Vector3 translation = new Vector3();
        private Poly3List contour;
        /// <summary>
        /// Null until a reference is known; TransferPoint and SetStatusbarText treat null as the
        /// reference point still being awaited.
        /// </summary>
        private Vector3 startPoint;

        public MoveBuildingTool(IViewMap viewMap, Document doc, BFoil foil, string undoText, Cursor cursor,
                                ExclusiveMode exclusiveMode, bool withReferencePoint)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            exclusivityMode = ExclusiveMode.Exclusive;
            startViewMap = viewMap;
            var foilArchitecture = foil as BFoilAEC;
            if (foilArchitecture != null)
            {
                var environment = AECManager.GetEnvironment(document);
                // The building comes from the document's environment, not from the foil's story.
                building = environment.CurrentBuilding;
                _CollectAllBuildingObjects();
                _CalcCountour();
                // If a reference point is requested, or there is nothing to outline, the standard
                // move cursor is used and the start point stays null for the first click. With a
                // null contour, no click is ever accepted.
                if (withReferencePoint || contour == null)
                {
                    this.cursor = new CursorStandard(this, CursorStandard.CursorType.MoveBuilding);
                    return;
                }

                var polyList = new Poly2List();
                foreach (Poly3 poly in contour)
                {
                    polyList.Add(new Poly2(poly));
                }
                // Example: a contour box from (0,0) to (10,6) gives a start point at (5,3).
                var ct = polyList.GetBBox().GetCenter();
                startPoint = new Vector3(ct);
                lastTransferPoint = new Vector3(startPoint);
                this.cursor = new CursorBaseObject(this, allBaseObjects, startPoint);
                // Offsets from the start point to the four corners of the first contour polygon's
                // box at its lowest z, in the order lower left, lower right, upper right, upper
                // left. For the box above they are (5,3), (-5,3), (-5,-3) and (5,-3) in x and y.
                var boundingBox3 = new BBox3();
                boundingBox3.AddBounds(contour[0].GetBBox());
                var lowerLeft = boundingBox3.min;
                var upperRight = boundingBox3.max;
                toggleOffsets.Add(startPoint - new Vector3(lowerLeft.x, lowerLeft.y, lowerLeft.z));
                toggleOffsets.Add(startPoint - new Vector3(upperRight.x, lowerLeft.y, lowerLeft.z));
                toggleOffsets.Add(startPoint - new Vector3(upperRight.x, upperRight.y, lowerLeft.z));
                toggleOffsets.Add(startPoint - new Vector3(lowerLeft.x, upperRight.y, lowerLeft.z));

                optionsControl = new ToolMoveBuildingOptionsControl(this, false, false, true);
            }
        }

        public Vector3 Axis
        {
            get { return axis; }
        }

        public Vector3 BaseAxis
        {
            get { return baseAxis; }
        }

        public Vector3 StartPoint
        {
            get { return startPoint; }
        }

        public Vector3 Translation
        {
            get { return translation; }
        }

        #region Protected overrides

        protected override Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);
            if (contour == null)
            {
                return Result.Undefined;
            }

            // On the first click in reference-point mode, the click becomes the start point, and
            // the corner offsets, options control and object preview cursor are set up. Returning
            // Undefined keeps the tool running for the second click.
            if (startPoint == null)
            {
                startPoint = new Vector3(currentPoint);
                var boundingBox3 = new BBox3();
                boundingBox3.AddBounds(contour[0].GetBBox());
                var lowerLeft = boundingBox3.min;
                var upperRight = boundingBox3.max;
                toggleOffsets.Add(startPoint - new Vector3(lowerLeft.x, lowerLeft.y, lowerLeft.z));
                toggleOffsets.Add(startPoint - new Vector3(upperRight.x, lowerLeft.y, lowerLeft.z));
                toggleOffsets.Add(startPoint - new Vector3(upperRight.x, upperRight.y, lowerLeft.z));
                toggleOffsets.Add(startPoint - new Vector3(lowerLeft.x, upperRight.y, lowerLeft.z));

                optionsControl = new ToolMoveBuildingOptionsControl(this, false, false, true);
                UpdateAllViews(ViewUpdateReason.Default);

                cursor = new CursorBaseObject(this, allBaseObjects, startPoint);
                UpdateAllViews(ViewUpdateReason.Undefined);
                return Result.Undefined;
            }

            // Any later click applies the current translation and finishes.
            _MoveObjects();
            UpdateAllViews(ViewUpdateReason.Default);
            return Result.Finished;
        }

        public override Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
        {
            var result = base.OnMouseMove(sender, e, viewMap);
            // currentPoint has been updated by the base handler, so the translation follows the
            // cursor; only x and y are shown because z is always cleared.
            _CalcTranslationPoint(currentPoint);
            var moveBuildingOptionsControl = optionsControl as ToolMoveBuildingOptionsControl;
            if (moveBuildingOptionsControl != null)
            {
                moveBuildingOptionsControl.CurrentDX = translation.x;
                moveBuildingOptionsControl.CurrentDY = translation.y;
            }
            return result;
        }

        public override void SetStatusbarText()
        {
            if (startPoint == null)
            {
                Application.StatusbarText = Brivelin.CyCore.ResourceHelper.GetString("strReferencePoint");
            }
        }

        public override Result Finish(bool aborted)
        {
            var result = base.Finish(aborted);
            // The move is applied here only when not aborted and the base reports Finished. A
            // non-aborted Finish returns Undefined; an aborted one returns the base result.
            if (!aborted && result == Result.Finished)
            {
                _MoveObjects();
            }
            return (aborted) ? result : Result.Undefined;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the angle in radians, in [0, 2π), from BaseAxis to the direction from the start
        /// point to point, measured around Axis. The component along Axis is zeroed first when Axis
        /// matches a unit axis. A zero-length direction or a missing start point gives 0.
        /// </summary>
        public double CalculateAngle(Vector3 point)
        {
            if (startPoint == null || axis == null || baseAxis == null)
            {
                return 0.0;
            }

            var direction = point - startPoint;
            if (axis.NearEqual(Vector3.unitX))
            {
                direction.x = 0.0;
            }
            else if (axis.NearEqual(Vector3.unitY))
            {
                direction.y = 0.0;
            }
            else if (axis.NearEqual(Vector3.unitZ))
            {
                direction.z = 0.0;
            }

            if (direction.Normalize() < Double.Epsilon)
            {
                return 0.0;
            }

            // With Axis Z and BaseAxis Y, n is -X; its sign against the direction tells on which
            // side of BaseAxis the direction lies.
            var n = axis.CrossProduct(baseAxis);

            // After Normalize the direction has unit length, and BaseAxis is unit length, so the
            // dot is a cosine and Acos yields 0 to π.
            var angle = Math.Acos(baseAxis.DotProduct(direction));
            while (angle < 0.0)
            {
                angle += 2 * Math.PI;
            }
            while (angle > 2 * Math.PI)
            {
                angle -= 2 * Math.PI;
            }

            if (angle < Double.Epsilon)
            {
                return 0.0;
            }

            // Example: a point one unit in +x from the start gives acos(0) = π/2, and n·direction
            // = -1, so the angle becomes 3π/2; one unit in -x stays π/2.
            if (n.DotProduct(direction) < 0.0)
            {
                angle = 2 * Math.PI - angle;
            }

            return angle;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Uses the convex hull of all stories' outlines at z 0, or else the starting 2D view's
        /// polygons of constructional elements. An empty fallback list becomes null, so the tool
        /// treats it as having no contour.
        /// </summary>
        private void _CalcCountour()
        {
            var contours = new Poly2List();
            for (int i = 0; i < building.Stories.Count; i++)
            {
                var story = building.Stories[i];
                var outline = story.GetOutlineContours();
                if (outline != null && outline.Count > 0)
                {
                    contours.AddRange(outline);
                }
            }
            if (contours.Count > 0)
            {
                contour = new Poly3List();
                contour.Add(new Poly3(contours.ConvexHull(), 0.0));
            }
            else
            {
                var viewMan = startViewMap.ViewMan as ViewMan2D;
                if (viewMan != null)
                {
                    contour = new Poly3List();
                    foreach (var obj in allBaseObjects)
                    {
                        BaseObject objX = (BaseObject)obj;
                        BConstructionalElement foilComponent = objX as BConstructionalElement;
                        if (foilComponent != null)
                        {
                            contour.Add(new Poly3(foilComponent.GetPoly2D(viewMan)));
                        }
                    }
                    if (contour.Count == 0)
                    {
                        contour = null;
                    }
                }
            }
        }

        private void _CollectAllBuildingObjects()
        {
            allBaseObjects.Clear();
            foreach (BStory story in building.Stories)
            {
                foreach (BFoil foil in story.Foils.BaseObjectList)
                {
                    foreach (BaseObject obj in foil.BaseObjectList)
                    {
                        // AEC elements that are part of a tree are skipped.
                        AECElement aecObj = obj as AECElement;
                        if ((aecObj == null) || (!aecObj.IsPartOfTree))
                        {
                            try
                            {
                                // An object qualifies if it can be moved or deleted and has either
                                // no mutation parent or a parent that can be neither moved nor
                                // deleted; objects under a movable or deletable parent are left to
                                // that parent.
                                if (!(obj.IsMutableBy(Modifications.Move) || (obj.IsMutableBy(Modifications.Delete))))
                                {
                                    continue;
                                }
                                var mutationParent = obj.GetMutationParent(Modifications.Move | Modifications.Delete);
                                if (mutationParent == null)
                                {
                                    allBaseObjects.Add(obj);
                                    continue;
                                }
                                if (!(mutationParent.IsMutableBy(Modifications.Move) || (mutationParent.IsMutableBy(Modifications.Delete))))
                                {
                                    allBaseObjects.Add(obj);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing check only logs the exception and skips that object,
                                // so collection continues with the rest.
                                Logging.Log(this, ex);
                            }
                        }
                    }
                }
            }
            // The building itself is moved along with its contents.
            allBaseObjects.Add(building);
        }

        private void _CalcTranslationPoint(Vector3 point)
        {
            if (startPoint == null)
            {
                return;
            }

            // The corner offset makes that corner, not the start point, follow the cursor.
            // Example: start (5,3), cursor (12,7) and offset (5,3) give translation (12,7,0),
            // which moves the lower left corner (0,0) onto the cursor.
            translation.CopyValuesFrom(point-startPoint+ToggleOffset);
            // Clearing z keeps the move horizontal, whatever the cursor's height.
            translation.z = 0.0;
        }

        private void _MoveObjects()
        {
            // Views are disabled during the move and re-enabled in finally only if the disable
            // call returned true.
            var enabledViewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.Voluntarily);
            try
            {
                var nCount = allBaseObjects.Count;
                // The document call takes one translation per object, so a vector equal to the
                // current translation is added nCount times.
                var point3Ds = new Vector3List(nCount);
                for (var i = 0; i < nCount; i++)
                {
                    point3Ds.Add(new Vector3(translation));
                }
                document.MoveObjects(allBaseObjects, point3Ds, true);
            }
            finally
            {
                if (enabledViewMans)
                {
                    document.EnableAllViewMans(true);
                }
            }

            UpdateAllViews(ViewUpdateReason.Default);
        }

        #endregion
    }
}
