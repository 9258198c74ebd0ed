using HiddenLineCore;

namespace Brivelin.CyMath.HiddenLine
{
    // Nested in r, the hidden-line engine's internal classes used by HiddenLine.
    partial class r
    {
    /// <summary>
    /// Three indices into the parent's X, Y and Z coordinate arrays. They can differ, so coordinate
    /// values can be shared per axis.
    /// </summary>
    internal class J
    {
        public int cx;   // index do vektoru souradnice X
        public int cy;   // index do vektoru souradnice Y
        public int cz;   // index do vektoru souradnice Z
        public J(int i)
        {
            // Uses the same index for all three axes.
            cx = cy = cz = i;
        }
        public J(int x, int y, int z)
        {
            cx = x;
            cy = y;
            cz = z;
        }
        public J(J src)
        {
            J.CopyValues(this, src);
        }
        public static void CopyValues(J a, J b)
        {
            a.cx = b.cx;
            a.cy = b.cy;
            a.cz = b.cz;
        }
    }
    }
}
