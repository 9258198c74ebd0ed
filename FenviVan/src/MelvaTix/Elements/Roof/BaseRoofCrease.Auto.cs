using System;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public partial class BaseRoofCrease
	{
		/// <summary>
		/// The axes of the tie pieces (the rafters) the automatic roof structure laid on the
		/// surfaces of this crease (null when it laid none): the crease's rafter axes, on which
		/// CutRafters cuts them at the roof's edges as it cuts those of the free timber work.
		/// </summary>
		internal RayXYZArray RafterTie
		{
			get { return rafterRays; }
			set { rafterRays = value; }
		}

		/// <summary>
		/// Forgets the tie axes of the crease: a verge gets no tie pieces, so the areas the
		/// automatic structure laid on it before it became one leave it (their rafters stood on
		/// in the gable); the tie areas changed by hand are kept as they are.
		/// </summary>
		internal void ClearRafterTie()
		{
			rafterRays = null;
			if( !CreaseProperties.Data.IsVerge )
				return;
			foreach( Brivelin.CyCore.IBaseObject obj in FindChildren( typeof( BaseBeamArea ), true ) ) {
				BaseBeamArea area = (BaseBeamArea)obj;
				if( area.DivideProperties.IsManuel( Common.ComponentManuelFlags.roofAutoPlaced ) && !area.DivideProperties.IsManuel( Common.ComponentManuelFlags.geometrical ) )
					( (Brivelin.CyAEC.Elements.AECElement)area.Parent ).RemoveChildElement( area, false );
			}
		}

		/// <summary>
		/// The axes of the crease's rafters as its rafter division lays them: across its surfaces
		/// the outer rafters flush with their edges, equal spaces between them no wider than the
		/// rafter's greatest distance; each runs up the crease from its lowest to its highest
		/// point, in the roof's frame (as ProjectBudAxis takes them). They are kept as the crease
		/// data's rafter axis field.
		/// </summary>
		internal RayXYZArray RafterComputeAxisArray()
		{
			UpdateMatrices();
			CollectSurfaces();
			RayXYZArray axes = new RayXYZArray();
			double minX = double.MaxValue, maxX = double.MinValue, minY = double.MaxValue, maxY = double.MinValue;
			foreach( Poly3 surface in CrossSurfaces ) {
				foreach( Vector3 pt in surface.Points ) {
					minX = Math.Min( minX, pt.x );
					maxX = Math.Max( maxX, pt.x );
					minY = Math.Min( minY, pt.y );
					maxY = Math.Max( maxY, pt.y );
				}
			}
			if( minX < maxX && minY < maxY ) {
				RafterProperties rafter = CreaseProperties.Data.Rafter;
				Matrix34 mat = BaseBeamArea.GetCreaseMatrix( this ) * Matrix34.Translation( 0, 0, -( ParentRoofShape as AECRoofElement ).GetLevelZ() );
				foreach( double x in RoofStatics.SurfaceGroup.DivideRafters( minX, maxX, rafter.Width, rafter.MaxDistance ) )
					axes.Add( new RayXYZ( true, mat.MultPoint( new Vector3( x, minY, 0.0 ) ), mat.MultPoint( new Vector3( x, maxY, 0.0 ) ) ) );
			}
			CreaseProperties.Data.RafterAxisField = axes;
			return axes;
		}
	}
}
