using HiddenLineCore;

namespace Brivelin.CyMath.HiddenLine
{
    // Nested in HiddenLineParts, the hidden-line engine's internal classes used by HiddenLine.
    partial class HiddenLineParts
    {
    /// <summary>
    /// Three indices into the parent's X, Y and Z coordinate arrays. They can differ, so coordinate
    /// values can be shared per axis.
    /// </summary>
    internal class CPointIndex
    {
        public int cx;   // index do vektoru souradnice X
        public int cy;   // index do vektoru souradnice Y
        public int cz;   // index do vektoru souradnice Z
        public CPointIndex(int i)
        {
            // Uses the same index for all three axes.
            cx = cy = cz = i;
        }
        public CPointIndex(int x, int y, int z)
        {
            cx = x;
            cy = y;
            cz = z;
        }
        public CPointIndex(CPointIndex src)
        {
            CPointIndex.CopyValues(this, src);
        }
        public static void CopyValues(CPointIndex a, CPointIndex b)
        {
            a.cx = b.cx;
            a.cy = b.cy;
            a.cz = b.cz;
        }
    }
    }
}
