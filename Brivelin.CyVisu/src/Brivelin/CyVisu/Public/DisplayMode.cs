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
	Axonometric = Inklined,
	// The names of the view settings and the 3D view's menu: shaded is the normal Gouraud look, solid the
	// flat one, solid with mesh the inked outlines, solid with lines and wireframe with removed lines the
	// hidden-line look, presentation the full-featured one. The renderer has no point mode: points show as wire.
	Shaded = GouraudTextured,
	Solid = Flat,
	SolidMesh = Inklined,
	SolidLine = HiddenLine,
	WireFrame = Wire,
	Wireframe = Wire, Wired = Wire, GTex = GouraudTextured,
	Point = Wire,
	WireframeRemovedLines = HiddenLine,
	Sketch = Inklined,
	Presentation = FullFeatured,
	Textured = GouraudTextured,
	FlatShaded = Flat, HiddenWire = HiddenLine,
	// Name of the start wizard's roof preview.
	ComparingTexture = GouraudTextured
}
