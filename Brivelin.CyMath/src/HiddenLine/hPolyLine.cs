/*
 * Poly2 polyline that carries a tag object given at construction, read back through HiddenTag.
 */
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.HiddenLine
{
    public class hPolyLine : Poly2
    {
        private object hiddenTag;
        public hPolyLine(object tag)
        {
            this.hiddenTag = tag;
        }

        public object HiddenTag => this.hiddenTag;
    }
}
