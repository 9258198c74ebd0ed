using System;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>
    /// Class to handle a spline.
    /// </summary>
    [Serializable]
    public class Spline2 : Poly2
    {
        /// <summary>
        /// Number of segments to discretize.
        /// </summary>
        public const double DefaultDiscretizationSegments = 100d;

        #region Constructors

        /// <summary>
        /// Initializes a new Spline2
        /// </summary>
        public Spline2()
            : base()
        {
        }

        /// <summary>	
        /// Initializes a new Spline2
        /// </summary>
        public Spline2(Poly2 controlPoints)
            : base(controlPoints)
        {
        }

        /// <summary>
        /// Initializes a new Spline2 object.
        /// </summary>
        public Spline2(Spline2 source)
            : base(source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source");
            }
        }

        /// <summary>
        /// Initializes a new Spline2 object.
        /// </summary>
        protected Spline2(SerializationInfo info, StreamingContext context)
            :
            base(info, context)
        {
        }

        #endregion

        #region IGeo2D Members

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        public override Object Clone()
        {
            return new Spline2(this);
        }

        #endregion

        #region SPLINE OPERATIONS

        /// <summary>
        /// Returns a 'Poly2' object that discretizes this spline using the
        /// <see cref="Spline2.DefaultDiscretizationSegments">DefaultDiscretizationSegments</see>.
        /// </summary>
        public Poly2 Discretize()
        {
            // Uses 100 segments, which gives 100 sample points.
            return Discretize(DefaultDiscretizationSegments);
        }

        /// <summary>
        /// Returns a 'Poly2' object that discretizes this spline into a number of 'numberOfSegments' segments.
        /// </summary>
        /// <param name="numberOfSegments">Positive double objects bigger than 1.</param>
        public Poly2 Discretize(double numberOfSegments)
        {
            Vector2[] vertices;
            Vector2[] inter;
            // For a closed spline the first point is appended again at the end, so the curve
            // returns to its start; this is skipped when the last point already equals the first.
            if (Closed && !this.Points[0].NearEqual(this.Points[this.Points.Count - 1]))
            {
                inter = this.Points.ToArray();
                vertices = new Vector2[inter.Length + 1];
                inter.CopyTo(vertices, 0);
                vertices.SetValue(new Vector2(inter[0]), vertices.Length - 1);
            }
            else
            {
                vertices = this.Points.ToArray();
            }

            // Samples are taken at parameters 0, fraction, 2*fraction and so on up to but not
            // including 1. With 4 segments that gives 0, 0.25, 0.5 and 0.75, which is four points.
            double fraction = 1d / numberOfSegments;
            Poly2 p = new Poly2();

            // This sets shared static state on the interpolator, so interleaved calls from several
            // threads can see each other's setting.
            Util.Vector2Interpolator.LoopClosed = Closed;

            // Floating-point steps can add up to slightly less than 1 and produce one extra
            // sample. A value of numberOfSegments at or below zero keeps the loop from ever
            // ending.
            for (double d = 0d; d < 1d; d = d + fraction)
            {
                p.Points.Add(Util.Vector2Interpolator.CatmullRom(vertices, d,Closed));
            }

            p.Closed = this.Closed;
            return p;
        }

        #endregion
    }
}
