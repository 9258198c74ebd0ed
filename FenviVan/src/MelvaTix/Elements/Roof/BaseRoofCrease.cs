using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using System.Diagnostics;
using System.Security.Permissions;
#if !_OLDLIB
using System.Security;
#endif
using System.Text;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore;
using Brivelin.CySolid;
using Brivelin.CyRoof;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using FenviVan.MelvaTix.GeoTools;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// the construction element of a single roof crease,
	/// sets the beams, panels, tiles and all other components
	/// </summary>
	[Serializable]
	public partial class BaseRoofCrease : AECRoofPartialElement
	{
		/// <summary>
		/// create new base crease element and set crease properties
		/// </summary>
		/// <param name="doc">the document, where the element lives</param>
		/// <param name="props">the crease properties</param>
		public BaseRoofCrease( Document doc, RoofCreaseProperties props ) : base( doc )
		{
			objectProps.Add( props );
		}

		/// <summary>
		/// clone the object
		/// </summary>
		/// <param name="src">source object</param>
		public BaseRoofCrease( BaseRoofCrease src ) : base( src )
		{
		}

		/// <summary>
		/// deserialisation constructor
		/// </summary> 
		public BaseRoofCrease( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		/// <summary>
		/// reconstructs references after deserialisation
		/// </summary>
		public override void OnReconstructReferences()
		{
			try {
				base.OnReconstructReferences();
				ReconstructCreaseReferences( );
			} catch( Exception ex ) {
				Logging.Log( this, ex );
			}
		}

		/// <summary>
		/// reconstruct references in crease properties
		/// </summary>
		protected void ReconstructCreaseReferences()
		{
			try {
				// get section element
				BaseRoofSection section = Parent as BaseRoofSection;
				if (section == null)
					return;

				// get section properties
				IxreTia.Section sectionProps = section.SectionProperties.Data;

				// get crease properties
				IxreTia.Crease creaseProps = CreaseProperties.Data;
				creaseProps.ParentSection = (RoofSection)sectionProps;

                creaseProps.BaseObjectReference = ObjectGuid;

				creaseProps.OnReconstructReferences();
			} catch( Exception ex ) {
				Logging.Log( this, ex );
			}
		}

		/// <summary>
		/// create a deep copy of the crease element
		/// </summary>
		/// <returns>the clone</returns>
		public override object Clone()
		{
		    var res = new BaseRoofCrease( this );

			// generate new guid
		    res.objectGuid = Guid.NewGuid();

			return res;
		}

		/// <summary>
		/// clones this container for a undo/redo
		/// </summary>
        /// <returns>the cloned crease</returns>
		public override object CloneUndo()
		{
            return CloneWithChildren( null, true, null, true )
                as BaseRoofCrease;
		}

		/// <summary>
		/// adds a child element
		/// </summary>
		/// <param name="childElement">the child element</param>
		/// <param name="undoRedo">when true a undo redo must be created</param>
		/// <returns>the index of the element</returns>
		public override int AddChildElement( IAECElement childElement, bool undoRedo )
		{
			try {
                var dragg = childElement as BaseRoofDragg;
                if (dragg != null) {
					// initialise first lathing distance
                    dragg.DraggProps.FirstDistance = CreaseProperties.Data.Battens.FirstLathingDistance;
				}
            } catch(Exception ex) {
				Logging.Log( this, "AddChildElement", ex, LoggingType.Debug );
			}
			
			return base.AddChildElement( childElement, undoRedo );
		}
		
		internal RayXYZArray rafterRays;
		internal RayXYZArray purlinRays;
		internal Poly3List globalSurfaces = new Poly3List();
		internal Poly3List localSurfaces = new Poly3List();
		internal Poly3List claddingSurfaces = new Poly3List();
		internal Poly3List tempGlobalTopCladdingSurfaces = new Poly3List();
		
		private Matrix34 AlignPurlinMatrix( RayXYZ rayXYZ, RoofStatics.PurlinInfo rayData )
		{
            // get matrix from surface
            Matrix34 res = new Matrix34(rayData.matrix);
            var xAxis = res.MultNormalNotNormalize(new Vector3(1.0, 0.0, 0.0));
            var sdot = Vector3.DotProduct(Vector3.Normalize(rayXYZ.Dir), xAxis);
			if (sdot < 0.0) {
                rayXYZ.Org = rayXYZ.Org + rayXYZ.Dir;
                rayXYZ.Dir *= -1.0;
			}
            var lambda = Vector3.GetLambdaPlumb(res.Origin, res.MultPointX(1.0), rayXYZ.Org);
            res = Matrix34.Translation(lambda, 0.0, 0.0) * res;
			return res;
		}
		
		private bool RepositionPurlin( BeamPurlin bpurlin, Matrix34 transMat, RoofStatics.PurlinInfo rayData )
		{
            try
            {
                // set new beam properties but keep "manuel" axes
                var props = bpurlin.BeamProperties;

                props.Width = rayData.purlin.Size.x;
                props.Height = rayData.purlin.Size.y;
                props.Name = rayData.purlin.Name;
                var boughMat = bpurlin.Bough.Matrix;
                var lambda = Vector3.GetLambdaPlumb(transMat.Origin, transMat.MultPointX(1.0), boughMat.Origin);
                var newMat = Matrix34.Translation(lambda, 0.0, 0.0) * transMat;
                bpurlin.Bough.TransformCoordinates(true, newMat);
                bpurlin.ConstructSolidGeometry();
                return true;
            } catch (Exception e) {
                Logging.Log(this, e);
                return false;
            }
		}
		
		private FenviVan.MelvaTix.Elements.Beams.BeamPurlin CreateOrUpdatePurlin( RayXYZArray rays, int index, BaseObjectCollList purlins )
		{
            FenviVan.MelvaTix.Elements.Beams.BeamPurlin purlin = null;
            var rayXYZ = rays.Rays[index] as RayXYZ;
            var data = rayXYZ.Tag as RoofStatics.PurlinInfo;
            var parentMat = AlignPurlinMatrix( rayXYZ, data );
            AECMaterial mat = null;
            var roof = FindParent( typeof( AECRoofElement ) ) as AECRoofElement;
            if( roof != null ) {
				int matIndex = -1;
                switch( data.typ ) {
                	case 1: matIndex = 4; break;
                	case 2: matIndex = 0; break;
                	case 3: matIndex = 8; break;
                }
                if( matIndex >= 0 )
                    mat = roof.RoofProps.Materials[ matIndex ] as AECMaterial;
            }
			
            if( index < purlins.Count ) {
                purlin = purlins[ index ] as FenviVan.MelvaTix.Elements.Beams.BeamPurlin;
                if( purlin.IsManuel( ComponentManuelFlags.geometrical ) ) {
                    if( !RepositionPurlin( purlin, parentMat, data ) )
                        return null;
                } else {
                    // set new beam properties but keep "manuel" axes
                	var props = purlin.BeamProperties;
                    props.Width = data.purlin.Size.x;
                    props.Height = data.purlin.Size.y;
                    props.Name = data.purlin.Name;
                    purlin.CopyMaterialFrom( mat );
                    purlin.Bough.SetParaDouble( "LX", rayXYZ.Dir.Length );
                    purlin.Bough.Clients.Clear();
                    purlin.Bough.CNC_InitBeamEnds();
                    purlin.Bough.TransformCoordinates( true, parentMat );
                    purlin.ConstructSolidGeometry();
                    rayXYZ.Org.Tag = purlin.Bough;
                    data.nodeElementRef = purlin;
                }
            } else {
                // create a new beam and add this to tree
                var props = new BaseNcBeamProperties( typeof( BeamPurlin ),
				                       eNcBeamTypes.FreeTimber, true
				                     );
                props.Width = data.purlin.Size.x;
                props.Height = data.purlin.Size.y;
                props.Name = data.purlin.Name;
                purlin = new FenviVan.MelvaTix.Elements.Beams.BeamPurlin( Document, parentMat, rayXYZ.Dir.Length, props );
                purlin.CopyMaterialFrom( mat );
                purlin.ConstructSolidGeometry();
                rayXYZ.Org.Tag = purlin.Bough;
                data.nodeElementRef = purlin;

                AddChildElement( purlin, false );
            }
            return purlin;
		}

		private bool RaysTouch( RayXYZ first, RayXYZ second )
		{
			double tol = 1.0e-4;
			double len1 = 0.0;
			double len2 = 0.0;
			bool on1 = false;
			bool on2 = false;
			Vector3 intersectPos = null;
			if( RayXYZ.GetPlumbPoint( first, second.Org, tol, ref intersectPos, ref len1, ref on1 ) ) {
				if( on1 )
					return true;
				if( RayXYZ.GetPlumbPoint( first, second.End, tol, ref intersectPos, ref len2, ref on2 ) ) {
					if( on2 )
						return true;
				}
			}
			if( RayXYZ.GetPlumbPoint( second, first.Org, tol, ref intersectPos, ref len1, ref on1 ) ) {
				if( on1 )
					return true;
				if( RayXYZ.GetPlumbPoint( second, first.End, tol, ref intersectPos, ref len2, ref on2 ) ) {
					if( on2 )
						return true;
				}
			}
			return false;
		}

		private void BuildPurlinsOfType( int purlinType, string purlinName, int templateIndex, BaseObjectCollList existingPurlins, ref BaseObjectCollList result )
		{
			try {
				if (purlinRays == null)
					return;
				int foundTemplIndex = -1;
				BaseObjectCollList ps = new BaseObjectCollList();
				foreach( var bop in existingPurlins ) {
					var purlin = ( FenviVan.MelvaTix.Elements.Beams.BeamPurlin )bop;
					var nat = purlin.Bough.Attributes.Find( "Purlin" );
					if( (nat != null) && (string.Compare( purlinName, nat.mVal, true ) == 0)
					                  && (purlin.Bough.Attributes.GetValue( "TempIndex", ref foundTemplIndex )
					                && templateIndex == foundTemplIndex) )
                        ps.Add(purlin);
                }
                var px = new RayXYZArray();
                foreach( RayXYZ ray in purlinRays.Rays ) {
                    var s = ray.Tag as RoofStatics.PurlinInfo;
                    if( (s.typ == purlinType) && s.IsInsideSurface && (s.item == templateIndex) )
                        px.Add( ray );
                }
				if( ( ps.Count > 0 ) && (px.Rays.Count > ps.Count) ) {
					bool hasGeo = false;
					foreach( BaseObject be in ps ) {
						var fpurlin = ( FenviVan.MelvaTix.Elements.Beams.BeamPurlin )be;
					    if( !fpurlin.IsManuel( ComponentManuelFlags.geometrical ) ) continue;
					    hasGeo = true;
					    break;
					}
					if( hasGeo ) {
						var rays2 = new RayXYZArray();
						double len = 0.0;
						foreach( BaseObject be in ps ) {
						    var fpurlin = ( FenviVan.MelvaTix.Elements.Beams.BeamPurlin )be;
						    var mat = fpurlin.Bough.Matrix;
						    len = fpurlin.Bough.Parameter.FindDouble( "LX" );
						    var barR = new RayXYZ( false, mat.Origin, mat.MultNormalNotNormalize( Vector3.unitX * len ) );
						    foreach( RayXYZ ray in px.Rays ) {
						        if( !RaysTouch( barR, ray ) ) continue;
						        rays2.Add( ray );
						        break;
						    }		
						}
						px = rays2;
					}
				}
				var l = new BaseObjectCollList();
				for( int n = 0; n < px.Count; n++ ) {
					var stp = px.Item( n ).Tag as RoofStatics.PurlinInfo;
					if( n < ps.Count ) {
						var purlin = ps[ n ] as FenviVan.MelvaTix.Elements.Beams.BeamPurlin;
						if( purlin.IsManuel( ComponentManuelFlags.geometrical ) || purlin.IsManuel( ComponentManuelFlags.rotated ) ) {
							result.Add( purlin );
							l.Add( purlin );
							purlin.Bough.Attributes.Set( new NcAttribute( "Purlin", purlinName, false ) );
							purlin.Bough.Attributes.Set( new NcAttribute( "TempIndex", stp.item.ToString(), false ) );
							if( !purlin.IsManuel( ComponentManuelFlags.rotated ) ) {
								var stpTmp = px.Item( 0 ).Tag as RoofStatics.PurlinInfo;
								RepositionPurlin( purlin, AlignPurlinMatrix( px.Item( 0 ), stpTmp ), stpTmp );
							}  else {
								purlin.ConstructSolidGeometry();
							}
						} else {
							var purlino = CreateOrUpdatePurlin( px, n, ps );
							if( purlino != null ) {
								result.Add( purlino );
								l.Add( purlino );
								purlino.Bough.Attributes.Set( new NcAttribute( "Purlin", purlinName, false ) );
                                purlino.Bough.Attributes.Set( new NcAttribute( "TempIndex", stp.item.ToString(), false ) );
							}
						}
					} else {
						var purlino = CreateOrUpdatePurlin( px, n, ps );
						if( purlino != null ) {
							result.Add( purlino );
							l.Add( purlino );
							purlino.Bough.Attributes.Set( new NcAttribute( "Purlin", purlinName, false ) );
                            purlino.Bough.Attributes.Set( new NcAttribute( "TempIndex", stp.item.ToString(), false ) );
						}
					}
				}
				if( ( l.Count < ps.Count ) ) {
					for( int ib = l.Count; ib < ps.Count; ib++ ) {
						var purlin = ps[ ib ] as FenviVan.MelvaTix.Elements.Beams.BeamPurlin;
						if( purlin != null ) {
                            if (purlin.IsManuel(ComponentManuelFlags.geometrical) ||
                                purlin.IsManuel(ComponentManuelFlags.rotated)) {
                                var stpTmp = px.Item(0).Tag as RoofStatics.PurlinInfo;
                                var ok = false;
                                if (purlin.IsManuel(ComponentManuelFlags.rotated)) {
                                    ok = true;
                                    purlin.ConstructSolidGeometry();
                                } else {
                                    ok = this.RepositionPurlin( purlin, AlignPurlinMatrix( px.Item( 0 ), stpTmp ), stpTmp );
                                }
                                if( ok ) {
									purlin.Bough.Attributes.Set( new NcAttribute( "Purlin", purlinName, false ) );
                                    purlin.Bough.Attributes.Set( new NcAttribute( "TempIndex", stpTmp.item.ToString(), false ) );
									result.Add( purlin );
								}
                            } else {
                                this.RemoveChildElement( purlin, false );
                            }
                        }
					}
				}
			} catch( Exception ex ) {
				Logging.Log( this, ex );
			}
		}
		
		private void BuildBottomPurlins( BaseObjectCollList existingPurlins, ref BaseObjectCollList result )
		{
			this.BuildPurlinsOfType( 1, "TypInfPurlin", 0, existingPurlins, ref result );
		}
		
		private void BuildIntermediatePurlins( BaseObjectCollList existingPurlins, ref BaseObjectCollList result )
		{
			for( int n = 0; n < CreaseProperties.Data.Purlins.Count; n++ ) {
				this.BuildPurlinsOfType( 2, "TypPurlin", n, existingPurlins, ref result );
			}
		}
		
		private void BuildRidgePurlins( BaseObjectCollList existingPurlins, ref BaseObjectCollList result )
		{
			this.BuildPurlinsOfType( 3, "TypRidgePurlin", 0, existingPurlins, ref result );
		}
		
		internal void BuildPurlins()
		{
			try {
				if( purlinRays == null )
					return;
				var purlins2 = new BaseObjectCollList();
				var purlins = FindChildren( typeof( FenviVan.MelvaTix.Elements.Beams.BeamPurlin ), false );
				if( CreaseProperties.Data.IsVerge ) {
					foreach( BaseObject obj in purlins ) {
						RemoveChildElement( obj as AECElement, false );
					}
					return;
				}
				if( purlinRays.Count > 0 ) {
					purlins2.AddRange( purlins );
					if( !CreaseProperties.Data.IsVerge ) {
						var r = new BaseObjectCollList();
						var csd = FindParent( typeof( BaseRoofSection ) ) as BaseRoofSection;
						var referenceEdge = csd.SectionProperties.Data.ReferenceEdge;
						BuildBottomPurlins( purlins, ref r );
                        BuildIntermediatePurlins( purlins, ref r );
                        BuildRidgePurlins( purlins, ref r );
                        foreach( BaseObject obj in r ) {
							purlins2.Remove( obj );
						}
					}
					if( purlins2.Count > 0 ) {
						foreach( BaseObject obj in purlins2 ) {
							RemoveChildElement( obj as AECElement, false );
						}
					}
				} else {
					foreach( BaseObject bop in purlins ) {
						var purlin = (FenviVan.MelvaTix.Elements.Beams.BeamPurlin)bop;
						if( !purlin.IsManuel( ComponentManuelFlags.geometrical ) )
							RemoveChildElement( purlin, false );
					}
				}
			} catch( Exception ex ) {
				Logging.Log( this, ex );
			}
		}

		internal void ClearRoofWindows()
		{
			try {
				var list = CreaseProperties.Data.RoofWindowList;
				if( list != null ) {
					list.Clear();
				}
			} catch( Exception ex ) {
				Logging.Log( this, ex );
			}
		}
		
		internal void ClearRoofPanels()
		{
			try {
				var panels = CreaseProperties.Data.RoofPanels;
				if( panels != null ) {
					panels.Clear();
				}
			} catch( Exception ex ) {
				Logging.Log( this, ex );
			}
		}

		private bool RemoveRedundantEdges( CyRoofSurface poly )
		{
			try {
				var ePoints = new List<CyRoofEdge>();
				for( int i = 0; i < poly.PointCount; i++ ) {
					var ed1 = poly.Points[ i ] as CyRoofEdge;
					for( int j = i + 1; j < poly.PointCount; j++ ) {
						var ed2 = poly.Points[ j ] as CyRoofEdge;
						if( ed1.NearEqual( ed2, 1.0e-4 ) ) {
							ePoints.Add( ed1 );
							break;
						}
					}
					if( ePoints.IndexOf( ed1 ) < 0 ) {
						// test edgepoint is on line
						// get other points
						CyRoofEdge prev = null;
						if( i == 0 )
							prev = poly.Points[ poly.PointCount - 1 ] as CyRoofEdge;
						else
							prev = poly.Points[ i - 1 ] as CyRoofEdge;
						CyRoofEdge next = null;
						if( i == poly.PointCount - 1 )
							next = poly.Points[ 0 ] as CyRoofEdge;
						else
							next = poly.Points[ i + 1 ] as CyRoofEdge;
						if( ed1.OnLineSegment( prev, next ) )
							ePoints.Add( ed1 );
					}
				}
				foreach( CyRoofEdge e in ePoints ) {
					poly.Points.Remove( e );
				}
				return true;
			} catch( Exception ex ) {
				Logging.Log( this, ex );
				return false;
			}
		}
		
		#region struktur

        internal virtual void BuildRoofSurfaces()
        {
            BuildRoofSurfaces(typeof(BaseRoofSurface));
        }
        internal virtual BaseRoofSurface CreateRoofSurfaceElement( CyRoofSurface roofSurface ) {
            return new BaseRoofSurface( Document, new RoofSurfaceProperties( typeof( BaseRoofSurface ), 0 ), roofSurface );
        }
        internal virtual FenviVan.MelvaTix.Elements.Beams.BeamRafter CreateRafter( Document doc, Matrix34 matXY, double lenPurlin, BaseNcBeamProperties props ) {
            return new FenviVan.MelvaTix.Elements.Beams.BeamRafter( doc, matXY, lenPurlin, props );
        }
        internal virtual FenviVan.MelvaTix.Elements.Beams.BeamRafter CreateRafter( Document doc, BaseNcBeamProperties props ) {
            return new FenviVan.MelvaTix.Elements.Beams.BeamRafter( doc, props );
        }
        internal void BuildRoofSurfaces(Type managedType)
        {
            try {
                var res = ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel( this, managedType, false );
                int n = 0;
                if (CreaseProperties.Data.IsVerge) {
                    InsertRoofSurfacesOnVerge( res );
                    n = 1;
                } else {
                    var tempList = this.GetCreaseSurfaces();
                    if (tempList != null) {
                        for( int i = 0; i < tempList.Count; i++ ) {
                            if( i < res.Count ) {
                                var surface = res[ i ] as BaseRoofSurface;
                                surface.RoofSurface = tempList[ i ] as CyRoofSurface;
                                surface.ConstructSolidGeometry();
                            } else {
                                var surface = CreateRoofSurfaceElement( tempList[ i ] as CyRoofSurface );
                                AddChildElement( surface, false );
                                surface.ConstructSolidGeometry();
                            }
                        }
                    }
                    n = tempList.Count;
				}
                for( int j = n; j < res.Count; j++ ) {
                    RemoveChildElement( res[ j ] as AECElement, false );
                }
            } catch( Exception ex ) {
                Logging.Log( this, ex );
            }
        }

        internal virtual Poly3List GetCreaseSurfaces()
        {
			try {
				var cd = CreaseProperties.Data;
				if( cd.WithDoubleRoof ) {
					if( cd.DoubleRoofCreaseReferenceBottom != null ) {
						CyRoofCreaseBase crbottom = cd.DoubleRoofCreaseReferenceBottom;
						Poly3List tempList = new Poly3List();
						
						int preCount = crbottom.GetSurfaceCount();
						for( int i = 0; i < preCount; i++ ) {
							CyRoofSurface cs = crbottom.GetSurface( i );
							if( cs != null ) {
								tempList.Add( cs );
							}
						}
						return tempList;
					} else {
						Trace.WriteLine( "warning, the double crease has got no surfaces" );
					}
				}
				return CreaseProperties.Data.GetSurfaces();
			} catch {
				return CreaseProperties.Data.GetSurfaces();
			}
        }

        protected void InsertRoofSurfacesOnVerge( BaseObjectCollList existsSurfaceElements )
		{
			try {
				if( existsSurfaceElements.Count < 1 ) {
					var roofSurface = new BaseRoofSurface(
						Document,
						new RoofSurfaceProperties( typeof( BaseRoofSurface ), 0 ),
						null );
					AddChildElement( roofSurface, false );
					roofSurface.ConstructSolidGeometry();
				} else {
					var roofSurface = existsSurfaceElements[ 0 ] as BaseRoofSurface;
					roofSurface.RoofSurface = null;
					roofSurface.ConstructSolidGeometry();
				}
			} catch( Exception ex ) {
				Logging.Log( this, ex );
			}
		}

		internal void BuildBattens()
		{
			try {
				var cd = CreaseProperties.Data;
				if( ( ( cd.Typ == eCreaseTyp.TrapezoidaleCrease ) || ( cd.Typ == eCreaseTyp.StandingSeamCrease ) ) ) {
					return;
				}
				int n = 0;
				var battens = FindChildren( typeof( BeamBattens ), false );
				var surfaces = FindChildren( typeof( BaseRoofSurface ), false );
				if( cd.Battens != null && cd.Battens.CreateBattens && !cd.IsVerge && ( surfaces.Count > 0 ) ) {
					if( battens.Count < 1 ) {
						var props = new BaseNcBeamProperties( typeof( BeamBattens ), eNcBeamTypes.RoofBattens, true );
						props.Width = cd.Battens.LathWidth;
						props.Height = cd.Battens.LathHeight;
						props.Name = ResourceHelper.GetString( "strBeamBattens" );
						var batten = new FenviVan.MelvaTix.Elements.Beams.BeamBattens( Document, props );
						AddChildElement( batten, false );
						batten.ConstructSolidGeometry();
						n = 1;
					} else {
						var batten = battens[ 0 ] as FenviVan.MelvaTix.Elements.Beams.BeamBattens;
						batten.ConstructSolidGeometry();
						n = 1;
					}
				}
				for( int j = battens.Count - 1; j >= n; j-- ) {
					RemoveChildElement( battens[ j ] as AECElement, false );
				}
			} catch( Exception ex ) {
				Logging.Log( this, ex );
			}
        }

        internal virtual RayXYZArray ClipAxes( RayXYZArray rayXYZArray, CyRoofSurface roofSurface )
        {
            if( ParentRoofShape != null && ParentRoofShape.ShapeProps.IsHallConstruction && roofSurface.Holes != null && roofSurface.Holes.Count > 0 ) {
				CyRoofSurface cs = Brivelin.CyAEC.Elements.Roof.AECRoofSurface.SurfacePolyCloneFrom( roofSurface, new Matrix34() );
				cs.Holes.Clear();
				return AxisClipping.ClippAxisList( rayXYZArray, cs );
			}
			return AxisClipping.ClippAxisList( rayXYZArray, roofSurface );
		}

        private void UpdateRafters( RayXYZArray rays, BaseObjectCollList rafters )
		{
			var remaining = new BaseObjectCollList( rafters );
			for( int n = 0; n < rays.Count; n++ ) {
                var ray = rays.Item(n);
                var p = ray.Tag as RoofStatics.RafterCutInfo;
			    FenviVan.MelvaTix.Elements.Beams.BeamRafter purlin = null;
				try {
					foreach( BaseObject obj in remaining ) {
						var purlin2 = ( FenviVan.MelvaTix.Elements.Beams.BeamRafter )obj;
						if( ( (BaseObject)p.parentBeam.Parent ).Equals( purlin2.Parent ) ) {
							purlin = purlin2;
							break;
						}
					}
				} catch {
					purlin = null;
				}
				if( purlin != null ) {
					var p2 = purlin as FenviVan.MelvaTix.Elements.Beams.BeamRafter;
					if( !ReferenceEquals( p2, p.parentBeam ) ) {
						p2.BeamProperties.CopyValuesFrom( p.parentBeam.BeamProperties );
						var nt = new NcTree();
						p2.Bough = nt.Root.AddClient( p.ncNode );
						p.parentBeam = p2;
					} else {
						var nt = new NcTree();
						p2.Bough = nt.Root.AddClient( p.ncNode );
					}
					remaining.Remove( purlin );
				} else {
                    var p3props = new BaseNcBeamProperties(p.parentBeam.BeamProperties, p.ncNode);
					var tp = this.CreateRafter(Document, p3props);
					tp.Document = Document;
					var be = p.parentBeam.Parent as AECElement;
					be.AddChildElement( (IAECElement)tp, false );
				}
			}
		}
		
		internal BaseNcBeamProperties GetTrimmerProperties( RoofStatics.TrimmerCutInfo trimmerData )
		{
            return FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint.getProp( trimmerData.parentReplacementElement, trimmerData.location );
		}

		private void UpdateTrimmers( RayXYZArray trimmerAxes, BaseObjectCollList trimmers )
		{
			RoofStaticalStructure.AddTrimmJoiners( this, trimmerAxes, trimmers );
		}
		
		public BaseRoofShape ParentRoofShape
		{
			get {
				return FindParent( typeof( BaseRoofShape ) ) as BaseRoofShape;
			}
		}
		
		public BaseObjectCollList GetDoubleRaftersManuel( double dTol )
		{
			var s = ParentRoofShape;
			if( s == null )
				return null;
			var sa = FindChildren( typeof( FenviVan.MelvaTix.Elements.Beams.BeamRafter ), true );
			var sb = new BaseObjectCollList();
			foreach( BaseObject obj in sa ) {
				var p = ( FenviVan.MelvaTix.Elements.Beams.BeamRafter )obj;
				if( p.IsManuel( ComponentManuelFlags.geometrical ) )
					sb.Add( p );
			}
			var t = new RoofStaticalStructure( ParentRoofShape );
			var u = t.GetRafterRays( this, sb );
			var v = new BaseObjectCollList();
			foreach( RayXYZ origRay in u.Rays ) {
				if( origRay.Tag != null ) {
					var ray = t.FindNearestRay( origRay, u, dTol );
					if( ray != null && ray.Tag != null ) {
						if( RayXYZ.LineAboutLine( ray, origRay, dTol ) ) {
							var p = origRay.Tag as RoofStatics.RafterCutInfo;
							if( p != null && p.parentBeam != null ) {
								v.Add( p.parentBeam );
							}
							origRay.Tag = null;
						}
					}
				}
			}
			return v;
		}
		
		internal virtual BaseObjectCollList FindRafters(bool recursive, Type excludedType)
		{
			return FindChildren( typeof( FenviVan.MelvaTix.Elements.Beams.BeamRafter ), recursive, excludedType );
		}
		
		internal void BuildRafters()
		{
			rafterRays = new RayXYZArray();
			var myChilds = this.FindRafters(true, typeof(BaseRoofDoubleCrease));
			var autoRafters = new BaseObjectCollList();
			var manualRafters = new BaseObjectCollList();
			foreach( BaseObject obj in myChilds ) {
				var purlin = ( FenviVan.MelvaTix.Elements.Beams.BeamRafter )obj;
				if( purlin.IsManuel( ComponentManuelFlags.geometrical ) )
					manualRafters.Add( purlin );
				else
					autoRafters.Add( purlin );
			}
			var children = ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel( this, typeof( FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint ), true );
			var children2 = new BaseObjectCollList();
			foreach( BaseObject obj in children ) {
				var trimBeam = (FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint)obj;
				if( !trimBeam.IsTiePieceTrimmer )
					children2.Add( trimBeam );
			}
			var rs = new RoofStaticalStructure( FindParent( typeof( BaseRoofShape ) ) as AECRoofElement );
			var trimmerRays = new RayXYZArray();
			var value = rs.ComputeRafterRays( this, autoRafters, manualRafters, children2, trimmerRays );
			if (value != null) {
				this.UpdateRafters( value, autoRafters );
			} else {
				value = new RayXYZArray();
			}
			rafterRays = value;
			for( int n = value.Count; n < autoRafters.Count; n++ ) {
				var p = autoRafters[ n ] as AECElement;
				var par = p.Parent as AECElement;
                if (par != null)
					par.RemoveChildElement( p, false );
            }
            if (trimmerRays != null) {
                this.UpdateTrimmers( trimmerRays, children2 );
            } else {
                trimmerRays = new RayXYZArray();
            }
			for( int n = trimmerRays.Count; n < children2.Count; n++ ) {
				var p = children2[ n ] as AECElement;
				var par = p.Parent as AECElement;
                if (par != null)
					par.RemoveChildElement( p, false );
            }
		}

		internal void ConstructBeamAreas()
		{
			var badderAreas = FindChildren( typeof( BaseBeamArea ), true );
			foreach( BaseObject obj in badderAreas ) {
				var ba = (FenviVan.MelvaTix.Elements.Beams.BaseBeamArea)obj;
				ba.ConstructSolidGeometry();
			}
		}
		
		internal void ConstructCouplingPurlinAreas()
		{
			var index = 0;
			var h = this.FindChildren( typeof( FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlinArea ), true );
			foreach( BaseObject obj in h ) {
				var itm = (FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlinArea)obj;
				itm.ConstructSolidGeometry();
				try {
	                itm.CladdingSurface = this.claddingSurfaces[index++] as CyRoofSurface;
	            } catch {
	            }
			}
		}

		internal void ConstructSheetCladdingAreas()
		{
			var sheetArea = FindChildren( typeof( SheetCladdingAreaElement ), true );
			foreach( BaseObject obj in sheetArea ) {
				var roofArea = (FenviVan.MelvaTix.Elements.Roof.Cladding.SheetCladdingAreaElement)obj;
				roofArea.ConstructSolidGeometry();
				foreach( IAECElement elem in roofArea.Children ) {
					var e = elem as AECElement;
					var sheet = e as SheetBaseElement;
					if( sheet != null && !sheet.IsLocked ) {
						sheet.ComputeSheetLayout();
						sheet.ConstructSheetGeometry();
					}
				}
			}
		}

		internal virtual BaseObjectCollList FindRoofSurfaces(bool recursive)
		{
			return FindChildren( typeof( BaseRoofSurface ), recursive );
		}
		
		internal void CollectSurfaces()
		{
			globalSurfaces = new Poly3List();
			localSurfaces = new Poly3List();
			var surfaces = this.FindRoofSurfaces(true);
			foreach( BaseObject obj in surfaces ) {
				var roofSurfEle = (BaseRoofSurface)obj;
				if( roofSurfEle.RoofSurface != null ) {
					var globSurf = roofSurfEle.GetRoofSurface( inverseGlobalMatrix );
					if( globSurf != null ) {
						globalSurfaces.Add( globSurf );
						localSurfaces.Add( roofSurfEle.RoofSurface );
					}
				}
			}
		}
		
		internal Matrix34 globalMatrix;
		internal Matrix34 inverseGlobalMatrix;
		
		internal void UpdateMatrices()
		{
			globalMatrix = GetGlobalMatrix();
			inverseGlobalMatrix = Matrix34.Invert( globalMatrix );
		}
		
		/// <summary>
		/// returns all polygon edges of all surfaces can witch can be
		/// the axis for construction tools like purlins and beams
		/// from this collection all clipping and for the holes excluding was done.
		/// the returned axis are local rays
		/// </summary>
		/// <param name="withHoles">when <c>true</c> the hole edges are looked up too</param>
		/// <returns>a list of rays</returns>
		public RayXYZArray GetEdges( bool withHoles )
		{
			var list = new RayXYZArray();
			var surfaces = FindChildren( typeof( BaseRoofSurface ), false );
			
			foreach( BaseObject obj in surfaces ) {
				var surface = ( BaseRoofSurface )obj;
				if( surface.RoofSurface != null ) {
					var tmp = surface.RoofSurface.GetEdges( withHoles );
					if( tmp != null )
						list.AddRange( tmp );
				}
			}
			return list;
		}
		
		internal RayXYZArray GetLocalEdges( bool withHoles )
		{
			var result = new RayXYZArray();
			foreach( CyRoofSurface surf in localSurfaces ) {
				var tmp = surf.GetEdges( withHoles );
				if( tmp != null )
					result.AddRange( tmp );
			}
			return result;
		}
		
		/// <summary>
		/// get a list of all surface elements
		/// </summary>
		/// <returns>a list of NCad surface elements</returns>
		public BaseObjectCollList GetSurfaceElements()
		{
			return FindChildren( typeof( BaseRoofSurface ), false );
		}

		/// <summary>
		/// construct solid geometry of all sub elements, children only
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			try {
				ClearSolidGeometry();
				UpdateMatrices();
				CollectSurfaces();

                var children = new BaseObjectCollList();

                var tiles = FindChildren(typeof(BaseRoofTileSeperate), false);
                children.AddRange(tiles);
				var draggs = FindChildren( typeof( BaseRoofDragg ), false );
                children.AddRange( draggs );
				var openings = FindChildren( typeof( RoofOpening ), false );
                children.AddRange( openings );
				if( CreaseProperties.Data.IsVerge ) {
					foreach( BaseObject obj in children ) {
						var tile = (AECElement)obj;
						RemoveChildElement( tile, false );
					}
				} else {
					foreach( BaseObject obj in children ) {
						var tile = (AECElement)obj;
						tile.ConstructSolidGeometry();
					}
				}
				var section = FindParent( typeof( BaseRoofSection ) ) as BaseRoofSection;
				if( section != null ) {
					var data = section.SectionProperties.Data;
					if( data.AutoSectionWidth && data.OppoSection != null ) {
						var t2 = globalMatrix.MultPointUV( 0.0, 0.0, 0.0 );
						var t3 = globalMatrix.MultPointUV( 1.0, 0.0, 0.0 );
						var t4 = new Line2( t2, t3 );
						double t5 = double.MinValue;
						if( t5 < 0.01 ) {
							foreach( CyRoofSurface surf in localSurfaces ) {
								foreach( Vector3 p in surf.Points ) {
									var edg = (CyRoofEdge)p;
									var d = t4.GetDistanceTo( new Vector2( edg.x, edg.y ) );
									t5 = Math.Max( t5, d );
								}
							}
						}
						if( t5 > 0.01 ) {
							CreaseProperties.Data.SectionWidth = t5;
						}
					}
				}
				var roof = FindParent( typeof( BaseRoofShape ) ) as BaseRoofShape;
				if( roof != null && roof.ShapeProps.IsFreeTimberWork ) {
					BuildPurlins();
					BuildBattens();
					BuildRafters();
				} else {
					BuildBattens();
				}
			} catch( Exception ex ) {
				Logging.Log( this, ex );
			}
		}

		/// <summary>
		/// notify the crease about a new message
		/// </summary>
		/// <param name="eventArgs">the arguments</param>
		protected override void OnBaseObjectNotification( BaseObjectEventArgs eventArgs )
		{
			base.OnBaseObjectNotification( eventArgs );
		}
		
		/// <summary>
		/// rebuilds the tree for recalulating all grafts
		/// then the children are regenerated
		/// </summary>
		/// <param name="sender">the sender of this call</param>
		/// <param name="data">trigger data</param>
		public override void RebuildTree( AECElement sender, object data )
		{
			try {
				// get parent
				var rs = FindParent( typeof( BaseRoofShape ) ) as BaseRoofShape;
				if (rs != null) {
                    var bb = data as FenviVan.MelvaTix.Elements.Beams.BaseBeamArea;
                    if( bb != null ) {
                        bb.RebuildTree( null, null );
                    }
				}
			} catch( Exception localException ) {
				Logging.Log( this, "RebuildTree", localException, LoggingType.Debug );
			}
		}

		/// <summary>
		/// is a given point in 3d inside any of the surface polygons of this crease
		/// </summary>
		/// <param name="pos">the global point</param>
		/// <returns>the surface which contains the point, or null if point is not inside</returns>
		public BaseRoofSurface IsPosInside( Vector3 pos )
		{
			var children = FindChildren( typeof( BaseRoofSurface ), false );
			foreach( BaseObject obj in children ) {
				var surface = ( BaseRoofSurface )obj;
				if( surface.RoofSurface != null && surface.RoofSurface.IsPointInside( pos, true, true ) ) {
					return surface;
				}
			}
			return null;
		}
		
		private static void RotatePolyStart( Poly3 poly, Vector3 startPoint )
		{
			int n = poly.Points.IndexOf( startPoint );
			if( n < 1 )
				return;
			var q = new Poly3();
			for( int m = n; m < poly.Points.Count; m++ ) {
				q.Points.Add( poly.Points[ m ].Clone() as Vector3 );
			}
			for( int m = 0; m < n; m++ ) {
				q.Points.Add( poly.Points[ m ].Clone() as Vector3 );
			}
			for( int m = 0; m < poly.Points.Count; m++ ) {
				poly.Points[ m ].CopyValuesFrom( q.Points[ m ] );
			}
		}
		
		private Vector3List GetEavesDragPoints()
		{
			var list = new Vector3List();
			var polys = new Poly3List();

			var drags = FindChildren( typeof( BaseRoofDragg ), false );
			if( drags.Count < 1 )
				return list;
			foreach( BaseObject obj in drags ) {
				var dragg = ( BaseRoofDragg )obj;
				Poly2 poly = BaseRoofDragg.GetContourPoly( dragg.DraggProps, this, false );
                if( poly != null ) {
					polys.Add( new Poly3( poly ) );
                }
			}
			if( polys.Count > 1 )
				polys = Poly3W.Union( polys );
			double REAL_MAX = 10000.0;
			double over = -CreaseProperties.Data.Overhang;
			var poly2 = new Poly3();
			poly2.Points.Add( new Vector3( -REAL_MAX, over, 0.0 ) );
			poly2.Points.Add( new Vector3( -REAL_MAX, REAL_MAX, 0.0 ) );
			poly2.Points.Add( new Vector3( REAL_MAX, REAL_MAX, 0.0 ) );
			poly2.Points.Add( new Vector3( REAL_MAX, over, 0.0 ) );
			var p2 = new Poly3List();
			p2.Add( poly2 );
			var pd2 = new Poly3List();
			foreach( Poly3 poly in polys ) {
				var pd = Poly3W.Difference( poly, p2 );
				foreach( Poly3 poly3 in pd ) {
					if( poly3.Points.Count > 2 )
						pd2.Add( poly3 );
				}
			}
			if( pd2.Count < 1 )
				return list;
			foreach( Poly3 poly in pd2 ) {
				double REAL_MAX2 = 1e+99;
				Vector3 tp = null;
				foreach( Vector3 vert in poly.Points ) {
					if( Util.Abs( vert.y - over ) < 1e-05 && vert.x < REAL_MAX2 ) {
						REAL_MAX2 = vert.x;
						tp = vert;
					}
				}
				if( tp == null ) {
					return list;
				}
				RotatePolyStart( poly, tp );
			}
			if( pd2.Count > 1 ) {
				var sortKeys = new Vector2[ pd2.Count ];
				for( int i = 0; i < sortKeys.Length; i++ ) {
					sortKeys[ i ] = new Vector2( pd2[ i ].Points[ 0 ].x, 0.0, pd2[ i ] );
				}
				var ap = new Vector2();
				object nothing = null;
				int q = pd2.Count;
				for( int i = q / 2; i > 0; i /= 2 ) {
					for( int j = i; j < q; j++ ) {
						for( int p = j - i; p >= 0 && sortKeys[ p ].x > sortKeys[ p + i ].x; p -= i ) {
							int r = p + i;
							nothing = sortKeys[ p ].Tag;
							ap.CopyValuesFrom( sortKeys[ p ] );
							sortKeys[ p ].CopyValuesFrom( sortKeys[ r ] );
							sortKeys[ r ].CopyValuesFrom( ap );
							sortKeys[ p ].Tag = sortKeys[ r ].Tag;
							sortKeys[ r ].Tag = nothing;
						}
					}
				}
				pd2 = new Poly3List();
				for( int i = 0; i < q; i++ ) {
					pd2.Add( sortKeys[ i ].Tag as Poly3 );
				}
			}
			foreach( Poly3 poly in pd2 ) {
				foreach( Vector3 vert in poly.Points ) {
					list.Add( vert );
				}
			}
			return list;
		}
		#endregion
			
		internal void UpdateCreaseGeometry( CyRoofCreaseBase cr )
		{
			var crease = CreaseProperties.Data;
			if( !crease.IsVerge ) {
				cr.Height = crease.GetCutPointHeight;
				var drags = FindChildren( typeof( BaseRoofDragg ), false );
				foreach( BaseObject obj in drags ) {
					var dragg = ( BaseRoofDragg )obj;
					BaseRoofDragg.ComputeOverhang( crease, dragg.DraggProps, eChangeType.Overhang );
				}
				var ePoints = GetEavesDragPoints();
				if( ePoints.Count > 2 ) {
					cr.EavesDragPoints = new Vector3List();
					foreach( Vector3 pos in ePoints ) {
						var p = new CyRoofDragPoint( pos.x, -pos.y, 0.0, eCyRoofDragPointType.Standard );
						cr.EavesDragPoints.Add( p );
					}
				} else {
					cr.EavesDragPoints = null;
				}
				var openings = FindChildren( typeof( RoofOpening ), false );
				foreach( BaseObject obj in openings ) {
					var opening = ( RoofOpening )obj;
					try {
						var cPoly = new Poly2( opening.OpeningProps.ConturPolygon );
						cPoly.RemoveDuplicates();
						cPoly.RemoveUnnecessaryPoints();
						cPoly.Winding = Util.WindingRule.Positive;
						if( cPoly.Points.Count > 2 ) {
							cr.AddRoofHole( cPoly );
						}
					} catch {
				    }
				}
			}
		}
		
		/// <summary>
		/// gets the matrix of the crease in global coordinates
		/// </summary>
		/// <returns>a matrix in global coordinates</returns>
		public Matrix34 GetGlobalMatrix()
		{
			try {
				var roof = FindParent( typeof( AECRoofElement ) ) as AECRoofElement;
				if( roof  == null ) throw new Exception( "the crease dont have a parent roof" );
				var mat = CreaseProperties.Data.GetMatrix();
				if (mat == null) return null;
				return mat * Matrix34.Translation(0, 0, roof.GetLevelZ());
			} catch( Exception ex ) {
				Logging.Log( this, "GetGlobalMatrix", ex, LoggingType.Debug );
				return null;
			}
		}

		/// <summary>
		/// removes all children elements of type BaseRoofSurface
		/// used on editing the struktur of this crease
		/// </summary>
		public void RemoveRoofSurfaceElements()
		{
			try {
				var surfaceElements = FindChildren( typeof( BaseRoofSurface ), false );
				foreach( BaseObject obj in surfaceElements ) {
					var bop = ( BaseRoofSurface )obj;
					RemoveChildElement( bop, false );
					Document.Remove( bop );
				}
			} catch( Exception ex ) {
				Logging.Log( this, ex );
			}
		}
		
		/// <summary>
		/// creates a double layer under this crease
		/// </summary>
		/// <param name="creaseData">the crease properties</param>
		/// <returns>true if suceed</returns>
		public bool ChangeCreaseStructure( FenviVan.MelvaTix.IxreTia.Crease creaseData )
		{
			try {
				var creaseProps = CreaseProperties;
				// copy new data to the crease properties
				creaseProps.Data.CopyValuesFrom( creaseData );
				
				// check double layer class
				var childs = FindChildren( typeof( BaseRoofDoubleCrease ), false );
				if( creaseData.WithDoubleRoof ) {
					if( childs.Count == 0 ) {
						var rdblCrease = new BaseRoofDoubleCrease( Document, creaseProps );
						AddChildElement( rdblCrease, false );
					} else {
						var rdblCrease = childs[ 0 ] as BaseRoofDoubleCrease;
						if( !creaseProps.Data.Equals( rdblCrease.CreaseProperties.Data ) ) {
							rdblCrease.CreaseProperties.Data.CopyValuesFrom( creaseData );
						}
					}
				} else {
					foreach( BaseObject obj in childs ) {
						var e = ( AECElement )obj;
						RemoveChildElement( e, false );
					}
				}
				return true;
			} catch( Exception ex ) {
				Logging.Log( this, ex );
				return false;
			}
		}

		/// <summary>
		/// get the list of all temporary created surfaces for usage from
		/// the claddings of this crease
		/// </summary>
		public Poly3List TempGlobalTopCladdingSurfaceList
		{
			get {
				return tempGlobalTopCladdingSurfaces;
			}
		}

		/// <summary>
		/// crease properties
		/// </summary>
		public RoofCreaseProperties CreaseProperties
		{
			get {
				return objectProps.GetTypedObject( typeof( RoofCreaseProperties ) ) as RoofCreaseProperties;
			}
		}
		
		/// <summary>
		/// the section, where the crease lives in it
		/// </summary>
		public BaseRoofSection ParentSectionElement
		{
			get {
				return FindParent( typeof( BaseRoofSection ) ) as BaseRoofSection;
			}
		}

		internal BaseRoofDoubleCrease DoubleRoofCrease
		{
		get {
			var t = FindChildren( typeof( BaseRoofDoubleCrease ), false );
			if( t.Count > 0 ) {
				return t[ 0 ] as BaseRoofDoubleCrease;
			}
			return null;
        }
		}

		internal void CollectRafterAxes( Line3List axes )
		{
			var purlins = FindChildren( typeof( FenviVan.MelvaTix.Elements.Beams.BeamRafter ), true );
			Matrix34 _mat = null;
			Vector3 _size = null;
			foreach( BaseObject obj in purlins ) {
				var t = (IBarNcBaseElement)obj;
				if( t.GetBoxParameter( out _mat, out _size ) ) {
					var p1 = _mat.MultPoint( new Vector3( 0.0, 0.0, _size.z * 0.5 ) );
					var p2 = _mat.MultPoint( new Vector3( _size.x, 0.0, _size.z * 0.5 ) );
					var l3 = new Line3( p1, p2 );
					l3.Tag = t;
					axes.Add( l3 );
				}
			}
		}

		internal void CollectBattenAxes( Line3List axes )
		{
			var battens = FindChildren( typeof( FenviVan.MelvaTix.Elements.Beams.BeamBattens ), false );
			var gmat = GetGlobalMatrix();
			foreach( BaseObject obj in battens ) {
				var batten = ( FenviVan.MelvaTix.Elements.Beams.BeamBattens )obj;
				if( batten.Solids.Count < 1 ) {
					batten.ConstructSolidGeometry();
				}
				foreach( Solid s in batten.Solids ) {
					var ray = s.Tag as RayXYZ;
					if( ray != null ) {
						var rt = new Line3( gmat.MultPoint( ray.Org ), gmat.MultPoint( ray.End ) );
						axes.Add( rt );
					}
				}
			}
		}

		internal void CollectCouplingPurlinAxes( Line3List axes )
		{
			var purlins = FindChildren( typeof( FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlin ), true );
			Matrix34 _mat = null;
			Vector3 _size = null;
			foreach( BaseObject obj in purlins ) {
				var t = (IBarNcBaseElement)obj;
				if( t.GetBoxParameter( out _mat, out _size ) ) {
					var _p1 = _mat.MultPoint( new Vector3( 0.0, 0.0, _size.z * 0.5 ) );
					var _p2 = _mat.MultPoint( new Vector3( _size.x, 0.0, _size.z * 0.5 ) );
					var _l3 = new Line3( _p1, _p2 );
					_l3.Tag = t;
					axes.Add( _l3 );
				}
			}
		}

		internal void CollectLayingAxes( Line3List layingAxis )
		{
			// get all coupling areas for claddings and other
			Matrix34 iv1 = null;
			Matrix34 iv2 = null;
			Line3List iv3 = null;
			RayXYZArray iv4 = null;

			var areas = FindChildren( typeof( FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlinArea ),
			                          true, typeof( BaseDormerShape ) );
			foreach( BaseObject obj in areas ) {
				var area = ( FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlinArea ) obj;
				var divmod = area.DivideProperties.Divider;
				area.TransformPartToCoupOverLapPosition( divmod, this,
				         out iv1,
				         out iv2,
				         out iv3,
				         out iv4
				       );

				if( iv3 != null ) {
                    Matrix4 mat = new Matrix4(iv1);
					foreach( Line3 l3 in iv3 ) {
						var iv5 = l3.Tag as RayXYZArray;
						if( iv5 != null && iv5.Count > 0 ) {
							foreach( RayXYZ ray in iv5.Rays ) {
								var l4 = new Line3( ray.Org.Clone() as Vector3, ray.End );
								l4.Transform( mat );
								layingAxis.Add( l4 );
							}
						} else {
							l3.Transform( mat );
							layingAxis.Add( l3 );
						}
					}
				}
				if( iv4 != null ) {
                    Matrix4 mat = new Matrix4(iv1);
					foreach( RayXYZ ray in iv4.Rays ) {
                        var l4 = new Line3(ray.Org.Clone() as Vector3, ray.End);
                        l4.Transform(mat);
                        layingAxis.Add( l4 );
					}
				}
			}
		}

		internal void CollectTrapezoidalAxes( Line3List layingAxis )
		{

			var elements = FindChildren( typeof( FenviVan.MelvaTix.Elements.Beams.TrapezoidaleElement ), true );
			foreach( BaseObject obj in elements ) {
				var ele = (FenviVan.MelvaTix.Elements.Beams.TrapezoidaleElement)obj;
				ele.DimClippingPolys( layingAxis );
			}
		}

		internal void CollectStandingSeamAxes( Line3List layingAxis )
		{
			var elements = FindChildren( typeof( FenviVan.MelvaTix.Elements.Beams.StandingSeamElement ), true );
			foreach( BaseObject obj in elements ) {
				var ele = (FenviVan.MelvaTix.Elements.Beams.StandingSeamElement)obj;
				ele.DimClippingPolys( layingAxis );
			}
		}

		internal void CollectCorrugatedSheetAxes( Line3List layingAxis )
		{
			var elements = FindChildren( typeof( FenviVan.MelvaTix.Elements.Beams.CorrugatedSheetElement ), true );
			foreach( BaseObject obj in elements ) {
				var ele = (FenviVan.MelvaTix.Elements.Beams.CorrugatedSheetElement)obj;
				ele.DimClippingPolys( layingAxis );
			}
		}

		internal string GetWindZone( Vector2 pos )
		{
			var coll2 = FindChildren( typeof( RoofWindZoneElement ), false );
			foreach( BaseObject obj in coll2 ) {
				var bop = (RoofWindZoneElement)obj;
				string res = bop.CheckZoneFGLKH( pos );
				if( res != null ) {
					return res;
				}
			}
			return "";
		}

	}
}
