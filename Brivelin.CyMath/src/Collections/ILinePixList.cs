namespace Brivelin.CyMath.Collections {
  
  // Interface for a list of LinePix objects.
  public interface ILinePixList : ILinePixCollection {
    // Properties
    bool IsFixedSize { get; }
    bool IsReadOnly { get; }
    /// <summary>
    /// The index is zero-based; the setter replaces the element in place.
    /// </summary>
    Brivelin.CyMath.Geo2D.LinePix this[int index] { get; set; }

    // Methods
    int Add(Brivelin.CyMath.Geo2D.LinePix value);
    void Clear();
    bool Contains(Brivelin.CyMath.Geo2D.LinePix value);
    int IndexOf(Brivelin.CyMath.Geo2D.LinePix value);
    void Insert(int index, Brivelin.CyMath.Geo2D.LinePix value);
    void Remove(Brivelin.CyMath.Geo2D.LinePix value);
    void RemoveAt(int index);
  } // End Of Interface
} // End Of Namespace
