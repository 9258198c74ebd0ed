namespace Brivelin.CyGUI.Drawing
{
    #region Enumerations

    /// <summary>
    /// Empty means no line is drawn; PenStyle sets the dash pattern.
    /// </summary>
    public enum LineStyle { Empty, Solid, Filled, None = Empty, Thin = Solid, NormalLine = Solid }

    public enum PenStyle { Solid, Dash, Dot, DashDot, DashDotDot }

    #endregion
}
