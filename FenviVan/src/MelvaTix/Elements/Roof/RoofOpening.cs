/*
 * Roof opening element that sits under a roof crease, with a contour polygon in its
 * RoofOpeningProperties. ConstructSolidGeometry follows the crease matrix, maps the contour
 * through CalcVertialProjectionPolygon and extrudes the result 0.01 upward into a thin solid. The
 * 2D and 3D representations are skipped while no solid exists. The top view draws the contour plus
 * an offset outline, and the scene node is made transparent.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CySolid;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class RoofOpening : AECRoofPartialElement
	{
		// ********************** Construction, Serialization ***************************

		public RoofOpening ( Document doc, RoofOpeningProperties props )
			: base ( doc )
		{
			// The passed properties become the object's RoofOpeningProperties, which OpeningProps
			// later looks up.
			this.objectProps.Add ( props ) ;
		}

		public RoofOpening ( RoofOpening src )
			: base ( src )
		{ }

		public RoofOpening ( SerializationInfo info, StreamingContext context )
			: base ( info, context )
		{ }

		public override void GetObjectData ( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
		{
			base.GetObjectData ( info, context ) ;
		}

		// ***************************** Miscellaneous *********************************

		public override object Clone ()
		{
			RoofOpening result = new RoofOpening ( this ) ;
			result.objectGuid = Guid.NewGuid () ;
			return result ;
		}

		public override object CloneUndo ()
		{
			// Unlike Clone, no new GUID is assigned here.
			RoofOpening result = new RoofOpening ( this ) ;
			return result ;
		}

		// *********************************** Properties **********************************

		public override IList PreparePageDialog ( CyDialogPageArgs args )
		{
			args.PageDialog.Text = ResourceHelper.GetString ( "strRoofOpening" ) ;

			IList pages = AddDialogPages ( args ) ;

			// Turns off data, defaults and preview event handling on the page dialog for these
			// pages.
			args.PageDialog.DataEventHandling = PageEventHandlingType.None ;
			args.PageDialog.DefaultsEventHandling = PageEventHandlingType.None ;
			args.PageDialog.PreviewEventHandling = PageEventHandlingType.None ;
			return pages ;
		}

		/// <summary>
		/// For each point, Vector3.PiercingVertialWidthPlane is called with the matrix origin and
		/// the matrix's Z axis (not normalized); points with no crossing are dropped. Duplicates
		/// and unnecessary points are then removed. Any exception returns null.
		/// </summary>
		public Poly3 CalcVertialProjectionPolygon ( Poly3 poly, Matrix34 m34 )
		{
			try {
				Poly3 resultPoly = new Poly3 () ;

				Vector3 orientation = m34.MultNormalNotNormalize ( new Vector3 ( 0.0, 0.0, 1.0 ) ) ;

				foreach ( Vector3 pt in poly.Points ) {
					Vector3 crossed = Vector3 . PiercingVertialWidthPlane ( pt, m34 . Origin, orientation ) ;
					if ( crossed != null ) {
						resultPoly . Points . Add ( crossed ) ;
					}
				}

				resultPoly . RemoveDuplicates () ;
				resultPoly . RemoveUnnecessaryPoints () ;

				return resultPoly ;
			}
			catch {
				return null ;
			}
		}

		// ******************************* CreateSolidGeometry ********************************

		public override void ConstructSolidGeometry ()
		{
			try {
				// The old visualization and solids are discarded first, so a contour with fewer
				// than three points ends with no geometry rather than stale geometry.
				if ( visualizationObject != null ) {
					DisposeVisualizationObject ( false ) ; 
				}
				ClearSolidGeometry () ;

				RoofOpeningProperties props = OpeningProps ;

				if ( props.ConturPolygon.Points.Count > 2) {
					// Without a BaseRoofCrease ancestor, the next line throws and the error is
					// only logged.
					BaseRoofCrease creaseEle = FindParent ( typeof ( BaseRoofCrease ) ) as BaseRoofCrease ;
					Matrix34 creaseToGlobal = creaseEle . GetGlobalMatrix () ;
					if ( creaseToGlobal == null ) {
						return ;
					}
					// The element's own transformation is set to the crease's global matrix.
					Transformation.Matrix . CopyValuesFrom ( creaseToGlobal ) ;


					// project the main polygon to the XY - Plane
					Poly3 polygonProjected = CalcVertialProjectionPolygon ( props.ConturPolygon, creaseToGlobal ) ;

					// A 0.01 upward extrusion turns the projected outline into a thin plate.
					Vector3 extrude = new Vector3 ( 0.0, 0.0, 0.01 ) ;

					Solid extruded = new Solid () ;
					extruded . Sweep ( polygonProjected, extrude ) ;

					solids . Add ( extruded ) ;
				}
			}
			catch( Exception e ) {
				Logging.Log ( this, e.StackTrace, LoggingType.Error ) ;
			}
		}

		public override void InitDelegates ( Brivelin.CyAEC.Elements.TreeMutationReason reason )
		{
			if ( !BaseRoofShape.InitDelegatesWithRoofAsRoot ( true, this, reason ) ) {
				base.InitDelegates ( reason ) ;
			}
		}

		public override void Insert2DRep ( ViewMan2D viewMan )
		{
			try {
				// Nothing is drawn in 2D until ConstructSolidGeometry has produced a solid.
				if ( solids == null || solids . Count < 1 ) {
					return ;
				}
				if ( OpeningProps.ConturPolygon.PointCount < 1 ) {
					return ;
				}

				// Only the top view gets a 2D representation.
				if ( viewMan != null && viewMan is ViewManTopView ) {
					// Main polygon
					viewMan . InsertPoly3 ( this, OpeningProps.ConturPolygon, new LineProperties (), new Brivelin . CyGUI . Drawing . FillProperties (), V2DObjectBehaviorFlags.Mutable );

					LineProperties opeLineprop = new LineProperties () ;
					opeLineprop . Width = 0.5f ;
					opeLineprop . LineColor = System.Drawing.Color.DarkGray ;

					// additional opening lines to have a better visualisation
					try {
						Poly2 intenalPoly2 = new Poly2 ( OpeningProps.ConturPolygon ) ;
						// A second outline offset by -0.05 is drawn in thin dark grey. A failure
						// there is ignored and the main polygon stays drawn.
						intenalPoly2 . MoveEdgesParallel ( -0.05 ) ;
						viewMan . InsertPoly2 ( this, intenalPoly2, opeLineprop, new Brivelin . CyGUI.Drawing.FillProperties () , V2DObjectBehaviorFlags.Mutable ) ;
					}
					catch {

					}
				}
			}
			catch ( Exception e ) {
				Logging.Log ( this, e.StackTrace, LoggingType.Error ) ;
			}
		}

		public override void Insert3DRep ( ViewMan3D viewMan )
		{
			if ( solids == null || solids . Count < 1 ) {
				return ;
			}

			base . Insert3DRep ( viewMan ) ;
		}

		public override ISceneNode GetVisualizationObject ()
		{
			ISceneNode node = base.GetVisualizationObject () ;
			// Every node returned for this element is set transparent.
			node . Transparent = true ;
			return node ;
		}

		// ******************************** Misellaneous ***********************************

		public override bool IsMutableBy(Brivelin.CyCore.Modifications modification)
		{
			// falls eine Dachelement skaliert wird, so wird von der Basis aus alles
			// skaliert, also koennen die Deckelemente nicht skaliert werden (welches auch
			// nur ein Fehler verursachen wuerde)
			if (FlagSet.AnyFlagsSet(modification, Modifications.Move))
				return true;
			else
				return false;
		}
		public RoofOpeningProperties OpeningProps
		{
			get
			{
				// Null when no RoofOpeningProperties is among the object's properties.
				// ConstructSolidGeometry then throws and logs the error.
				return objectProps.GetTypedObject(typeof ( RoofOpeningProperties) ) as RoofOpeningProperties;
			}
		}
		
	}
}
