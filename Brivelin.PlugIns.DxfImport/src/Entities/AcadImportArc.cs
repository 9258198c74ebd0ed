/*
 * Holds one arc taken from a drawing entity, as a 3D arc plus line properties, for later
 * conversion into a 2D polygon. The constructors build it from entity geometry, copy another arc,
 * or restore it from serialized data under the keys "arc" and "LineProps", which GetObjectData
 * writes. CreateV2DObject and AddBounds both discretize the arc into a polyline, so the drawn
 * shape and its bounds come from the same points. CopyValuesTo writes into the target's existing
 * arc and line-property objects instead of replacing them.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Base;

using Brivelin.CyCore;
using Brivelin.CyCore.V2D;

using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.DxfImport.Entities
{
    [Serializable]
    public class AcadImportArc : AcadImportEntity, IDisposable
	{
        #region Member variables.
        /// <summary>
        /// Readonly: Translate and CopyValuesTo change this object in place, and it is never
        /// replaced.
        /// </summary>
        private readonly Arc3 _arc;
        private LineProperties _lineProps;

        private bool disposed = false;
        #endregion

        #region Constructors
        public AcadImportArc(
            TeighaX.IAcadEntity entity,
            Vector3 center, double radius, Vector3 normal,
            Vector3 startPoint, Vector3 endPoint
            )
            : base(entity)
        {
            this._arc = new Arc3( center, radius, radius, startPoint, endPoint, normal );
            // A new arc starts with default line properties; the entity itself is passed only to
            // the base.
            this._lineProps = new LineProperties();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public AcadImportArc( AcadImportArc source )
            : base( source )
		{
            // Both parts are cloned, so changing the copy leaves the source's arc and line
            // properties as they are.
            this._arc = (Arc3)source._arc.Clone();
			this._lineProps = (LineProperties)source._lineProps.Clone();
		}

		/// <summary>
		/// Ctor for deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected AcadImportArc( SerializationInfo info, StreamingContext context )
            : base( info, context )
		{
            this._arc = (Arc3)info.GetValue( "arc", typeof( Arc3 ) );
			// The keys must match those written in GetObjectData.
			this._lineProps = (LineProperties)info.GetValue( "LineProps", typeof( LineProperties ) );
		}
		#endregion

        #region ICloneable implementation
        public override object Clone()
        {
            return new AcadImportArc( this );
        }
        #endregion


        #region IDispose Implementation
        /// <summary>
        /// Dispose method.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose( bool disposing )
        {
            // After the first call, later calls release nothing further.
            if ( !this.disposed )
            {
                if ( disposing )
                {
					if ( this._lineProps != null )
					{
						// Only the line properties are released, and LineProps returns null
						// afterwards.
						this._lineProps.Dispose();
						this._lineProps = null;
					}
                }
            }

            this.disposed = true;
        }

        public void Dispose()
        {
            Dispose( true );
        }
        #endregion


        #region Serialization
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Call base method.
			base.GetObjectData( info, context );

			info.AddValue( "arc", this._arc );
			info.AddValue( "LineProps", this._lineProps );
		}
        #endregion


        #region Methods
        public override void CopyValuesTo(AcadImportEntity destEntity)
        {
            if (Object.ReferenceEquals(destEntity, null))
            {
                throw new BaseArgumentNullException("destEntity");
            }

            // Copying an arc onto itself returns without changes.
            if (Object.ReferenceEquals(destEntity, this))
            {
                return;
            }

            AcadImportArc arc = destEntity as AcadImportArc;
            if (arc == null)
            {
                throw new BaseArgumentException(
                    "Parameter 'destEntity' is not of type 'AcadImportArc'!");
            }

            base.CopyValuesTo(destEntity);

            arc._arc.CopyValuesFrom( this._arc );
			arc._lineProps.CopyValuesFrom( this._lineProps );
        }

        public override V2DObject CreateV2DObject()
        {
            Poly3 p = this._arc.Discretize( false );
            // Converts the discretized 3D polyline into the 2D polyline the polygon needs.
            Poly2 p2d = new Poly2( p );

            // No fill is used; only the arc's own line properties are.
            return new V2DPolygon( p2d, Brivelin.CyGUI.Drawing.FillProperties.Empty, this._lineProps, V2DObjectBehaviorFlags.Default );
        }

		/// <summary>
		/// Adds the extents of this object to the bounding box.
		/// The parameters are supposed to be modified. This means, that
		/// if there is no valid bounding box set min.x > max.x.
		/// </summary>
		/// <param name="boundingBox"></param>
		public override void AddBounds(BBox2 boundingBox)
		{
            // get box of arc 
            Poly3 arcPoly = this._arc.Discretize( false );
            // The bounds come from the discretized points, so they follow the polyline rather than
            // the exact curve.
            BBox3 localBox = arcPoly.GetBBox();

			// add to bounding box
			boundingBox.AddBounds( localBox );
		}

        public override void Translate( Vector2 translation )
        {
            // The 2D offset is passed to the 3D arc as a Vector3.
            this._arc.Translate( new Vector3( translation ) );
        }

        #endregion

        #region Properties
        public LineProperties LineProps
        {
            get
            {
                return this._lineProps;
            }
        }
        #endregion
    }
}
