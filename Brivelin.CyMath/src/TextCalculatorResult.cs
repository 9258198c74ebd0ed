namespace Brivelin.CyMath {
  ///<summary>The result of a calculating by a TextCalculator.</summary>
  public enum TextCalculatorResult {
    /// <summary>
    /// Returned when the calculation succeeds.
    /// </summary>
    Ok,
    /// <summary>
    /// Returned for any failure that has no more specific value.
    /// </summary>
    UnknownError,
  } // End Of Enum
} // End Of Namespace
