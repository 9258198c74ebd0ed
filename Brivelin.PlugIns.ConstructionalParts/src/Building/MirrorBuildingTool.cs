/*
 * Mirrors a whole building across a line picked with two points. When the foil belongs to a story,
 * the constructor gathers every mirrorable top-level object of that story's building and computes
 * an outline contour. Without a contour the tool never acts. The second picked point ends the
 * tool: the line's midpoint and a vector built from its direction go to the document's mirror
 * operation, which runs with view managers disabled, and all views are then redrawn.
 */
using Brivelin.CyAEC;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
    public class MirrorBuildingTool : ToolTwoPoints
    {
        /// <summary>
        /// Objects to mirror, filled once in the constructor from every story of the building; only
        /// top-level mirror targets are kept.
        /// </summary>
        private readonly BaseObjectCollList baseObjects = new BaseObjectCollList();
        private BBuilding architectBuilding;
        private Poly3List contour;
        private Vector3 lastMirroringPoint;
        private Line3 mirroringLine;
        private Vector3 mirroringPoint;

        public MirrorBuildingTool(IViewMap viewMap, Document doc, BFoil foil, string undoText, Cursor cursor,
                                  ExclusiveMode exclusiveMode, bool withReferencePoint)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            // The exclusive mode parameter goes to the base but is overridden here, so this tool
            // always runs exclusively.
            exclusivityMode = ExclusiveMode.Exclusive;

            startViewMap = viewMap;
            var foilArchitecture = foil as BFoilAEC;
            // For a foil that is not an architectural foil, no objects or contour are set, so
            // TransferPoint returns Undefined for every point.
            if (foilArchitecture != null)
            {
                architectBuilding = foilArchitecture.Story.Building;
                _CollectAllBuildingObjects();
                _CalcCountour();
                this.cursor = new CursorStandard(this, CursorStandard.CursorType.MirrorBuilding);
            }
        }

        #region Protected overrides

        protected override Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);
            if (contour == null)
            {
                return Result.Undefined;
            }

            // A mirror line needs both points; the first click only fixes StartPoint.
            if (Count <= 1)
            {
                return Result.Undefined;
            }

            // Example: picks (0,0,0) and (4,2,5) give mirroringPoint (2,1,2.5); the Vector2
            // conversion drops z, so the direction (4,2) normalizes to about (0.894,0.447) before
            // Perpendicular is applied.
            mirroringLine = new Line3(StartPoint, currentPoint);
            mirroringPoint = mirroringLine.p1.MidPoint(mirroringLine.p2);
            var tm = new Vector2(mirroringLine.p2 - mirroringLine.p1).Normalized();
            tm.Perpendicular();
            lastMirroringPoint = new Vector3(tm);

            _MirrorObjects();

            return Result.Finished;
        }

        public override void SetStatusbarText()
        {
            if (Count < 2)
            {
                Application.StatusbarText = ResourceHelper.GetString("strMirrorBuilding");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Prefers the convex hull of all stories' outline contours, placed at z 0 as a single
        /// polygon. If no story has an outline, it falls back to each constructional element's 2D
        /// polygon in the starting view, which needs that view to be 2D. With neither, contour
        /// stays null.
        /// </summary>
        private void _CalcCountour()
        {
            var contours = new Poly2List();
            for (int i = 0; i < architectBuilding.Stories.Count; i++)
            {
                var story = architectBuilding.Stories[i];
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
                    foreach (var obj in baseObjects)
                    {
                        BaseObject objX = (BaseObject)obj;
                        var foilComponent = objX as BConstructionalElement;
                        if (foilComponent != null)
                        {
                            contour.Add(new Poly3(foilComponent.GetPoly2D(viewMan)));
                        }
                    }
                }
            }
        }

        private void _MirrorObjects()
        {
            // View managers are disabled while the document mirrors, and re-enabled in finally
            // only if the disable call returned true, so an exception during mirroring does not
            // leave them off.
            var enabledViewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.Voluntarily);
            try
            {
                document.MirrorObjects(baseObjects, mirroringPoint, lastMirroringPoint, true);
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

        private void _CollectAllBuildingObjects()
        {
            baseObjects.Clear();
            foreach (BStory story in architectBuilding.Stories)
            {
                foreach (BFoil foil in story.Foils.BaseObjectList)
                {
                    foreach (BaseObject obj in foil.BaseObjectList)
                    {
                        // An object is taken only if it can be mirrored and has no mirrorable
                        // mutation parent; an object whose parent can itself be mirrored is left
                        // out.
                        if (!obj.IsMutableBy(Modifications.Mirror | Modifications.MirrorCopy))
                        {
                            continue;
                        }
                        var mutationParent = obj.GetMutationParent(Modifications.Mirror | Modifications.MirrorCopy);
                        if (mutationParent == null || !mutationParent.IsMutableBy(Modifications.Mirror | Modifications.MirrorCopy))
                        {
                            baseObjects.Add(obj);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
