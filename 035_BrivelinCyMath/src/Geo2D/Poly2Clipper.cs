using System;
using System.Collections.Generic;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// Boolean operations on 2D polygons. The clip polygon is split into convex parts (itself when
	/// convex, else ear triangles) and the subject is cut by their edge half-planes
	/// (Sutherland-Hodgman). Difference and intersection results come as pieces; pieces and
	/// unions are merged where they share whole edges.
	/// </summary>
	public static class Poly2Clipper
	{
		public enum OperationType
		{
			Intersection, Union, Difference, Xor,
			And = Intersection, ctUnion = Union, AndNot = Difference,
			eIntersection = Intersection, eUnion = Union, eDifference = Difference,
			Insection = Intersection
		}

		private const double Eps = 1e-9;

		public static Poly2List Clip(OperationType op, Poly2 subject, Poly2 clip)
		{
			Poly2List clips = new Poly2List();
			clips.Add(clip);
			return Clip(op, new Poly2Ex(subject), clips);
		}

		public static Poly2List Clip(OperationType op, Poly2 subject, Poly2List clips)
		{
			return Clip(op, new Poly2Ex(subject), clips);
		}

		public static Poly2List Clip(OperationType op, Poly2Ex subject, Poly2 clip)
		{
			Poly2List clips = new Poly2List();
			clips.Add(clip);
			return Clip(op, subject, clips);
		}

		/// <summary>
		/// Applies op between two polygons with holes: the clip's outer contours as clip polygons,
		/// then its holes taken out of what they cover (for a union only where the subject does not
		/// cover them).
		/// </summary>
		public static Poly2Ex Clip(OperationType op, Poly2Ex subject, Poly2Ex clip)
		{
			Poly2List outers = new Poly2List();
			Poly2List holes = new Poly2List();
			for (int i = 0; i < clip.ContourCount; i++)
			{
				if (clip.ContourIsHole(i))
					holes.Add(clip[i]);
				else
					outers.Add(clip[i]);
			}
			Poly2List result = Clip(op, subject, outers);
			if (op == OperationType.Union || op == OperationType.Intersection)
			{
				foreach (Poly2 hole in holes)
				{
					Poly2List uncovered = op == OperationType.Union ? Clip(OperationType.Difference, hole, subject.Contours) : new Poly2List();
					if (op == OperationType.Intersection)
						uncovered.Add(hole);
					foreach (Poly2 part in uncovered)
						result = Clip(OperationType.Difference, new Poly2Ex(result), part);
				}
			}
			return new Poly2Ex(result);
		}

		/// <summary>
		/// Applies op between the subject (outer contours minus holes) and every clip polygon in
		/// turn; Xor is (A - B) with (B - A).
		/// </summary>
		public static Poly2List Clip(OperationType op, Poly2Ex subject, Poly2List clips)
		{
			List<List<Vector2>> pieces = new List<List<Vector2>>();
			for (int i = 0; i < subject.ContourCount; i++)
			{
				if (!subject.ContourIsHole(i))
				{
					pieces.Add(Ccw(subject[i]));
				}
			}
			for (int i = 0; i < subject.ContourCount; i++)
			{
				if (subject.ContourIsHole(i))
				{
					pieces = Subtract(pieces, Ccw(subject[i]));
				}
			}
			foreach (Poly2 clip in clips)
			{
				List<Vector2> c = Ccw(clip);
				switch (op)
				{
					case OperationType.Intersection:
						pieces = Intersect(pieces, c);
						break;
					case OperationType.Difference:
						pieces = Subtract(pieces, c);
						break;
					case OperationType.Union:
						pieces = Subtract(pieces, c);
						pieces.Add(c);
						break;
					case OperationType.Xor:
						List<List<Vector2>> rest = Subtract(new List<List<Vector2>> { c }, null, pieces);
						pieces = Subtract(pieces, c);
						pieces.AddRange(rest);
						break;
				}
			}
			return ToList(Merge(pieces));
		}

		/// <summary>Merges the polygons into as few outlines as their shared edges allow.</summary>
		public static Poly2List UnifyPolygons(Poly2List polygons)
		{
			List<List<Vector2>> pieces = new List<List<Vector2>>();
			foreach (Poly2 p in polygons)
			{
				pieces = Subtract(pieces, Ccw(p));
				pieces.Add(Ccw(p));
			}
			return ToList(Merge(pieces));
		}

		private static List<Vector2> Ccw(Poly2 p)
		{
			List<Vector2> pts = new List<Vector2>();
			foreach (Vector2 v in p.Points)
			{
				if (pts.Count == 0 || !pts[pts.Count - 1].NearEqual(v))
				{
					pts.Add(new Vector2(v.x, v.y));
				}
			}
			if (pts.Count > 1 && pts[0].NearEqual(pts[pts.Count - 1]))
			{
				pts.RemoveAt(pts.Count - 1);
			}
			if (Area(pts) < 0)
			{
				pts.Reverse();
			}
			return pts;
		}

		private static double Area(List<Vector2> p)
		{
			double a = 0;
			for (int i = 0; i < p.Count; i++)
			{
				Vector2 u = p[i], w = p[(i + 1) % p.Count];
				a += u.x * w.y - w.x * u.y;
			}
			return a / 2;
		}

		private static double Side(Vector2 a, Vector2 b, Vector2 p)
		{
			return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
		}

		/// <summary>Convex parts of a counter-clockwise polygon: itself, or ear triangles.</summary>
		private static List<List<Vector2>> ConvexParts(List<Vector2> p)
		{
			bool convex = true;
			for (int i = 0; i < p.Count && convex; i++)
			{
				convex = Side(p[i], p[(i + 1) % p.Count], p[(i + 2) % p.Count]) >= -Eps;
			}
			List<List<Vector2>> parts = new List<List<Vector2>>();
			if (convex)
			{
				parts.Add(p);
				return parts;
			}
			List<Vector2> rest = new List<Vector2>(p);
			int guard = rest.Count * rest.Count;
			for (int i = 0; rest.Count > 3 && guard-- > 0; i = (i + 1) % rest.Count)
			{
				Vector2 a = rest[(i + rest.Count - 1) % rest.Count], b = rest[i], c = rest[(i + 1) % rest.Count];
				if (Side(a, b, c) <= Eps)
				{
					continue;
				}
				bool ear = true;
				foreach (Vector2 q in rest)
				{
					if (q != a && q != b && q != c && Side(a, b, q) >= 0 && Side(b, c, q) >= 0 && Side(c, a, q) >= 0)
					{
						ear = false;
						break;
					}
				}
				if (ear)
				{
					parts.Add(new List<Vector2> { a, b, c });
					rest.RemoveAt(i);
					i = Math.Max(-1, i - 2);
				}
			}
			parts.Add(rest);
			return parts;
		}

		/// <summary>Keeps the part of p left of the line a->b (Sutherland-Hodgman step).</summary>
		private static List<Vector2> CutHalfPlane(List<Vector2> p, Vector2 a, Vector2 b, bool keepLeft)
		{
			List<Vector2> r = new List<Vector2>();
			for (int i = 0; i < p.Count; i++)
			{
				Vector2 s = p[i], e = p[(i + 1) % p.Count];
				double ds = Side(a, b, s) * (keepLeft ? 1 : -1), de = Side(a, b, e) * (keepLeft ? 1 : -1);
				if (ds >= 0)
				{
					r.Add(s);
				}
				if ((ds > 0 && de < 0) || (ds < 0 && de > 0))
				{
					double t = ds / (ds - de);
					r.Add(new Vector2(s.x + t * (e.x - s.x), s.y + t * (e.y - s.y)));
				}
			}
			return Area(r) > Eps ? r : null;
		}

		private static List<List<Vector2>> Intersect(List<List<Vector2>> pieces, List<Vector2> clip)
		{
			List<List<Vector2>> result = new List<List<Vector2>>();
			foreach (List<Vector2> part in ConvexParts(clip))
			{
				foreach (List<Vector2> piece in pieces)
				{
					List<Vector2> r = piece;
					for (int i = 0; i < part.Count && r != null; i++)
					{
						r = CutHalfPlane(r, part[i], part[(i + 1) % part.Count], true);
					}
					if (r != null)
					{
						result.Add(r);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Each piece minus each convex part: the piece outside edge i but inside edges 0..i-1 of
		/// the part, for every edge i.
		/// </summary>
		private static List<List<Vector2>> Subtract(List<List<Vector2>> pieces, List<Vector2> clip, List<List<Vector2>> clips = null)
		{
			List<List<Vector2>> parts = new List<List<Vector2>>();
			if (clip != null)
			{
				parts.AddRange(ConvexParts(clip));
			}
			if (clips != null)
			{
				foreach (List<Vector2> c in clips)
				{
					parts.AddRange(ConvexParts(c));
				}
			}
			foreach (List<Vector2> part in parts)
			{
				List<List<Vector2>> next = new List<List<Vector2>>();
				foreach (List<Vector2> piece in pieces)
				{
					List<Vector2> inside = piece;
					for (int i = 0; i < part.Count && inside != null; i++)
					{
						List<Vector2> outside = CutHalfPlane(inside, part[i], part[(i + 1) % part.Count], false);
						if (outside != null)
						{
							next.Add(outside);
						}
						inside = CutHalfPlane(inside, part[i], part[(i + 1) % part.Count], true);
					}
				}
				pieces = next;
			}
			return pieces;
		}

		/// <summary>
		/// Joins pieces along edges that two pieces run in opposite directions, after splitting
		/// edges at the other pieces' corners; the boundary edges left are chained to outlines.
		/// </summary>
		private static List<List<Vector2>> Merge(List<List<Vector2>> pieces)
		{
			List<Vector2> corners = new List<Vector2>();
			foreach (List<Vector2> p in pieces)
			{
				corners.AddRange(p);
			}
			List<KeyValuePair<Vector2, Vector2>> edges = new List<KeyValuePair<Vector2, Vector2>>();
			foreach (List<Vector2> p in pieces)
			{
				for (int i = 0; i < p.Count; i++)
				{
					Vector2 a = p[i], b = p[(i + 1) % p.Count];
					List<Vector2> on = corners.FindAll(q => !q.NearEqual(a) && !q.NearEqual(b)
						&& Math.Abs(Side(a, b, q)) < 1e-7 * Math.Max(1, a.GetDistanceTo(b))
						&& (q - a).DotProduct(b - a) > 0 && (q - b).DotProduct(a - b) > 0);
					on.Sort((u, w) => a.GetDistanceTo(u).CompareTo(a.GetDistanceTo(w)));
					Vector2 s = a;
					foreach (Vector2 q in on)
					{
						if (!q.NearEqual(s))
						{
							edges.Add(new KeyValuePair<Vector2, Vector2>(s, q));
							s = q;
						}
					}
					edges.Add(new KeyValuePair<Vector2, Vector2>(s, b));
				}
			}
			for (int i = edges.Count - 1; i >= 0; i--)
			{
				int j = edges.FindIndex(e => e.Key.NearEqual(edges[i].Value) && e.Value.NearEqual(edges[i].Key));
				if (j >= 0)
				{
					edges.RemoveAt(Math.Max(i, j));
					edges.RemoveAt(Math.Min(i, j));
					i = Math.Min(i, edges.Count);
				}
			}
			List<List<Vector2>> result = new List<List<Vector2>>();
			while (edges.Count > 0)
			{
				List<Vector2> ring = new List<Vector2> { edges[0].Key };
				Vector2 end = edges[0].Value;
				edges.RemoveAt(0);
				int k;
				while (!end.NearEqual(ring[0]) && (k = edges.FindIndex(e => e.Key.NearEqual(end))) >= 0)
				{
					ring.Add(end);
					end = edges[k].Value;
					edges.RemoveAt(k);
				}
				if (ring.Count > 2)
				{
					result.Add(ring);
				}
			}
			return result;
		}

		private static Poly2List ToList(List<List<Vector2>> pieces)
		{
			Poly2List list = new Poly2List();
			foreach (List<Vector2> p in pieces)
			{
				Poly2 poly = new Poly2(p.Count, true);
				foreach (Vector2 v in p)
				{
					poly.Points.Add(v);
				}
				poly.RemoveUnnecessaryPoints();
				list.Add(poly);
			}
			return list;
		}
	}
}
