/*
 * Builds a round rod solid for a tree node. The constructors store length, diameter, the two
 * extensions and the segment count as named parameters in a fixed order, and CreateSolid reads
 * them back by position. It makes a CySolid cylinder, turns it onto x, moves it into world
 * coordinates and keeps it with its matrix in mSolid.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CySolid;

namespace Brivelin.CyNcStruct.Solids
{
	/// <summary>
	/// A round rod along x: length LX plus ExB before and ExE after, diameter D, centred on the
	/// origin of its node like the brick.
	/// </summary>
	[Serializable]
	public class SolidCylinder : NcBaseSolid
	{
		/// <summary>The cylinder's z axis (from z = 0 up) turned onto x, y onto z.</summary>
		private static readonly Matrix34 AlongX = new Matrix34( 0, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0 );

		internal SolidCylinder( NcBaseNode parent )
			: base( parent )
		{
		}

		/// <summary>
		/// The segment count defaults to the library's default, passed as text like the other
		/// parameters.
		/// </summary>
		public SolidCylinder( NcBaseNode parent, string name, string lenX, string diameter, string exBegin, string exEnd )
			: this( parent, name, lenX, diameter, exBegin, exEnd, Solid.DefaultNumberOfSegments.ToString() )
		{
		}

		public SolidCylinder( NcBaseNode parent, string name, string lenX, string diameter, string exBegin, string exEnd, string segments )
			: base( parent )
		{
			Name = name;
			Parameter.SetCapacity( 5 );
			Parameter.Add( new NcPara( "LX", 0.0, lenX ) );
			Parameter.Add( new NcPara( "D", 0.0, diameter ) );
			Parameter.Add( new NcPara( "ExB", 0.0, exBegin ) );
			Parameter.Add( new NcPara( "ExE", 0.0, exEnd ) );
			Parameter.Add( new NcPara( "SEG", 0.0, segments ) );
		}

		protected SolidCylinder( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

		public override NcBaseObj Clone( object parentObj )
		{
			var newObj = new SolidCylinder( parentObj as NcBaseNode );
			newObj.Copy( this );
			return newObj;
		}

		public override bool CreateSolid( Matrix34 globMatrix )
		{
			try
			{
				double lenX = Parameter[0].mVal.dVal;
				double diameter = Parameter[1].mVal.dVal;
				double exBegin = Parameter[2].mVal.dVal;
				double exEnd = Parameter[3].mVal.dVal;
				// The cast cuts off the fraction and fewer than three segments become three, e.g.
				// 2.7 gives 2, then 3.
				int segments = Math.Max( 3, (int)Parameter[4].mVal.dVal );
				double sumX = lenX + exBegin + exEnd;
				if( sumX <= 0.0 || diameter <= 0.0 )
				{
					return false;
				}
				// The rod is turned onto x, then shifted so the LX part is centred on the origin;
				// e.g. LX 100, ExB 10, ExE 20 give sumX 130 and a shift of -60, so the rod runs
				// from x = -60 to 70.
				Matrix34 matrix = AlongX * Matrix34.Translation( -0.5 * lenX - exBegin, 0.0, 0.0 ) * globMatrix;
				Solid solid = new Solid();
				// The radius is half the diameter.
				solid.Cylinder( 0.5 * diameter, sumX, segments, mMatID, mMatID, mMatID );
				solid.Transform( new Matrix4( matrix ) );
				mSolid = new SolidObj( matrix, this, solid, null );
				return true;
			}
			catch
			{
				// Any failure while building gives false and leaves mSolid as it was.
				return false;
			}
		}
	}
}
