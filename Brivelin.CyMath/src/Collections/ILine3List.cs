namespace Brivelin.CyMath.Collections {
  
  // Interface for a list of Line3 objects.
  public interface ILine3List : ILine3Collection {
    // Properties
    bool IsFixedSize { get; }
    bool IsReadOnly { get; }
    /// <summary>
    /// The index is zero-based; the setter replaces the element in place.
    /// </summary>
    Brivelin.CyMath.Geo3D.Line3 this[int index] { get; set; }
    
    // Methods
    int Add(Brivelin.CyMath.Geo3D.Line3 value);
    void Clear();
    bool Contains(Brivelin.CyMath.Geo3D.Line3 value);
    int IndexOf(Brivelin.CyMath.Geo3D.Line3 value);
    void Insert(int index, Brivelin.CyMath.Geo3D.Line3 value);
    void Remove(Brivelin.CyMath.Geo3D.Line3 value);
    void RemoveAt(int index);
  } // End Of Interface
} // End Of Namespace
