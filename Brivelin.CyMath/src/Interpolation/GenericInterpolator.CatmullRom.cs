using System;

namespace Brivelin.CyMath.Interpolation
{
    public partial class GenericInterpolator<T, C>
    {
        /// <summary>
        /// Interpolates the values with a Catmull-Rom spline: a Hermite spline whose tangents are
        /// half the difference of each point's neighbours.
        /// </summary>
        /// <param name="values">The points.</param>
        /// <param name="percent">The percent.</param>
        /// <param name="handleClosed">Dynamically detect closed curves and smooth transition.</param>
        public T CatmullRom(ArraySegment<T> values, double percent, bool handleClosed)
        {
            return Hermite(values, ComputeCatmullTangents(values, handleClosed), percent);
        }
    }
}
