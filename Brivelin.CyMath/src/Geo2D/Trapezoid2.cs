using System;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>
    /// A polygon that has exactly four neighbored points and defines a trapezoid.
    /// </summary>
    [Serializable]
    public class Trapezoid2 : Quadrangle2
    {
        #region Constructors

        /// <summary>
        /// Initializes a new Trapezoid2 object.
        /// </summary>
        public Trapezoid2()
            : base()
        {
        }

        /// <summary>
        /// Initialize a new 'Trapezoid2' object.
        /// </summary>
        public Trapezoid2(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
            : base(p1, p2, p3, p4)
        {
        }

        /// <summary>
        /// Initializes a new 'Trapezoid2' object.
        /// </summary>
        /// <param name="poly">Closed Poly2 with four points.</param>
        public Trapezoid2(Poly2 poly)
            : base(poly)
        {
        }

        /// <summary>
        /// Initializes a new Trapezoid2 object.
        /// </summary>
        public Trapezoid2(Trapezoid2 t2)
            : base(t2)
        {
        }

        /// <summary>
        /// Initializes a new 'Trapezoid2' object.
        /// </summary>
        protected Trapezoid2(SerializationInfo info, StreamingContext context)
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
            return new Trapezoid2(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Checks if this object is a valid trapezoid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // The quadrangle checks from the base class must pass before the
                // trapezoid-specific checks run.
                if (!base.IsValid)
                {
                    return false;
                }
                try
                {
                    // A quadrangle with no parallel pair leaves the returned edge at zero length,
                    // so the test below is false for it.
                    Line2 firstPar = this.GetParallelEdge(true);
                    if (Util.NearZero(firstPar.Length))
                    {
                        return false;
                    }
                }
                catch (SystemException ex)
                {
                    // Exceptions are logged and reported as invalid, so reading this property
                    // never throws a SystemException.
                    Logging.Log(this, "IsValid", ex.Message, LoggingType.Error);
                    return false;
                }
                return true;
            }
        }

        #endregion

        #region TRAPEZOID OPERATIONS

        /// <summary>
        /// Gets the parallel edge.
        /// </summary>
        /// <param name="firstFound">Defines which edge should be returned if there are two parallel edges.</param>
        public Line2 GetParallelEdge(bool firstFound)
        {
            Line2 ll = new Line2();
            this.GetParallelEdge(firstFound, ll);
            return ll;
        }

        /// <summary>
        /// Gets the parallel edge.
        /// </summary>
        /// <param name="firstFound">Defines which edge should be returned if there are two parallel edges.</param>
        /// <param name="edgeCopy">Line2 object where the result is put in.</param>
        public void GetParallelEdge(bool firstFound, Line2 edgeCopy)
        {
            if (edgeCopy == null)
            {
                throw new BaseArgumentNullException("edgeCopy");
            }
            // The output is reset to a zero-length line first. That zero length is the marker for
            // "no parallel edge found", which IsValid depends on.
            edgeCopy.p1.CopyValuesFrom(Vector2.zeroVector);
            edgeCopy.p2.CopyValuesFrom(Vector2.zeroVector);

            // Edges p1-p2 and p3-p4 are tested first, then p2-p3 and p4-p1.
            Line2 first = new Line2(p1, p2);
            Line2 second = new Line2(p3, p4);
            if (first.IsParallelTo(second))
            {
                if (firstFound)
                {
                    first.CopyValuesTo(edgeCopy);
                }
                else
                {
                    second.CopyValuesTo(edgeCopy);
                }
            }

            // The second pair is always tested. When both pairs are parallel, as in a
            // parallelogram, this pair's result overwrites the first.
            Line2 third = new Line2(p2, p3);
            Line2 fourth = new Line2(p4, p1);
            if (third.IsParallelTo(fourth))
            {
                if (firstFound)
                {
                    third.CopyValuesTo(edgeCopy);
                }
                else
                {
                    fourth.CopyValuesTo(edgeCopy);
                }
            }
        }

        #endregion
    }
}
