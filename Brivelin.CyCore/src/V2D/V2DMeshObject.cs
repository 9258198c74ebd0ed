/*
 * Turns a 3D scene node's triangle mesh into a flat list of 2D line segments in view coordinates,
 * then draws, snaps to, selects and transforms those segments. The constructor uses the
 * representation flags to choose a builder. The exact path feeds front-facing triangles to a
 * hidden-line solver and splits its polylines into segments. The fast path keeps the edges that
 * occur an odd number of times among front-facing triangles. Both builders recurse into child
 * nodes and fill meshLines and boundingBox together; if they yield no segment, an outline of the
 * node's untransformed bounds is used instead. Transform and ClipBounds later rebuild the box from
 * the segments and clear the cached drawing rect.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.HiddenLine;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.V2D 
{
	[Serializable()]
	public class V2DMeshObject : V2DObject
	{
		#region Public constants

		public const int	MaxMeshLinesPermit = 50;
		
		#endregion
		
		#region Protected instance variables

		/// <summary>
		/// Segments in view coordinates, filled by the builders or the bounds fallback; all
		/// drawing, snapping and selection work on this list.
		/// </summary>
		protected Line2List			meshLines;
		/// <summary>
		/// Covers every segment endpoint; the builders add to it as they add segments, and
		/// Transform and ClipBounds rebuild it from the list.
		/// </summary>
		protected V2DBoundingBox	boundingBox;
		protected LineProperties	lineProperties;			// line properties
		
		#endregion

		/// <summary>
		/// Read only by CreateViewLinesCyw to decide whether neighbour marking runs, so the main
		/// constructor must set it from reprFlags before calling either builder.
		/// </summary>
		private readonly bool		cywire			= true;
		
		
		#region Constructors

		public V2DMeshObject(ISceneNode meshObject, Vector3 meshPosition, Matrix4 viewTrans, LineProperties lineProperties,
			V2DObjectBehaviorFlags behaviorFlags, ViewMan2D.Representation2D reprFlags) : base(behaviorFlags)
		{
			if (meshObject == null) 
				throw new BaseArgumentNullException("meshObject");
			if (meshPosition == null) 
				throw new BaseArgumentNullException("meshPosition");
			if (viewTrans == null) 
				throw new BaseArgumentNullException("viewTrans");

			this.meshLines		= new Line2List();
			this.boundingBox	= new V2DBoundingBox();
			// A null lineProperties is replaced by a default instance, so later reads of its
			// colour and width need no null check.
			this.lineProperties = lineProperties ?? new LineProperties();

			// CyWire Flag
			// ===========
			this.cywire			= ViewMan2D.Representation2D.Cywire == (reprFlags & ViewMan2D.Representation2D.Cywire);

			// Tessellation flag
			// =================
			bool reprTess		= ViewMan2D.Representation2D.Tesselation == (reprFlags & ViewMan2D.Representation2D.Tesselation);
			// The Tesselation flag selects the hidden-line builder; without it the faster
			// edge-cancelling builder runs.
			if (reprTess) 
			{
				CreateViewLinesExact(meshObject, meshPosition, viewTrans);
			}
			else
			{
				CreateViewLinesFast(meshObject, meshPosition, viewTrans);
			}

			// Reached when the builder added no segment, including when the exact builder logged
			// an exception before adding any.
			if (this.meshLines.Count == 0) 
			{	// if unable to create meshLines then use the bounding box of meshObject as a fall back
				// set transformation to identity
				Transform3D tempTransform = (Transform3D) meshObject.WorldTransform.Clone();
				meshObject.TransformControl.Reset();
				meshObject.InvalidateBounds(true);
				meshObject.InvalidateTransform(true);
				this.boundingBox		  = new V2DBoundingBox();

				IBounds bounds = meshObject.WorldBounds;
				if (bounds.Empty) 
				{
					// The saved transform is put back before throwing so the node is not left with
					// its transform reset.
					meshObject.TransformControl.SetTransform(tempTransform);
					throw new BaseInvalidOperationException("meshObject has empty bounding box");
				}
				Vector3	min			= bounds.BoxMin;
				Vector3	max			= bounds.BoxMax;
				// Only the x and y of the two corners are used below, giving an axis-aligned
				// rectangle whose four edges are added one by one and skipped when degenerate.
				min.Transform(viewTrans);
				max.Transform(viewTrans);

				Vector2 p1			= new Vector2();
				Vector2 p2			= new Vector2();

				// top
				p1.x = min.x;
				p1.y = min.y;
				p2.x = max.x;
				p2.y = min.y;
				if (!Vector2.NearEqual(p1, p2)) 
					this.meshLines.Add(new Line2(min.x, min.y, max.x, min.y));

				// right
				p1.x = max.x;
				p1.y = min.y;
				p2.x = max.x;
				p2.y = max.y;
				if (!Vector2.NearEqual(p1, p2))
					this.meshLines.Add(new Line2(max.x, min.y, max.x, max.y));

				// bottom
				p1.x = max.x;
				p1.y = max.y;
				p2.x = min.x;
				p2.y = max.y;
				if (!Vector2.NearEqual(p1, p2))
					this.meshLines.Add(new Line2(max.x, max.y, min.x, max.y));

				// left
				p1.x = min.x;
				p1.y = max.y;
				p2.x = min.x;
				p2.y = min.y;
				if (!Vector2.NearEqual(p1, p2))
					this.meshLines.Add(new Line2(min.x, max.y, min.x, min.y));

				meshLines.RemoveDuplicates();

				// Example: for a flat box with min.y equal to max.y, the right and left edges are
				// degenerate and skipped, while top and bottom run over the same span in opposite
				// directions; this check drops the reversed copy and leaves one segment.
				if (this.meshLines.Count == 2) 
				{
					Line2 l1 = this.meshLines[0];
					Line2 l2 = this.meshLines[1];
					if (Vector2.NearEqual(l1.p1, l2.p2) && Vector2.NearEqual(l1.p2, l2.p1)) 
						this.meshLines.Remove(l2);
				}

				// restore transformation
				meshObject.TransformControl.SetTransform(tempTransform);
				// After the transform is restored, the outline is moved by the saved world matrix.
				meshLines.Transform(tempTransform.Matrix);

				// The fallback builds its own box because only the builders add to boundingBox as
				// they go.
				foreach (Line2 line2 in this.meshLines)
				{
					this.boundingBox.Add(line2.p1);
					this.boundingBox.Add(line2.p2);
				}
			}
		}

		public V2DMeshObject(ISceneNode meshObject, Vector3 meshPosition, Matrix4 viewTrans, LineProperties lineProperties,
			V2DObjectBehaviorFlags behaviorFlags, ViewMan2D.Representation2D reprFlags, int priority) :
			this(meshObject, meshPosition, viewTrans, lineProperties, behaviorFlags, reprFlags)
		{
			// Runs after the full chained constructor, so the builders see the base priority
			// rather than this one.
			this.drawingPriority = priority;
		}
		
		public V2DMeshObject(V2DMeshObject source) : base(source)
		{
			// The segment list is copied with Copy, so transforming or clipping the copy does not
			// move the source's segments.
			this.meshLines			= source.meshLines.Copy();
			this.boundingBox		= new V2DBoundingBox(source.boundingBox);
			this.lineProperties		= source.lineProperties;
		}
		#endregion	


		#region Serialization

		/// <summary>This constructor supports deserialization</summary>
		protected V2DMeshObject(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Keys match the ones written by GetObjectData; a rename on one side breaks reading
			// saved objects.
			this.meshLines			= (Line2List)info.GetValue("MeshLines", typeof(Line2List));
			this.boundingBox		= (V2DBoundingBox)info.GetValue("BoundingBox", typeof(V2DBoundingBox));
			this.lineProperties		= (LineProperties)info.GetValue("LineProperties", typeof(LineProperties));
		}
		#endregion

		#region Public methods

		public override void ClipBounds(double minVal, double maxVal)
		{
			foreach (Line2 line in meshLines)
			{
				// Endpoints are clamped in place; the box is rebuilt below, as in Transform.
				line.p1.Clamp(minVal, maxVal);
				line.p2.Clamp(minVal, maxVal);
			}
			boundingBox				= new V2DBoundingBox(meshLines.GetBBox());
			// Clearing the cache makes the next GetDrawingRect call rebuild it from the new box.
			lastDrawingRect			= null;
		}
		public override V2DBoundingBox GetBoundingBox(ViewMan2D viewMan, ViewMap2D viewMap)
		{
			return this.boundingBox;
		}
		public override V2DBoundingBox GetDrawingRect(ViewMan2D viewMan, ViewMap2D viewMap)
		{
			// The drawing rect is cached until Transform clears it. It is a copy of the bounding
			// box, widened by the line width divided by 1000.
			if (this.lastDrawingRect == null) 
			{
				this.lastDrawingRect = new V2DBoundingBox(GetBoundingBox(viewMan, viewMap));
				// Example: a line width of 500 widens the box by 0.5 on each side.
				this.lastDrawingRect.Inflate(this.lineProperties.Width/1000.0);
			}
			return this.lastDrawingRect;
		}
		public override Line2List GetLines() 
		{
			// Returns a copy while visible or drawn only when selected, and null otherwise, so
			// callers must handle null.
			if (Visible || DrawSelectedOnly) 
			{
				return meshLines.Copy();
			}
			return null;
		}
		public override BaseObject CreateBaseObject(ViewMan2D viewMan2D)
		{
			if (viewMan2D == null) 
				throw new BaseArgumentNullException("viewMan2D");
			if (viewMan2D.ViewManDoc == null) 
				throw new BaseNullReferenceException("viewMan2D.ViewManDoc");

			// The three-argument properties object carries this object's own line properties into
			// the created multi-line object.
			Graphics2D.Line2DProperties lineProps = new Graphics2D.Line2DProperties(
				typeof(Graphics2D.BaseMultiLines), 
				0, 
				this.lineProperties); 
			Line3List polyLines = new Line3List();
			foreach (Line2 line2 in this.meshLines)
			{
				// Each segment is mapped from view coordinates to world coordinates via
				// ViewManCtoWC before it is passed on.
				polyLines.Add(viewMan2D.ViewManCtoWC(line2));
			}
			return new Graphics2D.BaseMultiLines(viewMan2D.ViewManDoc, true, polyLines, lineProps, false);
		}
		#endregion
	
		#region Drawing Methods
		
		/// <summary>
		/// Each segment is drawn on its own with one DrawLine call between device points; segments
		/// that share endpoints are not joined into a path.
		/// </summary>
		private void DrawInternal(ViewMap2D viewMap, System.Drawing.Graphics graphics, Pen pen) 
		{
			Point		p1, p2;
			foreach (Line2 line2 in meshLines)
			{
				p1		= viewMap.ViewManCtoDC(line2.p1);
				p2		= viewMap.ViewManCtoDC(line2.p2);
				graphics.DrawLine(pen, p1, p2);
			}
		}
		public override void Draw(ViewMap2D viewMap, Graphics graphics, V2DObjectDrawingFlags drawingFlags)
		{
			if (Visible) 
			{
				// Drawing goes ahead when the object is not limited to selected drawing, or when
				// it is limited to highlighted drawing and its owner is highlighted.
				if (!DrawSelectedOnly || (DrawHighlightedOnly && owner != null && owner.IsHighlighted)) 
				{
					if (DrawHighlightedOnly && owner != null && !owner.IsHighlighted)
						return;
					Color color			= lineProperties.LineColor;
					// The Highlighted flag replaces the line colour first; Pale then fades
					// whichever colour is current, so both flags give a faded highlight colour.
					if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Highlighted))
						color			= DrawUtil.HighlightColor;
					if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Pale))
						color			= DrawUtil.PaleColorFrom(color);
					using (System.Drawing.Pen pen = new System.Drawing.Pen(color, 0.0f)) 
					{
						DrawInternal(viewMap, graphics, pen);
					}
				}
			}
		}
		public override void DrawSelected(ViewMap2D viewMap, Graphics graphics)
		{
			if (Visible || DrawSelectedOnly) 
			{
				// Selected drawing uses the application's selection colour, unless
				// DrawAlwaysNormal asks for the object's own line colour.
				if (!DrawAlwaysNormal) 
				{
					using (System.Drawing.Pen pen = new System.Drawing.Pen(Application.Settings.Selection.SelectionColor, 0.0f)) 
					{	// selection color
						DrawInternal(viewMap, graphics, pen);
					}
				} 
				else 
				{
					Color color			= lineProperties.LineColor;
					using (System.Drawing.Pen pen = new System.Drawing.Pen(color, 0.0f)) 
					{
						DrawInternal(viewMap, graphics, pen);
					}
				}
			}
		}
		#endregion

		#region Interactive Methods
		/// <summary>
		/// Finds the segment endpoint nearest to point within distance, including endpoints exactly
		/// at distance. Because the test is strictly smaller, ties keep the endpoint found first.
		/// Example: with distance 2, endpoints at 1 and 1.5 away, the one at 1 wins.
		/// </summary>
		public override bool SnapToPoint(ViewMap2D viewMap, Vector2 point, Vector2 snapPoint, double distance)
		{
			bool fSnap					= false;
			double distSnap				= 0.0;
			Vector2 pointSnap			= null;
			Vector2 disp;
			double dist;

			foreach (Line2 line2 in meshLines) 
			{
				disp					= line2.p1;
				dist					= point.GetDistanceTo(disp);
				if (distance >= dist) 
				{
					if (!fSnap) 
					{
						distSnap		= dist;
						pointSnap		= disp;
						fSnap			= true;
					}
					else if (dist < distSnap) 
					{
						distSnap		= dist;
						pointSnap		= disp;
					}
				}
				disp					= line2.p2;
				dist					= point.GetDistanceTo(disp);
				if (distance >= dist) 
				{
					if (!fSnap) 
					{
						distSnap		= dist;
						pointSnap		= disp;
						fSnap			= true;
					}
					else if (dist < distSnap) 
					{
						distSnap		= dist;
						pointSnap		= disp;
					}
				}
			}
			if (fSnap) 
			{	// snapped to at least one point
				if (snapPoint != null) 
				{	// copy disp to snapPoint
					// snapPoint is filled only when the caller passes one; the return value alone
					// reports whether a snap happened.
					snapPoint.CopyValuesFrom(pointSnap);
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Finds the nearest perpendicular foot on any segment within distance. A foot outside a
		/// segment's ends does not count, so a point beyond a segment's end does not snap to it.
		/// </summary>
		public override bool SnapToLine(ViewMap2D viewMap, Vector2 point, Line2 snapLine, Vector2 snapPoint, double distance)
		{
			bool fSnap					= false;
			double distSnap				= 0.0;
			Vector2 pointSnap			= null;
			Line2 lineSnap				= null;
			Vector2 disp;
			double dist;

			foreach (Line2 line2 in meshLines) 
			{
				// Degenerate segments are skipped because they have no direction to project onto.
				if (line2.p1.NearEqual(line2.p2))
					continue;

				disp					= line2.PerpendicularPoint(point);
				if (!line2.OnLineSegment(disp))
					continue;

				dist					= point.GetDistanceTo(disp);
				if (distance >= dist) 
				{
					if (!fSnap) 
					{
						distSnap		= dist;
						pointSnap		= disp;
						lineSnap		= line2;
						fSnap			= true;
					}
					else 
					{
						if (distSnap > dist) 
						{
							distSnap	= dist;
							pointSnap	= disp;
							lineSnap	= line2;
						}
					}
				}
			}
			if (fSnap) 
			{	// snapped to at least one point
				if (snapPoint != null) 
				{	// copy disp to snapPoint
					snapPoint.CopyValuesFrom(pointSnap);
				}
				if (snapLine != null) 
				{
					// The chosen segment's values are copied into the caller's snapLine.
					lineSnap.CopyValuesTo(snapLine);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Selection relies on the line snap: on success distance is replaced by the actual
		/// distance, so a caller can compare candidate objects; on failure distance is left
		/// unchanged.
		/// </summary>
		public override bool SelectByPoint(ViewMap2D viewMap, Vector2 point, ref double distance)
		{
			Line2 snapLine				= new Line2();
			Vector2 snapPoint			= new Vector2();
			double maxDistance			= distance;

			if (SnapToLine(viewMap, point, snapLine, snapPoint, maxDistance)) 
			{
				distance				= point.GetDistanceTo(snapPoint);
				return true;
			}
			return false;
		}

		// no window selection
		public override bool SelectByRect(ViewMap2D viewMap, BBox2 rect, ref double distance)  
		{
			return false;
		}
		#endregion

		#region Miscellaneous
		public override object Clone() 
		{
			// Cloning goes through the copy constructor, so the copy gets its own segment list and
			// bounding box.
			return new V2DMeshObject(this);
		}
		public override void Transform(Matrix4 matrix)
		{
			// The matrix moves every segment, the box is rebuilt from the moved segments, and the
			// cached drawing rect is cleared so its next use reflects the change.
			meshLines.Transform(matrix);
			boundingBox				= new V2DBoundingBox(meshLines.GetBBox());
			lastDrawingRect			= null;
		}
		/// <summary>This method supports serialization</summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base data is written first, then the three keys read back by the deserialization
			// constructor.
			base.GetObjectData(info, context);
			info.AddValue("MeshLines", (object) meshLines);
			info.AddValue("BoundingBox", (object) boundingBox);
			info.AddValue("LineProperties", (object) lineProperties);
		}
		#endregion  
	  	
		#region Public properties
		public override LineProperties LineProps 
		{ 
			get
			{ 
				return this.lineProperties;
			}
			// The setter leaves lastDrawingRect as it is, so a new width affects the drawing rect
			// only after Transform or ClipBounds clears the cache.
			set
			{ 
				this.lineProperties = value;
			}
		}
		/// <summary>
		/// Returns the live list rather than a copy as GetLines does; changes made through it do
		/// not update boundingBox.
		/// </summary>
		public Line2List MeshLines 
		{
			get
			{ 
				return this.meshLines;
			}
		}
		#endregion

		#region Private methods

		#region Fast
		/// <summary>Creates outline for meshObject and its child objects. Result is meshLines and boundingBox</summary>
		private void CreateViewLinesFast(ISceneNode meshObject, Vector3 meshPosition, Matrix4 viewTrans)
		{
			if (meshObject == null || meshPosition == null || viewTrans == null) 
				return;

			IDisplayList displayList	= meshObject.DisplayList;

			if (displayList != null) 
			{
				// World matrix times view matrix maps the mesh's vertices straight into view
				// coordinates.
				Matrix4			res					= meshObject.WorldTransform.Matrix * viewTrans;
				System.Collections.Hashtable lineHash= new System.Collections.Hashtable();
				int[]			tris				= new int[3];
				Vector3			p1					= new Vector3();
				Vector3			p2					= new Vector3();
				Vector3			p3					= new Vector3();

				V2DMeshObject.ViewLine line;
				//
				// calculate hash table of lines that represent the outline of this mesh object
				for (int i = 0; i < displayList.FaceCount; ++i)
				{	// all triangles
					displayList.GetFace(i, ref tris[0], ref tris[1], ref tris[2]);
					// Faces with a negative vertex index are skipped.
					if (tris[0] < 0 || tris[1] < 0 || tris[2] < 0)
						continue;
					displayList.GetVertex(tris[0], p1);
					displayList.GetVertex(tris[1], p2);
					displayList.GetVertex(tris[2], p3);
					p1.Transform(res);
					p2.Transform(res);
					p3.Transform(res);
					Triangle3 tri3		= new Triangle3(p1, p2, p3);
					// Only faces whose projected normal points toward positive z are treated as
					// visible and contribute edges.
					if (tri3.Normal.z > 0) 
					{	// face is visible
						for (int j = 0; j < 3; ++j) 
						{
							// Edges are keyed by vertex index and direction is ignored, so an edge
							// shared by two visible faces is added by the first and removed by the
							// second. Example: faces (3,7,9) and (7,3,5) cancel edge 3-7, leaving
							// their outer edges.
							line.v1 = tris[j];
							line.v2 = tris[(j+1) % 3];
							if (lineHash.Contains(line))
							{	// remove duplicate lines
								lineHash.Remove(line);
							}
							else 
							{
								lineHash.Add(line, line);
							}
						}
					}
				}

				//
				// convert viewLines to this.viewlines
				foreach (System.Collections.DictionaryEntry de in lineHash) 
				{
					line				= (V2DMeshObject.ViewLine) de.Value;
					displayList.GetVertex(line.v1, p1);
					displayList.GetVertex(line.v2, p2);
					p1.Transform(res);
					p2.Transform(res);

					double dX			= p2.x - p1.x;
					double dY			= p2.y - p1.y;
					double dXdY			= dX*dX+dY*dY;
					// Segments whose squared projected length is at most about 1e-10, about 1e-5
					// long, are dropped.
					if (dXdY > 1.0000000000000002e-10) 
					{
						boundingBox.Add(p1.x, p1.y);
						boundingBox.Add(p2.x, p2.y);
						meshLines.Add(new Line2(p1.x, p1.y, p2.x, p2.y));
					}
				}
			}
			// Children are handled with the same view matrix but their own world transforms, and
			// add to the same list and box.
			for (int i = 0; i < meshObject.ChildCount; ++i)
				CreateViewLinesFast(meshObject.GetChild(i), meshPosition, viewTrans);
		}

		#endregion

		#region Exact
		/// <summary>Creates outline for meshObject and its child objects. Result is meshLines and boundingBox</summary>
		private void CreateViewLinesCyw(ISceneNode meshObject, Matrix4 viewTrans, HiddenLine hiddenLine)
		{
			if (meshObject == null || viewTrans == null) 
				return;

			IDisplayList displayList	= meshObject.DisplayList;

			if (displayList != null) 
			{
				Matrix4			res					= meshObject.WorldTransform.Matrix * viewTrans;
				// True when the view matrix is identity; only then is z negated below.
				bool			isViewZero			= viewTrans.Equals(Matrix4.identityMatrix);

				int[]			tris				= new int[3];
				Vector3			p1					= new Vector3();
				Vector3			p2					= new Vector3();
				Vector3			p3					= new Vector3();
				Triangle3List	inTriangles				= new Triangle3List();

				for (int i = 0; i < displayList.FaceCount; ++i)
				{	// all triangles
					displayList.GetFace(i, ref tris[0], ref tris[1], ref tris[2]);
					if (tris[0] < 0 || tris[1] < 0 || tris[2] < 0)
						continue;
					displayList.GetVertex(tris[0], p1);
					displayList.GetVertex(tris[1], p2);
					displayList.GetVertex(tris[2], p3);
					p1.Transform(res);
					p2.Transform(res);
					p3.Transform(res);
					if (isViewZero) 
					{	// if viewTrans is identity, then negate z to account for mirroring
						p1.z		= -p1.z;
						p2.z		= -p2.z;
						p3.z		= -p3.z;
					}
					Triangle3 tri3		= new Triangle3(p1, p2, p3);
					if (tri3.Normal.z > 0) 
					{	// face is visible
						inTriangles.Add(tri3);
					}
				}
				// Neighbour marking runs only when the Cywire flag is set; the loop below reads
				// every triangle's three edge flags either way.
				if (cywire)
					TriangleNeighbours.FindNeighbours(inTriangles);

				foreach (Triangle3 tri3 in inTriangles) 
				{	// iterate over original triangles
					bool e1				= !TriangleNeighbours.TriangleGetFlag(tri3, 0);	// if split, then draw
					bool e2				= !TriangleNeighbours.TriangleGetFlag(tri3, 1);
					bool e3				= !TriangleNeighbours.TriangleGetFlag(tri3, 2);
					// Each edge flag is negated before it is passed on, so an edge whose flag is
					// set is not drawn by the hidden-line solver.
					hiddenLine.AddTriangle(tri3.p1, tri3.p2, tri3.p3, e1, e2, e3, false, null);
				}
			}
			// Children add to the same HiddenLine, so one Compute call handles the triangles of
			// the whole subtree together.
			for (int i = 0; i < meshObject.ChildCount; ++i)
				CreateViewLinesCyw(meshObject.GetChild(i), viewTrans, hiddenLine);
		}

		/// <summary>Creates outline for meshObject and its child objects. Result is meshLines and boundingBox</summary>
		private void CreateViewLinesExact(ISceneNode meshObject, Vector3 meshPosition, Matrix4 viewTrans)
		{
			try 
			{
				if (meshObject == null || meshPosition == null || viewTrans == null) 
					return;

				HiddenLine		hiddenLine			= new HiddenLine(eUnitOfMeasurement.inch_25_4);
				CreateViewLinesCyw(meshObject, viewTrans, hiddenLine);
				// Each polyline of n points yields n-1 segments; a polyline with a single point
				// yields none.
				Poly2List poly2List					= hiddenLine.Compute();
				foreach (Poly2 poly2 in poly2List) 
				{
					for (var j = 1; j < poly2.Points.Count; ++j) 
					{
						int k1					= j-1;
						Vector2 v1				= new Vector2(poly2.Points[k1].x, poly2.Points[k1].y);
						Vector2 v2				= poly2.Points[j];

						boundingBox.Add(v1.x, v1.y);
						boundingBox.Add(v2.x, v2.y);
						meshLines.Add(new Line2(v1, v2));
					}
				}
			}
			catch(Exception ex) 
			{
				// Exceptions are logged and swallowed; segments added before a failure remain, and
				// the constructor falls back to the bounds outline only when none were added.
				Logging.Log(this, "CreateViewLinesExact", ex, LoggingType.Error);
			}
			return;
		}
		#endregion

		#endregion

		/// <summary>
		/// Undirected edge key for the fast builder's hash table. XOR hashing is symmetric, so
		/// (3,7) and (7,3) both hash to 4, matching an Equals that accepts either order. Keys with
		/// other vertices can share a hash, as (1,2) and (0,3) both give 3, and Equals tells them
		/// apart.
		/// </summary>
		internal struct ViewLine
		{
			public int v1;
			public int v2;

			public override int GetHashCode()
			{
				return v1 ^ v2;
			}

			public override bool Equals(object obj)
			{
				if (obj == null || GetType() != obj.GetType()) 
					return false;

				ViewLine rhs		= (V2DMeshObject.ViewLine) obj;
				return (v1 == rhs.v1 && v2 == rhs.v2) || (v1 == rhs.v2 && v2 == rhs.v1);
			}
		}
	}
}
