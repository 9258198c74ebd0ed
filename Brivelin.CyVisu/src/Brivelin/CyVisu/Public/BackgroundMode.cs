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
	Solid = SingleColor,
	// The names of the view settings and menus: the gradient modes blend the gradient colors, the picture
	// modes show the background image centered, stretched, tiled or as an environment panorama.
	SolidGradient = GradientColors,
	Gradient = GradientColors,
	TwoColor = GradientColors,
	FourColor = GradientColors,
	Picture = ImageStretch,
	Image = ImageCenter,
	Stretch = ImageStretch,
	Tiled = ImageTile, PictureTile = ImageTile, PictureCenter = ImageCenter, PictureEnvironment = ImageEnvMap, Environment = ImageEnvMap,
	Panorama = ImageEnvMap,
	BlackWhite = GradientColors,
	Color = SingleColor,
	BackgroundColor = SingleColor,
	Repeat = ImageTile,
	ColorSolid = SingleColor,
	// Name of the start wizard's roof preview: no picture, the plain color.
	None = SingleColor
}
