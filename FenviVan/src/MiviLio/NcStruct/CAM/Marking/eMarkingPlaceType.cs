/*
 * Names where marking is placed; eNull is zero and so the enum's default.
 */
namespace FenviVan.MiviLio.NcStruct.CAM.Marking
{
    public enum eMarkingPlaceType
    {
        eNull,
        ePurlinOnTiepiece
    }
}
