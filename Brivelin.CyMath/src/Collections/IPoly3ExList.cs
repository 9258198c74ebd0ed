namespace Brivelin.CyMath.Collections {
  
  // Interface for a list of Poly3Ex objects.
  public interface IPoly3ExList : IPoly3ExCollection {
    // Properties
    bool IsFixedSize { get; }
    bool IsReadOnly { get; }
    /// <summary>
    /// The index is zero-based; the setter replaces the element in place.
    /// </summary>
    Brivelin.CyMath.Geo3D.Poly3Ex this[int index] { get; set; }
    
    // Methods
    int Add(Brivelin.CyMath.Geo3D.Poly3Ex value);
    void Clear();
    bool Contains(Brivelin.CyMath.Geo3D.Poly3Ex value);
    int IndexOf(Brivelin.CyMath.Geo3D.Poly3Ex value);
    void Insert(int index, Brivelin.CyMath.Geo3D.Poly3Ex value);
    void Remove(Brivelin.CyMath.Geo3D.Poly3Ex value);
    void RemoveAt(int index);
  } // End Of Interface
} // End Of Namespace
