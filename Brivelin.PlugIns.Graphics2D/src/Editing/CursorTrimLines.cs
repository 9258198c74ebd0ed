/*
 * Previews a trim: a red XOR line through the clip line stretched across the whole view, then
 * segments to be added in green and segments to be removed in red. Nothing is drawn unless
 * ClipLine is set and the view is the tool's current view map, which must be a 2D view map with a
 * form.
 */
using System.Drawing;

using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
	/// <summary>
	/// CursorTrimLines
	/// </summary>
	public class CursorTrimLines : Cursor
	{
		/// <summary>
		/// Set by the tool through ClipLine; null disables the preview.
		/// </summary>
		Line2		clipLine;
		readonly Line2List	segmentsToAdd = new Line2List(1);
		readonly Line2List	segmentsToDel = new Line2List(1);

		#region CONSTRUCTOR
		public CursorTrimLines( Tool tool ) : base( tool )
		{
		}
		#endregion

		#region Draw
		/// <summary>
		/// Draw
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="point"></param>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			base.Draw(graphics, viewMap, point);

			// draw clip line in xy only plus a bit more
			if (clipLine != null && viewMap == tool.CurrentViewMap)
			{
				ViewMap2D vm2d = viewMap as ViewMap2D;
				if (vm2d == null || vm2d.ViewForm == null)
				{
					return;
				}
				// The client area's diagonal, measured in view-manager units, is long enough to
				// carry the clip line past every edge of the view.
				Rectangle rect = vm2d.ViewForm.ClientRectangle;
				Vector2 p1 = vm2d.DCtoViewManC(new Point(rect.Left, rect.Top));
				Vector2 p2 = vm2d.DCtoViewManC(new Point(rect.Right, rect.Bottom));
				double dist = p1.GetDistanceTo(p2);

				Vector2 d1 = new Vector2(clipLine.p1);
				Vector2 d2 = new Vector2(clipLine.p2);
				// Unit direction from the clip line's first point to its second.
				Vector2 dir = d2.SubtractNormalized(d1);

				// Extends that diagonal length both ways from the first point, e.g. a 50-unit
				// diagonal gives a 100-unit line centered on it.
				Vector2 v1 = d1.AddedToPoint(dist, dir);
				Vector2 v2 = d1.AddedToPoint(dist, dir.Inverted());
				Point vP1 = vm2d.ViewManCtoDC(v1);
				Point vP2 = vm2d.ViewManCtoDC(v2);

				// Pen one pixel wide in pure red.
				using (GdiXorDrawing xDrawPen = new GdiXorDrawing(graphics,1,GdiXorDrawing.RGB(255,0,0)))
				{
					xDrawPen.DrawLine( vP1, vP2 );
				}

				if (segmentsToAdd.Count > 0)
				{
					lineWidth = 2;
					lineColor = Color.Green;
					DrawViewManLines2D( graphics, viewMap, Vector3.zeroVector, segmentsToAdd );
				}

				// Drawn after the additions, so red covers green where segments overlap.
				if (segmentsToDel.Count > 0)
				{
					lineWidth = 2;
					lineColor = Color.Red;
					DrawViewManLines2D( graphics, viewMap, Vector3.zeroVector, segmentsToDel );
				}
			}
		}
		#endregion

		public Line2 ClipLine
		{
			get
			{
				return clipLine;
			}
			set
			{
				clipLine = value;
			}
		}

		public Line2List SegmentsToAdd
		{
			get
			{
				return segmentsToAdd;
			}
		}

		public Line2List SegmentsToDel
		{
			get
			{
				return segmentsToDel;
			}
		}
	}
}
