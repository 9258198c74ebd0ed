namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// Precision of fractional (inch) values; each value is the denominator of the smallest fraction shown.
    /// </summary>
    public enum FractionalPrecision
    {
        Half = 2,
        Quarter = 4,
        Eighth = 8,
        Sixteenth = 16,
        ThirtySecond = 32,
        SixtyFourth = 64
    }
}
