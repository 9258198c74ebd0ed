/*
 * Names where drilling is placed; numbering starts at 1, so the default zero matches no member.
 */
namespace FenviVan.MiviLio.NcStruct.CAM.Drilling
{
    public enum eDrillingPlaceType
    {
        efree = 1,
        eTiePieceWithPurlin
    }
}
