/*
 * Holds one visible surface, its parent object and its 3D contours, together with a view manager
 * that is set afterwards. The static helpers work on 2D polygons with holes. ClipPoly2Ex clips two
 * polygons and rebuilds the results, taking clockwise contours as outlines and counter-clockwise
 * ones as holes of the outlines they overlap. Union merges a list pair by pair through
 * UnionInPlane, which unions contours lifted to z = 0. Both helpers swallow exceptions:
 * ClipPoly2Ex then returns null, Union returns its input.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyRoof;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore;

namespace FenviVan.MelvaTix.Tools.VisualSurfaceDectetion
{
	/// <summary>
	/// Eine sichtbar Ebene
	/// </summary>
	public class VisibleSurface
	{
		#region members
		private object parentObject;
		private Poly3Ex conturs;
		private ViewMan2D viewMan2D;
		#endregion members

		#region Properties
		public object ParentObject
		{
			get { return parentObject; }
		}

		public Poly3Ex Conturs
		{
			get { return conturs; }
		}

		public ViewMan2D ViewMan2D
		{
			get { return viewMan2D; }
			set { viewMan2D = value; }
		}
		#endregion Properties

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parentObject">Das Elternobjekt</param>
		/// <param name="conturs">Die Konturen einer sichtbaren Fläche</param>
		public VisibleSurface(object parentObject, Poly3Ex conturs)
		{
			this.conturs = conturs;
			this.parentObject = parentObject;
		}

		/// <summary>
		/// Clipped zwei Poly2Ex - der Wert Operation wird als Ergebnis genommen
		/// </summary>
		/// <param name="type">Die Operation</param>
		/// <param name="sub">Subjekt-Poly2List</param>
		/// <param name="ope">Operand-Poly2List</param>
		public static List<Poly2Ex> ClipPoly2Ex(Poly2Clipper.OperationType type, Poly2Ex sub, Poly2Ex ope)
		{
			try
			{
				List<Poly2Ex> polyExList = new List<Poly2Ex>();
				Poly2List polyList = Poly2Clipper.Clip(type, sub, ope.Contours);

				if (polyList == null || polyList.Count < 1)
					return null;

				//alle Konturen, die CounterClockwise orientiert sind, ausfiltern
				Poly2List polyYesList = new Poly2List();
				foreach (Poly2 tmp in polyList)
				{
					// Contours are closed before their winding is read; this loop closes every
					// contour, including those the second loop uses.
					tmp.Closed = true;
					if (tmp.Winding == Util.WindingRule.Clockwise)
					{
						tmp.RemoveUnnecessaryPoints();
						// Contours with fewer than three points after cleanup are degenerate and
						// dropped.
						if (tmp.Points.Count > 2)
							polyYesList.Add(tmp);
					}
				}
				// With no clockwise outline the result is null, even if counter-clockwise contours
				// exist.
				if (polyYesList.Count < 1)
					return null;

				Poly2List polyNoList = new Poly2List();
				foreach (Poly2 tmp in polyList)
				{
					if (tmp.Winding == Util.WindingRule.CounterClockwise)
					{
						tmp.RemoveUnnecessaryPoints();
						if (tmp.Points.Count > 2)
							polyNoList.Add(tmp);
					}
				}

				foreach (Poly2 poly in polyYesList)
				{
					Poly2Ex polyEx = new Poly2Ex();
					polyEx.AddPoly(poly);

					// A hole is attached to every outline it intersects, so one hole can appear in
					// several results.
					foreach (Poly2 polyNo in polyNoList)
					{
						Poly2List intersectedList = Poly2Clipper.Clip(Poly2Clipper.OperationType.Insection, poly, polyNo);
						if (intersectedList != null && intersectedList.Count > 0)
							polyEx.AddHole(polyNo);
					}

					polyExList.Add(polyEx);
				}

				return polyExList;
			}
			catch (Exception e)
			{
				// Failure gives null, the same as an empty clip, so callers cannot tell the two
				// apart.
				return null;
			}
		}

		/// <summary>
		/// Vereinigt 2 Poly2Ex (sie liegen in einem Plane)
		/// </summary>
		private static List<Poly2Ex> UnionInPlane(Poly2Ex a, Poly2Ex b)
		{
			// All contours of both inputs, holes included, go in as plain polygons at z = 0; each
			// union result comes back as a Poly2Ex of one contour.
			Poly3List poly3List = new Poly3List();
			foreach (Poly2 poly in a.Contours)
			{
				poly3List.Add(new Poly3(poly, 0));
			}

			foreach (Poly2 poly in b.Contours)
			{
				poly3List.Add(new Poly3(poly, 0));
			}

			Poly3List unionList = Poly3W.Union(poly3List);

			List<Poly2Ex> polyExList = new List<Poly2Ex>();
			foreach (Poly3 poly3 in unionList)
			{
				polyExList.Add(new Poly2Ex(new Poly2(poly3)));
			}

			return polyExList;
		}

		/// <summary>
		/// UnionEx der Poly2Ex in der Liste
		/// </summary>
		/// <param name="toUnion2D">Liste von Poly2Ex</param>
		public static List<Poly2Ex> Union(List<Poly2Ex> toUnion2D)
		{
			try
			{
				// An empty list gives a new empty list; a single entry returns the same list
				// instance.
				if (toUnion2D.Count < 1)
					return new List<Poly2Ex>();

				if (toUnion2D.Count == 1)
					return toUnion2D;

				List<Poly2Ex> resultList = new List<Poly2Ex>();


				foreach (Poly2Ex ex in toUnion2D)
				{
					Poly2Ex tmp = new Poly2Ex();

					foreach (Poly2 p2 in ex.Contours)
					{
						Poly2 p2Clone = p2.Clone() as Poly2;
						if (p2Clone != null)
						{
							p2Clone.RemoveUnnecessaryPoints();
							if (p2Clone.Points.Count > 2)
								tmp.AddContour(p2Clone);
						}
					}

					// An entry is used only if its first contour is not a hole; each of its
					// cleaned contours then becomes its own Poly2Ex.
					if (tmp.ContourCount > 0 && !tmp.ContourIsHole(0))
					{
						foreach (Poly2 p2 in tmp.Contours)
						{
							resultList.Add(new Poly2Ex(p2));
						}
					}
				}

				if (resultList.Count == 1)
				{
					// If cleanup leaves one piece, a copy of the original input is returned, not
					// the cleaned piece.
					return new List<Poly2Ex>(toUnion2D);
				}


				List<Poly2Ex> tmpList = new List<Poly2Ex>();
				if (resultList.Count == 2)
				{
					tmpList = UnionInPlane(resultList[0], resultList[1]);
					if (tmpList == null)
						return toUnion2D;
				}
				else
				{
					//== mehr als 2
					List<Poly2Ex> tmpList2 = new List<Poly2Ex>();
					foreach (Poly2Ex poly in resultList)
					{
						tmpList2.Add(poly.Clone() as Poly2Ex);
					}

					// Greedy merge: the first entry is united with the first later entry whose
					// union is a single polygon, and that partner is removed. With no partner
					// left, the first entry is final. E.g. A, B, C with A∪B whole and C apart: AB
					// forms, then AB and C each end up final.
					while (tmpList2.Count > 0)
					{
						Poly2Ex p1 = tmpList2[0];
						Poly2Ex p2 = null;
						List<Poly2Ex> refList = null;
						for (int i = 1; i < tmpList2.Count; i++)
						{
							Poly2Ex test = tmpList2[i];
							refList = UnionInPlane(p1, test);
							if (refList != null && refList.Count == 1)
							{
								p1 = tmpList2[0];
								p2 = tmpList2[i];
								break;
							}
						}

						if (p2 == null)
						{
							tmpList.Add(p1);
							tmpList2.Remove(p1);
						}
						else
						{
							tmpList2.Remove(p2);
							// The merged shape overwrites the clone at index 0, never the caller's
							// objects.
							tmpList2[0].CopyValuesFrom(refList[0]);
						}
					}
				}

				// Results are rebuilt, adding contours marked as holes as holes and the rest as
				// outlines.
				List<Poly2Ex> retList = new List<Poly2Ex>();
				foreach (Poly2Ex p2e in tmpList)
				{
					Poly2Ex p2ex = new Poly2Ex();
					foreach (Poly2 p2 in p2e.Contours)
					{
						if (p2e.ContourIsHole(p2e.Contours.IndexOf(p2)))
							p2ex.AddHole(p2);
						else
						{
							p2ex.AddPoly(p2);
						}
					}
					retList.Add(p2ex);
				}

				return retList;
			}
			catch (Exception e)
			{
				// On any exception the input list is returned unchanged.
				return toUnion2D;
			}
		}
	}
}
