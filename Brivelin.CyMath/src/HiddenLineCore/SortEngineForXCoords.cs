/*
 * Sort entry pairing a point p with its original index n; CComplex sorts these entries and reads n
 * afterwards to map old positions to new ones.
 */
using Brivelin.CyMath;

namespace HiddenLineCore
{
    class SortEngineForXCoords
    {
        public int n;
        public Vector2 p;

        public SortEngineForXCoords(Vector2 p, int n)
        {
            this.n = n;
            this.p = new Vector2(p);
        }

        public void CopyValuesFrom(SortEngineForXCoords src)
        {
            n = src.n;
            p.CopyValuesFrom(src.p);
        }
    }
}
