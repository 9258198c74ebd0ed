namespace Brivelin.CyMath.Collections {
  
  // Interface for an enumerator of Rect2 class objects.
  public interface IRect2Enumerator : System.Collections.IEnumerator {
    // Properties
    Brivelin.CyMath.Geo2D.Rect2 Current { get; }
    
    // Methods
    bool MoveNext();
    /// <summary>
    /// Moves back to before the first element; call MoveNext before reading Current.
    /// </summary>
    void Reset();
    
  } // End Of Interface
} // End Of Namespace
