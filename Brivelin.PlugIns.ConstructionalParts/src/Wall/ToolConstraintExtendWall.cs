using Brivelin.CyCore.Tools;
using Brivelin.CyMath;


namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    /// <summary>
    /// tool constraint for ExtendWallTool to ensure that typically only other walls will be chosen, but not the current wall.
    /// </summary>
    public class ToolConstraintExtendWall : ToolConstraintChooseObject
    {
        public ToolConstraintExtendWall()
        {
        }

        /// <summary>
        /// Accepts a point only while the extend tool has no wall yet, so once a wall is chosen
        /// further picks are not snapped to walls, including the chosen one.
        /// </summary>
        public override bool ConstrainPoint(Tool tool, ref Vector3 point)
        {
            ExtendWallTool extendWallTool = tool as ExtendWallTool;
            return point != null && extendWallTool != null && extendWallTool.Wall == null && base.ConstrainPoint(tool, ref point);
        }
    }
}
