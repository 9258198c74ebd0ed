/*
 * Represents a sheet cladding area on a roof. It builds a vertical prism over the roof surface's
 * plan outline, with the surface's holes cut out. From a crease's current sheet profile, it also
 * generates a row of trapezoidal, corrugated or standing seam sheet elements across the surface.
 * RoofSurface falls back to the parent roof surface when none is set, and both
 * ConstructSolidGeometry and CreateSheetProfileElements read it. CreateSheetProfileElements first
 * calls LoadProperties, which picks base properties and a material index by profile type. It then
 * calls PrepareSurface to move the surface into crease coordinates, and CreateSheetProfileElement
 * once per sheet strip.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using Brivelin.CyNcStruct.Lib3D;

using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.IxreTia;
using Brivelin.PrilaZo;

namespace FenviVan.MelvaTix.Elements.Roof.Cladding
{
	[Serializable]
	public class SheetCladdingAreaElement : BaseRoofSurface, IAECTreeElement
	{
		/// <summary>
		/// Prism solid built by ConstructSolidGeometry. It is null before that runs, when the
		/// surface is missing or degenerate, and after construction throws.
		/// </summary>
		private Solid difSol ;
		public Solid DiffSolid
		{
			get {
				return difSol ;
			}
		}


		public SheetCladdingAreaElement ( Document doc, SheetCladdingAreaProperties props, CyRoofSurface surPoly )
		: base ( doc, props, surPoly )
		{}

		public SheetCladdingAreaElement ( SheetCladdingAreaElement src )
		: base ( src )
		{}

		public SheetCladdingAreaElement ( SerializationInfo info, StreamingContext context )
		: base ( info, context )
		{}

		public override void GetObjectData ( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
		{
			base.GetObjectData ( info, context );
		}

		/// <summary>
		/// Only the GUID is renewed here, while CloneUndo instead goes through CloneWithChildren.
		/// </summary>
		public override object Clone ()
		{
			SheetCladdingAreaElement result = new SheetCladdingAreaElement ( this ) ;
			result.objectGuid = Guid.NewGuid () ;
			return result ;
		}

		public override object CloneUndo()
		{
			SheetCladdingAreaElement result = CloneWithChildren ( null, true, null, true ) as SheetCladdingAreaElement ;
			return result ;
		}

		/// <summary>
		/// Die PolySurface der die Aussenflaeche des Daches beschreibt.
		/// </summary>
		public override Brivelin.CyRoof.CyRoofSurface RoofSurface {
			get {
				// The surface is taken lazily from a parent BaseRoofSurface and cached. It stays
				// null without such a parent, and each later read retries the lookup.
				if ( mCyRoofSurface == null ) {
					BaseRoofSurface parent = base.Parent as BaseRoofSurface ;
					if ( parent != null ) {
						mCyRoofSurface = parent.RoofSurface ;
					}
				}
				return mCyRoofSurface ;
			}
			set {
				mCyRoofSurface = value ;
			}
		}

		// Konstruiert zu der Dachaussenflaechen, eine Hilfs
		// AECSolid, welches in Z-Richtung ueber skaliert wird.
		// Wichtig ist dabei, dass die Projektion der Dachaussenflaeche
		// gleich deren Grundriss ist.

		public override void ConstructSolidGeometry ()
		{
			try {
				// Reset first, so that an early return or a failure never leaves the solid of an
				// earlier run in place.
				difSol = null ;

				// creating solid geometry

				if ( RoofSurface != null ) {
					BBox3 box = RoofSurface.GetBBox () ;
					double minZ = box.min.z ;
					double maxZ = box.max.z ;

					// Widens the Z range by 10 on each side so the prism encloses the whole
					// surface. Example: a surface spanning z 2 to 5 gives a prism from z -8 to 15.
					minZ -= 10.0 ;
					maxZ += 10.0 ;

					Poly3 polyAct = new Poly3 () ;
					// Putting every point at minZ gives the plan outline, so the prism's
					// cross-section equals the surface's footprint.
					foreach ( Vector3 p in RoofSurface.Points ) {
						polyAct.Points.Add ( new Vector3 ( p.x, p.y, minZ ) ) ;
					}
					polyAct.RemoveUnnecessaryPoints () ;

					// Fewer than three points left after cleanup means there is no area, so difSol
					// stays null.
					if ( polyAct.Points.Count < 3 ) {
						return ;
					}

					difSol = new Solid () ;
					difSol.Sweep ( polyAct, new Vector3 ( 0.0, 0.0, maxZ - minZ ) ) ;
					// collect the holes of the surface and subtract the holes from the solid
					if ( RoofSurface.Holes != null ) {
						// Hole prisms reach one unit further down and up than the outer prism, so
						// each hole passes through both of its end faces.
						minZ -= 1.0 ;
						maxZ += 1.0 ;

						// construct the poly 3 of the hole
						foreach ( Poly3 holePoly in RoofSurface.Holes ) {
							Poly3 polyHole = new Poly3 () ;
							foreach ( Vector3 p in holePoly.Points ) {
								polyHole.Points.Add ( new Vector3 ( p.x, p.y, minZ ) ) ;
							}
							polyHole.RemoveUnnecessaryPoints () ;
							// A degenerate hole is skipped rather than ending the whole
							// construction.
							if ( polyHole.Points.Count < 3 ) {
								continue ;
							}

							// construct a solid with the poly 3
							Solid holeSol = new Solid () ;
							holeSol.Sweep ( polyHole, new Vector3 ( 0.0, 0.0, maxZ - minZ ) ) ;
							// subtract the solid of the hole from the difference solid of the surface
							difSol = Solid.Difference ( difSol, holeSol ) ;
						}
					}
				}
			}
			catch {
				// Any exception leaves no solid at all rather than a partly subtracted one.
				difSol = null ;
			}
		}


		/// <summary>
		/// Builds a surface from src through AECRoofSurface.SurfacePolyCloneFrom with the matrix
		/// (translation up to the roof shape's level Z) * globalTransformation. It tags the result
		/// with this element. A null src gives null.
		/// </summary>
		internal CyRoofSurface PrepareSurface ( BaseRoofShape roofShape, CyRoofSurface src, Matrix34 globalTransformation )
		{
			CyRoofSurface globalSurface = null ;
			if ( src == null ) {
				return null ;
			}

			Matrix34 cropToRoof = Matrix34.Translation ( 0, 0, roofShape.GetLevelZ () ) ;
			cropToRoof = cropToRoof * globalTransformation ;

			globalSurface = AECRoofSurface.SurfacePolyCloneFrom ( src, cropToRoof ) ;
			globalSurface.Tag = this ;

			return globalSurface ;
		}

		/// <summary>
		/// The element class is chosen by the exact runtime type of sheetProf, so subclasses do not
		/// match, and creaseProps is cast to that class's properties type. Any other profile type
		/// yields null, which the caller skips.
		/// </summary>
		private SheetBaseElement CreateSheetProfileElement ( Document doc, Matrix34 m34, double sylinderHeight, BaseNcBeamProperties creaseProps, Poly2 crossPoly, ISheetProfileData sheetProf )
		{
			SheetBaseElement trapezoidale = null ;

			if ( sheetProf.GetType () == typeof ( TrapezProfileData ) ) {
				trapezoidale = new TrapezoidaleElement ( doc, m34, sylinderHeight, creaseProps as TrapezoidaleProperties, crossPoly ) ;
			}
			else if ( sheetProf.GetType () == typeof ( CorrugatedSheetCladdingData ) ) {
				trapezoidale = new CorrugatedSheetElement ( doc, m34, sylinderHeight, creaseProps as CorrugatedProperties, crossPoly ) ;
			}
			else if ( sheetProf.GetType () == typeof ( StandingSeamData ) ) {
				trapezoidale = new StandingSeamElement ( doc, m34, sylinderHeight, creaseProps as StandingSeamProperties, crossPoly ) ;
			}
			return trapezoidale ;
		}

		/// <summary>
		/// Returns the base properties registered for the profile's element type with subtype 0, or
		/// a new default set when none is found. It sets materialIndex to the roof shape material
		/// slot that CreateSheetProfileElements copies from. A null or unknown profile returns null
		/// and leaves materialIndex unchanged.
		/// </summary>
		private BaseNcBeamProperties LoadProperties ( ISheetProfileData src, ref int materialIndex )
		{
			if ( src == null ) {
				return null ;
			}

			if ( src.GetType () == typeof ( TrapezProfileData ) ) {
				// 0 = trapezoidal roof sheets
				BaseNcBeamProperties creaseProps = null ;
				if ( creaseProps == null )
					creaseProps = ( TrapezoidaleProperties ) Brivelin.CyCore.Application.BaseProps.FindBaseProperties ( typeof ( TrapezoidaleElement ), 0, typeof ( TrapezoidaleProperties ) ) ;
				if ( creaseProps == null ) {
					creaseProps = new TrapezoidaleProperties ( typeof ( TrapezoidaleElement ), true ) ;
				}
				materialIndex = 13 ;

				return creaseProps ;
			}
			else if ( src.GetType () == typeof ( CorrugatedSheetCladdingData ) ) {
				// 1 = corrugated sheet
				BaseNcBeamProperties creaseProps = null ;
				if ( creaseProps == null )
					creaseProps = ( CorrugatedProperties ) Brivelin.CyCore.Application.BaseProps.FindBaseProperties ( typeof ( CorrugatedSheetElement ), 0, typeof ( CorrugatedProperties ) ) ;
				if ( creaseProps == null ) {
					creaseProps = new CorrugatedProperties ( typeof ( CorrugatedSheetElement ), true ) ;
				}
				materialIndex = 14 ;

				return creaseProps ;
			}
			else if ( src.GetType () == typeof ( StandingSeamData ) ) {
				// 2 = standing seam
				BaseNcBeamProperties creaseProps = null ;
				if ( creaseProps == null )
					creaseProps = ( StandingSeamProperties ) Brivelin.CyCore.Application.BaseProps.FindBaseProperties ( typeof ( StandingSeamElement ), 0, typeof ( StandingSeamProperties ) ) ;
				if ( creaseProps == null ) {
					creaseProps = new StandingSeamProperties ( typeof ( StandingSeamElement ), true ) ;
				}

				materialIndex = 15 ;

				return creaseProps ;
			}
			return null ;
		}

		/// <summary>
		/// Lays sheets side by side in crease coordinates as strips of width ElementWidth, centred
		/// on the X middle of the surface's bounding box, each running the box's full Y depth. It
		/// returns an empty list when there is no roof shape, the profile is unknown, the
		/// cross-section has fewer than three points, or anything throws.
		/// </summary>
		public BaseObjectCollList CreateSheetProfileElements ( BaseRoofCrease creaseEle )
		{
			try {
				Matrix34 creaseToGlobal = creaseEle . globalMatrix ;
				Matrix34 globalToCrease = creaseEle . inverseGlobalMatrix ;

				BaseObjectCollList result = new BaseObjectCollList () ;
				BaseRoofShape roofShape = creaseEle . FindParent ( typeof ( BaseRoofShape ) ) as BaseRoofShape ;
				if ( roofShape == null ) {
					return new BaseObjectCollList () ;
				}

				int materialIndex = 1 ;

				// collect the properties of the element to be constructed
				BaseNcBeamProperties props = LoadProperties ( creaseEle.CreaseProperties.Data.CurrentSheetProfileData, ref materialIndex ) ;

				if ( props == null ) {
					return new BaseObjectCollList () ;
				}

				// Computes the matrices directly when the crease has not provided them.
				if ( creaseToGlobal == null || globalToCrease == null ) {
					creaseToGlobal = creaseEle . GetGlobalMatrix () ;
					globalToCrease = Matrix34.Invert ( creaseToGlobal ) ;
				}

				// collect parameters for creating the element
				ISheetProfileData sheetProf = creaseEle . CreaseProperties . Data . CurrentSheetProfileData ;

				// The profile's element width serves both as the spacing between strips and as
				// each element's width.
				double sylinderHeight = sheetProf . ElementWidth ;
				Poly2 crossPoly = sheetProf . CreateCrossSectionPoly () ;

				if ( crossPoly.PointCount < 3 ) {
					return result ;
				}

				// prepare a global surface, rotated to the 0 - level of the roof
				CyRoofSurface globalVisibleSurface = PrepareSurface ( roofShape, RoofSurface, globalToCrease ) ;

				// apply a rotation matrix to align the sheets with the first crease - section
				// the sheet moves along: (refSheete + k*width) where k * length covers the
				// complete area of the roof surface

				BBox3 surfaceBoundingBox = globalVisibleSurface . GetBBox () ;

				Vector3 gravity = new Vector3 ( surfaceBoundingBox.min . x + 0.5 * surfaceBoundingBox . Width, 0, 0 ) ;

				// indexE counts the strips on each side of the central one. Example: box width 10
				// and element width 1 give indexE = (int)(0.5*9/1) = 4, first centre mid-4 = min+1
				// and first edge min+0.5. That edge is more than 0.002 inside min, so indexE
				// becomes 5, the first centre moves to min+0, and 11 strips cover min-0.5 to
				// min+10.5.
				int indexE = ( int ) ( 0.5 * ( surfaceBoundingBox.Width - sylinderHeight ) / sylinderHeight ) ;
				double x_firstAct = gravity.x - indexE * sylinderHeight ;
				double x_firstCorner = x_firstAct - 0.5 * sylinderHeight ;
				if ( x_firstCorner > surfaceBoundingBox.min . x + 0.002 ) {
					indexE ++ ;
					x_firstAct -= sylinderHeight ;
				}
				// The layout is symmetric, with indexE strips on each side plus the central one.
				int numberSheets = indexE + indexE + 1 ; // max anzahl

				// 2 = create rays on the whole width of the roof surface

				RayXYZArray rays = new RayXYZArray () ;

				double xAct = x_firstAct ;
				for ( int i = 0 ; i < numberSheets ; i ++ ) {
					// Each ray starts at its strip's X on the box's minimum Y and spans the box's
					// Depth along Y.
					rays . Add ( new RayXYZ ( xAct, surfaceBoundingBox.min . y, 0.0, 0.0, surfaceBoundingBox.Depth, 0.0 ) ) ;
					xAct += sylinderHeight ;
				}

				// All rays share one height: the Z of the first surface point plus half the ledge
				// height.
				double zValue = globalVisibleSurface.Points[0].z + 0.5 * sheetProf.LedgeHeight ;
				// 3 = calculate all section lines to create the sheets
				if ( rays != null ) {
					foreach ( RayXYZ ray in rays.Rays ) {
						ray . Org . z = zValue ;

						// 3 . 1 =  calculate global points of the section lines
						Vector3 globOrg = creaseToGlobal . MultPoint ( ray.Org ) ;
						Vector3 globEnd = creaseToGlobal . MultPoint ( ray.End ) ;

						// 3 . 2 = calculate a global matrix for the element
						Matrix34 cmSheet = Matrix34.FromTwoPoints ( globOrg, globEnd ) ;

						// 3 . 3 = create element and add it to the data object
						BaseNcBeamProperties prop_clone = props . Clone () as BaseNcBeamProperties ;
						prop_clone . Width = sylinderHeight ;
						prop_clone . Height = sheetProf . LedgeHeight ;

						if ( roofShape != null ) {
							try {
								// Copies the roof shape's material at materialIndex into the
								// sheet's first material. Any failure, such as a missing slot or
								// shape properties that are not AECProperties, is ignored and the
								// sheet keeps its own material.
								AECMaterial mat = prop_clone . Materials [ 0 ] as Brivelin . CyAEC . Materials . AECMaterial ;
								mat . CopyValuesFrom ( ( ( roofShape . ShapeProps ) as Brivelin . CyAEC . Elements . AECProperties ) . Materials [ materialIndex ] as Brivelin . CyAEC . Materials . AECMaterial ) ;
							}
							catch {
							}
						}

						SheetBaseElement trapEle = CreateSheetProfileElement ( creaseEle.Document, cmSheet, globOrg.GetDistanceTo ( globEnd ), prop_clone, crossPoly, sheetProf ) ;
						// A null result from an unmatched profile type is simply not added.
						if ( trapEle != null ) {
							result . Add ( trapEle ) ;
						}
					}
				}

				return result ;
			}
			catch {
				return new BaseObjectCollList () ;
			}
		}
	}
}
