using System;

namespace FenviVan.MelvaTix.Elements.Common
{
    #region "enums"

    /// <summary>
    /// Marks which aspects of a component were set by hand; the values are single bits so several
    /// can be set at once.
    /// </summary>
    [Flags]
    public enum ComponentManuelFlags
    {
        geometrical = 1,
        material = 2,
        rotated = 4,
        transformed = 8,
        copied = 16,
        removed_CNC = 32,
        roofAutoPlaced = 64,
        // Name of the start wizard (039): nothing set by hand
        Default = 0,
        // Names of the roof elements (026 MelvaTix)
        none = 0,
        // A beam of an area placed or changed by hand.
        MANUEL_BEAM = geometrical,
        // Names of the RoofConsEx plug-in (007 DortaRo): the axis or the whole bar set by hand, a text, a bar cut by hand by a trim cut (its geometry then kept as cut, not rebuilt from its roof), beams of an area arranged or changed by hand, a part taken out; any hand edit of a part.
        MANUEL_AXIS = geometrical, MANUEL_ENTIR = transformed, MANUEL_TEXT = 128, manuel_vertical = geometrical, MANUAL_BEAM_ARRANGE = geometrical, MANUAL_ELEMENT_OVERRIDE = transformed, RemoveThisOne = removed_CNC, Invisible = removed_CNC, PART = geometrical | material | rotated | transformed
    }

    public enum eWallOrientation
    {
        left = 0,
        middle,
        right
    }

    #endregion
}
