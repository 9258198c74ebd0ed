using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.Terrain
{
	/// <summary>
	/// Geometry of the terrain: splines through picked points, paths widened to outlines, the
	/// distance to a line and the surface through scattered height points.
	/// </summary>
	public sealed class TerrainMath
	{
		/// <summary>Power of the inverse distance weighting between height points.</summary>
		private const double weightPower = 2.0;

		private TerrainMath()
		{
		}

		/// <summary>
		/// The point at t (0..1) on the Catmull-Rom segment from p1 to p2, p0 and p3 being the
		/// points before and after it.
		/// </summary>
		public static Vector3 CatmullRoomInterpolate(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, double t)
		{
			double t2 = t * t;
			double t3 = t2 * t;
			return new Vector3(
				CatmullRom(p0.x, p1.x, p2.x, p3.x, t, t2, t3),
				CatmullRom(p0.y, p1.y, p2.y, p3.y, t, t2, t3),
				CatmullRom(p0.z, p1.z, p2.z, p3.z, t, t2, t3));
		}

		private static double CatmullRom(double a0, double a1, double a2, double a3, double t, double t2, double t3)
		{
			return 0.5 * ((2.0 * a1) + (-a0 + a2) * t + (2.0 * a0 - 5.0 * a1 + 4.0 * a2 - a3) * t2 + (-a0 + 3.0 * a1 - 3.0 * a2 + a3) * t3);
		}

		/// <summary>
		/// The closed outline of a path of the given width along the polyline: the points offset
		/// to the left on the way out and to the right on the way back. Fewer than two points give
		/// an empty polygon.
		/// </summary>
		public static Poly3 ExtrudePathToPolygon(Poly3 path, double width)
		{
			Poly3 outline = new Poly3();
			outline.Closed = true;
			if (path == null || path.Points.Count < 2)
				return outline;

			Vector3List points = path.Points;
			int count = points.Count;
			Vector3List left = new Vector3List();
			Vector3List right = new Vector3List();
			double half = width / 2.0;
			for (int i = 0; i < count; i++)
			{
				// The offset direction at a point halves the angle between its two segments.
				Vector2 dir = new Vector2();
				if (i > 0)
					dir = dir + SegmentDirection(points[i - 1], points[i]);
				if (i < count - 1)
					dir = dir + SegmentDirection(points[i], points[i + 1]);
				if (dir.Length < Util.eps_low)
					dir = SegmentDirection(points[Math.Max(i - 1, 0)], points[Math.Min(i + 1, count - 1)]);
				dir = dir.Normalized();
				Vector2 normal = new Vector2(-dir.y, dir.x);
				// A sharp corner would pinch the outline: the offset is stretched by the angle.
				double scale = 1.0;
				if (i > 0 && i < count - 1)
				{
					Vector2 seg = SegmentDirection(points[i], points[i + 1]);
					double cos = normal.x * -seg.y + normal.y * seg.x;
					if (cos > 0.2)
						scale = 1.0 / cos;
				}
				left.Add(new Vector3(points[i].x + normal.x * half * scale, points[i].y + normal.y * half * scale, points[i].z));
				right.Add(new Vector3(points[i].x - normal.x * half * scale, points[i].y - normal.y * half * scale, points[i].z));
			}
			outline.Points.AddRange(left);
			for (int i = right.Count - 1; i >= 0; i--)
				outline.Points.Add(right[i]);
			return outline;
		}

		private static Vector2 SegmentDirection(Vector3 from, Vector3 to)
		{
			Vector2 d = new Vector2(to.x - from.x, to.y - from.y);
			return d.Length < Util.eps_low ? new Vector2() : d.Normalized();
		}

		/// <summary>
		/// Distance in plan from the point to the segment from a to b.
		/// </summary>
		public static double DistanceToSegment(double x, double y, Vector2 a, Vector2 b)
		{
			double dx = b.x - a.x;
			double dy = b.y - a.y;
			double lengthSquared = dx * dx + dy * dy;
			double t = lengthSquared < Util.eps_low ? 0.0 : ((x - a.x) * dx + (y - a.y) * dy) / lengthSquared;
			t = Math.Max(0.0, Math.Min(1.0, t));
			double px = a.x + t * dx - x;
			double py = a.y + t * dy - y;
			return Math.Sqrt(px * px + py * py);
		}

		/// <summary>
		/// True when the point lies inside the closed outline (its z ignored).
		/// </summary>
		public static bool IsInside(double x, double y, Vector3List outline)
		{
			bool inside = false;
			int count = outline.Count;
			for (int i = 0, j = count - 1; i < count; j = i++)
			{
				Vector3 a = outline[i];
				Vector3 b = outline[j];
				if ((a.y > y) != (b.y > y) && x < (b.x - a.x) * (y - a.y) / (b.y - a.y) + a.x)
					inside = !inside;
			}
			return inside;
		}

		/// <summary>
		/// Height at (x, y) of the surface through the height points, weighted by the inverse
		/// square of their distance: a point on a height point has its height. Without height
		/// points the surface is at zero.
		/// </summary>
		public static double InterpolateHeight(double x, double y, Vector3List heightPoints)
		{
			if (heightPoints == null || heightPoints.Count == 0)
				return 0.0;
			double sumWeights = 0.0;
			double sum = 0.0;
			foreach (Vector3 p in heightPoints)
			{
				double d2 = (p.x - x) * (p.x - x) + (p.y - y) * (p.y - y);
				if (d2 < Util.eps_low * Util.eps_low)
					return p.z;
				double w = 1.0 / Math.Pow(d2, weightPower / 2.0);
				sumWeights += w;
				sum += w * p.z;
			}
			return sum / sumWeights;
		}
	}
}
