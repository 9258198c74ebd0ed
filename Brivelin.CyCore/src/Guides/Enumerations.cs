using System;


using Brivelin.PrilaZo.IO;
using Brivelin.CyCore;

using Brivelin.PrilaZo;
using Brivelin.CyCore.Guides;


namespace Brivelin.CyCore.Guides
{
	/// <summary>
	/// Infinite lines extend without end; Range lines are bounded.
	/// </summary>
	public enum GuideLineExtensionType
	{
	  Infinite,
	  Range,
	  // The guide cursor's name for an endless line (its preview through the mouse point).
	  Dot = Infinite
	}

  /// <summary>
  /// How a guide line's direction is determined.
  /// </summary>
  public enum GuideLineType
  {
    Vertical,
    Horizontal,
    UserDefined,
    Perpendicular,
    Angular,
    Parallel,
    Central,
    ParallelDistance
  }

  /// <summary>
  /// Geometric shape of a guide.
  /// </summary>
  public enum GuideType
  {
    Line,
    Rectangle,
    Circle,
    Ellipse,
    Arc,
    PermanentLine = Line
  }

}
