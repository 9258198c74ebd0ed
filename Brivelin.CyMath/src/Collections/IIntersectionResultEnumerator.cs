namespace Brivelin.CyMath.Collections {
  
  // Interface for an enumerator of IntersectionResult class objects.
  public interface IIntersectionResultEnumerator : System.Collections.IEnumerator {
    // Properties
    Brivelin.CyMath.IntersectionResult Current { get; }
    
    // Methods
    bool MoveNext();
    /// <summary>
    /// Moves back to before the first element; call MoveNext before reading Current again.
    /// </summary>
    void Reset();
    
  } // End Of Interface
} // End Of Namespace
