/*
 * Universal 3D cursor bound to a ToolRoofVerge, adding nothing beyond its base.
 */
using DortaRo.Common.Tools;

namespace DortaRo.Common.Tools.Roof
{
    public class CursorRoofVerge : CursorTool3dUniversal
    {
        public CursorRoofVerge(ToolRoofVerge tool)
            : base(tool)
        {
        }
    }
}
