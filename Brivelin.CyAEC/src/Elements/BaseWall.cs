using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A straight wall on a story: its axis (<see cref="CenterLine"/>) at the story's level, its
	/// thickness and height from its <see cref="BaseWallProperties"/> and its build-up from its
	/// <see cref="BaseLayoutProperties"/>. The plan outline (<see cref="TopViewEdges"/>) is the
	/// rectangle around the axis, its ends cut where the wall joins other walls
	/// (<see cref="WallIntersector"/>); the solid is that outline raised to the wall's height, with
	/// the wall's openings cut out.
	/// </summary>
	[Serializable]
	public partial class BaseWall : AECElement, IReshapeable
	{
		#region Fields

		/// <summary>Distance under which two points count as one.</summary>
		public const double Tolerance = 0.0001;

		protected Line3 centerLine;
		protected double startAngle;
		protected double endAngle;

		/// <summary>
		/// The plan outline: 0 left of the start, 1 left of the end, 2 right of the end, 3 right of
		/// the start (left and right seen from the start along the axis).
		/// </summary>
		protected Poly2 topViewEdges;

		/// <summary>
		/// The outline as the last joining with the other walls left it.
		/// </summary>
		protected Poly2 topViewEdgesIntersected;

		private WallSideNumInput shownWallSide = WallSideNumInput.Deactivated;

		private WallFaceLocation selectedWallSide = WallFaceLocation.Left;

		/// <summary>False: the wall is not joined at its start (e.g. the first wall of a chain that
		/// is still refined).</summary>
		public bool intersectAtBeginning = true;

		/// <summary>False: the wall is not joined at its end.</summary>
		public bool intersectAtEnd = true;

		/// <summary>The walls joined with this wall and where they meet it.</summary>
		[NonSerialized]
		public List<IntersectionWall> intersectedWalls = new List<IntersectionWall>();

		[NonSerialized]
		private bool showTopViewEdges;

		private bool isInterim;
		private Guid fixedBeginningGuid = Guid.Empty;
		private Guid fixedEndGuid = Guid.Empty;
		private GuidCollList childGuids;

		[NonSerialized]
		private List<BaseOpening> openings = new List<BaseOpening>();

		/// <summary>The openings the transform under way moves and turns with the wall: those not
		/// transformed themselves (set and cleared by the wall's foil, BFoilAEC).</summary>
		[NonSerialized]
		internal List<BaseOpening> carriedOpenings = new List<BaseOpening>();

		#endregion

		#region Constructors

		/// <summary>
		/// A wall from start to end on the story.
		/// </summary>
		/// <param name="doc">The document.</param>
		/// <param name="story">The story the wall stands on; the caller gives a wall that takes the
		/// story's height (AutoHeight) that height in the properties.</param>
		/// <param name="start">Start of the axis; its z is the wall's lower level.</param>
		/// <param name="end">End of the axis.</param>
		/// <param name="startAngle">Angle of the start face against the square end (radians).</param>
		/// <param name="endAngle">Angle of the end face against the square end (radians).</param>
		/// <param name="properties">The wall's BaseWallProperties and BaseLayoutProperties; copies
		/// are kept.</param>
		public BaseWall(Document doc, BStory story, Vector3 start, Vector3 end, double startAngle, double endAngle, System.Collections.IEnumerable properties)
			: base(doc)
		{
			if (start == null)
				throw new BaseArgumentNullException("start");
			if (end == null)
				throw new BaseArgumentNullException("end");
			if (properties == null)
				throw new BaseArgumentNullException("properties");
			if (new Vector2(start).GetDistanceTo(new Vector2(end)) < Tolerance)
				throw new BaseArgumentException("A wall needs two different points.");
			if (Math.Abs(startAngle) >= Math.PI / 2.0 || Math.Abs(endAngle) >= Math.PI / 2.0)
				throw new BaseArgumentOutOfRangeException("startAngle", startAngle, "The end faces must lie across the wall.");

			foreach (BaseProperties props in properties)
			{
				if (props is BaseWallProperties || props is BaseLayoutProperties)
					objectProps.Add((BaseProperties)props.Clone());
			}
			if (WallProps == null)
				throw new BaseArgumentException("The properties hold no BaseWallProperties.");
			// The wall is as thick as the build-up it is given (the properties page keeps the two
			// alike the same way). The height is the one given: a caller of a wall with automatic
			// height gives it the story's height itself.
			if (LayoutProps == null)
				objectProps.Add(new BaseLayoutProperties(GetType(), WallProps.BaseObjectSubType, true));
			else
				WallProps.OnThicknessChanged(LayoutProps.Thickness);

			this.centerLine = new Line3(new Vector3(start), new Vector3(end.x, end.y, start.z));
			this.startAngle = startAngle;
			this.endAngle = endAngle;
			this.childGuids = new GuidCollList();
			this.transformation.MoveTo(centerLine.p1);
			AddBaseMaterial();
			WallProps.Materials.UpdateVisuMaterials(visualizationMaterials);
			ResetToAxis();
			ConstructSolidGeometry();
		}

		public BaseWall(BaseWall source)
			: base(source)
		{
			centerLine = new Line3(source.centerLine);
			startAngle = source.startAngle;
			endAngle = source.endAngle;
			topViewEdges = new Poly2(source.topViewEdges);
			topViewEdgesIntersected = new Poly2(source.topViewEdgesIntersected);
			intersectAtBeginning = source.intersectAtBeginning;
			intersectAtEnd = source.intersectAtEnd;
			isInterim = source.isInterim;
			fixedBeginningGuid = source.fixedBeginningGuid;
			fixedEndGuid = source.fixedEndGuid;
			childGuids = new GuidCollList(source.childGuids);
			openings = new List<BaseOpening>(source.openings);
		}

		protected BaseWall(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			centerLine = (Line3)info.GetValue("CenterLine", typeof(Line3));
			startAngle = info.GetDouble("StartAngle");
			endAngle = info.GetDouble("EndAngle");
			topViewEdges = (Poly2)info.GetValue("TopViewEdges", typeof(Poly2));
			topViewEdgesIntersected = new Poly2(topViewEdges);
			intersectAtBeginning = info.GetBoolean("IntersectAtBeginning");
			intersectAtEnd = info.GetBoolean("IntersectAtEnd");
			fixedBeginningGuid = (Guid)info.GetValue("FixedBeginning", typeof(Guid));
			fixedEndGuid = (Guid)info.GetValue("FixedEnd", typeof(Guid));
			childGuids = (GuidCollList)info.GetValue("Children", typeof(GuidCollList));
		}

		#endregion

		#region Properties

		public BaseWallProperties WallProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseWallProperties)) as BaseWallProperties; }
		}

		/// <summary>
		/// The wall's properties, under the name the diagnostics use.
		/// </summary>
		public BaseWallProperties Props
		{
			get { return WallProps; }
		}

		public BaseLayoutProperties LayoutProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseLayoutProperties)) as BaseLayoutProperties; }
		}

		/// <summary>
		/// The wall's axis at its lower level.
		/// </summary>
		public Line3 CenterLine
		{
			get { return centerLine; }
		}

		/// <summary>
		/// The plan outline, see <see cref="topViewEdges"/>.
		/// </summary>
		public Poly2 TopViewEdges
		{
			get { return topViewEdges; }
		}

		/// <summary>
		/// The plan outline as the last joining with the other walls left it.
		/// </summary>
		public Poly2 TopViewEdgesIntersected
		{
			get { return topViewEdgesIntersected; }
		}

		/// <summary>
		/// The four faces of the plan outline: side i runs from corner i to corner i + 1.
		/// </summary>
		public WallSideList WallSides
		{
			get
			{
				WallSideList sides = new WallSideList(this);
				for (int i = 0; i < topViewEdges.PointCount; i++)
					sides.Add(new WallSide(this, i, topViewEdges.GetEdge(i)));
				return sides;
			}
		}

		/// <summary>
		/// The face a tool or property page refers to.
		/// </summary>
		public WallFaceLocation SelectedWallSide
		{
			get { return selectedWallSide; }
			set { selectedWallSide = value; }
		}

		/// <summary>
		/// The face turned to the inside of the building: of the wall's two long faces, the one
		/// nearer the middle of the walls on its foil.
		/// </summary>
		public WallSide GetInnerWallSide()
		{
			List<WallSide> sides = WallSides;
			WallSide left = sides[0];
			WallSide right = sides[2];
			Vector2 middle = new Vector2(0.0, 0.0);
			int count = 0;
			foreach (BaseWall wall in WallIntersector.WallsOf(Foil, this))
			{
				middle.Add(new Vector2(wall.CenterLine.p1).MidPoint(new Vector2(wall.CenterLine.p2)));
				count++;
			}
			if (count == 0)
				return left;
			middle.Divide(count);
			Vector2 leftMiddle = left.Segments[0].p1.MidPoint(left.Segments[0].p2);
			Vector2 rightMiddle = right.Segments[0].p1.MidPoint(right.Segments[0].p2);
			return leftMiddle.GetDistanceTo(middle) <= rightMiddle.GetDistanceTo(middle) ? left : right;
		}

		/// <summary>
		/// True to draw the plan outline highlighted, e.g. while a tool changes the wall.
		/// </summary>
		public bool ShowTopViewEdges
		{
			get { return showTopViewEdges; }
			set { showTopViewEdges = value; }
		}

		/// <summary>
		/// The face shown as the reference line of a numeric input, or Deactivated.
		/// </summary>
		public WallSideNumInput ShownWallSide
		{
			get { return shownWallSide; }
		}

		/// <summary>
		/// The plan outline with the openings' gaps: one polygon per piece of wall between them.
		/// </summary>
		public Poly2List GetPlanOutlines()
		{
			Poly2List pieces = new Poly2List();
			double length = Length;
			double from = 0.0;
			List<BaseOpening> sorted = new List<BaseOpening>(openings);
			sorted.Sort(delegate(BaseOpening a, BaseOpening b) { return a.PositionOnWall.CompareTo(b.PositionOnWall); });
			foreach (BaseOpening opening in sorted)
			{
				if (!opening.CutsPlan)
					continue;
				double a = opening.PositionOnWall - opening.Width / 2.0;
				if (a > from)
					pieces.Add(Piece(from, a));
				from = Math.Max(from, opening.PositionOnWall + opening.Width / 2.0);
			}
			if (from < length)
				pieces.Add(Piece(from, length));
			return pieces;
		}

		/// <summary>
		/// Unit vector from the start to the end of the axis.
		/// </summary>
		public Vector3 Direction
		{
			get { return centerLine.GetDirection(true); }
		}

		/// <summary>
		/// Length of the axis. Setting it moves the end along the axis.
		/// </summary>
		public double Length
		{
			get { return centerLine.p1.GetDistanceTo(centerLine.p2); }
			set
			{
				if (value < Tolerance)
					throw new BaseArgumentOutOfRangeException("value", value, "A wall must be longer than zero.");
				Vector3 dir = Direction;
				centerLine.p2 = centerLine.p1 + value * dir;
			}
		}

		public double Thickness
		{
			get { return WallProps.Thickness; }
		}

		public double Height
		{
			get { return WallProps.Height; }
		}

		public double LowerLevel
		{
			get { return centerLine.p1.z; }
		}

		public double UpperLevel
		{
			get { return centerLine.p1.z + WallProps.Height; }
		}

		public WallType WallType
		{
			get { return WallProps.WallType; }
		}

		/// <summary>
		/// True for walls inside the building: all but outer walls.
		/// </summary>
		public bool IsInnerWall()
		{
			return WallProps.WallType != WallType.Outer;
		}

		/// <summary>
		/// True while the wall is being drawn and may still be discarded.
		/// </summary>
		public bool IsInterim
		{
			get { return isInterim; }
			set { isInterim = value; }
		}

		/// <summary>
		/// The openings inserted in the wall.
		/// </summary>
		public IList<BaseOpening> Openings
		{
			get { return openings.AsReadOnly(); }
		}

		public BaseWall FixedIntersectedWallBeginning
		{
			get { return FindWall(fixedBeginningGuid); }
		}

		public BaseWall FixedIntersectedWallEnd
		{
			get { return FindWall(fixedEndGuid); }
		}

		#endregion

		#region Geometry

		/// <summary>
		/// Sets the plan outline back to the joined one kept last, dropping an outline previewed on
		/// it (a copied wall keeps its joins).
		/// </summary>
		public void Reset()
		{
			topViewEdges = new Poly2(topViewEdgesIntersected);
		}

		/// <summary>
		/// Sets the plan outline back to the rectangle around the axis, with the end faces at the
		/// wall's end angles: no joins.
		/// </summary>
		internal void ResetToAxis()
		{
			double half = Thickness / 2.0;
			Vector2 p1 = new Vector2(centerLine.p1);
			Vector2 p2 = new Vector2(centerLine.p2);
			Vector2 dir = p2.Subtracted(p1).Normalized();
			Vector2 left = dir.Perpendiculared();
			double adjust = new Vector2(WallProps.CenterLineAdjustment).DotProduct(left);
			double l = half + adjust;
			double r = half - adjust;
			double ts = Math.Tan(startAngle);
			double te = Math.Tan(endAngle);
			Vector2List points = new Vector2List();
			points.Add(p1.AddedToPoint(l, left).AddedToPoint(l * ts, dir));
			points.Add(p2.AddedToPoint(l, left).AddedToPoint(l * te, dir));
			points.Add(p2.AddedToPoint(-r, left).AddedToPoint(-r * te, dir));
			points.Add(p1.AddedToPoint(-r, left).AddedToPoint(-r * ts, dir));
			topViewEdges = new Poly2(points, true);
			topViewEdgesIntersected = new Poly2(topViewEdges);
		}

		/// <summary>
		/// Keeps the current outline as the joined one.
		/// </summary>
		internal void KeepIntersectedEdges()
		{
			topViewEdgesIntersected = new Poly2(topViewEdges);
		}

		/// <summary>
		/// Shows the given face as the reference line of a numeric input; Deactivated hides it.
		/// </summary>
		/// <param name="side">Left, Right or InsertLine (the axis), or Deactivated.</param>
		/// <param name="update">True to show the change in the views at once.</param>
		public void AddWallSideLine(WallSideNumInput side, bool update)
		{
			bool inDocument = update && objectDocument != null && objectFoil != null;
			if (inDocument)
				objectDocument.ViewManRemove(this, false);
			shownWallSide = side;
			if (inDocument)
				objectDocument.ViewManInsert(this, false);
		}

		/// <summary>
		/// Sets the length from the axis after its points were moved, and builds the wall anew.
		/// </summary>
		public void AdjustLength()
		{
			if (Length < Tolerance)
				throw new BaseInvalidOperationException("The wall's axis has no length.");
			transformation.Reset();
			transformation.MoveTo(centerLine.p1);
			ConstructSolidGeometry();
		}

		/// <summary>
		/// Resets the outline and builds the solid from it.
		/// </summary>
		public void BuildPrimalGeometry()
		{
			BuildPrimalGeometry(true);
		}

		/// <summary>
		/// Resets the outline and, if asked, builds the solid from it.
		/// </summary>
		public void BuildPrimalGeometry(bool constructSolid)
		{
			transformation.Reset();
			transformation.MoveTo(centerLine.p1);
			ResetToAxis();
			if (constructSolid)
				ConstructSolidGeometry();
		}

		/// <summary>
		/// Builds the wall's solid: the plan outline raised from the lower to the upper level, less
		/// the openings.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			WallProps.Length = Length;
			ClearSolidGeometry();
			solidFacePolys.Clear();
			DisposeVisualizationObject(false);
			Poly2 outline = Clockwise(topViewEdges);
			Solid solid = new Solid();
			Poly2List contours = new Poly2List();
			contours.Add(outline);
			solid.PolyBoxWithHoles(contours, LowerLevel, Height);
			foreach (BaseOpening opening in openings)
			{
				Solid cut = opening.OpeningSolid;
				if (cut != null)
				{
					solid.SubtractSolid(cut);
					cut.Dispose();
				}
			}
			solids.Add(solid);
		}

		/// <summary>
		/// Volume of the wall less its openings.
		/// </summary>
		public double Volume
		{
			get
			{
				double v = 0.0;
				foreach (Solid solid in solids)
					v += solid.Volume();
				return v;
			}
		}

		/// <summary>
		/// The outline of the wall as it would stand on the given axis, at its lower and upper
		/// level, for a tool's cursor.
		/// </summary>
		public Poly3ExList CursorPolys(Line3 axis, IViewMapGeo viewMap)
		{
			Poly2 outline = OutlineOn(axis);
			if (outline == null)
				return null;
			Poly3ExList polys = new Poly3ExList();
			polys.Add(new Poly3Ex(new Poly3(outline, LowerLevel)));
			polys.Add(new Poly3Ex(new Poly3(outline, UpperLevel)));
			return polys;
		}

		/// <summary>
		/// Puts the faces of the wall as it would stand on the given axis into the cursor's node.
		/// </summary>
		/// <returns>False when the axis has no length.</returns>
		public bool AddCursor3D(Line3 axis, IGeometryNode node)
		{
			Poly2 outline = OutlineOn(axis);
			if (outline == null || node == null)
				return false;
			Solid solid = new Solid();
			Poly2List contours = new Poly2List();
			contours.Add(Clockwise(outline));
			solid.PolyBoxWithHoles(contours, LowerLevel, Height);
			node.ClearGeometry();
			node.AddPolygons(solid.FacesPolys());
			solid.Dispose();
			return true;
		}

		private Poly2 OutlineOn(Line3 axis)
		{
			if (axis == null || new Vector2(axis.p1).GetDistanceTo(new Vector2(axis.p2)) < Tolerance)
				return null;
			Vector2 p1 = new Vector2(axis.p1);
			Vector2 p2 = new Vector2(axis.p2);
			Vector2 left = p2.Subtracted(p1).Normalized().Perpendiculared();
			double half = Thickness / 2.0;
			Vector2List points = new Vector2List();
			points.Add(p1.AddedToPoint(half, left));
			points.Add(p2.AddedToPoint(half, left));
			points.Add(p2.AddedToPoint(-half, left));
			points.Add(p1.AddedToPoint(-half, left));
			return new Poly2(points, true);
		}

		private static Poly2 Clockwise(Poly2 poly)
		{
			if (poly.Winding == Util.WindingRule.Clockwise)
				return new Poly2(poly);
			Vector2List reversed = new Vector2List();
			for (int i = poly.PointCount - 1; i >= 0; i--)
				reversed.Add(new Vector2(poly[i]));
			return new Poly2(reversed, true);
		}

		private Poly2 Piece(double from, double to)
		{
			Vector2 p1 = new Vector2(centerLine.p1);
			Vector2 dir = new Vector2(Direction).Normalized();
			Vector2 left = dir.Perpendiculared();
			double half = Thickness / 2.0;
			Vector2List points = new Vector2List();
			points.Add(from <= 0.0 ? new Vector2(topViewEdges[0]) : p1.AddedToPoint(from, dir).AddedToPoint(half, left));
			points.Add(to >= Length ? new Vector2(topViewEdges[1]) : p1.AddedToPoint(to, dir).AddedToPoint(half, left));
			points.Add(to >= Length ? new Vector2(topViewEdges[2]) : p1.AddedToPoint(to, dir).AddedToPoint(-half, left));
			points.Add(from <= 0.0 ? new Vector2(topViewEdges[3]) : p1.AddedToPoint(from, dir).AddedToPoint(-half, left));
			return new Poly2(points, true);
		}

		#endregion

		#region Openings

		/// <summary>
		/// Inserts an opening in the wall: the wall's solid is built anew with its gap.
		/// </summary>
		/// <param name="element">The opening.</param>
		/// <param name="updateViews">True to show the wall anew in the views at once; false when
		/// the caller takes the wall out of the views and puts it back itself.</param>
		/// <returns>The opening's index among the wall's openings.</returns>
		public int AddChildElement(AECElement element, bool updateViews)
		{
			BaseOpening opening = element as BaseOpening;
			if (opening == null)
				throw new BaseArgumentException("Only openings can be inserted in a wall.");
			// An opening being placed must fit; one that stands in a wall already (its copy with the
			// wall's copy, or put back by Undo) comes in where it stands, as a move may have left it.
			if (opening.InsertionWall == null)
				opening.CheckFits(this);
			bool inViews = updateViews && objectDocument != null && objectFoil != null;
			if (inViews)
				objectDocument.ViewManRemove(this, false);
			if (!openings.Contains(opening))
			{
				openings.Add(opening);
				childGuids.Add(opening.ObjectGuid);
			}
			opening.SetInsertionParent(this);
			opening.ConstructSolidGeometry();
			ConstructSolidGeometry();
			if (inViews)
				objectDocument.ViewManInsert(this, false);
			return openings.IndexOf(opening);
		}

		/// <summary>
		/// Inserts an opening in the wall (the element tree's way to add a child); the caller
		/// shows the wall anew.
		/// </summary>
		public override int AddChildElement(IAECElement childElement, bool undoRedo)
		{
			return AddChildElement((AECElement)childElement, false);
		}

		/// <summary>
		/// Inserts an opening in the wall and builds the wall anew.
		/// </summary>
		public void AddChildElement(AECElement element)
		{
			AddChildElement(element, true);
		}

		/// <summary>
		/// Takes an opening out of the wall: its gap closes.
		/// </summary>
		public void RemoveChildElement(AECElement element)
		{
			BaseOpening opening = element as BaseOpening;
			if (opening == null || !openings.Remove(opening))
				return;
			childGuids.Remove(opening.ObjectGuid);
			ConstructSolidGeometry();
		}

		#endregion

		#region Joins

		/// <summary>
		/// True when either end is joined with a fixed corner.
		/// </summary>
		public bool HasFixedIntersection()
		{
			return fixedBeginningGuid != Guid.Empty || fixedEndGuid != Guid.Empty;
		}

		/// <summary>
		/// True when the start (atBeginning) or the end has a fixed corner.
		/// </summary>
		public bool HasFixedIntersection(bool atBeginning)
		{
			return atBeginning ? fixedBeginningGuid != Guid.Empty : fixedEndGuid != Guid.Empty;
		}

		/// <summary>
		/// True when the wall has a fixed corner with the other wall.
		/// </summary>
		public bool HasFixedIntersection(BaseWall wall)
		{
			return wall != null && (fixedBeginningGuid == wall.ObjectGuid || fixedEndGuid == wall.ObjectGuid);
		}

		/// <summary>
		/// Fixes the corner at the given end with the other wall's end: those ends are joined only
		/// with each other until the corner is removed.
		/// </summary>
		public void ConnectFixedIntersection(IntersectionLocation location, BaseWall wall, IntersectionLocation wallLocation)
		{
			if (wall == null)
				throw new BaseArgumentNullException("wall");
			SetFixed(location, wall.ObjectGuid);
			wall.SetFixed(wallLocation, ObjectGuid);
		}

		/// <summary>
		/// Removes the fixed corner at the given end, on both walls.
		/// </summary>
		public void DisconnectFixedIntersection(IntersectionLocation location)
		{
			BaseWall other = GetConnectedWall(location);
			SetFixed(location, Guid.Empty);
			if (other != null)
			{
				if (other.fixedBeginningGuid == ObjectGuid)
					other.fixedBeginningGuid = Guid.Empty;
				if (other.fixedEndGuid == ObjectGuid)
					other.fixedEndGuid = Guid.Empty;
			}
		}

		/// <summary>
		/// Removes the fixed corner with the other wall, on both walls.
		/// </summary>
		public void DisconnectFixedIntersection(BaseWall wall)
		{
			if (wall == null)
				return;
			if (fixedBeginningGuid == wall.ObjectGuid)
				DisconnectFixedIntersection(IntersectionLocation.BeginWall);
			if (fixedEndGuid == wall.ObjectGuid)
				DisconnectFixedIntersection(IntersectionLocation.EndWall);
		}

		/// <summary>
		/// The wall with a fixed corner at the given end, or null.
		/// </summary>
		public BaseWall GetConnectedWall(IntersectionLocation location)
		{
			switch (location)
			{
				case IntersectionLocation.BeginWall:
					return FixedIntersectedWallBeginning;
				case IntersectionLocation.EndWall:
					return FixedIntersectedWallEnd;
				default:
					return null;
			}
		}

		private void SetFixed(IntersectionLocation location, Guid guid)
		{
			if (location == IntersectionLocation.BeginWall || location == IntersectionLocation.Both)
				fixedBeginningGuid = guid;
			if (location == IntersectionLocation.EndWall || location == IntersectionLocation.Both)
				fixedEndGuid = guid;
		}

		private BaseWall FindWall(Guid guid)
		{
			if (guid == Guid.Empty || objectDocument == null)
				return null;
			return objectDocument.FindBaseObjectByGuid(guid) as BaseWall;
		}

		#endregion

		#region BaseObject

		/// <summary>
		/// In a plan the wall shows its outline, hatched, with the gaps of its openings; other 2D
		/// views show its solid. Its snap points in the plan are its outline and its axis, where
		/// walls join.
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			if (!(viewMan is ViewManTopView))
			{
				base.Insert2DRep(viewMan);
				return;
			}
			V2DObjectBehaviorFlags flags = V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable;
			foreach (Poly2 piece in GetPlanOutlines())
				viewMan.InsertPoly2(this, piece, WallProps.WallFaceLineProps[0], FillProperties.DefaultHatch, flags, drawingPriority);
			viewMan.InsertLineSegment(this, centerLine.p1, centerLine.p2, WallProps.WallFaceLineProps[0], V2DObjectBehaviorFlags.Snapable, drawingPriority);
			if (showTopViewEdges)
				viewMan.InsertPoly2(this, topViewEdges, new LineProperties(LineStyle.Solid, 0.5f, System.Drawing.Color.Red), FillProperties.Empty, V2DObjectBehaviorFlags.Visible, drawingPriority + 1);
			Line3 reference = null;
			switch (shownWallSide)
			{
				case WallSideNumInput.Left:
					reference = new Line3(new Vector3(topViewEdges[0], LowerLevel), new Vector3(topViewEdges[1], LowerLevel));
					break;
				case WallSideNumInput.Right:
					reference = new Line3(new Vector3(topViewEdges[3], LowerLevel), new Vector3(topViewEdges[2], LowerLevel));
					break;
				case WallSideNumInput.InsertLine:
					reference = centerLine;
					break;
			}
			if (reference != null)
				viewMan.InsertLineSegment(this, reference.p1, reference.p2, new LineProperties(LineStyle.Solid, 0.5f, System.Drawing.Color.Red), V2DObjectBehaviorFlags.Visible, drawingPriority + 1);
		}

		/// <summary>
		/// A wall put on a foil (drawn, pasted, or brought back by undo) joins the walls it meets
		/// there; a wall still being drawn (IsInterim) is joined by its tool.
		/// </summary>
		public override void FinalizeInsert(bool sendEvents)
		{
			base.FinalizeInsert(sendEvents);
			BFoil foil = Foil;
			if (isInterim || objectDocument == null || foil == null)
				return;
			BaseObjectCollList changed = new BaseObjectCollList();
			WallIntersector.AddOneWall(this, foil, WallProps.IntersectionMode, false, false, changed);
			ShowAnew(objectDocument, changed);
		}

		/// <summary>
		/// A wall taken off its foil leaves the walls it met with square ends again.
		/// </summary>
		public override void FinalizeRemove(bool sendEvents, BFoil foil)
		{
			base.FinalizeRemove(sendEvents, foil);
			if (isInterim || foil == null || objectDocument == null)
				return;
			BaseObjectCollList changed = new BaseObjectCollList();
			WallIntersector.RemoveOneWallEx(this, foil, null, false, changed);
			ShowAnew(objectDocument, changed);
		}

		private void ShowAnew(Document doc, BaseObjectCollList walls)
		{
			foreach (IBaseObject obj in walls)
			{
				BaseWall wall = obj as BaseWall;
				if (wall == null || wall.Foil == null)
					continue;
				doc.ViewManRemove(wall, false);
				doc.ViewManInsert(wall, false);
			}
		}

		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			base.Move(translation, createUndoEntry);
			centerLine.Translate(translation);
			topViewEdges.Translate(new Vector2(translation));
			topViewEdgesIntersected.Translate(new Vector2(translation));
			foreach (BaseOpening opening in carriedOpenings)
				opening.Move(translation, false);
		}

		public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
		{
			base.Rotate(center, axis, angle, createUndoEntry);
			centerLine.Rotate(center, axis, angle);
			Poly3 edges = new Poly3(topViewEdges, centerLine.p1.z);
			edges.Rotate(center, axis, angle);
			topViewEdges = new Poly2(edges);
			topViewEdgesIntersected = new Poly2(topViewEdges);
			foreach (BaseOpening opening in carriedOpenings)
				opening.Rotate(center, axis, angle, false);
		}

		public override void Transform(Matrix4 matrix, bool createUndoEntry)
		{
			base.Transform(matrix, createUndoEntry);
			centerLine.Transform(matrix);
			topViewEdges.Transform(matrix);
			// A mirror keeps the axis' start and end but turns the corners left of it to its right:
			// they take each other's places, as the outline's order (0 left of the start) asks.
			if (matrix[0, 0] * matrix[1, 1] - matrix[0, 1] * matrix[1, 0] < 0.0)
			{
				Vector2List corners = new Vector2List();
				for (int i = topViewEdges.PointCount - 1; i >= 0; i--)
					corners.Add(new Vector2(topViewEdges[i]));
				topViewEdges = new Poly2(corners, true);
			}
			topViewEdgesIntersected = new Poly2(topViewEdges);
		}

		/// <summary>
		/// A wall in an element tree (a dormer's wall) is carried by the tree's root: the roof put
		/// anywhere, turned or mirrored puts it on its dormer's section there (a building tool that
		/// mirrors the roof does not mirror the wall as well).
		/// </summary>
		public override BaseObject GetMutationParent(Modifications modification)
		{
			return IsPartOfTree ? GetRoot() : null;
		}

		/// <summary>
		/// A wall is reshaped as a whole by its axis (the building tools move its ends); it has no
		/// hooks of its own.
		/// </summary>
		public bool IsModifiableBy(ReshapeModifications modification)
		{
			return modification == ReshapeModifications.Resize;
		}

		public IGeo3D GeometricData
		{
			get { return centerLine; }
		}

		public Plane ReshapePlane
		{
			get { return new Plane(Vector3.unitZ, centerLine.p1); }
		}

		/// <summary>
		/// A wall extended or trimmed (Document.ReshapeObject with its old and new axis) takes the
		/// new axis and is joined anew with the walls it meets.
		/// </summary>
		public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
		{
			base.Reshape(reshapeData, createUndoEntry);
			Line3 axis = reshapeData == null ? null : reshapeData.newGeo as Line3;
			if (axis == null || axis.p1.GetDistanceTo(axis.p2) < Tolerance)
				return;
			BFoil foil = Foil;
			bool joined = !isInterim && objectDocument != null && foil != null;
			// The walls met at the old axis are left first, then the wall joins at the new one.
			BaseObjectCollList changed = new BaseObjectCollList();
			if (joined)
				WallIntersector.RemoveOneWallEx(this, foil, null, false, changed);
			centerLine.p1.CopyValuesFrom(axis.p1);
			centerLine.p2.CopyValuesFrom(axis.p2);
			if (!joined)
			{
				BuildPrimalGeometry(true);
				return;
			}
			WallIntersector.AddOneWall(this, foil, WallProps.IntersectionMode, false, false, changed);
			ShowAnew(objectDocument, changed);
		}

		/// <summary>
		/// After its properties changed (e.g. in its property pages) the wall is joined anew with
		/// its neighbours and built again.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			double length = WallProps.Length;
			if (length > 0.0 && Math.Abs(length - Length) > Tolerance)
			{
				Length = length;
				AdjustLength();
			}
			BFoil foil = Foil;
			if (foil != null)
				WallIntersector.AddOneWall(this, foil, IntersectionMode.Layout, false, false, new BaseObjectCollList());
			else
				BuildPrimalGeometry(true);
		}

		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();
			openings = new List<BaseOpening>();
			intersectedWalls = new List<IntersectionWall>();
			if (objectDocument == null)
				return;
			foreach (Guid guid in childGuids)
			{
				BaseOpening opening = objectDocument.FindBaseObjectByGuid(guid) as BaseOpening;
				if (opening != null)
				{
					openings.Add(opening);
					opening.SetInsertionParent(this);
				}
			}
		}

		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();
			ConstructSolidGeometry();
		}

		public override object Clone()
		{
			BaseWall clone = new BaseWall(this);
			clone.objectGuid = Guid.NewGuid();
			clone.openings.Clear();
			clone.childGuids.Clear();
			clone.fixedBeginningGuid = Guid.Empty;
			clone.fixedEndGuid = Guid.Empty;
			clone.ConstructSolidGeometry();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseWall(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("CenterLine", centerLine);
			info.AddValue("StartAngle", startAngle);
			info.AddValue("EndAngle", endAngle);
			info.AddValue("TopViewEdges", topViewEdges);
			info.AddValue("IntersectAtBeginning", intersectAtBeginning);
			info.AddValue("IntersectAtEnd", intersectAtEnd);
			info.AddValue("FixedBeginning", fixedBeginningGuid);
			info.AddValue("FixedEnd", fixedEndGuid);
			info.AddValue("Children", childGuids);
		}

		#endregion

		#region Side faces

		/// <summary>
		/// The openings inserted in the wall.
		/// </summary>
		public override BaseObjectCollList Children
		{
			get
			{
				BaseObjectCollList list = new BaseObjectCollList();
				foreach (BaseOpening opening in openings)
					list.Add(opening);
				return list;
			}
		}

		/// <summary>
		/// The face of a side of the wall from its lower to its upper level, turned away from the
		/// wall's axis. The wall is built as one layer, so every layer gives the whole face.
		/// </summary>
		/// <param name="side">Index of the side in WallSides (0 and 2 are the long faces).</param>
		/// <param name="layer">Index of the layer.</param>
		/// <param name="opposite">True for the face across the wall from the given side.</param>
		public Poly3ExList GetWallSideFacePolys(int side, int layer, bool opposite)
		{
			Poly3ExList polys = new Poly3ExList();
			int count = topViewEdges.PointCount;
			if (count == 0)
				return polys;
			Line2 edge = topViewEdges.GetEdge(((opposite ? side + count / 2 : side) % count + count) % count);
			Vector2 a = edge.p1;
			Vector2 b = edge.p2;
			double cx = (centerLine.p1.x + centerLine.p2.x) / 2.0;
			double cy = (centerLine.p1.y + centerLine.p2.y) / 2.0;
			double mx = (a.x + b.x) / 2.0;
			double my = (a.y + b.y) / 2.0;
			// (b - a) x up points away from the axis when the points run counter-clockwise seen
			// from outside.
			if ((b.y - a.y) * (mx - cx) - (b.x - a.x) * (my - cy) < 0.0)
			{
				a = edge.p2;
				b = edge.p1;
			}
			Vector3List points = new Vector3List();
			points.Add(new Vector3(a.x, a.y, LowerLevel));
			points.Add(new Vector3(b.x, b.y, LowerLevel));
			points.Add(new Vector3(b.x, b.y, UpperLevel));
			points.Add(new Vector3(a.x, a.y, UpperLevel));
			polys.Add(new Poly3Ex(new Poly3(points, true)));
			return polys;
		}

		#endregion
		#region Quantities

		public double GetVolume(params object[] options)
		{
			return Volume;
		}

		/// <summary>
		/// The wall's solid with its formula, or null while the wall has none.
		/// </summary>
		public Brivelin.CyCore.Quantities.VolumeResult GetVolumeResult(params object[] options)
		{
			foreach (Solid solid in solids)
				return Brivelin.CyCore.Quantities.FormulaCreator.CreateVolumeResult(solid);
			return null;
		}

		public double GetArea(params object[] options)
		{
			Brivelin.CyCore.Quantities.AreaResult result = GetAreaResult(options);
			return result != null ? result.Area : 0.0;
		}

		/// <summary>
		/// The area of the given WallAreaType (both long faces when none is given): both long faces
		/// (the one turned to the inside of the building, GetInnerWallSide, first), or the plan
		/// outline at the wall's lower level.
		/// </summary>
		public Brivelin.CyCore.Quantities.AreaResult GetAreaResult(params object[] options)
		{
			WallAreaType areaType = options != null && options.Length > 0 && options[0] is WallAreaType ? (WallAreaType)options[0] : WallAreaType.SurfaceArea;
			Poly3ExList polys = new Poly3ExList();
			if (topViewEdges.PointCount < 4)
				return null;
			if (areaType == WallAreaType.ContactArea)
			{
				polys.Add(new Poly3Ex(new Poly3(Clockwise(topViewEdges), LowerLevel)));
				return Brivelin.CyCore.Quantities.FormulaCreator.CreateAreaResult(polys);
			}
			int inside = GetInnerWallSide().Segments[0].p1.NearEqual(topViewEdges[0]) ? 0 : 2;
			polys.AddRange(GetWallSideFacePolys(inside, 0, false));
			polys.AddRange(GetWallSideFacePolys(inside, 0, true));
			// Each opening of the wall is a hole in both faces, where it stands along the wall.
			Vector3 axis = new Vector3(centerLine.p2.x - centerLine.p1.x, centerLine.p2.y - centerLine.p1.y, 0.0);
			axis.Normalize();
			foreach (Poly3Ex face in polys)
			{
				Vector3 corner = face.Contours[0].Points[0];
				double cornerAlong = (corner.x - centerLine.p1.x) * axis.x + (corner.y - centerLine.p1.y) * axis.y;
				foreach (BaseOpening opening in openings)
				{
					Vector3List points = new Vector3List();
					foreach (Vector3 p in opening.GetOpeningPoly3(BaseOpening.OpeningContourType.Hole).Points)
					{
						double along = opening.PositionOnWall + p.x - cornerAlong;
						points.Add(new Vector3(corner.x + axis.x * along, corner.y + axis.y * along, LowerLevel + p.z));
					}
					face.AddHole(new Poly3(points, true));
				}
			}
			return Brivelin.CyCore.Quantities.FormulaCreator.CreateAreaResult(polys);
		}

		#endregion

		#region Segments

		/// <summary>
		/// Takes the openings up again after the wall's outline changed (joined, or its build-up
		/// changed): each is turned along the wall anew and cut out of the wall's solid.
		/// </summary>
		public void UpdateInnerSegmentData()
		{
			foreach (BaseOpening opening in openings)
			{
				opening.SetInsertionParent(this);
				opening.ConstructSolidGeometry();
			}
			ConstructSolidGeometry();
		}

		/// <summary>
		/// The face of a side (see GetWallSideFacePolys(int, int, bool)); withHoles adds the outline
		/// of each plain hole (BaseHole) of the wall on that face, one polygon each after the face.
		/// </summary>
		public Poly3ExList GetWallSideFacePolys(int side, int layer, bool opposite, bool withHoles)
		{
			Poly3ExList polys = GetWallSideFacePolys(side, layer, opposite);
			if (!withHoles || polys.Count == 0)
				return polys;
			foreach (BaseOpening opening in openings)
			{
				if (!(opening is BaseHole))
					continue;
				Poly3 hole = opening.GetOpeningPoly3(BaseOpening.OpeningContourType.Hole);
				hole.Rotate(Vector3.zeroVector, Vector3.unitZ, opening.RefNormalRotationZ);
				hole.Translate(opening.Transformation.ExtractTranslate());
				polys.Add(new Poly3Ex(hole));
			}
			return polys;
		}

		#endregion
	}
}
