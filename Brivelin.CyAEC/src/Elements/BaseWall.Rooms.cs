using System;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The wall's faces as the rooms see them; its areas and volume (GetAreaResult, GetVolume)
	/// given as the quantity lists ask any element for them.
	/// </summary>
	public partial class BaseWall : Brivelin.CyCore.Quantities.IAreaProvider, Brivelin.CyCore.Quantities.IVolumeProvider
	{
		/// <summary>
		/// How far from a face a point is taken to find the room in front of it.
		/// </summary>
		private const double RoomProbeDistance = 0.05;

		/// <summary>
		/// The segments of the wall's two long faces, each with the room of its story in front of
		/// it (Reference, null where there is none) and what its area is counted from: the wall's
		/// height, the story's height and the openings lying on it.
		/// </summary>
		public WallSegmentList GetRoomSegments()
		{
			WallSegmentList result = new WallSegmentList();
			WallSideList sides = WallSides;
			if (sides.Count < 3)
				return result;
			BStory story = ParentStory;
			double storyHeight = story != null ? story.Height : Height;
			Line3 axis = CenterLine;
			Vector2 start = new Vector2(axis.p1);
			Vector2 direction = new Vector2(axis.p2).Subtracted(start);
			double axisLength = direction.Length;
			foreach (WallSide side in new WallSide[] { sides[0], sides[2] })
			{
				Vector3 normal = side.GetNormal();
				foreach (WallSegment segment in side.Segments)
				{
					Vector2 middle = segment.p1.MidPoint(segment.p2);
					if (normal != null)
						middle = new Vector2(middle.x + normal.x * RoomProbeDistance, middle.y + normal.y * RoomProbeDistance);
					if (story != null)
					{
						foreach (BRoom room in story.Rooms)
						{
							Poly2 contour = room.Contour;
							if (contour != null && contour.IsPointInside(middle))
							{
								segment.Reference = room;
								break;
							}
						}
					}
					double openingArea = 0.0;
					if (axisLength > 0.0)
					{
						double from = Along(segment.p1, start, direction, axisLength);
						double to = Along(segment.p2, start, direction, axisLength);
						foreach (BaseOpening opening in Openings)
						{
							double position = opening.PositionOnWall;
							double overlap = Math.Min(Math.Max(from, to), position + opening.Width / 2.0) - Math.Max(Math.Min(from, to), position - opening.Width / 2.0);
							if (overlap > 0.0)
								openingArea += overlap * opening.Height;
						}
					}
					segment.SetFace(Height, storyHeight, openingArea);
					result.Add(segment);
				}
			}
			return result;
		}

		/// <summary>
		/// Distance of a point's foot on the wall's axis from the axis' start.
		/// </summary>
		private static double Along(Vector2 point, Vector2 start, Vector2 direction, double axisLength)
		{
			return ((point.x - start.x) * direction.x + (point.y - start.y) * direction.y) / axisLength;
		}
	}
}
