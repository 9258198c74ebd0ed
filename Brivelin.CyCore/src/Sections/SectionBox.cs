/*
 * Describes one box of a section: a start point, a section-line vector, a view-direction vector
 * and fixed limit flags, from which it derives clipping planes. Planes are built at construction,
 * or lazily on first request after deserialization, and then cached. The copy constructor
 * duplicates the vectors and clones each cached plane.
 */
using System;

using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Sections
{
	[Serializable()]	
	public class SectionBox : ICloneable, ISerializable
	{
		/// <summary>
		/// Creates a new instance of the section box class.
		/// </summary>
		/// <param name="lineStart">Start of the section within the view.</param>
		/// <param name="lineDirection">Vector which defines the direction of the section line</param>
		/// <param name="viewDirection">Vector which defines the view direction of the section</param>
		public SectionBox
		(
			Vector3			lineStart,
			Vector3			lineDirection,
			Vector3			viewDirection
		)
		{
			// Every vector must be non-null, because CreateClippingPlanes uses all three at once.
			if( lineStart == null )
				throw new BaseArgumentNullException( "lineStart" );
			else
				lineStart_			= lineStart;

			if( lineDirection == null )
				throw new BaseArgumentNullException( "lineDirection" );
			else
				lineDirection_		= lineDirection;

			if( viewDirection == null )
				throw new BaseArgumentNullException( "viewDirection" );
			else
				viewDirection_		= viewDirection;

			CreateClippingPlanes();
		}
		/// <summary>
		/// The vectors and the cached planes are duplicated, so a clone shares no plane objects
		/// with its source.
		/// </summary>
		public SectionBox( SectionBox source )
		{
			if( source == null )
				throw new BaseArgumentNullException( "source" );
			else
			{
				lineStart_				= new Vector3( source.lineStart_ );
				lineDirection_			= new Vector3( source.lineDirection_ );
				viewDirection_			= new Vector3( source.viewDirection_ );

				lateralLimited_			= source.lateralLimited_;
				limitedDepth_			= source.limitedDepth_;
					
				hasLowerLevel_			= source.hasLowerLevel_;
				lowerLevel_				= source.lowerLevel_;

				hasUpperLevel_			= source.hasUpperLevel_;
				upperLevel_				= source.upperLevel_;

				if( source.clippingPlanes_ != null )
				{
					clippingPlanes_		= new Plane[source.clippingPlanes_.Length];

					int i				= 0;
					
					foreach( Plane plane in source.clippingPlanes_ )
					{
						clippingPlanes_[i]	= plane.Clone() as Plane;

						++i;
					}
				}
			}
		}

		/// <summary>
		/// Special constructor for serialization
		/// </summary>
		/// <param name="info">serialization info</param>
		/// <param name="context">streaming context</param>
		protected SectionBox( SerializationInfo info, StreamingContext context )
		{
			// The planes are not part of the stream. GetClippingPlanes rebuilds them on first use.
			lineStart_		= info.GetValue( "LineStart", typeof( Vector3 ) ) as Vector3;
			lineDirection_	= info.GetValue( "LineDirection", typeof( Vector3 ) ) as Vector3;
			viewDirection_	= info.GetValue( "ViewDirection", typeof( Vector3 ) ) as Vector3;

			lateralLimited_	= (bool) info.GetValue( "LateralLimited", typeof( bool ) );
			limitedDepth_	= (bool) info.GetValue( "LimitedDepth", typeof( bool ) );
				
			hasLowerLevel_	= (bool) info.GetValue( "HasLowerLevel", typeof( bool ) );
			lowerLevel_		= (double) info.GetValue( "LowerLevel", typeof( double ) );

			hasUpperLevel_	= (bool) info.GetValue( "HasUpperLevel", typeof( bool ) );
			upperLevel_		= (double) info.GetValue( "UpperLevel", typeof( double ) );
		}

		private void CreateClippingPlanes()
		{
			// The array size is one base plane, plus one for limited depth, plus two for lateral
			// limits. With the default flags both limits apply, giving 4.
			int count		= 1;

			if( limitedDepth_ )
				count++;

			if( lateralLimited_ )
				count+=2;

			clippingPlanes_		= new Plane[count];

			Vector3 pointOnPlane	= new Vector3( lineStart_ );
			// Plane 0 passes through the line start with a normal opposite the view direction.
			// Plane 1, at the far end of the view direction, faces along it. The two bound the
			// depth slab, with normals pointing away from each other.
			Vector3 normalDir		= viewDirection_.Normalized();

			normalDir.x				*= -1d;
			normalDir.y				*= -1d;
			normalDir.z				*= -1d;

			Plane plane			= new Plane( normalDir, pointOnPlane );

			clippingPlanes_[0]	= plane;

			if( limitedDepth_ )
			{
				pointOnPlane	= new Vector3( lineStart_ + viewDirection_ );
				normalDir		= viewDirection_.Normalized();

				plane			= new Plane( normalDir, pointOnPlane );

				clippingPlanes_[1]	= plane;
			}

			if( lateralLimited_ )
			{
				pointOnPlane	= new Vector3( lineStart_ );
				// Planes 2 and 3 pass through both ends of the section line, with normals pointing
				// outward along the line (minus at the start, plus at the end).
				normalDir		= lineDirection_.Normalized();

				normalDir.x		*= -1d;
				normalDir.y		*= -1d;
				normalDir.z		*= -1d;

				plane			= new Plane( normalDir, pointOnPlane );

				clippingPlanes_[2] = plane;

				
				pointOnPlane	= new Vector3( lineStart_ + lineDirection_ );
				normalDir		= lineDirection_.Normalized();

				plane			= new Plane( normalDir, pointOnPlane );

				clippingPlanes_[3] = plane;
			}
		}

		/// <summary>
		/// This method creates clipping planes which should be used for section creation.
		/// </summary>
		/// <returns>2 or 4 new planes.</returns>
		public Plane[] GetClippingPlanes()
		{
			// The cached array itself is returned, not copies. SectionData.GetClippingPlanes
			// clones each plane before handing them out.
			if( clippingPlanes_ == null )
				CreateClippingPlanes();

			return clippingPlanes_;
		}

		public Vector3 LineStart
		{
			get
			{
				return lineStart_;
			}
		}

		public Vector3 LineDirection
		{
			get
			{
				return lineDirection_;
			}
		}

		public Vector3 ViewDirection
		{
			get
			{
				return viewDirection_;
			}
		}

		public bool IsLateralLimited
		{
			get
			{
				return lateralLimited_;
			}
		}

		public bool HasLimitedDepth
		{
			get
			{
				return limitedDepth_;
			}
		}

		public bool HasLowerLevel
		{
			get
			{
				return hasLowerLevel_;
			}
		}

		public double LowerLevel
		{
			get
			{
				return lowerLevel_;
			}
		}

		public bool HasUpperLevel
		{
			get
			{
				return hasUpperLevel_;
			}
		}

		public double UpperLevel
		{
			get
			{
				return upperLevel_;
			}
		}


		#region ICloneable Members

		public object Clone()
		{
			return new SectionBox( this );
		}

		#endregion

		#region ISerializable Members

		public virtual void GetObjectData
		(
			SerializationInfo						info, 
			StreamingContext						context
		)
		{
			info.AddValue( "LineStart",			lineStart_ );
			info.AddValue( "LineDirection",		lineDirection_ );
			info.AddValue( "ViewDirection",		viewDirection_ );

			info.AddValue( "LateralLimited",	lateralLimited_ );
			info.AddValue( "LimitedDepth",		limitedDepth_ );

			info.AddValue( "HasLowerLevel",		hasLowerLevel_ );
			info.AddValue( "LowerLevel",		lowerLevel_ );

			info.AddValue( "HasUpperLevel",		hasUpperLevel_ );
			info.AddValue( "UpperLevel",		upperLevel_ );
		}
		#endregion

		private readonly Vector3		lineStart_;
		private readonly Vector3		lineDirection_;
		private readonly Vector3		viewDirection_;

		/// <summary>
		/// These flags and levels are only set by initializers, the copy constructor or
		/// deserialization. Boxes built by the public constructor are therefore always limited both
		/// laterally and in depth.
		/// </summary>
		private readonly bool			lateralLimited_		= true;
		private readonly bool			limitedDepth_		= true;
		
		private readonly bool			hasLowerLevel_		= false;
		private readonly double			lowerLevel_			= 0d;

		private readonly bool			hasUpperLevel_		= false;
		private readonly double			upperLevel_			= 0d;

		private Plane[]					clippingPlanes_;

	}
}
