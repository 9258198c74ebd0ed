/*
 * Lets the user draw a rectangle with two points and cuts it as a hole into the ceiling or wall
 * under the cursor. As in the polygon tool, a pushed HoleToolConstraint writes the picked element
 * through CurrentInsertionObject, and each accepted point copies it into currentInsertionObject.
 * When the second point completes the rectangle, TransferPoint derives the hole's width and height
 * from the two points. It then builds a rectangular contour centred on its origin, picks a world
 * position and hands both to HoleToolUtil.CreateAndInsertHole. Points and Count are reset after
 * every completed rectangle, whether or not a hole was made.
 */
using CyUtil = Brivelin.PrilaZo;
namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public class HoleToolRectangle : CyCore.Tools.ToolRectangle, IHoleTool
	{
		readonly CyAEC.Elements.Openings.HoleType holeType;
		/// <summary>
		/// Properties registered for BaseHole under this hole type; they are returned by Properties
		/// and passed to each hole created.
		/// </summary>
		readonly CyCore.Collections.BasePropertiesCollList insertionPropsList;
		/// <summary>
		/// Element captured when the last point was accepted; the completion code uses this one.
		/// </summary>
		CyCore.BConstructionalElement currentInsertionObject;
		/// <summary>
		/// Element the constraint currently finds under the cursor, set through
		/// CurrentInsertionObject.
		/// </summary>
		CyCore.BConstructionalElement insertionObject;


		public HoleToolRectangle (CyCore.Document doc, CyCore.BFoil foil, string undoText, CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, CyAEC.Elements.Openings.HoleType holeType)
			: base (doc, foil, undoText, cursor, exclusiveMode, 2, RectType.Rect)
		{
			restrictToWorkingPlane = false;

			this.holeType = holeType;
			switch (holeType)
			{
				case (CyAEC.Elements.Openings.HoleType.Floor):
					EnsureVisibiliy (CyCore.Application.ActiveView, typeof (CyAEC.Elements.BaseCeiling));
					break;
				case (CyAEC.Elements.Openings.HoleType.Wall):
					EnsureVisibiliy (CyCore.Application.ActiveView, typeof (CyAEC.Elements.BaseWall));
					break;
			}

			ToolConstraintStack.Push (new HoleToolConstraint (holeType));

			insertionPropsList = CyCore.Application.BaseProps.FindBasePropertiesList (typeof (CyAEC.Elements.BaseHole), (int)holeType);
			// An empty list is logged as an error and filled with a default entry, so
			// GetTypedObject below has something to find.
			if (insertionPropsList.Count == 0)
			{
				CyUtil.Logging.Log (this, "HoleToolRectangle", "No base properties registered!", CyUtil.LoggingType.Error);
				insertionPropsList.Add (new CyAEC.Elements.Openings.BaseHoleProperties (CyAEC.Elements.Openings.HoleType.Floor));
			}

			currentInsertionObject = null;
			insertionObject = null;

			if (cursor == null)
				CreateDefaultCursor (true);
		}


		public override CyCore.Collections.BasePropertiesCollList Properties
		{
			get
			{
				return insertionPropsList;
			}
		}


		protected override Result TransferPoint (CyMath.Vector3 point)
		{
			// Only the first corner needs an element under the cursor; the second corner is
			// checked after completion.
			if (Count == 0 && insertionObject == null)
			{
				System.Windows.Forms.MessageBox.Show (CyCore.Application.MDIWindow,
					ResourceHelper.GetString ("msgHoleWithoutInsertionObject"),
					ResourceHelper.GetString ("strHoleHowRect"),
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return Result.None;
			}

			currentInsertionObject = insertionObject;

			Result result = base.TransferPoint (point);
			if (result == Result.Completed)
			{
				// The second click had no element under it, so the whole rectangle is discarded.
				if (currentInsertionObject == null)
				{
					System.Windows.Forms.MessageBox.Show (CyCore.Application.MDIWindow,
						ResourceHelper.GetString ("msgHoleWithoutInsertionObject"),
						ResourceHelper.GetString ("strHoleHowRect"),
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					Points.Clear();
					Count = 0;
					return Result.None;
				}

				CyAEC.Elements.BaseCeiling insertionCeiling = null;
				CyAEC.Elements.BaseWall insertionWall = null;

				switch (holeType)
				{
					case (CyAEC.Elements.Openings.HoleType.Floor):
						insertionCeiling = currentInsertionObject as CyAEC.Elements.BaseCeiling;
						break;
					case (CyAEC.Elements.Openings.HoleType.Wall):
						insertionWall = currentInsertionObject as CyAEC.Elements.BaseWall;
						break;
				}

				CyMath.Plane viewPlane = null;
				CyCore.ViewMan2D viewMan = currentViewMap.ViewMan as CyCore.ViewMan2D;
				if (viewMan != null)
					viewPlane = viewMan.ViewPlane;

				CyMath.Geo2D.BBox2 bbox2 = null;
				// For a ceiling, the two corners span the hole directly in plan x and y.
				if (insertionCeiling != null)
					bbox2 = new CyMath.Geo2D.BBox2 (Points[0].x, Points[0].y, Points[1].x, Points[1].y);

				if (insertionWall != null)
				{
					// For a wall, the width is the horizontal distance between the corners and the
					// height is their z difference. Corners (0,0,1) and (3,4,2.5) give width 5 and
					// height 1.5.
					CyMath.Vector3 secondP001 = new CyMath.Vector3 (Points[0]);
					secondP001.z = Points[1].z;
					bbox2 = new CyMath.Geo2D.BBox2 (new CyMath.Vector2(), new CyMath.Vector2 (secondP001.GetDistanceTo (Points[1]), CyMath.Util.Abs (Points[0].z - Points[1].z)));
					// A plan's corners have no height: the hole takes the height of its properties,
					// as it keeps their sill height.
					if (viewPlane != null && viewPlane.Normal.NearEqual (CyMath.Vector3.unitZ))
						bbox2.max.y = ((CyAEC.Elements.Openings.BaseHoleProperties)insertionPropsList.GetTypedObject (typeof (CyAEC.Elements.Openings.BaseHoleProperties))).Height;
				}

				// The rectangle is discarded when there is no box (the element does not match the
				// hole type) or the box fails the empty-size check.
				if (bbox2 == null || !bbox2.UserValidation (CyMath.Geo2D.BBox2.UserValidationFlags.CheckEmptySize, true))
				{
					Points.Clear();
					Count = 0;
					return Result.None;
				}


				CyAEC.Elements.BaseOpeningElementContour contour = new CyAEC.Elements.BaseOpeningElementContour();
				switch (this.holeType)
				{
					case (CyAEC.Elements.Openings.HoleType.Floor):
						// Starting at minus half the size centres the rectangle on the contour
						// origin: a 1.0 by 0.6 hole starts at (-0.5, -0.3).
						contour.Origin.x = -0.5 * bbox2.Width;
						contour.Origin.y = -0.5 * bbox2.Height;
						contour.AddRect (bbox2.Width, bbox2.Height);

						if (insertionCeiling != null)
						{
							CyMath.Vector3 holePosition = new CyMath.Vector3 (bbox2.GetCenter());
							// The hole centre is the box centre in plan, raised to the slab's
							// mid-thickness, the same height HoleToolConstraint snaps to.
							holePosition.z = foil.WorkingPlane.PlanePoint.z + insertionCeiling.CeilingProps.Level + (0.5 * insertionCeiling.Thickness);
							HoleToolUtil.CreateAndInsertHole (document, foil, undoText, insertionCeiling,
								contour, holePosition, insertionPropsList, holeType, viewPlane);
						}
						break;
					case (CyAEC.Elements.Openings.HoleType.Wall):
						contour.Origin.x = -0.5 * bbox2.Width;
						contour.Origin.y = -0.5 * bbox2.Height;
						contour.AddRect (bbox2.Width, bbox2.Height);

						if (insertionWall != null)
						{
							// The wall hole sits midway between the two corners; in a plan view,
							// CreateAndInsertHole then replaces its z using the parapet height.
							CyMath.Vector3 holePosition = Points[0].MidPoint (Points[1]);
							HoleToolUtil.CreateAndInsertHole (document, foil, undoText, insertionWall,
								contour, holePosition, insertionPropsList, holeType, viewPlane);
						}
						break;
					default:
						Points.Clear();
						Count = 0;
						// For any other hole type the base result is returned unchanged after
						// clearing.
						return result;
				}

				Points.Clear();
				Count = 0;
				return Result.None;
			}

			// Until the rectangle is complete, None is returned whatever the base tool reported.
			return Result.None;
		}


		public CyCore.BConstructionalElement CurrentInsertionObject
		{
			get
			{
				return insertionObject;
			}
			set
			{
				insertionObject = value;
			}
		}
	}
}
