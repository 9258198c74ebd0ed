using System;

namespace Brivelin.CyCore.Cursors
{
  /// <summary>
  /// Bit flags; values may be combined, so each member must stay a distinct power of two.
  /// </summary>
  [FlagsAttribute()]
  public enum CursorDrawingFlags : int
  {
    None     = 0x0000,// 0000 0000
    DrawCursor3D     = 0x0001,// 0000 0001 = 1
    DrawCrosswire3D  = 0x0002,// 0000 0010 = 2
    FillFaces3D     = 0x0004,// 0000 0100 = 4
    // Names the solid tools use: the cursor draws its solid filled, or the crosswire.
    Solid = DrawCursor3D | FillFaces3D,
    DrawCrosswire = DrawCrosswire3D
  }

}
