/*
 * Builds the automatic timber structure of a roof element from its creases and surfaces.
 * CreateRoofStructure drives the run: it rebuilds sections, dormers and valley elements, then for
 * each crease lays tie beam areas along the rafter axes, coupling purlin areas and sheet cladding,
 * and finally cuts the rafters and inserts tie pieces. The other methods are steps of that run.
 * They share the roof held by the base class and the shape's IsFreeTimberWork flag, which the run
 * switches on and off and puts back in a finally block. A surface's tie area is rebuilt only when
 * every beam area already on it is auto-placed and not geometrically manual.
 */
using System;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyGUI;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;

using CyMath = Brivelin.CyMath;
using CyAEC = Brivelin.CyAEC;
using CyCore = Brivelin.CyCore;
using CyUtil = Brivelin.PrilaZo;

using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.BeamTools;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using FenviVan.MelvaTix.GeoTools;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
	/// Automatic variant of the roof statical structure, bound to one roof element for its whole
	/// life through the base constructor.
	/// </summary>
	public class RoofStructureAutomatic : RoofStaticalStructure
	{
		public RoofStructureAutomatic( AECRoofElement roof )
			 : base( roof )
		{
		}

		/// <summary>
		/// Gathers the rafter axes of every crease in the roof's subtree. Axes of non-verge creases
		/// come first and verge creases after, so the array is grouped by crease kind, not ordered
		/// by position.
		/// </summary>
		private RayXYZArray ComputeTieAxisArray()
		{
			CyCore.Collections.BaseObjectCollList rafterCrease = roof.FindChildren( typeof( BaseRoofCrease ), true );
			RoofCrease maxRoofCrease = roof.RoofProps.DefaultCrease;

			RayXYZArray arrTieAxe = new RayXYZArray();

			CyAEC.Elements.Roof.TemplateCollarBeam tmplTie = new CyAEC.Elements.Roof.TemplateCollarBeam();

			tmplTie.UpHeight = maxRoofCrease.CollarBeamHeightBE;
			tmplTie.Height = maxRoofCrease.GetWoodDimension( RoofComponentType.eCollarBeam, true );
			tmplTie.Width = maxRoofCrease.GetWoodDimension( RoofComponentType.eCollarBeam, false );


			foreach( BaseRoofCrease creaseRoof in rafterCrease )
			{
				if( !creaseRoof.CreaseProperties.Data.IsVerge )
				{
					RayXYZArray arrX = creaseRoof.RafterComputeAxisArray();

					arrTieAxe.AddRange( arrX );
				}
			}

			foreach( BaseRoofCrease creaseRoof in rafterCrease )
			{
				if( creaseRoof.CreaseProperties.Data.IsVerge )
				{
					RayXYZArray arrX = creaseRoof.RafterComputeAxisArray();
					arrTieAxe.AddRange( arrX );
				}
			}


			return arrTieAxe;
		}

		/// <summary>
		/// Builds one tie beam area on the roof surface held in poly's Tag and sets its divider
		/// from the given axes. The area's generated beams go through ComputeRafterRays, and each
		/// resulting ray is turned into a rafter created by the crease. The crease's RafterTie is
		/// emptied first and then holds the cut rays. Returns the area, or null after logging any
		/// exception.
		/// </summary>
		internal BaseBeamArea AddCreaseTiePieces( RayXYZArray arrX, BaseRoofCrease rafter, CyRoofSurface poly, int manuelFlags )
		{
			try
			{
				BaseRoofSurface shape = ( poly as CyRoofSurface ).Tag as BaseRoofSurface;

				rafter.RafterTie = new RayXYZArray();

				double tBorderLeft = rafter.CreaseProperties.Data.Rafter.Width;
				double tHeight = rafter.CreaseProperties.Data.Rafter.Height;

				// The extremes make the first Min/Max take the first value. With no rays or points
				// the bounds stay at 1e99 and -1e99.
				double tStart = 1e99;
				double tEnd = -1e99;

				BeamDivideProperties tieProps = null;

				// Divide type 0 takes the extent from the axis origins widened by half a rafter
				// width, e.g. axes at x 0 and 240 with width 8 give start -4 and end 244. Other
				// types take it from the surface polygon's points and use an invariable divider.
				if( roof.RoofProps.DefaultRafterDivideType == 0 )
				{
					foreach( RayXYZ ray in arrX.Rays )
					{
						tStart = Math.Min( tStart, ray.Org.x - 0.5 * tBorderLeft );
						tEnd = Math.Max( tEnd, ray.Org.x + 0.5 * tBorderLeft );
					}
					tieProps = new BeamDivideProperties( eDivideType.between_variable, typeof( BaseBeamArea ), 0 );
				}
				else
				{
					foreach( Vector3 point in poly.Points )
					{
						tStart = Math.Min( tStart, point.x - 0.5 * tBorderLeft );
						tEnd = Math.Max( tEnd, point.x + 0.5 * tBorderLeft );
					}

					tieProps = new BeamDivideProperties( eDivideType.between_invariable, typeof( BaseBeamArea ), 1 );
				}

				SetTieDivider( tieProps, arrX, manuelFlags, tBorderLeft, tHeight, tStart, tEnd );

				BaseBeamArea beamArea = new BaseBeamArea( roof.Document, tieProps, rafter.BeamAreaReference );

				shape.AddChildElement( beamArea, false );

				beamArea.ConstructSolidGeometry();
				beamArea.DivideProperties.Divider.mBeamHeightOrientation = ePlacePosHeightTyp.top;

				AECElementList tieBeams = beamArea.GetBeams();
				// The generated beams are collected only as input to ComputeRafterRays; the list
				// is then cleared and reused for the rafters created below.
				CyCore.Collections.BaseObjectCollList tied = new CyCore.Collections.BaseObjectCollList();
				foreach( IAECElement tieBeamX in tieBeams )
				{
					BaseObject tieBeam = (BaseObject)tieBeamX;
					tied.Add( tieBeam );
				}

				RayXYZArray couplingAxesChanged = new RayXYZArray();
				RayXYZArray beamArrTax = ComputeRafterRays( rafter, tied, null, null, couplingAxesChanged );

				tied.Clear();

				foreach( RayXYZ ray in beamArrTax.Rays )
				{
					// ComputeRafterRays leaves a RafterCutInfo in each ray's Tag. The new rafter
					// copies the properties and node of the info's parent beam, then the info is
					// pointed at the new rafter and its Bough so later steps see the created
					// element.
					RoofStatics.RafterCutInfo neoTie = ray.Tag as RoofStatics.RafterCutInfo;

					BaseNcBeamProperties tieProps0 = new BaseNcBeamProperties( neoTie.parentBeam.BeamProperties, neoTie.ncNode );
					BeamRafter baseTie = rafter.CreateRafter( roof.Document, tieProps0 );

					beamArea.AddChildElement( baseTie, false );

					tied.Add( baseTie );

					baseTie.ConstructSolidGeometry();

					neoTie.ncNode = baseTie.Bough;
					neoTie.parentBeam = baseTie;
				}
				rafter.RafterTie.AddRange( beamArrTax );

				// Trimmer joiners are added only when ComputeRafterRays reported changed coupling
				// axes.
				if( couplingAxesChanged != null && couplingAxesChanged.Count > 0 )
				{
					CyCore.Collections.BaseObjectCollList tieAxesCoupling = new CyCore.Collections.BaseObjectCollList();
					AddTrimmJoiners( rafter, couplingAxesChanged, tieAxesCoupling );
				}


				return beamArea;
			}
			catch( Exception ex )
			{
				Logging.Log( this, ex );
				return null;
			}
		}

		/// <summary>
		/// Fills prop's divider according to its concrete type: a variable divider gets a computed
		/// axis spacing, an invariable divider gets the gap of the middle axes. Both get the extent
		/// and a beam size whose width, left width and right width all equal keamLeft. The axes are
		/// expected to be ordered by x.
		/// </summary>
		private static void SetTieDivider( BeamDivideProperties prop, RayXYZArray axeX, int manuelFlags,
				double keamLeft, double beamHeight, double start, double end )
		{
			// Flags are ORed in, so manual status bits already set stay set.
			prop.ManuelStatus |= manuelFlags;

			ParamFieldDivider arrX = prop.Divider;

			//  first variabel divider:
			bool isIrregular = false;
			double aboutAxisMeasureBegin = 0.0;
			double aboutAxisMeasureEnd = 0.0;
			double axisMeasure = 0.0;
			ParamDivideVariable divideX1 = prop.Divider as ParamDivideVariable;

			if( divideX1 != null )
			{
				if( axeX.Count > 3 )
				{
					// Compares the first gap and the last gap with the second gap. Axes at x 0,
					// 50, 130, 210, 290 give begin 50, axis 80 and end 80, so they are irregular
					// and use border measures 50 and 80. With three or fewer axes the layout
					// counts as regular.
					aboutAxisMeasureBegin = axeX.Item( 1 ).Org.x - axeX.Item( 0 ).Org.x;
					axisMeasure = axeX.Item( 2 ).Org.x - axeX.Item( 1 ).Org.x;
					int y = axeX.Count - 1;
					aboutAxisMeasureEnd = axeX.Item( y ).Org.x - axeX.Item( y - 1 ).Org.x;

					isIrregular = ( Math.Abs( aboutAxisMeasureBegin - axisMeasure ) > 0.001 || Math.Abs( aboutAxisMeasureEnd - axisMeasure ) > 0.001 );
				}

				if( isIrregular )
				{
					divideX1.useBorderMeasures = true;
					divideX1.borderAxisMeasureBegin = aboutAxisMeasureBegin;
					divideX1.borderAxisMeasureEnd = aboutAxisMeasureEnd;

					divideX1.AxisMeasure = axisMeasure;

					divideX1.mStartPos = start;
					divideX1.mEndPos = end;

					divideX1.mBeamHeight = beamHeight;

					divideX1.mBeamWidth = divideX1.mBeamWidthLeft = divideX1.mBeamWidthRight = keamLeft;

					divideX1.mAngleZ = 0;
					divideX1.mCntSep = axeX.Count;
				}
				else
				{
					divideX1.useBorderMeasures = false;
					// The span between the outer edges, less one beam width, is split by the axis
					// count less one. With start -4, end 244, width 8 and 4 axes: (244 + 4 - 8) / 3 = 80.
					divideX1.AxisMeasure = ( end - start - keamLeft ) / ( axeX.Count - 1 );

					divideX1.mStartPos = start;
					divideX1.mEndPos = end;

					divideX1.mBeamHeight = beamHeight;

					divideX1.mBeamWidth = divideX1.mBeamWidthLeft = divideX1.mBeamWidthRight = keamLeft;

					divideX1.mAngleZ = 0;
					divideX1.mCntSep = axeX.Count;
				}
				// arrX is the same divider object as divideX1, read through its base type, so this
				// copies the spacing just set in either branch.
				divideX1.mAboutAxisMeasure = arrX.AxisMeasure;

				return;
			}


			// An invariable divider gets a separator count of -1. With more than three axes its
			// spacing is the gap at the middle: for 6 axes, middle is 3 and the gap is item 3
			// minus item 2. With fewer axes the spacing it already had is kept.
			ParamDivideInvariable divideX = prop.Divider as ParamDivideInvariable;

			if( divideX != null )
			{
				arrX.mStartPos = start;
				arrX.mEndPos = end;

				arrX.mBeamHeight = beamHeight;

				arrX.mBeamWidth = arrX.mBeamWidthLeft = arrX.mBeamWidthRight = keamLeft;

				arrX.mAngleZ = 0;
				arrX.mCntSep = -1;

				if( axeX.Count > 3 )
				{
					int middle = axeX.Count / 2;
					int middlePrev = middle - 1;

					aboutAxisMeasureBegin = axeX.Item( middle ).Org.x - axeX.Item( middlePrev ).Org.x;

					divideX.AxisMeasure = aboutAxisMeasureBegin;
				}
			}
		}

		/// <summary>
		/// Rebuilds the tie area of one crease surface. If any beam area on the surface is
		/// geometrically manual or lacks the roofAutoPlaced flag, the surface is left as it is, the
		/// crease's tie is cleared and null is returned. Otherwise all beam areas of the surface
		/// and the trimmer joints that the helper returns are removed before a new area is built,
		/// marked with flag 64.
		/// </summary>
		internal BaseBeamArea AddSlopingTieElements1( RayXYZArray arrX, RayXYZArray arrTax, BaseRoofCrease rafter, CyRoofSurface poly )
		{
			try
			{
				BaseRoofSurface shape = ( poly as CyRoofSurface ).Tag as BaseRoofSurface;
				CyCore.Collections.BaseObjectCollList beamAreaCollection = shape.FindChildren( typeof( BaseBeamArea ), false );

				int beamAreaCollectionCount = -1;
				foreach( IBaseObject obj in beamAreaCollection )
				{
					BaseBeamArea beamArea = (BaseBeamArea)obj;

					if( beamArea.DivideProperties.IsManuel( ComponentManuelFlags.geometrical ) || !beamArea.DivideProperties.IsManuel( ComponentManuelFlags.roofAutoPlaced ) )
					{
						beamAreaCollectionCount = beamAreaCollection.IndexOf( beamArea );
						break;
					}
				}
				if( beamAreaCollectionCount >= 0 )
				{
					rafter.ClearRafterTie();

					return null;
				}


				foreach( IBaseObject obj in beamAreaCollection )
				{
					AECElement actBeamArea = (AECElement)obj;
					shape.RemoveChildElement( actBeamArea, false );
				}
				beamAreaCollection.Clear();
				CyCore.Collections.BaseObjectCollList couplings = ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel( rafter, typeof( BeamTrimmerJoint ), true );

				foreach( IBaseObject obj in couplings )
				{
					BeamTrimmerJoint coupling = (BeamTrimmerJoint)obj;
					rafter.RemoveChildElement( coupling, false );
				}

				if( beamAreaCollection.Count < 1 )
				{
					// The area spans the crease's axes that reach into this surface, each once (an
					// axis that a hole cuts in two is clipped to two parts).
					RayXYZArray surfaceAxes = new RayXYZArray();
					foreach( RayXYZ axis in arrX.Rays )
					{
						foreach( RayXYZ part in arrTax.Rays )
						{
							// Axes match parts by x within 0.001. With axes at 0, 80 and 160 and a
							// hole clipping axis 80 into two parts, both parts sit at x 80 and the
							// break keeps axis 80 once.
							if( Math.Abs( part.Org.x - axis.Org.x ) < 0.001 )
							{
								surfaceAxes.Add( axis );
								break;
							}
						}
					}
					BaseBeamArea col = AddCreaseTiePieces( surfaceAxes, rafter, poly, 64 );

					return col;
				}

				return null;
			}
			catch( Exception ex )
			{
				Logging.Log( this, ex );
				return null;
			}
		}

		/// <summary>
		/// Lays the ties of one crease. A verge crease only has its tie cleared. Otherwise the
		/// projected axis field is clipped against each cross surface, and each surface with at
		/// least one axis part gets a tie area. Returns false only after a logged exception.
		/// </summary>
		internal bool AddCreaseTiePieces( BaseRoofCrease rafterCrease, RayXYZArray arrX )
		{
			try
			{
				rafterCrease.RafterTie = null;

				if( rafterCrease.CreaseProperties.Data.IsVerge )
				{
					rafterCrease.ClearRafterTie();
					return true;
				}

				RayXYZArray finalTax = ProjectBudAxis( rafterCrease, arrX );

				BaseRoofShape roofShape = roof as BaseRoofShape;
				if( roofShape != null )
				{
					// In hall construction the holes are dropped from a clone of the surface, so
					// axes are clipped by the outline alone and run through openings.
					if( roofShape.ShapeProps.IsHallConstruction == true )
					{
						foreach( Poly3 curPoly in rafterCrease.CrossSurfaces )
						{
							CyRoofSurface poly = (CyRoofSurface)curPoly;

							CyRoofSurface clonedHolesPoly = AECRoofSurface.SurfacePolyCloneFrom( poly, new Matrix34() );
							if( clonedHolesPoly.Holes != null ) { clonedHolesPoly.Holes.Clear(); }

							RayXYZArray arrTax = AxisClipping.ClippAxisList( finalTax, clonedHolesPoly );

							if( arrTax != null && arrTax.Count > 0 )
							{
								AddSlopingTieElements1( finalTax, arrTax, rafterCrease, clonedHolesPoly );
							}
						}
						return true;
					}
				}

				foreach( Poly3 curPoly in rafterCrease.CrossSurfaces )
				{
					CyRoofSurface poly = (CyRoofSurface)curPoly;

					RayXYZArray arrTax = AxisClipping.ClippAxisList( finalTax, poly );

					if( arrTax != null && arrTax.Count > 0 )
					{
						AddSlopingTieElements1( finalTax, arrTax, rafterCrease, poly );
					}
				}
				return true;
			}
			catch( Exception ex )
			{
				Logging.Log( this, ex );
				return false;
			}
		}

		/// <summary>
		/// Gathers the existing valley boards and angle valleys before the first construction pass,
		/// so elements created in that pass are never in the delete list. Pre-existing ones are
		/// removed unless the pass reported them in notCandidates. A second pass then builds from
		/// the angle arrays through ClearPointTag. Exceptions are logged and swallowed; progress
		/// may be null, as CreateRoofStructure passes.
		/// </summary>
		internal void UpdateValleyElements( CyProgressDialog progress )
		{
			try
			{
				CyCore.Collections.BaseObjectCollList valleyBoards = roof.FindChildren( typeof( BeamValleyBoard ), true );
				CyCore.Collections.BaseObjectCollList angleValleys = roof.FindChildren( typeof( BeamAngleValley ), true );

				CyCore.Collections.BaseObjectCollList deleteObjectCollList = new CyCore.Collections.BaseObjectCollList( valleyBoards );
				deleteObjectCollList.AddRange( angleValleys );

				CyCore.Collections.BaseObjectCollList notCandidates = new CyCore.Collections.BaseObjectCollList();
				RayXYZArray valleyBoardAnglesLeft = new RayXYZArray();
				RayXYZArray valleyBoardAnglesRight = new RayXYZArray();

				ConstructStaticConstruction( progress, notCandidates, valleyBoardAnglesLeft, valleyBoardAnglesRight );

				foreach( IBaseObject baseObject in deleteObjectCollList )
				{
					AECElement aecElement = (AECElement)baseObject;
					if( !notCandidates.Contains( aecElement ) )
					{
						roof.RemoveChildElement( aecElement, false );
					}
				}


				CyCore.Collections.BaseObjectCollList theBoards = new CyCore.Collections.BaseObjectCollList();
				ClearPointTag( valleyBoardAnglesLeft, valleyBoardAnglesRight, theBoards );

				ConstructStaticConstruction( progress, theBoards );
			}
			catch( System.Exception ex )
			{
				CyUtil.Logging.Log( this, ex );
			}
		}

		/// <summary>
		/// Replaces the cladding area on one roof surface. The area is built from the crease's
		/// first cladding surface. When the crease has more than one, that surface is removed from
		/// its list, so a call for the next roof surface takes the next one. Each sheet the area
		/// creates is added as its child, marked roofAutoPlaced and built.
		/// </summary>
		private SheetCladdingAreaElement AddMyCladding( BaseRoofCrease rafterCrease, ISheetProfileData sheetData, BaseRoofSurface shape )
		{
			try
			{
				CyCore.Collections.BaseObjectCollList cladded = shape.FindChildren( typeof( SheetCladdingAreaElement ), false );

				if( cladded.Count > 0 )
				{
					for( int j = 0; j < cladded.Count; j++ )
					{
						shape.RemoveChildElement( cladded[ j ] as AECElement, false );
					}
					cladded.Clear();
				}
				SheetCladdingAreaProperties tileProps = new SheetCladdingAreaProperties( typeof( SheetCladdingAreaElement ), 0 );
				SheetCladdingAreaElement neoTile = null;

				if( rafterCrease.CladdingSurfaces.Count < 1 )
				{
					return null;
				}
				if( rafterCrease.CladdingSurfaces.Count == 1 )
				{
					neoTile = new SheetCladdingAreaElement( rafterCrease.Document, tileProps, rafterCrease.CladdingSurfaces[ 0 ] as CyRoofSurface );
				}
				else
				{
					CyRoofSurface tileSurface = rafterCrease.CladdingSurfaces[ 0 ] as CyRoofSurface;
					neoTile = new SheetCladdingAreaElement( rafterCrease.Document, tileProps, tileSurface );
					rafterCrease.CladdingSurfaces.Remove( tileSurface );
				}
				neoTile.ConstructSolidGeometry();
				shape.AddChildElement( neoTile, false );

				CyCore.Collections.BaseObjectCollList tileList = neoTile.CreateSheetProfileElements( rafterCrease );

				if( tileList != null )
				{
					foreach( IBaseObject tile in tileList )
					{
						SheetBaseElement sheet = (SheetBaseElement)tile;

						neoTile.AddChildElement( sheet, false );

						sheet.SetManuel( ComponentManuelFlags.roofAutoPlaced );
						sheet.ConstructSolidGeometry();
					}
				}

				return null;
			}
			catch( Exception ex )
			{
				Logging.Log( this, ex );
				return null;
			}
		}

		/// <summary>
		/// Removes cladding from every crease when the shape's default crease has no sheet profile;
		/// otherwise updates each crease. Any exception yields false without logging.
		/// </summary>
		private bool AddCladders( CyCore.Collections.BaseObjectCollList creases )
		{
			try
			{
				RoofShapeProperties prop = ( roof as BaseRoofShape ).ShapeProps;

				Crease defCrease = prop.DefaultCrease as Crease;

				if( defCrease.CurrentSheetProfileData == null )
				{
					return RemoveCladders( creases );
				}

				foreach( IBaseObject crease in creases )
				{
					BaseRoofCrease rafterCrease = (BaseRoofCrease)crease;
					UpdateCladder( rafterCrease );
				}

				return false;
			}
			catch
			{
				return false;
			}
		}


		private bool RemoveCladders( CyCore.Collections.BaseObjectCollList creases )
		{
			foreach( IBaseObject crease in creases )
			{
				BaseRoofCrease rafterCrease = (BaseRoofCrease)crease;
				RemoveCladder( rafterCrease );
			}
			return false;
		}

		/// <summary>
		/// Finds cladding areas below the crease and detaches each from its own parent, because the
		/// areas hang under roof surfaces, not under the crease.
		/// </summary>
		private bool RemoveCladder( BaseRoofCrease rafterCrease )
		{
			//  Always remove from upper hierarchy level .... !
			try
			{
				CyCore.Collections.BaseObjectCollList cladded = rafterCrease.FindChildren( typeof( SheetCladdingAreaElement ), true, typeof( BaseDormerShape ) );
				foreach( IBaseObject tile in cladded )
				{
					AECElement child = (AECElement)tile;
					CyAEC.Elements.AECElement parent = child.Parent as CyAEC.Elements.AECElement;
					if( parent != null )
					{
						parent.RemoveChildElement( child, false );
					}
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Removes the crease's cladding for a verge crease, or when there is no parent roof,
		/// default crease or sheet profile. Otherwise it claddes each roof surface of the crease.
		/// The roof here is looked up from the crease's parents and hides the field of the same
		/// name.
		/// </summary>
		private bool UpdateCladder( BaseRoofCrease rafterCrease )
		{
			try
			{
				if( rafterCrease.CreaseProperties.Data.IsVerge )
				{
					return RemoveCladder( rafterCrease );
				}

				AECRoofElement roof = rafterCrease.FindParent( typeof( AECRoofElement ) ) as AECRoofElement;
				if( roof == null )
				{
					return RemoveCladder( rafterCrease );
				}

				Crease defCrease = roof.RoofProps.DefaultCrease as Crease;

				if( defCrease == null )
				{
					return RemoveCladder( rafterCrease );
				}

				ISheetProfileData sheetData = defCrease.CurrentSheetProfileData;

				if( sheetData == null )
				{
					return RemoveCladder( rafterCrease );
				}

				CyCore.Collections.BaseObjectCollList roofSurfaces = rafterCrease.FindRoofSurfaces( false );

				foreach( IBaseObject obj in roofSurfaces )
				{
					BaseRoofSurface shape = (BaseRoofSurface)obj;
					AddMyCladding( rafterCrease, sheetData, shape );
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Removes the surface's existing purlin areas, then builds a new one marked with flag 64.
		/// Returns null after logging any exception.
		/// </summary>
		internal BeamCouplingPurlinArea AddCouplingPurlinArea( BaseRoofCrease rafterCrease, CyRoofSurface poly, CyRoofSurface claddingSurface )
		{
			try
			{
				BaseRoofSurface shape = poly.Tag as BaseRoofSurface;
				CyCore.Collections.BaseObjectCollList purlinAreas = shape.FindChildren( typeof( BeamCouplingPurlinArea ), false );

				if( purlinAreas.Count > 0 )
				{
					for( int i = 0; i < purlinAreas.Count; i++ )
					{
						shape.RemoveChildElement( purlinAreas[ i ] as AECElement, false );
					}
					purlinAreas.Clear();
				}

				return AddCouplingPurlins( rafterCrease, poly, claddingSurface, 64 );
			}
			catch( Exception ex )
			{
				Logging.Log( this, ex );
				return null;
			}
		}

		/// <summary>
		/// Fills a variable divider for hall purlins, with positions measured along the slope from
		/// the eave. A pitch whose cosine is below 1e-05 leaves prop untouched, flags included.
		/// </summary>
		private static void SetPurlinDivider( BaseRoofCrease rafterCrease, BeamDivideProperties prop, int manuelFlags )
		{
			Crease crease = rafterCrease.CreaseProperties.Data;
			HallPurlins purlins = crease.HallPurlins;

			double cosPitch = CyMath.Util.Cos( crease.Pitch );
			if( CyMath.Util.Abs( cosPitch ) < 1e-05 )
			{
				return;
			}

			double purlinLength = purlins.FirstPurlinDistance + purlins.PurlinDistance * purlins.CntDivders + purlins.RidgePurlinDistance;

			prop.ManuelStatus |= manuelFlags;

			ParamDivideVariable divider = prop.Divider as ParamDivideVariable;

			if( purlins.TypVarValue == 2 )
			{
				divider.mBeamHeightOrientation = ePlacePosHeightTyp.top;
			}
			else
			{
				divider.mBeamHeightOrientation = ePlacePosHeightTyp.bottom;
			}

			divider.borderAxisMeasureBegin = 0.0;
			divider.borderAxisMeasureEnd = 0.0;
			divider.AxisMeasure = purlins.PurlinDistance;
			divider.mSuppHeight = purlins.RoofDistance;

			// Overhang 50 at pitch 60 degrees gives 100 along the slope. First distance 30 and
			// width 10 then give start -100 + 30 - 5 = -75. With distance 100, 3 dividers and
			// ridge distance 40, the length is 370 and the end is -100 + 370 - 40 + 5 = 235.
			double overhang = crease.Overhang / cosPitch;

			divider.mStartPos = -overhang + purlins.FirstPurlinDistance - 0.5 * purlins.PurlinWidth;
			divider.mEndPos = -overhang + purlinLength - purlins.RidgePurlinDistance + 0.5 * purlins.PurlinWidth;

			divider.mBeamHeight = purlins.PurlinHeight;

			divider.mBeamWidth = divider.mBeamWidthLeft = divider.mBeamWidthRight = purlins.PurlinWidth;

			divider.mAngleZ = 0;
			divider.mCntSep = -1;
			// The reference spacing is set 0.01 above the purlin spacing.
			divider.mAboutAxisMeasure = divider.AxisMeasure + 0.01;
			divider.mFixEnd = divider.mFixStart = true;
		}

		/// <summary>
		/// Builds the coupling purlin area on the surface in poly's Tag when the crease's hall
		/// purlins are enabled, and keeps the cladding surface on it. The divider must be variable,
		/// as SetPurlinDivider casts to that type. Beams generated by the area are added as its
		/// children. Returns null when purlins are disabled or no beams come back.
		/// </summary>
		internal BeamCouplingPurlinArea AddCouplingPurlins( BaseRoofCrease rafterCrease, CyRoofSurface poly, CyRoofSurface claddingSurface, int manuelFlags )
		{
			try
			{
				HallPurlins purlins = rafterCrease.CreaseProperties.Data.HallPurlins;
				if( !purlins.CreateHallPurlin )
				{
					return null;
				}

				BaseRoofSurface shape = poly.Tag as BaseRoofSurface;

				BeamDivideProperties purlinProps = new BeamDivideProperties( eDivideType.between_variable, typeof( BeamCouplingPurlinArea ), 0 );
				SetPurlinDivider( rafterCrease, purlinProps, manuelFlags );

				Matrix34 purlinMatrix = Matrix34.RotationZ( 0.0, -1.0 ) * rafterCrease.BeamAreaReference;

				BeamCouplingPurlinArea purlinArea = new BeamCouplingPurlinArea( roof.Document, purlinProps, purlinMatrix );
				purlinArea.CladdingSurface = claddingSurface;

				shape.AddChildElement( purlinArea, false );

				purlinArea.ConstructSolidGeometry();

				AECElementList purlinBeams = purlinArea.GetBeams();
				if( purlinBeams == null )
				{
					return null;
				}

				foreach( IAECElement beam in purlinBeams )
				{
					BeamCouplingPurlin purlin = (BeamCouplingPurlin)beam;
					purlinArea.AddChildElement( purlin, false );
				}

				return null;
			}
			catch( Exception ex )
			{
				Logging.Log( this, ex );
				return null;
			}
		}

		/// <summary>
		/// For a verge crease, removes purlin areas below it. Otherwise, when purlins are enabled,
		/// their layout is computed from the slope length: the largest y of the cross surface
		/// points, starting from 0, plus the overhang divided by the cosine of the pitch. Each
		/// cross surface is then paired with the cladding surface of the same index.
		/// </summary>
		private bool AddMyCoupingPurlins( BaseRoofCrease rafterCrease )
		{
			try
			{
				if( rafterCrease.CreaseProperties.Data.IsVerge )
				{
					CyCore.Collections.BaseObjectCollList purlinAreas = rafterCrease.FindChildren( typeof( BeamCouplingPurlinArea ), true, typeof( BaseDormerShape ) );
					for( int i = 0; i < purlinAreas.Count; i++ )
					{
						AECElement purlinArea = purlinAreas[ i ] as AECElement;
						if( purlinArea != null && purlinArea.Parent is AECElement )
						{
							purlinArea.Parent.RemoveChildElement( purlinArea, false );
						}
					}
					return true;
				}

				HallPurlins purlins = rafterCrease.CreaseProperties.Data.HallPurlins;
				if( purlins == null )
				{
					return true;
				}

				if( purlins.CreateHallPurlin )
				{
					double maxY = 0.0;
					foreach( Poly3 curPoly in rafterCrease.CrossSurfaces )
					{
						CyRoofSurface poly = (CyRoofSurface)curPoly;
						foreach( Vector3 point in poly.Points )
						{
							if( point.y > maxY )
							{
								maxY = point.y;
							}
						}
					}

					double rafterLength = maxY + rafterCrease.CreaseProperties.Data.Overhang / Math.Cos( rafterCrease.CreaseProperties.Data.Pitch );
					purlins.Compute( rafterLength );
				}

				foreach( Poly3 curPoly in rafterCrease.CrossSurfaces )
				{
					CyRoofSurface poly = (CyRoofSurface)curPoly;
					try
					{
						int index = rafterCrease.CrossSurfaces.IndexOf( poly );
						CyRoofSurface claddingSurface = rafterCrease.CladdingSurfaces[ index ] as CyRoofSurface;
						// The cladding surface is cloned into crease-local coordinates and given
						// the cross surface's Tag, so AddCouplingPurlinArea finds the roof
						// surface. A failure for one surface, e.g. a missing cladding surface at
						// that index, skips only that surface.
						CyRoofSurface purlinSurface = AECRoofSurface.SurfacePolyCloneFrom( claddingSurface, rafterCrease.inverseGlobalMatrix );
						purlinSurface.Tag = poly.Tag;

						AddCouplingPurlinArea( rafterCrease, purlinSurface, claddingSurface );
					}
					catch
					{
					}
				}
				return true;
			}
			catch( Exception ex )
			{
				Logging.Log( this, ex );
				return false;
			}
		}

		/// <summary>
		/// Runs the whole automatic build in order: sections and dormers, valleys, then ties and
		/// purlins (or per-crease geometry in free timber work), coupling purlins, cladding, rafter
		/// cuts and tie pieces. Exceptions are logged, and the free timber work flag read at entry
		/// is put back in every case.
		/// </summary>
		public void CreateRoofStructure()
		{
			// Later steps cast roof to BaseRoofShape, so other roof types are skipped.
			if( !( roof is BaseRoofShape ) ) { return; }

			// Read before the try so the finally block can restore it.
			bool dxxx = ( roof as BaseRoofShape ).ShapeProps.IsFreeTimberWork;

			try
			{
				RoofShapeProperties prop1 = ( roof as BaseRoofShape ).ShapeProps;

				// temporal ....
				prop1.IsFreeTimberWork = false;

				ResetEdgeComponents();

				CyCore.Collections.BaseObjectCollList roofSections = roof.FindChildren( typeof( BaseRoofSection ), false );

				foreach( IBaseObject iBaseObject in roofSections )
				{
					BaseRoofSection roofSection = (BaseRoofSection)iBaseObject;

					roofSection.ConstructSolidGeometry();
					CyCore.Collections.BaseObjectCollList dormers = roofSection.FindChildren( typeof( BaseDormerShape ), false );
					foreach( IBaseObject dormer in dormers )
					{
						BaseDormerShape dormerShape = (BaseDormerShape)dormer;

						// The flag is true only while each dormer is built; sections are built
						// with it false.
						prop1.IsFreeTimberWork = true;

						dormerShape.ConstructSolidGeometry();

						prop1.IsFreeTimberWork = false;
					}
				}

				CyCore.Collections.BaseObjectCollList creases = roof.FindChildren( typeof( BaseRoofCrease ), true );

				// Valley elements are rebuilt before any crease gets ties, purlins or cladding.
				UpdateValleyElements( null );

				if( dxxx == false )
				{
					// the purlins the sections ask for (inferior, common, ridge), on which the
					// rafters laid next are cut
					CreatePurlinStructure();
					ComputeTieAxisArray();

					foreach( IBaseObject obj in creases )
					{
						BaseRoofCrease rafterCrease = (BaseRoofCrease)obj;
						AddCreaseTiePieces( rafterCrease, rafterCrease.CreaseProperties.Data.RafterAxisField );
					}
				}
				else
				{
					// In free timber work each crease builds its own geometry with the flag set
					// true, instead of getting ties from its axis field.
					foreach( IBaseObject obj in creases )
					{
						BaseRoofCrease rafterCrease = (BaseRoofCrease)obj;

						( roof as BaseRoofShape ).ShapeProps.IsFreeTimberWork = true;

						rafterCrease.ConstructSolidGeometry();

						( roof as BaseRoofShape ).ShapeProps.IsFreeTimberWork = dxxx;
					}
				}

				foreach( IBaseObject obj in creases )
				{
					BaseRoofCrease rafterCrease = (BaseRoofCrease)obj;

					AddMyCoupingPurlins( rafterCrease );
				}

				AddCladders( creases );

				foreach( IBaseObject obj in creases )
				{
					BaseRoofCrease rafterCrease = (BaseRoofCrease)obj;

					// Rafters are cut only after ties, purlins and cladding exist. The crease of
					// the second roof layer (double roof), if there is one, is cut in the same pass.
					CutRafters( rafterCrease );

					BaseRoofCrease opCrease = rafterCrease.DoubleRoofCrease;
					if( opCrease != null )
					{
						CutRafters( opCrease );
					}
				}

				// Runs after all creases and their double-roof creases are cut.
				CheckTieElements();

				// Tie pieces come from the shape's computed axis array, inserted only when it is
				// non-null. In free timber work the shape inserts them itself, given this
				// structure.
				if( dxxx == false )
				{
					RayXYZArray vectors = ( roof as BaseRoofShape ).TiePiecesCreateAxisArray( null );
					if( vectors != null ) { ( roof as BaseRoofShape ).TiePiecesInsertIntoRoof( vectors ); }
				}
				else
				{
					( roof as BaseRoofShape ).InsertTiePieces( this );
				}
			}
			catch( Exception ex )
			{
				Logging.Log( this, ex );
			}
			finally
			{
				( roof as BaseRoofShape ).ShapeProps.IsFreeTimberWork = dxxx; // restore
			}
		}

	}
}
