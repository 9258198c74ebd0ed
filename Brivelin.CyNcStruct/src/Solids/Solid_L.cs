/*
 * Builds an L-section solid for an NC node. The constructor stores six parameters, and CreateSolid
 * reads them by index, subtracts an oversized box from an outer box to leave two walls of
 * thickness T, and keeps the result in mSolid. Any exception gives false and leaves mSolid
 * unchanged.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CySolid;

namespace Brivelin.CyNcStruct.Solids
{
	//-------------------------------------------------------
	// L solid
	[Serializable]
	public class Solid_L : NcBaseSolid
	{
		internal Solid_L( NcBaseNode eNcGen )
			: base( eNcGen )
		{
		}

		/// <summary>
		/// The arguments arrive as thickness, then extensions, but are stored as ExB at 3, ExE at 4
		/// and T at 5, the indices CreateSolid reads.
		/// </summary>
		public Solid_L( NcBaseNode parent,
			string name,
			string lenX,
			string widthY,
			string heightZ,
			string thickness,
			string exBegin,
			string exEnd )
			: base( parent )
		{
			Name = name;

			Parameter.SetCapacity( 5 );
			Parameter.Add( new NcPara( "LX", 0.0, lenX ) );
			Parameter.Add( new NcPara( "WY", 0.0, widthY ) );
			Parameter.Add( new NcPara( "HZ", 0.0, heightZ ) );
			Parameter.Add( new NcPara( "ExB", 0.0, exBegin ) );
			Parameter.Add( new NcPara( "ExE", 0.0, exEnd ) );
			Parameter.Add( new NcPara( "T", 0.0, thickness ) );
		}

		protected Solid_L( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

		public override NcBaseObj Clone( object parentObj )
		{
			var newObj = new Solid_L( parentObj as NcBaseNode );
			newObj.Copy( this );
			return newObj;
		}

		// 創建 L 實體
		public override bool CreateSolid( Matrix34 globMatrix )
		{
			try
			{
				double exBegin = Parameter[3].mVal.dVal;
				double exEnd = Parameter[4].mVal.dVal;
				double lenX = Parameter[0].mVal.dVal;
				double sumX = lenX + exBegin + exEnd;
				double widthY = Parameter[1].mVal.dVal;
				double heightZ = Parameter[2].mVal.dVal;
				double wallThickness = Parameter[5].mVal.dVal;
				// The thickness is kept at least 0.0001 so the subtraction always leaves some
				// wall.
				wallThickness = Util.Max( 0.0001, wallThickness );

				// The offset centres the nominal length LX on the origin, with the extensions
				// outside it: LX 100, ExB 10 and ExE 20 span x -60 to 70. Width and height are
				// centred.
				Matrix34 matrix = Matrix34.Translation( -0.5 * lenX - exBegin, -0.5 * widthY, -0.5 * heightZ ) * globMatrix;

				Solid aussen = new Solid();
				aussen.Box( new Vector3( sumX, widthY, heightZ ), mMatID, mMatID, mMatID );

				Solid innen = new Solid();
				// Being one unit larger on every axis and shifted -0.5 in X, the inner box
				// overhangs both ends; shifted by the wall thickness in Y and Z, it leaves only a
				// wall at low Y and a floor at low Z after the difference.
				innen.Box( new Vector3( sumX + 1, widthY + 1, heightZ + 1 ), mMatID, mMatID, mMatID );
				innen.Translate( -0.5, wallThickness, wallThickness );

				aussen.Difference( innen );
				aussen.Transform( new Matrix4( matrix ) );

				mSolid = new SolidObj( matrix, this, aussen, null );
				return true;
			}
			catch
			{
				return false;
			}
		}

	} // Solid_L
}
