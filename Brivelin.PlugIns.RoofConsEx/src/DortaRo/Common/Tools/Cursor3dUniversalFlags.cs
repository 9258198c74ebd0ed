/*
 * Bit flags choosing what the universal 3D cursor shows. Each named member occupies its own bit
 * from 0x1 to 0x2000, so callers combine them with |, as ToolRoofVerge does with crosswire and
 * edgeAndPlumbEdge.
 */
using System;

namespace DortaRo.Common.Tools
{
    [Flags]
    public enum Cursor3dUniversalFlags
    {
        surfaceUnderCursor = 0x1,
        barEle = 0x2,
        crosswire = 0x4,
        polygon = 0x8,
        rect = 0x10,

        barEleWireframe = 0x20,
        barEleArrowOnEnd = 0x40,
        edgeUnderCursor = 0x80,
        edgeAndParaEdge = 0x100,
        edgeAndPlumbEdge = 0x200,
        barEleTwoPoints = 0x400,
        noRubberBand = 0x800,
        roofUnderCursor = 0x1000,
        crossWireBox = 0x2000,
        // No flag: the cursor draws nothing.
        none = 0
    }
}
