using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// An ellipse path element.
	/// </summary>
	[Serializable]
	public class PathEllipse : PathElement, System.Runtime.Serialization.ISerializable
	{
		#region Construction

		/// <summary>
		/// The default number of segments for an ellipse element.
		/// </summary>
		public const int defaultSegmentCount = 32;

		/// Initialization of a ellipse path element, where 'numberOfSegments' is set to
		/// a default value of <see cref="PathEllipse.defaultSegmentCount"/>.
		public PathEllipse(double radiusX, double radiusY)
		{
			this.radiusX = radiusX;
			this.radiusY = radiusY;
			numberOfSegments = defaultSegmentCount;
		}

		/// Extended initialization of a ellipse path element.
		public PathEllipse(double radiusX, double radiusY, int numberOfSegments)
		{
			this.radiusX = radiusX;
			this.radiusY = radiusY;
			this.numberOfSegments = numberOfSegments;
		}

		/// Copy constructor.
		public PathEllipse(PathEllipse source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			radiusX = source.radiusX;
			radiusY = source.radiusY;
			numberOfSegments = source.numberOfSegments;
		}

		/// <summary>Constructor based on deserialization.</summary>
		protected PathEllipse(SerializationInfo info, StreamingContext context)
		{
			radiusX = (double)info.GetValue("RadiusX", typeof(double));
			radiusY = (double)info.GetValue("RadiusY", typeof(double));
			numberOfSegments = (int)info.GetValue("SegmentCount", typeof(int));
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Serialize an ellipse path element.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The context information.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("RadiusX", radiusX);
			info.AddValue("RadiusY", radiusY);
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
			return new PathEllipse(this);
		}

		/// <summary>
		/// Adds the polygon representing this path element to the specified list of points 
		/// assuming that the first point in the list is the first vertex of this path element.
		/// </summary>
		/// <param name="points">polygon to which this path element is to be added</param>
		/// <returns>true if the polygon was added successfully, otherwise false</returns>
		public override bool AddPoints(Vector2List points)
		{
			// An ellipse must be the first element; the origin alone sets its position.
			if (points.Count != 1)
			{
				return false;
			}
			Vector2 v = new Vector2(points[0]);

			// The origin becomes the lower-left corner of the ellipse's box, so the centre is (x +
			// rx, y + ry).
			points.RemoveAt(0);
			Ellipse2 e = new Ellipse2(new Vector2(v.x + radiusX, v.y + radiusY), radiusX, radiusY);
			Poly2 bp = e.Discretize(numberOfSegments);

			// A repeated end point is dropped because closing comes from the path's closed flag.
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
			Vector2 v = new Vector2(points[points.Count - 1]);

			// The bounds are the box from the origin to (x + 2rx, y + 2ry).
			points.Add(new Vector2(v.x + 2.0 * radiusX, v.y));
			points.Add(new Vector2(v.x + 2.0 * radiusX, v.y + 2.0 * radiusY));
			points.Add(new Vector2(v.x, v.y + 2.0 * radiusY));
			return true;
		}

		/// <summary>
		/// Scales all 2D path elements relatively.
		/// </summary>
		/// <param name="sx">The amount to scale the 2D path element in the x direction. </param>
		/// <param name="sy">The amount to scale the 2D path element in the y direction. </param>
		public override void Scale(double sx, double sy)
		{
			radiusX *= sx;
			radiusY *= sy;
		}

		#endregion
		#region Member variables

		//---------------------------------------------------------------------
		// Member variables
		private double radiusX;
		private double radiusY;
		private int numberOfSegments;
		//---------------------------------------------------------------------

		#endregion
	}
}
