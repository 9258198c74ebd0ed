/*
 * Holds a 2D guide shape (line, rectangle, circle, ellipse or arc) for a document, storing its
 * geometry in a few point, radius and angle fields whose meaning depends on the guide type, which
 * is kept in the attached GuideProperties rather than in a field. The constructors fill in the
 * fields for each shape, and the arc constructor snaps its start and end points onto the outline.
 * Move, Rotate and Mirror change the points in place and add undo entries when asked. Rotate and
 * Mirror also take the object out of the document's view manager while they work. Insert2DRep
 * draws the stored geometry into a 2D view, and GetPoly2D clips infinite lines to the viewport to
 * give an outline polygon. GetObjectData and the serialization constructor use matching key names.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.V2D;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;

namespace Brivelin.CyCore.Guides
{
	/// <summary>
	/// Summary description for GuideLine.
	/// </summary>
	[Serializable]
	[ClassVersion( 1 )]
	public class BGuide : BaseObject, IToggleOffsetProvider
	{
		#region Members

		/// <summary>
		/// Meaning depends on the type: start of a line, one corner of a rectangle, center of a
		/// circle or ellipse, and start point of an arc. These point fields are readonly
		/// references, but Move, Rotate, Mirror and FixupPlane change their coordinates in place.
		/// </summary>
		private readonly Vector3 m_startPoint;
		/// <summary>
		/// For a line it is the second point, for a rectangle the opposite corner and for an arc
		/// the end point. Circle and ellipse constructors leave it at a default vector.
		/// </summary>
		private readonly Vector3 m_endPoint;
		/// <summary>
		/// Only constructors set this, so the Infinite or Range choice is fixed for the object's
		/// lifetime.
		/// </summary>
		private readonly GuideLineExtensionType m_extensionType;
		/// <summary>
		/// Read only for arcs (drawing, mutation origin, toggle offsets); the other shapes keep the
		/// center in m_startPoint.
		/// </summary>
		private readonly Vector3 m_centerPoint;
		/// <summary>
		/// Radius for circles, and first and second radius for ellipses and arcs. The second radius
		/// is 0 for circles.
		/// </summary>
		private readonly double m_radX;
		private readonly double m_radY;
		/// <summary>
		/// Not readonly because Rotate adds each rotation angle to it; the ellipse and arc drawing
		/// use it.
		/// </summary>
		private double m_angle;

		#endregion

		/// <summary>
		/// Construktor
		/// </summary>
		/// <param name="doc">document</param>
		public BGuide( Document doc ) : base( doc )
		{
			// The parameterless-properties constructor builds a default infinite vertical line
			// guide with all points at a default vector.
			ObjectVersion = 1;

			// Type and LineType are stored in Props, so default properties must be added first.
			objectProps.Add( new GuideProperties() );

			Type = GuideType.Line;
			m_startPoint = new Vector3();
			m_endPoint = new Vector3();
			m_extensionType = GuideLineExtensionType.Infinite;

			LineType = GuideLineType.Vertical;

			m_centerPoint = new Vector3();
			m_radX = 0.0;
			m_radY = 0.0;
			m_angle = 0.0;
		}

		/// <summary>
		/// Construktor
		/// </summary>
		/// <param name="doc">document</param>
		/// <param name="viewSpecific">create view specific object</param>
		/// <param name="guideType">guide type</param>
		/// <param name="properties">poperties</param>
		public BGuide( Document doc,
			bool viewSpecific,
			GuideType guideType,
			GuideProperties properties ) : base( doc )
		{
			ObjectVersion = 1;

			// The caller's properties are cloned, so later changes to that object do not reach
			// this guide.
			GuideProperties objectPropClone = (GuideProperties)properties.Clone();
			objectProps.Add( objectPropClone );

			Type = guideType;

			m_startPoint = new Vector3();
			m_endPoint = new Vector3();
			m_extensionType = GuideLineExtensionType.Infinite;

			LineType = GuideLineType.Vertical;
			m_centerPoint = new Vector3();
			m_radX = 0.0;
			m_radY = 0.0;
			m_angle = 0.0;

			// Insert2DRep compares this flag with the view manager's preference to decide whether
			// the guide is drawn in a view at all.
			objectViewSpecific = viewSpecific;
		}

		/// <summary>
		/// Construktor
		/// </summary>
		/// <param name="doc">document</param>
		/// <param name="viewSpecific">create view specific object</param>
		/// <param name="guideType">guide type</param>
		/// <param name="properties">properties</param>
		/// <param name="p1">start point</param>
		/// <param name="p2">end poin</param>
		public BGuide( Document doc,
			bool viewSpecific,
			GuideType guideType,
			GuideLineExtensionType guideLineExtensionType,
			GuideLineType guideLineType,
			GuideProperties properties,
			Vector3 p1,
			Vector3 p2 ) : this( doc, viewSpecific, guideType, properties )
		{
			// The chained constructor has already run, so these assignments replace its default
			// extension type, line type and points.
			ObjectVersion = 1;
			m_extensionType = guideLineExtensionType;
			LineType = guideLineType;
			m_startPoint = p1;
			m_endPoint = p2;
		}

		/// <summary>
		/// Construktor
		/// </summary>
		/// <param name="doc">document</param>
		/// <param name="viewSpecific">create view specific object</param>
		/// <param name="guideType">guide type</param>
		/// <param name="properties">properties</param>
		/// <param name="p1">start point</param>
		/// <param name="p2">end poin</param>
		public BGuide( Document doc,
			bool viewSpecific,
			GuideType guideType,
			GuideProperties properties,
			Vector3 p1,
			Vector3 p2 ) : this( doc, viewSpecific, guideType, properties )
		{
			// Used for two-point shapes such as lines and rectangles; the extension type keeps the
			// Infinite default from the chained constructor.
			ObjectVersion = 1;
			m_startPoint = p1;
			m_endPoint = p2;
			m_radX = 0.0;
			m_radY = 0.0;
			m_angle = 0.0;
		}

		/// <summary>
		/// Construktor
		/// </summary>
		/// <param name="doc">document</param>
		/// <param name="viewSpecific">create view specific object</param>
		/// <param name="guideType">guide type</param>
		/// <param name="properties">properties</param>
		/// <param name="p1">circle center</param>
		/// <param name="radius">radiues</param>
		/// <param name="normal">normal</param>
		public BGuide( Document doc,
			bool viewSpecific,
			GuideType guideType,
			GuideProperties properties,
			Vector3 p1,
			double radius,
			Vector3 normal ) : this( doc, viewSpecific, guideType, properties )
		{
			// Circle form: the center goes into m_startPoint, which is where Insert2DRep,
			// GetMutationOrigin and AddToggleOffsets look for it.
			ObjectVersion = 1;
			m_startPoint = p1;
			m_radX = radius;
			m_radY = 0.0;
			m_angle = 0.0;
			m_endPoint = new Vector3();
		}

		/// <summary>
		/// Construktor
		/// </summary>
		/// <param name="doc">document</param>
		/// <param name="viewSpecific">create view specific object</param>
		/// <param name="guideType">guide type</param>
		/// <param name="properties">properties</param>
		/// <param name="p1">circle center</param>
		/// <param name="radiusX">radius X</param>
		/// <param name="radiusY">radius Y</param>
		/// <param name="angle">angle</param>
		/// <param name="normal">normal</param>
		public BGuide( Document doc,
			bool viewSpecific,
			GuideType guideType,
			GuideProperties properties,
			Vector3 p1,
			double radiusX,
			double radiusY,
			double angle,
			Vector3 normal ) : this( doc, viewSpecific, guideType, properties )
		{
			// Ellipse form: center in m_startPoint, both radii, and an initial rotation in m_angle
			// that Rotate later increases.
			ObjectVersion = 1;
			m_startPoint = p1;
			m_radX = radiusX;
			m_radY = radiusY;
			m_angle = angle;
			m_endPoint = new Vector3();
		}

		/// <summary>
		/// Construktor
		/// </summary>
		/// <param name="doc">document</param>
		/// <param name="viewSpecific">create view specific object</param>
		/// <param name="guideType">guide type</param>
		/// <param name="properties">properties</param>
		/// <param name="cp">center point</param>
		/// <param name="radiusX">radius X</param>
		/// <param name="radiusY">radius Y</param>
		/// <param name="sp">start point</param>
		/// <param name="ep">end point</param>
		/// <param name="normal">normal</param>
		public BGuide( Document doc,
			bool viewSpecific,
			GuideType guideType,
			GuideProperties properties,
			Vector3 cp,
			double radiusX,
			double radiusY,
			Vector3 sp,
			Vector3 ep,
			Vector3 normal ) : this( doc, viewSpecific, guideType, properties )
		{
			// Arc form: unlike the circle and ellipse forms, the center goes into m_centerPoint
			// and the start and end points are kept separately.
			ObjectVersion = 1;
			m_centerPoint = cp;
			m_radX = radiusX;
			m_radY = radiusY;
			m_angle = 0.0;
			m_startPoint = sp;
			m_endPoint = ep;

			// Only x and y are used from here on, so the snapping below works in the XY plane and
			// keeps each point's z.
			Vector2 c2 = new Vector2( cp );
			double dist = cp.GetDistanceTo( m_startPoint );

			// For a circular arc whose start lies outside the circle, the start is pulled in along
			// the ray from the center. Example: center (0,0), radius 5, start (10,0) gives
			// direction (1,0) and a new start of (5,0).
			if( Util.NearEqual( m_radX, m_radY ) && dist > m_radX )
			{
				Vector2 p2 = new Vector2( m_startPoint );
				Vector2 s2 = p2.SubtractNormalized( c2 );
				Vector2 pp = c2.AddedToPoint( m_radX, s2 );
				m_startPoint.x = pp.x;
				m_startPoint.y = pp.y;
			}

			// Runs after the pull-in so both points are then moved onto the discretized ellipse
			// outline.
			FixupPlane( c2 );
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source">original</param>
		public BGuide( BGuide source ) : base( source )
		{
			// Vectors are cloned so the copy and the source can move independently; Type and
			// LineType write into the Props the base copy carries.
			ObjectVersion = 1;
			Type = source.Type;
			m_startPoint = (Vector3)source.StartPoint.Clone();
			m_endPoint = (Vector3)source.EndPoint.Clone();
			m_extensionType = source.m_extensionType;
			LineType = source.LineType;
			m_centerPoint = (Vector3)source.m_centerPoint.Clone();
			m_radX = source.m_radX;
			m_radY = source.m_radY;
			m_angle = source.m_angle;
		}
		
		/// <summary>
		/// Serialisierung
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		protected BGuide( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			// The key names here must match those written in GetObjectData. Type and LineType are
			// stored through Props, so a GuideProperties entry must already be present after base
			// deserialization or the setters dereference null.
			Type = (GuideType)info.GetValue( "GuideType", typeof( GuideType ) );
			m_startPoint = (Vector3)info.GetValue( "StartPoint", typeof( Vector3 ) );
			m_endPoint = (Vector3)info.GetValue( "EndPoint", typeof( Vector3 ) );
			m_extensionType = (GuideLineExtensionType)info.GetValue( "ExtensionType", typeof( GuideLineExtensionType ) );
			LineType = (GuideLineType)info.GetValue( "LineType", typeof( GuideLineType ) );
			m_centerPoint = (Vector3)info.GetValue( "CenterPoint", typeof( Vector3 ) );
			m_radX = (double)info.GetValue( "Radius1", typeof( double ) );
			m_radY = (double)info.GetValue( "Radius2", typeof( double ) );
			m_angle = (double)info.GetValue( "Angle", typeof( double ) );
		}

		/// <summary>
		/// Check for object mutability 
		/// </summary>
		public override bool IsMutableBy( Modifications modification )
		{
            // Copy, delete and moves along any axis are allowed; every other modification returns
            // false.
            if ( modification.AnyFlagsSet( Modifications.Copy ) || modification.AnyFlagsSet( Modifications.Delete ) )
				return true;

			if ( modification.AnyFlagsSet( Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ ) )
				return true;

			return false;
		}

		/// <summary>
		/// Get mutation origin
		/// </summary>
		/// <param name="modification">modification</param>
		/// <returns>Vector3</returns>
		public override Vector3 GetMutationOrigin( Modifications modification )
		{
			// The per-type origin is given only for moves; other modifications, and a guide
			// without properties, fall through to the base origin.
			if ( modification.AnyFlagsSet( Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ ) )
			{
				GuideProperties props = this.Props;
				if ( props != null )
				{
					switch ( props.GuideType )
					{
						case GuideType.Line:
						case GuideType.Rectangle:
						default:
							{
								// Lines, rectangles and unknown types move around the midpoint of
								// the two points, for example (0,0,0) and (4,2,0) give (2,1,0).
								return m_startPoint.MidPoint( m_endPoint );
							}

						case GuideType.Arc:
							return m_centerPoint;

						case GuideType.Circle:
						case GuideType.Ellipse:
							// Circles and ellipses keep their center in m_startPoint.
							return m_startPoint;
					}
				}
			}

			return base.GetMutationOrigin( modification );
		}
	
		
		/// <summary>
		/// Update after modification
		/// </summary>
		public override void UpdateModified( BaseObjectEventArgs eventArgs )
		{
		}

		/// <summary>
		/// Move
		/// </summary>
		/// <param name="translation">translation</param>
		/// <param name="createUndoEntry">create undo entry</param>
		public override void Move( Vector3 translation, bool createUndoEntry )
		{
			// The undo element is added before any point changes.
			if ( createUndoEntry )
				this.Document.DocUndoManager.AddElement( this );

			// modify
			m_startPoint.Translate( translation );
			// All three points are translated whatever the type, so unused points stay consistent;
			// radii and angle do not change.
			m_endPoint.Translate( translation );
			m_centerPoint.Translate( translation );
		}
		
		/// <summary>
		/// Rotate
		/// </summary>
		/// <param name="center">rotation point</param>
		/// <param name="axis">axis</param>
		/// <param name="angle">angle</param>
		/// <param name="createUndoEntry">create undo entry</param>
		public override void Rotate( Vector3 center, Vector3 axis, double angle, bool createUndoEntry )
		{
			// create undo
			if ( createUndoEntry )
				this.Document.DocUndoManager.AddOneEntry( UndoManager.UndoType.Rotated,
					this, ResourceHelper.GetString("strGuideLine") );

			// The object is removed from the view manager before its points change and inserted
			// again afterward, so the 2D representation is rebuilt from the new geometry.
			this.Document.ViewManRemove( this, true );

			// modify
			m_startPoint.RotateZ( center, angle );
			m_endPoint.RotateZ( center, angle );
			m_centerPoint.RotateZ( center, angle );
			
			// Points rotate about the Z axis through center; the angle is added to m_angle so
			// ellipses and arcs keep their orientation. Example: m_angle 0.3 and a rotation of 0.2
			// give 0.5.
			m_angle += angle;
			
			// insert again
			this.Document.ViewManInsert( this, true );
		}

		/// <summary>
		/// Mirror
		/// </summary>
		/// <param name="axis">mirror axis</param>
		/// <param name="createUndoEntry">create undo entry</param>
		public override void Mirror( Vector3 center, Vector3 axis, bool createUndoEntry )
		{
			// create undo
			if ( createUndoEntry )
				this.Document.DocUndoManager.AddOneEntry( UndoManager.UndoType.Mirrored,
					this, ResourceHelper.GetString("strGuideElement") );

			// get matrix
			Matrix4 matrix = new Matrix4();
			// The mirror matrix is built once from center and axis and applied to all three
			// points.
			matrix.InitMirrored( center, axis );

			this.Document.ViewManRemove( this, true );

			// mirror start point
			m_startPoint.Transform( matrix );
			m_endPoint.Transform( matrix );
			m_centerPoint.Transform( matrix );

			// After the reflection, start and end are exchanged through Swap; m_angle is left
			// unchanged by mirroring.
			m_startPoint.Swap( m_endPoint );
	
			this.Document.ViewManInsert( this, true );
		}

		/// <summary>
		/// Mirror
		/// </summary>
		/// <param name="plane">mirror plane</param>
		/// <param name="createUndoEntry">create undo entry</param>
		public override void Mirror( Plane plane, bool createUndoEntry )
		{
		}

		/// <summary>
		/// Transform
		/// </summary>
		/// <param name="matrix">Matrix</param>
		/// <param name="createUndoEntry">create undo entry</param>
		public override void Transform( Matrix4 matrix, bool createUndoEntry )
		{
		}

		/// <summary>
		/// Insert in 2D beamshapes
		/// </summary>
		/// <param name="viewMan">current view man</param>
		public override void Insert2DRep( ViewMan2D viewMan )
		{
			// Draws only when view specificity matches: view-specific guides only in views that
			// prefer them, and general guides only in views that do not.
			if ( viewMan.PrefersViewSpecific && !IsViewSpecific || //viewspecific view -> only viewspecific objects
				!viewMan.PrefersViewSpecific && IsViewSpecific )  //not viewspecific view -> not
				return;

			// The global ShowGuides setting hides guides of every type in every view.
			if ( !Application.Settings.Common.ShowGuides )
				return;

			switch ( this.Type )
			{
				// Each case passes the section-view NoClip method when the view manager is a
				// ViewManSection, and the general insert method otherwise, with the same geometry
				// and flags.
				case GuideType.Line:
				{
					// Check for zero length line
					if ( this.m_startPoint.GetDistanceTo( this.m_endPoint ).NearZero() )
						return;

					// Infinite lines get the Infinite behavior flag, and Range lines are inserted
					// as a segment between the two points.
					if ( this.m_extensionType == GuideLineExtensionType.Infinite )
					{
						if ( viewMan as ViewManSection != null )
						{
							(viewMan as ViewManSection).InsertInfiniteLineNoClip(
								this,
								this.m_startPoint,
								this.m_endPoint,
								this.Props.LineProps,
								V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.Infinite | V2DObjectBehaviorFlags.SupportObject );
						}
						else
						{
							viewMan.InsertInfiniteLine(
								this,
								this.m_startPoint,
								this.m_endPoint,
								this.Props.LineProps,
								V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.Infinite | V2DObjectBehaviorFlags.SupportObject );
						}
					}
					else
					{
						if ( viewMan as ViewManSection != null )
						{
							( viewMan as ViewManSection ).InsertLineSegmentNoClip(
								this,
								this.m_startPoint,
								this.m_endPoint,
								this.Props.LineProps,
								V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.SupportObject );
						}
						else
						{
							viewMan.InsertLineSegment(
								this,
								this.m_startPoint,
								this.m_endPoint,
								this.Props.LineProps,
								V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.SupportObject );
						}
					}
						
					break;
				}

				case GuideType.Rectangle:
				{
					// The rectangle is built in view coordinates, so its sides line up with the
					// view axes. Example: corners (0,0) and (4,3) give the other corners (4,0) and
					// (0,3), and all four are converted back to world coordinates.
					Vector2 p0 = new Vector2( viewMan.WCtoViewManC( m_startPoint ) );
					Vector2 p2 = new Vector2( viewMan.WCtoViewManC( m_endPoint ) );

					Vector2 p1 = new Vector2( p2.x, p0.y );
					Vector2 p3 = new Vector2( p0.x, p2.y );

					Vector3 wcp0 = viewMan.ViewManCtoWC( p0 );
					Vector3 wcp1 = viewMan.ViewManCtoWC( p1 );
					Vector3 wcp2 = viewMan.ViewManCtoWC( p2 );
					Vector3 wcp3 = viewMan.ViewManCtoWC( p3 );

					if ( viewMan as ViewManSection != null )
					{
						(viewMan as ViewManSection).InsertRectNoClip(
							this,
							wcp0,
							wcp1,
							wcp2,
							wcp3,
							this.Props.LineProps,
							FillProperties.Empty,
							V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.SupportObject );
					}
					else
					{
						viewMan.InsertRect(
							this,
							wcp0,
							wcp1,
							wcp2,
							wcp3,
							this.Props.LineProps,
							FillProperties.Empty,
							V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.SupportObject );
					}
					break;
				}
 
				case GuideType.Circle:
				{
					// The circle normal is the view's Z axis, so the circle always lies in the
					// view plane; m_startPoint is its center.
					Circle3 circle = new Circle3( this.m_startPoint, this.m_radX, viewMan.Transform.ZAxis );
					Poly3 poly = circle.Discretize();
					if ( viewMan as ViewManSection != null )
					{
						(viewMan as ViewManSection).InsertPoly3NoClip(
							this,
							poly,
							Props.LineProps,
							FillProperties.Empty,
							V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.SupportObject );
					}
					else
					{
						viewMan.InsertPoly3(
							this,
							poly,
							Props.LineProps,
							FillProperties.Empty,
							V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.SupportObject );
					}
					break;
				}

				case GuideType.Ellipse:
				{
					// Same as the circle but with two radii and the stored rotation m_angle.
					Ellipse3 ellipse = new Ellipse3(
						this.m_startPoint, this.m_radX, this.m_radY, viewMan.Transform.ZAxis, this.m_angle );
					Poly3 poly = ellipse.Discretize();
					if ( viewMan as ViewManSection != null )
					{
						(viewMan as ViewManSection).InsertPoly3NoClip(
							this,
							poly,
							Props.LineProps,
							FillProperties.Empty,
							V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.SupportObject );
					}
					else
					{
						viewMan.InsertPoly3(
							this,
							poly,
							Props.LineProps,
							FillProperties.Empty,
							V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.SupportObject );
					}
					break;
				}

				case GuideType.Arc:
				{
					// The arc uses m_centerPoint as its center and m_startPoint and m_endPoint as
					// its limits, with the view's Z axis as the normal.
					Arc3 arc = new Arc3( this.m_centerPoint, this.m_radX, this.m_radY,
						this.m_startPoint, this.m_endPoint, viewMan.Transform.ZAxis, this.m_angle );
					Poly3 poly = arc.Discretize( false );
					if ( viewMan as ViewManSection != null )
					{
						(viewMan as ViewManSection).InsertPoly3NoClip(
							this,
							poly,
							Props.LineProps,
							FillProperties.Empty,
							V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.SupportObject );
					}
					else
					{
						viewMan.InsertPoly3(
							this,
							poly,
							Props.LineProps,
							FillProperties.Empty,
							V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.SupportObject );
					}
					break;
				}
			}
		}

		/// <summary>
		/// Insert in 3D beamshapes
		/// </summary>
		/// <param name="render">current viewman</param>
		public override void Insert3DRep( ViewMan3D viewMan )
		{
		}

		/// <summary>
		/// Gives the 2D outline of the guide. Only infinite lines are handled here; all other
		/// shapes, and range lines, use the base outline.
		/// </summary>
		public override Poly2 GetPoly2D( ViewMan2D viewMan )
		{
			if ( viewMan == null )
				return null;

			if ( this.Type != GuideType.Line || m_extensionType == GuideLineExtensionType.Range )
				return base.GetPoly2D( viewMan );

			// Without a view map, or if the first entry is not a ViewMap2D, there is nothing to
			// clip against and null is returned.
			if ( viewMan.Count == 0 )
				return null;

			ViewMap2D viewMap = viewMan[ 0 ] as ViewMap2D;
			if ( viewMap == null )
				return null;
			// Both points are mapped through the first view map, and diff is the normalized
			// direction between them, used to spot lines parallel to an axis.
			var ncp0 = viewMap.VD( m_startPoint );
			var ncp1 = viewMap.VD( m_endPoint );
			var diff = ncp1.SubtractNormalized( ncp0 );

			var guideline = new Line2( ncp0, ncp1 ); 
			Vector2 ncpmin = null;
			Vector2 ncpmax = null;

			Vector2 vpncpmin, vpncpmax;
			// Gets the viewport's minimum and maximum corners in the same coordinates as ncp0 and
			// ncp1.
			viewMap.ViewPortViewManC( out vpncpmin, out vpncpmax);
			
			// For a vertical line the result spans the full viewport height at the line's x:
			// ncpmin takes the viewport minimum with x from the start point, ncpmax the maximum
			// with x from the end point.
			if ( diff.NearEqual( Vector2.unitY ) || diff.Inverted().NearEqual( Vector2.unitY ) )
			{
				ncpmin = vpncpmin;
				ncpmin.x = ncp0.x;
				ncpmax = vpncpmax;
				ncpmax.x = ncp1.x;
			}
			else if ( diff.NearEqual( Vector2.unitX ) || diff.Inverted().NearEqual( Vector2.unitX ) )
			{
				ncpmin = vpncpmin;
				ncpmin.y = ncp0.y;
				ncpmax = vpncpmax;
				ncpmax.y = ncp1.y;
			}
			else
			{

				// Other directions are clipped against the four viewport edges in turn: y = min, x
				// = max, y = max, x = min. The first Intersect hit fills ncpmin and the second
				// ncpmax; once both are set, the remaining edges are skipped. Example: viewport
				// (0,0)-(10,10), a hit at (2,0) on the y = 0 edge and one on the x = 10 edge fill
				// both.
				var line_bl_tl = new Line2( vpncpmin.x, vpncpmin.y, vpncpmax.x, vpncpmin.y );
				var result_bl_tl = Intersection2.IntersectionTwoLines( guideline, line_bl_tl );
				if ( result_bl_tl.Hit && result_bl_tl.Type == Intersection2.LineIntersectionType.Intersect )
				{
					ncpmin = new Vector2( result_bl_tl.IntersectionPoint );
				}
				var line_br_tr = new Line2( vpncpmax.x, vpncpmin.y, vpncpmax.x, vpncpmax.y );
				var result_br_tr = Intersection2.IntersectionTwoLines( guideline, line_br_tr );
				if ( result_br_tr.Hit && result_br_tr.Type == Intersection2.LineIntersectionType.Intersect )
				{
					if ( ncpmin == null )
						ncpmin = new Vector2( result_br_tr.IntersectionPoint );
					else
						ncpmax = new Vector2( result_br_tr.IntersectionPoint );
				}
				if ( ncpmin == null || ncpmax == null )
				{
					var line_tr_tl = new Line2( vpncpmax.x, vpncpmax.y, vpncpmin.x, vpncpmax.y );
					var result_tr_tl = Intersection2.IntersectionTwoLines( guideline, line_tr_tl );
					if ( result_tr_tl.Hit && result_tr_tl.Type == Intersection2.LineIntersectionType.Intersect )
					{
						if ( ncpmin == null )
							ncpmin = new Vector2( result_tr_tl.IntersectionPoint );
						else
							ncpmax = new Vector2( result_tr_tl.IntersectionPoint );
					}
				}

				if ( ncpmin == null || ncpmax == null )
				{
					var line_tl_bl = new Line2( vpncpmin.x, vpncpmax.y, vpncpmin.x, vpncpmin.y );
					var result_tl_bl = Intersection2.IntersectionTwoLines( guideline, line_tl_bl );
					if ( result_tl_bl.Hit && result_tl_bl.Type == Intersection2.LineIntersectionType.Intersect )
					{
						if ( ncpmin == null )
							ncpmin = new Vector2( result_tl_bl.IntersectionPoint );
						else
							ncpmax = new Vector2( result_tl_bl.IntersectionPoint );
					}
				}
			}

			// If fewer than two edge hits were found, the unclipped guideline is used instead.
			Line2List lines = new Line2List();
			if ( ncpmin != null && ncpmax != null )
				lines.Add( new Line2( ncpmin, ncpmax ) );
			else
				lines.Add( guideline );

			Poly2 poly = null;
			try
			{
				// A failing hull computation is logged at debug level, and the method then returns
				// null.
				poly = Poly2.ConvexHull( lines );
			}
			catch ( Exception ex )
			{
				Logging.Log( this, "GetPoly2D", ex.ToString(), LoggingType.Debug );
			}
		
			return poly;
		}

		/// <summary>
		/// Clone
		/// </summary>
		/// <returns>Object</returns>
		public override object Clone()
		{
			// Clone gets a new Guid so it is a separate object in the document; CloneUndo does
			// not, and keeps whatever Guid the copy constructor gives it.
			BGuide o = new BGuide( this );
			o.objectGuid = Guid.NewGuid();
			return o;
		}

		/// <summary>
		/// Clone including props
		/// </summary>
		/// <returns>cloned object</returns>
		public override object CloneUndo()
		{
			return new BGuide( this );
		}

		/// <summary>
		/// Prepare page dialog
		/// </summary>
		/// <returns>IList</returns>
		public override IList PreparePageDialog( CyDialogPageArgs args )
		{
			// Without a page dialog nothing is prepared and null is returned.
			if ( args.PageDialog == null )
				return null;

			args.PageDialog.Text = ResourceHelper.GetString( "strGuideLine" );
			IList pages = AddDialogPages( args );
			// The dialog's data event handling is set to MoveData together with MoveObject.
			args.PageDialog.DataEventHandling = PageEventHandlingType.MoveData | PageEventHandlingType.MoveObject;

			return pages;
		}
		
		/// <summary>
		/// Serialization
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Writes the same key names the serialization constructor reads; renaming a key here
			// breaks loading of stored guides.
			ObjectVersion = 1;
			base.GetObjectData( info, context );
			info.AddValue( "GuideType", Type );
			info.AddValue( "StartPoint", m_startPoint );
			info.AddValue( "EndPoint", m_endPoint );
			info.AddValue( "ExtensionType", m_extensionType );
			info.AddValue( "LineType", LineType );
			info.AddValue( "CenterPoint", m_centerPoint );
			info.AddValue( "Radius1", m_radX );
			info.AddValue( "Radius2", m_radY );
			info.AddValue( "Angle", m_angle );
		}

		/// <summary>
		/// Adds offsets from the guide's points to its reference point and returns whether any
		/// apply. Example: line (0,0,0)-(4,0,0) has midpoint (2,0,0), giving offsets (2,0,0) and
		/// (-2,0,0). Returns false when there are no properties.
		/// </summary>
		public bool AddToggleOffsets( Vector3List toggleOffsets, Modifications modification )
		{
			GuideProperties props = this.Props;

			if ( props == null )
				return false;

			switch ( props.GuideType )
			{
				case GuideType.Line:
					Vector3 midp = m_startPoint.MidPoint( m_endPoint );
					toggleOffsets.Add( midp - m_startPoint );
					toggleOffsets.Add( midp - m_endPoint );
					return true;
				case GuideType.Rectangle:
					// Rectangles, circles and ellipses add nothing and return false.
					return false;
				case GuideType.Arc:
					// Arcs add offsets from the start and end points to the center.
					toggleOffsets.Add( m_centerPoint - m_startPoint );
					toggleOffsets.Add( m_centerPoint - m_endPoint );
					return true;
				case GuideType.Circle:
				case GuideType.Ellipse:
					return false;
				default:
					// Unknown types add the midpoint offsets in end-then-start order but still
					// return false.
					Vector3 tomidp = this.m_startPoint.MidPoint( this.m_endPoint );
					toggleOffsets.Add( tomidp - m_endPoint );
					toggleOffsets.Add( tomidp - m_startPoint );
					return false;
			}
		}

		public void TransformToggleOffset( Vector3 toggleOffset )
		{
		}

		#region Helper

		private void FixupPlane( Vector2 cp )
		{
			// Despite their names, ep holds the start point and sp the end point.
			Vector2 ep = new Vector2( m_startPoint );
			Vector2 sp = new Vector2( m_endPoint );

			Ellipse2 ellipse = new Ellipse2( cp, m_radX, m_radY );
			Poly2 poly = ellipse.Discretize();

			Vector2 s1 = ep.SubtractNormalized( cp );
			Vector2 s2 = sp.SubtractNormalized( cp );
			// Twice the larger radius makes each ray from the center reach past the ellipse
			// outline.
			double radius = Util.Max( m_radX, m_radY ) * 2;

			Line2 line1 = new Line2( cp, cp.AddedToPoint( radius, s1 ) );
			Line2 line2 = new Line2( cp, cp.AddedToPoint( radius, s2 ) );
		
			// Walks the outline's segments and moves the start point to the first point reported
			// as a Touch with its ray; if none is found, the start point stays as it was.
			for ( int i = 0; i < poly.PointCount - 1; i++ )
			{
				var result = Intersection2.IntersectionTwoLines(
					new Line2( poly.Points[i], poly.Points[i + 1] ),
					line1 );

				if ( result.Hit && result.Type == Intersection2.LineIntersectionType.Touch )
				{
					m_startPoint.x = result.IntersectionPoint.x;
					m_startPoint.y = result.IntersectionPoint.y;
					break;
				}
			}

			// Same walk for the end point; only x and y change, and z is kept.
			for ( int i = 0; i < poly.PointCount - 1; i++ )
			{
				var result = Intersection2.IntersectionTwoLines(
					new Line2( poly.Points[ i ], poly.Points[ i + 1 ] ),
					line2 );

				if ( result.Hit && result.Type == Intersection2.LineIntersectionType.Touch )
				{
					m_endPoint.x = result.IntersectionPoint.x;
					m_endPoint.y = result.IntersectionPoint.y;
					return;
				}
				
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Guide properties
		/// </summary>
		[AssignableProperty( typeof( ResourceHelper ), "strCommonProps", AssignablePropertyType.Fix )]
		public GuideProperties Props
		{
			// Looks up the first GuideProperties entry in objectProps; returns null if none
			// exists, and Type and LineType would then throw.
			get	{ return objectProps.GetTypedObject( typeof( GuideProperties ) ) as GuideProperties; }
		}

		/// <summary>
		/// Startpunkt
		/// </summary>
		public Vector3 StartPoint
		{
			get	{ return m_startPoint; }
		}

		/// <summary>
		/// Endpunkt
		/// </summary>
		public Vector3 EndPoint
		{
			get { return m_endPoint; }
		}

		/// <summary>
		/// Type
		/// </summary>
		public GuideType Type
		{
			// The guide type lives in the properties object, so copying or replacing that object
			// also changes the type.
			get { return Props.GuideType; }
			set { Props.GuideType = value; }
		}

		/// <summary>
		/// LineType
		/// </summary>
		public GuideLineType LineType
		{
			get { return Props.LineType; }
			set { Props.LineType = value; }
		}

		/// <summary>
		/// LineExtensionType
		/// </summary>
		public GuideLineExtensionType ExtensionType
		{
			get { return m_extensionType; }
		}

		#endregion

	}
}
