using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// A path in 2D consisting of zero, one or more path elements.
	/// </summary>
	[Serializable]
	public class Path2 : IGeo2D, ITransformable, ICloneable, System.Runtime.Serialization.ISerializable
	{
		#region Construction

		/// Default initialization where 'origin' is zero and 'closed' is false.
		public Path2()
		{
			origin = new Vector2();
			elements = new PathElementList();
		}

		/// Extended initialization where 'closed' is false.
		public Path2(Vector2 origin)
		{
			// The argument is copied into a fresh vector so later changes to the caller's vector
			// do not move this path.
			this.origin = new Vector2();
			this.origin.CopyValuesFrom(origin);
			elements = new PathElementList();
		}

		/// Copy constructor.
		public Path2(Path2 source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			// Origin and elements are deep copies, so changing the clone leaves the source
			// untouched.
			origin = (Vector2)source.origin.Clone();
			elements = source.elements.Copy();
			closed = source.closed;
		}

		/// Constructor based on deserialization
		protected Path2(SerializationInfo info, StreamingContext context)
		{
			origin = (Vector2)info.GetValue("Origin", typeof(Vector2));
			elements = (PathElementList)info.GetValue("Elements", typeof(PathElementList));
			closed = (bool)info.GetValue("Closed", typeof(bool));
		}

		#endregion

		#region Movement and transformation

		/// Transforms the origin of this 2D path by the specified matrix.
		public void Transform(Matrix4 matrix)
		{
			// Only the origin is transformed; element sizes and angles stay as they are, so a
			// rotation or shear changes where the path sits but not the direction of its lines.
			origin.Transform(matrix);
		}

		#endregion

		#region IGeo2D Members

		/// <summary>
		/// Gets the bounding box which completely contains this 2D path.
		/// </summary>
		/// <returns>A bounding box containing this 2D path.</returns>
		public BBox2 GetBBox()
		{
			// GetPolygon returns null when an element refuses to add its points, for example a
			// circle placed after another element, so bp can be null here.
			Poly2 bp = GetPolygon();

			if (bp == null || !bp.IsValid)
			{
				// An invalid polygon gives an empty box rather than an exception, so callers such
				// as ScaleTo and GetCenter have to handle an empty box.
				return new BBox2();
			}

			return bp.GetBBox();
		}

		/// <summary>
		/// Translates this 2D path by the specified amounts in the 
		/// x and y coordinates.
		/// </summary>
		/// <param name="dx">The amount to translate the 2D path in the x direction. </param>
		/// <param name="dy">The amount to translate the 2D path in the y direction. </param>
		public void Translate(double dx, double dy)
		{
			origin.Translate(dx, dy);
		}

		/// <summary>
		/// Translates this 2D path with another vector.
		/// </summary>
		/// <param name="translation">The translation amounts in the 
		/// x and y coordinates.</param>
		public void Translate(Vector2 translation)
		{
			this.Translate(translation.x, translation.y);
		}

		#endregion

		#region

		/// <summary>
		/// Rotates the 2D path about the origin (0,0).
		/// </summary>
		/// <param name="angle">The angle to rotate the 2D parh (radian).</param>
		public void Rotate(double angle)
		{
			// Rotation moves only the origin around the center; the elements keep their own
			// angles.
			this.Rotate(Vector2.zeroVector, angle);
		}

		/// <summary>
		/// Rotates the 2D path relative to 'center'.
		/// </summary>
		/// <param name="center">The center of the rotation.</param>
		/// <param name="angle">The angle to rotate the 2D path.</param>
		public void Rotate(Vector2 center, double angle)
		{
			origin.Rotate(center, angle);
		}

		#endregion

		#region

		/// <summary>
		/// Scales 'origin' and path elements relatively around (0,0).
		/// </summary>
		/// <param name="v">A vector specifying the scale amounts in x and y. </param>
		public void Scale(Vector2 v)
		{
			Scale(v.x, v.y);
		}

		/// <summary>
		/// Scales 'origin' and path elements relatively around (0,0).
		/// </summary>
		/// <param name="sx">The amount to scale the 2D path in the x direction. </param>
		/// <param name="sy">The amount to scale the 2D path in the y direction. </param>
		public void Scale(double sx, double sy)
		{
			// A scale of 1 in both directions is skipped as a no-op, which also avoids turning
			// circular arcs into ellipses through rounding noise.
			if (Util.NearEqual(sx, 1.0) && Util.NearEqual(sy, 1.0))
			{
				return;
			}
			// The origin is scaled about (0,0), so with sx = 2 an origin at (3,4) moves to (6,4).
			origin.x *= sx;
			origin.y *= sy;
			// Scale all path elements accordingly
			foreach (PathElement pe in elements)
			{
				pe.Scale(sx, sy);
			}
		}

		#endregion

		#region Copy methods

		/// <summary>
		/// Copies this 2D path to an existing 2D path storage.
		/// </summary>
		/// <param name="destination">Destination 2D path to which the 
		/// values of this 2D path are copied.</param>
		public void CopyValuesTo(IGeo2D destination) 
		{ 
			if (Object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}
			// Copying onto itself would clear the element list it is about to read, so it returns
			// early.
			if (Object.ReferenceEquals(destination, this))
			{
				return;
			}
			Path2 p = destination as Path2;
			if (p == null)
			{
				// A destination of another IGeo2D type is reported with the null-argument
				// exception, carrying a message.
				throw new BaseArgumentNullException("destination", 
					"Parameter has not the type 'Path2'.");
			}
			origin.CopyValuesTo(p.origin);
			// Elements are cloned one by one so the destination never shares element objects with
			// this path.
			p.elements.Clear();
			foreach (PathElement pe in elements)
			{
				p.elements.Add((PathElement)pe.Clone());
			}
			p.closed = closed;
		}

		/// <summary>
		/// Copies values of another 2D path to this 2D path.
		/// </summary>
		/// <param name="source">A 2D path whose member variable 
		/// values will be copied to this 2D parh.</param>
		public void CopyValuesFrom(IGeo2D source)
		{
			if (Object.ReferenceEquals(source, null))
			{
				throw new BaseArgumentNullException("source");
			}
			if (Object.ReferenceEquals(source, this))
			{
				return;
			}
			// The work is handed to the source so that its own CopyValuesTo decides whether the
			// types fit.
			source.CopyValuesTo(this);
		}

		#endregion

		#region Clone methods

		/// <summary>
		/// Clone this 2D path
		/// </summary>
		/// <returns>deep copy of this 2D path</returns>
		public virtual object Clone()
		{
			return new Path2(this);
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Serialize this 2D path.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The context information.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Origin", origin);
			info.AddValue("Elements", elements);
			info.AddValue("Closed", closed);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns whether this 2D path is empty, i.e. it has no elements, etc.
		/// </summary>
		public bool IsEmpty
		{
			get {
				return elements.Count == 0;
			}
		}

		/// <summary>
		/// Returns whether this 2D path is a closed polygon.
		/// </summary>
		public bool IsClosedPolygon
		{
			get {
				// A path counts as a closed polygon only with exactly one polygon element and the
				// closed flag set; open polygons and chains of several elements do not count.
				return elements.Count == 1 && elements[0] is PathPoly && closed;
			}
		}

		/// <summary>
		/// Returns whether this 2D path is a circle or an ellipse.
		/// </summary>
		public bool IsCircleOrEllipse
		{
			get {
				return elements.Count == 1 && 
					(elements[0] is PathCircle || elements[0] is PathEllipse);
			}
		}

		/// <summary>
		/// Returns whether this 2D path is a rectangle.
		/// </summary>
		public bool IsRectangle
		{
			get {
				return elements.Count == 1 && elements[0] is PathRect;
			}
		}

		/// <summary>
		/// Gets the origin of this 2d path.
		/// </summary>
		public Vector2 Origin
		{
			get {
				return origin;
			}
		}

		/// <summary>
		/// Gets or sets whether this 2D path is to be closed. Calling 'Clear' 
		/// sets this flag to false.
		/// </summary>
		public bool Closed
		{
			get {
				return closed;
			}
			set {
				closed = value;
			}
		}

		#endregion

		#region Clearing

		/// <summary>
		/// Clears this 2D path, i.e. resets 'origin' to zero, removes all path elements and sets
		/// 'closed' to false.
		/// </summary>
		public void Clear()
		{
			// The origin object is reset in place because the field is readonly and may already be
			// held by callers through Origin.
			origin.CopyValuesFrom(Vector2.zeroVector);
			elements.Clear();
			closed = false;
		}

		#endregion

		#region Validation

		/// <summary>
		/// Validates the 2D path.
		/// </summary>
		public void Validate()
		{
			// Only polygon elements are validated; all other element types pass unchanged.
			foreach (PathElement pe in elements)
			{
				PathPoly pp = pe as PathPoly;
				
				if (pp != null)
				{
					pp.Validate();
				}
			}
		}

		#endregion
		#region Scaling

		/// <summary>
		/// Scales this 2D path to the specified dimensions.
		/// </summary>
		/// <param name="width">Absolute value for the new width.</param>
		/// <param name="height">Absolute value for the new height.</param>
		public void ScaleTo(double width, double height)
		{
			BBox2 bb = GetBBox();

			// An empty box has no usable width or height to divide by, so the path is left as it
			// is.
			if (bb.IsEmpty)
			{
				return;
			}

			// The factors are the ratio of the requested size to the current size, for example a
			// width of 50 on a 100 wide box gives sx = 0.5.
			// A side with no extent keeps its size, since no factor can reach the requested size.
			Scale(bb.Width == 0.0 ? 1.0 : width/bb.Width, bb.Height == 0.0 ? 1.0 : height/bb.Height);
		}

		#endregion

		#region Path elements to be added

		/// <summary>
		/// Appends a rectangle path element to this 2D path. If the 2D path
		/// already contains some elements the rectangle will not be appended
		/// and the method returns false. Also, if the path is already closed
		/// it will not be appended at all and the method returns false too.
		/// </summary>
		/// <param name="width">Width of the rectangle.</param>
		/// <param name="height">Height of the rectangle.</param>
		/// <returns>True if the rectangle was appended successfully, otherwise false.</returns>
		public bool AddRect(double width, double height)
		{
			// Closed shapes must be the only element of a path and they close it, so nothing can
			// be added before or after them.
			if (elements.Count > 0 || closed)
			{
				return false;
			}
			// Add returns the new index, so a negative value means the element was not stored.
			int c = elements.Add(new PathRect(width, height));

			if (c >= 0)
			{
				closed = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Appends a circle path element to this 2D path. If the 2D path
		/// already contains some elements the circle will not be appended
		/// and the method returns false. Also, if the path is already closed
		/// it will not be appended at all and the method returns false too.
		/// </summary>
		/// <param name="radius">Radius of the circle.</param>
		/// <returns>True if the circle was appended successfully, otherwise false.</returns>
		public bool AddCircle(double radius)
		{
			return AddCircle(radius, PathCircle.defaultSegmentCount);
		}

		/// <summary>
		/// Appends a circle path element to this 2D path. If the 2D path
		/// already contains some elements the circle will not be appended
		/// and the method returns false. Also, if the path is already closed
		/// it will not be appended at all and the method returns false too.
		/// </summary>
		/// <param name="radius">Radius of the circle.</param>
		/// <param name="numberOfSegments">Number of segments defining the precision of the discretization.</param>
		/// <returns>True if the circle was appended successfully, otherwise false.</returns>
		public bool AddCircle(double radius, int numberOfSegments)
		{
			if (elements.Count > 0 || closed)
			{
				return false;
			}
			int c = elements.Add(new PathCircle(radius, numberOfSegments));

			if (c >= 0)
			{
				closed = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Appends an ellipse path element to this 2D path. If the 2D path
		/// already contains some elements the ellipse will not be appended
		/// and the method returns false. Also, if the path is already closed
		/// it will not be appended at all and the method returns false too.
		/// </summary>
		/// <param name="radiusX">Radius in x direction.</param>
		/// <param name="radiusY">Radius in y direction.</param>
		/// <returns>True if the ellipse was appended successfully, otherwise false.</returns>
		public bool AddEllipse(double radiusX, double radiusY)
		{
			return AddEllipse(radiusX, radiusY, PathEllipse.defaultSegmentCount);
		}

		/// <summary>
		/// Appends an ellipse path element to this 2D path. If the 2D path
		/// already contains some elements the ellipse will not be appended
		/// and the method returns false. Also, if the path is already closed
		/// it will not be appended at all and the method returns false too.
		/// </summary>
		/// <param name="radiusX">Radius in x direction.</param>
		/// <param name="radiusY">Radius in y direction.</param>
		/// <param name="numberOfSegments">Number of segments defining the precision of the discretization.</param>
		/// <returns>True if the ellipse was appended successfully, otherwise false.</returns>
		public bool AddEllipse(double radiusX, double radiusY, int numberOfSegments)
		{
			if (elements.Count > 0 || closed)
			{
				return false;
			}
			int c = elements.Add(new PathEllipse(radiusX, radiusY, numberOfSegments));

			if (c >= 0)
			{
				closed = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Appends a line path element to this 2D path. If the path is already closed 
		/// it will not be appended at all and the method returns false.
		/// </summary>
		/// <param name="angle">Angle of the line.</param>
		/// <param name="length">Length of the line.</param>
		/// <returns>True if the line was appended successfully, otherwise false.</returns>
		public bool AddLine(double angle, double length)
		{
			// Lines and arcs can be chained onto open paths, but never after the path has been
			// closed.
			if (closed)
			{
				return false;
			}
			return elements.Add(new PathLine(angle, length)) >= 0;
		}

		/// <summary>
		/// Appends an arc path element to this 2D path. If the path is already closed 
		/// it will not be appended at all and the method returns false.
		/// </summary>
		/// <param name="radius">Radius of the arc.</param>
		/// <param name="startAngle">Angle where the arc starts.</param>
		/// <param name="sweepAngle">Angle describing the arc.</param>
		/// <returns>True if the arc was appended successfully, otherwise false.</returns>
		public bool AddArc(double radius, double startAngle, double sweepAngle)
		{
			return AddArc(radius, startAngle, sweepAngle, PathArc.defaultSegmentCount);
		}

		/// <summary>
		/// Appends an arc path element to this 2D path. If the path is already closed 
		/// it will not be appended at all and the method returns false.
		/// </summary>
		/// <param name="radius">Radius of the arc.</param>
		/// <param name="startAngle">Angle where the arc starts.</param>
		/// <param name="sweepAngle">Angle describing the arc.</param>
		/// <param name="numberOfSegments">Number of segments defining the precision of the discretization.</param>
		/// <returns>True if the arc was appended successfully, otherwise false.</returns>
		public bool AddArc(double radius, double startAngle, double sweepAngle, int numberOfSegments)
		{
			if (closed)
			{
				return false;
			}
			return elements.Add(new PathArc(radius, startAngle, sweepAngle, numberOfSegments)) >= 0;
		}

		/// <summary>
		/// Appends a polygon path element to this 2D path. If the 2D path
		/// already contains some elements and the polygon is closed, the polygon 
		/// will not be appended and the method returns false. If the path is already 
		/// closed and the polygon is also closed too it will not be appended at all and 
		/// the method returns false.
		/// </summary>
		/// <param name="polygon">Polygon to be appended.</param>
		/// <returns>True if the polygon was appended successfully, otherwise false.</returns>
		public bool AddPoly(Poly2 polygon)
		{
			// A closed polygon follows the rule for single closed shapes; an open polygon follows
			// the rule for chained lines.
			if (polygon.Closed)
			{
				if (elements.Count > 0 || closed)
				{
					return false;
				}
			}
			else if (closed)
			{
				return false;
			}
			int c = elements.Add(new PathPoly(polygon));

			if (c >= 0)
			{
				// An open polygon leaves the path open, so more lines or arcs can follow it.
				closed = polygon.Closed;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Appends a shape path element to this 2D path. If the 2D path
		/// already contains some elements the shape will not be appended
		/// and the method returns false. Also, if the path is already closed
		/// it will not be appended at all and the method returns false too.
		/// </summary>
		/// <param name="shape">Shape to be appended.</param>
		/// <returns>True if the shape was appended successfully, otherwise false.</returns>
		public bool AddShape(Poly2 shape)
		{
			if (elements.Count > 0 || closed)
			{
				return false;
			}
			int c = elements.Add(new PathShape(shape));

			if (c >= 0)
			{
				closed = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Appends a quadrangle path element to this 2D path. If the 2D path
		/// already contains some elements the quadrangle will not be appended
		/// and the method returns false. Also, if the path is already closed
		/// it will not be appended at all and the method returns false too.
		/// </summary>
		/// <param name="quadrangle">Quadrangle to be appended.</param>
		/// <returns>True if the quadrangle was appended successfully, otherwise false.</returns>
		public bool AddQuadrangle(Quadrangle2 quadrangle)
		{
			if (elements.Count > 0 || closed)
			{
				return false;
			}
			int c = elements.Add(new PathQuadrangle(quadrangle));

			if (c >= 0)
			{
				closed = true;
				return true;
			}
			return false;
		}

		#endregion
		#region Helper methods

		/// <summary>
		/// Gets the current absolute position of the stylus which can be thought
		/// of as sliding along a path which is supposed to be changeable.
		/// </summary>
		/// <returns>current point or null if the path has an open shape whose
		/// exact length cannot be calculated (i.e. circle, ellipse).</returns>
		public Vector2 GetCurrentPosition()
		{
			// The result is null when an element rejects its position in the chain, for example a
			// circle that is not first.
			Vector2 v = null;

			if (elements.Count > 0)
			{
				Vector2List vl = new Vector2List();
				// The origin is the start vertex that each element draws on from.
				vl.Add(this.origin);
				foreach (PathElement pe in elements)
				{
					if (!pe.AddPoints(vl))
					{
						return null;
					}
				}
				// When the elements add no points, v stays null even though elements exist.
				if (vl.Count > 1)
				{
					v = new Vector2(vl[vl.Count - 1]);
				}
			}
			else
			{
				v = new Vector2(this.origin);
			}
			return v;
		}

		/// <summary>
		/// Gets the polygon of this 2D path which is in fact its geometric representation.
		/// </summary>
		/// <returns>polygon of this path</returns>
		public Poly2 GetPolygon()
		{
			Poly2 bp = new Poly2();

			// The points start at the origin and each element builds on from the last point.
			// Circle, ellipse and quadrangle elements remove that start point and put their own
			// outline in its place.
			bp.Closed = closed;
			bp.Points.Add(new Vector2(this.origin));
			foreach (PathElement pe in elements)
			{
				if (!pe.AddPoints(bp.Points))
				{
					// One element that cannot be placed makes the whole polygon null, not a
					// partial polygon.
					return null;
				}
			}
			return bp;
		}

		/// <summary>
		/// Gets the polygon of this 2D path which is in fact its geometric representation.
		/// In contrast to 'GetPolygon', which returns a polygon whose exact dimensions
		/// depend on the current origin of this 2D path, the returned polygon has its
		/// origin at (0,0).
		/// </summary>
		/// <returns>polygon of this path with its origin at (0,0)</returns>
		public Poly2 GetBoundingPolygon()
		{
			// The exact contour is needed so open elements can tell which of their bounding
			// corners lie outside the path.
			Poly2 p = GetPolygon();
			Poly2 bp = new Poly2();

			// The bounding outline is always closed, even when the path itself is open.
			bp.Closed = true;
			bp.Points.Add(new Vector2(this.origin));
			foreach (PathElement pe in elements)
			{
				if (!pe.AddBounds(p, bp.Points))
				{
					return null;
				}
			}
			return bp;
		}

		/// <summary>
		/// Gets the center of this 2D path.
		/// </summary>
		/// <returns>center of this path</returns>
		public Vector2 GetCenter()
		{
			BBox2 bb = GetBBox();
			// The centre is the middle of the bounding box, not the centroid; with an empty box it
			// depends on the default min and max values.
			return new Vector2(0.5 * (bb.min.x + bb.max.x), 0.5 * (bb.min.y + bb.max.y));
		}

		#endregion
		#region Member variables

		//---------------------------------------------------------------------
		// Member variables
		private readonly Vector2 origin;
		private readonly PathElementList elements;
		/// <summary>
		/// Closed is true only after a closed shape or a closed polygon has been added, or when it
		/// is set directly.
		/// </summary>
		private bool closed = false;
		//---------------------------------------------------------------------

		#endregion
	}
}
