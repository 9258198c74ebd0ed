/*
 * Plain value pair of an int n and a double x.
 */
namespace Brivelin.CyMath.HiddenLine.Tools
{
    struct hRefX
    {
        public int n;
        public double x;

        public hRefX(int n, double x)
        {
            this.n = n;
            this.x = x;
        }
    }
}
