using System;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D {
	/// <summary>
	/// Represents a two-dimensional quadrangle.
	/// </summary>
	[Serializable()]
	public class Quadrangle2 : IGeo2D, ITransformable, ICloneable, ISerializable {
		#region Variables
		/// <summary>
		/// The first point of this quadrangle.
		/// </summary>
		public Vector2 p1;

		/// <summary>
		/// The second point of this quadrangle.
		/// </summary>
		public Vector2 p2;

		/// <summary>
		/// The third point of this quadrangle.
		/// </summary>
		public Vector2 p3;

		/// <summary>
		/// The forth point of this quadrangle.
		/// </summary>
		public Vector2 p4;

		/// <summary>
		/// A reference to a user-defined object.
		/// </summary>
		private object tag;
		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Quadrangle2"/> class.
		/// </summary>
		public Quadrangle2() {
			p1 = new Vector2();
			p2 = new Vector2();
			p3 = new Vector2();
			p4 = new Vector2();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Quadrangle2"/> class
		/// based on four point.
		/// </summary>
		/// <param name="p1">One point of the quadrangle.</param>
		/// <param name="p2">One point of the quadrangle.</param>
		/// <param name="p3">One point of the quadrangle.</param>
		/// <param name="p4">One point of the quadrangle.</param>
		public Quadrangle2(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4) {
			if (p1 == null)
				throw new BaseArgumentNullException("p1");
			if (p2 == null)
				throw new BaseArgumentNullException("p2");
			if (p3 == null)
				throw new BaseArgumentNullException("p3");
			if (p4 == null)
				throw new BaseArgumentNullException("p4");

			this.p1 = p1.Clone() as Vector2;
			this.p2 = p2.Clone() as Vector2;
			this.p3 = p3.Clone() as Vector2;
			this.p4 = p4.Clone() as Vector2;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Quadrangle2"/> class
		/// based on a <see cref="Poly2"/> instance.
		/// </summary>
		/// <param name="poly">An instance of the <see cref="Poly2"/> class.</param>
		public Quadrangle2(Poly2 poly) {
			// Only the first four points are used, in the order given, and they are copied so that
			// the quadrangle does not share them with the polygon.
			if (poly == null)
				throw new BaseArgumentNullException("poly");

			if (!poly.Closed || poly.PointCount != 4)
				throw new BaseInvalidOperationException("Expecting a closed four-point-polygon to initialize a quadrangle.");

			p1 = poly.Points[0].Clone() as Vector2;
			p2 = poly.Points[1].Clone() as Vector2;
			p3 = poly.Points[2].Clone() as Vector2;
			p4 = poly.Points[3].Clone() as Vector2;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Quadrangle2"/> class
		/// based on a source quadrangle.
		/// </summary>
		/// <param name="quadrangle2">The source quadrangle.</param>
		public Quadrangle2(Quadrangle2 quadrangle2) {
			if (quadrangle2 == null)
				throw new BaseArgumentNullException("quadrangle2");

			this.p1 = (Vector2)quadrangle2.p1.Clone();
			this.p2 = (Vector2)quadrangle2.p2.Clone();
			this.p3 = (Vector2)quadrangle2.p3.Clone();
			this.p4 = (Vector2)quadrangle2.p4.Clone();
			this.tag = quadrangle2.tag;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Quadrangle2"/> class,
		/// using an instance of the <see cref="SerializationInfo"/> class.
		/// </summary>
		/// <param name="info">The instance of the <see cref="SerializationInfo"/> class.</param>
		/// <param name="context">The context information about the source or destination.</param>
		protected Quadrangle2(SerializationInfo info, StreamingContext context) {
			// The tag is not serialized and is null after deserialization.
			this.p1 = (Vector2)info.GetValue("P1", typeof(Vector2));
			this.p2 = (Vector2)info.GetValue("P2", typeof(Vector2));
			this.p3 = (Vector2)info.GetValue("P3", typeof(Vector2));
			this.p4 = (Vector2)info.GetValue("P4", typeof(Vector2));
		}
		#endregion
		#region Methods
		/// <summary>
		/// Transforms this quadrangle with a 4x4 matrix.
		/// The 'handedness' isn't changed by this transformation operation.
		/// </summary>
		/// <param name="matrix">The matrix which describes the transformation.</param>
		public void Transform(Matrix4 matrix) {
			p1.Transform(matrix);
			p2.Transform(matrix);
			p3.Transform(matrix);
			p4.Transform(matrix);
		}

		/// <summary>
		/// Gets a bounding box for this quadrangle.
		/// </summary>
		/// <returns>A bounding box for this quadrangle.</returns>
		public BBox2 GetBBox() {
			return new BBox2(
				Util.Min(Util.Min(Util.Min(p1.x, p2.x), p3.x), p4.x),
				Util.Min(Util.Min(Util.Min(p1.y, p2.y), p3.y), p4.y),
				Util.Max(Util.Max(Util.Max(p1.x, p2.x), p3.x), p4.x),
				Util.Max(Util.Max(Util.Max(p1.y, p2.y), p3.y), p4.y));
		}

		/// <summary>
		/// Translates this quadrangle.
		/// </summary>
		/// <param name="dx">The translation in x-direction.</param>
		/// <param name="dy">The translation in y-direction.</param>
		public void Translate(double dx, double dy) {
			p1.Translate(dx, dy);
			p2.Translate(dx, dy);
			p3.Translate(dx, dy);
			p4.Translate(dx, dy);
		}

		/// <summary>
		/// Translates this quadrangle.
		/// </summary>
		/// <param name="translation">The translation.</param>
		public void Translate(Vector2 translation) {
			Translate(translation.x, translation.y);
		}

		/// <summary>
		/// Rotates this quadrangle about the vector zero with a specific angle in radians.
		/// </summary>
		/// <param name="angle">The angle in radians to rotate this quadrangle.</param>
		public void Rotate(double angle) {
			Rotate(Vector2.zeroVector, angle);
		}

		/// <summary>
		/// Rotates this quadrangle about an arbitrary point with a specific angle in radians.
		/// </summary>
		/// <param name="center">The point to rotate this quadrangle about.</param>
		/// <param name="angle">The angle in radians to rotate this quadrangle.</param>
		public void Rotate(Vector2 center, double angle) {
			// Sine and cosine are computed once and used for all four corners.
			double sin = Util.Sin(angle);
			double cos = Util.Cos(angle);
			
			p1.Rotate(center, sin, cos);
			p2.Rotate(center, sin, cos);
			p3.Rotate(center, sin, cos);
			p4.Rotate(center, sin, cos);
		}

		/// <summary>
		/// Scales this quadrangle.
		/// </summary>
		/// <param name="v">The factor to scale this quadrangle.</param>
		public void Scale(Vector2 v) {
			Scale(v.x, v.y);
		}

		/// <summary>
		/// Scales this quadrangle.
		/// </summary>
		/// <param name="sx">The factor to scale the x-axis.</param>
		/// <param name="sy">The factor to scale the y-axis.</param>
		public void Scale(double sx, double sy) {
			p1.Scale(sx, sy);
			p2.Scale(sx, sy);
			p3.Scale(sx, sy);
			p4.Scale(sx, sy);
		}

		/// <summary>
		/// Copies the values of this instance to another instance of the type <see cref="IGeo2D"/>.
		/// </summary>
		/// <param name="destination">The target to copy all values to.</param>
		public void CopyValuesTo(IGeo2D destination) {
			if (Object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (Object.ReferenceEquals(destination, this))
				return;

			Quadrangle2 target = destination as Quadrangle2;
			if (target == null)
				throw new BaseArgumentNullException("destination", "Parameter has not the type 'Quadrangle2'.");

			// The values are copied into the target's existing corner instances, so references
			// that others hold to those corners see the new values.
			p1.CopyValuesTo(target.p1);
			p2.CopyValuesTo(target.p2);
			p3.CopyValuesTo(target.p3);
			p4.CopyValuesTo(target.p4);
			target.tag = this.tag;
		}

		/// <summary>
		/// Copies the values of another instance of the type <see cref="IGeo2D"/> to this instance.
		/// </summary>
		/// <param name="source">The source to copy all values from.</param>
		public void CopyValuesFrom(IGeo2D source) {
			if (Object.ReferenceEquals(source, null))
				throw new BaseArgumentNullException("source");
			if (Object.ReferenceEquals(source, this))
				return;

			source.CopyValuesTo(this);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Quadrangle2"/> class
		/// holding the same values as this instance.
		/// </summary>
		public virtual object Clone() {
			return new Quadrangle2(this);
		}

		/// <summary>
		/// Returns data necessary to serialize this <see cref="Quadrangle2"/> instance.
		/// </summary>
		/// <param name="info">The instance of the <see cref="SerializationInfo"/> class, that represents the serialization information object.</param>
		/// <param name="context">The instance of the <see cref="StreamingContext"/> class, that represents the source of this stream.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("P1", this.p1);
			info.AddValue("P2", this.p2);
			info.AddValue("P3", this.p3);
			info.AddValue("P4", this.p4);
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets the area.
		/// </summary>
		public double Area {
			get {
				return Util.Abs(this.SignedArea);
			}
		}

		/// <summary>
		/// Gets the signed area.
		/// </summary>
		public double SignedArea {
			get {
				double result;

				// This is the shoelace formula in trapezoid form over the edges p4→p1, p1→p2,
				// p2→p3, p3→p4. For the unit square (0,0),(1,0),(1,1),(0,1) the terms add up to 2,
				// giving 1, with a positive sign for counter-clockwise order.
				result  = (this.p4.x - this.p1.x) * (this.p4.y + this.p1.y);
				result += (this.p1.x - this.p2.x) * (this.p1.y + this.p2.y);
				result += (this.p2.x - this.p3.x) * (this.p2.y + this.p3.y);
				result += (this.p3.x - this.p4.x) * (this.p3.y + this.p4.y);

				return 0.5 * result;
			}
		}

		/// <summary>
		/// Gets the winding.
		/// </summary>
		public Util.WindingRule Winding {
			get {
				double area = this.SignedArea;
				// A near-zero area, for example from collinear or repeated corners, gives no
				// winding.
				if (Util.NearZero(area))
					return Util.WindingRule.None;
				return (area > 0.0) ? Util.WindingRule.CounterClockwise : Util.WindingRule.Clockwise;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this quadrangle is valid.
		/// </summary>
		public virtual bool IsValid {
			get {
				try {
					// Only coincident corners make the quadrangle invalid. Crossing edges or
					// collinear corners still pass.
					if (
						p1.NearEqual(p2) ||
						p2.NearEqual(p3) ||
						p3.NearEqual(p1) ||
						p4.NearEqual(p1) ||
						p4.NearEqual(p2) ||
						p4.NearEqual(p3)
					   )
						return false;
				}
				catch (SystemException e) {
					Logging.Log(this, "IsValid", e.Message, LoggingType.Exception);
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// A reference to a user-defined object.
		/// </summary>
		public object Tag {
			get {
				return tag;
			}
			set {
				tag = value;
			}
		}
		#endregion
		#region Methods Contain
		/// <summary>
		/// Checks if a defined point lays on this quadrangle.
		/// </summary>
		/// <param name="p">The point to check.</param>
		/// <returns>True, if this quadrangle contains the point. False otherwise.</returns>
		public bool Contains(Vector2 p) {
			// A new polygon is built on every call.
			Poly2 poly = CreatePolygon();
			return poly.IsPointInside(p);
		}

		/// <summary>
		/// Checks if a defined point lays on this quadrangle.
		/// </summary>
		/// <param name="p">The point to check.</param>
		/// <param name="pointsOnEdgesAreInside">Specifies, whether point that lay on edges of this quadrangle will be handled as points inside.</param>
		/// <returns>True, if this quadrangle contains the point. False otherwise.</returns>
		public bool Contains(Vector2 p, bool pointsOnEdgesAreInside) {
			// Edge points are tested first, because the polygon test alone does not say how points
			// on edges are handled.
			bool e1 = p.OnLineSegment(p1, p2);
			bool e2 = p.OnLineSegment(p2, p3);
			bool e3 = p.OnLineSegment(p3, p4);
			bool e4 = p.OnLineSegment(p4, p1);

			if (e1 || e2 || e3 || e4) {
				if (pointsOnEdgesAreInside)
					return true;
				else
					return false;

			}
			
			//not on edges
			return this.Contains(p);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Poly2"/> class,
		/// holding the exact same values as this instance.
		/// </summary>
		public Poly2 CreatePolygon() {
			Poly2 result = new Poly2();
			result.Points.Add(p1.Clone() as Vector2);
			result.Points.Add(p2.Clone() as Vector2);
			result.Points.Add(p3.Clone() as Vector2);
			result.Points.Add(p4.Clone() as Vector2);
			result.Closed = true;
			// The tag is shared by reference with the new polygon.
			result.Tag = this.Tag;

			return result;
		}
		#endregion
	}
}
