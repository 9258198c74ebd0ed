using System;
using System.Runtime.Serialization;


using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.PlugIns.DxfImport.Entities
{
	/// <summary>
	/// Represents an AutoCAD polyline object used for import operations.
	/// </summary>
	[Serializable]
	public class AcadImportPolyLine : AcadImportEntity, IDisposable
	{
		/// <summary>
		/// Polyline points.
		/// </summary>
		private readonly Poly3 poly;
		/// <summary>
		/// Backing store for 'LineProps'
		/// </summary>
		private LineProperties m_LineProps;

		#region Initialization and disposal

		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="poly"></param>
		public AcadImportPolyLine(TeighaX.IAcadEntity entity, Poly3 poly) 
			: base(entity)
		{
			// The polyline is stored by reference, so later changes to the passed Poly3, or a
			// Translate here, are seen on both sides.
			this.poly = poly;
			this.m_LineProps = new LineProperties();
		}
		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source"></param>
		public AcadImportPolyLine(AcadImportPolyLine source) 
			: base(source)
		{
			// Deep copies keep the clone independent, so translating or restyling one copy leaves
			// the other untouched.
			this.poly = (Poly3)source.poly.Clone();
			this.m_LineProps = (LineProperties)source.m_LineProps.Clone();
		}
		/// <summary>
		/// De-serialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected AcadImportPolyLine(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{	
			// These keys must match the names written in GetObjectData, or restoring throws a
			// SerializationException.
			this.poly = (Poly3)info.GetValue("poly", typeof(Poly3)) ;
			this.m_LineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
		}
		/// <summary>
		/// Creates a copy of this object inheriting <see cref="ICloneable"/>
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			return new AcadImportPolyLine(this);
		}				
		#endregion

		#region Dispose implementation

		/// <summary>
		/// Backing store for 'Disposed'
		/// </summary>
		private bool m_Disposed;

		/// <summary>
		/// Performs actual object disposal.
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose( bool disposing )
		{
			if( !m_Disposed )
			{
				if( disposing )
				{
					// Managed cleanup
					if( this.m_LineProps != null )
					{
						// LineProps is set to null after disposal, so the LineProps property
						// returns null from then on.
						this.m_LineProps.Dispose( );
						this.m_LineProps = null;
					}
				}
			}
			// The flag is set even when disposing is false, so a second Dispose call does nothing.
			m_Disposed = true;
		}
		/// <summary>
		/// Consumer initiated disposal.
		/// </summary>
		public void Dispose( )
		{
			this.Dispose( true );
		}		
		#endregion

		/// <summary>
		/// Serializes this object inheriting <see cref="ISerializable"/>
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
			info.AddValue("poly", this.poly);
			info.AddValue("LineProps", this.m_LineProps);
		}
		/// <summary>
		/// Copies all members to another instance of this class.
		/// </summary>
		/// <param name="destEntity"></param>
		public override void CopyValuesTo(AcadImportEntity destEntity)
		{
			if( object.ReferenceEquals( destEntity, null ) )
			{
				throw new BaseArgumentNullException( "destEntity" );
			}
			if( object.ReferenceEquals( destEntity, this ) )
			{
				// Copying onto itself is a no-op, which avoids copying values from an object onto
				// the same object.
				return;
			}
			AcadImportPolyLine destAsThis = destEntity as AcadImportPolyLine;
			if( destAsThis == null )
			{
				throw new BaseArgumentException( "Parameter 'destEntity' is not of type 'AcadImportPolyLine'!");
			}

			base.CopyValuesTo (destEntity);
			// The destination keeps its own Poly3 and LineProperties instances and only their
			// values are overwritten, so references held to them stay valid.
			destAsThis.poly.CopyValuesFrom(this.poly);
			destAsThis.m_LineProps.CopyValuesFrom(this.m_LineProps);
		}
		/// <summary>
		/// Creates a new V2D object from data inside this object.
		/// </summary>
		/// <returns></returns>
		public override V2DObject CreateV2DObject()
		{
			V2DObjectBehaviorFlags behaviorFlags = V2DObjectBehaviorFlags.Selectable
				| V2DObjectBehaviorFlags.VirtualSpaceDependent
				| V2DObjectBehaviorFlags.DrawZoomed;

			// The polyline is drawn as a V2DPolygon with an empty fill, so only the outline shows;
			// the Z coordinates are dropped when converting to Poly2.
			return new V2DPolygon(new Poly2(poly), FillProperties.Empty, this.m_LineProps, behaviorFlags);
		}
		/// <summary>
		/// Calculates the bounding box including this V2D object.
		/// </summary>
		/// <param name="boundingBox"></param>
		public override void AddBounds(BBox2 boundingBox)
		{
			// The 3D box is merged into the 2D box, so only its X and Y extents are expected to
			// matter.
			BBox3 bbox = this.poly.GetBBox();
			boundingBox.AddBounds(bbox);
		}
		/// <summary>
		/// Moves an object.
		/// </summary>
		/// <param name="translation"></param>
		public override void Translate(Vector2 translation)
		{
			// The move is applied only in X and Y; Z is left unchanged.
			this.poly.Translate(translation.x, translation.y, 0.0);
		}


		#region Properties

		/// <summary>
		/// Provides access to the <see cref="LineProperties"/> used by this class.
		/// </summary>
		public LineProperties LineProps
		{
			get
			{
				return this.m_LineProps;
			}
		}

		#endregion
	}
}
