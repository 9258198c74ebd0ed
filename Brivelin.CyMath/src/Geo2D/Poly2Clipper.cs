using Brivelin.CyMath.Collections;
using Clipper2Lib;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// Boolean operations on 2D polygons, done by the Clipper2 library. The results are whole
	/// outlines: each outer contour (counter-clockwise) followed by its holes (clockwise), as
	/// <see cref="Poly2Ex.ContourIsHole"/> reads them.
	/// </summary>
	public static class Poly2Clipper
	{
		public enum OperationType
		{
			Intersection, Union, Difference, Xor,
			And = Intersection, ctUnion = Union, AndNot = Difference,
			eIntersection = Intersection, eUnion = Union, eDifference = Difference,
			Insection = Intersection,
			// Names of the roof elements (FenviVan's MelvaTix)
			ctDifference = Difference, ctIntersection = Intersection,
			// names of the roof's timber parts
			Intersect = Intersection, Diffrence = Difference, Minus = Difference
		}

		/// <summary>Decimal places the coordinates are rounded to while clipping.</summary>
		private const int Precision = 6;

		public static Poly2List Clip(OperationType op, Poly2 subject, Poly2 clip)
		{
			return Execute(op, Outlines(subject), Outlines(clip));
		}

		public static Poly2List Clip(OperationType op, Poly2 subject, Poly2List clips)
		{
			return Execute(op, Outlines(subject), Outlines(clips));
		}

		public static Poly2List Clip(OperationType op, Poly2Ex subject, Poly2 clip)
		{
			return Execute(op, Contours(subject), Outlines(clip));
		}

		/// <summary>
		/// Applies op between two polygons with holes: a contour is a hole by its winding.
		/// </summary>
		public static Poly2Ex Clip(OperationType op, Poly2Ex subject, Poly2Ex clip)
		{
			return new Poly2Ex(Execute(op, Contours(subject), Contours(clip)));
		}

		/// <summary>
		/// Applies op between the subject (outer contours minus holes) and the area the clip
		/// polygons cover together.
		/// </summary>
		public static Poly2List Clip(OperationType op, Poly2Ex subject, Poly2List clips)
		{
			return Execute(op, Contours(subject), Outlines(clips));
		}

		/// <summary>Merges the polygons into the outlines (with holes) of the area they cover.</summary>
		public static Poly2List UnifyPolygons(Poly2List polygons)
		{
			return Execute(OperationType.Union, Outlines(polygons), new PathsD());
		}

		private static Poly2List Execute(OperationType op, PathsD subjects, PathsD clips)
		{
			ClipperD clipper = new ClipperD(Precision);
			clipper.PreserveCollinear = false;
			clipper.AddSubject(subjects);
			clipper.AddClip(clips);
			PolyTreeD tree = new PolyTreeD();
			ClipType type = op == OperationType.Intersection ? ClipType.Intersection
				: op == OperationType.Union ? ClipType.Union
				: op == OperationType.Difference ? ClipType.Difference : ClipType.Xor;
			clipper.Execute(type, FillRule.NonZero, tree);
			Poly2List result = new Poly2List();
			AddOutlines(tree, result);
			return result;
		}

		/// <summary>Each outer contour of the tree, then its holes, then the islands in these.</summary>
		private static void AddOutlines(PolyPathD parent, Poly2List result)
		{
			for (int i = 0; i < parent.Count; i++)
			{
				PolyPathD outer = parent[i];
				Poly2 outline = ToPoly(outer.Polygon, Util.WindingRule.CounterClockwise);
				if (outline != null)
				{
					result.Add(outline);
					for (int j = 0; j < outer.Count; j++)
					{
						Poly2 hole = ToPoly(outer[j].Polygon, Util.WindingRule.Clockwise);
						if (hole != null)
						{
							result.Add(hole);
						}
					}
				}
				for (int j = 0; j < outer.Count; j++)
				{
					AddOutlines(outer[j], result);
				}
			}
		}

		private static Poly2 ToPoly(PathD path, Util.WindingRule winding)
		{
			Poly2 poly = new Poly2(path.Count, true);
			foreach (PointD p in path)
			{
				poly.Points.Add(new Vector2(p.x, p.y));
			}
			poly.RemoveUnnecessaryPoints();
			if (poly.Points.Count < 3)
			{
				return null;
			}
			poly.Winding = winding;
			return poly;
		}

		/// <summary>Contours as they wind: clockwise ones cancel counter-clockwise ones (holes).</summary>
		private static PathsD Contours(Poly2Ex polygon)
		{
			PathsD paths = new PathsD();
			foreach (Poly2 contour in polygon.Contours)
			{
				paths.Add(ToPath(contour, false));
			}
			return paths;
		}

		/// <summary>Polygons as outlines, whatever their winding: together they cover their union.</summary>
		private static PathsD Outlines(Poly2List polygons)
		{
			PathsD paths = new PathsD();
			foreach (Poly2 polygon in polygons)
			{
				paths.Add(ToPath(polygon, true));
			}
			return paths;
		}

		private static PathsD Outlines(Poly2 polygon)
		{
			PathsD paths = new PathsD();
			paths.Add(ToPath(polygon, true));
			return paths;
		}

		private static PathD ToPath(Poly2 polygon, bool counterClockwise)
		{
			PathD path = new PathD(polygon.Points.Count);
			foreach (Vector2 v in polygon.Points)
			{
				path.Add(new PointD(v.x, v.y));
			}
			if (counterClockwise && polygon.SignedArea < 0)
			{
				path.Reverse();
			}
			return path;
		}
	}
}
