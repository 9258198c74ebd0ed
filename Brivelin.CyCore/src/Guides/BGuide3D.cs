using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Guides {
	/// <summary>
	/// Summary description for BGuide.
	/// </summary>
	[Serializable]
	public class BGuide3D : BaseObject {

		[NonSerialized]
		private CyVisu.Public.ISceneNode visuObject;
		/// <summary>
		/// The end points are cloned on every way in, so this guide never shares a vector with the
		/// caller or with another guide.
		/// </summary>
		private readonly CyMath.Vector3 p1;
		private readonly CyMath.Vector3 p2;

		private readonly bool endless;

		/// <summary>
		/// May be null. A null plane is left out when saving, and files without the entry load back
		/// as null.
		/// </summary>
		private CyMath.Plane referencePlane;

		/// <summary>
		/// True, wenn das CAD-Objekt geloescht wurde und nicht mehr verwendet werden kann
		/// </summary>
		private bool disposed = false;


		#region Constructor
		/// <summary>
		/// Initializes a new instance of the BGuide3D class.
		/// </summary>
		/// <param name="doc">The document.</param>
		/// <param name="viewMap">The view map.</param>
		/// <param name="pt1">The pt1.</param>
		/// <param name="pt2">The pt2.</param>
		/// <param name="endless">if set to <c>true</c> [endless].</param>
		/// <param name="referencePlane">The reference plane.</param>
		public BGuide3D( Document doc, ViewMap3D viewMap, CyMath.Vector3 pt1, CyMath.Vector3 pt2, bool endless, CyMath.Plane referencePlane )
			: base( doc ) {
			// Clones keep later edits to the caller's vectors from moving this guide, since Move
			// translates p1 and p2 in place.
			p1 = (CyMath.Vector3)pt1.Clone();
			p2 = (CyMath.Vector3)pt2.Clone();
			this.endless = endless;
			// A null plane is allowed and stays null.
			this.referencePlane = referencePlane != null ? (CyMath.Plane)referencePlane.Clone() : null;
		}

		/// <summary>
		/// Copy constructor used by Clone and CloneUndo. Points and plane are cloned deeply, and
		/// the scene node is not copied, so the copy builds its own on the next Insert3DRep.
		/// </summary>
		public BGuide3D( BGuide3D source )
			: base( source ) {
			p1 = (CyMath.Vector3)source.p1.Clone();
			p2 = (CyMath.Vector3)source.p2.Clone();
			endless = source.endless;
			referencePlane = source.referencePlane != null ? (CyMath.Plane)source.referencePlane.Clone() : null;
		}

		/// <summary>
		/// True, wenn die Serialisierungsdaten einen Eintrag mit dem angegebenen Namen enthalten.
		/// </summary>
		/// <param name="info">Die Serialisierungsdaten.</param>
		/// <param name="key">Der Name des Eintrags.</param>
		private static bool SerEntryContainsKey( SerializationInfo info, string key ) {
			// SerializationInfo offers no lookup by name, and GetValue throws on a missing entry,
			// so the entries are scanned one by one.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while( enumerator.MoveNext() ) {
				if( enumerator.Current.Name == key ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Diese Methode wird aufgerufen, um ein Objekt mit einem Snapshot des Inhalts der Variablen zu deserialisieren.
		/// Implementiert ISerializable. <see cref="ISerializable"/>
		/// </summary>
		/// <param name="info">Das Parameter.</param>
		/// <param name="context">Der Kontext.</param>
		protected BGuide3D( SerializationInfo info, StreamingContext context )
			: base( info, context ) {

			p1 = (CyMath.Vector3)info.GetValue( "P1", typeof( CyMath.Vector3 ) );
			p2 = (CyMath.Vector3)info.GetValue( "P2", typeof( CyMath.Vector3 ) );
			endless = (bool)info.GetValue( "Endless", typeof( bool ) );

			// ReferencePlane is optional because GetObjectData writes it only when it is not null.
			// Saved data without it loads as a guide with no plane.
			if( SerEntryContainsKey( info, "ReferencePlane" ) ) {
				referencePlane = (CyMath.Plane)info.GetValue( "ReferencePlane", typeof( CyMath.Plane ) );
			} else {
				referencePlane = null;
			}
		}

		/// <summary>
		/// Releases the visualization object.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The finally block makes sure the base class is disposed even if releasing the scene
			// node throws.
			try {
				if( !disposed ) {
					if( disposing ) {
						if( visuObject != null ) {
							// The node was locked when created in Insert3DRep, so the lock is
							// cleared here before the scene manager is asked to dispose it.
							visuObject.LockDispose = false;
							CyVisu.Public.SceneManager.DisposeSceneNode( visuObject );
							visuObject = null;
						}
					}

					disposed = true;
				}
			} finally {
				base.Dispose( disposing );
			}
		}

		#endregion Constructor

		#region Public static functions

		/// <summary>
		/// A clone is a new object in the document. CloneUndo, by contrast, keeps the same
		/// identity.
		/// </summary>
		public override object Clone() {

			BGuide3D newObject = new BGuide3D( this );
			//Cloning erzeugt ein Duplikat ! Deshalb hier neuen GUID erzeugen !
			newObject.objectGuid = Guid.NewGuid();

			return newObject;
		}

		/// <summary>
		/// The keys written here must match the ones read by the deserializing constructor.
		/// </summary>
		public override void GetObjectData( SerializationInfo info, StreamingContext context ) {

			base.GetObjectData( info, context );

			info.AddValue( "P1", p1 );
			info.AddValue( "P2", p2 );
			info.AddValue( "Endless", endless );

			if( referencePlane != null ) {
				info.AddValue( "ReferencePlane", referencePlane );
			}
		}

		#endregion Public static functions

		#region Public functions

		/// <summary>
		/// True wenn das Objekt durch die Eigenschaft in der modification bearbeitet werden darf
		/// </summary>
		/// <param name="modification"></param>
		/// <returns></returns>
		public override bool IsMutableBy( Modifications modification ) {
			// Only deletion is allowed here, even though Move is implemented.
			return ( ( modification & Modifications.Delete ) != 0 );
		}


		/// <summary>
		/// UpdateModified
		/// </summary>
		/// <param name="eventArgs">eventArgs</param>
		public override void UpdateModified( BaseObjectEventArgs eventArgs ) {
		}

		/// <summary>
		/// Move
		/// </summary>
		/// <param name="translation">translation</param>
		/// <param name="createUndoEntry">createUndoEntry</param>
		public override void Move( CyMath.Vector3 translation, bool createUndoEntry ) {

			// The undo entry is added before the points change, so that the state saved for undo
			// is the one from before the move.
			if( createUndoEntry ) {
				Document.DocUndoManager.AddElement( this );
			}

			// Points and drawn lines are translated by the same vector, so the view stays in step
			// without rebuilding the node.
			p1.Translate( translation );
			p2.Translate( translation );

			if( visuObject != null ) {
				foreach( CyVisu.Public.ColoredLine3 cl in visuObject.Lines3D ) {
					cl.Line.p1.Translate( translation );
					cl.Line.p2.Translate( translation );
				}
			}
		}

		/// <summary>
		/// Rotate
		/// </summary>
		/// <param name="center">center</param>
		/// <param name="axis">axis</param>
		/// <param name="angle">The angle.</param>
		/// <param name="createUndoEntry">createUndoEntry</param>
		public override void Rotate( CyMath.Vector3 center, CyMath.Vector3 axis, double angle, bool createUndoEntry ) {
		}


		/// <summary>
		/// Mirror
		/// </summary>
		/// <param name="center">center</param>
		/// <param name="axis">axis</param>
		/// <param name="createUndoEntry">createUndoEntry</param>
		public override void Mirror( CyMath.Vector3 center, CyMath.Vector3 axis, bool createUndoEntry ) {
		}


		/// <summary>
		/// Mirror on plane.
		/// </summary>
		public override void Mirror( CyMath.Plane plane, bool createUndoEntry ) {
		}

		/// <summary>
		/// Transform with matrix.
		/// Scale is not supported.
		/// </summary>
		public override void Transform( CyMath.Matrix4 matrix, bool createUndoEntry ) {
		}

		public override void Insert2DRep( ViewMan2D viewMan ) {
		}

		public override void Insert3DRep( ViewMan3D viewMan ) {
			// While guides are hidden in the settings, no scene node is made and nothing is
			// inserted.
			if( !Application.Settings.Common.ShowGuides ) return;

			// The node is built only once. Later calls insert the same node again, and changes
			// after that point reach it only through Move and IsSelected.
			if( visuObject == null ) {
				visuObject = CyVisu.Public.SceneManager.CreateGroupNode();
				visuObject.GUID = ObjectGuid;
				// The lock keeps the node alive outside Dispose, which is where it is unlocked.
				visuObject.LockDispose = true;

				CyVisu.Public.ColoredLine3 cl = new CyVisu.Public.ColoredLine3();
				cl.Line.p1.CopyValuesFrom( p1 );
				cl.Line.p2.CopyValuesFrom( p2 );
				cl.Endless = endless;
				cl.Selected = IsSelected;
				// The plane is shared with the drawn line, not cloned.
				cl.ReferencePlane = referencePlane;
				cl.ParentNode = visuObject;
				visuObject.Lines3D.Add( cl );
			}

			viewMan.InsertVisualizationObject(this, visuObject);
		}

		/// <summary>
		/// Unterscheidet sich vom basic property durch die Aktualisierung der Auswahl
		/// in der Visualisierung.
		/// </summary>
		/// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
		public override bool IsSelected {
			get {
				return base.IsSelected;
			}
			set {
				// The selection is copied onto every drawn line, so the highlight shows without
				// rebuilding the node.
				base.IsSelected = value;

				if( visuObject != null ) {
					foreach( CyVisu.Public.ColoredLine3 cl in visuObject.Lines3D ) {
						cl.Selected = value;
					}
				}
			}
		}

		/// <summary>
		/// Get a Clone for undo operations
		/// </summary>
		public override object CloneUndo() {
			// Unlike Clone, this copy keeps the object GUID, so that restoring it from undo
			// replaces the same object.
			return new BGuide3D( this );
		}
		#endregion Public functions

		#region Properties

		/// <summary>
		/// Gets the P1.
		/// </summary>
		/// <value>The P1.</value>
		public CyMath.Vector3 P1 {
			// Returns the stored vector itself, not a copy, so changes made through it move the
			// guide without updating the drawn line.
			get {
				return p1;
			}
		}

		/// <summary>
		/// Gets the P2.
		/// </summary>
		/// <value>The P2.</value>
		public CyMath.Vector3 P2 {
			get {
				return p2;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="BGuide3D"/> is endless.
		/// </summary>
		/// <value><c>true</c> if endless; otherwise, <c>false</c>.</value>
		public bool Endless {
			get {
				return endless;
			}
		}

		/// <summary>
		/// Gets or sets the reference plane.
		/// </summary>
		/// <value>The reference plane.</value>
		public CyMath.Plane ReferencePlane {
			get {
				return referencePlane;
			}
			// The value is stored as given, with no clone. It is also not passed on to a scene
			// node that already exists.
			set {
				referencePlane = value;
			}
		}
		#endregion Properties

		#region Subtypes

		public enum EnterMode {

			/// <summary>Guideline along X axis in DFC through point under mouse</summary>
			AxisX,

			/// <summary>Guideline along Y axis in DFC through point under mouse</summary>
			AxisY,

			/// <summary>Guideline along Z axis in DFC through point under mouse</summary>
			AxisZ,

			/// <summary>Guideline through mouse and last point</summary>
			TwoPoints,

			/// <summary>Guideline, endless, through mouse and last point</summary>
			TwoPointsEndless,

			/// <summary>Guideline aligned to lines or edges of solids or surfaces of ifc</summary>
			AutoEdge,

			/// <summary>Guideline parallel to line under mouse</summary>
			ParallelEdgePlane,

			/// <summary>Base and height</summary>
			ParallelEdgePlaneDistance,

			/// <summary>
			/// Through the last point and the mouse hit on the reference plane. See
			/// DrawModeTwoPointsEndlessPlane.
			/// </summary>
			TwoPointsEndlessPlane,

			/// <summary>Normal to parent line through mouse</summary>
			OrthogonalPlane,

			/// <summary>Normal to reference plane through mouse</summary>
			VerticalPlane,

			/// <summary>Horizontal in reference plane</summary>
			HorizontalPlane
			
		}

		#endregion Subtypes
	}
}
