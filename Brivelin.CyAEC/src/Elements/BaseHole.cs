using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CySolid;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A hole through a wall.
	/// </summary>
	[Serializable]
	public class BaseHole : BaseOpening
	{
		/// <summary>
		/// Segments of a round hole's outline.
		/// </summary>
		private const int CircleSegments = 32;

		private HoleType holeType = HoleType.Wall;
		private BaseOpeningElementContour contour;

		public BaseHole(Document doc, BaseWall wall, BStory story, Vector3 insertionPoint, System.Collections.IEnumerable properties, bool cloneProperties)
			: base(doc, wall, story, insertionPoint, properties, cloneProperties)
		{
		}

		/// <summary>
		/// A hole for a wall or a ceiling, not yet in its parent: the caller inserts it there.
		/// </summary>
		/// <param name="doc">The document.</param>
		/// <param name="parent">The wall or ceiling the hole is meant for (inserted by the caller), or null.</param>
		/// <param name="contour">The outline drawn by the user, or null for the outline of the properties.</param>
		/// <param name="transformation">Placement of the hole, or null.</param>
		/// <param name="refNormal">The side the hole faces, or null.</param>
		/// <param name="properties">The hole's properties.</param>
		/// <param name="holeType">Wall or ceiling hole.</param>
		/// <param name="cloneProperties">True to keep copies of the properties; a hole drawn by its
		/// outline, which takes its size from it, keeps copies anyway, as its tool draws the next one
		/// with the same properties.</param>
		public BaseHole(Document doc, AECElement parent, BaseOpeningElementContour contour, Transform3D transformation, Vector3 refNormal, System.Collections.IEnumerable properties, HoleType holeType, bool cloneProperties)
			: base(doc, null, null, Vector3.zeroVector, properties, cloneProperties || contour != null)
		{
			this.holeType = holeType;
			this.contour = contour;
			if (contour != null && contour.Polys.Count > 0)
			{
				BBox2 box = contour.GetBBox();
				Width = box.Width;
				if (holeType == HoleType.Wall)
					Height = box.Height;
			}
			if (refNormal != null)
				RefNormalRotationZ = GetNormalRotationZ(refNormal);
			if (transformation != null)
				this.transformation.CopyValuesFrom(transformation);
			// The hole tools place a wall hole by its middle, its sill height in its properties;
			// its origin goes down to the wall's foot, from where an opening's sill is measured.
			if (transformation != null && holeType == HoleType.Wall)
				this.transformation.Move(0.0, 0.0, -(Level + Height / 2.0));
			// A hole that does not fit its wall is refused here, before its tool takes the wall
			// out of the views to insert it (a refusal there left the wall undrawn).
			if (parent is BaseWall)
				CheckFits((BaseWall)parent);
		}

		public BaseHole(BaseHole source)
			: base(source)
		{
			holeType = source.holeType;
			contour = source.contour;
		}

		protected BaseHole(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			holeType = (HoleType)info.GetInt32("HoleType");
			contour = (BaseOpeningElementContour)info.GetValue("Contour", typeof(BaseOpeningElementContour));
		}

		public BaseHoleProperties HoleProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseHoleProperties), true) as BaseHoleProperties; }
		}

		protected override double PaneThickness
		{
			get { return 0.0; }
		}

		/// <summary>
		/// A hole put in its wall (its tool inserts it first, then hands it to the wall) is drawn
		/// anew in the views, now with the gap where it is picked.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			base.ConstructSolidGeometry();
			if (InsertionWall != null)
				RedrawInViews();
		}

		public override object Clone()
		{
			BaseHole clone = new BaseHole(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseHole(this);
		}

		public HoleType HoleType
		{
			get { return holeType; }
		}

		/// <summary>
		/// The hole's outline in the plan, at its place: the outline drawn by the user, or a
		/// circle of the hole's width, or a rectangle of its width and height.
		/// </summary>
		public Poly2 GetPlanContour()
		{
			return GetContour(true);
		}

		/// <summary>
		/// The hole's outline, placed in the plan, or in its own coordinates (its middle at zero)
		/// when placed is false.
		/// </summary>
		private Poly2 GetContour(bool placed)
		{
			Poly2 outline;
			if (contour != null && contour.Polys.Count > 0)
				outline = new Poly2(contour.Polys[0]);
			else
			{
				Vector2List points = new Vector2List();
				double w = Width / 2.0;
				double h = Height / 2.0;
				if (HoleProps != null && HoleProps.ContourShape == BaseHoleProperties.ContourType.Round)
				{
					for (int i = 0; i < CircleSegments; i++)
					{
						double angle = 2.0 * Math.PI * i / CircleSegments;
						points.Add(new Vector2(w * Math.Cos(angle), w * Math.Sin(angle)));
					}
				}
				else
				{
					points.Add(new Vector2(-w, -h));
					points.Add(new Vector2(w, -h));
					points.Add(new Vector2(w, h));
					points.Add(new Vector2(-w, h));
				}
				outline = new Poly2(points, true);
			}
			if (!placed)
				return outline;
			outline.Rotate(RefNormalRotationZ);
			Vector3 origin = transformation.Matrix.Origin;
			outline.Translate(origin.x, origin.y);
			return outline;
		}

		/// <summary>
		/// Cuts the hole through the floors of the story above whose outline holds it, so a
		/// ceiling hole goes through the floor on top as well.
		/// </summary>
		public void AddOpeningToFloorAbove()
		{
			if (objectDocument == null || objectFoil == null)
				return;
			BStory story = AECManager.GetStoryFromFoil(objectDocument, objectFoil);
			if (story == null || story.Building == null)
				return;
			List<BStory> stories = story.Building.Stories;
			int index = stories.IndexOf(story);
			if (index < 0 || index + 1 >= stories.Count)
				return;
			Poly2 outline = GetPlanContour();
			Vector2 middle = new Vector2(transformation.Matrix.Origin);
			foreach (IBaseObject foil in stories[index + 1].Foils.BaseObjectList)
			{
				BGroup group = foil as BGroup;
				if (group == null)
					continue;
				foreach (IBaseObject obj in group.BaseObjectList)
				{
					BaseFloor floor = obj as BaseFloor;
					if (floor != null && floor.Contour != null && floor.Contour.IsPointInside(middle))
					{
						objectDocument.ViewManRemove(floor, false);
						floor.AddHole(outline);
						objectDocument.ViewManInsert(floor, false);
					}
				}
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("HoleType", (int)holeType);
			info.AddValue("Contour", contour);
		}

		/// <summary>
		/// True for a hole through a ceiling (cut in the plan), false for one through a wall.
		/// </summary>
		public bool InCeiling
		{
			get { return holeType == HoleType.Floor || holeType == HoleType.HoleCeiling || holeType == HoleType.round; }
		}

		/// <summary>
		/// A ceiling hole's body: its plan outline through the ceiling (or the cursor's depth
		/// when it is in none), its middle at the hole's origin. A wall hole's body: its outline,
		/// stretched to the hole's width and height, upright in the wall and through it.
		/// </summary>
		public override Solid OpeningSolid
		{
			get
			{
				BaseSlab slab = Parent as BaseSlab;
				double depth = slab != null ? slab.Thickness + 0.02 : CursorDepth;
				if (!InCeiling && InsertionWall != null)
					depth = InsertionWall.Thickness + 0.02;
				Poly2 plan = GetContour(InCeiling);
				if (plan.Winding != Util.WindingRule.Clockwise)
				{
					Vector2List reversed = new Vector2List();
					for (int i = plan.Points.Count - 1; i >= 0; i--)
						reversed.Add(plan.Points[i]);
					plan = new Poly2(reversed, true);
				}
				Poly2List contours = new Poly2List();
				contours.Add(plan);
				Solid solid = new Solid();
				solid.PolyBoxWithHoles(contours, (InCeiling ? transformation.Matrix.Origin.z : 0.0) - depth / 2.0, depth);
				if (!InCeiling)
				{
					BBox2 box = plan.GetBBox();
					Vector3 along = new Vector3(Math.Cos(RefNormalRotationZ), Math.Sin(RefNormalRotationZ), 0.0);
					Matrix4 place = new Matrix4();
					place.SetCoordinateSystem(transformation.Matrix.Origin + new Vector3(0.0, 0.0, Level + Height / 2.0),
						(Width / box.Width) * along, (Height / box.Height) * Vector3.unitZ, along.CrossProduct(Vector3.unitZ));
					solid.Transform(place);
				}
				return solid;
			}
		}
	}
}
