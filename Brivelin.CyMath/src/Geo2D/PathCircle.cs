using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// A circle path element.
	/// </summary>
	[Serializable]
	public class PathCircle : PathElement, System.Runtime.Serialization.ISerializable
	{
		#region Construction

		/// <summary>
		/// The default number of segments for a circle element.
		/// </summary>
		public const int defaultSegmentCount = 32;

		/// Initialization of a circle path element, where 'numberOfSegments' is set to
		/// a default value of <see cref="PathCircle.defaultSegmentCount"/>.
		public PathCircle(double radius)
		{
			this.radius = radius;
			numberOfSegments = defaultSegmentCount;
		}

		/// Extended initialization of a circle path element.
		public PathCircle(double radius, int numberOfSegments)
		{
			this.radius = radius;
			this.numberOfSegments = numberOfSegments;
		}

		/// Copy constructor.
		public PathCircle(PathCircle source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			radius = source.radius;
			numberOfSegments = source.numberOfSegments;
		}

		/// <summary>Constructor based on deserialization.</summary>
		protected PathCircle(SerializationInfo info, StreamingContext context)
		{
			radius = (double)info.GetValue("Radius", typeof(double));
			numberOfSegments = (int)info.GetValue("SegmentCount", typeof(int));
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Serialize a circle path element.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The context information.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Radius", radius);
			info.AddValue("SegmentCount", numberOfSegments);
		}

		#endregion

		#region PathElement methods overrides

		/// <summary>
		/// Clone this path element.
		/// </summary>
		/// <returns>deep copy of this path element</returns>
		public override object Clone()
		{
			return new PathCircle(this);
		}

		/// <summary>
		/// Adds the polygon representing this path element to the specified list of points 
		/// assuming that the first point in the list is the first vertex of this path element.
		/// </summary>
		/// <param name="points">polygon to which this path element is to be added</param>
		/// <returns>true if the polygon was added successfully, otherwise false</returns>
		public override bool AddPoints(Vector2List points)
		{
			// A circle must be the first element; it needs only the origin as its single point.
			if (points.Count != 1)
			{
				return false;
			}
			Vector2 v = new Vector2(points[0]);

			// The origin is replaced by the outline; the circle touches the origin at its
			// lower-left bounding corner, centre (x + r, y + r).
			points.RemoveAt(0);
			Circle2 c = new Circle2(new Vector2(v.x + radius, v.y + radius), radius);
			Poly2 bp = c.Discretize(numberOfSegments);

			// A repeated closing point is removed because the path polygon is closed by its own
			// flag.
			if (bp.Points[0].NearEqual(bp.Points[bp.Points.Count - 1]))
			{
				bp.Points.RemoveAt(bp.Points.Count - 1);
			}
			points.AddRange(bp.Points);
			return true;
		}

		/// <summary>
		/// Adds the outer polygon representing this path element's bounding box 
		/// to the specified list of points assuming that the first point in the 
		/// list is the first vertex of this path element.
		/// </summary>
		/// <param name="pathContour">polygon representing the exact shape of
		/// the 2D path the path element is part of</param>
		/// <param name="points">polygon to which the path element is to be added</param>
		/// <returns>true if the polygon was added successfully, otherwise false</returns>
		public override bool AddBounds(Poly2 pathContour, Vector2List points)
		{
			if (pathContour == null || points.Count != 1)
			{
				return false;
			}
			// The bounds form the square from the origin to (x + 2r, y + 2r), going
			// counter-clockwise from the origin.
			Vector2 v = new Vector2(points[points.Count - 1]);

			points.Add(new Vector2(v.x + 2.0 * radius, v.y));
			points.Add(new Vector2(v.x + 2.0 * radius, v.y + 2.0 * radius));
			points.Add(new Vector2(v.x, v.y + 2.0 * radius));
			return true;
		}

		/// <summary>
		/// Scales all 2D path elements relatively.
		/// </summary>
		/// <param name="sx">The amount to scale the 2D path element in the x direction. </param>
		/// <param name="sy">The amount to scale the 2D path element in the y direction. </param>
		public override void Scale(double sx, double sy)
		{
			// Only sx is used, so a circle keeps its shape under uneven scaling and takes the x
			// factor.
			radius *= sx;
		}

		#endregion
		#region Member variables

		//---------------------------------------------------------------------
		// Member variables
		private double radius;
		private int numberOfSegments;
		//---------------------------------------------------------------------

		#endregion
	}
}
