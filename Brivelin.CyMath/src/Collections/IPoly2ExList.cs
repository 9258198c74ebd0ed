namespace Brivelin.CyMath.Collections {
  
  // Interface for a list of Poly2Ex objects.
  public interface IPoly2ExList : IPoly2ExCollection {
    // Properties
    bool IsFixedSize { get; }
    bool IsReadOnly { get; }
    /// <summary>
    /// The index is zero-based; the setter replaces the element in place.
    /// </summary>
    Brivelin.CyMath.Geo2D.Poly2Ex this[int index] { get; set; }
    
    // Methods
    int Add(Brivelin.CyMath.Geo2D.Poly2Ex value);
    void Clear();
    bool Contains(Brivelin.CyMath.Geo2D.Poly2Ex value);
    int IndexOf(Brivelin.CyMath.Geo2D.Poly2Ex value);
    void Insert(int index, Brivelin.CyMath.Geo2D.Poly2Ex value);
    void Remove(Brivelin.CyMath.Geo2D.Poly2Ex value);
    void RemoveAt(int index);
  } // End Of Interface
} // End Of Namespace
