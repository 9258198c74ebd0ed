using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.HiddenLine
{
    /// <summary>
    /// Polyline in drawing coordinates that carries the tag of the segments it was built from.
    /// </summary>
    public class hPolyLine : Poly2
    {
        private object rp;
        public hPolyLine(object tag)
        {
            this.rp = tag;
        }

        public object HiddenTag => this.rp;
    }
}
