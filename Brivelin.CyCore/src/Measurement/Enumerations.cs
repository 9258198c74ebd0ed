/*
 * Enumerations for measurements: margin symbol styles numbered 0 to 8 with alias names, combinable
 * MeasureFlags bits, measure types 0 to 7 with aliases, and text placement.
 */
using System;

using Brivelin.CyMath;

using Brivelin.CyMath.Geo3D;

using Brivelin.PrilaZo.IO;
using Brivelin.CyCore;


using Brivelin.CyCore.Measurement;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Measurement
{
  public enum MarginStyle 
  {
    Slash = 0,
    Circle = 1,
    Arrow = 2,
    ArrowClosed = 3,
    Standard = 4,
    Serif = 5,
    Dash = 6,
    Cross = 7,
    Vertical = 8,
    /// <summary>
    /// Each alias shares its number with the base name, so Dot and Circle are both 1 and cannot
    /// both be case labels in one switch.
    /// </summary>
    Dot = Circle, OpenArrow = Arrow, ClosedArrow = ArrowClosed, SlashSmallLine = Slash
  }

  /// <summary>
  /// The bits combine; ShowMeasureUnit | UseGlobalUnit is 0x6.
  /// </summary>
  [FlagsAttribute]
  public enum MeasureFlags : uint
  {
    MeterAndCentimeter    = 0x00000001,
    ShowMeasureUnit       = 0x00000002,
    UseGlobalUnit         = 0x00000004,
    UseGuideOffset        = 0x00000008,
    FillMarginSymbol      = 0x00000010
  }

  public enum MeasureType
  {
    Single                = 0x000,
    MultiAuto             = 0x001,
    MultiNPoints          = 0x002,
    Height1               = 0x003,
    Height2               = 0x004,
    CumulativeAuto        = 0x005,
    CumulativeNPoints     = 0x006,
    Angle                 = 0x007,
    // Names of the beams and beam tools (FenviVan).
    Length = Single, Elevation = Height1
  }

  public enum TextBehavior {
    Top, Bottom, Middle }

}
