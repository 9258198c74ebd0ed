/*
 * Draws the XOR rubber-band preview for an ImageTool while its points are being picked, working in
 * device coordinates from the view map. In Rectangle mode it spans the start point and the cursor.
 * In Triangles mode it draws a line after the first point, and after the second it draws a
 * four-sided outline whose width follows the cursor's distance from the edge between the first two
 * points.
 */
using System.Drawing;

using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;

namespace Brivelin.PlugIns.Graphics2D
{
	/// <summary>
	/// CursorImage
	/// </summary>
	public class CursorImage : Cursor
	{
		#region CONSTRUCTOR
		/// <summary>
		/// constructor
		/// </summary>
		public CursorImage( Tool Tool )
			: base( Tool )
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
			Point vCursorPoint = viewMap.WCtoDC(point);

			// XOR drawing lets the preview be erased by drawing the same lines again.
			using( GdiXorDrawing xorDrawPen = new GdiXorDrawing(graphics) )
			{
				ImageTool tool = Tool as ImageTool;
				// Nothing is drawn before the first point is picked or when the tool is not an
				// ImageTool.
				if ( tool != null && tool.Count > 0 )
				{
					switch ( tool.Type )
					{
						#region RECTANGLE
						case ToolRectangle.RectType.Rectangle:
							Point vStartPoint = viewMap.WCtoDC( tool.StartPoint );

							xorDrawPen.DrawRectangle( vStartPoint, vCursorPoint );
							break;
						#endregion

						#region TRIANGLES
						case ToolRectangle.RectType.Triangles:
							if ( tool.Count == 1 )	// draw from start to end point
							{
								Point vStart = viewMap.WCtoDC( tool.StartPoint );
								Point vEnd = viewMap.WCtoDC( point );
								xorDrawPen.DrawLine( vStart, vEnd );
							}
							if ( tool.Count == 2 )
							{
								// Only x and y of the points and cursor are used, and the corners
								// are mapped back at z 0.
								Vector2 xyP0 = new Vector2( tool.Points[0].x, tool.Points[0].y );
								Vector2 xyP1 = new Vector2( tool.Points[1].x, tool.Points[1].y );
								Vector2 xyP2 = new Vector2( point.x, point.y );

								// The perpendicular is chosen from the side of the edge P0 to P1
								// on which the cursor lies.
								Vector2 directionLine = xyP1.Subtracted( xyP0 );
								Vector2 diretionPerpendicular = xyP2.OnLeftSide(xyP0,xyP1) ?
									directionLine.PerpendicularedRight() :
                                    directionLine.Perpendiculared();
								diretionPerpendicular.Normalize();

								// P3 is one unit along the perpendicular from the cursor, so lines
								// P0P1 and P2P3 meet at the foot of the perpendicular from the
								// cursor onto the edge.
								Vector2 xyP3 = xyP2.AddedToPoint( 1, diretionPerpendicular );

								CyMath.Geo2D.Intersection2.LineIntersectionResult collInt =
									CyMath.Geo2D.Intersection2.IntersectionTwoLines(
									xyP0, xyP1, xyP2, xyP3 );

								if ( collInt.Hit )
								{
									// Perpendicular distance of the cursor from the edge, e.g. P0
									// (0,0), P1 (4,0) and cursor (1,3) give intersection (1,0) and
									// distance 3.
									double distance = xyP2.Subtracted(collInt.IntersectionPoint).Length;
									// Both far corners are offset by the same distance from P1 and
									// P0, so with the example above the outline is a 4 by 3
									// rectangle.
									xyP2 = xyP1.AddedToPoint( distance, diretionPerpendicular.Inverted() );
									xyP3 = xyP0.AddedToPoint(distance, diretionPerpendicular.Inverted());
									#region draw triangles
									Point vP0 = viewMap.WCtoDC( new Vector3(xyP0.x,xyP0.y,0) );
									Point vP1 = viewMap.WCtoDC( new Vector3(xyP1.x,xyP1.y,0) );
									xorDrawPen.DrawLine( vP0, vP1 );

									vP0 = viewMap.WCtoDC( new Vector3(xyP1.x,xyP1.y,0) );
									vP1 = viewMap.WCtoDC( new Vector3(xyP2.x,xyP2.y,0) );
									xorDrawPen.DrawLine( vP0, vP1 );

									vP0 = viewMap.WCtoDC( new Vector3(xyP2.x,xyP2.y,0) );
									vP1 = viewMap.WCtoDC( new Vector3(xyP3.x,xyP3.y,0) );
									xorDrawPen.DrawLine( vP0, vP1 );

                                    vP0 = viewMap.WCtoDC( new Vector3(xyP3.x,xyP3.y,0) );
									vP1 = viewMap.WCtoDC( new Vector3(xyP0.x,xyP0.y,0) );
									xorDrawPen.DrawLine( vP0, vP1 );
									#endregion
								}
							}
							break;
						#endregion
						default:
							break;
					}
				}
			}
		}
		#endregion
	}
}
