using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// A polygon path element.
	/// </summary>
	[Serializable]
	public class PathPoly : PathElement, System.Runtime.Serialization.ISerializable
	{
		#region Construction

		/// <summary>
		/// Initialization of a polygon path element.
		/// </summary>
		public PathPoly(Poly2 polygon)
		{
			// The polygon is cloned so later changes by the caller do not alter this element.
			this.polygon = (Poly2)polygon.Clone();
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public PathPoly(PathPoly source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			polygon = (Poly2)source.polygon.Clone();
		}

		/// <summary>Constructor based on deserialization.</summary>
		protected PathPoly(SerializationInfo info, StreamingContext context)
		{
			polygon = (Poly2)info.GetValue("Polygon", typeof(Poly2));
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Serialize a polygon path element.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The context information.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Polygon", polygon);
		}

		#endregion

		#region PathElement methods overrides

		/// <summary>
		/// Clone this path element.
		/// </summary>
		/// <returns>deep copy of this path element</returns>
		public override object Clone()
		{
			return new PathPoly(this);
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

			// Add all points except the first point which is equal the origin
			// of the path, i.e. 'v'
			for (int i = 1, PointCount = polygon.PointCount; i < PointCount; i++)
			{
				// Points are placed relative to the polygon's first vertex, so the polygon is
				// moved to start at the current end point.
				points.Add(new Vector2(v.x + (polygon[i].x - polygon[0].x), 
					v.y + (polygon[i].y - polygon[0].y)));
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
			BBox2 bb = polygon.GetBBox();

			// If the polygon is closed we add the simple outer bounds
			if (polygon.Closed)
			{
				points.Add(new Vector2(v.x + bb.Width, v.y));
				points.Add(new Vector2(v.x + bb.Width, v.y + bb.Height));
				points.Add(new Vector2(v.x, v.y + bb.Height));
			}
			else
			{
				Vector2List vc = new Vector2List();

				// If the polygon is not closed choose one of its four outer bounding box corners
				// which is not inside the 2D path. Of course, in this case the polygon must have
				// some points outside the path.
				// The corners are moved like the points in AddPoints, so they follow the polygon
				// to the path position.
				double minX = v.x + (bb.min.x - polygon[0].x);
				double maxX = v.x + (bb.max.x - polygon[0].x);
				double minY = v.y + (bb.min.y - polygon[0].y);
				double maxY = v.y + (bb.max.y - polygon[0].y);
				vc.Add(new Vector2(minX, minY));
				vc.Add(new Vector2(minX, maxY));
				vc.Add(new Vector2(maxX, maxY));
				vc.Add(new Vector2(maxX, minY));

				// Now determine those corners whose position is inside the contour
				Vector2List vip = new Vector2List();
		
				foreach (Vector2 p in vc)
				{
					if (pathContour.IsPointInside(p, true, true))
					{
						vip.Add(p);
					}
				}
				// and remove them from the corner list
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
				// Ending on the polygon's last vertex, moved like in AddPoints, lets the next
				// element carry on from the real end point.
				points.Add(new Vector2(v.x + (polygon[polygon.PointCount - 1].x - polygon[0].x), 
					v.y + (polygon[polygon.PointCount - 1].y - polygon[0].y)));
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
			// The polygon points are scaled about (0,0) in place. Since AddPoints uses only
			// differences from the first point, the offset cancels out.
			foreach (Vector2 v in polygon.Points)
			{
				v.x *= sx;
				v.y *= sy;
			}
		}

		#endregion

		/// <summary>
		/// Validates this polygon shape.
		/// </summary>
		public void Validate()
		{
			polygon.RemoveUnnecessaryPoints();
		}

		#region Member variables

		//---------------------------------------------------------------------
		// Member variables
		private readonly Poly2 polygon;
		//---------------------------------------------------------------------

		#endregion
	}
}
