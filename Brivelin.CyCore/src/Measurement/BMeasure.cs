namespace Brivelin.CyCore.Measurement;

using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.V2D;
using ResourceHelper = Brivelin.CyCore.ResourceHelper;


/// <summary>
/// Represents a measure construction.
/// </summary>
[Serializable()]
[ClassVersionAttribute(4)]
public class BMeasure : BaseObject, IChildTextProvider, ICustomTaskProvider, IToggleOffsetProvider
{
	#region Public Constants

	/// <summary>
	/// The length of the extension lines, that mark the end of the measure line, in meter.
	/// Note: The unit is meter.
	/// </summary>
	public const double extensionLength = 0.15;
	/// <summary>
	/// The length of the perpendicular line for the height measure, in meter.
	/// Note: The unit is meter.
	/// </summary>
	public const double perpendicularLength = 0.5;
	/// <summary>
	/// The distance between the height measure perpendicular line and the text, in meter.
	/// Note: The unit is meter.
	/// </summary>
	public const double diameter = 0.15;
	/// <summary>
	/// The distance between the measure line and the text, in meter.
	/// Note: The unit is meter.
	/// </summary>
	public const double distanceToText = 0.1;
	/// <summary>
	/// The height of the measure text above the measure line, in meter.
	/// Note: The unit is meter.
	/// </summary>
	public const double heightTextDistance = 0.3;

	#endregion // Public Constants

	#region Internal Static Methods Methods

	/// <summary>
	/// Returns the p1-to-p2 vector. In a 2D view foil, both points are first projected onto the
	/// view plane. Otherwise the vector is flattened into the XY plane by dropping z. Returns null
	/// if either point is null.
	/// </summary>
	internal static Vector3 GetPlanarMeasureDistanceVector(BaseObject measure, Vector3 p1, Vector3 p2)
	{
		if (p1 == null || p2 == null)
		{
			return null;
		}

		if (measure == null)
		{
			// Without a measure no view is known, so the full 3D difference is returned
			// unflattened.
			return p2 - p1;
		}

		try
		{
			if (measure.IsViewSpecific)
			{
				BFoil foil = measure.objectFoil;
				if (foil == null)
				{
					BMeasureLine line = measure as BMeasureLine;
					if (line != null && line.Parent != null)
					{
						foil = line.Parent.Foil;
					}
				}


				// This falls back to the active view's foil when neither the measure nor its
				// parent line has one.
				if (foil == null)
				{
					foil = Application.ActiveView.ViewMap.ViewFoil;
				}


				BView v = foil as BView; // v is null, if we have feature foils or map foils
				if (v != null)
				{
					ViewMan2D viewMan = v.View.ViewMap.ViewMan as ViewMan2D;
					if (viewMan != null)
					{
						Plane plane = viewMan.ViewPlane;
						if (plane != null)
						{
							Vector3 projectedP1 = plane.Project(p1);
							Vector3 projectedP2 = plane.Project(p2);

							// create a measure vector which points from p1 to p2
							return projectedP2 - projectedP1;
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			// Any failure while resolving the view plane falls through to the flat XY result
			// below.
			Logging.Log(null, ex);
		}

		// create a planar measure in the XY-Plane always from p1 to p2
		Vector3 result = p2 - p1;
		// For example, p1 (0,0,0) and p2 (3,4,2) give (3,4,0), with length 5.
		result.z = 0.0;

		return result;
	}

	#endregion // Internal Static Methods Methods

	#region Private Fields

	private readonly MeasureType type;
	private double distance;
	private bool onLeftSide;
	private readonly MeasureLineList lines;
	private bool linesBounded;
	private Vector3 p1, p2;
	private readonly Vector3List points;
	protected static readonly FillProperties fillProps = new FillProperties(FillStyle.Solid, System.Drawing.Color.Black);
	private Vector3 lastDrawPosition;
	private BaseObjectAnchorPointIndex anchorObjectIndex1;
	private BaseObjectAnchorPointIndex anchorObjectIndex2;
	private readonly Guid anchorObjectGuid1;
	private readonly Guid anchorObjectGuid2;
	private readonly int anchorObjectIndex1AfterDeserialization;
	private readonly int anchorObjectIndex2AfterDeserialization;
	private bool insertionBeforeUpdate;
	private bool disposed;
	private double angle;

	#endregion // Private Fields

	#region Constructors / Destructor / Cloning / Serialization

	/// <summary>
	/// Creates a new construction measure between the points p1 and p2.
	/// </summary>
	/// <param name="doc">(M) The document.</param>
	/// <param name="view">(V) The view this measure is inserted.</param>
	/// <param name="viewSpecific">(M) The measure is viewSpecific?</param>
	/// <param name="p1">(M) The start point p1.</param>
	/// <param name="p2">(M) The end point p2.</param>
	/// <param name="distance">(M) The distance of the measure line from the p1-p2-line.</param>
	/// <param name="onLeftSide">(M) Is the measure left of the p1-p2-line?</param>
	/// <param name="type">(M) The type of the measure (cannot be created with thos constructor).</param>
	/// <param name="properties">(M) The construction count properties.</param>
	/// <exception cref="BaseArgumentNullException"/>
	/// <exception cref="ArgumentOutOfRangeException"/>
	public BMeasure(Document doc, IView view, bool viewSpecific, Vector3 p1, Vector3 p2, double distance, bool onLeftSide, MeasureType type, MeasureProperties properties)
		: this(doc, type, distance, onLeftSide, properties, viewSpecific)
	{
		this.p1 = new Vector3(p1);
		this.p2 = new Vector3(p2);
		points = null;

		ViewMap2D viewMap = view.ViewMap as ViewMap2D;
		// Only single and automatic multi measures bind their ends to elements when created from a
		// view.
		if (type == MeasureType.Single || type == MeasureType.MultiAuto)
		{
			DetectAnchorPoints(viewMap.ViewMan2D);
		}

		// The Height types get a child text and no measure lines. InsertLines and CreateLines
		// return early for them.
		if (dangerousDistance)
		{
			TextProperties textProps = new TextProperties(Props.TextProps);
			new BMeasureText(objectDocument, this, view, textProps, 0);
		}

		CreateLines(viewMap.ViewMan2D);
	}

	/// <summary>
	/// Creates a new construction measure for a multiline measure out of a list of points.
	/// The first and the last point must not be equal.
	/// </summary>
	/// <param name="doc">(M) The document.</param>
	/// <param name="view">(V) The view this measure is inserted.</param>
	/// <param name="viewSpecific">(M) The measure is viewSpecific?</param>
	/// <param name="points">(M) The points.</param>
	/// <param name="distance">(M) The distance of the measure line from the line between the first and last point of the points.</param>
	/// <param name="onLeftSide">(M) Is the measure left of the line between the first and last point of the points?</param>
	/// <param name="type">(M) The type of the measure (cannot be created with thos constructor).</param>
	/// <param name="properties">(M) The construction count properties.</param>
	/// <exception cref="BaseArgumentNullException"/>
	/// <exception cref="ArgumentException">Thrown if the first and last point are equal.</exception>
	/// <exception cref="ArgumentOutOfRangeException"/>
	public BMeasure(Document doc, IView view, bool viewSpecific, Vector3List points, double distance, bool onLeftSide, MeasureType type, MeasureProperties properties)
		: this(doc, type, distance, onLeftSide, properties, viewSpecific)
	{
		p1 = new Vector3(points[0]);
		p2 = new Vector3(points[points.Count - 1]);
		this.points = new Vector3List(points);

		ViewMap2D viewMap = view.ViewMap as ViewMap2D;
		CreateLines(viewMap.ViewMan2D);
	}

	/// <summary>
	/// Creates a new construction measure between the points p1 and p2 with angle measures.
	/// </summary>
	/// <param name="doc">(M) The document.</param>
	/// <param name="viewSpecific">(M) The measure is viewSpecific?</param>
	/// <param name="p1">(M) The start point p1.</param>
	/// <param name="p2">(M) The end point p2.</param>
	/// <param name="distance">(M) The distance of the measure line from the p1-p2-line.</param>
	/// <param name="onLeftSide">(M) Is the measure left of the p1-p2-line?</param>
	/// <param name="type">(M) The type of the measure (cannot be created with thos constructor).</param>
	/// <param name="properties">(M) The construction count properties.</param>
	/// <exception cref="BaseArgumentNullException"/>
	/// <exception cref="ArgumentOutOfRangeException"/>
	internal BMeasure(Document doc, bool viewSpecific, Vector3 p1, Vector3 p2, double distance, bool onLeftSide, MeasureType type, MeasureProperties properties)
		: this(doc, type, distance, onLeftSide, properties, viewSpecific)
	{
		this.p1 = new Vector3(p1);
		this.p2 = new Vector3(p2);
		points = null;
		DetectAnchorPoints(null);
	}

	/// <summary>
	/// Creates a new construction measure for a multiline measure out of a list of points.
	/// The first and the last point must not be equal.
	/// </summary>
	/// <param name="doc">(M) The document.</param>
	/// <param name="viewSpecific">(M) The measure is viewSpecific?</param>
	/// <param name="points">(M) The points.</param>
	/// <param name="distance">(M) The distance of the measure line from the line between the first and last point of the points.</param>
	/// <param name="onLeftSide">(M) Is the measure left of the line between the first and last point of the points?</param>
	/// <param name="type">(M) The type of the measure (cannot be created with thos constructor).</param>
	/// <param name="properties">(M) The construction count properties.</param>
	/// <exception cref="BaseArgumentNullException"/>
	/// <exception cref="ArgumentException">Thrown if the first and last point are equal.</exception>
	/// <exception cref="ArgumentOutOfRangeException"/>
	internal BMeasure(Document doc, bool viewSpecific, Vector3List points, double distance, bool onLeftSide, MeasureType type, MeasureProperties properties)
		: this(doc, type, 0, onLeftSide, properties, viewSpecific)
	{
		p1 = new Vector3(points[0]);
		// For this constructor, p2 is taken from the second-to-last entry of the list.
		p2 = new Vector3(points[points.Count - 2]);
		this.points = new Vector3List(points);
		this.distance = distance;

		// The angle type reads Points[0] to Points[3] elsewhere, so its list needs at least four
		// entries.
		if (type == MeasureType.Angle)
		{
			DetectAnchorPoints(null);
			new BMeasureText(objectDocument, this, Application.ActiveView, Props.TextProps, 0);
		}
	}

	/// <summary>
	/// All public constructors funnel through here. Each new instance subscribes to document and
	/// view events, which Dispose unsubscribes.
	/// </summary>
	private BMeasure(Document doc, MeasureType type, double distance, bool onLeftSide, MeasureProperties properties, bool viewSpecific)
		: base(doc)
	{
		ObjectVersion = 2;
		this.type = type;
		this.distance = distance;
		this.onLeftSide = onLeftSide;
		lines = new MeasureLineList();
		linesBounded = true;
		// The properties are copied, so later edits to the caller's object do not reach this
		// measure.
		MeasureProperties measureProps = new MeasureProperties(properties);
		objectProps.Add(measureProps);
		objectViewSpecific = viewSpecific;
		Document.ChangedObjects += OnChangedObjects;
		Application.DocManager.ViewCreated += OnViewCreated;
		drawingPriority = 12;
	}

	/// <summary>
	/// The copy constructor. Performs a deep copy.
	/// </summary>
	/// <param name="source">The source.</param>
	/// <exception cref="BaseArgumentNullException"/>
	public BMeasure(BMeasure source)
		: base(source)
	{
		type = source.type;
		distance = source.Distance;
		onLeftSide = source.OnLeftSide;
		// The copy starts with an empty line list and no anchors; its lines are rebuilt on demand.
		lines = new MeasureLineList();
		linesBounded = source.LinesBounded;
		p1 = ( Vector3 )source.p1.Clone();
		p2 = ( Vector3 )source.p2.Clone();

		if (source.points != null)
		{
			points = new Vector3List(source.points);
		}
		else
		{
			points = null;
		}

		if (source.lastDrawPosition != null)
		{
			this.lastDrawPosition = ( Vector3 )source.lastDrawPosition.Clone();
		}
		else
		{
			lastDrawPosition = null;
		}
		angle = source.angle;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="BMeasure"/> class.
	/// </summary>
	/// <param name="info">(M) The info.</param>
	/// <param name="context">(M) The context.</param>
	/// <exception cref="BaseArgumentNullException">Thrown if <see paramref="info"/> is <see langword="null"/>.</exception>
	protected BMeasure(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		type = ( MeasureType )info.GetValue("MeasureType", typeof(MeasureType));
		distance = ( double )info.GetValue("Distance", typeof(double));
		onLeftSide = ( bool )info.GetValue("OnLeftSide", typeof(bool));

		lines = new MeasureLineList();
		linesBounded = ( bool )info.GetValue("LinesBounded", typeof(bool));
		p1 = ( Vector3 )info.GetValue("P1", typeof(Vector3));
		p2 = ( Vector3 )info.GetValue("P2", typeof(Vector3));
		points = null;

		anchorObjectGuid1 = ( Guid )info.GetValue("AnchorObject1Guid", typeof(Guid));
		anchorObjectIndex1AfterDeserialization = ( int )info.GetValue("AnchorObject1Index", typeof(int));

		anchorObjectGuid2 = ( Guid )info.GetValue("AnchorObject2Guid", typeof(Guid));
		anchorObjectIndex2AfterDeserialization = ( int )info.GetValue("AnchorObject2Index", typeof(int));

		try
		{
			// Version 2 added Points and version 4 added Angle. Older files keep points null and
			// angle 0.
			if (ObjectVersion >= 2)
			{
				points = ( Vector3List )info.GetValue("Points", typeof(Vector3List));
			}
			if (ObjectVersion >= 4)
			{
				angle = info.GetDouble("Angle");
			}
		}
		catch (Exception ex)
		{
			Logging.Log(this, "Deserialization constructor.", ex, LoggingType.Warning);

			// If reading optional fields fails, the result is an empty list instead of null, so
			// later code that takes Count still works.
			points = new Vector3List();
		}
	}

	/// <summary>
	/// Releases the unmanaged resources used by the <see cref="BMeasure"/> and optionally releases the managed resources.
	/// </summary>
	/// <param name="disposing"><see langword="true"/> to release both managed and unmanaged resources; <see langword="false"/> to release only unmanaged resources.</param>
	protected override void Dispose(bool disposing)
	{
		try
		{
			// The object has not been disposed already?
			if (!disposed)
			{
				if (disposing)
				{
					// Remove your event handler...
					Document.ChangedObjects -= new ChangeObjectsEventHandler(OnChangedObjects);
					Application.DocManager.ViewCreated -= OnViewCreated;
				}

				disposed = true;
			}
		}
		finally
		{
			// Call Dispose in base class to dispose all base class objects.
			base.Dispose(disposing);
		}
	}

	#endregion

	private void OnChangedObjects(object sender, ChangeObjectsEventArgs e)
	{
		if (!object.ReferenceEquals(objectDocument, sender))
		{
			return;
		}

		if (Foil == null)
		{
			return; // if not on a foil, we ain't bothered...
		}

		bool affectsUs = false;
		foreach (BaseObject obj in e.Objects)
		{
			// One referenced object is enough, so the search stops at the first match.
			if (IsReferencedObject(obj, true))
			{
				affectsUs = true;
				break;
			}
		}

		if (!affectsUs)
		{
			return;
		}

		// The view managers stay disabled for the whole remove-rebuild-insert sequence and are
		// re-enabled only if this call disabled them. This keeps nested calls from enabling them
		// too early.
		bool disableViewMans = Document.DisableAllViewMans(ViewManUpdateFlags);
		try
		{
			// now we have to build ourselves again
			Document.ViewManRemove(this);
			RemoveLines(Document.UndoMode.None);
			FindAnchorPoints();
			InsertLines(Document.UndoMode.None);
			Document.ViewManInsert(this);

			// event for anyone who observes this construction count
			FireBaseObjectModifiedEvent(BaseObjectEventDescription.ObjectChanged, null, true);
		}
		finally
		{
			if (disableViewMans)
			{
				Document.EnableAllViewMans(true);
			}
		}
	}

	private void InsertInViewManSection(ViewMan2D viewMan2D)
	{
		ViewManSection viewManSection = viewMan2D as ViewManSection;
		Vector2 dv1b = new Vector2(viewMan2D.WCtoViewManC(p1));
		Vector2 dv2b = new Vector2(viewMan2D.WCtoViewManC(p2));
		Vector2 normalizedMeasureDirection = new Vector2();
		// The end points are levelled to p1's height, so the guide line is horizontal in the
		// section.
		if (IsViewSpecific && viewMan2D.PrefersViewSpecific) // prefers viewspecific?
		{
			dv2b.y = dv1b.y; // project p2 to p1 z level
			normalizedMeasureDirection = dv2b.SubtractNormalized(dv1b);

			Vector3 projectedP1 = viewMan2D.ViewManCtoWC(dv1b);
			Vector3 projectedP2 = viewMan2D.ViewManCtoWC(dv2b);

			// A zero-length measure still gets a direction, the view X axis, so the arrow has an
			// orientation.
			if (p1.NearEqual(p2))
			{
				// measurement has zero length, so show it pointing to the right!
				normalizedMeasureDirection = new Vector2(viewMan2D.WCtoViewManC(viewMan2D.Transform.XAxis));
				normalizedMeasureDirection.Normalize();
			}
			else if (viewManSection != null)
			{
				viewManSection.InsertLineSegmentNoClip(this,
				  projectedP1, projectedP2, Props.SectionGuideLineProps,
				  V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
			}
			else
			{
				viewMan2D.InsertLineSegment(this,
				  projectedP1, projectedP2, Props.SectionGuideLineProps,
				  V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
			}
		}

		if (onLeftSide)
		{
			normalizedMeasureDirection = normalizedMeasureDirection.Perpendiculared();
		}
		else
		{
			normalizedMeasureDirection = normalizedMeasureDirection.PerpendicularedRight();
		}

		// Measures that are not view-specific always point the arrow straight up in view
		// coordinates.
		if (!IsViewSpecific)
		{
			normalizedMeasureDirection = new Vector2(0.0, 1.0);
		}

		// the height-indicating arrow...
		Poly2 poly2 = new Poly2();
		poly2.Points.Add(dv2b);
		// The arrow tip is at p2, and its base lies heightTextDistance away with a half-width of
		// extensionLength: a 0.3 by 0.3 triangle.
		Vector2 textPos1 = dv2b.AddedToPoint(heightTextDistance, normalizedMeasureDirection);
		poly2.Points.Add(textPos1.AddedToPoint(extensionLength, normalizedMeasureDirection.Perpendiculared()));
		poly2.Points.Add(textPos1.AddedToPoint(extensionLength, normalizedMeasureDirection.PerpendicularedRight()));
		poly2.Closed = true;
		viewMan2D.InsertPoly2(this, poly2, LineProperties.Default, Props.HeightFillProps,
		  V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
	}

	private void InsertAngleMeasure(ViewMan2D viewMan2D)
	{
		// Points[1] is the vertex, Points[0] and Points[2] are the arm ends, and Points[3] is an
		// offset added to all of them.
		Vector3 intersection = this.Points[3];

		Line3 line1 = new Line3(this.Points[1], this.Points[2]);
		Line3 line2 = new Line3(this.Points[1], this.Points[0]);
		line2.Translate(intersection.x, intersection.y, intersection.z);
		line1.Translate(intersection.x, intersection.y, intersection.z);
		// Each arm is shortened to 1.5 in length from its start at the vertex.
		line1.Extend(0.0, -(line1.Length - 1.5));
		line2.Extend(0.0, -(line2.Length - 1.5));

		ViewManSection section = viewMan2D as ViewManSection;
		if (section != null)
		{
			// measure the angle in section coordinates
			Line3 sectionLine1 = new Line3(line1);
			Line3 sectionLine2 = new Line3(line2);
			sectionLine2.Transform(section.Transform.Inverse());
			sectionLine1.Transform(section.Transform.Inverse());
			this.angle = -(sectionLine2.Angle - sectionLine1.Angle);
		}
		else
		{
			this.angle = -(line2.Angle - line1.Angle);
		}

		Poly2 poly = new Poly2();
		poly.AddPoint(new Vector2(viewMan2D.WCtoViewManC(line1.p2)));
		poly.AddPoint(new Vector2(viewMan2D.WCtoViewManC(line1.p1)));
		poly.AddPoint(new Vector2(viewMan2D.WCtoViewManC(line2.p2)));
		viewMan2D.InsertPoly2(this, poly, Props.LineProps, fillProps,
		  V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);

		line2.Extend(0.0, -line2.Length * 0.75);
		line1.Extend(0.0, -line1.Length * 0.75);
		double length = poly.Points[1].GetDistanceTo(poly.Points[0]) * 0.25;
		Arc3 arc = new Arc3(Points[1] + intersection, length, length,
		  viewMan2D is ViewManSection ? line1.p2 : line2.p2,
		  viewMan2D is ViewManSection ? line2.p2 : line1.p2,
		  viewMan2D.ViewPlane.Normal, 2 * Math.PI);
		viewMan2D.InsertArc3(this, arc, 20, Props.LineProps, FillProperties.Empty, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);

		// The angle is normalised to 0 to 2π before being formatted. For example, -π/2 becomes
		// 3π/2, shown as 270.0 °.
		if (angle < 0)
		{
			angle += (2 * Math.PI);
		}
		TextProperties tempTextProperties = Props.TextProps;
		tempTextProperties.Text = $"{Util.RadiansToDegrees(angle):F1} {"°"}";
	}

	/// <summary>
	/// Chooses which candidate object an end point binds to. The order of preference is: a single
	/// candidate, an object under both ends that provides anchor points, an object with an anchor
	/// point on p1 or p2, an object whose intersection lines or polygon contain both ends, and
	/// finally the first candidate. Returns null for no candidates.
	/// </summary>
	private BaseObject DecideEndPointObject(ViewMan2D viewMan, BaseObjectCollList ap1Candidates, BaseObjectCollList ap2Candidates)
	{
		if (ap1Candidates == null || ap1Candidates.Count == 0)
		{
			return null;
		}

		if (ap1Candidates.Count == 1)
		{
			return ap1Candidates[0] as BaseObject;
		}

		if (ap2Candidates != null)
		{
			foreach (BaseObject obj1 in ap1Candidates)
			{
				foreach (IBaseObject obj2 in ap2Candidates)
				{
					BaseObject obj2BO = ( BaseObject )obj2;
					// Only the first reference match per obj1 is checked; the inner loop then
					// stops.
					if (object.ReferenceEquals(obj1, obj2BO))
					{
						if (obj1 is IAnchorPointsProvider && obj2BO is IAnchorPointsProvider)
						{
							return obj1;
						}
						break;
					}
				}
			}
		}

		foreach (BaseObject obj in ap1Candidates)
		{
			IAnchorPointsProvider apProvider = obj as IAnchorPointsProvider;
			if (apProvider != null)
			{
				foreach (Vector3 ap in apProvider.AnchorPoints)
				{
					if (ap.NearEqual(p1) || ap.NearEqual(p2))
					{
						return obj;
					}
				}
			}
		}

		foreach (BaseObject obj in ap1Candidates)
		{
			Poly2 poly = obj.GetPoly2D(viewMan);
			// Both ends are mapped into view-plane coordinates so that the 2D tests below compare
			// like with like.
			Matrix4 inverse = viewMan.ViewPlane.CreateInverseMatrix();
			Vector2 point1 = new Vector2(p1.Transformed(inverse));
			Vector2 point2 = new Vector2(p2.Transformed(inverse));
			if (obj is IMeasureIntersectionLinesProvider lineProvider)
			{
				foreach (Line3 line3 in lineProvider.MeasureIntersectionLines)
				{
					Vector2 v1 = new Vector2(line3.p1.Transformed(inverse));
					Vector2 v2 = new Vector2(line3.p2.Transformed(inverse));
					if (v1.OnLineSegment(point1, point2) && v2.OnLineSegment(point1, point2))
					{
						return obj;
					}
				}
			}
			else
			{
				if (poly.IsPointInside(point1, true, true) &&
					poly.IsPointInside(point2, true, true))
				{
					return obj;
				}
			}
		}

		// If no rule decides, the first candidate wins, so the result depends on the order of
		// ObjectsUnderCursor.
		return ap1Candidates[0] as BaseObject;
	}

	/// <summary>
	/// Binds p1 and p2 to anchor points of construction elements under them, so the ends later
	/// follow those elements. An end is bound only when its object provides anchor points and the
	/// point resolves to an index of 0 or more.
	/// </summary>
	private void DetectAnchorPoints(ViewMan2D viewMan2D1)
	{
		if (viewMan2D1 == null)
		{
			viewMan2D1 = FindViewMan2D();
		}

		if (viewMan2D1 == null)
		{
			return;
		}

		ViewMap2D viewMap = viewMan2D1.ViewMap as ViewMap2D;
		if (viewMap == null)
		{
			return;
		}

		ObjectDetectionArgs args = new ObjectDetectionArgs();
		args.IncludeTypes.Add(typeof(BConstructionalElement));

		BaseObjectCollList ap1Candidates = viewMap.ObjectsUnderCursor(p1, args);
		BaseObjectCollList ap2Candidates = viewMap.ObjectsUnderCursor(p2, args);

		if (ap1Candidates == null && ap2Candidates == null)
		{
			return;
		}

		BaseObject object1 = DecideEndPointObject(viewMan2D1, ap1Candidates, ap2Candidates);
		BaseObject object2 = DecideEndPointObject(viewMan2D1, ap2Candidates, ap1Candidates);

		if (object1 != null && object1 is IAnchorPointsProvider)
		{
			int index = viewMap.GetAnchorPointIndex(object1, p1);
			if (index >= 0)
			{
				anchorObjectIndex1 = new BaseObjectAnchorPointIndex(object1, index);
				// The reference is added once, so that both ends can share one object without
				// registering it twice.
				if (!HasReferenceTo(anchorObjectIndex1.Obj))
				{
					AddReferenceTo(anchorObjectIndex1.Obj);
				}
			}
		}


		if (object2 != null && object2 is IAnchorPointsProvider)
		{
			int index = viewMap.GetAnchorPointIndex(object2, p2);
			if (index >= 0)
			{
				anchorObjectIndex2 = new BaseObjectAnchorPointIndex(object2, index);
				if (!HasReferenceTo(anchorObjectIndex2.Obj))
				{
					AddReferenceTo(anchorObjectIndex2.Obj);
				}
			}
		}
	}

	private void FindAnchorPoints()
	{
		// With no anchors there is nothing to follow, and only the lines are rebuilt.
		if (anchorObjectIndex1 == null && anchorObjectIndex2 == null)
		{
			CreateLines(null);
			return;
		}

		Vector3 translation;
		IAnchorPointsProvider provider1 = null;
		if (anchorObjectIndex1 != null)
		{
			provider1 = anchorObjectIndex1.Obj as IAnchorPointsProvider;
		}

		// A bound end snaps to its anchor point. If the other end is free, it moves by the same
		// offset, so the measure keeps its length and direction. For example, an anchor moving
		// from (0,0,0) to (1,0,0) also shifts a free p2 by 1 in x.
		if (provider1 != null)
		{
			translation = provider1.AnchorPoints[anchorObjectIndex1.Index] - p1;
			p1.CopyValuesFrom(provider1.AnchorPoints[anchorObjectIndex1.Index]);

			if (anchorObjectIndex2 == null)
			{
				p2.Translate(translation);
			}
		}

		IAnchorPointsProvider provider2 = null;
		if (anchorObjectIndex2 != null)
		{
			provider2 = anchorObjectIndex2.Obj as IAnchorPointsProvider;
		}

		if (provider2 != null)
		{
			translation = provider2.AnchorPoints[anchorObjectIndex2.Index] - p2;
			p2.CopyValuesFrom(provider2.AnchorPoints[anchorObjectIndex2.Index]);

			if (anchorObjectIndex1 == null)
			{
				p1.Translate(translation);
			}
		}

		// The text angle follows the new planar direction, so the text stays aligned after the
		// anchors move.
		Vector3 planarMeasureVector = GetPlanarMeasureDistanceVector(this, p1, p2);
		Props.TextProps.Angle = planarMeasureVector.Angle;
		CreateLines(null);
	}

	private bool IsReferencedObject(BaseObject obj, bool heedNrRefs)
	{
		if (anchorObjectIndex1 != null && object.ReferenceEquals(anchorObjectIndex1.Obj, obj))
		{
			return true;
		}

		if (anchorObjectIndex2 != null && object.ReferenceEquals(anchorObjectIndex2.Obj, obj))
		{
			return true;
		}

		// For the ChangedObjects event and for undo insert or remove, a plain reference counts
		// only when it is the sole referenced guid. Anchor objects always count.
		return HasReferenceTo(obj) && (!heedNrRefs || ReferencedGuids.Count == 1);
	}

	private ArrayList GetListOfHeights(BaseObjectCollList coll, Vector3List points, ViewMap2D viewMap)
	{
		ArrayList result = new ArrayList();
		Vector3 prevP = this.p1;

		Vector3 thisP = this.p2;

		Line3 intersectionLine = null;
		// The loop runs Count+1 times, one per segment between p1, each sorted point and p2, so
		// the result always has points.Count + 1 heights. With no points it yields one entry for
		// the whole p1-p2 line.
		for (int index = 0; index <= points.Count; ++index)
		{
			if (points.Count == 0)
			{
				intersectionLine = new Line3(prevP, thisP);
			}
			else if (index < points.Count)
			{
				intersectionLine = new Line3(prevP, points[index]);
			}
			else
			{
				intersectionLine = new Line3(points[index - 1], thisP);
			}

			BaseObject intersectionObject = null;
			foreach (IBaseObject obj in coll)
			{
				BaseObject bo = ( BaseObject )obj;
				if (bo is IMeasureHeightProvider)
				{
					Vector3List ips = new Vector3List();
					viewMap.GetMeasureIntersectionPoints(bo, intersectionLine, ips);
					// An object counts only if both segment ends lie among its intersection
					// points, so the segment must span that object exactly, not just cross it.
					if (ips.Count != 0 && ips.Contains(intersectionLine.p1) && ips.Contains(intersectionLine.p2))
					{
						intersectionObject = bo;
						break;
					}
				}
			}

			IMeasureHeightProvider heightProvider = intersectionObject as IMeasureHeightProvider;
			if (heightProvider != null)
			{
				result.Add(heightProvider.MeasureHeight);
			}
			else
			{
				// -1.0 marks a segment that is not a height measurement, matching the negative
				// convention of GetHeightFromAnchorObjects.
				result.Add(-1.0);
			}

			// prevP only advances while a real point exists, so the last pass pairs the final
			// point with p2.
			if (index < points.Count)
			{
				prevP = points[index];
			}
		}
		return result;
	}


	/// <summary>
	/// Finds the topmost ViewMan the measure is visible in.
	/// </summary>
	/// <returns></returns>
	protected ViewMan2D FindViewMan2D()
	{
		ViewMan2D result = Application.ActiveViewMan as ViewMan2D;

		if (result == null)
		{
			result = Document.ViewManContainer.GetViewMan2D();
		}

		if (result == null)
		{
			return null;
		}

		if (result.ViewMap == null)
		{
			return result;
		}

		if (result.PrefersViewSpecific && IsViewSpecific && result.ViewMap.ViewFoil.BaseObjectList.Contains(this))
		{
			return result;
		}

		if (!result.PrefersViewSpecific && !IsViewSpecific && result.IsObjectVisible(this))
		{
			return result;
		}

		if (result.PrefersViewSpecific && IsViewSpecific)
		{
			return result;
		}

		foreach (ViewMan viewMan in Document.ViewManContainer)
		{
			ViewMan2D aViewMan = viewMan as ViewMan2D;
			if (aViewMan == null)
			{
				continue;
			}

			bool mayProceed;
			if (aViewMan.PrefersViewSpecific)
			{
				mayProceed = IsViewSpecific;
			}
			else
			{
				if (IsViewSpecific)
				{
					continue;
				}

				mayProceed = true;
			}

			if (mayProceed && aViewMan.IsObjectVisible(this))
			{
				result = aViewMan;
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Gets the height from <see cref="IMeasureHeightProvider"/> objects present at both end points of the measure line.
	/// Returns a positive value or zero, if a measure height could be determined.
	/// Returns a negative value, if the measure line is no height measurement.
	/// </summary>
	/// <returns></returns>
	protected double GetHeightFromAnchorObjects()
	{
		// A height is reported only when both ends are bound to the same object and that object
		// provides a measure height.
		if (anchorObjectIndex1 != null && anchorObjectIndex2 != null &&
			object.ReferenceEquals(anchorObjectIndex1.Obj, anchorObjectIndex2.Obj)
		)
		{
			IMeasureHeightProvider provider = anchorObjectIndex1.Obj as IMeasureHeightProvider;
			if (provider != null)
			{
				return provider.MeasureHeight;
			}
		}

		return -1.0;
	}

	/// <summary>
	/// Determines whether the specified object is part of the measure or not;
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <returns>
	/// <see langword="true"/> if the specified object is part of the measure; otherwise, <see langword="false"/>.
	/// </returns>
	protected bool IsAlreadyReferenced(BaseObject obj)
	{
		// check for general references (measure lines included)
		if (HasReferenceTo(obj))
		{
			return true;
		}
		// not referenced yet
		return false;
	}

	/// <summary>
	/// Called when a view is created.
	/// </summary>
	/// <param name="e">The arguments.</param>
	protected virtual void OnViewCreated(ViewEventArgs e)
	{
		// discard this notification when it is destined to non-Map2D views
		ViewMap2D map = e.View.ViewMap as ViewMap2D;
		if (map == null)
		{
			return;
		}

		// discard this notification when the inserted view does not contain the measure
		if (e.View.Document.FindBaseObjectByGuid(ObjectGuid) == null)
		{
			return;
		}

		// Lines are inserted only once; a view created later does not add them twice.
		if (lines.Count == 0)
		{
			// associate the new view with this measure
			ViewMan2D man = map.ViewMan as ViewMan2D;
			if (man != null)
			{
				man.InsertRepresentation(this);
			}

			// Insert the new view the measure lines in the MeasureLines entry
			InsertLines(Document.UndoMode.None);
		}
	}

	/// <summary>
	/// Inserts all measure lines.
	/// </summary>
	/// <param name="undoMode">The create undo entry state.</param>
	public void InsertLines(Document.UndoMode undoMode)
	{
		// Height and angle measures never insert line objects into the document.
		if (dangerousDistance || type == MeasureType.Angle)
		{
			return;
		}

		foreach (BMeasureLine line in lines)
		{
			Document.Insert(line, Foil, undoMode, true, true);
		}
	}

	/// <summary>
	/// Removes all measure lines from the document.
	/// </summary>
	public void RemoveLines(Document.UndoMode undoMode)
	{
		foreach (BMeasureLine line in lines)
		{
			Document.Remove(line, undoMode, true, true);
		}
	}

	/// <summary>
	/// Creates the measure lines.
	/// </summary>
	public virtual void CreateLines(ViewMan2D viewMan2D)
	{
		// Lines are cleared first so that Height types, and views that cannot be found, leave the
		// list empty rather than stale.
		lines.Clear();
		if (dangerousDistance) return;

		if (viewMan2D == null) viewMan2D = FindViewMan2D();
		if (viewMan2D == null) return;

		ViewMap2D viewMap = viewMan2D.ViewMap as ViewMap2D;
		if (viewMap == null) return;

		IView view = viewMan2D.ViewMap.View;
		if (type == MeasureType.MultiNPoints || type == MeasureType.CumulativeNPoints)
		{
			// Consecutive point pairs form the chain. A list of n points gives n-1 lines, and a
			// single point gives none.
			for (int index = 0; index < this.points.Count - 1; ++index)
			{
				double currentHeight = GetHeightFromAnchorObjects();
				lines.Add(new BMeasureLine(this, view, points[index], points[index + 1],
				  currentHeight, Props));
			}
		}
		else if (type == MeasureType.Single)
		{
			double currentHeight = GetHeightFromAnchorObjects();
			lines.Add(new BMeasureLine(this, view, p1, p2, currentHeight, Props));
		}
		else
		{
			BaseObjectCollList coll = new BaseObjectCollList();
			Vector3List additionalPoints = new Vector3List();

			Line3 measurementLine = new Line3(p1, p2);
			BaseObjectCollList activeFoilObjectCollection = viewMan2D.ObjectsIntersectedByLine(viewMap, measurementLine, null);
			// When no objects are crossed, the measure falls back to a single line from p1 to p2.
			if (activeFoilObjectCollection == null)
			{
				double currentHeight = GetHeightFromAnchorObjects();
				lines.Add(new BMeasureLine(this, view, p1, p2, currentHeight, Props));
				return;
			}

			foreach (IBaseObject obj in activeFoilObjectCollection)
			{
				BaseObject bo = ( BaseObject )obj; // Cast from C# 2.0 type
				// On a non-view foil only objects on the measure's own foil split it; a foil-less
				// measure uses the active foil instead.
				if (objectFoil != null && !(objectFoil is BView) && !object.ReferenceEquals(objectFoil, bo.Foil))
				{
					continue;
				}

				if ((objectFoil == null) && !object.ReferenceEquals(bo.Foil, viewMap.ActiveFoil))
				{
					continue;
				}

				IMeasureIntersectionLinesProvider intersectionLinesProvider = bo as IMeasureIntersectionLinesProvider;
				if (intersectionLinesProvider != null)
				{
					Vector3List currentList = new Vector3List();
					if (viewMap.GetMeasureIntersectionPoints(bo, measurementLine, currentList))
					{
						if (currentList.Count > 0)
						{
							additionalPoints.AddRange(currentList);
						}

						if (!coll.Contains(bo))
						{
							coll.Add(bo);
						}
					}
					else if (intersectionLinesProvider.IsObjectContainer)
					{
						if (!coll.Contains(bo))
						{
							coll.Add(bo);
						}
					}
				}
			}

			Vector3List pointsForConstructionElementsOnActiveFoil = new Vector3List();
			Vector2 dv1b = new Vector2(viewMan2D.WCtoViewManC(p1));
			Vector2 dv2b = new Vector2(viewMan2D.WCtoViewManC(p2));
			// This is a selection sort by distance from p1 in view coordinates, which orders the
			// cut points along the measure. Points that fall onto p1 or p2 are removed without
			// becoming cut points, so no zero-length segment appears at either end. Every pass
			// removes one point when an index is found.
			while (additionalPoints.Count > 0)
			{
				bool neqP1OrP2 = false;
				// The search starts at the full p1-p2 length, so a point farther from p1 than p2
				// is never picked on its own.
				double minDistance = p1.GetDistanceTo(p2);
				int minListIndex = -1;
				for (int i = 0; i < additionalPoints.Count; i++)
				{
					Vector2 dv = new Vector2(viewMan2D.WCtoViewManC(additionalPoints[i]));
					neqP1OrP2 = dv.NearEqual(dv1b) || dv.NearEqual(dv2b);
					if (neqP1OrP2)
					{
						minListIndex = i;
						break;
					}

					double currentDistance = dv1b.GetDistanceTo(dv);
					if (currentDistance < minDistance)              // we have found a new shortest point from p1
					{
						minDistance = currentDistance;
						minListIndex = i;
					}
				}

				// If no point is nearer than the p1-p2 length, minListIndex stays -1 and nothing
				// is removed.
				if (minListIndex != -1)
				{
					if (!neqP1OrP2)
					{
						pointsForConstructionElementsOnActiveFoil.Add(additionalPoints[minListIndex]);
					}

					additionalPoints.RemoveAt(minListIndex);
				}
			}
			// Duplicates are removed after sorting so that two objects sharing a boundary produce
			// one cut point, not a zero-length segment.
			pointsForConstructionElementsOnActiveFoil.RemoveDuplicates();

			ArrayList heights = GetListOfHeights(activeFoilObjectCollection, pointsForConstructionElementsOnActiveFoil, viewMap);

			// Each segment runs from the previous cut point to the next, and the final segment
			// closes at p2. With k cut points this gives k+1 lines, matching the k+1 entries from
			// GetListOfHeights. For example, cuts at 2 m and 5 m on a 7 m measure give lines of 2,
			// 3 and 2 m.
			Vector3 prevP = p1;
			for (int i = 0; i < pointsForConstructionElementsOnActiveFoil.Count; ++i)
			{
				lines.Add(new BMeasureLine(this, view, prevP, pointsForConstructionElementsOnActiveFoil[i],
				  ( double )heights[i], Props));
				prevP = pointsForConstructionElementsOnActiveFoil[i];
			}

			lines.Add(new BMeasureLine(this, view, prevP, p2, ( double )heights[heights.Count - 1], Props));

			// Referencing the crossed objects makes their change, removal or undo events reach
			// OnBaseObjectNotification and trigger a rebuild.
			foreach (IBaseObject obj in coll)
			{
				BaseObject bo = ( BaseObject )obj; // Cast from C# 2.0 type
				if (!IsAlreadyReferenced(bo))
				{
					AddReferenceTo(bo);
				}
			}
		}
	}

	/// <summary>
	/// Moves the measure distancewise.
	/// </summary>
	/// <param name="translation">(M) The translation.</param>
	public void MoveDistance(Vector3 translation)
	{
		// InitializeUpdate and FinalizeUpdate bracket the move, and the finally block runs
		// FinalizeUpdate even when the move throws.
		bool disableViewAdaption = InitializeUpdate();
		try
		{
			ViewMan2D viewMan2D = FindViewMan2D();
			if (viewMan2D != null)
			{
				if (type == MeasureType.Angle)
				{
					// For angle measures, Points[3] is the offset applied to all the drawn lines,
					// so shifting it moves the whole figure.
					Vector3List points = this.Points;
					points[3] += translation;
				}
				else
				{
					Vector2 vec2 = new Vector2(viewMan2D.WCtoViewManC(p1));
					Vector2 dv2b = new Vector2(viewMan2D.WCtoViewManC(p2));
					Vector2 normalizedMeasureDirection = dv2b.SubtractNormalized(vec2);

					Vector2 perpendiculared = new Vector2(normalizedMeasureDirection);
					if (onLeftSide)
					{
						perpendiculared.Perpendicular();
					}
					else
					{
						perpendiculared.PerpendicularRight();
					}

					// The current measure line is rebuilt, and its midpoint is shifted by the
					// translation. Stepping back half the p1-p2 length along the measure gives the
					// new line start. Its distance from p1 becomes the new offset, and its side
					// becomes onLeftSide. For example, a 4 m measure at distance 1 moved 0.5
					// outward ends at distance 1.5.
					Vector2 tmpP1 = vec2.AddedToPoint(distance, perpendiculared);
					Vector2 tmpP2 = dv2b.AddedToPoint(distance, perpendiculared);
					Vector3 p3d1 = viewMan2D.ViewManCtoWC(tmpP1);
					Vector3 p3d2 = viewMan2D.ViewManCtoWC(tmpP2);
					Vector3 tmpMid = p3d1.MidPoint(p3d2);
					tmpMid.Translate(translation);
					Vector2 tmpMidV2D = new Vector2(viewMan2D.WCtoViewManC(tmpMid));
					normalizedMeasureDirection.Invert();
					Vector2 newTransPoint = tmpMidV2D + normalizedMeasureDirection * (0.5 * p1.GetDistanceTo(p2));
					distance = newTransPoint.GetDistanceTo(vec2);
					onLeftSide = newTransPoint.OnLeftSide(vec2, dv2b);

					BaseObjectEventArgs eventArgs = new BaseObjectEventArgs(this, BaseObjectEventDescription.ObjectMoved, translation);
					foreach (BMeasureLine line in lines)
					{
						line.UpdateModified(eventArgs);
					}
				}
			}
		}
		finally
		{
			FinalizeUpdate(disableViewAdaption);
		}
	}

	/// <summary>
	/// Calculates the three points for an angle measure.
	/// </summary>
	/// <returns></returns>
	public Poly3 GetAnlgeMeasureDrawPoly()
	{
		// Calculate three positions:
		Vector3 intersection = this.Points[3];
		Line3 line1 = new Line3(this.Points[1], this.Points[0]);
		Line3 line2 = new Line3(this.Points[2], this.Points[1]);

		line1.Translate(intersection.x, intersection.y, intersection.z);
		line2.Translate(intersection.x, intersection.y, intersection.z);
		line2.Extend(-(line2.Length - 1.5), 0.0);
		line1.Extend(0.0, -(line1.Length - 1.5));

		Poly3 poly = new Poly3();
		poly.Points.Add(new Vector3(line2.p1));
		poly.Points.Add(new Vector3(line2.p2));
		poly.Points.Add(new Vector3(line1.p2));

		return poly;
	}

	/// <summary>
	/// Gets the automatic position.
	/// </summary>
	/// <param name="childTextIndex">Index of the child text.</param>
	/// <returns>The position.</returns>
	public virtual Vector3 GetAutoPosition(int childTextIndex)
	{
		// Height text sits heightTextDistance above or below p2, depending on whether p2 lies
		// below p1.
		if (dangerousDistance)
		{
			Vector3 p = new Vector3(p2);
			if (IsViewSpecific)
			{
				p.z = p1.z;
				if (p2.z < p1.z)    // switch below / above?
				{
					p.z -= heightTextDistance;
				}
				else
				{
					p.z += heightTextDistance;
				}
			}
			else
			{
				p.y += heightTextDistance;
			}

			return p;
		}
		else if (lastDrawPosition != null)
		{
			return lastDrawPosition;
		}
		else
		{
			return p1.MidPoint(p2);
		}
	}

	/// <summary>
	/// Gets the automatic text.
	/// </summary>
	/// <param name="childTextIndex">Index of the child text.</param>
	/// <returns>The text.</returns>
	public virtual string GetAutoText(int childTextIndex)
	{
		// The Height1 text shows the drop level at p2, or p1.z when view-specific. Height2 shows
		// the working plane level instead. Without a foil, the stored text is returned.
		if (Foil != null)
		{
			double worldVerticalDistance = !IsViewSpecific ? Foil.GetDropLevel(p2.x, p2.y) : p1.z;

			if (type == MeasureType.Height2)
			{
				worldVerticalDistance = !IsViewSpecific ? Foil.WorkingPlane.PlanePoint.z : p1.z;
			}
			else if (type == MeasureType.Angle)
			{
				return $"{Util.RadiansToDegrees(angle):F1} {"°"}";
			}
			return Props.GetFormatedText(worldVerticalDistance);
		}

		return Props.TextProps.Text;
	}

	/// <summary>
	/// Gets the automatic angle.
	/// </summary>
	/// <param name="childTextIndex">Index of the child text.</param>
	/// <returns>The angle.</returns>
	public virtual double GetAutoAngle(int childTextIndex)
	{
		return 0;
	}

	/// <summary>
	/// Gets the automatic horizontal alignment.
	/// </summary>
	/// <param name="childTextIndex">Index of the child text.</param>
	/// <returns>The alignment.</returns>
	public virtual HAlignment GetAutoHAlign(int childTextIndex)
	{
		return HAlignment.Center;
	}

	/// <summary>
	/// Gets the automatic vertical alignment.
	/// </summary>
	/// <param name="childTextIndex">Index of the child text.</param>
	/// <returns>The alignment.</returns>
	public virtual VAlignment GetAutoVAlign(int childTextIndex)
	{
		// Text placed below a descending height measure hangs from the top so that it stays clear
		// of the arrow.
		if ((dangerousDistance) && (IsViewSpecific) && (p2.z < p1.z))
		{
			return VAlignment.Top;
		}
		return VAlignment.Bottom;
	}
	#region ICloneable Members

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// Use the other overload for a more C#-friendly interface.
	/// </summary>
	/// <returns>
	/// A new object that is a copy of this instance.
	/// </returns>
	/// <remarks>
	/// Warning: If the method has been overridden, then the inherited
	/// method must be called first in all overriden methods!
	/// Beware: This Clone behaves different from BaseObject::Clone.
	/// </remarks>
	public override object Clone()
	{
		BMeasure result = new BMeasure(this);
		// Clone gives the copy a new guid, while CloneUndo keeps the original guid so that undo
		// restores the same identity.
		result.objectGuid = Guid.NewGuid();
		return result;
	}

	#endregion

	#region IBaseObject Members

	/// <summary>
	/// Notifies the specified base object event arguments.
	/// </summary>
	/// <param name="eventArgs">(M) The base object event arguments.</param>
	/// <exception cref="BaseArgumentNullException"/>
	/// <remarks>
	/// The responsibility for coding this class is:
	/// + self reference
	/// + parent
	/// + child
	/// </remarks>
	public override void UpdateModified(BaseObjectEventArgs eventArgs)
	{ }
	#endregion

	#region ISelectable Members

	/// <summary>
	/// Sets the object to selected state.
	/// </summary>
	/// <param name="viewMan">The ViewMan for the selected list (can be <see langword="null"/>).</param>
	/// <exception cref="BaseArgumentNullException"/>
	public override void Select(ViewMan viewMan)
	{
		base.Select(viewMan);

		foreach (BMeasureLine line in lines)
		{
			line.Select(viewMan);
		}
	}

	/// <summary>
	/// Sets the object to deselected state.
	/// </summary>
	/// <param name="viewMan">The ViewMan for the selected list (can be <see langword="null"/>).</param>
	/// <exception cref="BaseArgumentNullException"/>
	public override void Deselect(ViewMan viewMan)
	{
		base.Deselect(viewMan);

		foreach (BMeasureLine line in lines)
		{
			line.Deselect(viewMan);
		}
	}
	#endregion

	#region IEditable Members

	/// <summary>
	/// Professional override of OnAppliedData method.
	/// </summary>
	/// <param name="eventArgs">(M) The <see cref="Brivelin.CyCore.AppliedDataEventArgs"/> instance containing the event data.</param>
	protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
	{
		base.OnAppliedData(eventArgs);

		// rebuild the lines
		RemoveLines(Document.UndoMode.None);
		CreateLines(null);
		InsertLines(Document.UndoMode.None);
	}
	#endregion

	#region IMutable Members

	/// <summary>
	/// Checks if the object can be mutated / modified by the given modification.
	/// </summary>
	/// <param name="modification">(M) The modification to test...</param>
	/// <returns><see langword="true"/> if mutable; otherwise, <see langword="false"/>.</returns>
	public override bool IsMutableBy(Modifications modification)
	{
		if (FlagSet.AnyFlagsSet(modification, Modifications.Delete))
		{
			return true;
		}

		// The Height types can only be deleted, not moved.
		if (FlagSet.AnyFlagsSet(modification, Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ) && (!dangerousDistance))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gets the mutation origin.
	/// </summary>
	/// <param name="modification">(M) The modification.</param>
	/// <returns>The mutation origin.</returns>
	/// <exception cref="BaseArgumentNullException"/>
	public override Vector3 GetMutationOrigin(Modifications modification)
	{
		Vector3 result = null;

		if (FlagSet.AnyFlagsSet(modification, Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ))
		{
			ViewMan2D viewMan = FindViewMan2D();
			if (viewMan != null)
			{
				// For angle measures, the origin is the vertex plus the offset.
				if (type == MeasureType.Angle && Points.Count > 2)
				{
					// draw poly
					Poly3 poly = GetAnlgeMeasureDrawPoly();
					// draw text position
					return Points[1] + Points[3];
				}

				else
				{
					Vector2 v1 = new Vector2(viewMan.WCtoViewManC(p1));
					Vector2 v2 = new Vector2(viewMan.WCtoViewManC(p2));
					Vector2 normalizedMeasureDirection = v2.SubtractNormalized(v1);

					Vector2 perp = new Vector2(normalizedMeasureDirection);
					if (onLeftSide)
					{
						perp.Perpendicular();
					}
					else
					{
						perp.PerpendicularRight();
					}

					v1 = v1.AddedToPoint(distance, perp);
					v2 = v2.AddedToPoint(distance, perp);

					Vector3 wc1 = viewMan.ViewManCtoWC(v1);
					Vector3 wc2 = viewMan.ViewManCtoWC(v2);

					result = wc1.MidPoint(wc2);
				}
			}
		}

		if (result == null)
		{
			result = base.GetMutationOrigin(modification);
		}

		return result;
	}

	/// <summary>
	/// Gets the mutation constraint.
	/// </summary>
	/// <param name="tool">(M) The tool.</param>
	/// <param name="modification">(M) The modification.</param>
	/// <returns>The modification constraint.</returns>
	/// <exception cref="BaseArgumentNullException"/>
	public override ToolConstraint GetMutationConstraint(Tool tool, Modifications modification)
	{
		if (FlagSet.AnyFlagsSet(modification, Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ))
		{
			ViewMan2D viewMan = FindViewMan2D();
			if (viewMan != null)
			{
				Vector3 p3 = p1.MidPoint(p2);

				Vector2 dv1 = new Vector2(viewMan.WCtoViewManC(p1));
				Vector2 dv2 = new Vector2(viewMan.WCtoViewManC(p2));
				Vector2 normalizedMeasureDirection = dv2.SubtractNormalized(dv1);

				Vector2 perp = new Vector2(normalizedMeasureDirection);
				if (onLeftSide)
				{
					perp.Perpendicular();
				}
				else
				{
					perp.PerpendicularRight();
				}
				// A zero offset is replaced by 1.0, so the constraint line from the p1-p2 midpoint
				// keeps a direction.
				double quickFixDistance = distance;
				if (Util.NearZero(quickFixDistance))
				{
					quickFixDistance = 1.0;
				}

				dv1 = dv1.AddedToPoint(quickFixDistance, perp);
				dv2 = dv2.AddedToPoint(quickFixDistance, perp);

				Vector3 wc1 = viewMan.ViewManCtoWC(dv1);
				Vector3 wc2 = viewMan.ViewManCtoWC(dv2);

				Vector3 midPoint = wc1.MidPoint(wc2);
				if (type == MeasureType.Angle)
				{
					return new ToolConstraintDropLevel(true);
				}
				return new ToolConstraintLine(new Line3(p3, midPoint), true);
			}
		}

		return base.GetMutationConstraint(tool, modification);
	}

	/// <summary>
	/// Gets the mutation tool for the object.
	/// </summary>
	/// <param name="modification">(M) The modification.</param>
	/// <returns>Returns the mutation tool used for the object.</returns>
	public override Tool GetMutationTool(Modifications modification)
	{
		return new ToolMoveMeasure(objectDocument, objectFoil);
	}

	/// <summary>
	/// Gets the cursor for the measy modification operation.
	/// </summary>
	/// <param name="modification">The modification.</param>
	/// <param name="tool">The tool.</param>
	/// <param name="refPoint">The ref point.</param>
	/// <returns></returns>
	/// <exception cref="BaseArgumentNullException"/>
	public override Brivelin.CyCore.Cursors.Cursor GetMutationCursor(Modifications modification, Tool tool, Vector3 refPoint)
	{
		if (FlagSet.AnyFlagsSet(modification, Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ))
		{
			BaseObjectCollList objects = new BaseObjectCollList();
			if (type == MeasureType.Angle)
			{
				objects.Add(this);
			}
			else
			{
				foreach (BMeasureLine line in lines)
				{
					objects.Add(line);
				}
			}
			return new CursorBaseObject(tool, objects, refPoint);
		}
		return new CursorBaseObject(tool, this, refPoint);
	}

	/// <summary>
	/// Moves the object by the given translation.
	/// </summary>
	/// <param name="translation">(M) The translation.</param>
	/// <param name="createUndoEntry">if set to <see langword="true"/> an undo entry is created.</param>
	/// <exception cref="BaseArgumentNullException"/>
	public override void Move(Vector3 translation, bool createUndoEntry)
	{
		// take undo snapshot
		if (createUndoEntry)
		{
			Document.DocUndoManager.AddElement(this);
		}

		// perform translation
		this.p1.Translate(translation);
		this.p2.Translate(translation);

		if (points != null)
		{
			points.Translate(translation);
		}

		if (lastDrawPosition != null)
		{
			lastDrawPosition.Translate(translation);
		}
	}

	/// <summary>
	/// Rotates the object around the given axis.
	/// </summary>
	/// <param name="center">(M) The center of rotation.</param>
	/// <param name="axis">(M) The axis to rotate along.</param>
	/// <param name="angle">(M) The angle in radians.</param>
	/// <param name="createUndoEntry">if set to <see langword="true"/> an undo entry is created.</param>
	/// <exception cref="BaseArgumentNullException"/>
	public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
	{ }

	/// <summary>
	/// Mirrors the object along an axis.
	/// </summary>
	/// <param name="center">(M) The axis center.</param>
	/// <param name="axis">(M) The axis to mirror along.</param>
	/// <param name="createUndoEntry">if set to <see langword="true"/> an undo entry is created.</param>
	/// <exception cref="BaseArgumentNullException"/>
	public override void Mirror(Vector3 center, Vector3 axis, bool createUndoEntry)
	{ }

	/// <summary>
	/// Mirrors the object along a plane.
	/// </summary>
	/// <param name="plane">(M) The plane to mirror along.</param>
	/// <param name="createUndoEntry">if set to <see langword="true"/> an undo entry is created.</param>
	/// <exception cref="BaseArgumentNullException"/>
	public override void Mirror(Plane plane, bool createUndoEntry)
	{ }

	/// <summary>
	/// Transforms the object by the given transformation matrix.
	/// </summary>
	/// <param name="matrix">(M) The transformation matrix.</param>
	/// <param name="createUndoEntry">if set to <see langword="true"/> an undo entry is created.</param>
	/// <exception cref="BaseArgumentNullException"/>
	public override void Transform(Matrix4 matrix, bool createUndoEntry)
	{
		// take undo snapshot
		if (createUndoEntry)
		{
			Document.DocUndoManager.AddElement(this);
		}

		// perform transformation
		p1.Transform(matrix);
		p2.Transform(matrix);

		if (points != null)
		{
			points.Transform(matrix);
		}

		if (lastDrawPosition != null)
		{
			lastDrawPosition.Transform(matrix);
		}

		foreach (BMeasureLine measureLine in lines)
		{
			measureLine.Transform(matrix, createUndoEntry);
		}
	}
	#endregion

	#region IRepresentable Members

	/// <summary>
	/// Inserts the construction count into a 2d view specific representation system, in case it differs from the 3d system.
	/// </summary>
	/// <param name="viewMan">The 2d view manager.</param>
	/// <exception cref="BaseArgumentNullException"/>
	public override void Insert2DRep(ViewMan2D viewMan)
	{
		// A measure is drawn only in views whose view-specific preference matches its own flag.
		if ((viewMan.PrefersViewSpecific && (!IsViewSpecific)) ||
			(!viewMan.PrefersViewSpecific && IsViewSpecific))
		{
			return;
		}

		ViewManSection viewManSection = viewMan as ViewManSection;

		if (dangerousDistance)
		{
			InsertInViewManSection(viewMan);
			return;
		}

		if (type == MeasureType.Angle)
		{
			InsertAngleMeasure(viewMan);
			return;
		}

		// When insertion happens before the update, lines are not created here, and drawing
		// continues even with none.
		if (!insertionBeforeUpdate)
		{
			if (lines.Count == 0)
			{
				CreateLines(viewMan);
			}

			if (lines.Count == 0)
			{
				return;
			}
		}


		Vector2 dv1b = new Vector2(viewMan.WCtoViewManC(p1));
		Vector2 dv2b = new Vector2(viewMan.WCtoViewManC(p2));
		// if not near zero
		if (!dv1b.NearEqual(dv2b))
		{
			Vector2 normalizedMeasureDirection = dv2b.SubtractNormalized(dv1b);
			Vector2 perpendiculared = dv1b.AddedToPoint(distance, normalizedMeasureDirection.Perpendiculared());
			Vector2 tmpP2 = dv2b.AddedToPoint(distance, normalizedMeasureDirection.Perpendiculared());

			if (!onLeftSide)
			{
				perpendiculared = dv1b.AddedToPoint(distance, normalizedMeasureDirection.PerpendicularedRight());
				tmpP2 = dv2b.AddedToPoint(distance, normalizedMeasureDirection.PerpendicularedRight());
			}

			Vector3 p3d1 = viewMan.ViewManCtoWC(perpendiculared);
			Vector3 p3d2 = viewMan.ViewManCtoWC(tmpP2);

			// The line midpoint is stored as the text anchor for GetAutoPosition.
			lastDrawPosition = p3d1.MidPoint(p3d2);

			if (viewManSection != null)
			{
				viewManSection.InsertLineSegmentNoClip(this,
				  p3d1, p3d2, LineProperties.Default,
				  V2DObjectBehaviorFlags.DrawSelectedOnly);
			}
			else
			{
				viewMan.InsertLineSegment(this,
				  p3d1, p3d2, LineProperties.Default,
				  V2DObjectBehaviorFlags.DrawSelectedOnly);
			}

			// Begin-Extensions
			for (int index = 0; index < lines.Count; index++)
			{
				// each point draws first one group...
				Vector2 dv1 = new Vector2(viewMan.WCtoViewManC(lines[index].P1));
				// Each end mark is a small filled quad starting 0.05 behind the point along the
				// measure and distanceToText deep.
				dv1.AddToPoint(0.05, normalizedMeasureDirection.Inverted());

				Poly2 poly2 = new Poly2();
				poly2.Points.Add(dv1.AddedToPoint(0.05, normalizedMeasureDirection.Perpendiculared()));
				poly2.Points.Add(dv1.AddedToPoint(0.05, normalizedMeasureDirection.PerpendicularedRight()));
				poly2.Points.Add(poly2.Points[1].AddedToPoint(distanceToText, normalizedMeasureDirection));
				poly2.Points.Add(poly2.Points[0].AddedToPoint(distanceToText, normalizedMeasureDirection));
				poly2.Closed = true;
				viewMan.InsertPoly2(this, poly2, LineProperties.Default, fillProps,
				  V2DObjectBehaviorFlags.DrawSelectedOnly);
				// End-Extension
			}
			// The last line's end point gets a closing mark, so a chain of n lines shows n+1
			// marks.
			if (lines.Count > 0)
			{
				// lasts point draws second group...
				Vector2 dv2 = new Vector2(viewMan.WCtoViewManC(lines[lines.Count - 1].P2));
				dv2.AddToPoint(0.05, normalizedMeasureDirection.Inverted());

				Poly2 poly2 = new Poly2();
				poly2.Points.Add(dv2.AddedToPoint(0.05, normalizedMeasureDirection.Perpendiculared()));
				poly2.Points.Add(dv2.AddedToPoint(0.05, normalizedMeasureDirection.PerpendicularedRight()));
				poly2.Points.Add(poly2.Points[1].AddedToPoint(distanceToText, normalizedMeasureDirection));
				poly2.Points.Add(poly2.Points[0].AddedToPoint(distanceToText, normalizedMeasureDirection));
				poly2.Closed = true;
				viewMan.InsertPoly2(this, poly2, LineProperties.Default, fillProps,
				  V2DObjectBehaviorFlags.DrawSelectedOnly);
			}
		}

		// Draws the height lines, if given...
		foreach (BMeasureLine line in lines)
		{
			line.Insert2DRep(viewMan);
		}
	}

	/// <summary>
	/// Inserts the construction count into a 3d view specific representation system, in case it differs from the 2d system.
	/// </summary>
	/// <param name="viewMan">The 3d view manager.</param>
	/// <exception cref="BaseArgumentNullException"/>
	public override void Insert3DRep(ViewMan3D viewMan)
	{ }

	/// <summary>
	/// Removes the construction count from the view man.
	/// </summary>
	/// <param name="viewMan">(M) The view man.</param>
	/// <param name="updateOnly">(M) Only updateModified?</param>
	/// <exception cref="BaseArgumentNullException"/>
	public override void RemoveRepresentation(ViewMan viewMan, bool updateOnly)
	{
		base.RemoveRepresentation(viewMan, updateOnly);

		foreach (BMeasureLine line in lines)
		{
			line.RemoveRepresentation(viewMan, updateOnly);
		}
	}

	/// <summary>
	/// Get the polygon of the object for the given view man.
	/// </summary>
	/// <param name="viewMan">(M) The view man.</param>
	/// <returns>
	/// The polygon of the object.
	/// </returns>
	public override Poly2 GetPoly2D(ViewMan2D viewMan)
	{
		if (viewMan == null)
		{
			return null;
		}

		if (dangerousDistance)
		{
			// if we are on a view-specific section, say "no far response"
			// and draw the poly, as if LMB down...
			if (IsViewSpecific && viewMan.PrefersViewSpecific)
			{
				Vector2 dv1 = new Vector2(viewMan.WCtoViewManC(p1));
				Vector2 dv2 = new Vector2(viewMan.WCtoViewManC(p2));
				// Levelling p2 to p1 keeps the hit polygon in line with the drawn arrow.
				dv2.y = dv1.y;                              // project to the 1-level, so that the height is zero...
				Vector2 perpendiculared = dv2.SubtractNormalized(dv1);

				if (p1.NearEqual(p2))
				{
					// measurement has zero length, so show it pointing to the right!
					perpendiculared = new Vector2(viewMan.WCtoViewManC(viewMan.Transform.XAxis));
					perpendiculared.Normalize();
				}

				if (onLeftSide)
				{
					perpendiculared = perpendiculared.Perpendiculared();
				}
				else
				{
					perpendiculared = perpendiculared.PerpendicularedRight();
				}

				Poly2 poly2 = new Poly2();
				poly2.Points.Add(dv2);
				Vector2 textPos1 = dv2.AddedToPoint(heightTextDistance, perpendiculared);
				poly2.Points.Add(textPos1.AddedToPoint(extensionLength, perpendiculared.Perpendiculared()));
				poly2.Points.Add(textPos1.AddedToPoint(extensionLength, perpendiculared.PerpendicularedRight()));
				poly2.Closed = true;
				return poly2;
			}
			else
			{
				// for 3d-objects that prefer view-plane cursors only, return these lines
				// as poly...
				Line2List coll = viewMan.GetCursorLines(this);
				Poly2 poly2 = new Poly2();
				foreach (Line2 line in coll)
				{
					poly2.Points.Add(line.p1);
				}

				poly2.Closed = true;
				return poly2;
			}
		}
		else if (type == MeasureType.Angle)
		{
			Vector3 intersection = this.Points[3];

			Line3 line1 = new Line3(this.Points[2], this.Points[1]);
			Line3 line2 = new Line3(this.Points[1], this.Points[0]);
			line2.Translate(intersection.x, intersection.y, intersection.z);
			line1.Translate(intersection.x, intersection.y, intersection.z);
			line1.Extend(-(line1.Length - 1.5), 0.0);
			line2.Extend(0.0, -(line2.Length - 1.5));

			Poly2 poly = new Poly2();
			poly.AddPoint(new Vector2(viewMan.WCtoViewManC(line1.p1)));
			poly.AddPoint(new Vector2(viewMan.WCtoViewManC(line1.p2)));
			poly.AddPoint(new Vector2(viewMan.WCtoViewManC(line2.p2)));

			poly.Closed = true;
			return poly;
		}
		else
		{
			Line2List lines2d = new Line2List();

			Vector2 dv1 = new Vector2(viewMan.WCtoViewManC(p1));
			Vector2 dv2 = new Vector2(viewMan.WCtoViewManC(p2));

			// if not near zero
			if (!dv1.NearEqual(dv2))
			{
				Vector2 normalizedMeasureDirection = dv2.SubtractNormalized(dv1);
				Vector2 p1perpPlus = dv1.AddedToPoint(distance, normalizedMeasureDirection.Perpendiculared());
				Vector2 p2perpPlus = dv2.AddedToPoint(distance, normalizedMeasureDirection.Perpendiculared());

				if (!onLeftSide)
				{
					p1perpPlus = dv1.AddedToPoint(distance, normalizedMeasureDirection.PerpendicularedRight());
					p2perpPlus = dv2.AddedToPoint(distance, normalizedMeasureDirection.PerpendicularedRight());
				}

				lines2d.Add(new Line2(p1perpPlus.x, p1perpPlus.y, p2perpPlus.x, p2perpPlus.y));
			}

			// If the convex hull fails, for example with no lines when both ends coincide, the
			// bounding box is used instead.
			Poly2 result;
			try
			{
				result = Poly2.ConvexHull(lines2d);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "GetPoly2D", ex.ToString(), LoggingType.Warning);
				BBox2 box = lines2d.GetBBox();
				result = new Poly2(box);
			}
			return result;
		}
	}

	#endregion

	#region IBObject Members

	/// <summary>
	/// A slot that is called, if the object was modified.
	/// </summary>
	/// <param name="eventArgs">(M) The event parameters.</param>
	protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
	{
		base.OnBaseObjectNotification(eventArgs);

		// Deletions are left to the base class and trigger no rebuild here.
		if (eventArgs.Description == BaseObjectEventDescription.ObjectDeleted)
		{
			return;
		}

		bool disableViewMans = Document.DisableAllViewMans(ViewManUpdateFlags);
		try
		{
			switch (eventArgs.Description)
			{
				case BaseObjectEventDescription.ObjectChanged:
				case BaseObjectEventDescription.ObjectFinalizedUpdate:
				case BaseObjectEventDescription.ObjectFinalizedTransform:
					if (IsReferencedObject(eventArgs.Sender, false))
					{
						if (Foil != null)
						{
							Document.ViewManRemove(this);
							RemoveLines(Document.UndoMode.None);
							FindAnchorPoints();
							InsertLines(Document.UndoMode.None);
							Document.ViewManInsert(this);
						}
					}
					break;
				case BaseObjectEventDescription.ObjectUndoChanged:
					// During undo, the restored object replaces the sender in both the references
					// and the anchors, so the measure stays bound.
					BaseObject baseObjectSender = eventArgs.Data as BaseObject;
					if (baseObjectSender != null)
					{
						ExChangeReference(eventArgs.Sender, baseObjectSender);
						if (anchorObjectIndex1 != null && anchorObjectIndex1.Obj == eventArgs.Sender)
						{
							anchorObjectIndex1.Obj = baseObjectSender;
						}

						if (anchorObjectIndex2 != null && anchorObjectIndex2.Obj == eventArgs.Sender)
						{
							anchorObjectIndex2.Obj = baseObjectSender;
						}
					}
					break;
				case BaseObjectEventDescription.ObjectUndoInserted:
					// If a referenced element returns through undo, the measure is reinserted onto
					// that element's foil.
					if (IsReferencedObject(eventArgs.Sender, true))
					{
						CreateLines(null);
						Document.Insert(this, eventArgs.Sender.Foil, Document.UndoMode.None);
					}
					else if (Foil != null)
					{
						Document.ViewManRemove(this);
						RemoveLines(Document.UndoMode.None);
						CreateLines(null);
						InsertLines(Document.UndoMode.None);
						Document.ViewManInsert(this);
					}
					break;
				case BaseObjectEventDescription.ObjectDocRemoved:
				case BaseObjectEventDescription.ObjectUndoRemoved:
					// Removing a referenced element removes the measure, without its own undo
					// entry.
					if (IsReferencedObject(eventArgs.Sender, true))
					{
						Document.Remove(this, Document.UndoMode.None);
					}
					else if (Foil != null)
					{
						Document.ViewManRemove(this);
						RemoveLines(Document.UndoMode.None);
						CreateLines(null);
						InsertLines(Document.UndoMode.None);
						Document.ViewManInsert(this);
					}
					break;
				case BaseObjectEventDescription.ObjectUndoMaterialDropped:
					break;
				case BaseObjectEventDescription.ObjectReferenceDetached:
					break;
				case BaseObjectEventDescription.ObjectReferenceReAttached:
					break;
				case BaseObjectEventDescription.ObjectAutoUpdated:
					break;
			}
		}
		finally
		{
			if (disableViewMans)
			{
				Document.EnableAllViewMans(true);
			}
		}
	}
	#endregion

	#region IUndoable Members

	/// <summary>
	/// Clones the undo information out of the object.
	/// </summary>
	/// <returns>
	/// The undo information.
	/// </returns>
	public override object CloneUndo()
	{
		return new BMeasure(this);
	}
	#endregion

	#region ITypeProvider Members

	/// <summary>
	/// The name of the BMeasure class.
	/// </summary>
	/// <param name="nameCase"></param>
	/// <returns></returns>
	public override string GetTypeName(TypeNameCase nameCase)
	{
		switch (nameCase)
		{
			case TypeNameCase.Singular:
				return ResourceHelper.GetString("strMeasureSingular");
			case TypeNameCase.Plural:
				return ResourceHelper.GetString("strMeasurePlural");
			case TypeNameCase.Genitive:
				return ResourceHelper.GetString("strMeasureGenitive");
		}

		return base.GetTypeName(nameCase);
	}

	#endregion

	#region IParameterDialogTabPageProvider Members

	/// <summary>
	/// Prepares the page dialog to add measure specific pages.
	/// </summary>
	/// <param name="args">(M) The arguments.</param>
	/// <returns>A list of BPropertiesPage-queryable pages.</returns>
	public override IList PreparePageDialog(CyDialogPageArgs args)
	{
		if (args.PageDialog == null)
		{
			return null;
		}

		args.PageDialog.Text = ResourceHelper.GetString("strMeasure");

		IList tabPages = AddDialogPages(args);
		args.PageDialog.DataEventHandling = PageEventHandlingType.ComponentChange | PageEventHandlingType.SimpleEvent;

		return tabPages;
	}

	/// <summary>
	/// Called when the deserialization has finished.
	/// Used to reconstruct references of the object container.
	/// </summary>
	public override void OnReconstructReferences()
	{
		base.OnReconstructReferences();

		// Saved anchors are rebound by guid. A missing object leaves the end unbound, and -1 marks
		// an end that was never bound.
		if (anchorObjectGuid1 != Guid.Empty && anchorObjectIndex1AfterDeserialization >= 0)
		{
			BaseObject bo1 = objectDocument.FindBaseObjectByGuid(anchorObjectGuid1) as BaseObject;
			if (bo1 != null)
			{
				anchorObjectIndex1 = new BaseObjectAnchorPointIndex(bo1, anchorObjectIndex1AfterDeserialization);
			}
		}

		if (anchorObjectGuid2 != Guid.Empty && anchorObjectIndex2AfterDeserialization >= 0)
		{
			BaseObject bo2 = objectDocument.FindBaseObjectByGuid(anchorObjectGuid2) as BaseObject;
			if (bo2 != null)
			{
				anchorObjectIndex2 = new BaseObjectAnchorPointIndex(bo2, anchorObjectIndex2AfterDeserialization);
			}
		}

		// Only if neither saved anchor could be restored are anchors searched again by position.
		if (anchorObjectIndex1 == null && anchorObjectIndex2 == null)
		{
			DetectAnchorPoints(null);
		}

		// The constructor subscribes to ChangedObjects, but deserialized instances are created
		// through the serialization constructor, so they subscribe here.
		Document.ChangedObjects += new ChangeObjectsEventHandler(OnChangedObjects);
	}

	/// <summary>
	/// Called when the deserialization has finished.
	/// </summary>
	public override void OnDeserializationFinished()
	{
		base.OnDeserializationFinished();

		if (points != null && points.Count > 1)
		{
			// remove duplicates...
			for (int index1 = points.Count - 1; index1 > 0; --index1)
			{
				for (int index2 = 0; index2 < index1; ++index2)
				{
					if (points[index2].NearEqual(points[index1]))
					{
						points.RemoveAt(index1);
						break;
					}
				}
			}


			// remove collinear points between start and end...
			for (int index = points.Count - 1; index > 1; --index)
			{
				Line3 line = new Line3(points[0], points[index - 1]);
				if (line.OnLineSegment(points[index]))
				{
					points.RemoveAt(index);
				}
			}
		}

		// A saved measure whose ends coincide takes its ends from the first and last stored point.
		if (p1.NearEqual(p2) && points != null && points.Count > 0)
		{
			p1 = new Vector3(points[0]);
			p2 = new Vector3(points[points.Count - 1]);
		}
	}

	/// <summary>
	/// Finalizes the insert.
	/// </summary>
	/// <param name="sendEvents">(M) Are events sent?</param>
	public override void FinalizeInsert(bool sendEvents)
	{
		base.FinalizeInsert(sendEvents);
		InsertLines(Document.UndoMode.None);
	}

	/// <summary>
	/// Finalizes the remove.
	/// </summary>
	/// <param name="sendEvents">Are events sent?</param>
	/// <param name="foil">The foil.</param>
	public override void FinalizeRemove(bool sendEvents, BFoil foil)
	{
		base.FinalizeRemove(sendEvents, foil);
		RemoveLines(Document.UndoMode.None);
	}

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
	/// </summary>
	/// <param name="info">(M) The <see cref="SerializationInfo"/> to populate with data.</param>
	/// <param name="context">(M) is a <see cref="StreamingContext"/> structure that contains the source and destination of the serialized stream associated with the <see cref="SerializationInfo"/>.</param>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// The version is set before the base writes it, so newly saved files always carry version
		// 4 and include the Angle field.
		ObjectVersion = 4;
		base.GetObjectData(info, context);

		info.AddValue("MeasureType", type);
		info.AddValue("LinesBounded", linesBounded);
		info.AddValue("P1", p1);
		info.AddValue("P2", p2);

		info.AddValue("Distance", distance);
		info.AddValue("OnLeftSide", onLeftSide);
		if (anchorObjectIndex1 != null)
		{
			info.AddValue("AnchorObject1Guid", anchorObjectIndex1.Obj.ObjectGuid);
			info.AddValue("AnchorObject1Index", anchorObjectIndex1.Index);
		}
		else
		{
			info.AddValue("AnchorObject1Guid", Guid.Empty);
			info.AddValue("AnchorObject1Index", -1);
		}

		if (anchorObjectIndex2 != null)
		{
			info.AddValue("AnchorObject2Guid", anchorObjectIndex2.Obj.ObjectGuid);
			info.AddValue("AnchorObject2Index", anchorObjectIndex2.Index);
		}
		else
		{
			info.AddValue("AnchorObject2Guid", Guid.Empty);
			info.AddValue("AnchorObject2Index", -1);
		}

		// Points are written only for the multi-point, cumulative and angle types. Other types
		// store null.
		Vector3List pointsToSave = null;
		if (type == MeasureType.MultiNPoints || type == MeasureType.CumulativeNPoints || type == MeasureType.Angle)
		{
			pointsToSave = points;
		}

		info.AddValue("Points", pointsToSave);
		info.AddValue("Angle", this.angle);
	}


	#endregion

	#region Public Properties

	/// <summary>
	/// Gets the type of the measure.
	/// </summary>
	/// <value>The type.</value>
	public MeasureType Type
	{
		get
		{
			return type;
		}
	}

	/// <summary>
	/// Gets the measure lines.
	/// </summary>
	/// <value>The lines.</value>
	public MeasureLineList Lines
	{
		get
		{
			return lines;
		}
	}

	/// <summary>
	/// Gets the points.
	/// </summary>
	/// <value>The points.</value>
	public Vector3List Points
	{
		get
		{
			return points;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether the lines are bounded.
	/// </summary>
	/// <value><see langword="true"/> if [bounded lines]; otherwise, <see langword="false"/>.</value>
	public bool LinesBounded
	{
		get
		{
			return linesBounded;
		}
		set
		{
			linesBounded = value;
		}
	}

	/// <summary>
	/// Gets the properties.
	/// </summary>
	/// <value>The measure properties.</value>
	[AssignableProperty(typeof(ResourceHelper), "strCommonProps", AssignablePropertyType.Common)]
	public MeasureProperties Props
	{
		get
		{
			return objectProps.GetTypedObject(typeof(MeasureProperties)) as MeasureProperties;
		}
	}

	/// <summary>
	/// Gets the distance of the measure from the p1-p2-line.
	/// </summary>
	/// <value>The distance.</value>
	public double Distance
	{
		get
		{
			return distance;
		}
	}

	/// <summary>
	/// Gets the flag indicating whether the measure is on the left side of the p1-p2-line.
	/// </summary>
	public bool OnLeftSide
	{
		get
		{
			return onLeftSide;
		}
	}

	/// <summary>
	/// Gets the first point.
	/// </summary>
	/// <value>P1.</value>
	public Vector3 P1
	{
		get
		{
			return p1;
		}
	}

	/// <summary>
	/// Gets the second point.
	/// </summary>
	/// <value>P2.</value>
	public Vector3 P2
	{
		get
		{
			return p2;
		}
	}

	/// <summary>
	/// Gets or sets a flag indicating whether insertion of this measure happenes before auto update.
	/// </summary>
	public bool InsertionBeforeUpdate
	{
		get
		{
			return insertionBeforeUpdate;
		}
		set
		{
			insertionBeforeUpdate = value;
		}
	}

	#endregion

	#region Private Properties

	/// <summary>
	/// True for Height1 and Height2.
	/// </summary>
	private bool dangerousDistance
	{
		get
		{
			return (type == MeasureType.Height1 || type == MeasureType.Height2);
		}
	}

	#endregion
	private void OnSeparateToSingleMeasures(object sender, EventArgs e)
	{
		// Only multi measures can be split; each line becomes a single measure.
		if (type != MeasureType.MultiAuto && type != MeasureType.MultiNPoints)
		{
			return;
		}

		// called when the task is executed
		if (Document == null || Lines == null)
		{
			return;
		}

		// Begin grouping undo operations for this action into one long undo step...
		string operationDescription = ResourceHelper.GetString("strSeparateToSingleMeasures");
		// All inserts share one undo entry, so the split undoes as one step.
		Document.DocUndoManager.OpenEntry(UndoManager.UndoType.Inserted, operationDescription);

		ViewMap2D viewMap = null;

		// if this measure is viewspecific ...
		if (IsViewSpecific && (Foil != null))
		{
			BView2D viewFoil = Foil as BView2D;
			if (viewFoil != null && viewFoil.View != null)
			{
				viewMap = viewFoil.View.ViewMap as ViewMap2D;
			}
		}
		Vector3 new_p1, new_p2;
		BMeasure new_measure;

		foreach (BMeasureLine line in Lines)
		{
			try
			{
				if (line == null)
				{
					continue;
				}

				new_p1 = new Vector3(line.P1);     // copy the Points
				new_p2 = new Vector3(line.P2);

				new_measure = new BMeasure(Document, IsViewSpecific, new_p1, new_p2, Distance, OnLeftSide, MeasureType.Single, new MeasureProperties(Props));
				if (new_measure.IsViewSpecific)
				{
					// A view-specific measure without a 2D view is skipped silently.
					if (viewMap != null)
					{
						Document.InsertExclusively(new_measure, viewMap, Document.UndoMode.CreateItem);
					}
				}
				else
				{
					Document.Insert(new_measure, Foil, Document.UndoMode.CreateItem);
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, "OnSeparateToSingleMeasures", ex.Message, LoggingType.Warning);
				continue; // with the next point combination...
			}
		}

		// End grouping undo operations for this action into one long undo step...
		Document.DocUndoManager.CloseEntry();

		// Remove this measure, as we have inserted copies of lines instead...
		Document.Remove(this);
	}

	/// <summary>
	/// Adds the custom tasks to the customTasks collection.
	/// </summary>
	/// <param name="customTasks">(M) The customTasks list.</param>
	/// <returns><see langword="true"/> if tasks were added; otherwise, <see langword="false"/>.</returns>
	/// <exception cref="BaseArgumentNullException"/>
	public virtual bool AddCustomTasks(CustomTaskList customTasks)
	{
		if (customTasks == null)
		{
			// A null list is rejected before any type check.
			throw new BaseArgumentNullException(nameof( customTasks ));
		}

		// Must agree with the type check in OnSeparateToSingleMeasures.
		if (this.Type != MeasureType.MultiAuto && this.Type != MeasureType.MultiNPoints)
		{
			return false;
		}

		// Add the tasks we provide...
		string taskName = ResourceHelper.GetString("strSeparateToSingleMeasures");
		customTasks.Add(new CustomTask(taskName, new EventHandler(OnSeparateToSingleMeasures), System.Windows.Forms.Shortcut.None));
		return true;
	}

	#region IToggleOffsetProvider Members

	/// <summary>
	/// Called when a mirror command is issued and this object is selected.
	/// </summary>
	/// <param name="toggleOffsets">Offsets which are added the the accumulated toggle offset to account for mirrored object paste.</param>
	/// <param name="modification">The modification that should be applied to all affected objects.</param>
	/// <returns>
	/// <see langword="true"/>, if this and anchored objects can be toggled; otherwise <see langword="false"/>.
	/// </returns>
	public bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
	{
		if (type != MeasureType.Angle)
		{
			return false;
		}
		// Only angle measures contribute offsets, taken from the arm ends Points[2] and Points[0].
		toggleOffsets.Add(new Vector3(this.Points[2].x, -this.Points[2].y, this.Points[2].z));
		toggleOffsets.Add(new Vector3(-this.Points[0].x, this.Points[0].y, this.Points[0].z));

		return true;
	}

	/// <summary>
	/// Transform the object by the given toggle offset.
	/// </summary>
	/// <param name="toggleOffset">The toggle offset multipliers.</param>
	public void TransformToggleOffset(Vector3 toggleOffset)
	{
	}
	#endregion
}
