using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Geo2D {
	/// <summary>
	/// Represents a two-dimensional polygon that consists of contours.
	/// This means that this polygon can have holes or can consist of non-connected easier polygons.
	/// </summary>
	[Serializable()]
	public class Poly2Ex : IGeo2D, ITransformable, ICloneable, ISerializable {
		#region Variables
		/// <summary>
		/// The offset which is still equal to zero.
		/// </summary>
		private const double EPSILON_OFFSET = 0.1;

		/// <summary>
		/// The size in which this collection should be incremented, if it's too small.
		/// </summary>
		private const int CONTOURS_CAPACITY_INC_SIZE = 1;

		/// <summary>
		/// Holds all contours or polygons of this polygon.
		/// </summary>
		private readonly Poly2List contours;

		/// <summary>
		/// A reference to a user-defined object.
		/// </summary>
		private object tag;
		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2Ex"/> class.
		/// </summary>
		public Poly2Ex() : this(CONTOURS_CAPACITY_INC_SIZE) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2Ex"/> class
		/// with a defined capacity for sub-polygons.
		/// This can be used to avoid continous memory allocation while adding the polygons.
		/// </summary>
		/// <param name="contoursCapacity">The capacity for sub-polygons.</param>
		public Poly2Ex(int contoursCapacity) {
			// The list starts empty; the capacity only reserves room, so ContourCount is zero
			// until a contour is added.
			this.contours = new Poly2List(contoursCapacity);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2Ex"/> class,
		/// using an initial contour.
		/// </summary>
		/// <param name="poly">The initial contour.</param>
		public Poly2Ex(Poly2 poly) : this(poly, CONTOURS_CAPACITY_INC_SIZE) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2Ex"/> class
		/// with a defined capacity for sub-polygons,
		/// using an initial contour.
		/// </summary>
		/// <param name="poly">The initial contour.</param>
		/// <param name="contoursCapacity">The capacity of the internal list. (It can be increased more when adding elements.)</param>
		public Poly2Ex(Poly2 poly, int contoursCapacity) {
			if (poly == null)
				throw new BaseArgumentNullException("poly");

			// The given contour is stored by reference, not copied, so later changes to it show up
			// in this polygon.
			contours = new Poly2List(contoursCapacity);
			contours.Add(poly);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2Ex"/> class,
		/// using an initial <see cref="Poly2List"/>.
		/// </summary>
		/// <param name="polys">The initial <see cref="Poly2List"/>.</param>
		public Poly2Ex(Poly2List polys) {
			if (polys == null)
				throw new BaseArgumentNullException("polys");

			// The contours are copied, so changing the source list afterwards does not affect this
			// polygon.
			contours = polys.Copy();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2Ex"/> class,
		/// using an initial <see cref="Poly2List"/>.
		/// </summary>
		/// <param name="polys">The initial <see cref="Poly2List"/>.</param>
		/// <param name="sortPolygons">Specifies, if the polygons and holes should be added in sorted way.</param>
		public Poly2Ex(Poly2List polys, bool sortPolygons) {
			if (polys == null)
				throw new BaseArgumentNullException("polys");

			// Sorting puts every counter-clockwise contour before every clockwise one, so outer
			// contours come first and holes follow.
			if (sortPolygons) {
				contours = new Poly2List(polys.Count);

				foreach (Poly2 poly1 in polys) {
					if (poly1.Winding == Util.WindingRule.CounterClockwise)
						contours.Add(((Poly2)poly1.Clone()));
				}
				// A contour whose winding is neither counter-clockwise nor clockwise is dropped by
				// both loops when sorting.
				foreach (Poly2 poly2 in polys) {
					if (poly2.Winding == Util.WindingRule.Clockwise)
						contours.Add(((Poly2)poly2.Clone()));
				}
			}
			else
				contours = polys.Copy();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2Ex"/> class,
		/// using an initial contour.
		/// </summary>
		/// <param name="poly">The initial contour.</param>
		public Poly2Ex(Poly3Ex poly) {
			if (poly == null)
				throw new BaseArgumentNullException("poly");

			// Each 3D contour becomes a 2D contour; the tag of the source is not carried over.
			contours = new Poly2List();
			foreach (Poly3 contour in poly.Contours)
				contours.Add(new Poly2(contour));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2Ex"/> class,
		/// using a source polygon.
		/// </summary>
		/// <param name="poly">The source polygon.</param>
		public Poly2Ex(Poly2Ex poly) {
			if (poly == null)
				throw new BaseArgumentNullException("poly");

			this.contours = poly.contours.Copy();
			tag = poly.tag;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2Ex"/> class,
		/// creating a polygon adopting the points of an instance of the <see cref="GraphicsPath"/> class.
		/// </summary>
		/// <param name="path">The instance of the <see cref="GraphicsPath"/> class holding the source points.</param>
		public Poly2Ex(GraphicsPath path) {
			//create Poly2Ex instance
			this.contours = new Poly2List();
			Poly2 poly = new Poly2();

			//reconstitute rings
			int contourNumber = 0;
			// Points are rounded with Util.Round and collected until a point carries the
			// CloseSubpath flag, which ends the current ring.
			for (int i=0; i<path.PathPoints.Length; i++) {
				Vector2 v = new Vector2(Util.Round(path.PathPoints[i].X), Util.Round(path.PathPoints[i].Y));
				poly.Points.Add(v);
				if ((path.PathTypes[i] & (byte)PathPointType.CloseSubpath) != 0) {
					// The first closed ring becomes the outer contour and every later ring a hole.
					// For example, a path with three closed subpaths gives one contour and two
					// holes, whatever their original direction.
					if (contourNumber == 0)
						this.AddContour(poly);
					else
						this.AddHole(poly);
					
					// A new ring is started only if points remain, so the ring just added is not
					// replaced by an empty one at the end of the path.
					if (i<path.PathPoints.Length-1)
						poly = new Poly2();

					contourNumber++;
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2Ex"/> class,
		/// using an instance of the <see cref="SerializationInfo"/> class.
		/// </summary>
		/// <param name="info">The instance of the <see cref="SerializationInfo"/> class.</param>
		/// <param name="context">The context information about the source or destination.</param>
		protected Poly2Ex(SerializationInfo info, StreamingContext context) {
			// Only the contours are restored; the tag is not serialized and is null after
			// deserialization.
			this.contours = (Poly2List)info.GetValue("Contours", typeof(Poly2List));
		}
		#endregion
		#region Methods
		/// <summary>
		/// Transforms this polygon with a 4x4 matrix.
		/// The 'handedness' isn't changed by this transformation operation.
		/// </summary>
		/// <param name="matrix">The matrix which describes the transformation.</param>
		public void Transform(Matrix4 matrix) {
			foreach (Poly2 poly in contours)
				poly.Transform(matrix);
		}

		/// <summary>
		/// Gets a bounding box for this polygon.
		/// </summary>
		/// <returns>A bounding box for this polygon.</returns>
		public BBox2 GetBBox() {
			// The start values make any real point replace them. With no contours or no points the
			// box stays from MaxValue to MinValue, so min is greater than max.
			Vector2 minPt = new Vector2(double.MaxValue, double.MaxValue);
			Vector2 maxPt = new Vector2(double.MinValue, double.MinValue);

			foreach (Poly2 poly in this.Contours) {
				foreach (Vector2 pt in poly.Points) {
					minPt.x = Util.Min(minPt.x, pt.x);
					minPt.y = Util.Min(minPt.y, pt.y);
					maxPt.x = Util.Max(maxPt.x, pt.x);
					maxPt.y = Util.Max(maxPt.y, pt.y);
				}
			}

			return new BBox2(minPt, maxPt);
		}

		/// <summary>
		/// Translates this polygon.
		/// </summary>
		/// <param name="dx">The translation in x-direction.</param>
		/// <param name="dy">The translation in y-direction.</param>
		public void Translate(double dx, double dy) {
			foreach (Poly2 poly in contours) {
				poly.Translate(dx, dy);
			}
		}

		/// <summary>
		/// Translates this polygon.
		/// </summary>
		/// <param name="translation">The translation.</param>
		public void Translate(Vector2 translation) {
			Translate(translation.x, translation.y);
		}

		/// <summary>
		/// Rotates this polygon about the vector zero with a specific angle in radians.
		/// </summary>
		/// <param name="angle">The angle in radians to rotate this polygon.</param>
		public void Rotate(double angle) {
			Rotate(Vector2.zeroVector, angle);
		}

		/// <summary>
		/// Rotates this polygon about an arbitrary point with a specific angle in radians.
		/// </summary>
		/// <param name="center">The point to rotate this polygon about.</param>
		/// <param name="angle">The angle in radians to rotate this polygon.</param>
		public void Rotate(Vector2 center, double angle) {
			foreach (Poly2 poly in contours) {
				poly.Rotate(center, angle);
			}
		}

		/// <summary>
		/// Scales this polygon.
		/// </summary>
		/// <param name="v">The factor to scale this polygon.</param>
		public void Scale(Vector2 v) {
			Scale(v.x, v.y);
		}

		/// <summary>
		/// Scales this polygon.
		/// </summary>
		/// <param name="sx">The factor to scale the x-axis.</param>
		/// <param name="sy">The factor to scale the y-axis.</param>
		public void Scale(double sx, double sy) {
			foreach (Poly2 poly in contours) {
				poly.Scale(sx, sy);
			}
		}

		/// <summary>
		/// Copies the values of this instance to another instance of the type <see cref="IGeo2D"/>.
		/// </summary>
		/// <param name="destination">The target to copy all values to.</param>
		public void CopyValuesTo(IGeo2D destination) {
			if (Object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (Object.ReferenceEquals(destination, this))
				return;

			Poly2Ex target = destination as Poly2Ex;
			if (target == null)
				throw new BaseArgumentNullException("destination", "Parameter has not the type 'Poly2Ex'.");

			//if (this and destination are equally-sized)
			if (target.contours.Count == contours.Count)
				for (int i=0; i<contours.Count; i++)
					this.contours[i].CopyValuesTo(target.contours[i]);
			else {
				target.contours.Clear();
				target.contours.AddRange(contours.Copy());
			}

			target.tag = this.tag;
		}

		/// <summary>
		/// Copies the values of another instance of the type <see cref="IGeo2D"/> to this instance.
		/// </summary>
		/// <param name="source">The source to copy all values from.</param>
		public void CopyValuesFrom(IGeo2D source) {
			if (Object.ReferenceEquals(source, null))
				throw new BaseArgumentNullException("source");
			if (Object.ReferenceEquals(source, this))
				return;

			// Delegating to the source lets its own CopyValuesTo decide how to copy, and it throws
			// if this instance is not of the source's type.
			source.CopyValuesTo(this);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Poly2Ex"/> class
		/// holding the same values as this instance.
		/// </summary>
		public object Clone() {
			return new Poly2Ex(this);
		}

		/// <summary>
		/// Returns data necessary to serialize this <see cref="Poly2Ex"/> instance.
		/// </summary>
		/// <param name="info">The instance of the <see cref="SerializationInfo"/> class, that represents the serialization information object.</param>
		/// <param name="context">The instance of the <see cref="StreamingContext"/> class, that represents the source of this stream.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("Contours", this.contours);
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets the polygons of this polygon.
		/// </summary>
		public Poly2List Contours {
			get {
				return contours;
			}
		}

		/// <summary>
		/// Gets the number of contours this polygon consists of.
		/// </summary>
		public int ContourCount {
			get {
				return contours.Count;
			}
		}

		/// <summary>
		/// Gets the area of this polygon.
		/// </summary>
		public double Area {
			get {
				// Outer contours are added and holes, told apart by their winding, are
				// subtracted. For example, an outer area of 100 with holes of 10 and 5
				// gives 85.
				if (contours == null || contours.Count < 1)
					return 0.0;
				
				double result = 0.0;
				for (int i=0; i<contours.Count; i++) {
					if (ContourIsHole(i))
						result -= contours[i].Area;
					else
						result += contours[i].Area;
				}

				return result;
			}
		}

		/// <summary>
		/// A reference to a user-defined object.
		/// </summary>
		public object Tag {
			get {
				return tag;
			}
			set {
				tag = value;
			}
		}
		#endregion
		#region Methods - Contour Adding
		/// <summary>
		/// Adds a polygon to this polygon as external contour.
		/// Please note that this method will flip the order of the <see cref="Poly2.Points"/>,
		/// if <see cref="Poly2.Winding"/> will be <see cref="Brivelin.CyMath.Util.WindingRule.Clockwise"/>.
		/// </summary>
		/// <param name="poly">The polygon to add as external contour.</param>
		public void AddContour(Poly2 poly) {
			if (poly == null)
				throw new BaseArgumentNullException("poly");

			// Closed is set before validation, so the caller's polygon is changed even when it is
			// rejected as invalid.
			poly.Closed = true;
			
			if (!poly.IsValid) {
				Logging.Log(this, "AddContour(Poly2)", "Trying to add an invalid polygon as external contour.", LoggingType.Error);
				// An invalid polygon is only logged and skipped, with no exception, so callers
				// cannot tell from the return value that nothing was added.
				return;
			}

			// Setting the winding may reverse the caller's point order, and the same instance is
			// stored without copying.
			poly.Winding = Util.WindingRule.CounterClockwise;
			contours.Add(poly);
		}
		
		/// <summary>
		/// Adds a polygon to this polygon as hole.
		/// Please note that this method will flip the order of the <see cref="Poly2.Points"/>,
		/// if <see cref="Poly2.Winding"/> will be <see cref="Brivelin.CyMath.Util.WindingRule.CounterClockwise"/>.
		/// </summary>
		/// <param name="poly">The polygon to add as hole.</param>
		public void AddHole(Poly2 poly) {
			if (poly == null)
				throw new BaseArgumentNullException("poly");
			
			poly.Closed = true;

			if (!poly.IsValid) {
				Logging.Log(this, "AddHole(Poly2)", "Trying to add an invalid polygon as hole.", LoggingType.Error);
				return;
			}

			//ClipperLib needs at least one contour
			if (contours.Count == 0)
				throw new InvalidPolygonException("Adding a hole to a 'Poly2Ex' without an external contour.");

			// Holes are stored clockwise; ContourIsHole relies on this winding to tell holes from
			// outer contours.
			poly.Winding = Util.WindingRule.Clockwise;
			contours.Add(poly);
		}

		/// <summary>
		/// Adds a polygon to this polygon without interpreting the internal values.
		/// Use this method with care, preferably only if you did everything of possible orientatation-relevant on your own.
		/// </summary>
		/// <param name="poly">The polygon to add, altering its <see cref="Poly2.Winding"/> property (order of <see cref="Poly2.Points"/>) on its own.</param>
		public void AddPoly(Poly2 poly) {
			if (poly == null)
				throw new BaseArgumentNullException("poly");

			poly.Closed = true;
			
			if (!poly.IsValid) {
				Logging.Log(this, "AddPoly(Poly2)", "Trying to add an invalid polygon.", LoggingType.Error);
				return;
			}

			// The winding is kept as given, so ContourIsHole reports this contour as a hole only
			// if it is already clockwise.
			contours.Add(poly);
		}

		/// <summary>
		/// Checks wether a specific contour is a hole or not.
		/// </summary>
		/// <param name="index">The zero-based index of the contour.</param>
		/// <returns>True, if the specific contour is a hole. False otherwise.</returns>
		public bool ContourIsHole(int index) {
			ThrowExceptionIfInvalidContourIndex(index);

			// Only the winding decides this, not the position in the list.
			return (contours[index].Winding == Util.WindingRule.Clockwise);
		}
		#endregion
		#region Methods - Other
		/// <summary>
		/// Converts this instance of the <see cref="Poly2Ex"/> class
		/// to an instance of the <see cref="GraphicsPath"/> class.
		/// </summary>
		/// <returns>An instance of the <see cref="GraphicsPath"/> class.</returns>
		public GraphicsPath ToGraphicsPath() {
			GraphicsPath path = new GraphicsPath();

			for (int i=0; i<this.ContourCount; i++) {
				// The points are copied to a new array, so reversing it does not change the stored
				// contour.
				PointF[] contourPts = this.Contours[i].Points.ToPointFs();
					
				//if it's a hole, reverse Point-collection so that it is displayed correctly
				if (this.ContourIsHole(i))
					Array.Reverse(contourPts);

				// Each contour is added as its own closed figure, which is the form the
				// GraphicsPath constructor of this class reads back.
				path.AddPolygon(contourPts);
			}

			return path;
		}

		/// <summary>
		/// Checks the edges of all external contours, finds and deletes duplicate edges.
		/// Useful if two instances of <see cref="Poly2Ex"/> are merged and the intersections edges needn't to be displayed.
		/// </summary>
		public void RemoveUnnecessaryPoints() {
			foreach (Poly2 poly in Contours) {
				poly.RemoveUnnecessaryPoints();
			}
		}

		/// <summary>
		/// Reverts the order of all points within all contours.
		/// </summary>
		public void Revert() {
			foreach (Poly2 poly in contours) {
				poly.Revert();
			}
		}

		/// <summary>
		/// Dissects this instance of the <see cref="Poly2Ex"/> class
		/// in a collection of polygons that only have external contours.
		/// </summary>
		/// <returns>A <see cref="DissectionResult2"/> instance, containing all dissections.</returns>
		public DissectionResult2 Dissect() {
			//Get longest edge of outer contour, that will be set to X-axis
			Line2 lineOfOuterHull = contours[0].GetLongestEdge();
			Vector2 offset = new Vector2(lineOfOuterHull.p1);
			double angle = lineOfOuterHull.Angle;
			//Translate and Rotate mass, so that the longest edge is about (0,0)-(x,0)
			this.Translate(-offset);
			this.Rotate(Vector2.zeroVector, -angle);

			//determine slices
			DoubleList xPts = new DoubleList();
			foreach (Poly2 poly in contours)
				foreach (Vector2 p in poly.Points)
					xPts.Add(p.x);

			// Nearly equal x-values (within 0.001) are merged so that no zero-width strips are
			// made.
			xPts.RemoveDuplicates(0.001);
			xPts.Sort();

			//dissect polygon
			Poly2List resultList = new Poly2List();
			Poly2List slices = new Poly2List(2);
			// The bounding box is taken after the rotation, in the rotated frame where the strips
			// are cut.
			BBox2 bbox = this.GetBBox();
			// For n distinct x-values there are n-1 strips. Strip i lies between xPts[i] and
			// xPts[i+1], and everything outside it is cut away by the two rectangles below.
			for (int i=0; i<xPts.Count-1; i++) {
				Poly2 slice1 = null;
				Poly2 slice2 = null;
				
				// The first strip needs no left rectangle, because nothing of the polygon lies
				// left of xPts[0].
				if (i != 0)
					slice1 = Poly2.CreateShapeRectangular(bbox.min.x-EPSILON_OFFSET, bbox.min.y-EPSILON_OFFSET, xPts[i], bbox.max.y+EPSILON_OFFSET);
				if (slice1 != null)
					slices.Add(slice1);

				// The last strip needs no right rectangle, because nothing of the polygon lies
				// right of the last x-value.
				if (i < xPts.Count-2)
					slice2 = Poly2.CreateShapeRectangular(xPts[i+1], bbox.min.y-EPSILON_OFFSET, bbox.max.x+EPSILON_OFFSET, bbox.max.y+EPSILON_OFFSET);
				if (slice2 != null)
					slices.Add(slice2);
				
				//We want only a Polygon that defines a vertical stripe. The outer contour will give us that.
				Poly2List dissectedPolys = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, this, slices);

				//if there are any Polygons beyond that stripe, we will add them as well
				if (dissectedPolys != null) {
					dissectedPolys.RemoveInvalidPolygons();
					dissectedPolys.RemoveUnnecessaryPoints();
					// Pieces that touch themselves in a single point are split into separate
					// contours before they are collected.
					Poly2Splitter.Split(dissectedPolys);
					resultList.AddRange(dissectedPolys);
				}

				slices.Clear();
			}

			DissectionResult2 result = new DissectionResult2(resultList);
			result.Optimize();

			//Rotate mass back to origin
			result.Rotate(Vector2.zeroVector, angle);
			result.Translate(offset);
			// This polygon is restored in the order rotate, then translate. The earlier steps were
			// translate by -offset, then rotate by -angle.
			this.Rotate(Vector2.zeroVector, angle);
			this.Translate(offset);
			return result;
		}

		/// <summary>
		/// Compares this instance of the <see cref="Poly2Ex"/> class to another instance using a defined tolerance.
		/// Two instances of this class are considered as equal if they have the same amount of contours and
		/// if due to the supplied tolerance the results of the method <see cref="Poly2.NearEqual"/> all evaluate to true.
		/// </summary>
		/// <param name="poly">The polygon to compare this instance with.</param>
		/// <param name="tolerance">The tolerance.</param>
		/// <returns>True, if this instance of the <see cref="Poly2Ex"/> class
		/// is near equal the defined polygon - in other words if both polygons look approximately equal.
		/// False otherwise.</returns>
		public bool NearEqual(Poly2Ex poly, double tolerance) {
			int count = this.ContourCount;
			if (count != poly.ContourCount)
				return false;
			
			for (int i=0; i<count; i++) {
				// Each contour is compared with Poly2.NearEqual using the given tolerance.
				// poly must not be null.
				if (!this[i].NearEqual(poly[i], tolerance))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Compares this instance of the <see cref="Poly2Ex"/> class to another instance.
		/// Two instances of this class are considered as equal if they have the same amount of contours and
		/// if the results of the method <see cref="Poly2.NearEqual"/> all evaluate to true.
		/// </summary>
		/// <param name="poly">The polygon to compare this instance with.</param>
		/// <returns>True, if this instance of the <see cref="Poly2Ex"/> class
		/// is near equal the defined polygon - in other words if both polygons look approximately equal.
		/// False otherwise.</returns>
		public bool NearEqual(Poly2Ex poly) {
			// 1E-05 is the default tolerance for this overload.
			return NearEqual(poly, 1E-05);
		}
		#endregion
		#region Called Methods - Validation
		/// <summary>
		/// Gets or sets a contour of this polygon by an index.
		/// </summary>
		public Poly2 this[int index] {
			get {
				this.ThrowExceptionIfInvalidContourIndex(index);
				return this.contours[index];
			}
			set {
				this.ThrowExceptionIfInvalidContourIndex(index);
				// The assigned contour is stored as it is, without the closing, validation or
				// winding change that the Add methods apply.
				this.contours[index] = value;
			}
		}

		/// <summary>
		/// Checks if a defined index for contours is valid.
		/// </summary>
		/// <param name="index">The index to check.</param>
		private void ThrowExceptionIfInvalidContourIndex(int index) {
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument must not be negative.");
			if (index >= this.ContourCount)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument must not exceed ContourCount.");
		}
		#endregion
	}
}
