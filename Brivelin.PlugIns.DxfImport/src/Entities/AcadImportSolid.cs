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
	/// Represents an AutoCAD SOLID object used for import operations.
	/// </summary>
	[Serializable]
	public class AcadImportSolid : AcadImportEntity, IDisposable
	{
		/// <summary>
		/// Outline points.
		/// </summary>
		private readonly Poly3 poly;
		/// <summary>
		/// Backing store for 'LineProps'
		/// </summary>
		private LineProperties m_LineProps;
		/// <summary>
		/// Backing store for 'FillProps'
		/// </summary>
		private FillProperties m_FillProps;

		#region Initialization and disposal

		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="poly"></param>
		public AcadImportSolid(TeighaX.IAcadEntity entity, Poly3 poly) 
			: base(entity)
		{
			// The outline is kept by reference, so the caller's Poly3 moves along with this
			// entity.
			this.poly = poly;
			this.m_LineProps = new LineProperties();
			// Solids are always created with a solid black fill; colour from the drawing is not
			// applied here.
			this.m_FillProps = new FillProperties( FillStyle.Solid, System.Drawing.Color.Black );
		}
		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source"></param>
		public AcadImportSolid(AcadImportSolid source) 
			: base(source)
		{
			// Each member is cloned so the copy shares no geometry or style objects with the
			// source.
			this.poly = (Poly3)source.poly.Clone();
			this.m_LineProps = (LineProperties)source.m_LineProps.Clone();
			this.m_FillProps = (FillProperties)source.m_FillProps.Clone();
		}
		/// <summary>
		/// De-serialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected AcadImportSolid(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{	
			// The keys "poly", "LineProps" and "FillProps" must stay in step with GetObjectData,
			// or saved data no longer restores.
			this.poly = (Poly3)info.GetValue("poly", typeof(Poly3)) ;
			this.m_LineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties)) ;
			this.m_FillProps = (FillProperties)info.GetValue("FillProps", typeof(FillProperties)) ;
		}
		/// <summary>
		/// Creates a copy of this object inheriting <see cref="ICloneable"/>
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			return new AcadImportSolid(this);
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
						// Both property objects are disposed and then set to null, so the
						// LineProps and FillProps properties return null after disposal.
						this.m_LineProps.Dispose( );
						this.m_LineProps = null;
					}
					if( this.m_FillProps != null )
					{
						this.m_FillProps.Dispose( );
						this.m_FillProps = null;
					}
				}
			}
			// The flag is set outside the disposing branch, so repeated calls stay harmless.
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
			info.AddValue("FillProps", this.m_FillProps);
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
				return;
			}
			AcadImportSolid destAsThis = destEntity as AcadImportSolid;
			if( destAsThis == null )
			{
				throw new BaseArgumentException( "Parameter 'destEntity' is not of type 'AcadImportSolid'!");
			}
			// Type checks run before any copying, so a wrong target type throws before anything
			// has been written to it.
			base.CopyValuesTo(destEntity);
			destAsThis.poly.CopyValuesFrom(this.poly);
			destAsThis.m_LineProps.CopyValuesFrom(this.m_LineProps);
			// Values are copied into the destination's existing fill object instead of replacing
			// it, so outside references to FillProps stay current.
			destAsThis.m_FillProps.CopyValuesFrom(this.m_FillProps);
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

			// Unlike the polyline, the outline is filled with m_FillProps; the Z values are
			// dropped in Poly2.
			return new V2DPolygon(new Poly2(poly), this.m_FillProps, this.m_LineProps, behaviorFlags);

		}
		/// <summary>
		/// Calculates the bounding box including this V2D object.
		/// </summary>
		/// <param name="boundingBox"></param>
		public override void AddBounds(BBox2 boundingBox)
		{
			BBox3 bbox = this.poly.GetBBox();
			boundingBox.AddBounds(bbox);
		}
		/// <summary>
		/// Moves an object.
		/// </summary>
		/// <param name="translation"></param>
		public override void Translate(Vector2 translation)
		{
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
		/// <summary>
		/// Provides access to the <see cref="FillProperties"/> used by this class.
		/// </summary>
		public FillProperties FillProps
		{
			get
			{
				return this.m_FillProps;
			}
		}

		#endregion
	}
}
