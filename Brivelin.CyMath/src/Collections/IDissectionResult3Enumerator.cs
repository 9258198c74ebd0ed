namespace Brivelin.CyMath.Collections {
  
  // Interface for an enumerator of DissectionResult3 class objects.
  public interface IDissectionResult3Enumerator : System.Collections.IEnumerator {
    // Properties
    Brivelin.CyMath.Geo3D.DissectionResult3 Current { get; }
    
    // Methods
    bool MoveNext();
    /// <summary>
    /// Moves back to before the first element; call MoveNext before reading Current again.
    /// </summary>
    void Reset();
    
  } // End Of Interface
} // End Of Namespace
