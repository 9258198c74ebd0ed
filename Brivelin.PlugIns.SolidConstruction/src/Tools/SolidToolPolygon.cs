/*
 * Interactive tool that turns a closed polygon into an extruded solid element and inserts it into
 * the document. The polygon can come from clicked points, from a key press that ends input, from
 * finishing the tool, or from a received Poly3; each of these paths ends in CreateExtrusion. A
 * received Plane becomes the reference plane and constrains further input to it; otherwise the
 * first polygon's own plane is adopted. CreateExtrusion flattens the polygon into the reference
 * plane's xy system, centers it, copies it into the root extrusion node of the shared properties,
 * and places the element back in world space, lifted by half its height along the plane normal.
 */
using System.Windows.Forms;

using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CySolid.Csg;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
    public class SolidToolPolygon : ToolPolygon
    {
        /// <summary>
        /// Extrusion properties from the application's shared store; the constructor adds defaults
        /// when the list is empty, so CreateExtrusion can find SolidConstructionProperties in it.
        /// </summary>
        private readonly BasePropertiesCollList baseProps;
        /// <summary>
        /// Set by a received Plane, by the Tag of a received Poly3, or by the first CreateExtrusion
        /// from the polygon's own plane; once set, it is kept, and later polygons are oriented to
        /// match it.
        /// </summary>
        private Plane referencePlane;
        /// <summary>
        /// Becomes non-null once a Poly3 is received, and from then on TransferObject reports the
        /// tool as finished.
        /// </summary>
        private Poly3 poly3D;

        public SolidToolPolygon (Document doc, BFoil foil) :
            base(doc, foil, SolidConstruction.GetToolName(PrimitiveType.Extrusion), null, ExclusiveMode.NonExclusive, PolyType.ClosedFixNumSlaves)
        {
            // Points are not limited to the working plane; a received reference plane is applied
            // as a constraint in OnDataReceived.
            restrictToWorkingPlane = false;

            this.baseProps = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidConstruction), (int)PrimitiveType.Extrusion);
            if (this.baseProps.Count == 0)
            {
                this.baseProps.Add(new SolidConstructionProperties(PrimitiveType.Extrusion));
            }

            this.CreateDefaultCursor(true);
        }

        public Plane ReferencePlane
        {
            get { return this.referencePlane; }
        }

        #region Overrides of Tool

        // properties for default properties dialog
        public override BasePropertiesCollList Properties
        {
            get
            {
                return this.baseProps;
            }
        }

        // finish tool
        public override Result Finish(bool aborted)
        {
            // The base finishes polygon input first; when not aborted, the extrusion is created
            // and success is returned whatever the base reported.
            Result result = base.Finish(aborted);

            if (!aborted)
            {
                CreateExtrusion();
                return Result.FinishedSuccess;
            }

            return result;
        }
        protected override Result TransferPoint(Vector3 point)
        {
            Result result = base.TransferPoint(point);

            // Only a finished and valid polygon creates an element; any other outcome is reported
            // as NoOperation.
            if (result == Result.FinishedSuccess && this.Poly.IsValid)
            {
                CreateExtrusion();
                return Result.FinishedSuccess;
            }

            return Result.NoOperation;
        }

        public override void OnDataReceived(Result result)
        {
            if (this.resultingObject is Plane)
            {
                this.referencePlane = this.resultingObject as Plane;

                // Clearing first leaves exactly one plane constraint, replacing any pushed for an
                // earlier plane.
                this.ToolConstraintStack.Clear();
                this.ToolConstraintStack.Push(new ToolConstraintPlane(this.referencePlane));
            }
            else if (this.resultingObject is Poly3)
            {
                this.poly3D = this.resultingObject as Poly3;
                if (this.poly3D != null)
                {
                    this.Poly.CopyValuesFrom(this.poly3D);

                    // If the Tag is not a Plane this becomes null, and CreateExtrusion then falls
                    // back to the polygon's own plane.
                    this.referencePlane = this.poly3D.Tag as Plane;

                    CreateExtrusion();
                }
            }

            base.OnDataReceived(result);
        }

        public override Result TransferObject()
        {
            if (this.poly3D != null)
            {
                return Result.FinishedSuccess;
            }

            return base.TransferObject();
        }

        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnKeyDown(sender, e, viewMap);
            if (result == Result.FinishedSuccess)
            {
                CreateExtrusion();
                return Result.FinishedSuccess;
            }

            return result;
        }
        #endregion

        #region Private
        private void CreateExtrusion()
        {
            if (this.referencePlane != null)
            {
                Plane plane = this.Poly.GetPolygonPlane();
                // When the polygon's normal differs from the reference normal, for example it
                // points the opposite way, Revert is called on the polygon so its orientation
                // follows the reference plane.
                if (!this.referencePlane.Normal.NearEqual(plane.Normal))
                {
                    this.Poly.Revert();
                }
            }
            else
            {
                this.referencePlane = this.Poly.GetPolygonPlane();
            }

            SolidConstructionProperties baseProps = this.baseProps.GetTypedObject(typeof(SolidConstructionProperties)) as SolidConstructionProperties;

            // Without construction properties or an extrusion root node nothing is inserted,
            // although the steps above may already have reverted the polygon or set the reference
            // plane.
            if (baseProps == null)
            {
                return;
            }

            CsgNodeExtrusion rootExtrusion = baseProps.SolidTree.Root as CsgNodeExtrusion;
            if (rootExtrusion == null)
            {
                return;
            }

            // transfer polygon to xy-plane
            Matrix4 matrix = this.referencePlane.CreateInverseMatrix();
            // Transform changes this.Poly in place, so from here on the tool's polygon holds
            // plane-local coordinates.
            this.Poly.Transform(matrix);

            // remove unnecessary points
            Poly2 poly2D = new Poly2(this.Poly);
            poly2D.RemoveUnnecessaryPoints();

            // move polygon so that its center is now the origin of its system
            Vector2 center = poly2D.GetCenter();
            // Example: center (3, 2) moves vertex (5, 2) to (2, 0); the removed offset is restored
            // in objMatrix.
            poly2D.Translate(-center);

            // init solid settings
            rootExtrusion.Poly.CopyValuesFrom(poly2D);

            // The element matrix first restores the center offset in local xy, then maps back to
            // world space with the inverse of the flattening matrix, then shifts by half of
            // SolidHeight along the normal, so a height of 2 moves the element 1 unit.
            Matrix4 objMatrix = Matrix4.Translation(center.x, center.y, 0);

            objMatrix.PostConcat(matrix.Inverse());
            objMatrix.PostTranslate(0.5 * rootExtrusion.SolidHeight * this.referencePlane.Normal);

            // init element and transfer to document
            BaseSolidConstruction element = new BaseSolidConstruction(this.document, this.baseProps, false);
            element.Transform(objMatrix, false);
            element.ConstructSolidGeometry();
            this.document.Insert(element, this.foil, this.undoText);
        }
        #endregion
    }
}
