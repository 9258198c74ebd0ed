/*
 * Declares the managed view of a COM dual interface for underlay entities, so .NET code can drive
 * a TeighaX COM object through a runtime-callable wrapper. No member has a body: each is an
 * InternalCall stub that the runtime routes either through the vtable slot set by its declaration
 * position or, when called late-bound, through IDispatch with its DispId. The object- and
 * entity-level members are restated first, then the underlay members with small DispIds follow.
 * Strings cross as BSTRs and most object-typed values as VARIANTs. Application, Document, Copy,
 * Mirror and Mirror3D return IDispatch pointers, and IntersectWith takes one. Warning 1591 is
 * silenced because the members carry no XML documentation.
 */
namespace TeighaX {
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System;

  #pragma warning disable 1591

  /// <summary>
  /// ComImport makes the runtime wrap an existing COM object instead of creating a managed
  /// implementation, and casting a wrapper to this interface issues a QueryInterface for the Guid
  /// below, so that Guid must match the one the server registers. FDual with FDispatchable allows
  /// both early-bound vtable calls and late-bound IDispatch calls. COM interop does not carry base
  /// interface slots into a derived ComImport interface, so the inherited members are redeclared
  /// here. Member order fixes vtable slots, so inserting, removing or reordering members sends
  /// early-bound calls to the wrong native method.
  /// </summary>
  [ComImport]
  [Guid("D076BB70-1090-4438-9922-3FD91BA4BB4A")]
  [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
  public interface IAcadUnderlay : IAcadEntity {
    /// <summary>
    /// Only a getter is declared, so assigning Handle does not compile; the returned BSTR is
    /// converted to a string by the marshaler.
    /// </summary>
    [DispId(1024)]
    string Handle { [DispId(1024)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}

    [DispId(1025)]
    string ObjectName { [DispId(1025)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}
    /// <summary>
    /// AppName goes in as a BSTR. The two out parameters are VARIANTs filled by the server and
    /// surfaced as object, so callers must cast according to what actually comes back.
    /// </summary>
    [DispId(1026)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct), Out] out object XDataType, [MarshalAs(UnmanagedType.Struct), Out] out object XDataValue);
    /// <summary>
    /// Takes a type and value pair like the one GetXData returns, each passed in as a VARIANT.
    /// </summary>
    [DispId(1027)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);
    /// <summary>
    /// Attribute order on a member does not matter to COM; only member order and DispId do.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1028)]
    void Delete();

    [DispId(1029)]
    int ObjectID { [DispId(1029)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
    /// <summary>
    /// The raw IDispatch is wrapped in object. Casting it to a typed interface makes the wrapper
    /// call QueryInterface, and the cast throws InvalidCastException if the server lacks that
    /// interface.
    /// </summary>
    [DispId(1030)]
    object Application { [DispId(1030)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get;}

    /// <summary>
    /// TypeLibFunc 0x40 is the FHidden flag: the member is hidden from type-library browsers but
    /// stays callable. Unlike Application and Document, it returns a typed interface pointer.
    /// </summary>
    [DispId(1031)]
    IAcadDatabase Database { [DispId(1031)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get;}

    [DispId(1032)]
    bool HasExtensionDictionary { [DispId(1032)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
    [DispId(1033)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IAcadDictionary GetExtensionDictionary();
    [DispId(1034)]
    int OwnerID { [DispId(1034)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
    [DispId(1035)]
    object Document { [DispId(1035)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get;}
    /// <summary>
    /// Also marked FHidden. Its DispId differs from Delete's, so the two are separate entry points
    /// on the server.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [TypeLibFunc(0x40)]
    [DispId(1141)]
    void Erase();
    /// <summary>
    /// A read-write property takes two consecutive vtable slots, getter then setter, in the order
    /// written; the setter passes an interface pointer.
    /// </summary>
    [DispId(1302)]
    IAcadAcCmColor TrueColor { [DispId(1302)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(1302)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    [DispId(1281)]
    string Layer { [DispId(1281)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1281)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    [DispId(1282)]
    string Linetype { [DispId(1282)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1282)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    /// <summary>
    /// ComAliasName only records the type library's alias name; the value still crosses as a plain
    /// double.
    /// </summary>
    [DispId(1283)]
    [ComAliasName("TeighaX.ACAD_NOUNITS")]
    double LinetypeScale { [DispId(1283)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(1283)] [param: ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    [DispId(1284)]
    bool Visible { [DispId(1284)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(1284)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}
    /// <summary>
    /// CenterPoint goes in and the result comes back as VARIANTs. The contents of the result are
    /// decided by the server, so callers inspect it before casting.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1285)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
    [DispId(1286)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
    [DispId(1287)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void Highlight([In] bool HighlightFlag);
    /// <summary>
    /// Like Mirror and Mirror3D, the result is an IDispatch boxed in object and needs a cast before
    /// typed members can be used.
    /// </summary>
    [DispId(1288)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Copy();
    [DispId(1289)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
    [DispId(1290)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1291)]
    void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
    [DispId(1292)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1293)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
    [DispId(1294)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
    /// <summary>
    /// The matrix crosses as a VARIANT, so its shape is checked only on the server. A failing
    /// HRESULT surfaces in .NET as an exception mapped from that HRESULT.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1295)]
    void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
    [DispId(1296)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void Update();
    /// <summary>
    /// Both corners come back through out VARIANTs, so any value the caller's variables held
    /// beforehand is replaced.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1297)]
    void GetBoundingBox([MarshalAs(UnmanagedType.Struct), Out] out object MinPoint, [MarshalAs(UnmanagedType.Struct), Out] out object MaxPoint);
    /// <summary>
    /// The other entity is passed as IDispatch, so the marshaler accepts any object exposing
    /// IDispatch, and any check of its kind happens on the server. The enum crosses as its integer
    /// value.
    /// </summary>
    [DispId(1298)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
    [DispId(1299)]
    string PlotStyleName { [DispId(1299)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(1299)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    /// <summary>
    /// The property is enum-typed and aliased but marshalled as the enum's underlying integer, so a
    /// numeric value outside the declared members still passes the marshaler.
    /// </summary>
    [DispId(1300)]
    [ComAliasName("TeighaX.ACAD_LWEIGHT")]
    AcLineWeight Lineweight { [DispId(1300)] [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(1300)] [param: ComAliasName("TeighaX.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    [DispId(1301)]
    IAcadHyperlinks Hyperlinks { [DispId(1301)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

    [DispId(1399)]
    string Material { [DispId(1399)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(1399)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    /// <summary>
    /// Read-only and hidden through FHidden, like EntityType below.
    /// </summary>
    [DispId(1397)]
    string EntityName { [DispId(1397)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}

    [DispId(1398)]
    int EntityType { [DispId(1398)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
    /// <summary>
    /// Both accessors carry FHidden, so the property can be called but is hidden from browsers.
    /// </summary>
    [DispId(1280)]
    [ComAliasName("TeighaX.ACAD_COLOR")]
    ACAD_COLOR color { [DispId(1280)] [return: ComAliasName("TeighaX.ACAD_COLOR")] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(1280)] [param: ComAliasName("TeighaX.ACAD_COLOR")] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    /// <summary>
    /// From here the DispIds restart at small numbers. DispIds must stay unique within one
    /// IDispatch interface, so new members must not reuse any ID already declared in this
    /// interface.
    /// </summary>
    [DispId(1)]
    int Contrast { [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    [DispId(2)]
    int Fade { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    /// <summary>
    /// Both accessors exchange a VARIANT; the param attribute makes an assigned object marshal as a
    /// VARIANT as well.
    /// </summary>
    [DispId(3)]
    object Position { [DispId(3)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(3)] [param: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    /// <summary>
    /// The ACAD_ANGLE alias is only a name; the value crosses as a plain double.
    /// </summary>
    [DispId(4)]
    [ComAliasName("TeighaX.ACAD_ANGLE")]
    double Rotation { [DispId(4)] [return: ComAliasName("TeighaX.ACAD_ANGLE")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(4)] [param: ComAliasName("TeighaX.ACAD_ANGLE")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    [DispId(5)]
    double Width { [DispId(5)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(5)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    [DispId(6)]
    double Height { [DispId(6)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(6)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}
    /// <summary>
    /// The setter has no MarshalAs, but strings on COM interface members marshal as BSTR by
    /// default, which matches the getter.
    /// </summary>
    [DispId(7)]
    string UnderlayName { [DispId(7)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(7)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    [DispId(8)]
    string ItemName { [DispId(8)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(8)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    [DispId(10)]
    bool Monochrome { [DispId(10)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(10)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    [DispId(15)]
    bool AdjustForBackground { [DispId(15)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(15)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    /// <summary>
    /// The boundry argument is passed as a VARIANT. No getter exists, so the boundary cannot be
    /// read back through this interface.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(11)]
    void ClipBoundary([In, MarshalAs(UnmanagedType.Struct)] object boundry);
    [DispId(12)]
    [ComAliasName("TeighaX.ACAD_NOUNITS")]
    double ScaleFactor { [DispId(12)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(12)] [param: ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    /// <summary>
    /// Both accessors exchange the path as a BSTR; the path is not checked on the managed side.
    /// </summary>
    [DispId(13)]
    string File { [DispId(13)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(13)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    [DispId(14)]
    bool UnderlayVisibility { [DispId(14)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(14)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    [DispId(16)]
    bool ClippingEnabled { [DispId(16)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(16)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}

    /// <summary>
    /// Neither ComAliasName nor MarshalAs is given, so the enum crosses as its underlying integer
    /// and an unlisted value passes through unchanged.
    /// </summary>
    [DispId(17)]
    AcUnderlayLayerOverrideType UnderlayLayerOverrideApplied { [DispId(17)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(17)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set;}
  }

  #pragma warning restore 1591
}
