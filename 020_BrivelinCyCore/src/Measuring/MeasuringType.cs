using Brivelin.CyMath;
using Brivelin.CyMath.Serialization;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyGUI.Drawing;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Base;
using Brivelin.PrilaZo.Serialization;

using Brivelin.CyCore;
using Brivelin.CyCore.Measuring;
using Org.Mentalis.Utilities;

using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Measuring
{
  /// <summary>
  /// Kind of measuring interaction.
  /// </summary>
  public enum MeasuringType
  {
    Distance,
    LinePoint,
	Polygon,
	Angle
  }
}
