/*
 * The measuring tool treats LinePoint specially by snapping its first click to a line; every other
 * value measures between two clicked points.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyGUI.Drawing;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Serialization;

using Brivelin.CyCore;
using Brivelin.CyCore.Measuring;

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
