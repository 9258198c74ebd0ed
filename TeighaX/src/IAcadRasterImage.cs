/*
 * Gives .NET callers a managed view of a native COM raster-image entity, reached through a
 * runtime-callable wrapper rather than managed code. No member has a managed body: each accessor
 * and method is marked InternalCall, so the runtime forwards every call to the native object
 * through the interface vtable or, for late-bound callers, through IDispatch by DispId. Values
 * cross the boundary as BSTR strings, VARIANTs (declared as object with UnmanagedType.Struct), raw
 * IDispatch pointers or typed interface pointers. The order of declaration fixes the vtable slots,
 * so reordering, inserting or removing a member shifts every later slot and sends calls to the
 * wrong native function.
 */
namespace TeighaX
{
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// ComImport means the type is only a description of a native interface, and the Guid is the IID
  /// the wrapper asks for through QueryInterface. TypeLibType 4160 is 0x1040, the FDispatchable and
  /// FDual flags, so the interface supports both vtable binding and IDispatch binding; with no
  /// InterfaceType attribute the runtime also treats it as dual.
  /// </summary>
  [ComImport, TypeLibType(4160), Guid("1334DA0A-AFF4-4E2A-8540-5313AA8A47E4")]
  public interface IAcadRasterImage : IAcadEntity
  {
    /// <summary>
    /// The native side returns a BSTR, and the marshaller copies it into a managed string and frees
    /// the native buffer.
    /// </summary>
    [DispId(1024)]
    string Handle { [DispId(1024), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(1025)]
    string ObjectName { [DispId(1025), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// Both out parameters come back as VARIANTs unpacked into object, so callers must check the
    /// runtime type of each value before casting.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall), DispId(1026)]
    void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

    /// <summary>
    /// Both arguments are wrapped in VARIANTs; a managed array passed here becomes a SAFEARRAY
    /// inside the VARIANT.
    /// </summary>
    [DispId(1027), MethodImpl(MethodImplOptions.InternalCall)]
    void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In] [MarshalAs(UnmanagedType.Struct)] object XDataValue);

    [DispId(1028), MethodImpl(MethodImplOptions.InternalCall)]
    void Delete();

    [DispId(1029)]
    int ObjectID { [MethodImpl(MethodImplOptions.InternalCall), DispId(1029)] get; }

    /// <summary>
    /// Returned as a bare IDispatch, so the caller receives an untyped object and must cast it or
    /// use late binding.
    /// </summary>
    [DispId(1030)]
    object Application { [DispId(1030), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

    /// <summary>
    /// TypeLibFunc 64 is FUNCFLAG_FHIDDEN, which hides the member from type-library browsers
    /// without stopping calls to it.
    /// </summary>
    [DispId(1031)]
    IAcadDatabase Database { [TypeLibFunc(64), DispId(1031), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    [DispId(1032)]
    bool HasExtensionDictionary { [DispId(1032), MethodImpl(MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// The returned interface pointer is wrapped in its own runtime-callable wrapper, separate from
    /// the wrapper for this entity.
    /// </summary>
    [DispId(1033), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IAcadDictionary GetExtensionDictionary();

    [DispId(1034)]
    int OwnerID { [MethodImpl(MethodImplOptions.InternalCall), DispId(1034)] get; }

    [DispId(1035)]
    object Document { [MethodImpl(MethodImplOptions.InternalCall), DispId(1035)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

    /// <summary>
    /// Marked hidden with the same flag as Database, yet still callable through the vtable and by
    /// DispId.
    /// </summary>
    [DispId(1141), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
    void Erase();

    /// <summary>
    /// The getter and setter share DispId 1302 and are exposed as one property; the setter passes
    /// an interface pointer into the native object.
    /// </summary>
    [DispId(1302)]
    IAcadAcCmColor TrueColor { [DispId(1302), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [param: In] [param: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1302)] set; }

    [DispId(1281)]
    string Layer { [DispId(1281), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(1281), MethodImpl(MethodImplOptions.InternalCall)] set; }

    [DispId(1282)]
    string Linetype { [DispId(1282), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1282)] set; }

    /// <summary>
    /// ComAliasName keeps the type-library alias for tools only; on the wire the value is a plain
    /// double.
    /// </summary>
    [DispId(1283)]
    [ComAliasName("TeighaX.ACAD_NOUNITS")]
    double LinetypeScale { [DispId(1283), MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1283)] [param: In] [param: ComAliasName("TeighaX.ACAD_NOUNITS")] set; }

    [DispId(1284)]
    bool Visible { [DispId(1284), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(1284), MethodImpl(MethodImplOptions.InternalCall)] set; }

    /// <summary>
    /// The center point goes in as a VARIANT, and the result comes back as a VARIANT unpacked into
    /// object, so its element types are only known at run time.
    /// </summary>
    [DispId(1285)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [MarshalAs(UnmanagedType.Struct), In] object CenterPoint);

    [DispId(1286)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

    [DispId(1287)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Highlight([In] bool HighlightFlag);

    /// <summary>
    /// The return value is a new object as an untyped IDispatch; callers must cast it to the
    /// interface they expect.
    /// </summary>
    [DispId(1288), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Copy();

    [DispId(1289), MethodImpl(MethodImplOptions.InternalCall)]
    void Move([In] [MarshalAs(UnmanagedType.Struct)] object FromPoint, [MarshalAs(UnmanagedType.Struct), In] object ToPoint);

    [DispId(1290)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Rotate([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

    [MethodImpl(MethodImplOptions.InternalCall), DispId(1291)]
    void Rotate3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

    [DispId(1292)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Mirror([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2);

    [DispId(1293), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Mirror3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] [MarshalAs(UnmanagedType.Struct)] object point3);

    [DispId(1294)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ScaleEntity([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

    /// <summary>
    /// The matrix argument is passed inside a VARIANT, so its shape is checked only by the native
    /// side, not by the compiler.
    /// </summary>
    [DispId(1295), MethodImpl(MethodImplOptions.InternalCall)]
    void TransformBy([In] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

    [DispId(1296)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Update();

    /// <summary>
    /// Both corner points are returned through out VARIANTs and must be unpacked by the caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall), DispId(1297)]
    void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

    /// <summary>
    /// The option enum is marshalled as its underlying integer; the first argument must be an
    /// object that exposes IDispatch.
    /// </summary>
    [DispId(1298)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object IntersectWith([In] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] [ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

    [DispId(1299)]
    string PlotStyleName { [MethodImpl(MethodImplOptions.InternalCall), DispId(1299)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1299)] set; }

    /// <summary>
    /// The getter and setter both carry the alias, so type-library tools show the aliased type
    /// while the value still travels as the AcLineWeight enum.
    /// </summary>
    [DispId(1300)]
    [ComAliasName("TeighaX.ACAD_LWEIGHT")]
    AcLineWeight Lineweight { [DispId(1300), MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get; [param: In] [param: ComAliasName("TeighaX.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall), DispId(1300)] set; }

    [DispId(1301)]
    IAcadHyperlinks Hyperlinks { [DispId(1301)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    [DispId(1399)]
    string Material { [DispId(1399), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(1399), MethodImpl(MethodImplOptions.InternalCall)] set; }

    [DispId(1397)]
    string EntityName { [TypeLibFunc(64), DispId(1397), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(1398)]
    int EntityType { [DispId(1398), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// The lower-case name stands as declared, and both accessors are hidden with TypeLibFunc 64.
    /// </summary>
    [ComAliasName("TeighaX.ACAD_COLOR")]
    [DispId(1280)]
    ACAD_COLOR color { [DispId(1280), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64)] [return: ComAliasName("TeighaX.ACAD_COLOR")] get; [param: In] [param: ComAliasName("TeighaX.ACAD_COLOR")] [TypeLibFunc(64), DispId(1280), MethodImpl(MethodImplOptions.InternalCall)] set; }

    /// <summary>
    /// DispIds start again at 1 here, so a late-bound call by number must use these exact values,
    /// which differ from the ones above.
    /// </summary>
    [DispId(1)]
    int Brightness { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] set; }

    [DispId(2)]
    int Contrast { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [param: In] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }

    [DispId(3)]
    int Fade { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [param: In] [DispId(3)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

    /// <summary>
    /// Get and set both carry the value as a VARIANT, so a caller can assign any object and the
    /// native side decides whether to accept it.
    /// </summary>
    [DispId(4)]
    object Origin { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [param: In] [param: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] set; }

    [ComAliasName("TeighaX.ACAD_ANGLE")]
    [DispId(5)]
    double Rotation { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("TeighaX.ACAD_ANGLE")] get; [param: In] [param: ComAliasName("TeighaX.ACAD_ANGLE")] [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] set; }

    /// <summary>
    /// ImageWidth and ImageHeight have setters, unlike the read-only Width and Height further down,
    /// which use separate DispIds.
    /// </summary>
    [DispId(6)]
    double ImageWidth { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; [param: In] [DispId(6)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

    [DispId(7)]
    double ImageHeight { [DispId(7)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(7)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

    [DispId(8)]
    string Name { [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] set; }

    /// <summary>
    /// The file path is sent to the native object as a BSTR.
    /// </summary>
    [DispId(9)]
    string ImageFile { [DispId(9), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(9)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

    [DispId(10)]
    bool ImageVisibility { [DispId(10), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(10), MethodImpl(MethodImplOptions.InternalCall)] set; }

    [DispId(11)]
    bool ClippingEnabled { [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] set; }

    [DispId(12)]
    bool Transparency { [DispId(12), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] set; }

    /// <summary>
    /// The boundry argument is passed inside a VARIANT; its contents are checked by the native
    /// side, not at compile time.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
    void ClipBoundary([In] [MarshalAs(UnmanagedType.Struct)] object boundry);

    /// <summary>
    /// Height and Width have getters only; assigning them from managed code will not compile.
    /// </summary>
    [DispId(14)]
    double Height { [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] get; }

    [DispId(15)]
    double Width { [MethodImpl(MethodImplOptions.InternalCall), DispId(15)] get; }

    [DispId(16)]
    bool ShowRotation { [DispId(16), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(16)] set; }

    /// <summary>
    /// This property is the last member declared, so its accessors hold the final vtable slots; new
    /// members must go after it and must match the native slot order.
    /// </summary>
    [DispId(17)]
    [ComAliasName("TeighaX.ACAD_NOUNITS")]
    double ScaleFactor { [MethodImpl(MethodImplOptions.InternalCall), DispId(17)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [param: In] [param: ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(17), MethodImpl(MethodImplOptions.InternalCall)] set; }
  }
}
