namespace Brivelin.CyMath.Interpolation
{
    /// <summary>
    /// Arithmetic of a value type for GenericInterpolator.
    /// </summary>
    public interface IInterpolationCalculator<T>
    {
        T Add(T a, T b);

        T Subtract(T a, T b);

        /// <summary>Value a scaled by the factor b.</summary>
        T Scale(T a, double b);

        /// <summary>Distance between a and b as a non-negative number.</summary>
        double IntervalSize(T a, T b);

        bool Equals(T a, T b);
    }
}
