using Brivelin.CyCore.Visual;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Visual.Text;
using Brivelin.CyCore.Visual.Child;

using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Collections;

using Brivelin.CyMath;
using Brivelin.CyMath.Serialization;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.CFD.Aero;

using Brivelin.PrilaZo.Base;
using Brivelin.PrilaZo.IO;
using Brivelin.CyCore;

using Org.Mentalis.Utilities;

using Brivelin.CyCore.CFD.Cable;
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
