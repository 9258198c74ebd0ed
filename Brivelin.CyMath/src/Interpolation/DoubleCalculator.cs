/*
 * Double arithmetic for IInterpolationCalculator. Scale multiplies, IntervalSize is the absolute
 * difference (3 for 5 and 2), and Equals uses Util.NearEqual instead of exact equality.
 */
namespace Brivelin.CyMath.Interpolation
{
    public struct DoubleCalculator : IInterpolationCalculator<double>
    {
        public double Add(double a, double b)
        {
            return a + b;
        }

        public double Subtract(double a, double b)
        {
            return a - b;
        }

        public double Scale(double a, double b)
        {
            return a * b;
        }

        public double IntervalSize(double a, double b)
        {
            return Util.Abs(b - a);
        }

        public bool Equals(double a, double b)
        {
            return Util.NearEqual(a, b);
        }
    }
}
