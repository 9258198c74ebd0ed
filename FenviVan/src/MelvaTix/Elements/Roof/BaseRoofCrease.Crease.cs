using System;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// The steps the roof shape, the beams and the fastening lines of IxreTia.Crease call on a crease.
	/// </summary>
	public partial class BaseRoofCrease
	{
		[NonSerialized]
		private Vector3List creaseCutPoints;

		/// <summary>
		/// the points where the surfaces of this crease meet the surfaces of other creases
		/// (in the crease's frame); UpdateCrossingCreases finds them, the roof shape
		/// resets them before it builds the creases anew
		/// </summary>
		public Vector3List CreaseCutPoints
		{
			get {
				return creaseCutPoints;
			}
			set {
				creaseCutPoints = value;
			}
		}

		/// <summary>
		/// finds the edges where the surfaces of this crease border on the surfaces of
		/// other creases and keeps their points as the crease's cut points
		/// </summary>
		internal void UpdateCrossingCreases()
		{
			try {
				var points = new Vector3List();
				var surfaces = GetCreaseSurfaces();
				if( surfaces != null ) {
					foreach( CyRoofSurface surface in surfaces ) {
						foreach( RayXYZ ray in surface.GetEdges( false ).Rays ) {
							var edge = ray.Tag as CyRoofEdge;
							if( ReferenceEquals( edge, null ) || edge.Info == null )
								continue;
							var neighbour = edge.Info.NeighbourSurface;
							if( neighbour != null && neighbour.Crease != surface.Crease ) {
								points.Add( ray.Org.Clone() as Vector3 );
								points.Add( ray.End );
							}
						}
					}
				}
				creaseCutPoints = points;
			} catch( Exception ex ) {
				Logging.Log( this, ex );
			}
		}

		/// <summary>
		/// unlinks the angle and valley beams of this crease from the edges of the surfaces
		/// built before; the roof links them to the new edges again
		/// (RoofStaticalStructure.AngelAndValleySetReferences)
		/// </summary>
		internal void InitAngleAndValley()
		{
			foreach( BeamAngleValley beam in FindChildren( typeof( BeamAngleValley ), true ) ) {
				beam.roofEdgeReference = null;
				beam.Tag = null;
			}
		}

		/// <summary>
		/// empties the roof windows and panels placed in this crease; the roof shape places
		/// them again into the new surfaces; the cladding surfaces are taken anew from the ones
		/// the roof shape has just sorted to the crease, for the claddings and coupling purlins
		/// laid on the new surfaces
		/// </summary>
		internal void InitInfillings()
		{
			ClearRoofWindows();
			ClearRoofPanels();
			GetCladdingSurface();
		}

		/// <summary>
		/// gives the double roof crease under this crease the crease data of this one
		/// </summary>
		internal void UpdateReferencedCreases()
		{
			var doubleCrease = DoubleRoofCrease;
			if( doubleCrease != null && !CreaseProperties.Data.Equals( doubleCrease.CreaseProperties.Data ) )
				doubleCrease.CreaseProperties.Data.CopyValuesFrom( CreaseProperties.Data );
		}

		/// <summary>
		/// builds the solids of the roof openings of this crease, which cut the roof
		/// </summary>
		internal void CreateRoofHoleSolid()
		{
			foreach( RoofOpening opening in FindChildren( typeof( RoofOpening ), false ) )
				opening.ConstructSolidGeometry();
		}

		/// <summary>
		/// the surfaces the claddings of this crease lie on (the bottom layer of the roof's
		/// cladding that the roof shape sorts to this crease, in the roof's frame)
		/// </summary>
		public Poly3List CladdingSurfaces
		{
			get {
				if( claddingSurfaces == null || claddingSurfaces.Count < 1 )
					GetCladdingSurface();
				return claddingSurfaces;
			}
		}

		/// <summary>
		/// takes the cladding surfaces of this crease anew from the ones the roof shape
		/// sorted to it
		/// </summary>
		internal void GetCladdingSurface()
		{
			claddingSurfaces = new Poly3List();
			claddingSurfaces.AddRange( TempLocalTopCladdingSurfaceList );
		}

		/// <summary>
		/// the crease's frame and surfaces, on which the axes of its beams are built
		/// </summary>
		internal void CalculateRoofObjects()
		{
			UpdateMatrices();
			CollectSurfaces();
		}

		/// <summary>
		/// evaluates the nc nodes of the beams of this crease, so that their mutations are
		/// in their solids before the axes are taken from them
		/// </summary>
		internal void CalculateMutations()
		{
			foreach( BaseObject obj in FindChildren( typeof( AECNcNodeElement ), true ) ) {
				var bough = ( (AECNcNodeElement)obj ).Bough;
				if( bough != null )
					bough.ComputeMovementsAndParameter();
			}
		}

		/// <summary>
		/// the bearings of the plates that the surfaces of this crease bear; the living and
		/// outer surfaces (BaseRoofSurfacePlate.cleanAllfinishedOfRoofSurfaces) are not built
		/// here
		/// </summary>
		internal void CreatePlateBearings()
		{
		}

		/// <summary>
		/// lays the tiles of this crease out on its first surface (their layer distances)
		/// </summary>
		internal void SetSurfacePattern()
		{
			var surfaces = FindChildren( typeof( BaseRoofSurface ), false );
			if( surfaces.Count < 1 )
				return;
			foreach( BaseRoofTileSeperate tile in FindChildren( typeof( BaseRoofTileSeperate ), false ) )
				tile.TileProperties.InitLayerDistances( surfaces[ 0 ] as BaseRoofSurface );
		}

		/// <summary>
		/// the visualization the crease is shown by
		/// </summary>
		internal object Visualization
		{
			get {
				return visualizationObject;
			}
		}

		/// <summary>
		/// the selection wire: the surfaces of the selected crease are drawn highlighted
		/// </summary>
		private void CreateWire()
		{
			foreach( BaseObject obj in GetSurfaceElements() )
				obj.IsHighlighted = true;
		}

		private void DestroyWire()
		{
			foreach( BaseObject obj in GetSurfaceElements() )
				obj.IsHighlighted = false;
		}

		/// <summary>
		/// the ridge lines of the surfaces of this crease (global lines)
		/// </summary>
		internal void PlaceRidgeAxis( Line3List axes )
		{
			PlaceEdgeAxes( axes, CyRoofEdgeInfo.EDGE_Ridge, CyRoofEdgeInfo.EDGE_HalfRidge );
		}

		/// <summary>
		/// the valley lines of the surfaces of this crease (global lines)
		/// </summary>
		internal void PlaceValleyAxis( Line3List axes )
		{
			PlaceEdgeAxes( axes, CyRoofEdgeInfo.EDGE_Valley, CyRoofEdgeInfo.EDGE_AngleValley );
		}

		private void PlaceEdgeAxes( Line3List axes, int typ, int typ2 )
		{
			var gmat = GetGlobalMatrix();
			foreach( BaseRoofSurface surface in GetSurfaceElements() ) {
				if( surface.RoofSurface == null )
					continue;
				foreach( RayXYZ ray in surface.RoofSurface.GetEdges( false ).Rays ) {
					var edge = ray.Tag as CyRoofEdge;
					if( !ReferenceEquals( edge, null ) && edge.Info != null && ( edge.Info.TypeID == typ || edge.Info.TypeID == typ2 ) )
						axes.Add( new Line3( gmat.MultPoint( ray.Org ), gmat.MultPoint( ray.End ) ) );
				}
			}
		}
	}
}
