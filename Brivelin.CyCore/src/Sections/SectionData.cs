/*
 * Groups one or more SectionBoxes into one section. It derives the combined section line, the
 * clipping planes of all boxes, a footprint polygon and the view transformation for the section
 * view. BSection reads the first box for drawing and uses TotalSectionLine to find its linked
 * view.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Sections
{
	[Serializable()]	
	public class SectionData : ICloneable, ISerializable
	{
		public SectionData( SectionBox sectionBox )
		{
			if( sectionBox == null )
				throw new BaseArgumentNullException( "sectionBox" );

			// The public constructor always creates a list with exactly one box. Further boxes can
			// come only through the list returned by SectionBoxes or from a stream.
			sectionBoxes_	= new SectionBoxList( 1 );
			
			sectionBoxes_.Add( sectionBox );
		}
		public SectionData( SectionData source )
		{
			if( source == null )
				throw new BaseArgumentNullException( "source" );

			sectionBoxes_	= source.sectionBoxes_.Copy();
		}
		/// <summary>
		/// Special constructor for serialization
		/// </summary>
		/// <param name="info">serialization info</param>
		/// <param name="context">streaming context</param>
		protected SectionData( SerializationInfo info, StreamingContext context )
		{
			sectionBoxes_	= info.GetValue( "SectionBoxes", typeof( SectionBoxList ) ) as SectionBoxList;
		}

		public SectionBoxList SectionBoxes
		{
			get
			{
				return sectionBoxes_;
			}
		}

		/// <summary>
		/// Gets the line of all combined section lines
		/// </summary>
		public Line3 TotalSectionLine
		{
			get
			{
				if( sectionBoxes_ == null || sectionBoxes_.Count < 1 || sectionBoxes_[0] == null )
					throw new BaseNullReferenceException( "Member 'SectionBoxes' or one of it's members is null" );
				
				// The boxes are treated as a chain: the line starts at the first box's start and
				// ends after adding every box's line direction. For a start of (0,0,0) and
				// directions (2,0,0) and (0,3,0), the line ends at (2,3,0).
				Vector3 start	= sectionBoxes_[0].LineStart;

				Vector3 end		= start;

				foreach( SectionBox sBox in sectionBoxes_ )
				{
					end	+= sBox.LineDirection;
				}

				return new Line3( start, end );
			}
		}
		public Plane[] GetClippingPlanes()
		{
			Plane[]	planes;

			int count	= 0;
			
			// A first pass counts the planes of all boxes so that the result array can be sized
			// exactly. A second pass fills it with clones, keeping any null entries. With no
			// planes at all, the result is null.
			foreach( SectionBox sBox in sectionBoxes_ )
			{
				planes	= sBox.GetClippingPlanes();

				if( planes != null )
					count += planes.Length;
			}

			if( count > 0 )
			{
				planes	= new Plane[count];

				count	= 0;

				foreach( SectionBox sBox in sectionBoxes_ )
				{
					Plane[] bPlanes	= sBox.GetClippingPlanes();

					if( bPlanes != null )
					{
						foreach( Plane plane in bPlanes )
						{
							if( plane != null )
								planes[ count ] = plane.Clone() as Plane;
							else
								planes[ count ] = null;

							count++;
						}
					}
				}
			}
			else
				planes	= null;

			return planes;
		}

		/// <summary>
		/// Gets the footprint of the section
		/// within 3D space
		/// </summary>
		/// <returns>The footprint</returns>
		public Poly3 GetSectionPoly()
		{
			Poly3 poly					= null;

			Vector3List polyPoints		= new Vector3List();
			Vector3 sectionLineStart;
			Vector3 sectionLineEnd;

			// Start and end of each non-null box are collected in order. Then two points are
			// added: the last point plus the last box's view direction, and the first start plus
			// the first view direction. For a single box this closes the rectangle S, S+L, S+L+V,
			// S+V.
			foreach( SectionBox sBox in sectionBoxes_ )
				if( sBox != null )
				{
					sectionLineStart	= new Vector3( sBox.LineStart );
					sectionLineEnd		= sBox.LineStart + sBox.LineDirection;

					polyPoints.Add( sectionLineStart );
					polyPoints.Add( sectionLineEnd );
				}

			if( polyPoints.Count < 2 )
				return poly;
			else
			{
			
				Vector3 lastPoint	= polyPoints[polyPoints.Count - 1];

				if( lastPoint != null )
				{
					SectionBox lastBox	= sectionBoxes_[sectionBoxes_.Count - 1];
					
					if( lastBox != null )
					{
						Vector3 verticalPoint	= lastPoint + lastBox.ViewDirection;
						
						polyPoints.Add( verticalPoint );

						SectionBox firstBox		= sectionBoxes_[0];
						
						if( firstBox != null )
						{
							Vector3 firstSectionStart	= firstBox.LineStart + firstBox.ViewDirection;
							polyPoints.Add( firstSectionStart );
						}
					}
				}

				// A polygon is returned only when at least 4 points came together. Otherwise the
				// result is null.
				if( polyPoints.Count >= 4 )
					poly	= new Poly3( polyPoints, true );

				return poly;
			}
		}

		public Matrix4 CreateViewTranformation()
		{
			if( sectionBoxes_ == null || sectionBoxes_.Count == 0 )
				return null;

			// Only the first box defines the view. Its line start becomes the origin; the axes are
			// the unit section line, its cross product with the unit view direction, and the unit
			// view direction.
			SectionBox sBox		= sectionBoxes_[0];

			Matrix4	mat						= new Matrix4();

			Vector3 normalizedSectionLine	= sBox.LineDirection.Normalized();
			Vector3 normalizedViewDir		= sBox.ViewDirection.Normalized();

			mat.SetCoordinateSystem( sBox.LineStart, normalizedSectionLine, normalizedSectionLine.CrossProduct( normalizedViewDir ), normalizedViewDir );

			return mat;
		}

		#region ISerializable Members

		public virtual void GetObjectData
		(
			SerializationInfo						info, 
			StreamingContext						context
		)
		{
			info.AddValue( "SectionBoxes",	sectionBoxes_ );
		}
		#endregion

		#region ICloneable Members

		public object Clone()
		{
			return new SectionData( this );
		}
		#endregion

		private readonly SectionBoxList				sectionBoxes_;
	}
}
