/*
 * Constraint that sets a point's z to the foil's drop level at its x and y plus a fixed offset,
 * e.g. level 2 with offset 0.5 gives z 2.5; without a point or a foil it returns false and changes
 * nothing.
 */
namespace Brivelin.CyCore.Tools
{
	public class ToolConstraintFixedLevel : ToolConstraint
	{
		private double fixedLevel;

		public ToolConstraintFixedLevel(double fixedLevel)
		{
			this.fixedLevel = fixedLevel;
		}

		#region IToolConstraint Members

		public override bool ConstrainPoint(Tool tool, ref Brivelin.CyMath.Vector3 point)
		{
			if (point != null && tool.Foil != null)
			{
				point.z = tool.Foil.GetDropLevel(point.x, point.y) + fixedLevel;
				return true;
			}
			return false;
		}

		#endregion IToolConstraint Members
	}
}
