/*
 * Draws a rectangle outline for a fixed min/max box that follows the cursor, with an optional drop
 * shadow, in the tool's starting 2D view. Draw maps both corners to device pixels and shifts them
 * by the on-screen displacement of the cursor point plus the tool's toggle offset. It then strokes
 * the four edges. Replace hands off to the base cursor only for 3D views or for the starting 2D
 * view.
 */
using System;
using System.Drawing;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Cursors
{
	internal class MinMaxCursor : Cursor
	{
		#region Constructor
		/// <summary>
		/// Shadow size in device pixels: _down is the bottom bar's height and the side bar's
		/// downward shift, and _right is the side bar's width and the bottom bar's rightward shift.
		/// </summary>
		private const int _down = 4;
		private const int _right = 4;
		private Vector2 _min;
		private Vector2 _max;
		private bool _showShadow = true;
		public MinMaxCursor(Tool Tool, Vector2 min, Vector2 max) : base(Tool)
		{
			// Both corners are required, and a null for either throws before any field is set.
			if (min == null || max == null)
			{
				throw new BaseArgumentNullException("min/max");
			}
			_min = min;
			_max = max;
		}
		#endregion
		#region Public Methods
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			ViewMap2D map2D = viewMap as ViewMap2D;
			if (map2D != null && viewMap == this.tool.StartViewMap)
			{
				Point minWC = map2D.ViewManCtoDC(this._min);
				Point maxWC = map2D.ViewManCtoDC(this._max);

				// Subtracting the mapped origin leaves only the screen displacement of point +
				// ToggleOffset, free of the view's own origin translation.
				Point offsetWC = map2D.WCtoDC(point + this.tool.ToggleOffset) - 
					new Size(map2D.WCtoDC(new Vector3(0, 0, 0)));

				Point floatingMinDC = minWC + new Size(offsetWC);
				Point floatingMaxDC = maxWC + new Size(offsetWC);
				using (Pen pen = new Pen(Color.Black, 0))
				{
					if (this._showShadow)
					{
						Brush shadowBrush = Brushes.DarkGray;
						// The bar sizes are maxX - minX and minY - maxY, so they are positive when
						// the max corner maps to the right of and above the min corner, since
						// device Y grows downward.
						graphics.FillRectangle(shadowBrush, floatingMinDC.X + _right, floatingMinDC.Y, floatingMaxDC.X - floatingMinDC.X, _down);
						graphics.FillRectangle(shadowBrush, floatingMaxDC.X, floatingMaxDC.Y + _down, _right, floatingMinDC.Y - floatingMaxDC.Y);
					}
					graphics.DrawLine(pen, new Point(floatingMinDC.X, floatingMinDC.Y), new Point(floatingMaxDC.X, floatingMinDC.Y));
					graphics.DrawLine(pen, new Point(floatingMaxDC.X, floatingMinDC.Y), new Point(floatingMaxDC.X, floatingMaxDC.Y));
					graphics.DrawLine(pen, new Point(floatingMaxDC.X, floatingMaxDC.Y), new Point(floatingMinDC.X, floatingMaxDC.Y));
					graphics.DrawLine(pen, new Point(floatingMinDC.X, floatingMaxDC.Y), new Point(floatingMinDC.X, floatingMinDC.Y));
				}
			}
		}
		public override void Replace(Graphics graphics, IViewMapGeo viewMap)
		{
			// 3D views always defer to the base. 2D views do so only when they are the tool's
			// start view, the same view Draw paints in.
			if (viewMap is ViewMap3D)
			{
				base.Replace(graphics, viewMap);
				return;
			}
			ViewMap2D map2D = viewMap as ViewMap2D;
			if(map2D!=null&&viewMap==this.tool.StartViewMap)
				base.Replace(graphics,viewMap);
		}

		#endregion

	}
}
