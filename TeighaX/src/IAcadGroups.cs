/*
 * Exposes the collection of groups belonging to a drawing as a COM dual interface. The members
 * marked new redeclare the object-level operations so that they occupy this interface's vtable in
 * order. Item, Count and GetEnumerator provide indexed and enumerated access that yields
 * IAcadGroup wrappers, and Add takes a name and returns a group. Every call is forwarded by the
 * runtime to the COM object, so the collection's contents and its rules about names live on that
 * side.
 */
namespace TeighaX {
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// Casting a runtime callable wrapper to IAcadGroups issues QueryInterface for this Guid, and the
  /// cast throws InvalidCastException if the COM object does not support the interface.
  /// </summary>
  [System.Runtime.InteropServices.TypeLibType(
    (short)(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual))]
  [System.Runtime.InteropServices.Guid("973585F9-D300-4BA7-9D0F-6EE59533A0DC")]
  [System.Runtime.InteropServices.ComImport]
  [System.Reflection.DefaultMember("Item")]
  public interface IAcadGroups : IAcadObject, System.Collections.IEnumerable {

    [System.Runtime.InteropServices.DispId(1024)]
    new string Handle {
      [System.Runtime.InteropServices.DispId(1024)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
    }

    [System.Runtime.InteropServices.DispId(1025)]
    new string ObjectName {
      [System.Runtime.InteropServices.DispId(1025)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
    }

    /// <summary>
    /// The outputs are VARIANTs, and each one arrives as null if the COM side leaves it empty.
    /// </summary>
    [System.Runtime.InteropServices.DispId(1026)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    new void GetXData(
      [System.Runtime.InteropServices.In, 
       System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName, 
      [System.Runtime.InteropServices.Out, 
       System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataType, 
      [System.Runtime.InteropServices.Out, 
       System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataValue);

    /// <summary>
    /// Passing null for either argument sends an empty VARIANT, and how the COM side treats that is
    /// not fixed by this declaration.
    /// </summary>
    [System.Runtime.InteropServices.DispId(1027)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    new void SetXData(
      [System.Runtime.InteropServices.In, 
       System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataType, 
      [System.Runtime.InteropServices.In, 
       System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataValue);

    [System.Runtime.InteropServices.DispId(1028)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    new void Delete();

    [System.Runtime.InteropServices.DispId(1029)]
    new int ObjectID {
      [System.Runtime.InteropServices.DispId(1029)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }

    [System.Runtime.InteropServices.DispId(1030)]
    new object Application {
      [System.Runtime.InteropServices.DispId(1030)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
      get;
    }

    /// <summary>
    /// The namespace-qualified type here names the same IAcadDatabase as the bare name used in
    /// IAcadGroup, because both files sit in TeighaX.
    /// </summary>
    [System.Runtime.InteropServices.DispId(1031)]
    new TeighaX.IAcadDatabase Database {
      [System.Runtime.InteropServices.DispId(1031)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.TypeLibFunc((short)(
                                                  System.Runtime.InteropServices.TypeLibFuncFlags.FHidden))]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }

    [System.Runtime.InteropServices.DispId(1032)]
    new bool HasExtensionDictionary {
      [System.Runtime.InteropServices.DispId(1032)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }

    [System.Runtime.InteropServices.DispId(1033)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    new TeighaX.IAcadDictionary GetExtensionDictionary();

    [System.Runtime.InteropServices.DispId(1034)]
    new int OwnerID {
      [System.Runtime.InteropServices.DispId(1034)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }

    [System.Runtime.InteropServices.DispId(1035)]
    new object Document {
      [System.Runtime.InteropServices.DispId(1035)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
      get;
    }

    [System.Runtime.InteropServices.DispId(1141)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.TypeLibFunc((short)(
                                                System.Runtime.InteropServices.TypeLibFuncFlags.FHidden))]
    new void Erase();

    /// <summary>
    /// Item is the default member through DispId 0 and DefaultMember, and it returns the looked-up
    /// group as an IAcadGroup wrapper. Index is a VARIANT, so whether the COM side accepts a
    /// position, a name or both is decided there.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    new TeighaX.IAcadGroup Item([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);

    /// <summary>
    /// Count is read at call time from the COM object, so it reflects the groups present at that
    /// moment.
    /// </summary>
    [System.Runtime.InteropServices.DispId(1)]
    new int Count {
      [System.Runtime.InteropServices.DispId(1)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }

    /// <summary>
    /// The new modifier hides the IEnumerable.GetEnumerator signature in this interface. As a
    /// result, code holding an IAcadGroups reference binds to this declaration, with DispId -4 and
    /// the custom marshaler that turns the COM IEnumVARIANT into an IEnumerator for foreach.
    /// </summary>
    [System.Runtime.InteropServices.DispId(-4)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.TypeLibFunc((short)(
                                                System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted | System.Runtime.InteropServices.TypeLibFuncFlags.FHidden))]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
    new System.Collections.IEnumerator GetEnumerator();

    /// <summary>
    /// Add sends the name as a BSTR and returns the resulting group as an interface wrapper.
    /// Because PreserveSig is not set, any failure HRESULT from the COM side surfaces as a managed
    /// exception instead of a null return.
    /// </summary>
    [System.Runtime.InteropServices.DispId(2)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    TeighaX.IAcadGroup Add([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
  }
}
