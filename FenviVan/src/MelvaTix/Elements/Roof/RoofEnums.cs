/*
 * Declares roof enums. MergeGroupFlags are powers of two meant to be combined, for example
 * merged_3D | without_verge_cornice = 5, and eReplacementTypes gives None the value -1, outside
 * the kinds counted 0 to 2.
 */
using System;

namespace FenviVan.MelvaTix.Elements.Roof
{
    #region "enums"

    [Flags]
    public enum MergeGroupFlags
    {
        merged_3D = 1,
        building_extension = 2,
        without_verge_cornice = 4
    }

    public enum eChangeType
    {
        Overhang = 0,
        TileRowCount,
        FirstLathDist
    }

    #region "eDraggType"
    public enum eDraggType
    {
        rectangle = 0,
        trapezium,
        triangle
    }
    #endregion

    public enum eReplacementTypes
    {
        RoofWindow = 0,
        Rafter,
        TiePiece,
        // No replacement (the beams' check for a replacement of no kind).
        None = -1
    }

    #endregion
}
