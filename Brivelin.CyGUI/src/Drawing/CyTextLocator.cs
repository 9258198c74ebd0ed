using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Drawing
{
    #region Data types

    /// <summary>
    /// Distinguishes between proposed horizontal alignment values
    /// </summary>
    public enum HAlignment { Left, Center, Right,
        Centered = Center, hCenter = Center, hRight = Right, Simple = Right,
        left = Left, center = Center, right = Right }

    /// <summary>
    /// Distinguishes between proposed vertical alignment values (a text label's frame moves down
    /// by the text height for vBase, so that it stands where a Top text hangs below its point)
    /// </summary>
    public enum VAlignment { Top, Center, Bottom,
        Middle = Center, Centered = Center, vCenter = Center, Simple = Bottom, Baseline = Bottom, vBase = Top,
        top = Top, middle = Center, bottom = Bottom }

    #endregion
}
