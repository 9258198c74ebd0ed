/*
 * Kinds of measured quantity. Length is 0, Area 1, Volume 2.
 */
namespace Brivelin.PlugIns.Quantities
{
    public enum QuantitiesType
    {
        Length = 0,
        Area,
        Volume
    }
}
