/*
 * Draws a polygon as a new surface on a plane picked beforehand. OnDataReceived takes the plane
 * and the owning object from a PlaneSelection result, as produced by ToolChoosePlaneAndElement,
 * and constrains input to that plane; the inherited polygon tool then gathers the points. When the
 * polygon is completed through Finish, TransferPoint or OnKeyDown, DoCalculation orients it to the
 * reference plane and passes it, with the owner's Guid, to SurfaceEditor.CreateSurface.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.PlugIns.SurfaceEditor.Tools;
using SurfaceSupport;

namespace Brivelin.PlugIns.SurfaceEditor.Tools
{
    /// <summary>
    /// Implements the functionality to create polygons on a selected surface plane as surfaces.
    /// </summary>
    public class ToolSurfacePolygon : ToolPolygon
    {
        #region Members

        /// <summary>
        /// Stays null until a PlaneSelection with a plane arrives; DoCalculation does nothing while
        /// it is null.
        /// </summary>
        private Plane referencePlane;
        private BaseObject baseObject;
        #endregion

        #region Construction/Creation

        private readonly SurfaceProperties surfaceProperties;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="doc">The document this tool is running for.</param>
        /// <param name="foil">The current foil. It might be needed for tools to work.</param>
        /// <param name="undoText">The text for the undo item.</param>
        /// <param name="cursor">The cursor for the tool.</param>
        /// <param name="exclusiveMode">The exclusive mode for the tool.</param>
        /// <param name="polyType">The polygon type.</param>
        public ToolSurfacePolygon(Document doc, BFoil foil, string undoText, CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode, PolyType polyType)
            : base(doc, foil, undoText, cursor, exclusiveMode, polyType)
        {
            // Input is bound by the plane constraint set in OnDataReceived rather than by the
            // working plane.
            restrictToWorkingPlane = false;

            // Create a default ToolCursor if necessary.
            if (cursor == null)
                this.CreateDefaultCursor(true);

            // Store the pointer to the SurfaceProperties.
            BasePropertiesCollList allSurface = CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSurface));
            // Uses the first registered BaseSurface properties, or a fresh instance when none is
            // registered; Properties returns it.
            surfaceProperties = allSurface.Count == 0 ? new SurfaceProperties() : (SurfaceProperties)allSurface[0];
        }
        #endregion

        #region Properties and Methods

        public Plane ReferencePlane
        {
            get { return referencePlane; }
        }
        public override Result Finish(bool aborted)
        {
            Result result = base.Finish(aborted);

            // Any finish that is not aborted creates the surface and reports Done, whatever the
            // base tool returned.
            if (!aborted)
            {
                DoCalculation();
                return Result.Done;
            }

            return result;
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            Result result = base.TransferPoint(point);
            // Fewer than two points, or any base result other than Done, keeps the tool running.
            if (result == Result.Done && Poly.Points.Count >= 2)
            {
                DoCalculation();
                return Result.Done;
            }

            return Tool.Result.Running;
        }

        public override void OnDataReceived(Result result)
        {
            if (resultingObject is PlaneSelection)
            {
                PlaneSelection planeSelection = resultingObject as PlaneSelection;

                // A selection without a plane keeps the previous plane and object.
                if (planeSelection != null && (planeSelection.TargetPlane != null))
                {
                    referencePlane = planeSelection.TargetPlane;
                    baseObject = planeSelection.TargetObject;
                }

                // Set the tool constraint.
                toolConstraintStack.Clear();
                // The constraint is replaced even then, so it may hold an earlier plane or null.
                toolConstraintStack.Push(new ToolConstraintPlane(referencePlane));
            }

            base.OnDataReceived(result);
        }

        /// <summary>
        /// Called when a key is pressed.
        /// </summary>
        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnKeyDown(sender, e, viewMap);

            if (result == Result.Done)
            {
                DoCalculation();
                return Result.Done;
            }

            return result;
        }

        private void DoCalculation()
        {
            if (referencePlane == null)
                return;

            // The plane through the drawn points takes its normal from their winding; if it
            // differs from the reference normal, for example pointing down while the reference
            // points up, reversing the points flips it to match the reference plane.
            Plane pl = new Plane(Poly);
            if (!referencePlane.Normal.NearEqual(pl.Normal))
                Poly.Revert();

            // Empty when no owning object was picked.
            List<Guid> parentElements = new List<Guid>();
            if (baseObject != null)
                parentElements.Add(baseObject.ObjectGuid);

            Poly3ExList contoursList = new Poly3ExList();

            // The polygon becomes the single contour, with no holes.
            contoursList.Add(new Poly3Ex(Poly));

            // Define the operation.
            SurfaceEditor.CreateSurface(this, contoursList, parentElements, referencePlane);
        }

        public override BasePropertiesCollList Properties
        {
            get
            {
                BasePropertiesCollList basePropertiesCollList = new BasePropertiesCollList();
                basePropertiesCollList.Add(surfaceProperties);
                return basePropertiesCollList;
            }
        }
        #endregion
    }
}
