/*
 * Shared drawing helpers: lighten a color, compute the bounds of points, and copy chosen line and
 * fill settings between property pairs. Priority limits, flag combinations, a process-wide text
 * variable list and a highlight color sit alongside.
 */
using System.Drawing;

namespace Brivelin.CyGUI.Drawing
{
  /// <summary>
  /// This class provides miscellaneous methodes and definitions
  /// for drawing operations.
  /// </summary>
  public sealed class DrawUtil
  {
    /// <summary>
    /// The private constructor prevents instances; every member is static.
    /// </summary>
    private DrawUtil()
    {
    }

    /// <summary>
    /// Returns a pale color from a given intense color.
    /// </summary>
    /// <param name="intenseColor">An intense color.</param>
    /// <returns>A pale color.</returns>
    public static Color PaleColorFrom(Color intenseColor)
    {
      int argb = intenseColor.ToArgb();
      // ToArgb packs AARRGGBB, so the byte named red holds blue and the one named blue holds red.
      // All three get the same formula and are repacked in the same places, so the result is
      // unaffected.
      byte red = (byte)argb;
      byte green = (byte)(argb >> 8);
      byte blue = (byte)(argb >> 16);
      byte alpha = (byte)(argb >> 24);

      // Moves each color channel two thirds of the way toward 255 with integer division, keeping
      // alpha. Examples: 0 becomes 0 + 510/3 = 170, 90 becomes 90 + 110 = 200, and 255 stays 255.
      red = (byte)(red + 2*(255-red)/3);
      green = (byte)(green + 2*(255-green)/3);
      blue = (byte)(blue + 2*(255-blue)/3);
      argb = (int)red | (int)green << 8 | (int)blue <<16 | (int)alpha <<24;

      return Color.FromArgb(argb);
    }

    /// <summary>
    /// Computes the boundary rectangle of a set of points in the plane.
    /// </summary>
    public static Rectangle ComputeBounds(Point[] points)
    {
      // Start from the extreme ints so the first point sets all four bounds. With an empty array
      // the loop never runs and these starting values are used as they are.
      int minx = int.MaxValue,miny = int.MaxValue;
      int maxx = int.MinValue, maxy = int.MinValue;

      foreach(Point pt in points)
      {
        if (pt.X < minx)
          minx = pt.X;
        if (pt.X > maxx)
          maxx = pt.X;

        if (pt.Y < miny)
          miny = pt.Y;
        if (pt.Y > maxy)
          maxy = pt.Y;
      }

      // Width and height are max minus min, so one point gives a zero-size rectangle. Example:
      // (2,5) and (7,1) give x 2, y 1, width 5, height 4.
      return new Rectangle(minx,miny,maxx-minx,maxy-miny);
    }

    /// <summary>
    /// Priorities run from 0 to 20, starting at 10.
    /// </summary>
    public const int MinDrawingPriority = 0;
    public const int InitialDrawingPriority  = 10;
    public const int MaxDrawingPriority = 20;

    public static TextVariableList GlobalTextVariables
    {
      get { return globalTextVariables; }
    }

    /// <summary>
    /// One list per process, shared by every caller of GlobalTextVariables.
    /// </summary>
    private static readonly TextVariableList globalTextVariables =
      new TextVariableList();

    /// <summary>
    /// Applies any combination of drawing properties from one pair of
    /// line and fill properties to another pair. It does not affect the
    /// stroke drawing properties
    /// </summary>
    public static void ApplyDrawingProps(
      ApplyDrawingPropsFlags flags,
      LineProperties srcLineProps, FillProperties srcFillProps,
      LineProperties dstLineProps, FillProperties dstFillProps)
    {
      // Skipped when either side is null or both are the same instance; each flag copies its
      // setting independently.
      if (srcLineProps != null && dstLineProps != null &&
        !System.Object.ReferenceEquals(srcLineProps, dstLineProps))
      {
        if ((flags & ApplyDrawingPropsFlags.ApplyLineColor) ==
          ApplyDrawingPropsFlags.ApplyLineColor)
        {
          dstLineProps.LineColor = srcLineProps.LineColor;
        }
        if ((flags & ApplyDrawingPropsFlags.ApplyLineWidth) ==
          ApplyDrawingPropsFlags.ApplyLineWidth)
        {
          dstLineProps.Width = srcLineProps.Width;
        }
        if ((flags & ApplyDrawingPropsFlags.ApplyLinePenStyle) ==
          ApplyDrawingPropsFlags.ApplyLinePenStyle)
        {
          dstLineProps.PenStyle = srcLineProps.PenStyle;
        }
        if ((flags & ApplyDrawingPropsFlags.ApplyLineOther) ==
          ApplyDrawingPropsFlags.ApplyLineOther)
        {
          dstLineProps.LineStyle = srcLineProps.LineStyle;
          // A null source fill disposes and clears the destination's. Otherwise the source is
          // cloned when the destination has none, or copied into the existing object so the
          // destination keeps its own instance.
          if (srcLineProps.FillProperties == null)
          {
            if (dstLineProps.FillProperties != null)
            {
              dstLineProps.FillProperties.Dispose();
              dstLineProps.FillProperties = null;
            }
          }
          else
          {
            if (dstLineProps.FillProperties == null)
              dstLineProps.FillProperties =
                (FillProperties)srcLineProps.FillProperties.Clone();
            else
              dstLineProps.FillProperties.CopyValuesFrom(
                srcLineProps.FillProperties);
          }
        }
      }
      // Runs independently of the line section, so either may apply alone.
      if (srcFillProps != null && dstFillProps != null &&
        !System.Object.ReferenceEquals(srcFillProps, dstFillProps))
      {
        if ((flags & ApplyDrawingPropsFlags.ApplyFillColor) ==
          ApplyDrawingPropsFlags.ApplyFillColor)
        {
          dstFillProps.FillColor = srcFillProps.FillColor;
        }
        if ((flags & ApplyDrawingPropsFlags.ApplyFillBackColor) ==
          ApplyDrawingPropsFlags.ApplyFillBackColor)
        {
          dstFillProps.BackColor = srcFillProps.BackColor;
        }
        if ((flags & ApplyDrawingPropsFlags.ApplyFillStyle) ==
          ApplyDrawingPropsFlags.ApplyFillStyle)
        {
          dstFillProps.FillStyle = srcFillProps.FillStyle;
        }
        if ((flags & ApplyDrawingPropsFlags.ApplyFillOther) ==
          ApplyDrawingPropsFlags.ApplyFillOther)
        {
          dstFillProps.HatchStyle = srcFillProps.HatchStyle;
          dstFillProps.StoreImagePath = srcFillProps.StoreImagePath;
          dstFillProps.ImagePath = srcFillProps.ImagePath;
          // The condition reduces to: the source image is null, or it isn't the destination's
          // instance. So the destination image is disposed unless both share one image. A non-null
          // source is then cloned either way, so the two never end up sharing it.
          if (srcFillProps.Image == null || (srcFillProps.Image != null &&
            !System.Object.ReferenceEquals(dstFillProps.Image, srcFillProps.Image)))
          {
            dstFillProps.DisposeImage();
          }
          if (srcFillProps.Image != null)
          {
            dstFillProps.Image = (Image)srcFillProps.Image.Clone();
          }
          // The transform is cloned, so later changes to one side's matrix don't reach the other.
          if (srcFillProps.Transform == null)
            dstFillProps.Transform = null;
          else
            dstFillProps.Transform = srcFillProps.Transform.Clone();
          dstFillProps.WrapMode = srcFillProps.WrapMode;
          dstFillProps.LinearGradientMode = srcFillProps.LinearGradientMode;
        }
      }
    }

    public const ApplyDrawingPropsFlags ApplyAllLineProps =
      ApplyDrawingPropsFlags.ApplyLineColor |
      ApplyDrawingPropsFlags.ApplyLineWidth |
      ApplyDrawingPropsFlags.ApplyLinePenStyle |
      ApplyDrawingPropsFlags.ApplyLineOther;

    public const ApplyDrawingPropsFlags ApplyAllFillProps =
      ApplyDrawingPropsFlags.ApplyFillColor |
      ApplyDrawingPropsFlags.ApplyFillBackColor |
      ApplyDrawingPropsFlags.ApplyFillStyle |
      ApplyDrawingPropsFlags.ApplyFillOther;

    /// <summary>
    /// Equals ApplyAllLineProps combined with ApplyAllFillProps.
    /// </summary>
    public const ApplyDrawingPropsFlags ApplyAllProps =
      ApplyDrawingPropsFlags.ApplyLineColor |
      ApplyDrawingPropsFlags.ApplyLineWidth |
      ApplyDrawingPropsFlags.ApplyLinePenStyle |
      ApplyDrawingPropsFlags.ApplyLineOther |
      ApplyDrawingPropsFlags.ApplyFillColor |
      ApplyDrawingPropsFlags.ApplyFillBackColor |
      ApplyDrawingPropsFlags.ApplyFillStyle |
      ApplyDrawingPropsFlags.ApplyFillOther;


    /// <summary>
    /// A standard color for highlighting GUI controls and drawing objects.
    /// </summary>
    public static readonly Color HighlightColor = Color.Green;
  }
}
