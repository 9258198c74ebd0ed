namespace Brivelin.CyMath.Collections {
  
  // Interface for an enumerator of Poly2 class objects.
  public interface IPoly2Enumerator : System.Collections.IEnumerator {
    // Properties
    Brivelin.CyMath.Geo2D.Poly2 Current { get; }
    
    // Methods
    bool MoveNext();
    /// <summary>
    /// Moves back to before the first element; call MoveNext before reading Current.
    /// </summary>
    void Reset();
    
  } // End Of Interface
} // End Of Namespace
