/*
 * Lets a target take line and fill properties, with flags choosing which parts apply.
 */
using System;

using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyGUI.Drawing
{
    #region Enumerations

    /// <summary>
    /// Line flags use the low four bits and fill flags the high four. ApplyLineColor |
    /// ApplyFillStyle is 0x41, which selects line color and fill style only.
    /// </summary>
    [Flags]
    public enum ApplyDrawingPropsFlags
    {
        None               = 0x00, // must be 0

        ApplyLineColor     = 0x01,
        ApplyLineWidth     = 0x02,
        ApplyLinePenStyle  = 0x04,
        ApplyLineOther     = 0x08,

        ApplyFillColor     = 0x10,
        ApplyFillBackColor = 0x20,
        ApplyFillStyle     = 0x40,
        ApplyFillOther     = 0x80
    }
    #endregion

    #region Interfaces

    public interface IDrawingPropsTarget
    {
        void ApplyDrawingProps(ApplyDrawingPropsFlags flags, LineProperties lineProps, FillProperties fillProps);
    }
    #endregion
}
