/*
 * Keeps a list of 2D line segments as one drawable, snappable and selectable view object, together
 * with a stored bounding box and a line style. The main constructor checks the list, keeps that
 * same list instance and grows the box over every endpoint. ClipBounds and Transform change the
 * points in place, then rebuild the box and clear lastDrawingRect. GetDrawingRect builds that rect
 * lazily from the box, widened by the line width. Draw and DrawSelected each pick a pen and pass
 * it to DrawLines. SnapToLine finds the nearest foot of a perpendicular on a segment, and
 * SelectByPoint is built on it.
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
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore.V2D {
	[Serializable]
	public class V2DMultiLines : V2DObject {
		#region fields ...
		/// <summary>
		/// The main constructor stores the caller's list itself, not a copy. Later changes the
		/// caller makes to that list show up here, but they do not update boundingBox.
		/// </summary>
		protected Line2List lines;
		/// <summary>
		/// Grown over every endpoint in the constructor and rebuilt from lines.GetBBox() by
		/// ClipBounds and Transform. GetBoundingBox hands out this same instance.
		/// </summary>
		protected V2DBoundingBox boundingBox;
		/// <summary>
		/// The main constructor puts a default LineProperties in place of a null argument. The copy
		/// constructor shares the source's instance.
		/// </summary>
		protected LineProperties lineProperties;
		#endregion fields

        public V2DMultiLines(Line2List lines, LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags)
            : base (behaviorFlags)
		{
			// Validate parameters ...
			if (lines == null) {
                throw new BaseArgumentNullException("lines");
			}
			// An empty list is rejected here, so a newly built object always adds at least two
			// endpoints to its box.
			if (lines.Count <= 0) {
				throw new BaseInvalidOperationException("The list of lines is empty!");
			}

			this.lines = lines;

			// Set member variables ...
			this.boundingBox = new V2DBoundingBox();

			this.lineProperties = lineProperties ?? new LineProperties();

			// Extend the bounding box by all line points
			foreach (Line2 line in this.lines) {
				// Both endpoints go into the box, so the box covers every segment whatever its
				// direction.
				this.boundingBox.Add(line.p1);
				this.boundingBox.Add(line.p2);
			}
		}

        /// <summary>
        /// The three-argument constructor runs first. drawingPriority is then overwritten with the
        /// given value.
        /// </summary>
        public V2DMultiLines(Line2List lines, LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags, int priority)
            : this(lines, lineProperties, behaviorFlags) {
				this.drawingPriority = priority;
		}

		/// <summary>
		/// The segment list is copied with Copy and the box gets its own instance. lineProperties
		/// stays shared, so a style change made through one object's properties shows in its clone
		/// too.
		/// </summary>
		public V2DMultiLines(V2DMultiLines source)
			: base (source)
		{
			//	copy cloneable fields as clone
			this.lines = source.lines.Copy();
			this.boundingBox = new V2DBoundingBox(source.boundingBox);
			this.lineProperties = source.lineProperties;
		}

        #region Implementation of ISerializable interface
        /// <summary>
        /// The keys must match the ones GetObjectData writes. The base part is restored by the base
        /// constructor.
        /// </summary>
        protected V2DMultiLines(SerializationInfo info, StreamingContext context) 
			: base (info, context) 
		{
			this.lines = (Line2List)info.GetValue("Lines", typeof (Line2List));
			this.boundingBox = (V2DBoundingBox)info.GetValue("BoundingBox", typeof (V2DBoundingBox));
			this.lineProperties = (LineProperties)info.GetValue("LineProperties", typeof (LineProperties));
		}
		#endregion Implementation of ISerializable interface

		#region General
		/// <summary>
		/// Clamps the points in place; the bounding box is rebuilt and the cached drawing rect
		/// dropped, as in Transform.
		/// </summary>
		public override void ClipBounds(double minVal, double maxVal) {
			foreach (Line2 line in this.lines) {
				line.p1.Clamp(minVal, maxVal);
				line.p2.Clamp(minVal, maxVal);
			}
			this.boundingBox = new V2DBoundingBox(this.lines.GetBBox());
			this.lastDrawingRect = null;
		}

		/// <summary>
		/// Returns the stored box itself, not a copy. The view arguments are not used here.
		/// </summary>
		public override V2DBoundingBox GetBoundingBox(ViewMan2D viewMan, ViewMap2D viewMap) {
			return this.boundingBox;
		}

		public override V2DBoundingBox GetDrawingRect(ViewMan2D viewMan, ViewMap2D viewMap) {
            // The cached rect stays until ClipBounds or Transform sets it to null. Assigning
            // LineProps does not clear it.
            if (this.lastDrawingRect == null) {
                // A copy of the bounding box, so the inflate below leaves the stored box alone.
                this.lastDrawingRect = new V2DBoundingBox(this.GetBoundingBox(viewMan, viewMap));
                // The width is scaled down by 1000. For example, a Width of 25 inflates the box by
                // 0.025.
                this.lastDrawingRect.Inflate(this.lineProperties.Width / 1000d);
            }
            return this.lastDrawingRect;
		}

		/// <summary>
		/// Returns a copy, so a caller can add to or clear its result without touching this
		/// object's list. When the object is neither Visible nor DrawSelectedOnly, it returns null,
		/// which V2DObjectList.GetLines skips.
		/// </summary>
		public override Line2List GetLines() {
			if (this.Visible || this.DrawSelectedOnly) {
				return this.lines.Copy();
			}

			return null;
		}

		/// <summary>
		/// Builds a separate model object by mapping each segment through ViewManCtoWC into a
		/// Line3List. That list is wrapped with properties tagged with the BaseMultiLines type.
		/// </summary>
		public override BaseObject CreateBaseObject(ViewMan2D viewMan2D) {
			// parameter validation
            if (viewMan2D == null)
            {
                throw new BaseArgumentNullException("viewMan2D");
            }
			if (viewMan2D.ViewManDoc == null) {
                throw new BaseNullReferenceException("viewMan2D.ViewManDoc");
			}

			Line2DProperties lineProps = new Line2DProperties(typeof(BaseMultiLines), 0, this.lineProperties);

			Line3List lineList = new Line3List();
			foreach (Line2 line in this.lines) {
				lineList.Add(viewMan2D.ViewManCtoWC(line));
			}

			return new BaseMultiLines(viewMan2D.ViewManDoc, true, lineList, lineProps, false);
		}
		#endregion General

		#region Drawing
		/// <summary>
		/// Shared by Draw and DrawSelected: each segment's endpoints are mapped to device points
		/// and drawn with the given pen, which the caller creates and disposes.
		/// </summary>
		private void DrawLines(ViewMap2D viewMap, Graphics graphics, Pen pen) {
			Point p1, p2;

			foreach (Line2 line in this.lines) {
				p1 = viewMap.ViewManCtoDC(line.p1);
                p2 = viewMap.ViewManCtoDC(line.p2);
				graphics.DrawLine(pen, p1, p2);
			}
		}

		public override void Draw(ViewMap2D viewMap, Graphics graphics, V2DObjectDrawingFlags drawingFlags) {
			if (this.Visible) {
				// The outer test passes whenever DrawSelectedOnly is false, even when
				// DrawHighlightedOnly is set. The inner check is what skips a non-highlighted
				// owner in that case.
				if (!this.DrawSelectedOnly || 
					(this.DrawHighlightedOnly && (this.owner != null && this.owner.IsHighlighted))) {

					// special case: draw only the highlighted objects, but this one is not!
					if (this.DrawHighlightedOnly && (this.owner != null && !this.owner.IsHighlighted)) {
						return;
					}

					// The order matters. Highlighted replaces the line colour first, then Pale is
					// applied to that result, so both flags together give a pale highlight colour.
					Color penColor = this.lineProperties.LineColor;
					if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Highlighted)) {
						penColor = DrawUtil.HighlightColor;
					}
					if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Pale)) {
						penColor = DrawUtil.PaleColorFrom(penColor);
					}

                    // Any exception from creating the pen or drawing is caught here, so drawing
                    // goes on with other objects. It is logged only when logging is at the Debug
                    // level.
                    try {
                        // With GDI+, a pen width of zero draws lines one pixel wide at any scale.
                        using (Pen pen = this.lineProperties.GetPen(graphics, 0.0f, penColor)) {
                            this.DrawLines(viewMap, graphics, pen);
                        }
                    }
                    catch (Exception e) {
                        if (Brivelin.PrilaZo.GlobalConfig.LoggingLevel == Brivelin.PrilaZo.LoggingLevelType.Debug) {
                            CyUtil.Logging.Log(this, e);
                        }
                    }
				}
			}
		}

		/// <summary>
		/// Uses the selection colour, or the object's own line colour when DrawAlwaysNormal is set.
		/// Unlike Draw, it applies no Highlighted or Pale handling and catches no exceptions.
		/// </summary>
		public override void DrawSelected(ViewMap2D viewMap, Graphics graphics) {
			if (this.Visible || this.DrawSelectedOnly) {
				if (!this.DrawAlwaysNormal) {
					using (Pen pen = new Pen(Application.Settings.Selection.SelectionColor, 0.0f)) {
						this.DrawLines(viewMap, graphics, pen);
					}
				}
				else {
					//	Selected objects are drawn with it's own properties and highlight upon it
					Color penColor = this.lineProperties.LineColor;

					using (Pen pen = new Pen(penColor, 0.0f)) {
						this.DrawLines(viewMap, graphics, pen);
					}
				}
			}
		}

		#region SNAPPING
		/// <summary>
		/// Checks both endpoints of every segment against an inclusive distance limit and keeps the
		/// closest one. Because a later point must be strictly closer, a tie keeps the first point
		/// found. For example, with distance 1 and endpoints 0.5 and 0.8 away, the 0.5 point is
		/// returned.
		/// </summary>
		public override bool SnapToPoint(ViewMap2D viewMap, Vector2 point, Vector2 snapPoint, double distance)
		{
			bool hasValue = false;
			double tempDist = 0;
			Vector2 tempPoint = null;

			Vector2 linePoint;
			double dist;

			foreach (Line2 line in this.lines) {
				linePoint = line.p1;
				dist = point.GetDistanceTo(linePoint);
				if (distance >= dist) {
					if (!hasValue) {
						tempDist = dist;
						tempPoint = linePoint;
						hasValue = true;
					}
					else if (dist < tempDist) {
						tempDist = dist;
						tempPoint = linePoint;
					}
				}	

				linePoint = line.p2;
				dist = point.GetDistanceTo(linePoint);
				if (distance >= dist) {
					if (!hasValue) {
						tempDist = dist;
						tempPoint = linePoint;
						hasValue = true;
					}
					else if (dist < tempDist) {
						tempDist = dist;
						tempPoint = linePoint;
					}
				}	
			}

			if (hasValue) {
				// snapPoint is optional. The method still returns true when it is null.
				if (snapPoint != null) {
					snapPoint.CopyValuesFrom(tempPoint);
				}

				return true;
			}

			return false;
		}

		public override bool SnapToLine(ViewMap2D viewMap, Vector2 point, Line2 snapLine, Vector2 snapPoint, double distance) {
			bool hasValue = false;
			double tempDist = 0;
			Vector2 tempPoint = null;
			Line2 tempLine = null;

			Vector2 linePoint;
			double dist;

			foreach (Line2 line in this.lines) {

				// A segment whose endpoints are nearly equal has no direction, so no perpendicular
				// can be taken from it.
				if (line.p1.NearEqual(line.p2)) {
					continue;
				}

				// The foot of the perpendicular counts only when it lies on the segment. For the
				// segment (0,0)-(10,0), the point (3,2) gives foot (3,0) at distance 2. The point
				// (12,1) gives (12,0), which is off the segment, so that segment is skipped.
				linePoint = line.PerpendicularPoint(point);
				if (line.OnLineSegment(linePoint)) {
					dist = point.GetDistanceTo(linePoint);
					if (distance >= dist) {
						if (!hasValue) {
							tempDist = dist;
							tempPoint = linePoint;
							tempLine = line;
							hasValue = true;
						}
						else if (tempDist > dist) {
							tempDist = dist;
							tempPoint = linePoint;
							tempLine = line;
						}
					}
				}
			}

			if (hasValue) {
				if (snapPoint != null) {
					snapPoint.CopyValuesFrom(tempPoint);
				}

				if (snapLine != null) {
					// The winning segment's values are written into the caller's snapLine
					// instance.
					tempLine.CopyValuesTo(snapLine);
				}

				return true;
			}

			return false;
		}
		#endregion SNAPPING

		#region SELECTION
		/// <summary>
		/// Selection is done by line snapping alone. A point near a segment's end but beyond it
		/// selects nothing. The distance passed in is the limit; on success it is replaced by the
		/// actual distance.
		/// </summary>
		public override bool SelectByPoint(ViewMap2D viewMap, Vector2 point, ref double distance) {
			// 1st: if line contains point -> selected
			// 2nd: if not, then line should at least be near

			Line2 templine = new Line2();
			Vector2 tempPoint = new Vector2();


			double dist = distance;

			// The temporary line and point exist because SnapToLine only copies into instances the
			// caller provides.
			if (this.SnapToLine(viewMap, point, templine, tempPoint, dist)) {
				distance = point.GetDistanceTo(tempPoint);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Always false, so rectangle selection never picks this object.
		/// </summary>
		public override bool SelectByRect(ViewMap2D viewMap, BBox2 rect, ref double distance) {
			return false;		// A more complex line solution differs a lot from a simple line
		}
		#endregion SELECTION

		public override object Clone() {
			return new V2DMultiLines(this);
		}

		/// <summary>
		/// The segments are changed in place. The box must then be rebuilt and the cached rect
		/// cleared, or both would still describe the old position.
		/// </summary>
		public override void Transform(Matrix4 matrix) {
			this.lines.Transform(matrix);

			this.boundingBox = new V2DBoundingBox(this.lines.GetBBox());

			//	invalidate our drawingrect
			this.lastDrawingRect = null;
		}
		#endregion Drawing

        #region ISerializable implementation
        /// <summary>
        /// The base data is written first. The three keys must match the ones the serialization
        /// constructor reads.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {

			base.GetObjectData (info, context);

            info.AddValue("Lines", this.lines);
            info.AddValue("BoundingBox", this.boundingBox);
			info.AddValue("LineProperties", this.lineProperties);
		}
		#endregion ISerializable implementation

		#region Properties
        /// <summary>
        /// Setting a new value does not clear lastDrawingRect. A changed width therefore reaches
        /// GetDrawingRect only after ClipBounds or Transform.
        /// </summary>
        public override LineProperties LineProps {
			get { return this.lineProperties; }
			set { this.lineProperties = value; }
		}

		/// <summary>
		/// Returns the live list. Editing it directly leaves boundingBox and the cached rect
		/// unchanged.
		/// </summary>
		public Line2List Lines {
			get {
				return this.lines;
			}
		}
		#endregion Properties
	}
}
