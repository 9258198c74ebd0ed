using System.Drawing.Design;

using Brivelin.CyGUI.Controls.Design;

namespace Brivelin.CyGUI.Drawing
{
    #region Enumerations

    /// <summary>
    /// Kind of brush used to fill an area; Empty means no fill is drawn.
    /// </summary>
    public enum FillStyle { Empty, Solid, Texture, Hatch, LinearGradient, PathGradient, CustomHatch,
        None = Empty, Color_Fill = Solid, Hatched = Hatch, ImageLocal = Texture, SolidVeneer = Solid,
        // Names of the constructional parts (walls, openings, ceilings, building tools).
        FillSolid = Solid, FillGradient = LinearGradient, HatchPattern = Hatch,
        // Name of the opening constructions.
        BDiagonal = Hatch,
        // Names of the roof elements (026 MelvaTix)
        Hollow = Empty, NoFill = Empty, eNone = Empty
}

    #endregion
}
