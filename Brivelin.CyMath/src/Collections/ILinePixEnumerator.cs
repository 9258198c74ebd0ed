namespace Brivelin.CyMath.Collections {
  
  // Interface for an enumerator of LinePix class objects.
  public interface ILinePixEnumerator : System.Collections.IEnumerator {
    // Properties
    Brivelin.CyMath.Geo2D.LinePix Current { get; }
    
    // Methods
    bool MoveNext();
    /// <summary>
    /// Moves back to before the first element; call MoveNext before reading Current.
    /// </summary>
    void Reset();
    
  } // End Of Interface
} // End Of Namespace
