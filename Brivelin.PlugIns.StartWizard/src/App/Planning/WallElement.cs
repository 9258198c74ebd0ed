/*
 * Builds a hollow wall solid along a closed 2D contour. The contour is shifted to its centre,
 * widened and narrowed by half the wall depth, and the ring between the two outlines is swept up
 * to the plan height. AddToggleOffsets later uses the same contour and plan data to report its
 * points relative to their centre.
 */
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.PlugIns.StartWizard;

namespace App.Planning
{
    /// <summary>
    /// Document object which draws a wall along a polygonal contour
    /// </summary>
    internal class WallElement : BConstructionalElement
    {
        private readonly Poly2 _contour;
        private NewPlanData _planData;

        public WallElement(Document doc, Poly2 contour, NewPlanData planData)
            : base(doc)
        {
            _contour = contour;
            _planData = planData;


            var wall = new Solid();
            
            contour.Translate(-contour.GetCenter());

            var offset = new Poly2(contour);

            offset.Inflate(planData.WallDepth / 2);
            wall.Sweep(new Poly3(offset), new Vector3(0.0, 0.0, planData.Height), 0, 0, 0);

            var inner = new Poly2(contour);
            inner.Inflate(-planData.WallDepth / 2);

            var sub = new Solid();
            // The inner prism is twice as tall and is moved down by half the height. For a height
            // of 3 it spans -1.5 to 4.5, so it cuts fully through the wall's 0 to 3.
            sub.Sweep(new Poly3(inner), new Vector3(0.0, 0.0, planData.Height * 2), 0, 0, 0);
            sub.Translate(new Vector3(0,0,-planData.Height / 2));
            wall.Difference(sub);

            Solids.Add(wall);
        }

        public override object CloneUndo()
        {
            return null;
        }

        public override object Clone()
        {
            return null;
        }

        public override bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
        {
            var offset = new Poly2(_contour);
            // Offsets outward by half the wall depth, or inward when InnerDimensions is set. Each
            // point then yields the vector from that point to the centre.
            offset.Inflate(_planData.WallDepth / 2 * (_planData.InnerDimensions ? -1 : 1));

            var contour = new Poly3(offset);

            Vector3 center = contour.GetCenter();

            foreach (Vector3 point in contour.Points)
                toggleOffsets.Add(center - point);

            return true;
        }
    }
}
