/*
 * Models a mutable 2D point or vector of doubles that can carry an arbitrary tag object, with
 * arithmetic, geometric predicates, comparison and serialization. Most operations come in pairs: a
 * verb form such as Subtract changes this instance, and a past-tense form such as Subtracted
 * returns a new Vector2 and leaves this unchanged. The overloaded operators call the past-tense
 * forms, so an expression like a - b never modifies its operands. The side and segment tests share
 * one rule: the sign of a 2D cross product decides left, right or collinear, with 1e-05 as the
 * tolerance when none is given. CompareTo orders lexicographically on x then y, while the
 * relational operators require every component to satisfy the comparison.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath {
	// A 2D point specified by Doubles and indentified by a Vaule.
	//
	[Serializable()]
	public class Vector2 : ICloneable, IComparable, IComparer, ISerializable {
			//(x,y)
		public double x, y;
		/// <summary>
		/// Opaque payload that the copy constructor, the Vector3 conversions and CopyValuesTo pass
		/// along by reference; results built from bare coordinates, the serialization constructor
		/// and Equals ignore it.
		/// </summary>
		private Object tag;


		public Vector2() {
			x = 0;
			y = 0;
			tag = null;
		}

		public Vector2(double x, double y) {
			this.x = x;
			this.y = y;
			this.tag = null;
		}

		public Vector2(double x, double y, Object tag)
				: this(x, y) {
			this.tag = tag;
		}

		/// <summary>
		/// Copies the tag reference, not the tag object, so the copy and the source share one tag.
		/// </summary>
		public Vector2(Vector2 vSrc) {
			if (vSrc == null) {
				throw new
					BaseArgumentNullException("vSrc",
						"Trying to initialize a 'Vector2' object with null.");
			}
			this.x = vSrc.x;
			this.y = vSrc.y;
			this.tag = vSrc.tag;
		}

		/// <summary>
		/// Drops z and keeps x and y.
		/// </summary>
		public Vector2(Vector3 vSrc) {
			if (vSrc == null) {
				throw new
					BaseArgumentNullException("vSrc",
						"Trying to initialize a 'Vector2' object with null.");
			}
			this.x = vSrc.x;
			this.y = vSrc.y;
			this.tag = vSrc.Tag;
		}

		/// <summary>
		/// The axis names the Vector3 coordinate that is dropped. For (1,2,3), XAxis gives (2,3),
		/// YAxis gives (1,3) and ZAxis gives (1,2). The default label shares the ZAxis branch, so
		/// any other enum value also projects onto x and y.
		/// </summary>
		public Vector2(Vector3 vSrc, Util.AxisType axis) {
			if (vSrc == null) {
				throw new
					BaseArgumentNullException("vSrc",
						"Trying to initialize a 'Vector2' object with null.");
			}
			switch (axis) {
				default:
				case Util.AxisType.ZAxis:
					this.x = vSrc.x;
					this.y = vSrc.y;
					break;
				case Util.AxisType.XAxis:
					this.x = vSrc.y;
					this.y = vSrc.z;
					break;
				case Util.AxisType.YAxis:
					this.x = vSrc.x;
					this.y = vSrc.z;
					break;
			}
			this.tag = vSrc.Tag;
		}

		/// <summary>
		/// Reads only the "x" and "y" entries that GetObjectData writes, so the tag stays null
		/// after deserialization.
		/// </summary>
		protected Vector2(SerializationInfo info, StreamingContext context) {
			x = (double)info.GetValue("x", typeof(double));
			y = (double)info.GetValue("y", typeof(double));
		}

		public virtual object Clone() {
			return new Vector2(this);
		}

		/// <summary>
		/// Uses exact comparisons: x decides first, and y decides only on an exact x tie. For
		/// example, (1,5) against (1,7) returns -1. An argument that is not a Vector2 throws.
		/// </summary>
		public int CompareTo(Object obj) {
			if (obj is Vector2) {
				Vector2 va = (Vector2)obj;
				if (x < va.x) {
					return -1;
				} else if (x > va.x) {
					return 1;
				} else if (y < va.y) {
					return -1;
				} else if (y > va.y) {
					return 1;
				} else {
					return 0;
				}
			} else {
				throw new
					BaseArgumentException("obj is not a Vector2!");
			}
		}

		public int Compare(Object a, Object b) {
			if (!(a is Vector2)) {
				throw new
					BaseArgumentException("a is not a Vector2!");
			}
			// Near-equality within 1e-05 is checked before the exact ordering, so (1,2) and
			// (1.000001,2) compare as 0 here, although CompareTo returns -1 for them.
			if (Vector2.NearEqual((Vector2)a, (Vector2)b)) {
				return 0;
			} else {
				return ((Vector2)a).CompareTo(b);
			}
		}

		/// <summary>
		/// Writes under the same keys that the protected constructor reads.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info,
				StreamingContext context) {
			info.AddValue("x", x);
			info.AddValue("y", y);
		}

		// convert x to -x, and y to -y
		//
		public void Invert() {
			x = -x;
			y = -y;
		}

		public Vector2 Inverted() {
			// Like the other results built from bare coordinates, the new vector has a null tag.
			return new Vector2(-x, -y);
		}

		// Scale the vector to unit length.
		// Returns the length before normalizing.
		//
		public double Normalize() {
			// A vector whose length is at or below double.Epsilon is left unchanged, and that
			// length is returned (0 for the zero vector). For example, (3,4) becomes (0.6,0.8) and
			// 5 is returned.
			double l = Length;
			if (l > double.Epsilon) {
				double inv = 1 / l;
				x *= inv;
				y *= inv;
			}
			return l;
		}

		public Vector2 Normalized() {
			// Goes through the copy constructor, so unlike Inverted or Added the result keeps this
			// vector's tag.
			Vector2 v = new Vector2(this);
			v.Normalize();
			return v;
		}

		// Clamp vector values between the scalar values.
		//
		public void Clamp(double minVal, double maxVal) {
			// Each component is clamped on its own. Because of the else-if, a value above maxVal
			// is set to maxVal without a check against minVal.
			if (x > maxVal) {
				x = maxVal;
			} else if (x < minVal) {
				x = minVal;
			}
			if (y > maxVal) {
				y = maxVal;
			} else if (y < minVal) {
				y = minVal;
			}
		}

		public Vector2 Clamped(double minVal, double maxVal) {
			Vector2 v = new Vector2(this);
			v.Clamp(minVal, maxVal);
			return v;
		}

		// this = this + v
		//
		public void Add(Vector2 v) {
			x += v.x;
			y += v.y;
		}

		// return this + v
		//
		public Vector2 Added(Vector2 v) {
			return new Vector2(x + v.x, y + v.y);
		}

		// this = this + s
		//
		public void Add(double s) {
			x += s;
			y += s;
		}

		// return this + s
		//
		public Vector2 Added(double s) {
			return new Vector2(x + s, y + s);
		}

		// this = this + (s * d)
		//
		public void AddToPoint(double s, Vector2 d) {
			// Moves the point s steps along d. For example, (1,1) with s = 2 and d = (1,0) becomes
			// (3,1).
			x += s * d.x;
			y += s * d.y;
		}

		// v this + (s * d)
		//
		public Vector2 AddedToPoint(double s, Vector2 d) {
			return new Vector2(x + s * d.x, y + s * d.y);
		}

		// v this + (s * d)
		//
		public Vector3 AddedToPoint3(double s, Vector2 d) {
			// Same sum as AddedToPoint, returned as a Vector3 with z set to 0.
			return new Vector3(x + s * d.x, y + s * d.y, 0.0);
		}

		// this = this - v
		//
		public void Subtract(Vector2 v) {
			x -= v.x;
			y -= v.y;
		}

		// return this - v
		//
		public Vector2 Subtracted(Vector2 v) {
			return new Vector2(x - v.x, y - v.y);
		}

		// this = this - s
		//
		public void Subtract(double s) {
			x -= s;
			y -= s;
		}

		// return this - s
		//
		public Vector2 Subtracted(double s) {
			return new Vector2(x - s, y - s);
		}

		// this = s - this
		//
		public void ScalarSubtract(double s) {
			// The operand order is reversed from Subtract: with s = 10, (3,4) becomes (7,6).
			x = s - x;
			y = s - y;
		}

		// return s - this
		//
		public Vector2 ScalarSubtracted(double s) {
			return new Vector2(s - x, s - y);
		}

		// this = this - v (normalized to 1)
		//
		public void SubtractNormalize(Vector2 v) {
			// If v equals this, the difference is the zero vector, and Normalize leaves it at
			// zero.
			this.Subtract(v);
			this.Normalize();
		}

		// return (this - v) normalized to 1
		//
		public Vector2 SubtractNormalized(Vector2 v) {
			Vector2 xv = new Vector2(this);
			xv.SubtractNormalize(v);
			return xv;
		}

		// this = this / v
		//
		public void Divide(Vector2 v) {
			// Divides component by component. A zero component in v gives an infinity or NaN under
			// IEEE double rules instead of throwing.
			this.x /= v.x;
			this.y /= v.y;
		}

		// return this / v
		//
		public Vector2 Divided(Vector2 v) {
			return new Vector2(this.x / v.x, this.y / v.y);
		}

		// this = this / s
		//
		public void Divide(double s) {
			this.x /= s;
			this.y /= s;
		}

		// return this / scalar
		//
		public Vector2 Divided(double s) {
			return new Vector2(this.x / s, this.y / s);
		}

		// this = s / this
		//
		public void ScalarDivide(double s) {
			// Divides s by each component, so a zero component gives an infinity or NaN.
			this.x = s / this.x;
			this.y = s / this.y;
		}

		// return s / this
		//
		public Vector2 ScalarDivided(double s) {
			return new Vector2(s / this.x, s / this.y);
		}

		// this = this * s
		//
		public void Multiply(double s) {
			this.x *= s;
			this.y *= s;
		}

		// return this * s
		//
		public Vector2 Multiplied(double s) {
			return new Vector2(this.x * s, this.y * s);
		}

		// (a.x * b.x) + (a.y * b.y)
		//
		public double DotProduct(Vector2 v) {
			// A result of zero means the vectors are perpendicular or one of them is zero.
			return (x * v.x) + (y * v.y);
		}

		// 	http://mathworld.wolfram.com/Cross.html
		// (a.x * b.y) - (a.y * b.x) 
		//
		public double CrossProduct(Vector2 v) {
			// Equals the z component of the 3D cross product. It is positive when v lies
			// counterclockwise from this: (1,0) crossed with (0,1) gives 1.
			return (this.x * v.y) - (this.y * v.x);
		}

		// perpendicular - convenience routine to compute perpendicular
		// vector.
		//
		public void Perpendicular() {
			// Rotates by 90 degrees counterclockwise, so (1,0) becomes (0,1). The temporary keeps
			// the old x, because x is overwritten before y needs it.
			double tx = x;
			x = -y;
			y = tx;
		}

		// return the perpendicular vector
		//
		public Vector2 Perpendiculared() {
			return new Vector2(-y, x);
		}

		// perpendicularRight - convenience routine to compute perpendicular
		// vector right oriented.
		//
		public void PerpendicularRight() {
			// Rotates by 90 degrees clockwise, so (1,0) becomes (0,-1).
			double tx = x;
			x = y;
			y = -tx;
		}

		// return the perpendicular vector right oriented
		//
		public Vector2 PerpendicularedRight() {
			return new Vector2(y, -x);
		}

		// near equal to another vector?  Returns true if abs differences are
		// within tolerance
		//
		public bool NearEqual(Vector2 v, double tolerance) {
			// Each component is tested separately, so the tolerance bounds each axis difference
			// and not the Euclidean distance.
			return Util.NearEqual(x, v.x, tolerance) &&
				Util.NearEqual(y, v.y, tolerance);
		}

		// near equal to another vector?  Returns true if abs differences are
		// within the default tolerance
		//
		public bool NearEqual(Vector2 v) {
			return Vector2.NearEqual(this, v, 1e-05);
		}

		public Util.VectorSide GetLocation(Vector2 a, Vector2 b,
				double tolerance) {
			// d is (b-a) cross (this-a), and a positive value puts the point left of the directed
			// line from a to b. For example, with a=(0,0), b=(1,0) and this=(0,1), d = 1·1 - 0·0 =
			// 1, which gives LeftSide. The tolerance applies to d, which grows with both the
			// segment length and the distance from the line.
			double d =
				(b - a).CrossProduct(this - a);
			if (Util.NearZero(d, tolerance)) {
				return Util.VectorSide.Collinear;
			} else if (d > 0) {
				return Util.VectorSide.LeftSide;
			} else {
				return Util.VectorSide.RightSide;
			}
		}

		public Util.VectorSide GetLocation(Vector2 a, Vector2 b) {
			return this.GetLocation(a, b, 1e-05);
		}

		public bool OnLeftSide(Vector2 a, Vector2 b) {
			// No tolerance is used here, so collinear points (d = 0) count as being on the left
			// side.
			double d =
				(b - a).CrossProduct(this - a);
			return d >= 0;
		}

		public bool OnLineSegment(Vector2 a, Vector2 b, double tolerance) {
			// Collinearity alone would accept points on the infinite line, so the point must also
			// lie inside the segment's bounding box, widened by tolerance on every side. For
			// a=(0,0), b=(2,0) and this=(3,0), the point is collinear, but 3 > 2+1e-05, so the
			// result is false.
			if (this.GetLocation(a, b, tolerance) == Util.VectorSide.Collinear) {
				if (x < Util.Min(a.x - tolerance, b.x - tolerance)) {
					return false;
				} else if (x > Util.Max(a.x + tolerance, b.x + tolerance)) {
					return false;
				} else if (y < Util.Min(a.y - tolerance, b.y - tolerance)) {
					return false;
				} else if (y > Util.Max(a.y + tolerance, b.y + tolerance)) {
					return false;
				}
				return true;
			}
			return false;
		}

		public bool OnLineSegment(Vector2 a, Vector2 b) {
			return this.OnLineSegment(a, b, 1e-05);
		}

		public bool OnLineSegment(Vector2 a, Vector2 b, bool withEndPoints) {
			if (!withEndPoints) {
				// When endpoints are excluded, a point within 1e-05 of a or b is rejected before
				// the collinear and bounding-box tests.
				if (this.NearEqual(a) || this.NearEqual(b)) {
					return false;
				}
			}
			if (this.GetLocation(a, b) == Util.VectorSide.Collinear) {
				// Same bounding-box test as the tolerance overload, with 1e-05 fixed in place.
				if (x < Util.Min(a.x - 1e-05, b.x - 1e-05)) {
					return false;
				} else if (x > Util.Max(a.x + 1e-05, b.x + 1e-05)) {
					return false;
				} else if (y < Util.Min(a.y - 1e-05, b.y - 1e-05)) {
					return false;
				} else if (y > Util.Max(a.y + 1e-05, b.y + 1e-05)) {
					return false;
				}
				return true;
			}
			return false;
		}

		public bool OnLineSegment(Vector2 a, Vector2 b, bool withEndPoints,
				double tolerance) {
			if (!withEndPoints) {
				// Same as the overload above, but the caller's tolerance applies both to the
				// endpoint exclusion and to the collinear test.
				if (this.NearEqual(a, tolerance) || this.NearEqual(b, tolerance)) {
					return false;
				}
			}
			if (this.GetLocation(a, b, tolerance) == Util.VectorSide.Collinear) {
				if (x < Util.Min(a.x - tolerance, b.x - tolerance)) {
					return false;
				} else if (x > Util.Max(a.x + tolerance, b.x + tolerance)) {
					return false;
				} else if (y < Util.Min(a.y - tolerance, b.y - tolerance)) {
					return false;
				} else if (y > Util.Max(a.y + tolerance, b.y + tolerance)) {
					return false;
				}
				return true;
			}
			return false;
		}

		// this is near to the line segment defined by a, b.
		public bool NearLineSegment(Vector2 a, Vector2 b, double tolerance) {
			// Takes the point that PerpendicularPoint returns for this on the line through a and
			// b. A null result, or a point that is not on the segment, gives false. Otherwise the
			// answer is whether that point's distance from this is within tolerance.
			Geo2D.Line2 line = new CyMath.Geo2D.Line2(a, b);
			Vector2 p = line.PerpendicularPoint(this);
			if (p == null || !p.OnLineSegment(a, b, tolerance)) {
				return false;
			}
			double d = p.GetDistanceTo(this);
			if (d <= tolerance) {
				return true;
			}
			return false;
		}

		// this is near to the line segment defined by a, b.
		public bool NearLineSegment(Vector2 a, Vector2 b) {
			return NearLineSegment(a, b, 1e-05);
		}

		public Vector2 MidPoint(Vector2 v) {
			// The average of the two points, with a null tag.
			return new Vector2((x + v.x) * 0.5, (y + v.y) * 0.5);
		}

		// Return distance to v
		// Equivalent to this.Subtracted(v).Length
		//
		public double GetDistanceTo(Vector2 v) {
			// Builds a temporary difference vector and takes its length.
			return Subtracted(v).Length;
		}
		
		// to support collection classes
		public override bool Equals(object obj) {
			// Compares exactly, unlike NearEqual, so points that differ by 1e-10 are unequal here.
			// The tag is ignored.
			if (obj is Vector2) {
				Vector2 vz = (Vector2)obj;
				return x == vz.x && y == vz.y;
			}
			return false;
		}

		// to support collection classes
		public override int GetHashCode() {
			// XOR of the component hashes, so (1,2) and (2,1) get the same hash.
			return x.GetHashCode() ^ y.GetHashCode();
		}

		public override string ToString() {
			return string.Format("Vector2({0}, {1})", x, y);
		}

		//=========================================//
		// Operators

		public static bool operator ==(Vector2 vl, Vector2 vr) {
			// The reference check also covers two nulls. The null check that follows keeps Equals
			// from being called on a null left operand.
			if (object.ReferenceEquals(vl, vr)) {
				return true;
			}
			if (object.ReferenceEquals(vl, null)
					|| object.ReferenceEquals(vr, null)) {
				return false;
			}
			return vl.Equals(vr);
		}

		public static bool operator !=(Vector2 vl, Vector2 vr) {
			return !(vl == vr);
		}

		// Test if 'vl' > 'vr'
		public static bool operator >(Vector2 vl, Vector2 vr) {
			// Every relational operator requires both components to pass. (1,5) and (2,3) are
			// therefore neither < nor > each other, which is a partial order, unlike CompareTo.
			if ((vl.x > vr.x) && (vl.y > vr.y)) {
				return true;
			} else {
				return false;
			}
		}

		// Test if 'vl' < 'vr'
		public static bool operator <(Vector2 vl, Vector2 vr) {
			if ((vl.x < vr.x) && (vl.y < vr.y)) {
				return true;
			} else {
				return false;
			}
		}

		// Test if 'vl' >= 'vr'
		public static bool operator >=(Vector2 vl, Vector2 vr) {
			if ((vl.x >= vr.x) && (vl.y >= vr.y)) {
				return true;
			} else {
				return false;
			}
		}

		// Test if 'vl' <= 'vr'
		public static bool operator <=(Vector2 vl, Vector2 vr) {
			if ((vl.x <= vr.x) && (vl.y <= vr.y)) {
				return true;
			} else {
				return false;
			}
		}

		// Reverse vector using opposite directions
		//
		public static Vector2 operator -(Vector2 v) {
			return v.Inverted();
		}

		public static Vector2 operator +(Vector2 vl, Vector2 vr) {
			return vl.Added(vr);
		}

		public static Vector2 operator +(Vector2 vl, double s) {
			return vl.Added(s);
		}

		/// <summary>
		/// Adding a scalar on either side adds it to both components.
		/// </summary>
		public static Vector2 operator +(double s, Vector2 vr) {
			return vr.Added(s);
		}

		public static Vector2 operator -(Vector2 vl, Vector2 vr) {
			return vl.Subtracted(vr);
		}

		public static Vector2 operator -(Vector2 vl, double s) {
			return vl.Subtracted(s);
		}

		public static Vector2 operator -(double s, Vector2 vr) {
			// Computes s minus each component, not the vector minus s.
			return vr.ScalarSubtracted(s);
		}

		public static Vector2 operator *(Vector2 vl, double s) {
			return vl.Multiplied(s);
		}

		public static Vector2 operator *(double s, Vector2 vr) {
			return vr.Multiplied(s);
		}

		public static Vector2 operator /(Vector2 vl, double s) {
			return vl.Divided(s);
		}

		public static Vector2 operator /(double s, Vector2 vr) {
			// Divides s by each component.
			return vr.ScalarDivided(s);
		}

		/// <summary>
		/// These are shared mutable instances: a mutating call on one of them changes it for every
		/// user, including Rotate(double), which uses zeroVector as its center.
		/// </summary>
		public static readonly Vector2 zeroVector = new Vector2(0, 0);
		public static readonly Vector2 unitX = new Vector2(1, 0);
		public static readonly Vector2 unitY = new Vector2(0, 1);
		public static readonly Vector2 negativeUnitX = new Vector2(-1, 0);
		public static readonly Vector2 negativeUnitY = new Vector2(0, -1);
		public static readonly Vector2 unitVector = new Vector2(1, 1);

		public void CopyValuesTo(Vector2 destination) {
			// Copies the tag as well. Copying onto itself returns early.
			if (object.ReferenceEquals(destination, null)) {
				throw new BaseArgumentNullException("destination");
			}
			if (object.ReferenceEquals(destination, this)) {
				return;
			}
			destination.x = this.x;
			destination.y = this.y;
			destination.tag = this.tag;
		}

		public void CopyValuesFrom(Vector2 source) {
			if (object.ReferenceEquals(source, null)) {
				throw new BaseArgumentNullException("source");
			}
			if (object.ReferenceEquals(source, this)) {
				return;
			}
			// Delegates to source.CopyValuesTo, so both directions share the same copy logic.
			source.CopyValuesTo(this);
		}

		/// <summary>
		/// Leaves the tag untouched.
		/// </summary>
		public void SetValues(double xVal, double yVal) {
			this.x = xVal;
			this.y = yVal;
		}

		public void Translate(double dx, double dy) {
			// Has the same effect as Add(Vector2) when dx and dy are a vector's components.
			x += dx;
			y += dy;
		}

		public Vector2 Translated(double dx, double dy) {
			return new Vector2(x + dx, y + dy);
		}

		public void Translate(Vector2 v2) {
			x += v2.x;
			y += v2.y;
		}

		public Vector2 Translated(Vector2 v2) {
			return new Vector2(x + v2.x, y + v2.y);
		}

		public void Scale(Vector2 v) {
			// Multiplies component by component, so (2,3) scaled by (4,5) becomes (8,15).
			x *= v.x;
			y *= v.y;
		}

		public Vector2 Scaled(Vector2 v) {
			return new Vector2(x * v.x, y * v.y);
		}

		public void Scale(double sx, double sy) {
			x *= sx;
			y *= sy;
		}

		public Vector2 Scaled(double sx, double sy) {
			return new Vector2(x * sx, y * sy);
		}

		// Rotate around zero vector
		public void Rotate(double angle) {
			// Works out sin and cos once and rotates about the shared origin vector.
			this.Rotate(zeroVector, Util.Sin(angle), Util.Cos(angle));
		}

		public void Rotate(Vector2 center, double angle) {
			this.Rotate(center, Util.Sin(angle), Util.Cos(angle));
		}

		public void Rotate(Vector2 center, double sinAngle, double cosAngle) {
			// xt keeps the x offset before x is overwritten, and y is shifted in place before both
			// formulas read it. For example, with center (1,1), point (2,1), sin = 1 and cos = 0:
			// xt = 1, y = 0, then x = 1·0 - 0·1 + 1 = 1 and y = 1·1 + 0·0 + 1 = 2, giving (1,2).
			double xt = x - center.x;
			y -= center.y;
			x = xt * cosAngle - y * sinAngle + center.x;
			y = xt * sinAngle + y * cosAngle + center.y;
		}

		public void Transform(Matrix4 mat) {
			double xt, yt, wt;
			if (object.ReferenceEquals(mat, null)) {
				throw new BaseArgumentNullException("Vector2.Transform(Matrix4)");
			}
			// Treats the point as the row vector (x, y, 0, 1) multiplied by mat, so matrix row 2
			// plays no part, and then divides by the resulting w. With the identity matrix, wt is
			// 1 and the point is unchanged.
			xt = x * mat[0,0] + y * mat[1,0] + mat[3,0];
			yt = x * mat[0,1] + y * mat[1,1] + mat[3,1];
			wt = x * mat[0,3] + y * mat[1,3] + mat[3,3];
			x = xt / wt;
			y = yt / wt;
		}

		// Used in convexhull.
		// Order majorly on x, minorly on y.
		//
		internal bool IsLexicographicallyLess(Vector2 a) {
			// && binds more tightly than ||, so this reads x < a.x || (x == a.x && y < a.y).
			return x < a.x || x == a.x && y < a.y;
		}

		// Compare the cross product of the vectors AB and AC.
		//
		internal static double Orientation(Vector2 a, Vector2 b, Vector2 c) {
			// Equals (b-a) cross (c-a), twice the signed area of triangle abc, which is positive
			// when a, b, c turn counterclockwise. For (0,0), (1,0), (0,1) it gives 0 + 1·(1-0) + 0
			// = 1.
			return (a.x * (b.y - c.y)) + (b.x * (c.y - a.y)) + (c.x * (a.y - b.y));
		}

		public static bool NearEqual(Vector2 vl, Vector2 vr, double tolerance) {
			return Util.NearEqual(vl.x, vr.x, tolerance) &&
				Util.NearEqual(vl.y, vr.y, tolerance);
		}

		public static bool NearEqual(Vector2 vl, Vector2 vr) {
			return NearEqual(vl, vr, 1e-05);
		}

		public static Vector2 MidPoint(Vector2 vl, Vector2 vr) {
			Vector2 point;
			point = new Vector2();
			point.x = (vl.x + vr.x) * 0.5;
			point.y = (vl.y + vr.y) * 0.5;
			return point;
		}

		public static Vector2 Minimum(Vector2 v1, Vector2 v2) {
			// Starts from a copy of v1, so the result keeps v1's tag. (1,5) and (3,2) give (1,2).
			Vector2 v = new Vector2(v1);
			if (v.x > v2.x) {
				v.x = v2.x;
			}
			if (v.y > v2.y) {
				v.y = v2.y;
			}
			return v;
		}

		public static Vector2 Maximum(Vector2 v1, Vector2 v2) {
			// Takes the larger value per component, starting from a copy of v1, so (1,5) and (3,2)
			// give (3,5).
			Vector2 v = new Vector2(v1);
			if (v.x < v2.x) {
				v.x = v2.x;
			}
			if (v.y < v2.y) {
				v.y = v2.y;
			}
			return v;
		}

		// Return distance between vl and vr
		// Equivalent to vl.Subtracted(vr).Length
		//
		public static double GetDistanceTo(Vector2 vl, Vector2 vr) {
			return vl.Subtracted(vr).Length;
		}

		// p1 and p2 are on same side?
		public static bool OnSameSide(Vector2 p1, Vector2 p2, Vector2 a,
				Vector2 b) {
			// Relies on OnLeftSide, so a point on the line counts as left and matches any point
			// strictly to the left.
			if (p1.OnLeftSide(a, b)) {
				return p2.OnLeftSide(a, b);
			} else {
				return !p2.OnLeftSide(a, b);
			}
		}

		// Angle between arc start and arc end vectors.
		//
		public static double AngleBetweenThreePoints(Vector2 center,
				Vector2 startArc, Vector2 endArc) {
			// The two Angle values are subtracted without wrapping, so the result can range from
			// -2π to 2π. With the center at the origin, start (0,1) and end (1,0), it gives 0 -
			// π/2 = -π/2.
			Vector2 vs = startArc.Subtracted(center);
			Vector2 ve = endArc.Subtracted(center);
			return ve.Angle - vs.Angle;
		}

		// Determine angle of a simple (b-a)-(c-b) angle
		// Winding
		//
		internal static double TurnAngle(Vector2 a, Vector2 b, Vector2 c) {
			double angle;
			// Computes π - angle(c-b) + angle(b-a). A straight run (0,0), (1,0), (2,0) gives π,
			// and the left turn (0,0), (1,0), (1,1) gives π - π/2 + 0 = π/2.
			Vector2 v = c.Subtracted(b);
			angle = Math.PI - v.Angle;
			v = b.Subtracted(a);
			angle += v.Angle;

			// Before wrapping, the sum lies between -π and 3π, so a single subtraction of 2π
			// brings any value above π back into range.
			if (angle > Math.PI) {
				angle -= 2 * Math.PI;
			}
			if (angle < -Math.PI) {
				angle += 2 * Math.PI;
			}
			return angle;
		}
		// Return vector unit sized from angle (rad)
		//
		public static Vector2 Vector2FromAngle(double angle) {
			// The result has unit length for any angle, because cos² + sin² = 1.
			return new Vector2(Util.Cos(angle), Util.Sin(angle));
		}

		public Object Tag {
			get {
				return tag;
			}
			set {
				tag = value;
			}
		}

		/// <summary>
		/// The (euclidean) length of the vector
		/// </summary>
		public double Length {
			get {
				return Util.Sqrt(x * x + y * y);
			}
			set {
				// Returns early when the requested length is non-negative and its square is within
				// 1e-10 of the current squared length, so setting a zero vector to 0 does not
				// throw. Otherwise it scales by value divided by the old length: (3,4) set to 10
				// becomes (6,8), and set to -10 becomes (-6,-8). A near-zero vector with a
				// different target throws.
				double oldLengthSq = LengthSquared;
				if (value >= 0 && Util.Abs(oldLengthSq - value * value) <
						1.0000000000000002e-10) {
					return;
				}
				if (oldLengthSq <= 1.0000000000000002e-10) {
					throw new InvalidOperationException(
						"Vectorlength is zero!");
				}
				double factor = value;
				factor /= Util.Sqrt(oldLengthSq);
				x *= factor;
				y *= factor;
			}
		}

		public double LengthSquared {
			get {
				// Avoids the square root, for callers that only compare magnitudes, such as the
				// Length setter.
				return x * x + y * y;
			}
		}

		public double Angle {
			get {
				double a = 0.0;
				// Components within 1e-05 of zero are treated as zero, so a near-zero vector has
				// angle 0, and a tiny y with negative x gives exactly π. Atan covers only half the
				// circle, so for x < 0 the result is shifted by ±π: (-1,1) gives -π/4 + π = 3π/4,
				// and (-1,-1) gives π/4 - π = -3π/4.
				if (Util.Abs(x) > 1e-05) {
					if (Util.Abs(y) > 1e-05) {
						a = Util.Atan(y / x);
						if (x < 0) {
							if (y > 0) {
								a = Math.PI + a;
							} else {
								a = -Math.PI + a;
							}
						}
					} else if (x < 0) {
						a = Math.PI;
					} else {
						a = 0.0;
					}
				} else if (y > 1e-05) {
					a = Math.PI / 2;
				} else if (y < -1e-05) {
					a = -Math.PI / 2;
				} else {
					a = 0;
				}
				return a;
			}
		}
	}
}
