/*
 * Bit flags choosing what a bar-selection cursor draws. Each named member is its own bit from 0x1
 * to 0x100, so several combine with |.
 */
using System;

namespace DortaRo.Elements.BarTools
{
    [Flags]
    public enum Cursor3dSelectBarFlags
    {
        boxed = 0x1,
        boxArrow = 0x2,
        boxPlane = 0x4,
        line = 0x8,
        plane = 0x10,
        cross = 0x20,
        systemAxis = 0x40,
        systemNodes = 0x80,
        surfaceUnderCursor = 0x100,
        // No flag: the cursor draws nothing.
        none = 0
    }
}
