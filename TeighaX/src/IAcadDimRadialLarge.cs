/*
 * Declares a managed view of a COM dual interface for a large radial dimension object, so .NET
 * code can call its native implementation through the runtime's COM interop layer. Early-bound
 * calls go through vtable slots, which follow the order of the declarations here. Late-bound
 * IDispatch callers find each member by its DispId instead. Every member is redeclared with new,
 * and none has a managed body, so all state lives in the native object behind the wrapper. Strings
 * cross as BSTRs, loose point and array values cross as VARIANTs, and object references cross as
 * IDispatch or typed interface pointers.
 */
namespace TeighaX
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// ComImport tells the runtime that no managed class implements this interface. A reference to it
  /// comes from casting a runtime callable wrapper that some other COM call returned. The cast runs
  /// QueryInterface with the Guid below as the interface ID, so changing that value makes every
  /// cast fail. Member order is the vtable layout: inserting, removing or reordering a declaration
  /// shifts every slot after it, and early-bound calls would then invoke the wrong native function.
  /// </summary>
  [ComImport()]
  [TypeLibType((4160))]
  [Guid("F2B4D571-C206-4E19-B1C0-55C95BED669C")]
  public interface IAcadDimRadialLarge : IAcadDimension
  {
    /// <summary>
    /// This is a get-only property, so only a propget slot exists and assigning it in C# is a
    /// compile error. The native BSTR is turned into a System.String. No PreserveSig is present, so
    /// a failed HRESULT here, as on every member below, is raised as a managed exception instead of
    /// being returned.
    /// </summary>
    [DispId(1024)]
    new string Handle { [DispId(1024), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(1025)]
    new string ObjectName { [DispId(1025), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// AppName is passed in as a BSTR. XDataType and XDataValue are VARIANTs that the native side
    /// fills and the marshaller converts to whatever managed object their contents map to. Callers
    /// must check the runtime type of each out value before casting.
    /// </summary>
    [DispId(1026)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

    /// <summary>
    /// Both arguments are packed into VARIANTs from whatever managed objects are passed. Whether
    /// their shapes are accepted is decided on the native side. A rejected pair surfaces as an
    /// exception from the failed HRESULT, not as a return value.
    /// </summary>
    [DispId(1027)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

    [DispId(1028)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void Delete();

    /// <summary>
    /// The ID comes back as a C# int, which is a 32-bit value matching the COM long. It shares its
    /// slot pattern with OwnerID further down.
    /// </summary>
    [DispId(1029)]
    new int ObjectID { [DispId(1029), MethodImpl(MethodImplOptions.InternalCall)] get; }

    [DispId(1030)]
    new object Application { [DispId(1030), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

    /// <summary>
    /// TypeLibFunc only records type-library flags in metadata and does not change how the call is
    /// made. The getter returns a typed interface pointer, so the result can be used as
    /// IAcadDatabase without a further cast.
    /// </summary>
    [DispId(1031)]
    new IAcadDatabase Database { [DispId(1031), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((64))][return: MarshalAs(UnmanagedType.Interface)] get; }

    /// <summary>
    /// In COM interop a C# bool defaults to VARIANT_BOOL. The same conversion applies to every bool
    /// property and parameter in this interface, including Visible and Highlight's flag.
    /// </summary>
    [DispId(1032)]
    new bool HasExtensionDictionary { [DispId(1032), MethodImpl(MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// Returns a typed IAcadDictionary pointer wrapped by the runtime. HasExtensionDictionary can
    /// be read first to learn whether one exists. What the native call does when none exists is not
    /// visible from this declaration.
    /// </summary>
    [DispId(1033)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    new IAcadDictionary GetExtensionDictionary();

    [DispId(1034)]
    new int OwnerID { [DispId(1034), MethodImpl(MethodImplOptions.InternalCall)] get; }

    [DispId(1035)]
    new object Document { [DispId(1035), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

    /// <summary>
    /// The DispId 1141 is not in sequence with the 1035 before it or the 1302 after it. This is
    /// expected, since the DispId comes from the attribute while the vtable slot comes from
    /// position. Neither may be renumbered or moved without breaking one of the two calling paths.
    /// </summary>
    [DispId(1141)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [TypeLibFunc((64))]
    new void Erase();

    /// <summary>
    /// The getter and setter share DispId 1302, and IDispatch tells them apart by invocation kind
    /// (propget versus propput). TrueColor (1302) is declared before Layer (1281), which again
    /// shows that declaration order, not DispId order, fixes the vtable.
    /// </summary>
    [DispId(1302)]
    new IAcadAcCmColor TrueColor { [DispId(1302), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [DispId(1302), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

    [DispId(1281)]
    new string Layer { [DispId(1281), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1281), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(1282)]
    new string Linetype { [DispId(1282), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1282), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

    /// <summary>
    /// ComAliasName only records the type-library alias ACAD_NOUNITS. The value still crosses as a
    /// plain double, and the same holds for every ComAliasName on a double, an enum or an
    /// ACAD_COLOR below.
    /// </summary>
    [DispId(1283)]
    [ComAliasName("TeighaX.ACAD_NOUNITS")]
    new double LinetypeScale { [DispId(1283), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [DispId(1283), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set; }

    [DispId(1284)]
    new bool Visible { [DispId(1284), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1284), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    /// <summary>
    /// CenterPoint travels as a VARIANT, and the result also comes back as a VARIANT that the
    /// marshaller converts to a managed object. NumberOfObjects and AngleToFill cross unchanged as
    /// a 32-bit int and a double.
    /// </summary>
    [DispId(1285)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    new object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);

    /// <summary>
    /// All six parameters are plain values passed in by value. Only the result is a VARIANT, which
    /// callers must inspect before casting.
    /// </summary>
    [DispId(1286)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    new object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

    [DispId(1287)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void Highlight([In] bool HighlightFlag);

    /// <summary>
    /// The new object comes back as a raw IDispatch wrapped in System.Object. Casting it to a typed
    /// interface triggers a QueryInterface, which throws InvalidCastException if the object does
    /// not support that interface.
    /// </summary>
    [DispId(1288)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    new object Copy();

    /// <summary>
    /// Both points are VARIANT inputs whose layout is checked by the native side, not by this
    /// declaration.
    /// </summary>
    [DispId(1289)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);

    [DispId(1290)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

    [DispId(1291)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

    [DispId(1292)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    new object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);

    [DispId(1293)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    new object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);

    [DispId(1294)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

    [DispId(1295)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

    [DispId(1296)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void Update();

    /// <summary>
    /// Both corners are out VARIANTs filled by the callee, so callers get managed objects whose
    /// type must be checked before use.
    /// </summary>
    [DispId(1297)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

    /// <summary>
    /// IntersectObject is marshalled as IDispatch, so the argument must be a COM object that
    /// exposes IDispatch. The AcExtendOption enum crosses as its underlying integer value.
    /// </summary>
    [DispId(1298)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    new object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

    [DispId(1299)]
    new string PlotStyleName { [DispId(1299), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1299), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

    /// <summary>
    /// The CLR type is the AcLineWeight enum, while the alias recorded is ACAD_LWEIGHT. The value
    /// crosses as the enum's underlying integer.
    /// </summary>
    [DispId(1300)]
    [ComAliasName("TeighaX.ACAD_LWEIGHT")]
    new AcLineWeight Lineweight { [DispId(1300), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get; [DispId(1300), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")] set; }

    /// <summary>
    /// This is get-only and returns a typed collection interface pointer wrapped by the runtime.
    /// </summary>
    [DispId(1301)]
    new IAcadHyperlinks Hyperlinks { [DispId(1301), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }

    [DispId(1399)]
    new string Material { [DispId(1399), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1399), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

    /// <summary>
    /// TypeLibFunc sits on the accessor here, as it does on EntityType and color, and only adds
    /// metadata.
    /// </summary>
    [DispId(1397)]
    new string EntityName { [DispId(1397), TypeLibFunc((64)), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(1398)]
    new int EntityType { [DispId(1398), TypeLibFunc((64)), MethodImpl(MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// The member name is lowercase color, and C# callers must use that exact spelling. Its DispId
    /// 1280 appears after 1398, another place where slot order and DispId order differ.
    /// </summary>
    [DispId(1280)]
    [ComAliasName("TeighaX.ACAD_COLOR")]
    new ACAD_COLOR color { [DispId(1280), TypeLibFunc((64)), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_COLOR")] get; [DispId(1280), TypeLibFunc((64)), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_COLOR")] set; }

    /// <summary>
    /// The getter returns the native VARIANT converted to a managed object. The setter packs the
    /// assigned object into a VARIANT, so the caller must supply a value the native side accepts.
    /// </summary>
    [DispId(1537)]
    new object Normal { [DispId(1537), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; [DispId(1537), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Struct)] set; }

    /// <summary>
    /// ACAD_ANGLE is recorded only as an alias, and the value crosses as a double. The angle unit
    /// is not fixed by anything in this declaration.
    /// </summary>
    [DispId(1538)]
    [ComAliasName("TeighaX.ACAD_ANGLE")]
    new double Rotation { [DispId(1538), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_ANGLE")] get; [DispId(1538), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_ANGLE")] set; }

    [DispId(1539)]
    new object TextPosition { [DispId(1539), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; [DispId(1539), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Struct)] set; }

    [DispId(1540)]
    [ComAliasName("TeighaX.ACAD_ANGLE")]
    new double TextRotation { [DispId(1540), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_ANGLE")] get; [DispId(1540), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_ANGLE")] set; }

    [DispId(1541)]
    new string TextOverride { [DispId(1541), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1541), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(1542)]
    new string StyleName { [DispId(1542), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1542), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

    /// <summary>
    /// TextColor is an ACAD_COLOR enum value, unlike TrueColor, which returns an interface pointer.
    /// </summary>
    [DispId(1546)]
    [ComAliasName("TeighaX.ACAD_COLOR")]
    new ACAD_COLOR TextColor { [DispId(1546), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_COLOR")] get; [DispId(1546), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_COLOR")] set; }

    [DispId(1548)]
    new string DecimalSeparator { [DispId(1548), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1548), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

    /// <summary>
    /// TextGap and the other undecorated doubles below carry no alias, so they are plain doubles
    /// with no range check on this side.
    /// </summary>
    [DispId(1549)]
    new double TextGap { [DispId(1549), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1549), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(1551)]
    new string TextPrefix { [DispId(1551), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1551), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(1552)]
    new string TextSuffix { [DispId(1552), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1552), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(1553)]
    [ComAliasName("TeighaX.ACAD_NOUNITS")]
    new double ScaleFactor { [DispId(1553), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [DispId(1553), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set; }

    [DispId(1554)]
    [ComAliasName("TeighaX.AcDimVerticalJustification")]
    new AcDimVerticalJustification VerticalTextPosition { [DispId(1554), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimVerticalJustification")] get; [DispId(1554), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimVerticalJustification")] set; }

    [DispId(1555)]
    [ComAliasName("TeighaX.AcDimPrecision")]
    new AcDimPrecision TolerancePrecision { [DispId(1555), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimPrecision")] get; [DispId(1555), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimPrecision")] set; }

    [DispId(1556)]
    [ComAliasName("TeighaX.ACAD_NOUNITS")]
    new double ToleranceHeightScale { [DispId(1556), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [DispId(1556), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set; }

    [DispId(1557)]
    new double ToleranceLowerLimit { [DispId(1557), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1557), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(1558)]
    [ComAliasName("TeighaX.AcDimTextMovement")]
    new AcDimTextMovement TextMovement { [DispId(1558), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimTextMovement")] get; [DispId(1558), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimTextMovement")] set; }

    [DispId(1559)]
    [ComAliasName("TeighaX.AcDimToleranceMethod")]
    new AcDimToleranceMethod ToleranceDisplay { [DispId(1559), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimToleranceMethod")] get; [DispId(1559), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimToleranceMethod")] set; }

    [DispId(1560)]
    [ComAliasName("TeighaX.AcDimToleranceJustify")]
    new AcDimToleranceJustify ToleranceJustification { [DispId(1560), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimToleranceJustify")] get; [DispId(1560), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimToleranceJustify")] set; }

    [DispId(1561)]
    new double ToleranceUpperLimit { [DispId(1561), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1561), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(1562)]
    new string TextStyle { [DispId(1562), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1562), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(1563)]
    new double TextHeight { [DispId(1563), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1563), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(1565)]
    new bool SuppressLeadingZeros { [DispId(1565), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1565), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(1566)]
    new bool SuppressTrailingZeros { [DispId(1566), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1566), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(1569)]
    new bool ToleranceSuppressLeadingZeros { [DispId(1569), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1569), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(1570)]
    new bool ToleranceSuppressTrailingZeros { [DispId(1570), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1570), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(1571)]
    new bool TextFill { [DispId(1571), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1571), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(1572)]
    [ComAliasName("TeighaX.ACAD_COLOR")]
    new ACAD_COLOR TextFillColor { [DispId(1572), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_COLOR")] get; [DispId(1572), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_COLOR")] set; }

    /// <summary>
    /// DispIds restart at small numbers here. This is allowed because a DispId only has to be
    /// unique within this interface's dispatch space, and 3 through 80 do not collide with the
    /// 1024-and-up range above. Gaps such as 8 and 10 are simply unused IDs.
    /// </summary>
    [DispId(3)]
    new bool AltUnits { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(4)]
    [ComAliasName("TeighaX.AcDimPrecision")]
    new AcDimPrecision AltUnitsPrecision { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimPrecision")] get; [DispId(4), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimPrecision")] set; }

    [DispId(5)]
    [ComAliasName("TeighaX.ACAD_NOUNITS")]
    new double AltUnitsScale { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [DispId(5), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set; }

    [DispId(6)]
    new double AltRoundDistance { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(7)]
    [ComAliasName("TeighaX.AcDimPrecision")]
    new AcDimPrecision AltTolerancePrecision { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimPrecision")] get; [DispId(7), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimPrecision")] set; }

    [DispId(9)]
    [ComAliasName("TeighaX.AcDimUnits")]
    new AcDimUnits AltUnitsFormat { [DispId(9), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimUnits")] get; [DispId(9), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimUnits")] set; }

    [DispId(11)]
    new string AltTextPrefix { [DispId(11), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(11), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(12)]
    new string AltTextSuffix { [DispId(12), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(12), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

    /// <summary>
    /// The getter and setter for CenterType both use DispId 43. The AcDimCenterType enum crosses as
    /// its underlying integer.
    /// </summary>
    [DispId(43)]
    [ComAliasName("TeighaX.AcDimCenterType")]
    new AcDimCenterType CenterType { [DispId(43), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimCenterType")] get; [DispId(43), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimCenterType")] set; }

    [DispId(44)]
    new double CenterMarkSize { [DispId(44), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(44), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(13)]
    [ComAliasName("TeighaX.ACAD_COLOR")]
    new ACAD_COLOR DimensionLineColor { [DispId(13), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_COLOR")] get; [DispId(13), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_COLOR")] set; }

    /// <summary>
    /// PrimaryUnitsPrecision shares the AcDimPrecision enum with AltUnitsPrecision,
    /// TolerancePrecision and AltTolerancePrecision, but each has its own DispId and slot.
    /// </summary>
    [DispId(15)]
    [ComAliasName("TeighaX.AcDimPrecision")]
    new AcDimPrecision PrimaryUnitsPrecision { [DispId(15), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimPrecision")] get; [DispId(15), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimPrecision")] set; }

    [DispId(19)]
    [ComAliasName("TeighaX.AcDimFractionType")]
    new AcDimFractionType FractionFormat { [DispId(19), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimFractionType")] get; [DispId(19), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimFractionType")] set; }

    [DispId(18)]
    [ComAliasName("TeighaX.AcDimFit")]
    new AcDimFit Fit { [DispId(18), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimFit")] get; [DispId(18), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimFit")] set; }

    [DispId(21)]
    [ComAliasName("TeighaX.ACAD_NOUNITS")]
    new double LinearScaleFactor { [DispId(21), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [DispId(21), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set; }

    [DispId(22)]
    [ComAliasName("TeighaX.AcDimLUnits")]
    new AcDimLUnits UnitsFormat { [DispId(22), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimLUnits")] get; [DispId(22), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimLUnits")] set; }

    [DispId(24)]
    new double RoundDistance { [DispId(24), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(24), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(26)]
    new bool DimLineSuppress { [DispId(26), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(26), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(30)]
    new bool TextInsideAlign { [DispId(30), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(30), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(31)]
    new bool TextInside { [DispId(31), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(31), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(32)]
    new bool ForceLineInside { [DispId(32), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(32), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(33)]
    new bool TextOutsideAlign { [DispId(33), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(33), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(48)]
    new bool AltSuppressLeadingZeros { [DispId(48), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(48), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(49)]
    new bool AltSuppressTrailingZeros { [DispId(49), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(49), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(50)]
    new bool AltSuppressZeroFeet { [DispId(50), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(50), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(51)]
    new bool AltSuppressZeroInches { [DispId(51), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(51), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(52)]
    new bool AltToleranceSuppressLeadingZeros { [DispId(52), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(52), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(53)]
    new bool AltToleranceSuppressTrailingZeros { [DispId(53), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(53), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(54)]
    new bool AltToleranceSuppressZeroFeet { [DispId(54), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(54), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(55)]
    new bool AltToleranceSuppressZeroInches { [DispId(55), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(55), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    /// <summary>
    /// The zero-suppression flags for primary, alternate and tolerance text are separate
    /// properties, each read and written with its own call.
    /// </summary>
    [DispId(56)]
    new bool SuppressZeroFeet { [DispId(56), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(56), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(57)]
    new bool SuppressZeroInches { [DispId(57), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(57), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(58)]
    new bool ToleranceSuppressZeroFeet { [DispId(58), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(58), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(59)]
    new bool ToleranceSuppressZeroInches { [DispId(59), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(59), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    /// <summary>
    /// DimensionLineWeight uses the same AcLineWeight enum and ACAD_LWEIGHT alias as Lineweight,
    /// under a different DispId.
    /// </summary>
    [DispId(60)]
    [ComAliasName("TeighaX.ACAD_LWEIGHT")]
    new AcLineWeight DimensionLineWeight { [DispId(60), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get; [DispId(60), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")] set; }

    [DispId(61)]
    new double ArrowheadSize { [DispId(61), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(61), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(63)]
    [ComAliasName("TeighaX.AcDimArrowheadType")]
    new AcDimArrowheadType ArrowheadType { [DispId(63), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcDimArrowheadType")] get; [DispId(63), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcDimArrowheadType")] set; }

    /// <summary>
    /// Measurement is get-only, so only a propget slot exists. The value is produced by the native
    /// object and cannot be assigned from here.
    /// </summary>
    [DispId(64)]
    new double Measurement { [DispId(64), MethodImpl(MethodImplOptions.InternalCall)] get; }

    [DispId(66)]
    new string ArrowheadBlock { [DispId(66), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(66), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

    /// <summary>
    /// OverrideCenter is a VARIANT in both directions. Like JogLocation, Center and ChordPoint
    /// below, a read yields whatever managed object the VARIANT converts to, and a write packs the
    /// assigned object.
    /// </summary>
    [DispId(68)]
    new object OverrideCenter { [DispId(68), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; [DispId(68), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Struct)] set; }

    [DispId(69)]
    new object JogLocation { [DispId(69), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; [DispId(69), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Struct)] set; }

    /// <summary>
    /// JogAngle crosses as a double tagged with the ACAD_ANGLE alias, matching Rotation and
    /// TextRotation.
    /// </summary>
    [DispId(70)]
    [ComAliasName("TeighaX.ACAD_ANGLE")]
    new double JogAngle { [DispId(70), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.ACAD_ANGLE")] get; [DispId(70), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.ACAD_ANGLE")] set; }

    [DispId(71)]
    new object Center { [DispId(71), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; [DispId(71), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Struct)] set; }

    /// <summary>
    /// ChordPoint follows the same VARIANT get and set pattern as Center, under its own DispId 72.
    /// </summary>
    [DispId(72)]
    new object ChordPoint { [DispId(72), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; [DispId(72), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Struct)] set; }

    /// <summary>
    /// This is the last slot in the vtable. A member appended after it leaves every existing slot
    /// in place, but the native interface must have the same entry at the same position.
    /// </summary>
    [DispId(80)]
    new string DimensionLinetype { [DispId(80), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(80), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
  }
}
