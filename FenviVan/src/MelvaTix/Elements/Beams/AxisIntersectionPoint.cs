using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;

namespace FenviVan.MelvaTix.Elements.Beams
{
    /// <summary>
    /// A boundary point on a beam's axis where it is separated: the point, the ray of the beam
    /// that crosses it there (none at the beam's own start and end) and its distance along the
    /// axis from the axis origin, by which the points are sorted.
    /// </summary>
    public class AxisIntersectionPoint
    {
        public Vector3 interPt;
        public RayXYZ crossRay;
        public double lambda;

        public AxisIntersectionPoint(Vector3 interPt, RayXYZ crossRay, double lambda)
        {
            this.interPt = interPt;
            this.crossRay = crossRay;
            this.lambda = lambda;
        }

        public AxisIntersectionPoint(AxisIntersectionPoint src)
        {
            copyFrom(src);
        }

        /// <summary>Takes over the point, ray and distance of <paramref name="src"/>.</summary>
        public void copyFrom(AxisIntersectionPoint src)
        {
            interPt = src.interPt;
            crossRay = src.crossRay;
            lambda = src.lambda;
        }
    }
}
