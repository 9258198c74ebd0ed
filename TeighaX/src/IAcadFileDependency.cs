/*
 * Exposes one file dependency of a drawing to managed code as a read-only COM dual interface. Each
 * property declares only a getter, and the runtime forwards each get to the underlying COM object
 * instead of running any managed body. String properties arrive as BSTRs that the interop
 * marshaler turns into managed strings, and flags and counts come back as plain bool and int
 * values. No state is kept on the managed side, so each read reports whatever the COM object holds
 * at the moment of the call.
 */
namespace TeighaX {
  
  /// <summary>
  /// FDual lets clients bind either early, through the vtable in the order the members are declared
  /// here, or late, through IDispatch using the DispId numbers. The Guid and every DispId must
  /// match the COM server's type library, or casts and calls fail at run time.
  /// </summary>
  [System.Runtime.InteropServices.TypeLibType(
    (short)(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual))]
  [System.Runtime.InteropServices.Guid("AB7F29F6-3436-434F-8F92-9D3C1ED2D3DF")]
  [System.Runtime.InteropServices.ComImport]
  public interface IAcadFileDependency {
    //
    // Properties
    //

    [System.Runtime.InteropServices.DispId(1)]
    string FullFileName {
      // The DispId is placed on both the property and its accessor, so the same dispatch number
      // applies however the getter is reached.
      [System.Runtime.InteropServices.DispId(1)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
    }

    [System.Runtime.InteropServices.DispId(2)]
    string FileName {
      [System.Runtime.InteropServices.DispId(2)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
    }

    [System.Runtime.InteropServices.DispId(3)]
    string FoundPath {
      [System.Runtime.InteropServices.DispId(3)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
    }

    [System.Runtime.InteropServices.DispId(4)]
    string FingerprintGuid {
      [System.Runtime.InteropServices.DispId(4)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
    }

    [System.Runtime.InteropServices.DispId(5)]
    string VersionGuid {
      [System.Runtime.InteropServices.DispId(5)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
    }

    [System.Runtime.InteropServices.DispId(6)]
    string Feature {
      [System.Runtime.InteropServices.DispId(6)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
    }

    /// <summary>
    /// In a COM interface, bool is marshaled by default as VARIANT_BOOL, so the flag properties
    /// need no MarshalAs attribute.
    /// </summary>
    [System.Runtime.InteropServices.DispId(7)]
    bool IsModified {
      [System.Runtime.InteropServices.DispId(7)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }

    [System.Runtime.InteropServices.DispId(8)]
    bool AffectsGraphics {
      [System.Runtime.InteropServices.DispId(8)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }

    [System.Runtime.InteropServices.DispId(9)]
    int Index {
      [System.Runtime.InteropServices.DispId(9)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }

    /// <summary>
    /// The DispIds jump from 9 to 16 here. Late-bound callers look members up by these numbers, so
    /// each one must stay as the server declares it and must not be renumbered to close the gap.
    /// </summary>
    [System.Runtime.InteropServices.DispId(16)]
    int TimeStamp {
      [System.Runtime.InteropServices.DispId(16)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }

    [System.Runtime.InteropServices.DispId(17)]
    int FileSize {
      [System.Runtime.InteropServices.DispId(17)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }

    [System.Runtime.InteropServices.DispId(18)]
    int ReferenceCount {
      [System.Runtime.InteropServices.DispId(18)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }
  }
}
