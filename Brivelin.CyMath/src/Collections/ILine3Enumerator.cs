namespace Brivelin.CyMath.Collections {
  
  // Interface for an enumerator of Line3 class objects.
  public interface ILine3Enumerator : System.Collections.IEnumerator {
    // Properties
    Brivelin.CyMath.Geo3D.Line3 Current { get; }
    
    // Methods
    bool MoveNext();
    /// <summary>
    /// Moves back to before the first element; call MoveNext before reading Current.
    /// </summary>
    void Reset();
    
  } // End Of Interface
} // End Of Namespace
