using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// A rectangle path element.
	/// </summary>
	[Serializable]
	public class PathRect : PathElement, System.Runtime.Serialization.ISerializable
	{
		#region Construction

		/// <summary>
		/// Initialization of a rectangle path element.
		/// </summary>
		public PathRect(double width, double height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public PathRect(PathRect source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			width = source.width;
			height = source.height;
		}

		/// <summary>Constructor based on deserialization.</summary>
		protected PathRect(SerializationInfo info, StreamingContext context)
		{
			width = (double)info.GetValue("Width", typeof(double));
			height = (double)info.GetValue("Height", typeof(double));
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Serialize a rectangle path element.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The context information.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Width", width);
			info.AddValue("Height", height);
		}

		#endregion

		#region PathElement methods overrides

		/// <summary>
		/// Clone this path element.
		/// </summary>
		/// <returns>deep copy of this path element</returns>
		public override object Clone()
		{
			return new PathRect(this);
		}

		/// <summary>
		/// Adds the polygon representing this path element to the specified list of points 
		/// assuming that the first point in the list is the first vertex of this path element.
		/// </summary>
		/// <param name="points">polygon to which this path element is to be added</param>
		/// <returns>true if the polygon was added successfully, otherwise false</returns>
		public override bool AddPoints(Vector2List points)
		{
			// A rectangle needs a start point but does not remove it; it adds the other three
			// corners counter-clockwise.
			if (points.Count < 1)
			{
				return false;
			}
			Vector2 v = new Vector2(points[points.Count - 1]);

			// For example, with width 4, height 2 and a start at (1,1), the corners (5,1), (5,3)
			// and (1,3) are added.
			points.Add(new Vector2(v.x + width, v.y));
			points.Add(new Vector2(v.x + width, v.y + height));
			points.Add(new Vector2(v.x, v.y + height));
			return true;
		}

		/// <summary>Adds the outer polygon representing this path element's bounding box 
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

			// A rectangle is its own bounding box, so the bounds are the same as its points and
			// the contour is not checked.
			points.Add(new Vector2(v.x + width, v.y));
			points.Add(new Vector2(v.x + width, v.y + height));
			points.Add(new Vector2(v.x, v.y + height));
			return true;
		}

		/// <summary>
		/// Scales all 2D path elements relatively.
		/// </summary>
		/// <param name="sx">The amount to scale the 2D path element in the x direction. </param>
		/// <param name="sy">The amount to scale the 2D path element in the y direction. </param>
		public override void Scale(double sx, double sy)
		{
			width *= sx;
			height *= sy;
		}

		#endregion
		#region Member variables

		//---------------------------------------------------------------------
		// Member variables
		protected double width;
		protected double height;
		//---------------------------------------------------------------------

		#endregion
	}
}
