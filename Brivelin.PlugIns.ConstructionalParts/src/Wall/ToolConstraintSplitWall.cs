/*
 * Accepts a picked point only for a SplitWallTool that has no wall chosen yet; the null and type
 * checks short-circuit before the base constraint runs.
 */
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;


namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    public class ToolConstraintSplitWall : ToolConstraintChooseObject
    {
        public ToolConstraintSplitWall()
        {
        }

        public override bool ConstrainPoint(Tool tool, ref Vector3 point)
        {
            SplitWallTool splitWallTool = tool as SplitWallTool;
            return point != null && splitWallTool != null && splitWallTool.CurrentWall == null && base.ConstrainPoint(tool, ref point);
        }
    }
}
