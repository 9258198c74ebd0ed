/*
 * Lets the user draw a closed polyline outline and cuts it as a hole into the ceiling or wall
 * under the cursor. The constructor pushes a HoleToolConstraint, which on each cursor move writes
 * the picked element into CurrentInsertionObject. TransferPoint copies that element into
 * currentInsertionObject with every accepted point, so the element under the latest click receives
 * the hole. When the base polygon tool reports completion, whether from a click, a key or Finish,
 * HandleHole closes and validates the outline. It centres the outline on its 2D bounding box and
 * passes it to HoleToolUtil.CreateAndInsertHole, and the points are then cleared for the next
 * hole.
 */
using CyUtil = Brivelin.PrilaZo;
namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public class HoleToolPolygon : CyCore.Tools.ToolPolygon, IHoleTool
	{
		readonly CyAEC.Elements.Openings.HoleType holeType;
		/// <summary>
		/// Properties registered for BaseHole under this hole type; Properties returns this list,
		/// and it is passed to every hole created.
		/// </summary>
		readonly CyCore.Collections.BasePropertiesCollList insertionPropsList;
		/// <summary>
		/// Element captured when the last point was accepted; HandleHole uses this one, not the
		/// live value.
		/// </summary>
		CyCore.BConstructionalElement currentInsertionObject;
		/// <summary>
		/// Element the constraint currently finds under the cursor, written through
		/// CurrentInsertionObject.
		/// </summary>
		CyCore.BConstructionalElement insertionObject;


		public HoleToolPolygon (CyCore.Document doc, CyCore.BFoil foil, string undoText, CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, CyAEC.Elements.Openings.HoleType holeType)
			: base (doc, foil, undoText, cursor, exclusiveMode, CyCore.Tools.ToolPolygon.PolyType.Polyline)
		{
			// Points are not forced onto the working plane, so the heights set by
			// HoleToolConstraint are kept.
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
			// When no properties are registered, an error is logged and a default is added, so
			// later code can always read an entry from the list.
			if (insertionPropsList.Count == 0)
			{
				CyUtil.Logging.Log (this, "HoleToolPolygon", "No base properties registered!", CyUtil.LoggingType.Error);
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


		public override Result Finish (bool aborted)
		{
			Result result = base.Finish (aborted);

			// The base result is only returned on abort; otherwise any points drawn so far become
			// a hole, Poly is emptied and None is returned.
			if (!aborted)
			{
				if (Poly.Points.Count > 0)
					HandleHole();
				Poly.Points.Clear();
				return Result.None;
			}

			return result;
		}


		protected override Result TransferPoint (CyMath.Vector3 point)
		{
			// Only the first point needs an element under the cursor. Later points are accepted
			// without one, but then currentInsertionObject becomes null and HandleHole refuses the
			// hole.
			if (Count == 0 && insertionObject == null)
			{
				System.Windows.Forms.MessageBox.Show (CyCore.Application.MDIWindow,
					ResourceHelper.GetString ("msgHoleWithoutInsertionObject"),
					ResourceHelper.GetString ("strHoleHowPolygon"),
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return Result.None;
			}

			currentInsertionObject = insertionObject;

			Result result = base.TransferPoint (point);
			// Completed means the base tool finished the outline; the hole is built, the points
			// are cleared and None is returned instead.
			if (result == Result.Completed)
			{
				HandleHole();
				Poly.Points.Clear();
				return Result.None;
			}

			return result;
		}


		public override Result OnKeyDown (object sender, System.Windows.Forms.KeyEventArgs e, CyCore.IViewMapGeo viewMap)
		{
			Result result = base.OnKeyDown (sender, e, viewMap);

			// A key that the base tool treats as completing the polygon creates the hole just as a
			// completing click does.
			if (result == Result.Completed)
			{
				HandleHole();
				Poly.Points.Clear();
				return Result.None;
			}

			return result;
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


		/// <summary>
		/// Callers reach this with at least one point in Poly, since Points[0] is read. On every
		/// early return, the caller still clears Poly afterwards.
		/// </summary>
		void HandleHole()
		{
			if (currentInsertionObject == null)
			{
				System.Windows.Forms.MessageBox.Show (CyCore.Application.MDIWindow,
					ResourceHelper.GetString ("msgHoleWithoutInsertionObject"),
					ResourceHelper.GetString ("strHoleHowPolygon"),
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
			}

			CyAEC.Elements.BaseCeiling insertionCeiling = null;
			CyAEC.Elements.BaseWall insertionWall = null;

			// If the element does not match the hole type, both locals stay null and no hole is
			// inserted below.
			switch (holeType)
			{
				case (CyAEC.Elements.Openings.HoleType.Floor):
					insertionCeiling = currentInsertionObject as CyAEC.Elements.BaseCeiling;
					break;
				case (CyAEC.Elements.Openings.HoleType.Wall):
					insertionWall = currentInsertionObject as CyAEC.Elements.BaseWall;
					break;
			}


			// Remove last point that is identical to the first point.
			if (Poly.Points[0].NearEqual (Poly.Points[Poly.Points.Count - 1]))
				Poly.Points.RemoveAt (Poly.Points.Count - 1);

			// Closing before the cleanup lets the closing edge take part in it; if the user
			// validation fails, nothing is inserted.
			Poly.Closed = true;
			Poly.RemoveUnnecessaryPoints();
			if (!Poly.UserValidation ((CyMath.Geo3D.Poly3.UserValidationFlags.CheckCollinearities
				| CyMath.Geo3D.Poly3.UserValidationFlags.CheckVertices), true))
				return;


			CyMath.Geo2D.Poly2 polyInClientCoord;
			// In a 2D view the outline is mapped into that view's own 2D coordinates; in other
			// views it is projected onto XY.
			CyCore.ViewMan2D viewMan2D = currentViewMap.ViewMan as CyCore.ViewMan2D;
			if (viewMan2D == null)
				polyInClientCoord = Poly.Flatten (CyMath.Util.PlaneType.XY);
			else
				polyInClientCoord = new CyMath.Geo2D.Poly2 (viewMan2D.WCtoViewManC (Poly));

			CyMath.Geo2D.BBox2 bbox = polyInClientCoord.GetBBox();
			// Shifts the outline so its bounding-box centre is the origin: a box from (2,1) to
			// (6,3) is moved by (-2 - 2, -1 - 1) = (-4,-2).
			polyInClientCoord.Translate (-bbox.min.x - 0.5 * bbox.Width, -bbox.min.y - 0.5 * bbox.Height);

			CyAEC.Elements.BaseOpeningElementContour contour = new CyAEC.Elements.BaseOpeningElementContour();
			// After centring, the contour origin is the first outline point.
			contour.Origin.CopyValuesFrom (polyInClientCoord.Points[0]);
			contour.AddPoly (polyInClientCoord);

			// The centred contour is placed at the 3D centre of Poly.
			CyMath.Vector3 contourPosition = Poly.GetCenter();
			CyMath.Plane viewPlane = null;
			// viewPlane stays null outside 2D views, and RefNormal then never flips the wall
			// normal.
			if (viewMan2D != null)
				viewPlane = viewMan2D.ViewPlane;

			switch (holeType)
			{
				case (CyAEC.Elements.Openings.HoleType.Floor):
					if (insertionCeiling != null)
						HoleToolUtil.CreateAndInsertHole (document, foil, undoText, insertionCeiling,
							contour, contourPosition, insertionPropsList, holeType, viewPlane);
					break;
				case (CyAEC.Elements.Openings.HoleType.Wall):
					if (insertionWall != null)
						HoleToolUtil.CreateAndInsertHole (document, foil, undoText, insertionWall,
							contour, contourPosition, insertionPropsList, holeType, viewPlane);
					break;
				default:
					// Any other hole type creates nothing and just empties the outline.
					Poly.Points.Clear();
					break;
			}
		}
	}
}
