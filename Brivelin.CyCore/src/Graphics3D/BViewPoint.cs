/*
 * Holds a camera viewpoint as a document object: position, target, up direction, an orthographic
 * flag and a field of view. It also carries three settings blocks that are attached at
 * construction and found again by type. Copies for cloning and undo go through the copy
 * constructor. The five camera values are written to and read from serialization under fixed
 * names. SaveAsPicture renders the active 3D view from this camera and sends the image either to a
 * file or to the clipboard.
 */
namespace Brivelin.CyCore.Graphics3D
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Runtime.Serialization;

	using Brivelin.CyCore.Settings;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyMath;
	using Brivelin.PrilaZo;
	using Brivelin.CyVisu.Public;
	using ResourceHelper = Brivelin.CyCore.ResourceHelper;

	[Serializable]
	public class BViewPoint : BaseObject
	{
		#region Instance fields

		private bool ortho;
		/// <summary>
		/// The position starts at (0, 1, 0). The property setters copy values into these existing
		/// vectors rather than assigning new ones, so the readonly fields keep the same instance.
		/// </summary>
		private readonly Vector3 position = new Vector3( 0, 1, 0 );
		private readonly Vector3 target = new Vector3();
		private readonly Vector3 up = new Vector3();
		private double fieldOfView;

		#endregion // Instance fields

		#region Construction & initialization

		public BViewPoint( Document doc )
			: base( doc )
		{
			// Props, RenderProps and RaytraceProps fetch these blocks back by their type.
			objectProps.Add( new ViewPointProperties() );
			objectProps.Add( new RenderSettings() );
			objectProps.Add( new RaytraceSettings() );
		}

		public BViewPoint( BViewPoint source )
			: base( source )
		{
			this.ortho = source.Ortho;
			this.position = new Vector3( source.Position );
			this.target = new Vector3( source.Target );
			this.up = new Vector3( source.Up );
			this.FieldOfView = source.FieldOfView;
		}

		protected BViewPoint( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			// The keys must match the names that GetObjectData writes.
			this.fieldOfView = (double) info.GetValue( "FieldOfView", typeof( double ) );
			this.ortho = (bool) info.GetValue( "Ortho", typeof( bool ) );
			this.position = (Vector3) info.GetValue( "Position", typeof( Vector3 ) );
			this.target = (Vector3) info.GetValue( "Target", typeof( Vector3 ) );
			this.up = (Vector3) info.GetValue( "Up", typeof( Vector3 ) );
		}

		#endregion // Construction & initialization

		#region BaseObject overrides

		public override bool IsMutableBy( Modifications modification )
		{
			// Only Copy and Delete are accepted, which fits the empty geometric overrides below.
			if ( modification == Modifications.Copy || modification == Modifications.Delete )
			{
				return true;
			}

			return false;
		}

		public override void UpdateModified( BaseObjectEventArgs eventArgs )
		{
		}

		/// <summary>
		/// This override and the transform and representation overrides around it do nothing.
		/// Moving, rotating, mirroring or transforming the object, or inserting it into a 2D or 3D
		/// view, leaves the camera values unchanged and adds no undo entry.
		/// </summary>
		public override void Move( Vector3 translation, bool createUndoEntry )
		{
		}

		public override void Rotate( Vector3 center, Vector3 axis, double angle, bool createUndoEntry )
		{
		}

		public override void Mirror( Vector3 center, Vector3 axis, bool createUndoEntry )
		{
		}

		public override void Mirror( Plane plane, bool createUndoEntry )
		{
		}

		public override void Transform( Matrix4 matrix, bool createUndoEntry )
		{
		}

		public override void Insert2DRep( ViewMan2D viewMan )
		{
		}

		public override void Insert3DRep( ViewMan3D viewMan )
		{
		}

		public override void RemoveRepresentation( ViewMan viewMan, bool updateOnly )
		{
		}

		public override object Clone()
		{
			BViewPoint copy = new BViewPoint( this );

			// Clone gives the copy a new identity. CloneUndo below does not set a new objectGuid.
			copy.objectGuid = Guid.NewGuid();

			return copy;
		}

		public override object CloneUndo()
		{
			return new BViewPoint( this );
		}

		#endregion BaseObject overrides

		#region Serializable

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			info.AddValue( "Position", this.position );
			info.AddValue( "Target", this.target );
			info.AddValue( "Up", this.up );

			info.AddValue( "Ortho", this.ortho );
			info.AddValue( "FieldOfView", this.fieldOfView );
		}

		#endregion // Serializable

		#region Dialog

		public override IList PreparePageDialog( CyDialogPageArgs args )
		{
			if ( args.PageDialog == null )
			{
				return null;
			}

			args.PageDialog.Text = ResourceHelper.GetString( "strViewPointTitle" );
			IList userPages = AddDialogPages( args );

			args.PageDialog.DataEventHandling = PageEventHandlingType.All;
			return userPages;
		}

		#endregion Dialog

		#region Rendering & Saving

		public bool SaveAsPicture()
		{
			// Rendering needs the active view's map to be a ViewMap3D; with any other map the
			// method returns false before rendering.
			ViewMap3D viewMap3D = Application.ActiveView.ViewMap as ViewMap3D;

			if ( viewMap3D == null )
			{
				return false;
			}

			Bitmap bmp;

			lock ( viewMap3D )
			{
				// A temporary camera node is filled from this viewpoint's fields, so the picture
				// is taken from the stored camera, not from the view's current one.
				ICameraNode camNode = SceneManager.CreateCameraNode();

				camNode.Position = this.position;
				camNode.Target = this.target;
				camNode.Up = this.up;

				camNode.Ortho = this.ortho;
				camNode.FieldOfView = this.fieldOfView;

				bmp = new Bitmap( viewMap3D.SavePicture( camNode, RenderProps.ImageWidth, RenderProps.ImageHeight ) );
			}

			try
			{
				// An existing target file is opened for writing and closed at once, as a write
				// check. If this throws, the error is logged and false is returned before anything
				// is saved.
				if ( System.IO.File.Exists( RenderProps.FileName ) )
				{
					System.IO.FileStream fs = System.IO.File.OpenWrite( RenderProps.FileName );
					fs.Close();
				}
			}
			catch ( Exception e )
			{
				Logging.Log( this, "SaveAsPicture", e, LoggingType.Error );
				return false;
			}

			// Choosing the MemoryBmp format puts a copy of the image on the clipboard instead of
			// writing RenderProps.FileName.
			if ( RenderProps.CurrentFileFormat.Guid == System.Drawing.Imaging.ImageFormat.MemoryBmp.Guid )
			{
				System.Windows.Forms.Clipboard.SetDataObject( new Bitmap( bmp ) );
			}
			else
			{
				bmp.Save( RenderProps.FileName, RenderProps.CurrentFileFormat );
			}

			bmp.Dispose();
			return true;
		}

		#endregion // Rendering & Saving

		#region Properties

		public Vector3 Position
		{
			get
			{
				return position;
			}
			set
			{
				position.CopyValuesFrom( value );
			}
		}

		public Vector3 Target
		{
			get
			{
				return target;
			}
			set
			{
				target.CopyValuesFrom( value );
			}
		}

		public Vector3 Up
		{
			get
			{
				return up;
			}
			set
			{
				// The new value is normalized before it is stored. The copy constructor and the
				// deserialization constructor set the field directly and skip this step.
				up.CopyValuesFrom( value.Normalized() );
			}
		}

		public double FieldOfView
		{
			get { return this.fieldOfView; }
			set { this.fieldOfView = value; }
		}

		public bool Ortho
		{
			get { return this.ortho; }
			set { this.ortho = value; }
		}

		public ViewPointProperties Props
		{
			// This returns the block that the document constructor added, found by its type.
			get { return (ViewPointProperties) objectProps.GetTypedObject( typeof( ViewPointProperties ) ); }
		}

		public RenderSettings RenderProps
		{
			get { return (RenderSettings) objectProps.GetTypedObject( typeof( RenderSettings ) ); }
		}

		public RaytraceSettings RaytraceProps
		{
			get { return (RaytraceSettings) objectProps.GetTypedObject( typeof( RaytraceSettings ) ); }
		}

		#endregion Properties

		#region Equal methods

		public static bool operator ==( BViewPoint left, BViewPoint right )
		{
			// Identical references count as equal, including two nulls. If exactly one side is
			// null, the result is false.
			if ( object.ReferenceEquals( left, right ) )
			{
				return true;
			}
			if ( object.ReferenceEquals( left, null ) || object.ReferenceEquals( right, null ) )
			{
				return false;
			}

			return left.Equals( right );
		}

		public static bool operator !=( BViewPoint left, BViewPoint right )
		{
			return !( left == right );
		}

		public override bool Equals( object obj )
		{
			BViewPoint viewPoint = obj as BViewPoint;

			// The cast makes this null test use the operator above rather than Equals, which
			// avoids recursion.
			if ( viewPoint == (BViewPoint) null )
			{
				return false;
			}

			// The vectors are compared with NearEqual. The field of view is rounded to four
			// decimals first, so 45.00001 and 45.00004 both become 45.0 and compare as equal.
			return this.position.NearEqual( viewPoint.Position ) && this.target.NearEqual( viewPoint.Target ) && this.up.NearEqual( viewPoint.up ) && this.ortho == viewPoint.Ortho && Util.Round( this.fieldOfView, 4 ) == Util.Round( viewPoint.FieldOfView, 4 );
		}

		public override int GetHashCode()
		{
			// This combines the hashes of the same five values with XOR.
			return this.position.GetHashCode() ^ this.target.GetHashCode() ^ this.up.GetHashCode() ^ this.ortho.GetHashCode() ^ this.fieldOfView.GetHashCode();
		}

		#endregion // Equal methods

	}
}
