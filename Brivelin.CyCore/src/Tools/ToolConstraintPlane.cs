/*
 * Constraint that moves a point onto a plane, using the current view's ray through that point.
 */
namespace Brivelin.CyCore.Tools
{
	public class ToolConstraintPlane : ToolConstraint
	{
		private Brivelin.CyMath.Plane plane;

		public ToolConstraintPlane(Brivelin.CyMath.Plane plane)
		{
			this.plane = plane;
		}

		public Brivelin.CyMath.Plane Plane
		{
			get
			{
				return plane;
			}
		}

		#region IToolConstraint Members

		public override bool ConstrainPoint(Tool tool, ref Brivelin.CyMath.Vector3 point)
		{
			if (point != null)
			{
				var viewMap = tool.CurrentViewMap as ViewMapGeo;
				if (viewMap == null)
				{
					return false;
				}
				// The view ray through the point is cut with the plane, and a hit overwrites the
				// point's coordinates in place; a missing view map, ray or plane returns false.
				Brivelin.CyMath.Ray ray = viewMap.GetViewRay(point);
				if (ray == null || plane == null)
				{
					return false;
				}
				var result = plane.Intersection(ray);
				if (result.IsIntersecting && result.Intersection3 != null)
				{
					point.CopyValuesFrom(result.Intersection3);
					return true;
				}
				else
				{
					// If the ray misses, for example because it runs parallel to the plane, a
					// plane normal to the ray is intersected with the constraint plane, and the
					// point is projected onto the resulting line.
					var ray2 = new Brivelin.CyMath.Plane(ray.direction, plane.GetPointInPlane());
					var planeInter = ray2.Intersection(plane);
					if (planeInter.IsIntersecting && planeInter.IntersectionLine != null)
					{
						point = planeInter.IntersectionLine.Project(point);
						return true;
					}
				}
			}
			return false;
		}

		#endregion IToolConstraint Members
	}
}
