using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyAEC.Elements.Stair.StairMath;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CySolid;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A stair drawn along its input polygon: its steps divided by the stair model from its
	/// properties, each tread a slab of the step thickness; in the plan the treads and the
	/// walking line with its arrow. It may cut its opening into the ceiling above.
	/// </summary>
	[Serializable]
	public class BaseStair : AECElement, IChildTextProvider
	{
		[NonSerialized]
		private StaircaseBase model;
		[NonSerialized]
		private BStairText label;

		public BaseStair(Document doc, BStory story, BaseStairProperties props)
			: base(doc)
		{
			if (props == null)
				throw new BaseArgumentNullException("props");
			objectProps.Add(props);
			AddBaseMaterial();
			if (story != null)
				transformation.MoveTo(new Vector3(0.0, 0.0, story.Level));
			ConstructSolidGeometry();
		}

		public BaseStair(BaseStair source)
			: base(source)
		{
			// A copy is drawn and labelled from its source's model until it is built anew.
			model = source.model;
		}

		protected BaseStair(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public BaseStairProperties StairProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseStairProperties)) as BaseStairProperties; }
		}

		/// <summary>The stair's label in the plan; inserted and removed with the stair.</summary>
		public BStairText Label
		{
			get { return label; }
			set { label = value; }
		}

		/// <summary>
		/// The computed model of the stair, or null when its properties give no stair.
		/// </summary>
		public StaircaseBase StairModel
		{
			get { return model; }
		}

		/// <summary>
		/// A stair model for the properties: with landings for the landing kinds, otherwise a
		/// plain flight.
		/// </summary>
		public static StaircaseBase NewStairModel(BaseStairProperties props)
		{
			if (props == null)
				return null;
			switch (props.StairType)
			{
				case eStairType.Landing:
				case eStairType.LandingStairType01:
				case eStairType.LandingStairType02:
				// The kinds the landing tool gives its stairs.
				case eStairType.WoodOak:
				case eStairType.ReinforcedConcrete:
					return new LandingStaircaseBase(props, props.StairType);
				default:
					return new StaircaseBase(props);
			}
		}

		/// <summary>Level of the story the stair stands on.</summary>
		private double BaseLevel
		{
			get { return transformation.Matrix.Origin.z; }
		}

		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			solidFacePolys.Clear();
			DisposeVisualizationObject(false);
			StaircaseBase m = NewStairModel(StairProps);
			if (m == null || !m.CreateCurves(true, true) || !m.Compute())
			{
				model = null;
				return;
			}
			model = m;
			BaseStairProperties props = StairProps;
			foreach (StairStepBase step in m.GetSteps(new StairStepBase(null, 0)))
			{
				Poly2 outline = step.GetPoly2();
				if (outline == null)
					continue;
				// Solids are raised from clockwise outlines.
				if (outline.Winding != Util.WindingRule.Clockwise)
					outline.Revert();
				Poly2List contours = new Poly2List();
				contours.Add(outline);
				Solid solid = new Solid();
				solid.PolyBoxWithHoles(contours, BaseLevel + props.LevelStart + step.ZLevel - props.StepThickness, props.StepThickness);
				solids.Add(solid);
			}
		}

		/// <summary>
		/// The stair's outline in plan: along the left border, back along the right one.
		/// </summary>
		public Poly2 GetOutline()
		{
			return GetOutline(0);
		}

		private Poly2 GetOutline(int fromRiser)
		{
			if (model == null)
				return null;
			StepPointCollection left = model.CurveBorderLeft.Stairs;
			StepPointCollection right = model.CurveBorderRight.Stairs;
			Poly2 poly = new Poly2();
			if (fromRiser >= left.Count || fromRiser >= right.Count)
				return null;
			poly.Points.Add(new Vector2(left[fromRiser].mKoord));
			poly.Points.AddRange(model.CurveBorderLeft.GetCornersBetween(left[fromRiser].mDistance, left[left.Count - 1].mDistance));
			poly.Points.Add(new Vector2(left[left.Count - 1].mKoord));
			poly.Points.Add(new Vector2(right[right.Count - 1].mKoord));
			poly.Points.AddRange(model.CurveBorderRight.GetCornersBetween(right[right.Count - 1].mDistance, right[fromRiser].mDistance));
			poly.Points.Add(new Vector2(right[fromRiser].mKoord));
			poly.Closed = true;
			return poly.Points.Count > 2 ? poly : null;
		}

		public override void Insert2DRep(ViewMan2D viewMan)
		{
			if (!(viewMan is ViewManTopView) || model == null)
			{
				base.Insert2DRep(viewMan);
				return;
			}
			V2DObjectBehaviorFlags flags = V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable;
			viewMan.InsertPoly2(this, GetOutline(), LineProperties.Default, FillProperties.Empty, flags, drawingPriority);
			StepPointCollection left = model.CurveBorderLeft.Stairs;
			StepPointCollection right = model.CurveBorderRight.Stairs;
			for (int i = 1; i + 1 < left.Count; i++)
				viewMan.InsertLineSegment(this, new Vector2(left[i].mKoord), new Vector2(right[i].mKoord), LineProperties.Default, flags, drawingPriority);
			Poly2 walk = model.CurveWalkingLine.GetPointsXY();
			viewMan.InsertPoly2(this, walk, LineProperties.Default, FillProperties.Empty, flags, drawingPriority);
			// The arrow at the top of the walking line points up the stair.
			Vector2 a = walk.Points[walk.Points.Count - 2];
			Vector2 b = walk.Points[walk.Points.Count - 1];
			double len = Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y));
			double ux = (b.x - a.x) / len * 0.25, uy = (b.y - a.y) / len * 0.25;
			viewMan.InsertLineSegment(this, b, new Vector2(b.x - 2 * ux - uy, b.y - 2 * uy + ux), LineProperties.Default, flags, drawingPriority);
			viewMan.InsertLineSegment(this, b, new Vector2(b.x - 2 * ux + uy, b.y - 2 * uy - ux), LineProperties.Default, flags, drawingPriority);
		}

		/// <summary>
		/// Cuts the stair's opening into the ceilings of its story that it passes through: the
		/// part of the stair where the headway under the ceiling would be too low. Nothing is cut
		/// when the properties ask for no opening.
		/// </summary>
		public void CreateAndInsertAperture()
		{
			BaseStairProperties props = StairProps;
			BStory story = ParentStory;
			if (!props.StairAperture || model == null || story == null)
				return;
			foreach (IBaseObject foilItem in story.Foils.BaseObjectList)
			{
				BFoil foil = foilItem as BFoil;
				if (foil == null)
					continue;
				foreach (IBaseObject obj in foil.BaseObjectList)
				{
					BaseCeiling ceiling = obj as BaseCeiling;
					if (ceiling == null)
						continue;
					Poly2 hole = GetAperture(ceiling.BottomLevel);
					if (hole == null || !hole.IsInside(ceiling.Contour))
						continue;
					objectDocument.ViewManRemove(ceiling, true);
					ceiling.AddHole(hole);
					objectDocument.ViewManInsert(ceiling, true);
				}
			}
		}

		/// <summary>
		/// The opening a ceiling with the given underside needs: the stair from the first riser
		/// whose headway to the underside is less than the properties ask; null when there is none.
		/// </summary>
		public Poly2 GetAperture(double ceilingBottom)
		{
			if (model == null)
				return null;
			StepPointCollection walk = model.CurveWalkingLine.Stairs;
			double baseLevel = BaseLevel + StairProps.LevelStart;
			for (int i = 0; i < walk.Count; i++)
			{
				if (baseLevel + (i + 1) * StairProps.StepHeight + StairProps.Headway > ceilingBottom)
					return i + 1 < walk.Count ? GetOutline(i) : null;
			}
			return null;
		}

		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			ConstructSolidGeometry();
		}

		// Its input polygon stands in world coordinates, its origin at (0, 0, level).
		protected override bool GrippedByItsCorner
		{
			get { return true; }
		}

		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			base.Move(translation, createUndoEntry);
			foreach (Vector3 p in StairProps.InputPolygon.Points)
			{
				p.x += translation.x;
				p.y += translation.y;
			}
			ConstructSolidGeometry();
		}

		/// <summary>
		/// The input polygon turns with the stair (a building rotated), so that the stair is built
		/// again where it now stands.
		/// </summary>
		public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
		{
			base.Rotate(center, axis, angle, createUndoEntry);
			StairProps.InputPolygon.Rotate(center, axis, angle);
			ConstructSolidGeometry();
		}

		/// <summary>
		/// The input polygon is transformed with the stair (a building mirrored). A mirror turns
		/// the side of the input line the stair lies on, so a border input becomes the other border.
		/// </summary>
		public override void Transform(Matrix4 matrix, bool createUndoEntry)
		{
			base.Transform(matrix, createUndoEntry);
			BaseStairProperties props = StairProps;
			props.InputPolygon.Transform(matrix);
			if (matrix[0, 0] * matrix[1, 1] - matrix[0, 1] * matrix[1, 0] < 0.0 && props.InputMode != eStairSide.WalkingLine)
				props.InputMode = props.InputMode == eStairSide.AllLeft ? eStairSide.AllRight : eStairSide.AllLeft;
			ConstructSolidGeometry();
		}

		public override void FinalizeInsert(bool sendEvents)
		{
			base.FinalizeInsert(sendEvents);
			if (label != null && label.Foil == null && objectFoil != null)
				objectDocument.Insert(label, objectFoil, Document.UndoMode.None);
		}

		public override void FinalizeRemove(bool sendEvents, BFoil foil)
		{
			base.FinalizeRemove(sendEvents, foil);
			if (label != null && label.Foil != null)
				objectDocument.Remove(label, Document.UndoMode.None);
		}

		/// <summary>
		/// A pasted or copied stair (Paste, Copy by point, Multiple copy) takes a label as the stair
		/// tool gives one, which FinalizeInsert inserts with it; not when its source's label is
		/// pasted with it (that copy names this stair).
		/// </summary>
		public override bool PrepareForPasting(Document document, BFoil foil, Brivelin.CyCore.Collections.BaseObjectCollList copyObjects, Brivelin.CyCore.Collections.BaseObjectCollList pasteObjects)
		{
			bool success = base.PrepareForPasting(document, foil, copyObjects, pasteObjects);
			IBaseObject source = copyObjects[pasteObjects.IndexOf(this)];
			foreach (IBaseObject copied in copyObjects)
				if (copied is BStairText && ReferenceEquals(((BStairText)copied).Parent, source))
					return success;
			if (success)
			{
				TextProperties textProps = new TextProperties(typeof(BStairText), 0);
				textProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(textProps, false));
				new BStairText(document, this, Application.ActiveView, textProps);
			}
			return success;
		}

		#region IChildTextProvider

		/// <summary>
		/// The label: number of risers, riser height and going in centimetres, e.g. "15 x 18.3/27.5".
		/// </summary>
		public string GetAutoText(int childTextIndex)
		{
			BaseStairProperties props = StairProps;
			return String.Format("{0} x {1:0.0}/{2:0.0}", props.StairSteps, props.StepHeight * 100.0, props.Going * 100.0);
		}

		public Vector3 GetAutoPosition(int childTextIndex)
		{
			if (model == null || model.CurveWalkingLine.Elements.Count == 0)
				return transformation.Matrix.Origin;
			Vector2 p = new Vector2(model.CurveWalkingLine.Elements[0].Start);
			return new Vector3(p.x, p.y, 0.0);
		}

		public double GetAutoAngle(int childTextIndex)
		{
			if (model == null || model.CurveWalkingLine.Elements.Count == 0)
				return 0.0;
			CurveBaseEle first = model.CurveWalkingLine.Elements[0];
			return Math.Atan2(first.End.y - first.Start.y, first.End.x - first.Start.x);
		}

		public HAlignment GetAutoHAlign(int childTextIndex)
		{
			return HAlignment.Left;
		}

		public VAlignment GetAutoVAlign(int childTextIndex)
		{
			return VAlignment.Bottom;
		}

		#endregion

		public override object Clone()
		{
			BaseStair clone = new BaseStair(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseStair(this);
		}

		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();
			ConstructSolidGeometry();
		}
	}
}
