using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// A quadrangle path element.
	/// </summary>
	[Serializable]
	public class PathQuadrangle : PathElement, System.Runtime.Serialization.ISerializable
	{
		#region Construction

		/// <summary>
		/// Initialization of a quadrangle path element.
		/// </summary>
		public PathQuadrangle(Quadrangle2 quadrangle)
		{
			this.quadrangle = (Quadrangle2)quadrangle.Clone();
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public PathQuadrangle(PathQuadrangle source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			quadrangle = (Quadrangle2)source.quadrangle.Clone();
		}

		/// <summary>Constructor based on deserialization.</summary>
		protected PathQuadrangle(SerializationInfo info, StreamingContext context)
		{
			quadrangle = (Quadrangle2)info.GetValue("Quadrangle", typeof(Quadrangle2));
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Serialize a quadrangle path element.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The context information.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Quadrangle", quadrangle);
		}

		#endregion

		#region PathElement methods overrides

		/// <summary>
		/// Clone this path element.
		/// </summary>
		/// <returns>deep copy of this path element</returns>
		public override object Clone()
		{
			return new PathQuadrangle(this);
		}

		/// <summary>
		/// Adds the polygon representing this path element to the specified list of points 
		/// assuming that the first point in the list is the first vertex of this path element.
		/// </summary>
		/// <param name="points">polygon to which this path element is to be added</param>
		/// <returns>true if the polygon was added successfully, otherwise false</returns>
		public override bool AddPoints(Vector2List points)
		{
			// A quadrangle must be the first element.
			if (points.Count != 1)
			{
				return false;
			}

			// The origin is dropped and the quadrangle's own absolute corners are used, so the
			// path origin has no effect on where it lies.
			points.RemoveAt(0);
			points.Add(new Vector2(quadrangle.p1));
			points.Add(new Vector2(quadrangle.p2));
			points.Add(new Vector2(quadrangle.p3));
			points.Add(new Vector2(quadrangle.p4));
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
			// The bounds start at the quadrangle's lowest corner, since its points
			// ignore the origin.
			BBox2 bb = quadrangle.GetBBox();
			Vector2 v = new Vector2(bb.min);
			points.RemoveAt(0);
			points.Add(v);

			points.Add(new Vector2(v.x + bb.Width, v.y));
			points.Add(new Vector2(v.x + bb.Width, v.y + bb.Height));
			points.Add(new Vector2(v.x, v.y + bb.Height));
			return true;
		}

		/// <summary>
		/// Scales all 2D path elements relatively.
		/// </summary>
		/// <param name="sx">The amount to scale the 2D path element in the x direction. </param>
		/// <param name="sy">The amount to scale the 2D path element in the y direction. </param>
		public override void Scale(double sx, double sy)
		{
			// Each corner is scaled about (0,0), which changes both the size and the position.
			quadrangle.p1.Scale(sx, sy);
			quadrangle.p2.Scale(sx, sy);
			quadrangle.p3.Scale(sx, sy);
			quadrangle.p4.Scale(sx, sy);
		}

		#endregion
		#region Member variables

		//---------------------------------------------------------------------
		// Member variables
		private readonly Quadrangle2 quadrangle;
		//---------------------------------------------------------------------

		#endregion
	}
}
