/*
 * Moves no point; it stores the object under the cursor on an object-choosing tool and reports
 * whether that object changed.
 */
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    public class ToolConstraintChooseObject : ToolConstraint
    {
        public override bool ConstrainPoint(Tool tool, ref Vector3 point)
        {
            IChooseObjectTool chooseObjectTool = tool as IChooseObjectTool;
            if (point != null && chooseObjectTool != null)
            {
                var viewMap = tool.CurrentViewMap as ViewMapGeo;
                if (viewMap != null)
                {
                    BaseObject currentObject = chooseObjectTool.CurrentObject;
                    var baseObject = viewMap.ObjectUnderCursor(
                        point, chooseObjectTool.DetectionArgs) as BaseObject;
                    chooseObjectTool.CurrentObject = baseObject;
                    // True only on a reference change, for example object A to empty space (null);
                    // staying over A gives false.
                    return !ReferenceEquals(currentObject, baseObject);
                }
            }
            return false;
        }
    }
}
