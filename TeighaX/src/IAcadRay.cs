/*
 * Declares the managed view of a dual COM interface for a ray entity, so .NET code can call a
 * native drawing object through a runtime-callable wrapper. No member has a managed body: each one
 * is InternalCall, and the runtime forwards it to the COM object. Strings are marshalled as BSTRs,
 * loosely typed values as VARIANTs, and returned objects as interface or IDispatch pointers. COM
 * interop does not place inherited interface members in the vtable, so the base entity members are
 * declared again here ahead of the ray members, and the order of declaration fixes the vtable
 * slots.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX;

/// <summary>
/// FDual lets callers reach members through the vtable or through IDispatch. ComImport plus the
/// Guid tie this declaration to the native interface, so casting a wrapper to IAcadRay performs a
/// QueryInterface for that GUID and throws InvalidCastException if the object does not support it.
/// </summary>
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[ComImport]
[Guid("C888FAF5-E377-4624-A8E2-898031AB58BB")]
public interface IAcadRay : IAcadEntity
{
    /// <summary>
    /// Each DispId gives the member's number for late-bound IDispatch calls. The returned BSTR is
    /// copied into a managed string by the marshaller.
    /// </summary>
    [DispId(1024)]
    string Handle { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1024)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(1025)]
    string ObjectName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1025)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// Both outputs arrive as VARIANTs boxed into object, so callers must check their runtime types
    /// before casting.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1026)]
    void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

    /// <summary>
    /// Both arguments are marshalled as VARIANTs, so the compiler accepts any object here. A value
    /// the native side rejects only shows up at run time, when its failing HRESULT is raised as a
    /// COMException.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1027)]
    void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1028)]
    void Delete();

    [DispId(1029)]
    int ObjectID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1029)] get; }

    /// <summary>
    /// Application and Document come back as IDispatch, so callers get untyped objects that must be
    /// cast to a specific interface or used through dynamic.
    /// </summary>
    [DispId(1030)]
    object Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1030)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

    /// <summary>
    /// FHidden only hides this member from type-library browsers; it stays callable from C#.
    /// </summary>
    [DispId(1031)]
    IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [DispId(1031)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    [DispId(1032)]
    bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1032)] get; }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1033)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IAcadDictionary GetExtensionDictionary();

    [DispId(1034)]
    int OwnerID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1034)] get; }

    [DispId(1035)]
    object Document { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1035)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

    /// <summary>
    /// Erase is hidden in the same way and has its own DispId, separate from Delete's 1028.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(1141)]
    void Erase();

    /// <summary>
    /// The getter and setter share DispId 1302, as a COM property get/put pair does, and both pass
    /// the color as an interface pointer.
    /// </summary>
    [DispId(1302)]
    IAcadAcCmColor TrueColor { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1302)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1302)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }

    [DispId(1281)]
    string Layer { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1281)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1281)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(1282)]
    string Linetype { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1282)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1282)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

    /// <summary>
    /// ComAliasName only records the type-library alias of the double; it does not change how the
    /// value is marshalled.
    /// </summary>
    [ComAliasName("TeighaX.ACAD_NOUNITS")]
    [DispId(1283)]
    double LinetypeScale { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1283)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1283)] [param: In] [param: ComAliasName("TeighaX.ACAD_NOUNITS")] set; }

    [DispId(1284)]
    bool Visible { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1284)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1284)] [param: In] set; }

    /// <summary>
    /// The result is a single VARIANT even though it may hold several objects, so callers must
    /// inspect its runtime type before use.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1285)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In][MarshalAs(UnmanagedType.Struct)] object CenterPoint);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1286)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1287)]
    void Highlight([In] bool HighlightFlag);

    /// <summary>
    /// Copy returns an IDispatch, so the new object has to be cast before its typed members can be
    /// used.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1288)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Copy();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1289)]
    void Move([In][MarshalAs(UnmanagedType.Struct)] object FromPoint, [In][MarshalAs(UnmanagedType.Struct)] object ToPoint);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1290)]
    void Rotate([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1291)]
    void Rotate3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1292)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Mirror([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1293)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Mirror3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In][MarshalAs(UnmanagedType.Struct)] object point3);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1294)]
    void ScaleEntity([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1295)]
    void TransformBy([In][MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1296)]
    void Update();

    /// <summary>
    /// Both corners come back as separate out VARIANTs, so neither can be read until the call
    /// returns without an exception.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1297)]
    void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

    /// <summary>
    /// The extend option is an enum and crosses the boundary as its underlying integer. The
    /// intersection result comes back as one VARIANT.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1298)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object IntersectWith([In][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In][ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

    [DispId(1299)]
    string PlotStyleName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1299)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1299)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

    /// <summary>
    /// Lineweight is an enum whose alias is recorded for the type library; its values pass through
    /// unchanged as integers.
    /// </summary>
    [ComAliasName("TeighaX.ACAD_LWEIGHT")]
    [DispId(1300)]
    AcLineWeight Lineweight { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1300)] [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1300)] [param: In] [param: ComAliasName("TeighaX.ACAD_LWEIGHT")] set; }

    [DispId(1301)]
    IAcadHyperlinks Hyperlinks { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1301)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    [DispId(1399)]
    string Material { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1399)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1399)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(1397)]
    string EntityName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1397)] [return: MarshalAs(UnmanagedType.BStr)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

    [DispId(1398)]
    int EntityType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1398)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

    /// <summary>
    /// This lowercase color property is hidden but still usable. Its DispId 1280 lies in the same
    /// range as Layer and the other display properties.
    /// </summary>
    [ComAliasName("TeighaX.ACAD_COLOR")]
    [DispId(1280)]
    ACAD_COLOR color { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1280)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: ComAliasName("TeighaX.ACAD_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1280)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] [param: ComAliasName("TeighaX.ACAD_COLOR")] set; }

    /// <summary>
    /// BasePoint, SecondPoint and DirectionVector use DispIds 1 to 3, apart from the 1024-and-up
    /// range of the inherited members. They are declared last, so their vtable slots follow all the
    /// inherited ones.
    /// </summary>
    [DispId(1)]
    object BasePoint { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] set; }

    [DispId(2)]
    object SecondPoint { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] set; }

    /// <summary>
    /// Like the two points above it, this property is a VARIANT in both directions, so a wrongly
    /// shaped value fails only inside the native call.
    /// </summary>
    [DispId(3)]
    object DirectionVector { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] set; }
}
