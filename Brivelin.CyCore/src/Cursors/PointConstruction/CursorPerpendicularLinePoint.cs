using System;
using System.Drawing;

using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.PointConstruction;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;

namespace Brivelin.CyCore.Cursors.PointConstruction
{
	/// <summary>
	/// Draws the snap line in red and the constraint line in green across the whole 2D view.
	/// </summary>
	public class CursorPerpendicularLinePoint : CursorStandard
	{
		public CursorPerpendicularLinePoint (Tool tool, CursorStandard.CursorType cursorType) : base(tool, cursorType)
		{
			cursorCrossWireAlways = true;
		}

		public override void Draw (Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			base.Draw (graphics, viewMap, point);

			ToolPerpendicularLinePoint tool = this.tool as ToolPerpendicularLinePoint;
			if (tool == null) {
				return;
			}

			if (tool.SnapLine != null || tool.ConstraintLine != null) {
				ViewMap2D viewMap2D = viewMap as ViewMap2D;

				// Guide lines are only drawn in a 2D view that has a form, since their length
				// comes from its client area.
				if (viewMap2D == null || viewMap2D.ViewForm == null) {
					return;
				}

				//Convert form boundaries coordinates to View Management (VM) View plane coordinates
				Rectangle dc = viewMap2D.ViewForm.ClientRectangle;
				Vector2 topLeft = viewMap2D.DCtoViewManC (new Point (dc.Left, dc.Top));
				Vector2 bottomRight = viewMap2D.DCtoViewManC (new Point (dc.Right, dc.Bottom));
				//Distance between boundaries defines the length of the line
				double length = topLeft.GetDistanceTo (bottomRight);

				// Lines are only drawn in the view where the tool started.
				if (tool.SnapLine != null && viewMap == tool.StartViewMap) {
					//Convert line point coordinates to VM View plane coordinates
					Vector2 lineP1 = viewMap2D.VD (tool.SnapLine.p1);
					Vector2 lineP2 = viewMap2D.VD (tool.SnapLine.p2);
					//Define direction of the line
					Vector2 direction = lineP2.SubtractNormalized (lineP1);
					// Extending both ways by the view diagonal makes the line cross the full view;
					// for a 300 by 400 view that is 500 units either side of lineP1.
					Vector2 p1 = lineP1.AddedToPoint (length, direction);
					Vector2 p2 = lineP1.AddedToPoint (length, direction.Inverted ());
					//Convert point coordinates to Device Context (DC) coordinates
					Point dc1 = viewMap2D.ViewManCtoDC (p1);
					Point dc2 = viewMap2D.ViewManCtoDC (p2);
					// XOR drawing means drawing the same line again removes it.
					using (Cursor.GdiXorDrawing xorDrawing = new Cursor.GdiXorDrawing (graphics, 1, Cursor.GdiXorDrawing.RGB (255, 0, 0)))
						xorDrawing.DrawLine (dc1, dc2);
				}

				if (tool.ConstraintLine != null) {
					if (viewMap == tool.StartViewMap) {
						//Convert line point coordinates to VM View plane coordinates
						Vector2 lineP1 = viewMap2D.VD (tool.ConstraintLine.p1);
						Vector2 lineP2 = viewMap2D.VD (tool.ConstraintLine.p2);
						//Define direction of the line
						Vector2 direction = lineP2.SubtractNormalized (lineP1);
						Vector2 p1 = lineP1.AddedToPoint (length, direction);
						Vector2 p2 = lineP1.AddedToPoint (length, direction.Inverted ());
						//Convert point coordinates to Device Context (DC) coordinates
						Point dc1 = viewMap2D.ViewManCtoDC (p1);
						Point dc2 = viewMap2D.ViewManCtoDC (p2);
						using (Cursor.GdiXorDrawing xorDrawing = new Cursor.GdiXorDrawing (graphics, 1, Cursor.GdiXorDrawing.RGB (0, 255, 0)))
							xorDrawing.DrawLine (dc1, dc2);
					}
					// The constraint line alone does not show the parent cursor; it appears only
					// when the tool count is 2.
					if (tool.Count == 2)
						tool.ParentTool.Cursor.Draw (graphics, viewMap, point);
				}
			}
		}

		public override void Draw3D (IViewMapGeo viewMap, Vector3 point)
		{
			base.Draw3D (viewMap, point);
		}

		public override void Clear3D (IViewMapGeo viewMap)
		{
			base.Clear3D (viewMap);
		}
	}
}
