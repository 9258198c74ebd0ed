namespace Brivelin.CyGUI.Drawing
{
    #region Enumerations

    /// <summary>
    /// Empty means no line is drawn; PenStyle sets the dash pattern.
    /// </summary>
    public enum LineStyle { Empty, Solid, Filled, None = Empty, Thin = Solid, NormalLine = Solid,
        // Names of the roof elements (026 MelvaTix)
        Hidden = Solid, ePicCad = Solid }

    public enum PenStyle { Solid, Dash, Dot, DashDot, DashDotDot,
        // Names of the roof elements (026 MelvaTix)
        Dashed = Dash, None = Solid, eDash = Dash, eSolid = Solid,
        // Names of the RoofConsEx plug-in (007 DortaRo)
        DotLine = Dot }

    #endregion
}
