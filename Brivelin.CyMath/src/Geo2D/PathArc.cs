using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// An arc path element.
	/// </summary>
	[Serializable]
	public class PathArc : PathElement, System.Runtime.Serialization.ISerializable
	{
		#region Construction

		/// <summary>
		/// The default number of segments for an arc element.
		/// </summary>
		public const int defaultSegmentCount = 32;

		/// <summary>
		/// Initialization of a arc path element, where 'numberOfSegments' is set to
		/// a default value of <see cref="PathArc.defaultSegmentCount"/>.
		/// </summary>
		public PathArc(double radius, double startAngle, double sweepAngle)
		{
			// The circle centre is a placeholder here and is worked out again from the current end
			// point each time AddPoints runs.
			circle = new Circle2(new Vector2(), radius);
			ellipse = null;
			this.startAngle = startAngle;
			this.sweepAngle = sweepAngle;
			numberOfSegments = defaultSegmentCount;
		}

		/// <summary>
		/// Extended initialization of a arc path element.
		/// </summary>
		public PathArc(double radius, double startAngle, double sweepAngle, int numberOfSegments)
		{
			circle = new Circle2(new Vector2(), radius);
			ellipse = null;
			this.startAngle = startAngle;
			this.sweepAngle = sweepAngle;
			this.numberOfSegments = numberOfSegments;
		}

		/// Extended initialization of a arc path element with an ellipse defining its
		/// form where 'numberOfSegments' is set to a default value of 
		/// <see cref="PathArc.defaultSegmentCount"/>.
		public PathArc(double radiusX, double radiusY, double angle, double startAngle, double sweepAngle)
		{
			circle = null;
			this.ellipse = new Ellipse2(new Vector2(), radiusX, radiusY, angle);
			this.startAngle = startAngle;
			this.sweepAngle = sweepAngle;
			numberOfSegments = defaultSegmentCount;
		}

		/// Extended initialization of a arc path element with an ellipse defining its
		/// form.
		public PathArc(double radiusX, double radiusY, double angle, double startAngle, double sweepAngle,
			int numberOfSegments)
		{
			circle = null;
			this.ellipse = new Ellipse2(new Vector2(), radiusX, radiusY, angle);
			this.startAngle = startAngle;
			this.sweepAngle = sweepAngle;
			this.numberOfSegments = numberOfSegments;
		}

		/// Copy constructor.
		public PathArc(PathArc source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			// Only one of circle and ellipse is non-null; the copy keeps that pairing.
			circle = source.circle != null ? new Circle2(source.circle) : null;
			ellipse = source.ellipse != null ? new Ellipse2(source.ellipse) : null;
			startAngle = source.startAngle;
			sweepAngle = source.sweepAngle;
			numberOfSegments = source.numberOfSegments;
		}

		/// <summary>Constructor based on deserialization.</summary>
		protected PathArc(SerializationInfo info, StreamingContext context)
		{
			circle = (Circle2)info.GetValue("Circle", typeof(Circle2));
			ellipse = (Ellipse2)info.GetValue("Ellipse", typeof(Ellipse2));
			startAngle = (double)info.GetValue("StartAngle", typeof(double));
			sweepAngle = (double)info.GetValue("SweepAngle", typeof(double));
			numberOfSegments = (int)info.GetValue("SegmentCount", typeof(int));
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Serialize an arc path element.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The context information.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Circle", circle);
			info.AddValue("Ellipse", ellipse);
			info.AddValue("StartAngle", startAngle);
			info.AddValue("SweepAngle", sweepAngle);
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
			return new PathArc(this);
		}

		/// <summary>
		/// Adds the polygon representing this path element to the specified list of points 
		/// assuming that the first point in the list is the first vertex of this path element.
		/// </summary>
		/// <param name="points">polygon to which this path element is to be added</param>
		/// <returns>true if the polygon was added successfully, otherwise false</returns>
		public override bool AddPoints(Vector2List points)
		{
			// An arc continues from the last point, so it needs at least one point to start from.
			if (points.Count < 1)
			{
				return false;
			}
			Vector2 v = new Vector2(points[points.Count - 1]);

			if (circle != null)
			{
				// The centre is set back from the start point by one radius along startAngle, so
				// the arc begins at the current end point. For example, a radius of 2 at angle 0
				// from (5,0) gives the centre (3,0).
				circle.Center.x = v.x - Util.Cos(startAngle) * circle.Radius;
				circle.Center.y = v.y - Util.Sin(startAngle) * circle.Radius;
				// The first arc point is the same as the current end point, so it is skipped to
				// avoid a duplicate vertex.
				Poly2 bp = circle.Discretize(numberOfSegments, startAngle, sweepAngle);

				for (int i = 1; i < bp.Points.Count; i++)
				{
					points.Add(bp.Points[i]);
				}
			}
			else if (ellipse != null)
			{
				// The offset is taken on the unrotated ellipse, rotated by the ellipse angle, then
				// moved to the start point. The Center is then the start point minus that offset,
				// not plus.
				ellipse.Center.x = -Util.Cos(startAngle) * ellipse.RadiusX;
				ellipse.Center.y = -Util.Sin(startAngle) * ellipse.RadiusY;
				ellipse.Center.Rotate(ellipse.Angle);
				ellipse.Center.Translate(v);
				Poly2 bp = ellipse.Discretize(numberOfSegments, startAngle, sweepAngle);

				for (int i = 1; i < bp.Points.Count; i++)
				{
					points.Add(bp.Points[i]);
				}
			}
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
			if (pathContour == null || points.Count < 1)
			{
				return false;
			}
			Vector2 v = new Vector2(points[points.Count - 1]);
			Vector2List vl = new Vector2List();

			vl.Add(new Vector2(v));
			// The arc is first drawn into a separate list so its bounding box can be taken without
			// changing points.
			this.AddPoints(vl);
			BBox2 bb = vl.GetBBox();

			// Get the outer corners of this arc which are not contained by the
			// contour of the shape the arc is part of
			Vector2List vc = new Vector2List();

			vc.Add(bb.min);
			vc.Add(new Vector2(bb.min.x, bb.max.y));
			vc.Add(bb.max);
			vc.Add(new Vector2(bb.max.x, bb.min.y));
			Vector2List vip = new Vector2List();
		
			foreach (Vector2 p in vc)
			{
				// Corners that lie inside or on the contour are dropped, so only corners that
				// widen the outline are added.
				if (pathContour.IsPointInside(p, true, true))
				{
					vip.Add(p);
				}
			}
			foreach (Vector2 p in vip)
			{
				vc.Remove(p);
			}
			// Now order the outer corners by their distance between the start corner
			vc.Sort(new VectorDistanceComparer(v));
			foreach (Vector2 p in vc)
			{
				points.Add(p);
			}
			// The arc end point is appended so the next element continues from where the arc
			// really finishes.
			points.Add(new Vector2(vl[vl.Count - 1]));
			return true;
		}

		/// <summary>
		/// Scales all 2D path elements relatively.
		/// </summary>
		/// <param name="sx">The amount to scale the 2D path element in the x direction. </param>
		/// <param name="sy">The amount to scale the 2D path element in the y direction. </param>
		public override void Scale(double sx, double sy)
		{
			if (ellipse != null)
			{
				ellipse.RadiusX *= sx;
				ellipse.RadiusY *= sy;
			}
			else if (circle != null)
			{
				// Unequal scaling cannot keep a circle, so the arc becomes an ellipse arc with the
				// old radius scaled by sx in the x direction and by sy in the y direction.
				if (Util.NearEqual(sx, sy))
				{
					circle.Radius *= sx;
				}
				else
				{
					ellipse = new Ellipse2(circle.Center, circle.Radius * sx, circle.Radius * sy, 0.0);
					circle = null;
				}
			}
		}

		#endregion
		#region Member variables

		//---------------------------------------------------------------------
		// Member variables
		private Circle2 circle;
		private Ellipse2 ellipse;
		private double startAngle;
		private double sweepAngle;
		private int numberOfSegments;
		//---------------------------------------------------------------------

		#endregion
	}
}
