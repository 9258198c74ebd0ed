/*
 * Draws the rubber-band preview shown while a text label is being placed. Once the tool has an
 * anchor point, a polyline runs from the tool's points to the cursor and then traces a box of the
 * label's world size, placed around the cursor according to the text alignment. A small crosshair
 * is always drawn at the cursor in device pixels. The box size is held in two fields that start at
 * 0.1. SetWorldDimensions refreshes them after the tool has picked a target object and built the
 * label text; until then the preview uses the initial size.
 */
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyVisu;
using Brivelin.CyCore;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Text
{
	public class CursorTextLabel : Cursor
	{
		/// <summary>
		/// The owning tool: Draw reads its points and DrawX reads its text properties on every
		/// repaint.
		/// </summary>
		private readonly TextLabelTool base_pTool;

		/// <summary>
		/// Label width in world units, applied along dx in DrawX and set by SetWorldDimensions.
		/// </summary>
		private double base_iXb = 0.1;

		/// <summary>
		/// Label height in world units, applied along dy in DrawX.
		/// </summary>
		private double base_iYb = 0.1;

		#region Constructors

		public CursorTextLabel(TextLabelTool labelTool)
			: base(labelTool)
		{
			base_pTool = labelTool;
		}
		#endregion

		#region Public Methods

		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			// Without a tool nothing is drawn, not even the crosshair.
			if (base_pTool == null)
			{
				return;
			}

			var pointDC = viewMap.WCtoDC(point);

			// Determine bounding box
			if (base_pTool.Count > 0)
			{
				// Lines3D is refilled from scratch on each repaint so segments from the previous
				// preview don't pile up.
				Lines3D.Clear();
				
				// The poly starts with the tool's collected points and ends at the cursor, so its
				// last segment is the leader from the anchor to the current position; DrawX then
				// appends the box, starting from that cursor point.
				var poly = new Poly3(base_pTool.Points);
				poly.Points.Add(point);

				DrawX(viewMap.ViewMan as ViewMan2D, poly, point);

				Lines3DAddPoly(poly);
				// base.Draw receives the zero vector rather than the cursor point, because the
				// preview geometry is already held in Lines3D.
				base.Draw(graphics, viewMap, new Vector3());
			}
			
			// Crosshair arms reach 10 pixels each side of the cursor; a cursor at (200,150) gives
			// a vertical stroke from (200,140) to (200,160) and a horizontal one from (190,150) to
			// (210,150).
			using (var drawing = new GdiXorDrawing(graphics, lineWidth, lineColor))
			{
				var pt1 = new Point(pointDC.X, pointDC.Y - 10);
				var pt2 = new Point(pointDC.X, pointDC.Y + 10);
				drawing.DrawLine(pt1, pt2);

				pt1.X = pointDC.X - 10;
				pt1.Y = pointDC.Y;
				pt2.X = pointDC.X + 10;
				pt2.Y = pointDC.Y;
				drawing.DrawLine(pt1, pt2);
			}
		}

		/// <summary>
		/// Converts the label's size into world units for the preview box. Unless the text is
		/// marked Scaled, the size is multiplied by the 2D view's scale, so 0.1 at scale 50 becomes
		/// 5. A null view or null properties leave the previous size in place.
		/// </summary>
		internal void SetWorldDimensions(IView view, TextProperties properties)
		{
			if (view == null || properties == null)
			{
				return;
			}

			properties.UpdateWorldDimensions(view, ref base_iXb, ref base_iYb);

			var viewMan = (view.ViewMap.ViewMan as ViewMan2D);
			if (!(properties.TextData.Scaled) && viewMan != null)
			{
				base_iXb *= viewMan.Scale;
				base_iYb *= viewMan.Scale;
			}
		}
		#endregion

		#region Non-Public Methods

		/// <summary>
		/// Appends the label outline to poly, starting at the cursor point start. dx and dy are
		/// found by mapping the view origin and the view's unit Y and unit X directions into world
		/// coordinates; scaled by the width and height fields, they span the box. Each alignment
		/// ends the outline back at start. For Left/Bottom with width 2 and height 1, the added
		/// points are start+2dx, start+2dx+dy, start+dy and start. If no branch matches, nothing is
		/// added.
		/// </summary>
		private void DrawX(ViewMan2D viewMan, Poly3 poly, Vector3 start)
		{
			var properties = base_pTool.TextProps;
			if (properties == null || viewMan == null)
			{
				return;
			}

			var src = viewMan.ViewManCtoWC(Vector3.zeroVector);
			var src1 = viewMan.ViewManCtoWC(Vector3.unitX);
			var src2 = viewMan.ViewManCtoWC(Vector3.unitY);

			var dx = src2 - src;
			var dy = src1 - src;
			if (dx == null || dy == null)
			{
				return;
			}

			if (properties.TextData.HAlign == HAlignment.Left && properties.TextData.VAlign == VAlignment.Bottom)
			{
				poly.Points.Add(start + dx * base_iXb);
				poly.Points.Add(start + dy * base_iYb + dx * base_iXb);
				poly.Points.Add(start + dy * base_iYb);
				poly.Points.Add(start);
			}
			else if (properties.TextData.HAlign == HAlignment.Left && properties.TextData.VAlign == VAlignment.Middle)
			{
				// Middle alignments centre the box on start along dx, so each side reaches half
				// the width in either direction.
				poly.Points.Add(start + dx * (0.5 * base_iXb));
				poly.Points.Add(start + dy * base_iYb + dx * (0.5 * base_iXb));
				poly.Points.Add(start + dy * base_iYb - dx * (0.5 * base_iXb));
				poly.Points.Add(start - dx * (0.5 * base_iXb));
				poly.Points.Add(start);
			}
			else if (properties.TextData.HAlign == HAlignment.Left && properties.TextData.VAlign == VAlignment.Top)
			{
				poly.Points.Add(start + dy * base_iYb);
				poly.Points.Add(start + dy * base_iYb - dx * base_iXb);
				poly.Points.Add(start - dx * base_iXb);
				poly.Points.Add(start);
			}
			else if (properties.TextData.HAlign == HAlignment.Center && properties.TextData.VAlign == VAlignment.Top)
			{
				poly.Points.Add(start + dy * (0.5 * base_iYb));
				poly.Points.Add(start + dy * (0.5 * base_iYb) - dx * base_iXb);
				poly.Points.Add(start - dy * (0.5 * base_iYb) - dx * base_iXb);
				poly.Points.Add(start - dy * (0.5 * base_iYb));
				poly.Points.Add(start);
			}
			else if (properties.TextData.HAlign == HAlignment.Right && properties.TextData.VAlign == VAlignment.Top)
			{
				poly.Points.Add(start - dx * base_iXb);
				poly.Points.Add(start - dy * base_iYb - dx * base_iXb);
				poly.Points.Add(start - dy * base_iYb);
				poly.Points.Add(start);
			}
			else if (properties.TextData.HAlign == HAlignment.Right && properties.TextData.VAlign == VAlignment.Middle)
			{
				poly.Points.Add(start - dx * (0.5 * base_iXb));
				poly.Points.Add(start - dy * base_iYb - dx * (0.5 * base_iXb));
				poly.Points.Add(start - dy * base_iYb + dx * (0.5 * base_iXb));
				poly.Points.Add(start + dx * (0.5 * base_iXb));
				poly.Points.Add(start);
			}
			else if (properties.TextData.HAlign == HAlignment.Right && properties.TextData.VAlign == VAlignment.Bottom)
			{
				poly.Points.Add(start - dy * base_iYb);
				poly.Points.Add(start - dy * base_iYb + dx * base_iXb);
				poly.Points.Add(start + dx * base_iXb);
				poly.Points.Add(start);
			}
			else if (properties.TextData.HAlign == HAlignment.Center && properties.TextData.VAlign == VAlignment.Bottom)
			{
				poly.Points.Add(start - dy * (0.5 * base_iYb));
				poly.Points.Add(start - dy * (0.5 * base_iYb) + dx * base_iXb);
				poly.Points.Add(start + dy * (0.5 * base_iYb) + dx * base_iXb);
				poly.Points.Add(start + dy * (0.5 * base_iYb));
				poly.Points.Add(start);
			}
			else if (properties.TextData.HAlign == HAlignment.Center && properties.TextData.VAlign == VAlignment.Middle)
			{
				// Intersect diagonal
				var diag2 = new Line3(start - dy * (0.5 * base_iYb) - dx * (0.5 * base_iXb), start + dy * (0.5 * base_iYb) - dx * (0.5 * base_iXb));
				// The poly's last edge is intersected with the box side lying half a width back
				// along dx. When they meet, the cursor point is replaced by the intersection, so
				// the leader stops at the box's edge instead of running to its centre.
				var outline = new Line3(poly.GetEdge(poly.EdgeCount - 1));
				var intersect = outline.Intersection(diag2);

				if (intersect.IsIntersecting)
				{
					poly.Points.RemoveAt(poly.Points.Count - 1);
					poly.Points.Add(intersect.Intersection3);
				}

				poly.Points.Add(start - dy * (0.5 * base_iYb) - dx * (0.5 * base_iXb));
				poly.Points.Add(start - dy * (0.5 * base_iYb) + dx * (0.5 * base_iXb));
				poly.Points.Add(start + dy * (0.5 * base_iYb) + dx * (0.5 * base_iXb));
				poly.Points.Add(start + dy * (0.5 * base_iYb) - dx * (0.5 * base_iXb));

				if (intersect.IsIntersecting)
				{
					// Closes the outline back to where the leader met the box.
					poly.Points.Add(intersect.Intersection3);
				}
			}
		}
		#endregion
	}
}
