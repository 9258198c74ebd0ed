/*
 * Accepts a picked point only when it is non-null and the tool is a TrimWallTool, then defers to
 * the base choose-object check.
 */
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    public class ToolConstraintTrimWall : ToolConstraintChooseObject
    {
        public ToolConstraintTrimWall()
        {
        }

        public override bool ConstrainPoint(Tool tool, ref Vector3 point)
        {
            TrimWallTool trimWallTool = tool as TrimWallTool;
            return point != null && trimWallTool != null && base.ConstrainPoint(tool, ref point);
        }
    }
}
