// Stand-in for CygnitureCore (outside library): the geometry of plan walls (a wall as its inside
// and outside face, walls rebuilt from outer faces) and the polygon tests the exporter calls.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace CygnitureCore.Geo
{
	/// <summary>
	/// A closed outline of one wall face.
	/// </summary>
	public class ContourPoly : Poly3
	{
		public ContourPoly()
		{
		}

		public ContourPoly(Poly3 poly)
			: base(poly)
		{
		}
	}

	/// <summary>
	/// A wall given by its inside and outside face, its thickness and its direction (radians).
	/// </summary>
	public class WallPoly
	{
		public WallPoly(Poly3 inside, Poly3 outside, double thickness, double angle)
		{
			Inside = inside;
			Outside = outside;
			Thickness = thickness;
			Angle = angle;
		}

		public Poly3 Inside { get; private set; }

		public Poly3 Outside { get; private set; }

		public double Thickness { get; private set; }

		public double Angle { get; private set; }

		/// <summary>
		/// The bottom edge half way between the two faces, from the wall's start to its end.
		/// </summary>
		public Line3 GetCenterLine()
		{
			Line3 inner = BottomEdge(Inside, Angle);
			Line3 outer = BottomEdge(Outside, Angle);
			return new Line3((inner.p1 + outer.p1) / 2.0, (inner.p2 + outer.p2) / 2.0);
		}

		/// <summary>
		/// The first and the last point of the face's lowest points along the direction.
		/// </summary>
		internal static Line3 BottomEdge(Poly3 face, double angle)
		{
			Vector3 dir = new Vector3(Math.Cos(angle), Math.Sin(angle), 0);
			double minZ = double.MaxValue;
			foreach (Vector3 p in face.Points) {
				minZ = Math.Min(minZ, p.z);
			}
			Vector3 first = null, last = null;
			double firstPos = double.MaxValue, lastPos = double.MinValue;
			foreach (Vector3 p in face.Points) {
				if (Math.Abs(p.z - minZ) > 1e-6) {
					continue;
				}
				double pos = Vector3.DotProduct(p, dir);
				if (pos < firstPos) {
					firstPos = pos;
					first = p;
				}
				if (pos > lastPos) {
					lastPos = pos;
					last = p;
				}
			}
			return new Line3(new Vector3(first), new Vector3(last));
		}
	}

	/// <summary>
	/// Walls rebuilt from their outer faces: each inside face is the outer face moved by the depth
	/// against the face normal. One wall per outline, in the same order.
	/// </summary>
	public class RoomPolygon
	{
		private readonly List<WallPoly> walls = new List<WallPoly>();

		public RoomPolygon(Poly3List outerPolys, double depth)
		{
			foreach (Poly3 outer in outerPolys) {
				Vector3 normal = outer.GetPolygonPlane().Normal;
				Poly3 inside = new Poly3(outer);
				inside.Translate(normal * -depth);
				Line3 edge = WallPoly.BottomEdge(outer, 0);
				Vector3 dir = edge.p2 - edge.p1;
				walls.Add(new WallPoly(inside, outer, depth, Math.Atan2(dir.y, dir.x)));
			}
		}

		public List<WallPoly> Walls
		{
			get { return walls; }
		}
	}

	/// <summary>
	/// The polygon tests of the plan export.
	/// </summary>
	public static class PolyTools
	{
		private const double Tolerance = 1e-4;

		public static bool IsEqual(double a, double b)
		{
			return Math.Abs(a - b) < Tolerance;
		}

		/// <summary>
		/// True for four corners with right angles between the edges.
		/// </summary>
		public static bool IsRectangle(Poly3 poly)
		{
			if (poly.PointCount != 4) {
				return false;
			}
			for (int i = 0; i < 4; i++) {
				Vector3 a = poly.Points[(i + 1) % 4] - poly.Points[i];
				Vector3 b = poly.Points[(i + 2) % 4] - poly.Points[(i + 1) % 4];
				if (Math.Abs(Vector3.DotProduct(a, b)) > Tolerance * a.Length * b.Length) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The polygon seen along the normal (unitZ: x and y kept).
		/// </summary>
		public static Poly2 Poly3ToPoly2(Poly3 poly, Vector3 normal)
		{
			Poly2 result = new Poly2();
			foreach (Vector3 p in poly.Points) {
				if (Math.Abs(normal.x) > 0.5) {
					result.Points.Add(new Vector2(p.y, p.z));
				} else if (Math.Abs(normal.y) > 0.5) {
					result.Points.Add(new Vector2(p.x, p.z));
				} else {
					result.Points.Add(new Vector2(p.x, p.y));
				}
			}
			result.Closed = poly.Closed;
			return result;
		}

		/// <summary>
		/// The lowest point, the leftmost of those.
		/// </summary>
		public static Vector2 GetLowerLeftPoint(Poly2 poly)
		{
			Vector2 best = null;
			foreach (Vector2 p in poly.Points) {
				if (best == null || p.y < best.y - Tolerance || (IsEqual(p.y, best.y) && p.x < best.x)) {
					best = p;
				}
			}
			return best;
		}

		/// <summary>
		/// The highest of the points furthest back along the direction (unitX: the upper left).
		/// </summary>
		public static Vector2 GetUpperLeftPoint(Poly2 poly, Vector2 direction)
		{
			Vector2 best = null;
			double bestPos = 0;
			foreach (Vector2 p in poly.Points) {
				double pos = p.x * direction.x + p.y * direction.y;
				if (best == null || pos < bestPos - Tolerance || (IsEqual(pos, bestPos) && p.y > best.y)) {
					best = p;
					bestPos = pos;
				}
			}
			return best;
		}
	}
}
