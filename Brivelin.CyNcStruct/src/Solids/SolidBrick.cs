using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CySolid;

namespace Brivelin.CyNcStruct.Solids
{
	/// <summary>
	/// A box of LX x WY x HZ centred on the origin of its node (before its own movements).
	/// </summary>
	[Serializable]
	public class SolidBrick : NcBaseSolid
	{
		internal SolidBrick( NcBaseNode parent )
			: base( parent )
		{
		}

		public SolidBrick( NcBaseNode parent, string name, string lenX, string widthY, string heightZ )
			: base( parent )
		{
			Name = name;
			Parameter.SetCapacity( 3 );
			Parameter.Add( new NcPara( "LX", 0.0, lenX ) );
			Parameter.Add( new NcPara( "WY", 0.0, widthY ) );
			Parameter.Add( new NcPara( "HZ", 0.0, heightZ ) );
		}

		protected SolidBrick( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

		public override NcBaseObj Clone( object parentObj )
		{
			var newObj = new SolidBrick( parentObj as NcBaseNode );
			newObj.Copy( this );
			return newObj;
		}

		/// <summary>A brick with a side of zero or less is not made.</summary>
		public override bool CreateSolid( Matrix34 globMatrix )
		{
			try
			{
				double lenX = Parameter[0].mVal.dVal;
				double widthY = Parameter[1].mVal.dVal;
				double heightZ = Parameter[2].mVal.dVal;
				if( lenX <= 0.0 || widthY <= 0.0 || heightZ <= 0.0 )
				{
					return false;
				}
				Matrix34 matrix = Matrix34.Translation( -0.5 * lenX, -0.5 * widthY, -0.5 * heightZ ) * globMatrix;
				Solid solid = new Solid();
				solid.Box( new Vector3( lenX, widthY, heightZ ), mMatID, mMatID, mMatID );
				solid.Transform( new Matrix4( matrix ) );
				mSolid = new SolidObj( matrix, this, solid, null );
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
