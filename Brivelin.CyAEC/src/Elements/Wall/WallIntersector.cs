using System;
using System.Collections.Generic;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>
	/// Joins a wall with the walls of its foil that it meets: where two walls end in one point
	/// their faces meet in a mitre (an L), and where a wall ends on another wall's axis its end is
	/// cut back to that wall's face (a T).
	/// </summary>
	public sealed class WallIntersector
	{
		private WallIntersector()
		{
		}

		/// <summary>
		/// Joins the wall with the walls it meets on the foil.
		/// </summary>
		/// <param name="wall">The new or changed wall.</param>
		/// <param name="foil">The foil holding the walls.</param>
		/// <param name="mode">How the walls are joined.</param>
		/// <param name="interim">True while the wall is still being drawn: the walls are joined but
		/// their solids are left for the caller to rebuild.</param>
		/// <param name="deferLayout">True to only collect the walls; <see cref="WallLayoutIntersector.IntersectAll"/>
		/// joins them later.</param>
		/// <param name="changedWalls">Receives the wall and every wall it meets.</param>
		public static void AddOneWall(BaseWall wall, BFoil foil, IntersectionMode mode, bool interim, bool deferLayout, BaseObjectCollList changedWalls)
		{
			AddOneWall(wall, foil, mode, interim, deferLayout, changedWalls, BaseWall.Tolerance);
		}

		/// <summary>
		/// Joins the wall with the walls it meets on the foil; points nearer than the tolerance
		/// count as one.
		/// </summary>
		public static void AddOneWall(BaseWall wall, BFoil foil, IntersectionMode mode, bool interim, bool deferLayout, BaseObjectCollList changedWalls, double tolerance)
		{
			if (wall == null)
				throw new BaseArgumentNullException("wall");
			if (changedWalls == null)
				throw new BaseArgumentNullException("changedWalls");
			if (!changedWalls.Contains(wall))
				changedWalls.Add(wall);
			foreach (BaseWall other in WallsOf(foil, wall))
			{
				if (other == wall)
					continue;
				SnapOntoSquareEnds(wall, other, tolerance);
				if (GetIntersectionLocationW1W2(wall, other, false, tolerance) != IntersectionLocation.None ||
					GetIntersectionLocationW1W2(other, wall, false, tolerance) != IntersectionLocation.None)
				{
					if (mode != IntersectionMode.Layout)
						SnapEnds(wall, other, tolerance);
					if (!changedWalls.Contains(other))
						changedWalls.Add(other);
				}
			}
			if (!deferLayout)
				WallLayoutIntersector.IntersectAll(foil, changedWalls, tolerance, !interim);
		}

		/// <summary>
		/// Takes the wall out of its joins: the walls it met are joined anew without it.
		/// </summary>
		/// <param name="wall">The wall that is removed or about to change.</param>
		/// <param name="foil">The foil holding the walls.</param>
		/// <param name="story">The wall's story (unused: the foil names the walls).</param>
		/// <param name="interim">True to leave the solids for the caller to rebuild.</param>
		/// <param name="changedWalls">Receives every wall the wall met.</param>
		public static void RemoveOneWallEx(BaseWall wall, BFoil foil, BStory story, bool interim, BaseObjectCollList changedWalls)
		{
			if (wall == null)
				throw new BaseArgumentNullException("wall");
			if (changedWalls == null)
				throw new BaseArgumentNullException("changedWalls");
			List<BaseWall> others = new List<BaseWall>();
			foreach (BaseWall other in WallsOf(foil, wall))
			{
				if (other == wall)
					continue;
				if (GetIntersectionLocationW1W2(wall, other, false) != IntersectionLocation.None ||
					GetIntersectionLocationW1W2(other, wall, false) != IntersectionLocation.None)
				{
					others.Add(other);
					if (!changedWalls.Contains(other))
						changedWalls.Add(other);
				}
			}
			BaseObjectCollList rejoin = new BaseObjectCollList();
			foreach (BaseWall other in others)
				rejoin.Add(other);
			WallLayoutIntersector.IntersectAll(foil, rejoin, BaseWall.Tolerance, !interim, wall);
			wall.intersectedWalls.Clear();
		}

		/// <summary>
		/// The end of wall1 that meets wall2: at one of wall2's ends or on its axis.
		/// </summary>
		/// <param name="wall1">The wall whose end is asked for.</param>
		/// <param name="wall2">The other wall.</param>
		/// <param name="onlyEnds">True to count only ends meeting wall2's ends (an L), not ends on
		/// wall2's axis (a T).</param>
		public static IntersectionLocation GetIntersectionLocationW1W2(BaseWall wall1, BaseWall wall2, bool onlyEnds)
		{
			IntersectionLocation location = GetIntersectionLocationW1W2(wall1, wall2, onlyEnds, BaseWall.Tolerance);
			// The join tool hands the walls their joined outlines before their axes follow: then
			// the ends and the axis are read from the outlines (the middles of their end faces).
			if (location != IntersectionLocation.None || wall1 == null || wall2 == null || wall1.TopViewEdges.PointCount < 4 || wall2.TopViewEdges.PointCount < 4)
				return location;
			Vector2 a = OutlineEnd(wall2, true);
			Vector2 b = OutlineEnd(wall2, false);
			bool begin = Meets(OutlineEnd(wall1, true), a, b, onlyEnds, BaseWall.Tolerance);
			bool end = Meets(OutlineEnd(wall1, false), a, b, onlyEnds, BaseWall.Tolerance);
			if (begin && end)
				return IntersectionLocation.Both;
			return begin ? IntersectionLocation.BeginWall : end ? IntersectionLocation.EndWall : IntersectionLocation.None;
		}

		private static Vector2 OutlineEnd(BaseWall wall, bool begin)
		{
			Poly2 edges = wall.TopViewEdges;
			return begin ? edges[0].MidPoint(edges[3]) : edges[1].MidPoint(edges[2]);
		}

		internal static IntersectionLocation GetIntersectionLocationW1W2(BaseWall wall1, BaseWall wall2, bool onlyEnds, double tolerance)
		{
			if (wall1 == null || wall2 == null)
				return IntersectionLocation.None;
			bool begin = Meets(new Vector2(wall1.CenterLine.p1), wall2, onlyEnds, tolerance);
			bool end = Meets(new Vector2(wall1.CenterLine.p2), wall2, onlyEnds, tolerance);
			if (begin && end)
				return IntersectionLocation.Both;
			if (begin)
				return IntersectionLocation.BeginWall;
			if (end)
				return IntersectionLocation.EndWall;
			return IntersectionLocation.None;
		}

		private static bool Meets(Vector2 point, BaseWall wall, bool onlyEnds, double tolerance)
		{
			return Meets(point, new Vector2(wall.CenterLine.p1), new Vector2(wall.CenterLine.p2), onlyEnds, tolerance);
		}

		private static bool Meets(Vector2 point, Vector2 a, Vector2 b, bool onlyEnds, double tolerance)
		{
			if (point.GetDistanceTo(a) <= tolerance || point.GetDistanceTo(b) <= tolerance)
				return true;
			if (onlyEnds)
				return false;
			return point.NearLineSegment(a, b, tolerance);
		}

		/// <summary>
		/// Moves ends of the wall lying within the tolerance of the other wall's ends onto them.
		/// </summary>
		private static void SnapEnds(BaseWall wall, BaseWall other, double tolerance)
		{
			foreach (Vector3 p in new Vector3[] { wall.CenterLine.p1, wall.CenterLine.p2 })
			{
				foreach (Vector3 q in new Vector3[] { other.CenterLine.p1, other.CenterLine.p2 })
				{
					if (new Vector2(p).GetDistanceTo(new Vector2(q)) <= tolerance)
					{
						p.x = q.x;
						p.y = q.y;
					}
				}
			}
		}

		/// <summary>
		/// Moves ends of the wall lying on a square end of the other wall (its end face, between
		/// its corners) onto the other wall's axis end there, where the walls join.
		/// </summary>
		private static void SnapOntoSquareEnds(BaseWall wall, BaseWall other, double tolerance)
		{
			Poly2 edges = other.TopViewEdges;
			Vector2 dir = new Vector2(other.CenterLine.p2).Subtracted(new Vector2(other.CenterLine.p1)).Normalized();
			foreach (Vector3 p in new Vector3[] { wall.CenterLine.p1, wall.CenterLine.p2 })
			{
				Vector2 end = new Vector2(p);
				for (int i = 0; i < 2; i++)
				{
					Vector3 q = i == 0 ? other.CenterLine.p1 : other.CenterLine.p2;
					if (end.NearLineSegment(new Vector2(edges[i]), new Vector2(edges[3 - i]), tolerance) &&
						Math.Abs(end.Subtracted(new Vector2(q)).DotProduct(dir)) <= tolerance)
					{
						p.x = q.x;
						p.y = q.y;
					}
				}
			}
		}

		/// <summary>
		/// The walls on the foil, or on the wall's own foil when none is given.
		/// </summary>
		internal static List<BaseWall> WallsOf(BFoil foil, BaseWall wall)
		{
			List<BaseWall> walls = new List<BaseWall>();
			BFoil f = foil ?? wall.Foil;
			if (f == null)
				return walls;
			foreach (IBaseObject obj in f.BaseObjectList)
			{
				BaseWall w = obj as BaseWall;
				if (w != null && !(w is DivideRoomWall))
					walls.Add(w);
			}
			return walls;
		}
	}
}
