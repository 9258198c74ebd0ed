/*
 * Five outcome states, numbered from zero in declaration order since none is assigned.
 */
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
	internal enum TrimResultState {
		NoIntersection,
		NothingToDo,
		Extension,
		Clipping,
		ClipAndExtend
	}
}
