using System.Collections.Generic;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Wall
{
	public partial class WallSide
	{
		private readonly BaseWall wall;
		private readonly int index;

		/// <summary>
		/// Side index of a wall's plan outline (0 left face, 1 end face, 2 right face, 3 start
		/// face); its material is the wall's material of the same index.
		/// </summary>
		public WallSide(BaseWall wall, int index, Line2 edge)
			: this(edge, index)
		{
			this.wall = wall;
			this.index = index;
		}

		/// <summary>
		/// Where the face lies: left or right of the wall's axis, or at its end or start.
		/// </summary>
		public WallFaceLocation Location
		{
			get { return (WallFaceLocation)index; }
		}

		/// <summary>
		/// True for a long face turned away from the middle of the building (not the wall's
		/// inner side); end faces are not outside.
		/// </summary>
		public bool IsOutside()
		{
			if (wall == null || (index != 0 && index != 2))
				return false;
			return !wall.GetInnerWallSide().Segments[0].p1.NearEqual(Segments[0].p1);
		}
	}

	/// <summary>
	/// The faces of a wall's plan outline, by index or by the long face a WallSideType names.
	/// </summary>
	public class WallSideList : List<WallSide>
	{
		private readonly BaseWall wall;

		public WallSideList(BaseWall wall)
		{
			this.wall = wall;
		}

		public WallSide this[WallSideType type]
		{
			get
			{
				// base[]: a literal 0 given to this[] would name WallSideType.Lower.
				switch (type)
				{
					case WallSideType.Upper:
						return base[0];
					case WallSideType.Lower:
						return base[2];
					case WallSideType.Inside:
						return base[0].IsOutside() ? base[2] : base[0];
					default:
						return base[0].IsOutside() ? base[0] : base[2];
				}
			}
		}
	}
}
