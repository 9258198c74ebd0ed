/*
 * Keeps a given solid in its node's coordinates, and each CreateSolid places a copy of it in world
 * coordinates, so the kept solid itself is never moved. It is written and read under "fixSolid" in
 * serialization, copied in Clone and disposed with the element.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CySolid;

namespace Brivelin.CyNcStruct.Solids
{
	/// <summary>
	/// A solid given as it is (imported or built elsewhere), in the coordinates of its node.
	/// </summary>
	[Serializable]
	public class SolidFix : NcBaseSolid
	{
		private Solid mFixSolid;

		internal SolidFix( NcBaseNode parent )
			: base( parent )
		{
		}

		/// <param name="solid">The solid; it is owned by this element from now on.</param>
		public SolidFix( NcBaseNode parent, string name, Solid solid )
			: base( parent )
		{
			Name = name;
			mFixSolid = solid;
		}

		protected SolidFix( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			mFixSolid = (Solid)info.GetValue( "fixSolid", typeof( Solid ) );
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
			info.AddValue( "fixSolid", mFixSolid );
		}

		public override NcBaseObj Clone( object parentObj )
		{
			var newObj = new SolidFix( parentObj as NcBaseNode );
			newObj.Copy( this );
			// The clone gets its own copy, so each element disposes only its own solid.
			newObj.mFixSolid = mFixSolid != null ? (Solid)mFixSolid.Clone() : null;
			return newObj;
		}

		public override bool CreateSolid( Matrix34 globMatrix )
		{
			if( mFixSolid == null )
			{
				return false;
			}
			try
			{
				// Transform changes the solid it is called on, so working on mFixSolid itself
				// would move it again on every call.
				Solid solid = (Solid)mFixSolid.Clone();
				solid.Transform( new Matrix4( globMatrix ) );
				// The placing matrix is the global one itself; unlike the brick, there is no
				// centring shift.
				mSolid = new SolidObj( globMatrix, this, solid, null );
				return true;
			}
			catch
			{
				return false;
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			if( mFixSolid != null )
			{
				mFixSolid.Dispose();
				mFixSolid = null;
			}
		}
	}
}
