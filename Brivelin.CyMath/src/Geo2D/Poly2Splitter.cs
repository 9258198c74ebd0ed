using System;

using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D {
	/// <summary>
	/// Splits a two-dimensional polygon which has knots as points into new non-knotted polygons.
	/// </summary>
	public sealed class Poly2Splitter {
		#region Variables
		/// <summary>
		/// The area value where parts of a polygon will not be further checked for knots.
		/// This is necessary because of precision issues.
		/// </summary>
		private const double IGNORE_SUB_POLYGON = 1E-3;
		#endregion
		#region Methods
		/// <summary>
		/// Splits the specified collection of contours or holes in such a way
		/// that the contours don't include points with intersections with the edges of each other.
		/// </summary>
		/// <param name="contours">The collection of contours to clean up.</param>
		/// <returns>True, if anything has been split. False otherwise.</returns>
		public static bool Split(Poly2List contours) {
			// Contours to remove and contours to add are collected first and applied after the
			// loop, because the list cannot be changed while foreach runs over it.
			Poly2List splittedContours = new Poly2List(contours.Count);
			Poly2List addedContours = new Poly2List();

			//Contour could be split in more parts than one.
			//Subparts should have been checked as well.
			//Therefore a new collection... a recursive call...
			Poly2List addedContours2;
			foreach (Poly2 contour in contours) {
				addedContours2 = new Poly2List();

				// Only contours that were actually split are replaced. A contour that is too small
				// or has no knot stays in the list unchanged.
				if (SplitContour(contour, addedContours2)) {
					splittedContours.Add(contour);
					addedContours.AddRange(addedContours2);
				}
			}

			//remove original contour
			foreach (Poly2 c in splittedContours)
				contours.Remove(c);

			contours.AddRange(addedContours);
			// The result is true whenever some contour was replaced, even if it produced no valid
			// parts and was only removed.
			return (splittedContours.Count > 0) || (addedContours.Count > 0);
		}

		/// <summary>
		/// Splits a single specified contour or hole in such a way
		/// that the contours don't include points with intersections with the edges of each other.
		/// </summary>
		/// <param name="contour">The contour to split.</param>
		/// <returns>A collection of new contours. Null, if no split operation was necessary.</returns>
		public static Poly2List Split(Poly2 contour) {
			Poly2List addedContours = new Poly2List();
			if (SplitContour(contour, addedContours))
				return addedContours;

			return null;
		}

		/// <summary>
		/// Splits a defined contour that has points which intersect with edges into a new in such a way
		/// that the contours don't include points with intersections with the edges of each other.
		/// This means that the method will recursively call itself,
		/// if a splitting operation is performed.
		/// </summary>
		/// <param name="contour">The contours to split.</param>
		/// <param name="resultContours">Contains all resulting contours.</param>
		/// <returns>True, if this polygon has been split. False otherwise.</returns>
		private static bool SplitContour(Poly2 contour, Poly2List resultContours) {
			//Ignore splitting if contour has small area as well as it is ill-defined.
			//This will prevent an issue where Polygons are counted with knots because of precision-issues.
			if (contour.Area < IGNORE_SUB_POLYGON)
				return false;

			//create two new contours
			if (TryFindIntersection(contour)) {
				//split
				int countBefore = resultContours.Count;
				bool splitted = SplitInTwoContours(contour, resultContours);

				//if something has been split, check both results for further knots, recursively
				if (splitted && resultContours.Count - countBefore >= 2) {
					// The two newest entries are taken before recursing, because the recursive
					// calls append further entries to the same list. A split part is replaced in the
					// list by its own sub-parts.
					Poly2 sub2 = resultContours[resultContours.Count-1]; //recent poly
					Poly2 sub1 = resultContours[resultContours.Count-2]; //poly before
					if (SplitContour(sub2, resultContours))
						resultContours.Remove(sub2);
					if (SplitContour(sub1, resultContours))
						resultContours.Remove(sub1);
				}
				
				return splitted;
			}
			return false;
		}

		/// <summary>
		/// Tries to find a knot in the specified contour
		/// and stores the point along with a new edge into its <see cref="Vector2.Tag"/> property.
		/// </summary>
		/// <param name="contour">The contour to check for knots.</param>
		/// <returns>True, if a knot could be found. False otherwise.</returns>
		private static bool TryFindIntersection(Poly2 contour) {
			// Edges and points are compared pairwise, so a contour with n points takes on the
			// order of n² tests.
			Line2List edges = contour.GetEdges();
			foreach (Line2 e in edges)
				foreach (Vector2 v in contour.Points)
					if (v.GetLocation(e.p1, e.p2) == Util.VectorSide.Collinear)
						if (e.OnLineSegment(v, 1E-05, out double lfac))
							if ((lfac > 1E-05) && (lfac < 0.99999))
							{
								Vector2 vPerp = e.PerpendicularDirection();
								// The knot is marked by setting the Tag of the contour's own
								// vertex, which SplitInTwoContours reads back. The mark is never
								// cleared on the original vertex.
								v.Tag =  new Line2(v, v + vPerp);
								return true;
							}
			return false;
		}

		/// <summary>
		/// Splits a contour with a knot, whose position and the corresponding new line is stored in the <see cref="Vector2.Tag"/> property,
		/// into two new contours, that do not have any knot anymore.
		/// </summary>
		/// <param name="contour">The dirty contour.</param>
		/// <param name="newContours">The new created contours.</param>
		/// <returns>True, if a contour could be split. False otherwise.</returns>
		private static bool SplitInTwoContours(Poly2 contour, Poly2List newContours) {
			//find knot
			Vector2 p = null;
			Line2 l = null;
			foreach (Vector2 v in contour.Points) {
				if (v.Tag != null) {
					p = v;
					l = v.Tag as Line2;
					break;
				}
			}

			if (p != null && l != null) {
				//Points are assigned until the point becomes a point with value.
				//At this point the decission, whether the active or the inactive polygon becomes recent, 
				//will be inverted for each new point.
				Poly2 contour1 = new Poly2();
				Poly2 contour2 = new Poly2();

				//flag that will be switched for all new points
				bool someFlag = false;

				//iterate over all points of contour and create new polygon
				foreach (Vector2 v in contour.Points) {
					if (object.ReferenceEquals(v, p)) {
						Vector2 vNormal = (Vector2)v.Clone();
						// The Tag is cleared on the copies so that the new contours are not found
						// to have a knot again.
						vNormal.Tag = null;

						if (someFlag) {
							contour1.Points.Add(vNormal);
							contour2.Points.Add((Vector2)vNormal.Clone());
							someFlag = false;
						} else {
							contour2.Points.Add(vNormal);
							contour1.Points.Add((Vector2)vNormal.Clone());
							someFlag = true;
						}
					} else {
						Util.VectorSide vs = v.GetLocation(l.p1, l.p2);

						switch (vs) {
						case Util.VectorSide.Collinear:
							//handle outer vertices
							if (object.ReferenceEquals(v, contour.Points[0]))
								someFlag = l.OnLeftSide(contour.Points[1]);

							//handle inner vertices
							if (someFlag) {
								contour1.Points.Add((Vector2)v.Clone());
								someFlag = true;
							} else {
								contour2.Points.Add((Vector2)v.Clone());
								someFlag = false;
							}

							continue;
						case Util.VectorSide.LeftSide:
							contour1.Points.Add((Vector2)v.Clone());
							someFlag = true;
							continue;
						case Util.VectorSide.RightSide:
							contour2.Points.Add((Vector2)v.Clone());
							someFlag = false;
							continue;
						}
					}
				}
				
				//close contours
				contour1.Closed = true;
				contour2.Closed = true;

				//add to list
				if (contour1.IsValid && !Util.NearZero(contour1.Area))
					newContours.Add(contour1);
				if (contour2.IsValid && !Util.NearZero(contour2.Area))
					newContours.Add(contour2);

				return true;
			}
			else
				return false;
		}
		#endregion
	}
}
