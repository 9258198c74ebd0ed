/*
 * Constraint that moves a point onto a line, which is either unbounded or clamped to the segment
 * between its endpoints; a null line is refused at construction.
 */
namespace Brivelin.CyCore.Tools
{
	public class ToolConstraintLine : ToolConstraint
	{
		private Brivelin.CyMath.Geo3D.Line3 constraintLine;
		private bool constraintInfiniteLine;

		public ToolConstraintLine(Brivelin.CyMath.Geo3D.Line3 constraintLine, bool constraintInfiniteLine)
		{
			if (constraintLine == null)
			{
				throw new Brivelin.PrilaZo.BaseArgumentNullException("constraintLine");
			}
			this.constraintLine = constraintLine;
			this.constraintInfiniteLine = constraintInfiniteLine;
		}

		#region IToolConstraint Members
		public override bool ConstrainPoint(Tool tool, ref Brivelin.CyMath.Vector3 point)
		{
			if (point != null)
			{
				// The point is replaced by its projection; on a segment, a projection lying
				// outside is moved to the nearer endpoint, e.g. segment (0,0,0)-(10,0,0) turns
				// (14,3,0) into (10,0,0), and equal distances choose p2.
				point = constraintLine.Project(point);
				if (constraintInfiniteLine)
				{
					return true;
				}
				if (constraintLine.OnLineSegment(point))
				{
					return true;
				}
				if (point.GetDistanceTo(constraintLine.p1) < point.GetDistanceTo(constraintLine.p2))
				{
					// A new Vector3 is returned, so the caller's later edits cannot move the
					// line's endpoints.
					point = new Brivelin.CyMath.Vector3(constraintLine.p1);
				}
				else
				{
					point = new Brivelin.CyMath.Vector3(constraintLine.p2);
				}
				return true;
			}
			return false;
		}
		#endregion IToolConstraint Members
	}
}
