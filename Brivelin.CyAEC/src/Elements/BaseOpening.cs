using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Openings;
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
	/// An opening inserted in a wall: windows, doors, holes and cut-outs. Its origin
	/// (<see cref="BaseObject.Transformation"/>) lies on the wall's axis at the wall's lower level,
	/// in the middle of the opening; its size and sill height come from its
	/// <see cref="BaseOpeningProperties"/>. The wall cuts the <see cref="OpeningSolid"/> out of
	/// its own solid.
	/// </summary>
	[Serializable]
	public abstract class BaseOpening : AECElement
	{
		private Guid wallGuid = Guid.Empty;

		[NonSerialized]
		private BaseWall insertionWall;

		private double refNormalRotationZ;

		/// <summary>
		/// The steps onto a wall's axis that a turn or mirror gave the opening after it (a move's
		/// entry holds its step itself), by the data of that transform's undo entry.
		/// </summary>
		[NonSerialized]
		internal Dictionary<object, Vector3> axisSteps = new Dictionary<object, Vector3>();

		/// <param name="doc">The document.</param>
		/// <param name="wall">The wall the opening is inserted in, or null for an opening still
		/// following the cursor.</param>
		/// <param name="story">The story; unused when the wall is given.</param>
		/// <param name="insertionPoint">The opening's origin.</param>
		/// <param name="properties">The opening's properties.</param>
		/// <param name="cloneProperties">True to keep copies of the properties.</param>
		protected BaseOpening(Document doc, BaseWall wall, BStory story, Vector3 insertionPoint, System.Collections.IEnumerable properties, bool cloneProperties)
			: base(doc)
		{
			if (properties == null)
				throw new BaseArgumentNullException("properties");
			foreach (BaseProperties props in properties)
				objectProps.Add(cloneProperties ? (BaseProperties)props.Clone() : props);
			if (DimensionProps == null)
				throw new BaseArgumentException("The properties hold no size of the opening.");
			AddBaseMaterial();
			// Drawn over its wall in a plan, and found before it under the cursor.
			drawingPriority = AECManager.wallDrawingPriority + 1;
			transformation.MoveTo(insertionPoint ?? Vector3.zeroVector);
			if (wall != null)
				wall.AddChildElement(this, true);
			ConstructSolidGeometry();
		}

		protected BaseOpening(BaseOpening source)
			: base(source)
		{
			wallGuid = source.wallGuid;
			insertionWall = source.insertionWall;
			refNormalRotationZ = source.refNormalRotationZ;
			refNormalRotationXY = source.refNormalRotationXY;
		}

		protected BaseOpening(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			wallGuid = (Guid)info.GetValue("Wall", typeof(Guid));
			refNormalRotationZ = info.GetDouble("RefNormalRotationZ");
			refNormalRotationXY = info.GetDouble("RefNormalRotationXY");
		}

		#region Properties

		/// <summary>
		/// The opening's rabbet, or null.
		/// </summary>
		public BaseOpeningProperties OpeningProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseOpeningProperties)) as BaseOpeningProperties; }
		}

		/// <summary>
		/// The opening's size: its window, door, hole or cut-out properties.
		/// </summary>
		public OpeningDimensionProperties DimensionProps
		{
			get { return objectProps.GetTypedObject(typeof(OpeningDimensionProperties), true) as OpeningDimensionProperties; }
		}

		public double Width
		{
			get { return DimensionProps.Width; }
			set { DimensionProps.Width = value; }
		}

		public double Height
		{
			get { return DimensionProps.Height; }
			set { DimensionProps.Height = value; }
		}

		/// <summary>
		/// Height of the sill above the wall's lower level.
		/// </summary>
		public double Level
		{
			get { return DimensionProps.ParapetHeight; }
			set { DimensionProps.ParapetHeight = value; }
		}

		/// <summary>
		/// The wall the opening is inserted in, or null.
		/// </summary>
		public BaseWall InsertionWall
		{
			get { return insertionWall; }
		}

		/// <summary>
		/// Rotation about z that turns the opening's x axis along its wall; set from the wall
		/// the opening is inserted in, or by the tool while the opening follows the cursor.
		/// </summary>
		public double RefNormalRotationZ
		{
			get { return refNormalRotationZ; }
			set { refNormalRotationZ = value; }
		}

		/// <summary>
		/// Tilt of the opening out of the vertical; openings in walls stand upright.
		/// </summary>
		public double RefNormalRotationXY
		{
			get { return refNormalRotationXY; }
			set { refNormalRotationXY = value; }
		}

		/// <summary>
		/// Tilt about x of an opening laid on a sloped face (a roof window, a roof panel), set by
		/// its tool from the face; zero (upright) for openings in walls.
		/// </summary>
		private double refNormalRotationXY;

		/// <summary>
		/// Distance of the opening's middle from the wall's start, along the axis.
		/// </summary>
		public double PositionOnWall
		{
			get
			{
				if (insertionWall == null)
					return 0.0;
				return PositionOn(insertionWall);
			}
		}

		/// <summary>
		/// True when the opening shows as a gap in the wall's plan outline.
		/// </summary>
		public virtual bool CutsPlan
		{
			get { return true; }
		}

		/// <summary>
		/// The body cut out of the wall: the opening's size through the whole wall.
		/// </summary>
		/// <summary>
		/// Depth of the body of an opening not yet in a wall (following the cursor).
		/// </summary>
		protected const double CursorDepth = 0.3;

		public virtual Solid OpeningSolid
		{
			get
			{
				if (insertionWall == null)
					return CreateBox(CursorDepth, 0.0);
				return CreateBox(insertionWall.Thickness + 0.02, 0.0);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Inserts the opening in the wall, or takes it out of its wall when wall is null.
		/// </summary>
		public void SetInsertionParent(BaseWall wall)
		{
			if (wall == null)
			{
				BaseWall old = insertionWall;
				insertionWall = null;
				wallGuid = Guid.Empty;
				if (old != null)
					old.RemoveChildElement(this);
				return;
			}
			insertionWall = wall;
			wallGuid = wall.ObjectGuid;
			Vector3 dir = wall.Direction;
			refNormalRotationZ = Math.Atan2(dir.y, dir.x);
		}

		/// <summary>
		/// Puts the opening, moved or copied away from its wall, into the wall it now stands in
		/// (found by the caller as the window tool finds it, or null), on its axis as that tool
		/// puts it, out of the wall it was in; where no wall takes it (none there, or it does not
		/// fit), it stands in none.
		/// </summary>
		internal void InsertInWall(BaseWall wall)
		{
			try
			{
				SetInsertionParent(null);
				if (wall != null)
				{
					MoveOntoAxis(wall);
					wall.AddChildElement(this, true);
				}
			}
			catch (BaseArgumentException)
			{
			}
		}

		/// <summary>
		/// Moves the opening across the wall onto its axis, as the window tool puts it.
		/// </summary>
		internal void MoveOntoAxis(BaseWall wall)
		{
			Vector3 origin = transformation.Matrix.Origin;
			Move(wall.CenterLine.PerpendicularPoint(new Vector3(origin.x, origin.y, wall.CenterLine.p1.z)) - origin, false);
		}

		/// <summary>
		/// Turned about a vertical axis (e.g. with its building), the opening turns its direction
		/// along the wall with it.
		/// </summary>
		public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
		{
			base.Rotate(center, axis, angle, createUndoEntry);
			if (axis.x == 0.0 && axis.y == 0.0)
				refNormalRotationZ += axis.z < 0.0 ? -angle : angle;
			refNormal = null;
		}

		/// <summary>
		/// Mirrored (e.g. with its building), the opening's direction along the wall follows the
		/// wall's mirrored axis.
		/// </summary>
		public override void Transform(Matrix4 matrix, bool createUndoEntry)
		{
			base.Transform(matrix, createUndoEntry);
			Vector3 along = new Vector3(Math.Cos(refNormalRotationZ), Math.Sin(refNormalRotationZ), 0.0);
			along.TransformDirection(matrix);
			refNormalRotationZ = Math.Atan2(along.y, along.x);
			refNormal = null;
		}

		/// <summary>
		/// Throws when the opening at its origin does not lie on the wall's axis or does not fit in
		/// the wall's length and height.
		/// </summary>
		public virtual void CheckFits(BaseWall wall)
		{
			if (wall == null)
				throw new BaseArgumentNullException("wall");
			Vector3 origin = transformation.Matrix.Origin;
			Line3 axis = wall.CenterLine;
			Vector3 foot = axis.PerpendicularPoint(new Vector3(origin.x, origin.y, axis.p1.z));
			if (new Vector2(foot).GetDistanceTo(new Vector2(origin)) > wall.Thickness / 2.0 + BaseWall.Tolerance)
				throw new BaseArgumentException("The opening does not lie in the wall.");
			double position = PositionOn(wall);
			if (position - Width / 2.0 < -BaseWall.Tolerance || position + Width / 2.0 > wall.Length + BaseWall.Tolerance)
				throw new BaseArgumentOutOfRangeException("position", position, "The opening does not fit in the wall's length.");
			if (Level + Height > wall.Height + BaseWall.Tolerance)
				throw new BaseArgumentOutOfRangeException("height", Level + Height, "The opening reaches above the wall.");
		}

		/// <summary>
		/// The opening's front outline in its own coordinates (x along the wall, z up), for the
		/// cursor.
		/// </summary>
		public Poly3ExList GetOpeningPolys()
		{
			Vector3List points = new Vector3List();
			double half = Width / 2.0;
			points.Add(new Vector3(-half, 0.0, Level));
			points.Add(new Vector3(half, 0.0, Level));
			points.Add(new Vector3(half, 0.0, Level + Height));
			points.Add(new Vector3(-half, 0.0, Level + Height));
			Poly3ExList polys = new Poly3ExList();
			polys.Add(new Poly3Ex(new Poly3(points, true)));
			return polys;
		}

		/// <summary>
		/// The opening's own body: a pane across the opening in the middle of the wall. Holes and
		/// cut-outs have none.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			solidFacePolys.Clear();
			DisposeVisualizationObject(false);
			double pane = PaneThickness;
			if (pane > 0.0)
				solids.Add(CreateBox(pane, 0.0));
		}

		/// <summary>
		/// Thickness of the opening's pane, or zero for openings that only cut.
		/// </summary>
		protected virtual double PaneThickness
		{
			get { return 0.0; }
		}

		/// <summary>
		/// A box of the opening's width and height, depth across the wall, centred on the origin.
		/// </summary>
		protected Solid CreateBox(double depth, double extraHeight)
		{
			return CreateBox(depth, extraHeight, 0.0);
		}

		/// <summary>
		/// As CreateBox, its middle moved across the wall by offset (to the wall's left when
		/// positive).
		/// </summary>
		protected Solid CreateBox(double depth, double extraHeight, double offset)
		{
			Vector3 origin = transformation.Matrix.Origin;
			double angle = RefNormalRotationZ;
			Vector3 along = new Vector3(Math.Cos(angle), Math.Sin(angle), 0.0);
			Vector3 across = new Vector3(-Math.Sin(angle), Math.Cos(angle), 0.0);
			double half = Width / 2.0;
			double d = depth / 2.0;
			double bottom = origin.z + Level;
			origin = origin + offset * across;
			Vector3List points = new Vector3List();
			points.Add(origin + (-half) * along + d * across);
			points.Add(origin + half * along + d * across);
			points.Add(origin + half * along + (-d) * across);
			points.Add(origin + (-half) * along + (-d) * across);
			Poly2 plan = new Poly2(points, true);
			if (plan.Winding != Util.WindingRule.Clockwise)
			{
				Vector3List reversed = new Vector3List();
				for (int i = points.Count - 1; i >= 0; i--)
					reversed.Add(points[i]);
				plan = new Poly2(reversed, true);
			}
			Solid solid = new Solid();
			Poly2List contours = new Poly2List();
			contours.Add(plan);
			solid.PolyBoxWithHoles(contours, bottom, Height + extraHeight);
			return solid;
		}

		private double PositionOn(BaseWall wall)
		{
			Vector3 origin = transformation.Matrix.Origin;
			Line3 axis = wall.CenterLine;
			Vector3 foot = axis.PerpendicularPoint(new Vector3(origin.x, origin.y, axis.p1.z));
			double distance = axis.p1.GetDistanceTo(foot);
			Vector3 toFoot = foot - axis.p1;
			Vector3 dir = wall.Direction;
			if (toFoot.x * dir.x + toFoot.y * dir.y < 0.0)
				distance = -distance;
			return distance;
		}

		/// <summary>
		/// When its wall is copied in the same operation, the copy stands in the wall's copy;
		/// otherwise it keeps the original wall. Origs and copies are matched by list index.
		/// </summary>
		public override bool PrepareForCopying(bool notifyDereferencedObjects, BaseObjectCollList origs, BaseObjectCollList copies)
		{
			bool success = base.PrepareForCopying(notifyDereferencedObjects, origs, copies);
			int index = origs.IndexOf(insertionWall);
			if (success && index >= 0)
				insertionWall = copies[index] as BaseWall;
			return success;
		}

		/// <summary>
		/// Same mapping for pasting: the pasted opening stands in its wall's pasted copy.
		/// </summary>
		public override bool PrepareForPasting(Document document, BFoil foil, BaseObjectCollList copyObjects, BaseObjectCollList pasteObjects)
		{
			bool success = base.PrepareForPasting(document, foil, copyObjects, pasteObjects);
			int index = copyObjects.IndexOf(insertionWall);
			if (success && index >= 0)
				insertionWall = pasteObjects[index] as BaseWall;
			return success;
		}

		/// <summary>
		/// An opening put back on its foil (e.g. by undo of its deletion) is cut into its wall
		/// again, also a wall that comes back after it (a Redo puts an entry's openings back
		/// before their walls). A copy moved away from its source's wall before it is inserted
		/// (Multiple copy) goes into the wall it stands in, or none, as a moved opening does.
		/// </summary>
		public override void FinalizeInsert(bool sendEvents)
		{
			base.FinalizeInsert(sendEvents);
			if (insertionWall != null && !insertionWall.Openings.Contains(this))
			{
				BaseWall wall = ReferenceEquals(insertionWall.Foil, objectFoil) ? WallElementTool.FindWall(objectFoil, transformation.Matrix.Origin) : insertionWall;
				if (wall != insertionWall)
				{
					objectDocument.ViewManRemove(this, false);
					InsertInWall(wall);
					objectDocument.ViewManInsert(this, false);
				}
				else
					insertionWall.AddChildElement(this, true);
			}
		}

		/// <summary>
		/// A deleted opening closes its gap in the wall; it keeps its wall for an undo. One that
		/// leaves with its wall stays in it, to come back with it.
		/// </summary>
		public override void FinalizeRemove(bool sendEvents, BFoil foil)
		{
			base.FinalizeRemove(sendEvents, foil);
			if (insertionWall != null && insertionWall.Openings.Contains(this) && insertionWall.Foil != null)
			{
				BaseWall wall = insertionWall;
				bool inViews = objectDocument != null;
				if (inViews)
					objectDocument.ViewManRemove(wall, false);
				wall.RemoveChildElement(this);
				insertionWall = wall;
				if (inViews)
					objectDocument.ViewManInsert(wall, false);
			}
		}

		/// <summary>
		/// In a plan an opening in a wall also shows the gap it leaves across the wall, where it is
		/// picked; its own body (a pane) is drawn in it.
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			if (viewMan is ViewManTopView && insertionWall != null && CutsPlan)
			{
				Vector3 along = (Width / 2.0) * new Vector3(Math.Cos(refNormalRotationZ), Math.Sin(refNormalRotationZ), 0.0);
				Vector3 across = (insertionWall.Thickness / 2.0) * new Vector3(-Math.Sin(refNormalRotationZ), Math.Cos(refNormalRotationZ), 0.0);
				Vector3 origin = transformation.Matrix.Origin;
				Vector3List points = new Vector3List();
				points.Add(origin - along - across);
				points.Add(origin + along - across);
				points.Add(origin + along + across);
				points.Add(origin - along + across);
				viewMan.InsertPoly2(this, new Poly2(points, true), LineProperties.Default, FillProperties.Empty, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable, insertionWall.DrawingPriority + 1);
			}
			base.Insert2DRep(viewMan);
		}

		/// <summary>
		/// Builds the opening and its wall anew from its changed properties, and shows the wall anew.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			ConstructSolidGeometry();
			if (insertionWall != null)
			{
				insertionWall.ConstructSolidGeometry();
				if (objectDocument != null && insertionWall.Foil != null)
				{
					objectDocument.ViewManRemove(insertionWall, false);
					objectDocument.ViewManInsert(insertionWall, false);
				}
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Wall", wallGuid);
			info.AddValue("RefNormalRotationZ", refNormalRotationZ);
			info.AddValue("RefNormalRotationXY", refNormalRotationXY);
		}

		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();
			ConstructSolidGeometry();
		}

		/// <summary>
		/// Undo of a turn or mirror that put the opening onto a wall's axis first takes that step
		/// back, so that turned or mirrored back the opening stands where it stood.
		/// </summary>
		protected override void OnDocumentUndoRedo(Document sender, Brivelin.CyCore.UndoRedo.UndoRedoData undoRedoData)
		{
			base.OnDocumentUndoRedo(sender, undoRedoData);
			Vector3 step;
			if (undoRedoData.IsUndo && undoRedoData.UndoRedoEntry.Data != null && axisSteps.TryGetValue(undoRedoData.UndoRedoEntry.Data, out step))
				Move(step.Inverted(), false);
		}

		#endregion

		#region Contours

		/// <summary>
		/// The outlines of an opening that other elements take over.
		/// </summary>
		public enum OpeningContourType
		{
			/// <summary>The clear opening.</summary>
			Inner,
			// The outlines a plan export takes: the glass, the frame and the hole in the wall.
			Glass = Inner, Frame = Inner, Hole = Inner,
			// Names of the roof elements (026 MelvaTix)
			BaseRoofWindowShapePoly3 = Inner
		}

		/// <summary>
		/// An outline of the opening in its own coordinates (x along the wall, z up); place it
		/// with RefNormalRotationXY, RefNormalRotationZ and the opening's translation.
		/// </summary>
		public Poly3 GetOpeningPoly3(OpeningContourType type)
		{
			return new Poly3(GetOpeningPolys()[0][0]);
		}

		#endregion

		/// <summary>
		/// The extents of the model file an opening shows (x width, y depth, z height), or null
		/// when it has none or the file cannot be loaded.
		/// </summary>
		protected static Vector3 ModelSize(string objectFile)
		{
			if (string.IsNullOrEmpty(objectFile))
				return null;
			ISceneNode node = SceneManager.LoadSceneNode(objectFile);
			return node == null ? null : node.GetWorldExtends();
		}

		/// <summary>
		/// The rotation about z that turns an opening's front (its -y side) to the normal.
		/// </summary>
		public static double GetNormalRotationZ(Vector3 normal)
		{
			if (normal == null)
				return 0.0;
			return Math.Atan2(normal.x, -normal.y);
		}

		#region Plan file

		[NonSerialized]
		private Vector3 refNormal;

		/// <summary>
		/// The horizontal normal of the opening's front (the side it opens to); by default left of
		/// the wall's direction. Set it (e.g. CopyValuesFrom) to turn the front to a face.
		/// </summary>
		public Vector3 RefNormal
		{
			get
			{
				if (refNormal == null)
					refNormal = new Vector3(-Math.Sin(refNormalRotationZ), Math.Cos(refNormalRotationZ), 0.0);
				return refNormal;
			}
		}

		/// <summary>
		/// Clear width of the opening.
		/// </summary>
		public double OpeningWidth
		{
			get { return Width; }
		}

		/// <summary>
		/// Clear height of the opening.
		/// </summary>
		public double OpeningHeight
		{
			get { return Height; }
		}

		/// <summary>
		/// Depth of the opening: the thickness of its wall, or the cursor's depth while it has none.
		/// </summary>
		public double Depth
		{
			get { return insertionWall != null ? insertionWall.Thickness : CursorDepth; }
		}

		/// <summary>
		/// The origin for an opening placed by a transformation: its translation plus the offset,
		/// on the wall's lower level.
		/// </summary>
		protected static Vector3 PlacedOrigin(Transform3D transform, Vector3 offset, BaseWall wall)
		{
			Vector3 origin = transform.ExtractTranslate();
			if (offset != null)
				origin = origin + offset;
			return new Vector3(origin.x, origin.y, wall != null ? wall.LowerLevel : origin.z);
		}

		#endregion

		/// <summary>
		/// The opening's area in the wall: clear width times clear height.
		/// </summary>
		public double GetArea(params object[] options)
		{
			return OpeningWidth * OpeningHeight;
		}

		/// <summary>
		/// The space the opening takes out of its wall: its area times its depth.
		/// </summary>
		public double GetVolume(params object[] options)
		{
			return GetArea(options) * Depth;
		}
	}
}
