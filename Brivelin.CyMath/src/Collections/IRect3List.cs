namespace Brivelin.CyMath.Collections {
  
  // Interface for a list of Rect3 objects.
  public interface IRect3List : IRect3Collection {
    // Properties
    bool IsFixedSize { get; }
    bool IsReadOnly { get; }
    /// <summary>
    /// The index is zero-based; the setter replaces the element in place.
    /// </summary>
    Brivelin.CyMath.Geo3D.Rect3 this[int index] { get; set; }
    
    // Methods
    int Add(Brivelin.CyMath.Geo3D.Rect3 value);
    void Clear();
    bool Contains(Brivelin.CyMath.Geo3D.Rect3 value);
    int IndexOf(Brivelin.CyMath.Geo3D.Rect3 value);
    void Insert(int index, Brivelin.CyMath.Geo3D.Rect3 value);
    void Remove(Brivelin.CyMath.Geo3D.Rect3 value);
    void RemoveAt(int index);
  } // End Of Interface
} // End Of Namespace
