using System.Runtime.InteropServices;

namespace Brivelin.CyVisu.Public;

/// <summary>
/// Exposed to COM; reordering members changes the numbers COM clients rely on.
/// </summary>
[ComVisible(true)]
public enum DisplayMode
{
	Wire,
	Flat,
	FlatTextured,
	GouraudTextured,
	HiddenLine,
	Inklined,
	FullFeatured,
	// The names the designer code of the previews uses: smooth is Gouraud shading, axonometric the shaded
	// look with inked outlines.
	Smooth = GouraudTextured,
	Axonometric = Inklined
}
