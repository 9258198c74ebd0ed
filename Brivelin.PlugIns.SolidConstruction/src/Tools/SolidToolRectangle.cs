/*
 * Interactive tool that creates a solid element from two corner points, either a construction or a
 * subtraction as chosen at construction time, for a given primitive type. A received Plane becomes
 * the reference plane and constrains input to it. When the base reports the rectangle finished,
 * the rectangle's bounding box sizes the root solid node, and the element is rotated to the plane
 * normal, placed at the corners' midpoint, lifted by half its height and inserted.
 */
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CySolid.Csg;

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
    public class SolidToolRectangle : ToolRectangle
    {
        /// <summary>
        /// Picks both the properties list and the element class; it is fixed for the tool's
        /// lifetime.
        /// </summary>
        private readonly bool createSubtraction;
        private readonly BasePropertiesCollList baseProps;
        private Plane referencePlane;

        public SolidToolRectangle(Document doc, BFoil foil, PrimitiveType primitiveType, bool createSubtraction) :
            base(doc, foil, SolidConstruction.GetToolName(primitiveType), null, ExclusiveMode.NonExclusive, 2, RectType.Normal)
        {
            restrictToWorkingPlane = false;
            this.createSubtraction = createSubtraction;

            if (this.createSubtraction)
            {
                // The store is looked up by element type and primitive type; defaults of the
                // matching kind are added when the list is empty.
                this.baseProps = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidSubtraction), (int)primitiveType);
                if (this.baseProps.Count == 0)
                {
                    this.baseProps.Add(new SolidSubtractionProperties(primitiveType));
                }
            }
            else
            {
                this.baseProps = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidConstruction), (int)primitiveType);
                if (this.baseProps.Count == 0)
                {
                    this.baseProps.Add(new SolidConstructionProperties(primitiveType));
                }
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

        protected override Result TransferPoint(Vector3 point)
        {
            Result result = base.TransferPoint (point);
            // Points[0] and Points[1] are the opposite corners; the code relies on referencePlane
            // having been set by a received Plane.
            if (result == Result.FinishedSuccess && this.Points.Count >= 2)
            {
                // Example: corners (0, 0, 0) and (4, 2, 0) give (2, 1, 0) as the element position
                // before any lift.
                Vector3 objPos = this.Points[0].MidPoint(this.Points[1]);
                SolidProperties solidProps = this.baseProps.GetTypedObject(typeof(SolidConstructionProperties)) as SolidProperties;
                if (solidProps == null)
                {
                    // The list holds subtraction properties when createSubtraction is set, so the
                    // construction lookup can come back empty.
                    solidProps = this.baseProps.GetTypedObject(typeof(SolidSubtractionProperties)) as SolidProperties;
                }
                Poly3 polygon = Poly3.CreateShapeRectangular(new Vector3(this.Points[0]), new Vector3(this.Points[1]), this.referencePlane.Normal);
                BBox3 bbox = polygon.Tag as BBox3;
                // Sizes and lift apply only when the Tag holds a BBox3, properties exist and the
                // root is a leaf CsgNodeSolid; otherwise the element keeps the sizes already
                // stored and sits at the midpoint.
                if (bbox != null && solidProps != null && solidProps.SolidTree.Root.IsLeaf)
                {
                    CsgNodeSolid solid = solidProps.SolidTree.Root as CsgNodeSolid;
                    if (solid != null)
                    {
                        solid.SolidWidth = bbox.Width;
                        solid.SolidDepth = bbox.Depth;
                        // Example: height 3 with normal (0, 0, 1) moves (2, 1, 0) to (2, 1, 1.5).
                        objPos = objPos + 0.5 * solid.SolidHeight * this.referencePlane.Normal;
                    }
                }
                // The placement combines a tilt about X and a rotation about Z, both derived from
                // the normal, followed by translation to objPos.
                Matrix4 matrix4 = Matrix4.RotationX(SolidConstruction.ComputeTiltAngle(this.referencePlane.Normal));
                Matrix4 zoff = Matrix4.RotationZ(SolidConstruction.ComputeRotationAngle(this.referencePlane.Normal));
                matrix4.PostConcat(zoff);
                matrix4.PostTranslate(objPos);
                BConstructionalElement element;
                if (this.createSubtraction)
                {
                    element = new BaseSolidSubtraction(this.document, this.baseProps, false);
                }
                else
                {
                    element = new BaseSolidConstruction(this.document, this.baseProps, false);
                }
                element.Transform(matrix4, false);
                element.ConstructSolidGeometry();
                this.document.Insert(element, this.foil, this.undoText);
                return Result.FinishedSuccess;
            }


            // Any result other than a finished two-point rectangle is reported as NoOperation, and
            // no element is created.
            return Result.NoOperation;
        }

        public override void OnDataReceived(Result result)
        {
            // Only a Plane is handled here; every result is still passed on to the base.
            if (this.resultingObject is Plane)
            {
                this.referencePlane = this.resultingObject as Plane;

                this.ToolConstraintStack.Clear();
                this.ToolConstraintStack.Push(new ToolConstraintPlane(this.referencePlane));
            }

            base.OnDataReceived(result);
        }
        #endregion
    }
}
