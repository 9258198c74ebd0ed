/*
 * Constraint that replaces a point's z with the foil's drop level at its x and y, passing
 * bottomLevel through to GetDropLevel; without a point or a foil it leaves the point as it is and
 * returns false.
 */
namespace Brivelin.CyCore.Tools
{
	public class ToolConstraintDropLevel : ToolConstraint
	{
		private bool bottomLevel;

		public ToolConstraintDropLevel(bool bottomLevel)
		{
			this.bottomLevel = bottomLevel;
		}

		#region IToolConstraint Members

		public override bool ConstrainPoint(Tool tool, ref Brivelin.CyMath.Vector3 point)
		{
			if (point != null && tool.Foil != null)
			{
				point.z = tool.Foil.GetDropLevel(point.x, point.y, bottomLevel);
				return true;
			}
			return false;
		}

		#endregion IToolConstraint Members
	}
}
