namespace Brivelin.CyMath
{
    /// <summary>
    /// Tolerance tests written on the number itself, e.g. length.NearZero().
    /// </summary>
    public static class DoubleExtensions
    {
        /// <summary>Same as Util.NearZero(value).</summary>
        public static bool NearZero(this double value)
        {
            return Util.NearZero(value);
        }

        /// <summary>Same as Util.NearZero(value, tolerance).</summary>
        public static bool NearZero(this double value, double tolerance)
        {
            return Util.NearZero(value, tolerance);
        }

        /// <summary>Same as Util.NearEqual(value, other).</summary>
        public static bool NearEqual(this double value, double other)
        {
            return Util.NearEqual(value, other);
        }

        /// <summary>Same as Util.Abs(value).</summary>
        public static double Abs(this double value)
        {
            return Util.Abs(value);
        }
    }
}
