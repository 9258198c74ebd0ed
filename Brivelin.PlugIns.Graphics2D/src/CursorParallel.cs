/*
 * Draws the preview for the parallel tools: the base cursor, then the polygon edges of a
 * PolyToolParallel, then with XOR a LineToolParallel's current parallel line, and last a crosshair
 * at the cursor.
 */
using System.Drawing;

using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;

namespace Brivelin.PlugIns.Graphics2D
{
	/// <summary>
	/// CursorParallel
	/// </summary>
	public class CursorParallel : Cursor
	{
		#region CONSTRUCTOR
		/// <summary>
		/// constructor
		/// </summary>
		public CursorParallel( Tool tool )
			: base( tool )
		{
		}
		#endregion

		#region Draw
		/// <summary>
		/// Draw
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="point"></param>
		public override void Draw( Graphics graphics, IViewMapGeo viewMap, Vector3 point )
		{
			base.Draw( graphics, viewMap, point );

			#region view man
			ViewMan2D vm = viewMap.ViewMan as ViewMan2D;
			// Only 2D views are drawn, since the parallel line is mapped back to world coordinates
			// through the view manager.
			if ( vm == null )
			{
				return;
			}
			#endregion

			#region point
			Point vCursorPoint = viewMap.WCtoDC(point);
			#endregion

			#region poly
			PolyToolParallel polyTool = tool as PolyToolParallel;
			// Edges are only drawn once the tool holds at least one point.
			if ( polyTool != null && polyTool.Count > 0 )
			{
				DrawViewManLines2D( graphics, viewMap, Vector3.zeroVector,
					polyTool.ParallelPoly.GetEdges() );
			}
			#endregion

			// The XOR pen uses the cursor's current lineWidth and lineColor.
			using( GdiXorDrawing xorDrawPen = new GdiXorDrawing(graphics,lineWidth,lineColor) )
			{
				#region line
				LineToolParallel lineTool = tool as LineToolParallel;
				if ( lineTool != null && lineTool.Count > 0 )
				{
					CyMath.Geo3D.Line3 line3 = vm.ViewManCtoWC(lineTool.ParallelLine);
					Point vStart = viewMap.WCtoDC( line3.p1 );
					Point vEnd = viewMap.WCtoDC( line3.p2 );
					xorDrawPen.DrawLine( vStart, vEnd );
				}
				#endregion

				#region cross
				// Crosshair arms reach 10 device pixels each way from the cursor, 20 in total.
				Point v0 = new Point( vCursorPoint.X, vCursorPoint.Y - 10 );
				Point v1 = new Point( vCursorPoint.X, vCursorPoint.Y + 10 );
				xorDrawPen.DrawLine( v0, v1 );

				v0.X = vCursorPoint.X - 10;
				v0.Y = vCursorPoint.Y;
				v1.X = vCursorPoint.X + 10;
				v1.Y = vCursorPoint.Y;
				xorDrawPen.DrawLine( v0, v1 );
				#endregion
			}
		}
		#endregion
	}
}
