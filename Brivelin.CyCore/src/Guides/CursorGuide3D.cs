/*
 * Draws a live 3D preview of a guideline while the guide tool is active, for the view where the
 * tool started. Each Draw3D call empties the cursor's group scene node, then picks one drawing
 * routine from the tool's EnterMode. That routine adds a crosswire plus a candidate line, built
 * from the cursor point, the tool's first point, the last snap lines or the reference plane and
 * line. The node is then handed to the view map. The two workSurface slots keep a snapped edge
 * between calls, so a reference line can keep showing after the tool picks one.
 */
using System;

namespace Brivelin.CyCore.Guides {
	/// <summary>
	/// Summary description for CursorGuide3D.
	/// </summary>
	public class CursorGuide3D : Cursors.Cursor {

		/// <summary>
		/// Endpoints of the snapped line that CheckForAutoEdgeReferenceLine draws; both null means
		/// nothing to draw.
		/// </summary>
		private readonly CyMath.Vector3[] workSurface;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="CursorGuide3D"/> class.
		/// </summary>
		/// <param name="tool">The tool.</param>
		public CursorGuide3D( Tools.Tool tool )
			: base( tool ) {

			//Visualisierungsobjekt des Snap-Indicators initialisieren
			visuObject = CyVisu.Public.SceneManager.CreateGroupNode();
			// The scene node is reused for every frame, so it is locked against disposal by the
			// scene manager.
			visuObject.LockDispose = true;

			workSurface = new CyMath.Vector3[2];
		}

		#endregion Constructors

		#region Public functions

		/// <summary>
		/// Draw the visible part of this cursor in selected view.
		/// </summary>
		/// <param name="viewMap">The view map.</param>
		/// <param name="point">The world coordinate.</param>
		public override void Draw3D( IViewMapGeo viewMap, CyMath.Vector3 point ) {
			ViewMap3D viewMap3D = viewMap as ViewMap3D;
			if( viewMap3D == null ) return;

			GuideTool3D tool = Tool as GuideTool3D;
			if( tool == null ) return;

			// Views other than the one the tool started in get no preview.
			if( viewMap.ViewMan != tool.StartViewMan ) return;

			if( visuObject == null ) return;
			// Clearing first keeps lines from earlier frames from piling up; the early returns
			// above leave the node's previous contents untouched.
			visuObject.Lines3D.Clear();

			switch( tool.EnterMode ) {
				case BGuide3D.EnterMode.AxisX:
					DrawModeAxisX( point );
					break;

				case BGuide3D.EnterMode.AxisY:
					DrawModeAxisY( point );
					break;

				case BGuide3D.EnterMode.AxisZ:
					DrawModeAxisZ( point );
					break;

				case BGuide3D.EnterMode.TwoPoints:
					DrawModeTwoPoints( point, tool );
					break;

				case BGuide3D.EnterMode.TwoPointsEndless:
					DrawModeTwoPointsEndless( point, tool );
					break;

				case BGuide3D.EnterMode.AutoEdge:
					DrawModeAutoEdge( point, tool );
					break;

				case BGuide3D.EnterMode.ParallelEdgePlane:
				case BGuide3D.EnterMode.ParallelEdgePlaneDistance:
					DrawModeParallelEdgePlane( viewMap, point, tool );
					break;

				case BGuide3D.EnterMode.TwoPointsEndlessPlane:
					DrawModeTwoPointsEndlessPlane( viewMap, point, tool );
					break;

				case BGuide3D.EnterMode.OrthogonalPlane:
					DrawModeOrthogonalPlane( viewMap, point, tool );
					break;

				case BGuide3D.EnterMode.VerticalPlane:
					DrawModeVerticalPlane( viewMap, point, tool );
					break;

				case BGuide3D.EnterMode.HorizontalPlane:
					DrawModeHorizontalPlane( viewMap, point, tool );
					break;
			}

			viewMap3D.AddVisuObject( visuObject );
		}

		#endregion Public functions

		#region Private functions

		/// <summary>
		/// Precondition: tool.ReferencePlane is non-null, which both callers check first. If the
		/// tool has no reference line yet, the stored edge is reset and then refilled from the
		/// first line snap. This happens only when the point lies within 1e-08 of the reference
		/// plane on either side. If the tool already has a reference line, the last stored edge is
		/// drawn again unchanged.
		/// </summary>
		private void CheckForAutoEdgeReferenceLine( CyMath.Vector3 point, GuideTool3D tool ) {

			if( tool.ReferenceLine == null ) {
				workSurface[0] = null;
				workSurface[1] = null;
				double distRefPlane = tool.ReferencePlane.GetDistance( point );
				if( distRefPlane > -1e-08 && distRefPlane < 1e-08 ) {
					SnapInfo snap = tool.LastSnapInfo;
					if( snap != null && snap.Count > 0 ) {
						for( int indi = 0; indi < snap.Count; indi++ ) {
							if( snap[indi].Type == SnapData.SnapType.Line && snap[indi].SnapLineWC != null ) {
								workSurface[0] = snap[indi].SnapLineWC.p1;
								workSurface[1] = snap[indi].SnapLineWC.p2;
								break;
							}
						}
					}
				}
			}

			if( workSurface[0] != null && workSurface[1] != null ) {
				DrawLine3D( workSurface[0], workSurface[1], null, true, true, true, 1 );
			}
		}

		/// <summary>
		/// If last snap was aktiv gets the intersection with reference plane from snapping,
		/// otherwise gets the intersection with reference plane from mouse ray or null.
		/// </summary>
		/// <param name="viewMap">The view map geo.</param>
		/// <param name="wc">The WC.</param>
		/// <param name="tool">The tool.</param>
		/// <returns>Intersection or null.</returns>
		private CyMath.Vector3 GetIntersect3D( IViewMapGeo viewMap, CyMath.Vector3 wc, GuideTool3D tool ) {
			// Callers must ensure tool.ReferencePlane is non-null; it is dereferenced without a
			// check.
			CyMath.Vector3 result = null;

			SnapInfo lastSnap = tool.LastSnapInfo;
			if( lastSnap != null && lastSnap.Count > 0 ) {
				// With an active snap, wc is moved along the plane normal by its signed distance.
				// For a plane z = 0 with normal (0,0,1) and wc (2,3,5), dist is 5 and the result
				// is (2,3,0).
				result = new CyMath.Vector3( wc );
				double dist = tool.ReferencePlane.GetDistance( result );
				result -= tool.ReferencePlane.Normal * dist;
			}

			if( result == null ) {
				// Without a snap, wc is turned back into a screen point and a view ray through
				// that pixel is hit against the plane.
				System.Drawing.Point dc;
				dc = viewMap.WCtoDC( wc );
				CyMath.Ray viewRay = ( (ViewMapGeo)viewMap ).GetViewRay( dc );
				CyMath.IntersectResult ir = viewRay.IntersectsPlane( tool.ReferencePlane );

				if( ir.Hit ) {
					// The point is placed 0.01 short of the hit along the ray, on the viewer's
					// side. A miss leaves the result null, and every caller then skips drawing.
					result = viewRay.origin + ( viewRay.direction * ( ir.Distance - 0.01 ) );
				}
			}

			return result;
		}

		/// <summary>
		/// A point (5,3,2) gives a line from (0,3,2) to (1,3,2): two points one unit apart along X
		/// through the cursor. The Y and Z modes below do the same on their axes.
		/// </summary>
		private void DrawModeAxisX( CyMath.Vector3 point ) {
			DrawCrosswire3D( point, null );

			CyMath.Vector3 p1 = new CyMath.Vector3( point );
			CyMath.Vector3 p2 = new CyMath.Vector3( point );
			p1.x = 0.0;
			p2.x = 1.0;

			DrawLine3D( p1, p2, null, true, false, false, 1 );
		}

		private void DrawModeAxisY( CyMath.Vector3 point ) {
			DrawCrosswire3D( point, null );

			CyMath.Vector3 p1 = new CyMath.Vector3( point );
			CyMath.Vector3 p2 = new CyMath.Vector3( point );
			p1.y = 0.0;
			p2.y = 1.0;

			DrawLine3D( p1, p2, null, true, false, false, 1 );
		}

		private void DrawModeAxisZ( CyMath.Vector3 point ) {
			DrawCrosswire3D( point, null );

			CyMath.Vector3 p1 = new CyMath.Vector3( point );
			CyMath.Vector3 p2 = new CyMath.Vector3( point );
			p1.z = 0.0;
			p2.z = 1.0;

			DrawLine3D( p1, p2, null, true, false, false, 1 );
		}

		private void DrawModeTwoPoints( CyMath.Vector3 point, GuideTool3D tool ) {
			DrawCrosswire3D( point, null );

			// Until the tool holds a first point, only the crosswire is shown.
			if( tool.Count > 0 ) {
				DrawLine3D( tool.P1, point, null, false, false, false, 1 );
			}
		}

		private void DrawModeTwoPointsEndless( CyMath.Vector3 point, GuideTool3D tool ) {
			DrawCrosswire3D( point, null );

			if( tool.Count > 0 ) {
				DrawLine3D( tool.P1, point, null, true, false, false, 1 );
			}
		}

		private void DrawModeAutoEdge( CyMath.Vector3 point, GuideTool3D tool ) {
			DrawCrosswire3D( point, null );

			SnapInfo snap = tool.LastSnapInfo;
			if( snap != null && snap.Count > 0 ) {
				for( int indi = 0; indi < snap.Count; indi++ ) {
					if( snap[indi].Type == SnapData.SnapType.Line && snap[indi].SnapLineWC != null ) {
						DrawLine3D( snap[indi].SnapLineWC.p1, snap[indi].SnapLineWC.p2, null, true, false, false, 1 );
						break;
					}
				}
			}
		}

		private void DrawModeParallelEdgePlane( IViewMapGeo viewMap, CyMath.Vector3 point, GuideTool3D tool ) {
			DrawCrosswire3D( point, null );
			if( tool.ReferencePlane == null ) return;

			CheckForAutoEdgeReferenceLine( point, tool );
			if( tool.ReferenceLine == null ) return;

			CyMath.Vector3 point3 = new CyMath.Vector3( point );
			// Builds parallels to the reference line at plus and minus the remembered distance.
			// The preview snaps to the midpoint of whichever one is closer to the cursor.
			if( tool.EnterMode == BGuide3D.EnterMode.ParallelEdgePlaneDistance && tool.ToolData.RememberDistance ) {
				CyMath.Geo3D.Line3 l1 = tool.ReferenceLine.CreateParallelEx( tool.ToolData.ParallelDistance, tool.ReferencePlane );
				double d1 = l1.GetDistanceTo( point );
				// When l1's endpoints share a z value, both distances are replaced by z
				// differences to the cursor.
				if( ( l1.p1.z - l1.p2.z ) == 0 ) d1 = l1.p1.z - point.z;
				CyMath.Geo3D.Line3 l2 = tool.ReferenceLine.CreateParallelEx( -tool.ToolData.ParallelDistance, tool.ReferencePlane );
				double d2 = l2.GetDistanceTo( point );
				if( ( l1.p1.z - l1.p2.z ) == 0 ) d2 = l2.p2.z - point.z;
				if( Math.Abs( d1 ) > Math.Abs( d2 ) ) {
					point3 = new CyMath.Vector3( l2.p1.MidPoint( l2.p2 ) );
				} else {
					point3 = new CyMath.Vector3( l1.p1.MidPoint( l1.p2 ) );
				}
			}

			CyMath.Vector3 workPoint1 = GetIntersect3D( viewMap, point3, tool );
			if( workPoint1 == null ) return;

			// The preview runs one unit each way from the plane point along the reference line's
			// direction.
			CyMath.Vector3 adder = tool.ReferenceLine.p2 - tool.ReferenceLine.p1;
			adder.Normalize();

			CyMath.Vector3 p1 = workPoint1 + adder;
			CyMath.Vector3 p2 = workPoint1 - adder;

			DrawLine3D( p1, p2, null, true, false, true, 1 );
		}

		private void DrawModeTwoPointsEndlessPlane( IViewMapGeo viewMap, CyMath.Vector3 point, GuideTool3D tool ) {
			DrawCrosswire3D( point, null );
			if( tool.ReferencePlane == null ) return;

			if( tool.Count > 0 ) {
				CyMath.Vector3 workPoint1 = GetIntersect3D( viewMap, point, tool );
				if( workPoint1 == null ) return;

				DrawLine3D( tool.P1, workPoint1, null, true, false, false, 1 );
			}
		}

		private void DrawModeOrthogonalPlane( IViewMapGeo viewMap, CyMath.Vector3 point, GuideTool3D tool ) {
			DrawCrosswire3D( point, null );
			if( tool.ReferencePlane == null ) return;

			CheckForAutoEdgeReferenceLine( point, tool );
			if( tool.ReferenceLine == null ) return;

			CyMath.Vector3 workPoint1 = GetIntersect3D( viewMap, point, tool );
			if( workPoint1 == null ) return;

			// The preview joins the plane point to its projection onto the reference line.
			CyMath.Vector3 workPoint2 = tool.ReferenceLine.Project( workPoint1 );

			DrawLine3D( workPoint1, workPoint2, null, true, false, true, 1 );
		}

		private void DrawModeVerticalPlane( IViewMapGeo viewMap, CyMath.Vector3 point, GuideTool3D tool ) {
			DrawCrosswire3D( point, null );
			if( tool.ReferencePlane == null ) return;

			CyMath.Vector3 workPoint1 = GetIntersect3D( viewMap, point, tool );
			if( workPoint1 == null ) return;

			// The direction is the plane normal crossed with X. For normal (0,0,1) this gives
			// (0,1,0). If the normal is parallel to X the product has no length, and Y is tried
			// next. If that fails too, nothing beyond the crosswire is drawn.
			CyMath.Vector3 tmpV3 = CyMath.Vector3.CrossProduct( tool.ReferencePlane.Normal, CyMath.Vector3.unitX );
			if( tmpV3.Normalize() < Double.Epsilon ) {
				tmpV3 = CyMath.Vector3.CrossProduct( tool.ReferencePlane.Normal, CyMath.Vector3.unitY );
				if( tmpV3.Normalize() < Double.Epsilon ) return;
			}

			CyMath.Vector3 workPoint2 = workPoint1 + tmpV3;

			DrawLine3D( workPoint1, workPoint2, null, true, false, true, 1 );
		}

		private void DrawModeHorizontalPlane( IViewMapGeo viewMap, CyMath.Vector3 point, GuideTool3D tool ) {
			DrawCrosswire3D( point, null );
			if( tool.ReferencePlane == null ) return;

			CyMath.Vector3 workPoint1 = GetIntersect3D( viewMap, point, tool );
			if( workPoint1 == null ) return;

			// Same fallback scheme with Z first. Normal (1,0,0) gives (0,-1,0). Normal (0,0,1)
			// crossed with Z is zero, so X is used and gives (0,1,0).
			CyMath.Vector3 tmpV3 = CyMath.Vector3.CrossProduct( tool.ReferencePlane.Normal, CyMath.Vector3.unitZ );
			if( tmpV3.Normalize() < Double.Epsilon ) {
				tmpV3 = CyMath.Vector3.CrossProduct( tool.ReferencePlane.Normal, CyMath.Vector3.unitX );
				if( tmpV3.Normalize() < Double.Epsilon ) return;
			}

			CyMath.Vector3 workPoint2 = workPoint1 + tmpV3;

			DrawLine3D( workPoint1, workPoint2, null, true, false, true, 1 );
		}
		#endregion Private functions
	}
}
