/*
 * Builds a V-cut solid for an NC node. The constructor stores seven parameters in a fixed order,
 * and CreateBySolid reads them by position. It turns the two angle and pitch pairs into the
 * normals of two planes through the origin, finds the ridge line where those planes meet, and
 * closes a five-sided prism bounded in front by the two planes and behind by a face at x = -LX or
 * further. CreateSolid clones the global matrix, asks CreateBySolid for the solid and, only on
 * success, wraps it in mSolid. A zero size, a parallel intersection or an exception yields null or
 * false.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CySolid;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyNcStruct.Solids
{
	//-------------------------------------------------------
	// VCUT solid
	[Serializable]
	public class SolidVCut : NcBaseSolid
	{
		internal SolidVCut( NcBaseNode eNcGen )
			: base( eNcGen )
		{
		}

		/// <summary>
		/// The order of these Add calls is the index order CreateBySolid reads: 0 LX sets the back
		/// face, 1 WY, 2 HZ, and 3–6 hold the left and right angle and pitch in degrees.
		/// </summary>
		public SolidVCut( NcBaseNode parent,
			string name,
			string lenX,
			string widthY,
			string heightZ,
			string angleL,
			string pitchL,
			string angleR,
			string pitchR)
			: base( parent )
		{
			mName = name;
			mParameter.SetCapacity( 7 );
			mParameter.Add( new NcPara( "LX", 0.0, lenX ) );
			mParameter.Add( new NcPara( "WY", 0.0, widthY ) );
			mParameter.Add( new NcPara( "HZ", 0.0, heightZ ) );
			mParameter.Add( new NcPara( "AnL", 0.0, angleL ) );
			mParameter.Add( new NcPara( "PiL", 0.0, pitchL ) );
			mParameter.Add( new NcPara( "AnR", 0.0, angleR ) );
			mParameter.Add( new NcPara( "PiR", 0.0, pitchR ) );
		}

		protected SolidVCut( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

		public override NcBaseObj Clone( object parentObj )
		{
			var newObj = new SolidVCut( parentObj as NcBaseNode );
			newObj.Copy( this );
			return newObj;
		}

		/// <summary>
		/// Builds the prism in a local frame with both cut planes through the origin, then moves it
		/// by globMatrix; on any failure it returns null rather than throwing.
		/// </summary>
		internal Solid CreateBySolid( Matrix34 globMatrix )
		{
			try
			{
				double altP = Parameter[0].mVal.dVal; // 延伸
				double breiteP = Parameter[1].mVal.dVal; // Y
				double hoeheP = Parameter[2].mVal.dVal; //Z
				// If any of the three sizes is within 1E-08 of zero, no solid is made.
				if (Util.Abs( altP ) < 1E-08)
					return null;
				if (Util.Abs( breiteP ) < 1E-08)
					return null;
				if (Util.Abs( hoeheP ) < 1E-08)
					return null;

				double RadPerGrad = 0.017453292519943295;
				double angleL = Parameter[3].mVal.dVal * RadPerGrad;
				double pitchL = Parameter[4].mVal.dVal * RadPerGrad;
				double angleR = Parameter[5].mVal.dVal * RadPerGrad;
				double pitchR = Parameter[6].mVal.dVal * RadPerGrad;

				Vector3 vOri = new Vector3();

				Vector3 vL = new Vector3( 0, 1, 0 );
				Vector3 vR = new Vector3( 0, -1, 0 );

				// Each plane normal starts along ±Y and is turned by its pitch about Z and its
				// angle about Y; the right pitch is negated, mirroring the left.
				Matrix34 mrL = Matrix34.RotationZ( pitchL ) * Matrix34.RotationY( 0, 1 ) * Matrix34.RotationY( -angleL );
				vL = mrL.MultPoint( vL );

				Matrix34 mrR = Matrix34.RotationZ( -pitchR ) * Matrix34.RotationY( 0, 1 ) * Matrix34.RotationY( -angleR );
				vR = mrR.MultPoint( vR );

				// The cross product of the two normals points along the line both planes share
				// through the origin, which is the ridge of the V.
				Vector3 vRoof = Vector3.CrossProduct( vR, vL );

				Vector3[] vP = new Vector3[10];
				// The ridge meets the top face z = +HZ/2 at vP[0] and the bottom face at vP[5]; if
				// the ridge is parallel to those faces, no solid is made.
				if (!Vector3.IntersectionLinePlane( vOri, vRoof,
					new Vector3( 0, 0, 0.5 * hoeheP ), new Vector3( 0, 0, 1 ), ref vP[0] ))
					return null;
				if (!Vector3.IntersectionLinePlane( vOri, vRoof,
					new Vector3( 0, 0, -0.5 * hoeheP ), new Vector3( 0, 0, 1 ), ref vP[5] ))
					return null;

				double dBreite = 0.5 * breiteP;
				double dHoehe = 0.5 * hoeheP;
				// The half width is widened so the side faces stay at least 0.5 beyond both ridge
				// points; for example, WY 50 with a ridge point at y 30 gives dBreite 30.5 instead
				// of 25.
				dBreite = Util.Max( Util.Abs( vP[0].y ) + 0.5, dBreite );
				dBreite = Util.Max( Util.Abs( vP[5].y ) + 0.5, dBreite );

				// vP[1] and vP[6] are where the top and bottom edges at +dBreite, running along X,
				// pierce the left plane; vP[4] and vP[9] do the same at -dBreite on the right
				// plane.
				if (!Vector3.IntersectionLinePlane(
					new Vector3( 0, dBreite, dHoehe ), new Vector3( 10, dBreite, dHoehe ),
					vOri, vL, ref vP[1] ))
					return null;
				if (!Vector3.IntersectionLinePlane(
					new Vector3( 0, dBreite, -dHoehe ), new Vector3( 10, dBreite, -dHoehe ),
					vOri, vL, ref vP[6] ))
					return null;

				if (!Vector3.IntersectionLinePlane(
					new Vector3( 0, -dBreite, dHoehe ), new Vector3( 10, -dBreite, dHoehe ),
					vOri, vR, ref vP[4] ))
					return null;
				if (!Vector3.IntersectionLinePlane(
					new Vector3( 0, -dBreite, -dHoehe ), new Vector3( 10, -dBreite, -dHoehe ),
					vOri, vR, ref vP[9] ))
					return null;

				double minX = 1E+30;
				minX = Util.Min( minX, vP[0].x );
				minX = Util.Min( minX, vP[5].x );
				minX = Util.Min( minX, vP[1].x );
				minX = Util.Min( minX, vP[9].x );
				minX = Util.Min( minX, vP[4].x );
				minX = Util.Min( minX, vP[6].x );

				// The back face sits at x = -LX unless a cut point lies further back, in which
				// case it goes 0.1 behind that point: LX 200 with minX -250 gives dAlt -250.1.
				double dAlt = -altP;
				if (minX < dAlt)
					dAlt = minX - 0.1;

				vP[2] = new Vector3( dAlt, dBreite, dHoehe );
				vP[3] = new Vector3( dAlt, -dBreite, dHoehe );
				vP[8] = new Vector3( dAlt, -dBreite, -dHoehe );
				vP[7] = new Vector3( dAlt, dBreite, -dHoehe );

				Solid nSolid = new Solid();
				Poly3List nPolys = new Poly3List();

				Poly3 nPoly = new Poly3();
				// The top face runs vP[0..4]: ridge, left cut, two back corners, right cut. The
				// bottom face lists vP[9..5] in reverse, so its winding faces the other way.
				for (int i = 0; i < 5; ++i)
					nPoly.Points.Add( vP[i] );
				nPolys.Add( nPoly );

				nPoly = new Poly3();
				for (int i = 4; i >= 0; --i)
					nPoly.Points.Add( vP[5 + i] );
				nPolys.Add( nPoly );

				// Five quads join each top vertex i to its bottom twin i+5 and to the next pair,
				// wrapping from index 4 back to 0.
				for (int i = 0, iEnd = 5; i < iEnd; ++i)
				{
					nPoly = new Poly3();
					int i2 = i + 1;
					if (i2 >= iEnd)
						i2 = 0;

					nPoly.Points.Add( vP[i + 0] );
					nPoly.Points.Add( vP[i + iEnd] );
					nPoly.Points.Add( vP[i2 + iEnd] );
					nPoly.Points.Add( vP[i2] );
					nPolys.Add( nPoly );
				}

				nSolid.Construct( nPolys, mMatID );
				// The solid is built in local coordinates and moved into place by the global
				// matrix only after Construct.
				nSolid.Transform( new Matrix4( globMatrix ) );
				return nSolid;
			}
			catch (Exception ex)
			{
				// Logs the stack trace and returns null, so CreateSolid reports false.
				Logging.Log( this, ex.StackTrace, LoggingType.FUNCTION );
				return null;
			}
		}

		public override bool CreateSolid( Matrix34 globMatrix )
		{
			try
			{
				// The clone serves both as the transform and as the matrix kept in SolidObj;
				// mSolid is replaced only when a solid results, otherwise the previous one stays.
				Matrix34 globMatrixClone = (Matrix34)globMatrix.Clone();
				Solid nSolid = CreateBySolid( globMatrixClone );
				if (nSolid != null)
				{
					mSolid = new SolidObj( globMatrixClone, this, nSolid, null );
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				Logging.Log( this, ex.StackTrace, LoggingType.FUNCTION );
				return false;
			}

		}
	}
}
