/*
 * Label options for child texts: combinable ChildTextLabelFlags bits and a plain
 * ChildTextLabelType numbered 0 to 4.
 */
using System;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

using Brivelin.CyGUI.Drawing;

using Brivelin.PrilaZo.IO;
using Brivelin.CyCore;


using Brivelin.CyCore.Text;

using Brivelin.CyCore.Collections;

using Brivelin.CyCore.V2D;
using Brivelin.PrilaZo;


namespace Brivelin.CyCore.Text
{
  /// <summary>
  /// The bits combine; ShowItemText | ShowSeparator is 0x11.
  /// </summary>
  [FlagsAttribute]
  public enum ChildTextLabelFlags {
    ShowItemText        = 0x00000001,
    AutoItemText        = 0x00000002,
    ShowItemDescription = 0x00000004,
    AutoItemDescription = 0x00000008,
    ShowSeparator       = 0x00000010,
    FreeItemText        = 0x00000020
  }

  /// <summary>
  /// This is not a flags enum; RoundBox is 3 as a value of its own, not BaseLine and
  /// RoundBoxItemText together.
  /// </summary>
  public enum ChildTextLabelType {
    PlainText = 0x0000,
    BaseLine  = 0x0001,
    RoundBoxItemText = 0x0002,
    RoundBox = 0x0003,
    Rect     = 0x0004    
  }

}
