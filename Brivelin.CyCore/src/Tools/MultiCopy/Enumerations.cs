/*
 * Multi-copy directions as a plain enum of five values, and a flags mask of allowed planes and
 * directions.
 */
using System;

namespace Brivelin.CyCore.Tools.MultiCopy
{
	public enum MultiCopyDirectionType
	{
		Direction0,
		Direction90,
		Direction180,
		Direction270,
		DirectionAngle
	}

	/// <summary>
	/// The bits combine; PlaneXY | Direction90 is 0x21.
	/// </summary>
	[FlagsAttribute()]
	public enum MultiCopyPermissionFlags
	{
		PlaneXY				=	0x0001,
		PlaneXZ				=	0x0002,
		PlaneYZ				=	0x0004,
		PlaneSelf			=	0x0008,
		Direction0			=	0x0010,
		Direction90			=	0x0020,
		Direction180		=	0x0040,
		Direction270		=	0x0080,
		DirectionAngle		=	0x0100,
		DirectionIncreaseAngle =0x0200
	}
}
