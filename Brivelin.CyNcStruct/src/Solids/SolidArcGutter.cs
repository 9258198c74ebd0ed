using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CySolid;

namespace Brivelin.CyNcStruct.Solids
{
	/// <summary>
	/// A half round gutter along x: the lower half of a pipe of outer diameter D and wall T,
	/// open at the top; the axis runs along the top edge (z = 0), length LX plus ExB before and
	/// ExE after, centred in x like the brick.
	/// </summary>
	[Serializable]
	public class SolidArcGutter : NcBaseSolid
	{
		/// <summary>The cylinder's z axis (from z = 0 up) turned onto x, y onto z.</summary>
		private static readonly Matrix34 AlongX = new Matrix34( 0, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0 );

		internal SolidArcGutter( NcBaseNode parent )
			: base( parent )
		{
		}

		public SolidArcGutter( NcBaseNode parent, string name, string lenX, string diameter, string thickness, string exBegin, string exEnd )
			: base( parent )
		{
			Name = name;
			Parameter.SetCapacity( 5 );
			Parameter.Add( new NcPara( "LX", 0.0, lenX ) );
			Parameter.Add( new NcPara( "D", 0.0, diameter ) );
			Parameter.Add( new NcPara( "T", 0.0, thickness ) );
			Parameter.Add( new NcPara( "ExB", 0.0, exBegin ) );
			Parameter.Add( new NcPara( "ExE", 0.0, exEnd ) );
		}

		protected SolidArcGutter( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

		public override NcBaseObj Clone( object parentObj )
		{
			var newObj = new SolidArcGutter( parentObj as NcBaseNode );
			newObj.Copy( this );
			return newObj;
		}

		/// <summary>Not made when the wall is not thinner than the radius.</summary>
		public override bool CreateSolid( Matrix34 globMatrix )
		{
			try
			{
				double lenX = Parameter[0].mVal.dVal;
				double radius = 0.5 * Parameter[1].mVal.dVal;
				double wall = Parameter[2].mVal.dVal;
				double exBegin = Parameter[3].mVal.dVal;
				double exEnd = Parameter[4].mVal.dVal;
				double sumX = lenX + exBegin + exEnd;
				if( sumX <= 0.0 || wall <= 0.0 || wall >= radius )
				{
					return false;
				}
				Matrix34 matrix = Matrix34.Translation( -0.5 * lenX - exBegin, 0.0, 0.0 ) * globMatrix;
				Solid pipe = new Solid();
				pipe.Cylinder( radius, sumX, Solid.DefaultNumberOfSegments, mMatID, mMatID, mMatID );
				Solid bore = new Solid();
				// Longer than the pipe at both ends, so the bore cuts through.
				bore.Cylinder( radius - wall, sumX + 2.0, Solid.DefaultNumberOfSegments, mMatID, mMatID, mMatID );
				bore.Translate( 0.0, 0.0, -1.0 );
				pipe.Difference( bore );
				bore.Dispose();
				pipe.Transform( new Matrix4( AlongX ) );
				// Keeps the lower half (z <= 0): a box under the axis.
				Solid lower = new Solid();
				lower.Box( new Vector3( sumX + 2.0, 2.0 * radius + 2.0, radius + 1.0 ), mMatID, mMatID, mMatID );
				lower.Translate( -1.0, -radius - 1.0, -radius - 1.0 );
				pipe.Intersection( lower );
				lower.Dispose();
				pipe.Transform( new Matrix4( matrix ) );
				mSolid = new SolidObj( matrix, this, pipe, null );
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
