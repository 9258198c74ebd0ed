using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// The elements of a room, as the quantity survey lists them: its building, its floor (the
	/// floor element below it in the element tree) with the floor's outline, and the walls that
	/// bound it.
	/// </summary>
	public abstract partial class BRoom
	{
		/// <summary>
		/// The building of the room's story, or null.
		/// </summary>
		public BBuilding Building
		{
			get { return Story != null ? Story.Building : null; }
		}

		/// <summary>
		/// The room's floor: the first floor element below the room in the element tree, or null.
		/// </summary>
		public BaseFloor Floor
		{
			get
			{
				BaseObjectCollList floors = FindChildren(typeof(BaseFloor), true);
				return floors.Count > 0 ? floors[0] as BaseFloor : null;
			}
		}

		/// <summary>
		/// The room's outline in the plan: its floor's outline, or null without a floor.
		/// </summary>
		public Poly2 Contour
		{
			get { return Floor != null ? Floor.Contour : null; }
		}

		/// <summary>
		/// The room's perimeter: the length of its outline.
		/// </summary>
		public double GetLength()
		{
			Poly2 contour = Contour;
			return contour != null ? contour.Length : 0.0;
		}

		/// <summary>
		/// The walls of the room's story with a face segment turned to the room.
		/// </summary>
		public BaseObjectCollList GetWalls()
		{
			BaseObjectCollList walls = new BaseObjectCollList();
			if (Story == null)
				return walls;
			foreach (BaseObject foilObject in Story.Foils.BaseObjectList)
			{
				BFoil foil = foilObject as BFoil;
				if (foil == null)
					continue;
				foreach (IBaseObject obj in foil.BaseObjectList)
				{
					BaseWall wall = obj as BaseWall;
					if (wall == null)
						continue;
					foreach (WallSegment segment in wall.GetRoomSegments())
					{
						if (segment.Reference == this)
						{
							walls.Add(wall);
							break;
						}
					}
				}
			}
			return walls;
		}
	}
}
