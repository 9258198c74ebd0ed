/*
 * Draws a rectangle on a plane picked beforehand and creates it as a surface. OnDataReceived
 * stores the plane and the owning object from a PlaneSelection and constrains input to that plane.
 * Once the inherited rectangle tool has two points, TransferPoint builds the rectangle from them
 * using the plane normal. It then calls SurfaceEditor.CreateSurface with the owner's Guid.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.PlugIns.SurfaceEditor.Tools;
using SurfaceEditor.Cursors;
using SurfaceSupport;

namespace Brivelin.PlugIns.SurfaceEditor.Tools
{
    /// <summary>
    /// Implements the functionality to create rectangles on a selected surface plane as surfaces.
    /// </summary>
    public class ToolSurfaceRectangle : ToolRectangle
    {
        #region Members

        /// <summary>
        /// Null until a PlaneSelection with a plane arrives.
        /// </summary>
        private Plane referencePlane;
        private BaseObject baseObject;
        private SurfaceProperties surfaceProperties;
        #endregion

        #region Construction/Creation

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="doc">The document this tool is running for.</param>
        /// <param name="foil">The current foil. It might be needed for tools to work.</param>
        /// <param name="undoText">The text for the undo item.</param>
        /// <param name="cursor">The cursor for the tool.</param>
        public ToolSurfaceRectangle(Document doc, BFoil foil, string undoText, CyCore.Cursors.Cursor cursor)
            : base(doc, foil, undoText, cursor, Tool.ExclusiveMode.ExclusiveX1, 2, ToolRectangle.RectType.Undefined)
        {
            // Points are held on the chosen plane by the constraint from OnDataReceived instead of
            // the working plane.
            restrictToWorkingPlane = false;
            
            RectangleCursor toolSurfaceCursorRectangle = new RectangleCursor(this);
            base.cursor = toolSurfaceCursorRectangle;
            BasePropertiesCollList allSurface = CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSurface));
            // Uses the first registered BaseSurface properties, or a fresh instance when none
            // exist; Properties returns it.
            surfaceProperties = allSurface.Count == 0 ? new SurfaceProperties() : (SurfaceProperties)allSurface[0];
        }
        #endregion

        #region Properties and Methods

        public Plane ReferencePlane
        {
            get { return referencePlane; }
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

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            Result result = base.TransferPoint(point);
            // Only a Done base result with at least two points ends the tool; anything else keeps
            // it running.
            if (result == Result.Done && this.Points.Count >= 2)
            {
                Poly3Ex contours = new Poly3Ex();
                // Without a reference plane no contour is added, and CreateSurface below still
                // receives the empty contour set and a null plane.
                if (this.Points != null && this.Points.Count > 1 && referencePlane != null)
                {
                    // Points 0 and 1 span the rectangle, and the reference normal is passed so its
                    // shape is laid out relative to the chosen plane.
                    Poly3 shape = Poly3.CreateShapeRectangular(this.Points[0], this.Points[1], referencePlane.Normal);
                    contours.Contours.Add(shape);
                }

                List<Guid> parentElements = new List<Guid>();
                // Empty when the selection had no owning object.
                if (baseObject != null)
                    parentElements.Add(baseObject.ObjectGuid);

                Poly3ExList contoursList = new Poly3ExList();
                contoursList.Add(new Poly3Ex(contours));

                SurfaceEditor.CreateSurface(this, contoursList, parentElements, referencePlane);
                return Result.Done;
            }

            return Tool.Result.Running;
        }

        /// <summary>
        /// Is called after selecting the plane and the parent element.
        /// </summary>
        /// <param name="result"></param>
        public override void OnDataReceived(Result result)
        {
            if (resultingObject is PlaneSelection)
            {
                PlaneSelection planeSelection = resultingObject as PlaneSelection;

                // The type check above ensures planeSelection is not null here; a selection
                // without a plane keeps the previous plane and object.
                if (planeSelection.TargetPlane != null)
                {
                    referencePlane = planeSelection.TargetPlane;
                    baseObject = planeSelection.TargetObject;
                }

                // Set the tool constraint.
                toolConstraintStack.Clear();
                // The constraint is replaced in any case, using whichever plane is currently
                // stored, which may be null.
                toolConstraintStack.Push(new ToolConstraintPlane(referencePlane));
            }

            base.OnDataReceived(result);
        }
        #endregion
    }
}
