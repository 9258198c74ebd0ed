using System;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>
	/// Computes the joined plan outlines of walls: each given wall is set back to its rectangle,
	/// then each of its ends is joined with the walls of the foil it meets.
	/// </summary>
	public sealed class WallLayoutIntersector
	{
		private WallLayoutIntersector()
		{
		}

		/// <summary>
		/// Joins the given walls with each other and with the other walls of the foil, and builds
		/// their solids anew.
		/// </summary>
		public static void IntersectAll(BFoil foil, BaseObjectCollList walls)
		{
			IntersectAll(foil, walls, BaseWall.Tolerance, true);
		}

		internal static void IntersectAll(BFoil foil, BaseObjectCollList walls, double tolerance, bool rebuild)
		{
			IntersectAll(foil, walls, tolerance, rebuild, null);
		}

		/// <param name="foil">The foil holding the walls.</param>
		/// <param name="walls">The walls whose outlines are computed.</param>
		/// <param name="tolerance">Distance under which points count as one.</param>
		/// <param name="rebuild">True to build the walls' solids anew.</param>
		/// <param name="excluded">A wall the others are not joined with (being removed), or null.</param>
		internal static void IntersectAll(BFoil foil, BaseObjectCollList walls, double tolerance, bool rebuild, BaseWall excluded)
		{
			if (walls == null)
				throw new BaseArgumentNullException("walls");
			List<BaseWall> changed = new List<BaseWall>();
			foreach (IBaseObject obj in walls)
			{
				BaseWall wall = obj as BaseWall;
				if (wall != null && !(wall is DivideRoomWall))
					changed.Add(wall);
			}
			foreach (BaseWall wall in changed)
			{
				if (!wall.HasFixedIntersection())
					wall.ResetToAxis();
				wall.intersectedWalls.Clear();
			}
			foreach (BaseWall wall in changed)
			{
				List<BaseWall> others = WallIntersector.WallsOf(foil, wall);
				foreach (BaseWall other in changed)
				{
					if (!others.Contains(other))
						others.Add(other);
				}
				foreach (BaseWall other in others)
				{
					if (other == wall || other == excluded)
						continue;
					bool atBegin = Join(wall, other, true, tolerance);
					bool atEnd = Join(wall, other, false, tolerance);
					if (atBegin || atEnd)
					{
						IntersectionLocation location = atBegin && atEnd ? IntersectionLocation.Both :
							atBegin ? IntersectionLocation.Point1 : IntersectionLocation.Point2;
						wall.intersectedWalls.RemoveAll(delegate(IntersectionWall iw) { return iw.WallGuid == other.ObjectGuid; });
						wall.intersectedWalls.Add(new IntersectionWall(other.ObjectGuid, location));
					}
				}
			}
			if (rebuild)
			{
				foreach (BaseWall wall in changed)
					wall.ConstructSolidGeometry();
			}
			foreach (BaseWall wall in changed)
			{
				wall.KeepIntersectedEdges();
			}
		}

		/// <summary>
		/// Joins one end of the wall with the other wall: returns true when the end meets it.
		/// </summary>
		internal static bool Join(BaseWall wall, BaseWall other, bool atBeginning, double tolerance)
		{
			if (atBeginning ? !wall.intersectAtBeginning : !wall.intersectAtEnd)
				return false;
			if (wall.HasFixedIntersection(atBeginning) && wall.GetConnectedWall(atBeginning ? IntersectionLocation.BeginWall : IntersectionLocation.EndWall) != other)
				return false;
			Vector2 end = new Vector2(atBeginning ? wall.CenterLine.p1 : wall.CenterLine.p2);
			Vector2 far = new Vector2(atBeginning ? wall.CenterLine.p2 : wall.CenterLine.p1);
			Vector2 o1 = new Vector2(other.CenterLine.p1);
			Vector2 o2 = new Vector2(other.CenterLine.p2);
			Poly2 edges = wall.TopViewEdges;
			Poly2 otherEdges = other.TopViewEdges;
			int leftIndex = atBeginning ? 0 : 1;
			int rightIndex = atBeginning ? 3 : 2;
			Line2 left = new Line2(new Vector2(edges[0]), new Vector2(edges[1]));
			Line2 right = new Line2(new Vector2(edges[3]), new Vector2(edges[2]));
			Line2 otherLeft = new Line2(new Vector2(otherEdges[0]), new Vector2(otherEdges[1]));
			Line2 otherRight = new Line2(new Vector2(otherEdges[3]), new Vector2(otherEdges[2]));

			bool atOtherBegin = end.GetDistanceTo(o1) <= tolerance;
			bool atOtherEnd = end.GetDistanceTo(o2) <= tolerance;
			if (atOtherBegin || atOtherEnd)
			{
				// An L: an end meeting the other wall's start continues it, so left meets left;
				// two starts or two ends meeting face each other, so left meets right.
				bool continues = atBeginning ? atOtherEnd : atOtherBegin;
				Line2 forLeft = continues ? otherLeft : otherRight;
				Line2 forRight = continues ? otherRight : otherLeft;
				return SetCorner(edges, leftIndex, left, forLeft) & SetCorner(edges, rightIndex, right, forRight);
			}
			if (!end.NearLineSegment(o1, o2, tolerance))
				return false;

			// A T: the end is cut back to the face of the other wall on the side the wall lies.
			Line2 face = far.OnLeftSide(o1, o2) ? otherLeft : otherRight;
			return SetCorner(edges, leftIndex, left, face) & SetCorner(edges, rightIndex, right, face);
		}

		private static bool SetCorner(Poly2 edges, int index, Line2 line, Line2 face)
		{
			Intersection2.LineIntersectionResult hit = Intersection2.IntersectionTwoLines(line, face);
			if (!hit.Hit)
				return false;
			edges[index] = hit.IntersectionPoint;
			return true;
		}
	}
}
