/*
 * Describes a named group of drawing entities as a COM dual interface that managed code reaches
 * through a runtime callable wrapper. The members marked new redeclare object-level operations,
 * such as handle and ID reads, extended data, deletion and extension dictionary access. Item,
 * Count and GetEnumerator then give indexed and enumerated access to the contained entities, and
 * AppendItems, RemoveItems, Update and a set of setters act on the group as a whole. Most
 * appearance properties declare only a setter, so values can be assigned but not read back through
 * this interface. Every member is InternalCall, so each call goes straight to the COM object.
 */
namespace TeighaX {
  
  /// <summary>
  /// The vtable of a ComImport interface follows only the members declared in it, not inherited
  /// ones, so the order of declarations here fixes the slot each early-bound call uses. Inserting,
  /// removing or reordering a member shifts every later slot and sends calls to the wrong function.
  /// </summary>
  [System.Runtime.InteropServices.TypeLibType(
    (short)(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual))]
  [System.Runtime.InteropServices.Guid("5AF2F067-C79B-4C61-B0EF-950C44990DAA")]
  [System.Runtime.InteropServices.ComImport]
  [System.Reflection.DefaultMember("Item")]
  public interface IAcadGroup : IAcadObject, System.Collections.IEnumerable {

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
    /// AppName goes in as a BSTR, and the two outputs come back as VARIANTs because
    /// UnmanagedType.Struct on object means VARIANT. An empty VARIANT from the COM side arrives as
    /// null, so callers should check both outputs before casting them.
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
    /// Both arguments are marshaled as VARIANTs, so a managed array passed here travels as a
    /// SAFEARRAY inside the variant. The element types and the way the two arguments must
    /// correspond are checked by the COM side, not by this declaration.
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

    /// <summary>
    /// Application and Document are marshaled as IDispatch and typed object, so callers must cast
    /// them to a known interface or bind late to use them.
    /// </summary>
    [System.Runtime.InteropServices.DispId(1030)]
    new object Application {
      [System.Runtime.InteropServices.DispId(1030)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
      get;
    }

    /// <summary>
    /// FHidden only hides Database from type-library browsers; code can still call it. The returned
    /// interface pointer is wrapped as an IAcadDatabase, and a failure HRESULT surfaces as a
    /// managed exception because PreserveSig is not set.
    /// </summary>
    [System.Runtime.InteropServices.DispId(1031)]
    new IAcadDatabase Database {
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

    /// <summary>
    /// The dictionary comes back as an interface wrapper. Whether the call creates a dictionary
    /// when HasExtensionDictionary is false is decided by the COM side.
    /// </summary>
    [System.Runtime.InteropServices.DispId(1033)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    new IAcadDictionary GetExtensionDictionary();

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
    /// DispId 0 together with DefaultMember("Item") makes Item the default member, so late-bound
    /// indexing in scripting clients calls it. Index crosses as a VARIANT, so a number or a string
    /// both marshal, and which forms are accepted is decided by the COM side.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    new IAcadEntity Item([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);

    /// <summary>
    /// DispId -4 marks the member that returns IEnumVARIANT. EnumeratorToEnumVariantMarshaler wraps
    /// that enumerator as an IEnumerator, so foreach over a group works. FRestricted and FHidden
    /// keep the member out of macro languages and browsers.
    /// </summary>
    [System.Runtime.InteropServices.DispId(-4)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.TypeLibFunc((short)(
                                                System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted | System.Runtime.InteropServices.TypeLibFuncFlags.FHidden))]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
    System.Collections.IEnumerator GetEnumerator();

    [System.Runtime.InteropServices.DispId(1)]
    new int Count {
      [System.Runtime.InteropServices.DispId(1)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }

    /// <summary>
    /// Only a setter is declared, so managed code can apply a color object to the group but cannot
    /// read one back through this interface. The value crosses as an IAcadAcCmColor interface
    /// pointer.
    /// </summary>
    [System.Runtime.InteropServices.DispId(15)]
    new IAcadAcCmColor TrueColor {
      [System.Runtime.InteropServices.DispId(15)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      set;
    }

    /// <summary>
    /// Layer, Linetype, PlotStyleName and Material are write-only here. Each string is converted to
    /// a BSTR for the duration of the call.
    /// </summary>
    [System.Runtime.InteropServices.DispId(3)]
    new string Layer {
      [System.Runtime.InteropServices.DispId(3)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      set;
    }

    [System.Runtime.InteropServices.DispId(4)]
    new string Linetype {
      [System.Runtime.InteropServices.DispId(4)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// ComAliasName only records the typedef name from the type library; the value still crosses as
    /// a plain double.
    /// </summary>
    [System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
    [System.Runtime.InteropServices.DispId(5)]
    new double LinetypeScale {
      [System.Runtime.InteropServices.DispId(5)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
      set;
    }

    /// <summary>
    /// Visible is set-only through this interface, and the bool is marshaled as VARIANT_BOOL.
    /// </summary>
    [System.Runtime.InteropServices.DispId(6)]
    new bool Visible {
      [System.Runtime.InteropServices.DispId(6)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [param: System.Runtime.InteropServices.In]
      set;
    }

    /// <summary>
    /// The flag is passed by value as an input only, and the method returns nothing to the caller.
    /// </summary>
    [System.Runtime.InteropServices.DispId(7)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    void Highlight(
      [System.Runtime.InteropServices.In] bool HighlightFlag);

    [System.Runtime.InteropServices.DispId(8)]
    new string PlotStyleName {
      [System.Runtime.InteropServices.DispId(8)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// An enum aliased to AcLineWeight; only values defined by that enum are meaningful to the
    /// engine.
    /// </summary>
    [System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
    [System.Runtime.InteropServices.DispId(9)]
    new AcLineWeight Lineweight {
      [System.Runtime.InteropServices.DispId(9)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
      set;
    }

    /// <summary>
    /// Name is the only property in this interface with both a getter and a setter. The two
    /// accessors share DispId 10, as a COM property get and put pair does.
    /// </summary>
    [System.Runtime.InteropServices.DispId(10)]
    string Name {
      [System.Runtime.InteropServices.DispId(10)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
      [System.Runtime.InteropServices.DispId(10)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// Objects is a single VARIANT, so a managed array of entity wrappers crosses as a SAFEARRAY
    /// inside it. Which element types and which empty or duplicate entries are accepted is decided
    /// by the COM side.
    /// </summary>
    [System.Runtime.InteropServices.DispId(11)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    new void AppendItems([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Objects);

    /// <summary>
    /// RemoveItems mirrors AppendItems: it takes one VARIANT argument, and any rejection by the COM
    /// side comes back as an exception from the failure HRESULT.
    /// </summary>
    [System.Runtime.InteropServices.DispId(12)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    new void RemoveItems([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Objects);

    [System.Runtime.InteropServices.DispId(14)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    new void Update();

    [System.Runtime.InteropServices.DispId(16)]
    new string Material {
      [System.Runtime.InteropServices.DispId(16)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// The lowercase color property is hidden in the type library and typed through the AcColor
    /// alias. Like TrueColor, it can only be assigned through this interface.
    /// </summary>
    [System.Runtime.InteropServices.ComAliasName("TeighaX.AcColor")]
    [System.Runtime.InteropServices.DispId(2)]
    new AcColor color {
      [System.Runtime.InteropServices.DispId(2)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.TypeLibFunc((short)(
                                                  System.Runtime.InteropServices.TypeLibFuncFlags.FHidden))]
      [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("TeighaX.AcColor")]
      set;
    }
  }
}
