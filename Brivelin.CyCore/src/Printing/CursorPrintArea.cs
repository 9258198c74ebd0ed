using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Printing
{
	/// <summary>
	/// Cursor of <see cref="ToolPrintArea"/>: a rectangle of fixed size, min..max in the 2D view's
	/// coordinates relative to the cursor point, showing the area that will be printed.
	/// </summary>
	public class CursorPrintArea : Cursor
	{
		private readonly Vector2 min;
		private readonly Vector2 max;

		public CursorPrintArea(Tool tool, Vector2 min, Vector2 max)
			: base(tool)
		{
			this.min = new Vector2(min);
			this.max = new Vector2(max);
			drawFlags = CursorDrawingFlags.None;
		}

		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			ViewMap2D vm2d = viewMap as ViewMap2D;
			if (vm2d == null) return;

			Vector2 p = vm2d.VD(point);
			Poly3 frame = new Poly3();
			frame.Points.Add(vm2d.Ve(new Vector2(p.x + min.x, p.y + min.y)));
			frame.Points.Add(vm2d.Ve(new Vector2(p.x + max.x, p.y + min.y)));
			frame.Points.Add(vm2d.Ve(new Vector2(p.x + max.x, p.y + max.y)));
			frame.Points.Add(vm2d.Ve(new Vector2(p.x + min.x, p.y + max.y)));
			frame.Points.Add(vm2d.Ve(new Vector2(p.x + min.x, p.y + min.y)));
			Lines3DClear();
			Lines3DAddPoly(frame);
			// The frame is in world coordinates, so the base draws it without an offset.
			base.Draw(graphics, viewMap, Vector3.zeroVector);
		}
	}
}
