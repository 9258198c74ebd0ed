namespace Brivelin.CyMath.Collections {
  
  // Interface for an enumerator of Poly3Ex class objects.
  public interface IPoly3ExEnumerator : System.Collections.IEnumerator {
    // Properties
    Brivelin.CyMath.Geo3D.Poly3Ex Current { get; }
    
    // Methods
    bool MoveNext();
    /// <summary>
    /// Moves back to before the first element; call MoveNext before reading Current.
    /// </summary>
    void Reset();
    
  } // End Of Interface
} // End Of Namespace
