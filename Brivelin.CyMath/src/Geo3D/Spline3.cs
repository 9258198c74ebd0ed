using System;
using System.Runtime.Serialization;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>
    /// Class to handle a spline in 3D (the Poly3 counterpart of Geo2D.Spline2).
    /// </summary>
    [Serializable]
    public class Spline3 : Poly3
    {
        /// <summary>
        /// Number of segments to discretize.
        /// </summary>
        public const int DefaultDiscretizationSegments = 100;

        #region Constructors

        /// <summary>	
        /// Initializes a new Spline3
        /// </summary>
        public Spline3(Poly3 controlPoints)
            : base(controlPoints)
        {
        }

        /// <summary>
        /// Initializes a new Spline3 object.
        /// </summary>
        public Spline3(Spline3 source)
            : base(source)
        {
        }

        /// <summary>
        /// Initializes a new Spline3 object.
        /// </summary>
        protected Spline3(SerializationInfo info, StreamingContext context)
            :
            base(info, context)
        {
        }

        #endregion

        #region IGeo3D Members

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        public override Object Clone()
        {
            return new Spline3(this);
        }

        #endregion

        #region SPLINE OPERATIONS

        /// <summary>
        /// Returns a 'Poly3' object that discretizes this Catmull-Rom spline using the
        /// <see cref="Spline3.DefaultDiscretizationSegments">DefaultDiscretizationSegments</see>.
        /// An open spline gives segments + 1 points from the first to the last control point;
        /// a closed one gives segments points, the closing edge leads back to the start.
        /// </summary>
        public Poly3 Discretize()
        {
            Vector3[] vertices = this.Points.ToArray();
            Poly3 p = new Poly3(DefaultDiscretizationSegments + 1, this.Closed);
            if (vertices.Length == 0)
            {
                return p;
            }
            // A closed spline gets its first point appended again, so the curve returns to its start.
            if (Closed && !vertices[0].NearEqual(vertices[vertices.Length - 1]))
            {
                Array.Resize(ref vertices, vertices.Length + 1);
                vertices[vertices.Length - 1] = vertices[0];
            }

            // Integer steps keep the sample count exact; the interpolator returns the control
            // points themselves at 0 and 1, so each sample is copied.
            int count = Closed ? DefaultDiscretizationSegments : DefaultDiscretizationSegments + 1;
            for (int i = 0; i < count; i++)
            {
                double d = (double)i / DefaultDiscretizationSegments;
                p.Points.Add(new Vector3(Util.Vector3Interpolator.CatmullRom(vertices, d, Closed)));
            }
            return p;
        }

        #endregion
    }
}
