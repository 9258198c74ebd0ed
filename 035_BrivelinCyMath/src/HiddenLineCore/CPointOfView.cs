namespace HiddenLineCore
{
    /// <summary>
    /// Three indices into the parent's X, Y and Z coordinate arrays. They can differ, so coordinate
    /// values can be shared per axis.
    /// </summary>
    class CPointOfView
    {
        public int cx;   // index do vektoru souradnice X
        public int cy;   // index do vektoru souradnice Y
        public int cz;   // index do vektoru souradnice Z
        public CPointOfView(int i)
        {
            // Uses the same index for all three axes.
            cx = cy = cz = i;
        }
        public CPointOfView(int x, int y, int z)
        {
            cx = x;
            cy = y;
            cz = z;
        }
        public CPointOfView(CPointOfView src)
        {
            CPointOfView.CopyValues(this, src);
        }
        public static void CopyValues(CPointOfView a, CPointOfView b)
        {
            a.cx = b.cx;
            a.cy = b.cy;
            a.cz = b.cz;
        }
    }
}
