using System;

namespace FenviVan.MelvaTix.Tools
{
    #region "tools"

    #region "enums"
    public enum eRennotraNumericValueType
    {
        Nothing,
        Angle,
        Length
    }

    /// <summary>
    /// Bits from 1 to 8192 fit into an int and can be OR-ed together.
    /// </summary>
    [Flags]
    public enum CursorMulti3DFlags
    {
        surfaceUnderCursor = 1,
        beam = 2,
        crosswire = 4,
        polygon = 8,
        rect = 16,
        beamWireframe = 32,
        beamArrowOnEnd = 64,
        edgeUnderCursor = 128,
        edgeAndParaEdge = 256,
        edgeAndPlumbEdge = 512,
        beamTwoPoints = 1024,
        noRubberBand = 2048,
        roofUnderCursor = 4096,
        crossWireBox = 8192,
        // Names of the roof elements (026 MelvaTix)
        none = 0, guideLine = 16384,
        // No part of the cursor drawn (the beam tools' reset).
        None = 0
    }
    #endregion

    #endregion
}
