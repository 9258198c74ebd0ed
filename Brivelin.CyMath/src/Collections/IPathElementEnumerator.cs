namespace Brivelin.CyMath.Collections {
  
  // Interface for an enumerator of PathElement class objects.
  public interface IPathElementEnumerator : System.Collections.IEnumerator {
    // Properties
    Brivelin.CyMath.Geo2D.PathElement Current { get; }
    
    // Methods
    bool MoveNext();
    /// <summary>
    /// Moves back to before the first element; call MoveNext before reading Current again.
    /// </summary>
    void Reset();
    
  } // End Of Interface
} // End Of Namespace
