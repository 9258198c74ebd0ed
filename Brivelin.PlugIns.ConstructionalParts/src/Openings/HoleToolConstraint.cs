/*
 * Snaps a hole tool's point onto the element the hole is to be cut into. Each ConstrainPoint call
 * picks the ceiling (floor holes) or wall (wall holes) under the cursor and hands it to the tool
 * through IHoleTool.CurrentInsertionObject. It then moves the point onto that element. In a 3D
 * view the point goes to where the view ray meets the element's plane. Otherwise it goes to the
 * ceiling's mid-thickness height, or onto the wall's centre line.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public class HoleToolConstraint : CyCore.Tools.ToolConstraint
	{
		readonly CyAEC.Elements.Openings.HoleType holeType;
		/// <summary>
		/// Element found by the latest ConstrainPoint call; it is reset to null at the start of
		/// each call, so it never carries over from an earlier cursor position.
		/// </summary>
		CyCore.BConstructionalElement insertionObject;


		public HoleToolConstraint (CyAEC.Elements.Openings.HoleType holeType)
		{
			this.holeType = holeType;
		}


		public CyCore.BConstructionalElement InsertionObject
		{
			get
			{
				return insertionObject;
			}
		}


		public override bool ConstrainPoint (CyCore.Tools.Tool tool, ref CyMath.Vector3 point)
		{
			insertionObject = null;

			CyCore.ObjectDetectionArgs odArgs = new CyCore.ObjectDetectionArgs();
			odArgs.ActiveFoil = tool.Foil;
			// The tool's own 3D cursor is excluded, so picking does not hit the cursor geometry.
			odArgs.IgnoreNode = tool.Cursor.Cursor3D;

			CyCore.IViewMapGeo viewMap = tool.CurrentViewMap as CyCore.IViewMapGeo;
			if (viewMap != null)
			{
				// Any other hole type leaves insertionObject null, so the method returns false
				// below.
				switch (holeType)
				{
					case (CyAEC.Elements.Openings.HoleType.Floor):
						odArgs.IncludeTypes.Add (typeof (CyAEC.Elements.BaseCeiling));
						insertionObject = viewMap.ObjectUnderCursor (tool.CurrentPixPoint, odArgs) as CyAEC.Elements.BaseCeiling;
						break;
					case (CyAEC.Elements.Openings.HoleType.Wall):
						odArgs.IncludeTypes.Add (typeof (CyAEC.Elements.BaseWall));
						insertionObject = viewMap.ObjectUnderCursor (tool.CurrentPixPoint, odArgs) as CyAEC.Elements.BaseWall;
						break;
				}
			}


			IHoleTool holeTool = tool as IHoleTool;
			if (holeTool != null)
				holeTool.CurrentInsertionObject = insertionObject;

			// False means the point was not constrained; the tool has still been given null above,
			// which makes its TransferPoint refuse a first click.
			if (insertionObject == null)
				return false;


			CyAEC.Elements.BaseCeiling ceiling = insertionObject as CyAEC.Elements.BaseCeiling;
			if (ceiling != null)
			{
				// Middle of the slab: working plane z 3.0, level 0.2 and thickness 0.3 give 3.0 +
				// 0.2 + 0.15 = 3.35.
				double ceilingLevel =
					tool.Foil.WorkingPlane.PlanePoint.z
					+ ceiling.CeilingProps.Level
					+ (0.5 * ceiling.Thickness);

				if (viewMap is CyCore.ViewMap3D)
				{
					CyMath.Geo3D.Poly3 ceilingPoly3 = new CyMath.Geo3D.Poly3 (ceiling.Contour, ceilingLevel);
					CyMath.Plane ceilingPlane = ceilingPoly3.GetPolygonPlane();
					CyMath.Ray ray = ((CyCore.ViewMap3D)viewMap).GetViewRay (tool.CurrentPixPoint);
					CyMath.IntersectionResult interResult = ceilingPlane.Intersection (ray);
					// If the ray misses the plane the point stays unchanged, but the method still
					// returns true.
					if (interResult.IsIntersecting)
						point.CopyValuesFrom (interResult.Intersection3);
				}
				else
					point.z = ceilingLevel;

				return true;
			}

			CyAEC.Elements.BaseWall wall = insertionObject as CyAEC.Elements.BaseWall;
			if (wall != null)
			{
				if (viewMap is CyCore.ViewMap3D)
				{
					CyMath.Plane wallPlane = new CyMath.Plane (wall.CenterLine, wall.Height);
					CyMath.Ray ray = ((CyCore.ViewMap3D)viewMap).GetViewRay (tool.CurrentPixPoint);
					CyMath.IntersectionResult interResult = wallPlane.Intersection (ray);
					if (interResult.IsIntersecting)
						point.CopyValuesFrom (interResult.Intersection3);
				}
				else
				{
					// Keeps the incoming height and takes only x and y from the foot of the
					// perpendicular on the centre line.
					double height = point.z;
					point.CopyValuesFrom (wall.CenterLine.PerpendicularPoint (point));
					point.z = height;
				}

				return true;
			}

			return false;
		}
	}
}
