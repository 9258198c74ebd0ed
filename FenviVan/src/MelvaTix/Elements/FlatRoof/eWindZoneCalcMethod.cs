/*
 * Declares the wind zone calculation methods, numbered from 1.
 */
namespace FenviVan.MelvaTix.Elements.FlatRoof
{
    #region "enums"

    public enum eWindZoneCalcMethod
    {
        eDIN1055 = 1,
        eRuscheweyhSolar = 2
    }

    #endregion
}
