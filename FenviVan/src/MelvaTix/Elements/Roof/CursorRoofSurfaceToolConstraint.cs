/*
 * Cursor for moving an element within its roof surface. On construction it finds the element's
 * parent BaseRoofSurface and stores that surface's outer edges as lines. For a non-curved surface
 * it also stores the matrices between the surface plane and global space. Draw3D clears the
 * visualization object's lines and measures and redraws the edges as white lines that stay on top.
 * Failures during setup or drawing are swallowed, so the base cursor drawing still appears.
 */
using System;
using System.Drawing;
using Microsoft.Win32;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyNcStruct.Lib3D;


namespace FenviVan.MelvaTix.Elements.Roof
{
	public class CursorRoofSurfaceToolConstraint : CursorBaseObject
	{
		private BaseRoofSurface roofSurface ;
		/// <summary>
		/// Set only for surfaces that are not curved. Otherwise both matrices stay null, which
		/// DrawWidth checks before using them.
		/// </summary>
		private Matrix34 roofToGlobal ;
		private Matrix34 globalToRoof ;

		/// <summary>
		/// Outer boundary edges of the surface, excluding holes, filled once by the constructor.
		/// </summary>
		private Line3List alEdges = new Line3List () ;

		public CursorRoofSurfaceToolConstraint ( Tool tool, BaseObject baseObject, Vector3 refPoint )
		: base ( tool, baseObject, refPoint )
		{
			// Any error here is ignored. The cursor then works with whatever was gathered,
			// possibly no edges and no matrices.
			try {
				AECElement ele = baseObject as AECElement ;
				if ( ele != null ) {
					roofSurface = ele.FindParent ( typeof ( BaseRoofSurface ) ) as BaseRoofSurface ;
					if ( roofSurface != null ) {
						// edit only the edges of the surface, not the holes
						RayXYZArray rays = roofSurface.RoofSurface.GetEdges ( true ) ;
						if ( rays != null ) {
							foreach ( RayXYZ ray in rays.Rays) {
								alEdges.Add ( new Line3 ( ray.Org, ray.End )) ;
							}
						}

						// wenn man einen neuen Punkt festlegen will, so darf man nicht in die 3D - Szene
						// selbst picken, die angezeigten Punkte liegen nicht in der Horizontalen - Ebene
						// der Poly3 - Revolution und Fehler werden verursacht
						if ( !roofSurface . RoofSurface . IsCurved ) {
							Plane plane = roofSurface . RoofSurface. GetPolygonPlane () ;
							// The plane's inverse matrix serves as the roof-to-global transform,
							// and inverting it again gives the opposite direction.
							roofToGlobal = plane.CreateInverseMatrix ().GetMatrix34 () ;
							globalToRoof = Matrix34 . Invert ( roofToGlobal ) ;
						}
					}
				}
			}
			catch {
			}
		}

		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			base.Draw(graphics, viewMap, point);
		}

		
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			base . Draw3D ( viewMap, point ) ;

			// Clearing first keeps lines and measures from earlier redraws from piling up.
			if ( visuObject != null ) {
				visuObject.Lines3D.Clear () ;
				visuObject.Measures.Clear () ;

				// 1 = show the edges of the parent surface
				DrawEdges ( viewMap, point ) ;

				// 2 = show the width of the tool
				DrawWidth ( viewMap, point, 0.1 ) ;
			}
		}

		private void DrawEdges ( IViewMapGeo viewMap, Vector3 point )
		{
			try {
				Color4 color = new Color4 ( Color.White ) ;
				// Edges are held in global coordinates. Subtracting the visualization node's
				// origin makes them relative to that node, which is the node the lines are
				// attached to.
				Vector3 visuOff = visuObject.TransformControl.GetTransform ().Matrix.Origin ;

				foreach(Line3 act in alEdges) {
					ColoredLine3 colLine = new ColoredLine3 () ;
					colLine.Line.p1.CopyValuesFrom ( act.p1 ) ;
					colLine.Line.p2.CopyValuesFrom ( act.p2 ) ;

					colLine.Line.p1 -= visuOff ;
					colLine.Line.p2 -= visuOff ;

					colLine.Endless = false ;
					colLine.StayOnTop = true ;
					colLine.ParentNode = visuObject ;
					colLine.Width = 2 ;
					colLine.Color = color ;

					visuObject.Lines3D.Add ( colLine ) ;
				}
			}
			catch ( Exception ) {
			}
		}

		private void DrawWidth ( IViewMapGeo viewMap, Vector3 point, double swing )
		{
			try {
				if ( globalToRoof != null ) {
					ToolMove moveTool = tool as ToolMove ;
					if ( moveTool != null ) {
						roofToGlobal . MultNormalNotNormalize ( moveTool.Translation );
					}
				}
			}
			catch ( Exception ) {
			}
		}

		/// <summary>
		/// Adds up to two red dimensions, start to middle and middle to end, skipping any segment
		/// 0.001 long or shorter. Values are scaled by the presentation value of
		/// GlobalConfig.Units[1].
		/// </summary>
		private void DrawMeasures ( Vector3 start, Vector3 middle, Vector3 end )
		{
			Color4 color = new Color4 ( Color.Red ) ;
			if ( start.GetDistanceTo ( middle ) > 0.001 ) {
				Measurement3D measure = new Measurement3D () ;
				measure.TextHeight = 36 ;
				measure.Color = color ;
				measure.Node1 = visuObject ;
				measure.Node2 = visuObject ;
				measure.Label = "" ;
				measure.Factor = GlobalConfig.Units[1].GetPresentationValue(1) ;
				measure.Position1.CopyValuesFrom ( start ) ;
				measure.Position2.CopyValuesFrom ( middle ) ;
				visuObject.Measures.Add ( measure ) ;
			}
			if ( middle.GetDistanceTo ( end ) > 0.001 ) {
				Measurement3D measure = new Measurement3D () ;
				measure.TextHeight = 36 ;
				measure.Color = color ;
				measure.Node1 = visuObject ;
				measure.Node2 = visuObject ;
				measure.Label = "" ;
				measure.Factor = GlobalConfig.Units[1].GetPresentationValue(1) ;
				measure.Position1.CopyValuesFrom ( middle ) ;
				measure.Position2.CopyValuesFrom ( end ) ;
				visuObject.Measures.Add ( measure ) ;
			}
		}

	}
}
