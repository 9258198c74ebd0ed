using System.Runtime.InteropServices;

namespace Brivelin.CyVisu.Public;

/// <summary>
/// Exposed to COM, so member order fixes the numeric values clients see.
/// </summary>
[ComVisible(true)]
public enum BackgroundMode
{
	SingleColor,
	ImageStretch,
	ImageTile,
	ImageCenter,
	ImageEnvMap,
	GradientColors,
	Solid = SingleColor
}
