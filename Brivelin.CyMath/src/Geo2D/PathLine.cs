using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// A line path element.
	/// </summary>
	[Serializable]
	public class PathLine : PathElement, System.Runtime.Serialization.ISerializable
	{
		#region Construction

		/// <summary>
		/// Initialization of a line path element.
		/// </summary>
		public PathLine(double angle, double length)
		{
			this.angle = angle;
			this.length = length;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public PathLine(PathLine source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			angle = source.angle;
			length = source.length;
		}

		/// <summary>Constructor based on deserialization.</summary>
		protected PathLine(SerializationInfo info, StreamingContext context)
		{
			angle = (double)info.GetValue("Angle", typeof(double));
			length = (double)info.GetValue("Length", typeof(double));
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Serialize a line path element.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The context information.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Angle", angle);
			info.AddValue("Length", length);
		}

		#endregion

		#region PathElement methods overrides

		/// <summary>
		/// Clone this path element.
		/// </summary>
		/// <returns>deep copy of this path element</returns>
		public override object Clone()
		{
			return new PathLine(this);
		}

		/// <summary>
		/// Adds the polygon representing this path element to the specified list of points 
		/// assuming that the first point in the list is the first vertex of this path element.
		/// </summary>
		/// <param name="points">polygon to which this path element is to be added</param>
		/// <returns>true if the polygon was added successfully, otherwise false</returns>
		public override bool AddPoints(Vector2List points)
		{
			if (points.Count < 1)
			{
				return false;
			}
			Vector2 v = new Vector2(points[points.Count - 1]);

			// The end point is the last point moved by length along angle. For example, from (1,1)
			// at angle 0 with length 3 it gives (4,1).
			points.Add(new Vector2(v.x + Util.Cos(angle) * length, 
				v.y + Util.Sin(angle) * length));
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
			Vector2 w = new Vector2(v.x + Util.Cos(angle) * length, 
				v.y + Util.Sin(angle) * length);

			// Add only those corners which are not contained by the contour
			// of the shape the line is part of
			Vector2 p1 = new Vector2(v.x, w.y);
			Vector2 p2 = new Vector2(w.x, v.y);

			// When the first candidate lies inside the contour, the opposite corner is used so the
			// outline bulges outward.
			if (pathContour.IsPointInside(p1))
			{
				points.Add(p2);
			}
			else
			{
				points.Add(p1);
			}
			return true;
		}

		/// <summary>
		/// Scales all 2D path elements relatively.
		/// </summary>
		/// <param name="sx">The amount to scale the 2D path element in the x direction. </param>
		/// <param name="sy">The amount to scale the 2D path element in the y direction. </param>
		public override void Scale(double sx, double sy)
		{
			// The line's direction vector is scaled per axis, and length and angle are taken from
			// the result. For example, at angle 0 only sx counts, and at 90 degrees only sy counts.
			double dx = Util.Cos(angle) * length * sx;
			double dy = Util.Sin(angle) * length * sy;
			length = Math.Sqrt(dx * dx + dy * dy);
			if (length > 0)
			{
				angle = Math.Atan2(dy, dx);
			}
		}

		#endregion
		#region Member variables

		//---------------------------------------------------------------------
		// Member variables
		private double angle;
		private double length;
		//---------------------------------------------------------------------

		#endregion
	}
}
