using System;
using System.Collections.Generic;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Collections
{
	/// <summary>
	/// A list of walls, e.g. the walls a wall tool drew in one go.
	/// </summary>
	[Serializable]
	public class BaseWallList : List<BaseWall>
	{
	}
}
