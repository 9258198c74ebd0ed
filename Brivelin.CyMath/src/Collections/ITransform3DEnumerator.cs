namespace Brivelin.CyMath.Collections {
  
  // Interface for an enumerator of Transform3D class objects.
  public interface ITransform3DEnumerator : System.Collections.IEnumerator {
    // Properties
    Brivelin.CyMath.Transform3D Current { get; }
    
    // Methods
    bool MoveNext();
    /// <summary>
    /// Moves back to before the first element; call MoveNext before reading Current.
    /// </summary>
    void Reset();
    
  } // End Of Interface
} // End Of Namespace
