/*
 * Lets callers read and replace an object's item text through a single string property;
 * implementers need nothing else.
 */
using Brivelin.CyCore.Text;

using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Collections;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

using Brivelin.PrilaZo.IO;
using Brivelin.CyCore;


using Brivelin.CyCore.V2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Text
{
  /// <summary>
  /// Exposes an editable item text.
  /// </summary>
  public interface IItemTextProvider
  {
    string ItemText
    {
      get;
      set;
    }
  }
}
