/*
 * Represents a single point as a view object, drawn as a small X marker. The constructors copy the
 * given vector. The bounding box covers just that point, and the drawing rect adds a fixed margin
 * around it. GetLines gives the cross as two segments measured in view units. DrawPoint draws a
 * cross of fixed pixel size instead. Snapping goes to the point alone, and point selection is
 * built on SnapToPoint.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;


namespace Brivelin.CyCore.V2D {
	[Serializable]
	public class V2DPoint : V2DObject {
		#region fields ...
		/// <summary>
		/// Every constructor copies the given vector, so later changes to the caller's vector do
		/// not move this point. The Point property returns this live instance.
		/// </summary>
		protected Vector2 point;
		/// <summary>
		/// Stored as given, with no default put in place of null. The copy constructor shares the
		/// source's instance.
		/// </summary>
		protected MarkerProperties markerProperties;
		#endregion fields

        public V2DPoint(Vector2 point, MarkerProperties markerProperties, V2DObjectBehaviorFlags behaviorFlags) : base (behaviorFlags) {
			// Set member variables ...
			this.point = new Vector2(point);

			this.markerProperties = markerProperties;
		}

		/// <summary>
		/// Here the priority goes to the base constructor instead of being set afterwards.
		/// </summary>
		public V2DPoint(Vector2 point, MarkerProperties markerProperties, V2DObjectBehaviorFlags behaviorFlags, int priority)
            : base(behaviorFlags, priority) {
			// Set member variables ...
			this.point = new Vector2(point);

			this.markerProperties = markerProperties;
		}

		public V2DPoint(V2DPoint source)
			: base (source) 
		{
			//	copy cloneable fields as clone
			this.point = new Vector2(source.point);
			this.markerProperties = source.markerProperties;
		}

        #region Implementation of ISerializable interface
        protected V2DPoint(SerializationInfo info, StreamingContext context) 
			: base (info, context) 
		{
			this.point = (Vector2)info.GetValue("Point", typeof (Vector2));
			this.markerProperties = (MarkerProperties)info.GetValue("MarkerProperties", typeof (MarkerProperties));
		}
		#endregion Implementation of ISerializable interface

		#region General
		/// <summary>
		/// The point is changed in place. The cached rect is cleared so it is built again around
		/// the clamped position.
		/// </summary>
		public override void ClipBounds(double minVal, double maxVal) {
			this.point.Clamp(minVal, maxVal);

			//	invalidate our drawingrect
			this.lastDrawingRect = null;
		}

		/// <summary>
		/// Builds a new box on each call, with min and max both equal to the point.
		/// </summary>
		public override V2DBoundingBox GetBoundingBox(ViewMan2D viewMan, ViewMap2D viewMap) {
			V2DBoundingBox boundingBox = new V2DBoundingBox();
			boundingBox.min.CopyValuesFrom(point);
			boundingBox.max.CopyValuesFrom(point);
			return boundingBox;
		}

		public override V2DBoundingBox GetDrawingRect(ViewMan2D viewMan, ViewMap2D viewMap) {
            // GetBoundingBox returns a new box, so inflating it here changes no other object.
            if (this.lastDrawingRect == null) {
                // Inflated by the half size of the marker cross (see GetLines), so that the box of a
                // point is not empty and the point is not culled when drawn.
                this.lastDrawingRect = this.GetBoundingBox(viewMan, viewMap);
                this.lastDrawingRect.Inflate(0.04);
            }
            return this.lastDrawingRect;
		}

		public override Line2List GetLines() {
			if (this.Visible || this.DrawSelectedOnly) {
				Line2List lineList = new Line2List();

				// The two diagonals of a square of half-size 0.02. For example, a point at (1,1)
				// gives (0.98,0.98)-(1.02,1.02) and (0.98,1.02)-(1.02,0.98).
				lineList.Add(new Line2(this.point.x - 0.02, this.point.y - 0.02, this.point.x + 0.02, this.point.y + 0.02));
				lineList.Add(new Line2(this.point.x - 0.02, this.point.y + 0.02, this.point.x + 0.02, this.point.y - 0.02));

				return lineList;
			}

			return null;
		}

		/// <summary>
		/// The point is mapped through ViewManCtoWC into a separate model object, together with its
		/// marker properties.
		/// </summary>
		public override BaseObject CreateBaseObject(ViewMan2D viewMan2D) {

			// parameter validation
			if (viewMan2D == null)
			{
				throw new BaseArgumentNullException("viewMan2D");
			}
			if (viewMan2D.ViewManDoc == null)
			{
				throw new BaseNullReferenceException("viewMan2D.ViewManDoc");
			}

			Point2DProperties point2DProps = new Point2DProperties(typeof(BasePoint), 0, this.markerProperties);

			return new BasePoint(viewMan2D.ViewManDoc, true, viewMan2D.ViewManCtoWC(this.point), point2DProps, false);
		}
		#endregion General

		#region Drawing
		/// <summary>
		/// The cross is 2 pixels in each direction in device coordinates, so it stays the same size
		/// on screen at any zoom. For example, a device point (100,50) gives (98,48)-(102,52) and
		/// (98,52)-(102,48).
		/// </summary>
		private void DrawPoint(ViewMap2D viewMap, Graphics graphics, Color penColor) 
		{
			Point p = viewMap.ViewManCtoDC(this.point);

			using (Pen pen = new Pen(penColor, 1.0f)) {
				Point p1 = new Point(p.X - 2, p.Y - 2);
				Point p2 = new Point(p.X + 2, p.Y + 2);
				graphics.DrawLine(pen, p1, p2);
				p1 = new Point(p.X - 2, p.Y + 2);
				p2 = new Point(p.X + 2, p.Y - 2);
				graphics.DrawLine(pen, p1, p2);
			}
		}

		/// <summary>
		/// Same visibility test and colour order as the multi-line object: Highlighted first, then
		/// Pale on top. Here no exception is caught.
		/// </summary>
		public override void Draw(ViewMap2D viewMap, Graphics graphics, V2DObjectDrawingFlags drawingFlags) 
		{
			if (this.Visible) 
			{
				if (!this.DrawSelectedOnly || (this.DrawHighlightedOnly && (this.owner != null && this.owner.IsHighlighted))) 
				{
					// special case: draw only the highlighted objects, but this one is not!
					if (this.DrawHighlightedOnly && (this.owner != null && !this.owner.IsHighlighted)) {
						return;
					}

					Color penColor = this.markerProperties.MarkerColor;
					if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Highlighted)) {
						penColor = DrawUtil.HighlightColor;
					}
					if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Pale)) {
						penColor = DrawUtil.PaleColorFrom(penColor);
					}

					this.DrawPoint(viewMap, graphics, penColor);
				}
			}
		}

		/// <summary>
		/// Uses the selection colour unless DrawAlwaysNormal is set, in which case the marker
		/// colour is used. No Highlighted or Pale handling is applied.
		/// </summary>
		public override void DrawSelected(ViewMap2D viewMap, Graphics graphics) 
		{
			if (this.Visible || this.DrawSelectedOnly) 
			{
                if (!this.DrawAlwaysNormal)
                {
                    Color penColor = Application.Settings.Selection.SelectionColor;
                    this.DrawPoint(viewMap, graphics, penColor);
                }
                else 
				{
					//	Selected objects are drawn with it's own properties and highlight upon it
					Color penColor = this.markerProperties.MarkerColor;
					this.DrawPoint(viewMap, graphics, penColor);
				}
			}
		}

		#region SNAPPING
		/// <summary>
		/// The distance limit is inclusive. snapPoint is optional, and the method returns true even
		/// when it is null.
		/// </summary>
		public override bool SnapToPoint(ViewMap2D viewMap, Vector2 point, Vector2 snapPoint, double distance) {

			if (distance >= point.GetDistanceTo(this.point)) {
				if (snapPoint != null) {
					snapPoint.CopyValuesFrom(this.point);
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// A point has no line to snap to, so this always returns false.
		/// </summary>
		public override bool SnapToLine(ViewMap2D viewMap, Vector2 point, Line2 snapLine, Vector2 snapPoint, double distance) {
			return false;
		}
		#endregion SNAPPING

		#region SELECTION
		/// <summary>
		/// The distance passed in is the limit. On success it is replaced by the actual distance to
		/// the point.
		/// </summary>
		public override bool SelectByPoint(ViewMap2D viewMap, Vector2 point, ref double distance) {
			Vector2 tempPoint = new Vector2();

			double dist = distance;

			if (this.SnapToPoint(viewMap, point, tempPoint, dist)) {
				distance = point.GetDistanceTo(tempPoint);

				return true;
			}

			return false;
		}

		public override bool SelectByRect(ViewMap2D viewMap, BBox2 rect, ref double distance) {
			return false; // no support for BoxSelection with pointobjects: Distance doesn't differ (useless thingy)
		}
		#endregion SELECTION

		public override object Clone() {
			return new V2DPoint(this);
		}

		/// <summary>
		/// The point is transformed in place, and the cached rect is cleared to match.
		/// </summary>
		public override void Transform(Matrix4 matrix) {
			this.point.Transform(matrix);

			//	invalidate our drawingrect
			this.lastDrawingRect = null;
		}
		#endregion Drawing

        #region ISerializable implementation
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {

			base.GetObjectData(info, context);

			info.AddValue("Point", this.point);
            info.AddValue("MarkerProperties", this.markerProperties);
		}
		#endregion ISerializable implementation

		#region Properties
		public Vector2 Point {
			get {
				return this.point;
			}
		}
		public MarkerProperties MarkerProps {
			get {
				return this.markerProperties;
			}
		}
		#endregion Properties
	}
}
