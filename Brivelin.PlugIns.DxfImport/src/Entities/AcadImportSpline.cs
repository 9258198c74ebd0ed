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
	/// Represents an AutoCAD spline object used for import operations.
	/// </summary>
	[Serializable]
	public class AcadImportSpline : AcadImportEntity, IDisposable
	{
		/// <summary>
		/// Spline built from the control points.
		/// </summary>
		private readonly Spline3 m_Spline;
		/// <summary>
		/// Backing store for 'LineProps'
		/// </summary>
		private LineProperties m_LineProps;

		#region Initialization and disposal

		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="controlPoints"></param>
		public AcadImportSpline(TeighaX.IAcadEntity entity, Poly3 controlPoints) 
			: base(entity)
		{
			// The spline is built once from the control points; the Poly3 itself is not kept.
			this.m_Spline = new Spline3(controlPoints);
			this.m_LineProps = new LineProperties();
		}
		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source"></param>
		public AcadImportSpline(AcadImportSpline source) 
			: base(source)
		{
			this.m_Spline = (Spline3)source.m_Spline.Clone();
			this.m_LineProps = (LineProperties)source.m_LineProps.Clone();
		}
		/// <summary>
		/// De-serialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected AcadImportSpline(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{	
			// The key "spline" differs from the field name and must match the key written in
			// GetObjectData.
			this.m_Spline = (Spline3)info.GetValue("spline", typeof(Spline3)) ;
			this.m_LineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
		}
		/// <summary>
		/// Creates a copy of this object inheriting <see cref="ICloneable"/>
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			return new AcadImportSpline(this);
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
						this.m_LineProps.Dispose();
						this.m_LineProps = null;
					}
				}
			}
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
			info.AddValue("spline", this.m_Spline);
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
				return;
			}
			AcadImportSpline destAsThis = destEntity as AcadImportSpline;
			if( destAsThis == null )
			{
				throw new BaseArgumentException( "Parameter 'destEntity' is not of type 'AcadImportSpline'!");
			}
			base.CopyValuesTo(destEntity);
			destAsThis.m_Spline.CopyValuesFrom(this.m_Spline);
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

			// The curve is discretized again on every call, so the drawn polygon always reflects
			// the current spline.
			Poly3 discretizedPoints = this.m_Spline.Discretize();

			// The discretized curve is drawn without fill, as an open outline.
			return new V2DPolygon(new Poly2(discretizedPoints), FillProperties.Empty, this.m_LineProps, behaviorFlags);
		}
		/// <summary>
		/// Calculates the bounding box including this V2D object.
		/// </summary>
		/// <param name="boundingBox"></param>
		public override void AddBounds(BBox2 boundingBox)
		{
			// The bounds come from the same discretization as the drawing, so they fit the drawn
			// shape rather than the control points.
			Poly3 discretizedPoints = this.m_Spline.Discretize();
			BBox3 bbox = discretizedPoints.GetBBox();

			boundingBox.AddBounds(bbox);
		}
		/// <summary>
		/// Moves an object.
		/// </summary>
		/// <param name="translation"></param>
		public override void Translate(Vector2 translation)
		{
			// The 2D offset is widened to a Vector3 so the spline can be moved as a whole.
			this.m_Spline.Translate(new Vector3(translation));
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
