/*
 * Records one insertion of a named block: where it is placed, whether it is visible, and its scale
 * factors and rotation, all taken from an IAcadBlockReference at creation. It produces no drawing
 * object of its own. GetTransformation combines scaling, rotation and insertion point into one
 * matrix. Serialization is versioned: GetObjectData writes version 11 with all fields, while the
 * deserialization constructor reads scaling only from version 10 and rotation only from version
 * 11, using defaults for older data. AddBounds and Translate use the insertion point alone.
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

using TeighaX;

namespace Brivelin.PlugIns.DxfImport.Entities
{
    [Serializable]
    public class AcadImportBlockReference : AcadImportEntity
	{
        #region Member variables.
        /// <summary>
        /// Current serialization version. Fields added in a later version are read only when the
        /// stored Version is at least that version.
        /// </summary>
        private const int versionId = 11;
		#endregion

		#region Data object.
        private readonly Vector3 _point;
        private String _name;
        private bool _visible;
        private readonly Vector3 _scaling;
        private double _rotation;
		#endregion
	
		#region Constructors
        public AcadImportBlockReference( IAcadEntity entity, Vector3 point )
            : base( entity )
		{
            // Objects created from an entity carry the current version.
            this.Version = AcadImportBlockReference.versionId;

            // Test arguments.
            IAcadBlockReference block = entity as IAcadBlockReference;
            // Any entity other than a block reference is rejected with an exception that names the
            // parameter.
            if ( block == null )
            {
                throw new BaseArgumentException( "Entity is not an 'IAcadBlockReference'.", "entity" );
            }

            this._point = point;

            this._name = block.Name;
            this._visible = block.Visible;

            this._scaling = new Vector3( block.XScaleFactor, block.YScaleFactor, block.ZScaleFactor );
            this._rotation = block.Rotation;
		}

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public AcadImportBlockReference( AcadImportBlockReference source )
            : base( source )
		{
            // The vectors are cloned, so moving or rescaling the copy leaves the source as it is.
            this._point = (Vector3)source._point.Clone();
            this._name = source._name;
            this._visible = source._visible;

            this._scaling = (Vector3)source._scaling.Clone();
            this._rotation = source._rotation;
        }

		/// <summary>
		/// Ctor for deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
        protected AcadImportBlockReference( SerializationInfo info, StreamingContext context )
            : base( info, context )
		{
            this._point = (Vector3)info.GetValue( "point", typeof( Vector3 ) );

            this._name = info.GetString( "name" );
            this._visible = info.GetBoolean( "visible" );

            // Stays null if the data is older than version 10 or the value cannot be read, and the
            // default below then applies. Example: version 9 data gets scaling (1, 1, 1) and
            // rotation 0.
            this._scaling = null;

            try
            {
                if ( this.Version >= 10 )
                {
                    this._scaling = (Vector3)info.GetValue( "scaling", typeof( Vector3 ) );
                }
            }
            catch ( SerializationException exc )
            {
                // A missing value is logged rather than thrown, so older data still loads.
                Logging.Log( this, "Deserialization constructor", exc, LoggingType.kError );
            }

            if ( this._scaling == null )
            {
                // Default scaling is 1!
                this._scaling = new Vector3( 1.0d, 1.0d, 1.0d );
            }

            this._rotation = 0.0d;

            try
            {
                // Data stored as version 10 keeps its scaling but gets rotation 0.
                if ( this.Version >= AcadImportBlockReference.versionId )
                {
                    this._rotation = info.GetDouble( "rotation" );
                }
            }
            catch ( SerializationException  exc )
            {
                Logging.Log( this, "Deserialization constructor", exc, LoggingType.kError );
            }
		}
		#endregion

        #region ICloneable implementation
        public override object Clone()
        {
            return new AcadImportBlockReference( this );
        }
        #endregion

        #region Serialization
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
            // Set first, so an object loaded from older data is saved as the current version, with
            // every field below written.
            this.Version = AcadImportBlockReference.versionId;

			// Call base method.
            base.GetObjectData(info, context);

            info.AddValue( "point", this._point );

            info.AddValue( "name", this._name );
            info.AddValue( "visible", this._visible );

            info.AddValue( "scaling", this._scaling );
            info.AddValue( "rotation", this._rotation );
		}
        #endregion


        #region Methods
        public override void CopyValuesTo(AcadImportEntity destEntity)
        {
            if (Object.ReferenceEquals(destEntity, null))
            {
                throw new BaseArgumentNullException("destEntity");
            }

            if (Object.ReferenceEquals(destEntity, this))
            {
                return;
            }

            AcadImportBlockReference blockRef = destEntity as AcadImportBlockReference;
            if (blockRef == null)
            {
                throw new BaseArgumentException(
                    "Parameter 'destEntity' is not of type 'AcadImportBlockReference'!");
            }

            base.CopyValuesTo(destEntity);

            // Readonly vectors are filled in place on the target rather than replaced.
            blockRef._point.CopyValuesFrom( this._point );

            blockRef._name = this._name;
            blockRef._visible = this._visible;

            blockRef._scaling.CopyValuesFrom( this._scaling );
            blockRef._rotation = this._rotation;
        }

        public override V2DObject CreateV2DObject()
        {
            // A block reference yields no drawing object of its own, so callers get null here.
            return null;
        }

		/// <summary>
		/// Adds the extents of this object to the bounding box.
		/// The parameters are supposed to be modified. This means, that
		/// if there is no valid bounding box set min.x > max.x.
		/// </summary>
		/// <param name="boundingBox"></param>
		public override void AddBounds(BBox2 boundingBox)
		{
			// Only the insertion point widens the box. Example: a box from (0, 0) to (10, 10) and
			// a point at (12, -3) becomes a box from (0, -3) to (12, 10).
			if ( this._point.x < boundingBox.min.x )
			{
                boundingBox.min.x = this._point.x;
			}
			if ( this._point.y < boundingBox.min.y )
			{
                boundingBox.min.y = this._point.y;
			}
			if ( this._point.x > boundingBox.max.x )
			{
                boundingBox.max.x = this._point.x;
			}
			if ( this._point.y > boundingBox.max.y )
			{
                boundingBox.max.y = this._point.y;
			}
		}

		public override void Translate(Vector2 translation)
		{
            // Moves the point in x and y; z is left unchanged.
            this._point.Translate( translation.x, translation.y, 0.0d );
		}
        #endregion

        #region Helper methods.
        public Matrix4 GetTransformation()
        {
            Matrix4 scaling = Matrix4.Scaling( this._scaling.x, this._scaling.y, this._scaling.z );
            // The scaling is combined with a rotation about z by the negated Rotation, and
            // PostTranslate then adds the insertion point as the translation.
            Matrix4 rotation = scaling * Matrix4.RotationZ( -this._rotation );
            
            rotation.PostTranslate( this.InsertionPoint );
            return rotation;
        }
        #endregion

        #region Properties
        public Vector3 InsertionPoint
        {
            get
            {
                return this._point;
            }
        }

        public String Name
		{
			get
			{
				return this._name;
			}
		}

        public bool Visible
        {
            get
            {
                return this._visible;
            }
        }

        public Vector3 Scaling
        {
            get
            {
                return this._scaling;
            }
        }

        public double Rotation
		{
			get
			{
				return this._rotation;
			}
        }
        #endregion
    }
}
