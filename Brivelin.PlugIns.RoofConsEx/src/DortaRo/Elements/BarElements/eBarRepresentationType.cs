/*
 * Bit flags choosing how a bar is represented; values combine.
 */
using System;

namespace DortaRo.Elements.BarElements
{
    [Flags]
    public enum eBarRepresentationType
    {
        noDetailSolid = 0x1,
        systemAxis = 0x2,
        placeAxis = 0x4
    }
}
