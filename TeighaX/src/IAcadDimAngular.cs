/*
 * Declares, as a COM import, the managed view of an angular dimension object so .NET code can
 * reach it early-bound through its vtable or late-bound through IDispatch by DispId. No member has
 * a managed body: the runtime turns each call into a COM call, passing strings as BSTRs, points
 * and arrays as VARIANTs, object references as interface or IDispatch pointers, bools as
 * VARIANT_BOOL and enums as their integer values. The members fall into three groups in this
 * order: the general object members, then entity-wide settings such as layer and linetype, then
 * the dimension settings. That declaration order fixes the vtable slots. No state is kept on the
 * managed side, and every read or write goes to the COM object behind the runtime callable
 * wrapper. The 4160 on the interface is the sum of the TypeLibTypeFlags values FDispatchable
 * (4096) and FDual (64).
 */
namespace TeighaX
{
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// COM interface for an angular dimension, bound to its type library by this GUID; the runtime
  /// dispatches every member through the COM object, so each DispId must stay exactly as declared
  /// or calls reach the wrong member or fail.
  /// </summary>
  [Guid("559F6310-4DB2-4B61-8B4C-96D89006711B")]
  [TypeLibType(4160)]
  [ComImport]
  public interface IAcadDimAngular : IAcadDimension
  {
    /// <summary>
    /// DispIds 1024 to 1035 cover the base object members every drawing object exposes, so they
    /// repeat unchanged on every derived interface.
    /// </summary>
    [DispId(1024)]
    string Handle
    {
      // InternalCall with the Runtime code type means the body comes from the COM runtime, not
      // from managed code; no implementation can be supplied here.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1024)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    /// <summary>
    /// No InterfaceType attribute is given, so the interface is treated as dual and its slots start
    /// after the seven IUnknown and IDispatch slots. Handle's getter is slot 7 and this getter is
    /// slot 8. Members inherited through the base list are declared again because the runtime lays
    /// out slots only from what this interface itself declares.
    /// </summary>
    [DispId(1025)]
    string ObjectName
    {
      // The returned BSTR is copied into a managed string and the native string is released by the
      // marshaller, so the caller holds no native memory once the call returns.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1025)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    /// <summary>
    /// Both outputs are returned as VARIANTs holding parallel arrays, one of type codes and one of
    /// values, so callers must unpack the object and read the two arrays index by index together.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1026)]
    void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

    /// <summary>
    /// Takes the same pair of parallel arrays that GetXData returns; the two arrays must have equal
    /// length or the entries no longer line up.
    /// </summary>
    [DispId(1027)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In] [MarshalAs(UnmanagedType.Struct)] object XDataValue);

    /// <summary>
    /// Removes the object from the drawing; any reference held afterwards points at an erased
    /// object, and further calls through it are expected to fail with a COM error.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1028)]
    void Delete();

    /// <summary>
    /// Counting on from Handle at 7, this getter sits at slot 12, after GetXData (9), SetXData (10)
    /// and Delete (11). Moving any of those members would renumber it and every slot after it.
    /// </summary>
    [DispId(1029)]
    int ObjectID
    {
      // PreserveSig is not set, so a failing HRESULT from the object is raised as an exception.
      // The int reaches the caller through the hidden out parameter, not as the native return
      // value.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1029)]
      get;
    }

    /// <summary>
    /// Application is typed as plain object rather than a specific interface, so callers must cast
    /// it or use it late-bound. A cast on the wrapper becomes a QueryInterface on the COM object
    /// and throws InvalidCastException if the interface is not supported.
    /// </summary>
    [DispId(1030)]
    object Application
    {
      // IDispatch marshalling hands back the pointer wrapped in a runtime callable wrapper.
      // Repeated reads can yield the same wrapper instance when the object returns the same
      // identity.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1030)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
    }

    /// <summary>
    /// TypeLibFunc flag 64 hides this member from object browsers; it stays callable, so hiding it
    /// is no reason to drop it from the interface.
    /// </summary>
    [DispId(1031)]
    IAcadDatabase Database
    {
      // UnmanagedType.Interface marshals the pointer as the declared IAcadDatabase type, so this
      // result needs no cast, unlike the IDispatch-typed Application and Document around it.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [TypeLibFunc(64)]
      [DispId(1031)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    /// <summary>
    /// In COM interface methods a bool marshals by default as VARIANT_BOOL. Native true arrives as
    /// -1 and false as 0, and the marshaller maps them to the managed true and false.
    /// </summary>
    [DispId(1032)]
    bool HasExtensionDictionary
    {
      // Only a getter is declared, so the property takes a single slot (15). Adding a setter here
      // would insert a slot and push each later member down by one.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1032)]
      get;
    }

    /// <summary>
    /// Returns the extension dictionary; check HasExtensionDictionary first when the aim is only to
    /// read, so no empty dictionary is added just by looking.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(1033)]
    IAcadDictionary GetExtensionDictionary();

    /// <summary>
    /// OwnerID has the same shape as ObjectID but sits five members later, at slot 17. Regrouping
    /// the two would change the slots of everything between them.
    /// </summary>
    [DispId(1034)]
    int OwnerID
    {
      // Like each read-only property here, the getter is the only accessor, so assigning OwnerID
      // from C# is a compile error rather than a COM failure.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1034)]
      get;
    }

    /// <summary>
    /// A late-bound call through dynamic goes through GetIDsOfNames and Invoke with DispId 1035, so
    /// it does not depend on the vtable position that early-bound calls use.
    /// </summary>
    [DispId(1035)]
    object Document
    {
      // The IDispatch pointer is wrapped the same way as for Application; the caller needs a cast
      // or late binding to reach its members.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1035)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
    }

    /// <summary>
    /// Hidden by the same flag 64 as Database, yet it keeps its vtable slot and must stay in place.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1141)]
    [TypeLibFunc(64)]
    void Erase();

    /// <summary>
    /// Full colour object; it and the indexed color property below describe the same setting, so a
    /// change made through one shows up in the other.
    /// </summary>
    [DispId(1302)]
    IAcadAcCmColor TrueColor
    {
      // Get and set share DispId 1302. A late-bound caller tells them apart by invoke kind,
      // property get versus property put, not by separate numbers.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1302)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
      // The setter follows the getter, so counting from Handle at 7, with Erase at 19, the getter
      // takes slot 20 and this setter slot 21. The incoming interface pointer is passed in only,
      // as [In] marks.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1302)]
      [param: In]
      [param: MarshalAs(UnmanagedType.Interface)]
      set;
    }

    /// <summary>
    /// The layer is named by a BSTR converted on each get and set. No managed copy is cached, so
    /// two reads make two calls into the object.
    /// </summary>
    [DispId(1281)]
    string Layer
    {
      // The getter's BSTR is copied into a new managed string each time, so comparing two reads by
      // reference says nothing about whether the value changed.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1281)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      // With [In], the marshaller builds a BSTR from the managed string for the call and frees it
      // afterwards. A null managed string is sent as a null BSTR pointer, not as an empty string.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1281)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// Linetype repeats Layer's BSTR pattern under DispId 1282. Its two accessors follow Layer's in
    /// the slot order.
    /// </summary>
    [DispId(1282)]
    string Linetype
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1282)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1282)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// ComAliasName only carries the type library alias into metadata; the value itself marshals as
    /// a plain double.
    /// </summary>
    [DispId(1283)]
    [ComAliasName("TeighaX.ACAD_NOUNITS")]
    double LinetypeScale
    {
      // A double is blittable and crosses as an eight-byte value with no conversion. The getter
      // and setter each repeat the property's alias so the accessors carry it too.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1283)]
      [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1283)]
      [param: In]
      [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
      set;
    }

    /// <summary>
    /// Visible is read and written as VARIANT_BOOL. Setting true sends -1 and false sends 0.
    /// </summary>
    [DispId(1284)]
    bool Visible
    {
      // The getter and setter of Visible share DispId 1284 and occupy two adjacent vtable slots.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1284)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1284)]
      [param: In]
      set;
    }

    /// <summary>
    /// Returns a VARIANT holding an array of the new objects. CenterPoint must be a VARIANT
    /// wrapping a three-element double array, for example new double[] { 0, 0, 0 }.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1285)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In] [MarshalAs(UnmanagedType.Struct)] object CenterPoint);

    /// <summary>
    /// Row, column and level counts include the original object, so 2 by 3 by 1 gives six objects
    /// in total, five of them new.
    /// </summary>
    [DispId(1286)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

    /// <summary>
    /// The single bool argument is passed by value as VARIANT_BOOL. Nothing is returned, but a
    /// failing HRESULT still becomes an exception.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1287)]
    void Highlight([In] bool HighlightFlag);

    /// <summary>
    /// The new object comes back over IDispatch as plain object. Reaching its members early-bound
    /// needs a cast to an interface it supports, and that cast queries the COM object.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    [DispId(1288)]
    object Copy();

    /// <summary>
    /// Points go in as VARIANTs wrapping double[3]; the object moves by ToPoint minus FromPoint, so
    /// from (1,1,0) to (4,5,0) shifts it by (3,4,0).
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1289)]
    void Move([In] [MarshalAs(UnmanagedType.Struct)] object FromPoint, [In] [MarshalAs(UnmanagedType.Struct)] object ToPoint);

    /// <summary>
    /// RotationAngle is in radians: 90 degrees is Math.PI / 2, about 1.5708.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1290)]
    void Rotate([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

    /// <summary>
    /// Point1 and Point2 define the axis, and their order sets the sense of positive rotation.
    /// </summary>
    [DispId(1291)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void Rotate3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

    /// <summary>
    /// Returns the mirrored copy and leaves the source object in place.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1292)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Mirror([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2);

    /// <summary>
    /// Unlike Point1 and Point2, the third parameter is spelled point3 in lower case. C# named
    /// arguments must use that exact spelling.
    /// </summary>
    [DispId(1293)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    object Mirror3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] [MarshalAs(UnmanagedType.Struct)] object point3);

    /// <summary>
    /// A ScaleFactor of 2 doubles distances from BasePoint; the factor must be greater than zero.
    /// </summary>
    [DispId(1294)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void ScaleEntity([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

    /// <summary>
    /// Expects a VARIANT wrapping a 4 by 4 double array, so a flat 16-element array does not fit
    /// this parameter.
    /// </summary>
    [DispId(1295)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void TransformBy([In] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

    /// <summary>
    /// Regenerates the object's display; call it after a batch of property changes so they become
    /// visible.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1296)]
    void Update();

    /// <summary>
    /// Both outputs are VARIANTs wrapping double[3] corners of an axis-aligned box in world
    /// coordinates.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1297)]
    void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] [Out] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] [Out] out object MaxPoint);

    /// <summary>
    /// Returns a VARIANT of doubles taken three at a time as points, so six values mean two
    /// intersections; no intersection gives an empty result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Struct)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1298)]
    object IntersectWith([In] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] [ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

    /// <summary>
    /// PlotStyleName uses the same BSTR get and set pattern as Layer, under DispId 1299.
    /// </summary>
    [DispId(1299)]
    string PlotStyleName
    {
      // The getter returns a fresh managed string copied from the BSTR on each call.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1299)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1299)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// AcLineWeight crosses as its underlying integer. C# lets any integer be cast to the enum, so
    /// an undefined value compiles and is sent unchanged, and the object decides whether to accept
    /// it.
    /// </summary>
    [ComAliasName("TeighaX.ACAD_LWEIGHT")]
    [DispId(1300)]
    AcLineWeight Lineweight
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1300)]
      [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
      get;
      // The setter's value is marked [In] only, so nothing the object does to it flows back into
      // the managed enum variable.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1300)]
      [param: In]
      [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
      set;
    }

    /// <summary>
    /// Hyperlinks is read-only and typed as IAcadHyperlinks through UnmanagedType.Interface, so the
    /// collection is usable without a cast.
    /// </summary>
    [DispId(1301)]
    IAcadHyperlinks Hyperlinks
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1301)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    /// <summary>
    /// DispId 1399 is declared before 1397 and 1398. DispIds need not ascend, only stay unique and
    /// match the type library, while the vtable follows declaration order.
    /// </summary>
    [DispId(1399)]
    string Material
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1399)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1399)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// EntityName and EntityType are hidden by flag 64 and kept only for their vtable slots.
    /// </summary>
    [DispId(1397)]
    string EntityName
    {
      // The hidden flag sits on the getter here, not on the property declaration, so it describes
      // the accessor method in the type library.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1397)]
      [TypeLibFunc(64)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(1398)]
    int EntityType
    {
      // EntityType returns a plain int with no enum or alias, so the value comes back as a raw
      // number.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1398)]
      [TypeLibFunc(64)]
      get;
    }

    /// <summary>
    /// Lower-case name as the type library declares it; renaming it changes the late-bound name
    /// callers use.
    /// </summary>
    [ComAliasName("TeighaX.ACAD_COLOR")]
    [DispId(1280)]
    ACAD_COLOR color
    {
      // Both accessors of color carry the hidden flag and share DispId 1280, one below Layer's
      // 1281, although color is declared much later.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1280)]
      [TypeLibFunc(64)]
      [return: ComAliasName("TeighaX.ACAD_COLOR")]
      get;
      // The ACAD_COLOR value is sent as its integer. The [In] and alias attributes on the
      // parameter mirror those on the getter's return.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1280)]
      [TypeLibFunc(64)]
      [param: In]
      [param: ComAliasName("TeighaX.ACAD_COLOR")]
      set;
    }

    /// <summary>
    /// Normal of the dimension's plane, carried as a VARIANT wrapping double[3].
    /// </summary>
    [DispId(1537)]
    object Normal
    {
      // Normal comes back as a VARIANT converted to object, and the caller must cast it to the
      // array type it holds before reading coordinates.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1537)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
      // Setting Normal wraps the managed value in a VARIANT; a double[] becomes a VARIANT holding
      // a SAFEARRAY of doubles.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1537)]
      [param: In]
      [param: MarshalAs(UnmanagedType.Struct)]
      set;
    }

    /// <summary>
    /// Angles with the ACAD_ANGLE alias are in radians.
    /// </summary>
    [ComAliasName("TeighaX.ACAD_ANGLE")]
    [DispId(1538)]
    double Rotation
    {
      // Angles read here are radians, so 45 degrees reads as Math.PI / 4, about 0.7854.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1538)]
      [return: ComAliasName("TeighaX.ACAD_ANGLE")]
      get;
      // To set an angle given in degrees, multiply by Math.PI / 180: 30 degrees becomes about
      // 0.5236.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1538)]
      [param: In]
      [param: ComAliasName("TeighaX.ACAD_ANGLE")]
      set;
    }

    /// <summary>
    /// VARIANT wrapping double[3]; setting it relocates the text, depending on the TextMovement
    /// setting.
    /// </summary>
    [DispId(1539)]
    object TextPosition
    {
      // TextPosition returns a VARIANT as object, handled like Normal: cast before use.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1539)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
      // The position goes in as a VARIANT. A double[] argument is wrapped as a SAFEARRAY of
      // doubles, as for Normal.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1539)]
      [param: In]
      [param: MarshalAs(UnmanagedType.Struct)]
      set;
    }

    /// <summary>
    /// TextRotation uses the same radian alias as Rotation, so 180 degrees is Math.PI, about
    /// 3.1416.
    /// </summary>
    [ComAliasName("TeighaX.ACAD_ANGLE")]
    [DispId(1540)]
    double TextRotation
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1540)]
      [return: ComAliasName("TeighaX.ACAD_ANGLE")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1540)]
      [param: In]
      [param: ComAliasName("TeighaX.ACAD_ANGLE")]
      set;
    }

    /// <summary>
    /// Replaces the measured text; an empty string brings the measured value back.
    /// </summary>
    [DispId(1541)]
    string TextOverride
    {
      // Each read returns a new managed copy of the override text.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1541)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      // A null string crosses as a null BSTR pointer and an empty string as a zero-length BSTR, so
      // the two are not the same value on the COM side.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1541)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// StyleName is a name carried in a BSTR with the same get and set pattern as Layer.
    /// </summary>
    [DispId(1542)]
    string StyleName
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1542)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1542)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// TextColor uses the ACAD_COLOR enum like color, but under its own DispId 1546 and without the
    /// hidden flag.
    /// </summary>
    [DispId(1546)]
    [ComAliasName("TeighaX.ACAD_COLOR")]
    ACAD_COLOR TextColor
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1546)]
      [return: ComAliasName("TeighaX.ACAD_COLOR")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1546)]
      [param: In]
      [param: ComAliasName("TeighaX.ACAD_COLOR")]
      set;
    }

    /// <summary>
    /// DecimalSeparator is a string, so even a single character such as a comma goes in as a
    /// one-character string.
    /// </summary>
    [DispId(1548)]
    string DecimalSeparator
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1548)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1548)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// Distance between the text and the dimension line, in drawing units.
    /// </summary>
    [DispId(1549)]
    double TextGap
    {
      // TextGap is a plain double with no alias attribute, so it crosses unchanged in both
      // directions.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1549)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1549)]
      [param: In]
      set;
    }

    /// <summary>
    /// TextPrefix and TextSuffix each use the BSTR get and set pattern, under DispIds 1551 and
    /// 1552.
    /// </summary>
    [DispId(1551)]
    string TextPrefix
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1551)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1551)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [DispId(1552)]
    string TextSuffix
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1552)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1552)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// Overall scale for sizes such as text height and arrowheads; 2.0 makes them twice as large.
    /// </summary>
    [DispId(1553)]
    [ComAliasName("TeighaX.ACAD_NOUNITS")]
    double ScaleFactor
    {
      // ScaleFactor's getter and setter share DispId 1553. Being a double, the value crosses
      // without conversion.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1553)]
      [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1553)]
      [param: In]
      [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
      set;
    }

    /// <summary>
    /// The enum value crosses as its integer, like the other enum-typed properties in this
    /// interface.
    /// </summary>
    [ComAliasName("TeighaX.AcDimVerticalJustification")]
    [DispId(1554)]
    AcDimVerticalJustification VerticalTextPosition
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1554)]
      [return: ComAliasName("TeighaX.AcDimVerticalJustification")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1554)]
      [param: In]
      [param: ComAliasName("TeighaX.AcDimVerticalJustification")]
      set;
    }

    /// <summary>
    /// TolerancePrecision shares the AcDimPrecision type with TextPrecision (DispId 36), but the
    /// two are separate properties with separate DispIds and slots.
    /// </summary>
    [DispId(1555)]
    [ComAliasName("TeighaX.AcDimPrecision")]
    AcDimPrecision TolerancePrecision
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1555)]
      [return: ComAliasName("TeighaX.AcDimPrecision")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1555)]
      [param: In]
      [param: ComAliasName("TeighaX.AcDimPrecision")]
      set;
    }

    /// <summary>
    /// ToleranceHeightScale is a unitless double, like ScaleFactor.
    /// </summary>
    [DispId(1556)]
    [ComAliasName("TeighaX.ACAD_NOUNITS")]
    double ToleranceHeightScale
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1556)]
      [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1556)]
      [param: In]
      [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
      set;
    }

    /// <summary>
    /// ToleranceLowerLimit and ToleranceUpperLimit only show when ToleranceDisplay selects a
    /// tolerance method that uses them.
    /// </summary>
    [DispId(1557)]
    double ToleranceLowerLimit
    {
      // The lower limit's getter and setter share DispId 1557. The upper limit is declared
      // separately further down.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1557)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1557)]
      [param: In]
      set;
    }

    /// <summary>
    /// TextMovement is declared between the two tolerance limits, so its slots fall between theirs;
    /// grouping the limits together would shift it.
    /// </summary>
    [DispId(1558)]
    [ComAliasName("TeighaX.AcDimTextMovement")]
    AcDimTextMovement TextMovement
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1558)]
      [return: ComAliasName("TeighaX.AcDimTextMovement")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1558)]
      [param: In]
      [param: ComAliasName("TeighaX.AcDimTextMovement")]
      set;
    }

    /// <summary>
    /// ToleranceDisplay is an enum property at DispId 1559, declared just before
    /// ToleranceJustification at 1560.
    /// </summary>
    [ComAliasName("TeighaX.AcDimToleranceMethod")]
    [DispId(1559)]
    AcDimToleranceMethod ToleranceDisplay
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1559)]
      [return: ComAliasName("TeighaX.AcDimToleranceMethod")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1559)]
      [param: In]
      [param: ComAliasName("TeighaX.AcDimToleranceMethod")]
      set;
    }

    /// <summary>
    /// ToleranceJustification's accessors take the slots right after ToleranceDisplay's.
    /// </summary>
    [ComAliasName("TeighaX.AcDimToleranceJustify")]
    [DispId(1560)]
    AcDimToleranceJustify ToleranceJustification
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1560)]
      [return: ComAliasName("TeighaX.AcDimToleranceJustify")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1560)]
      [param: In]
      [param: ComAliasName("TeighaX.AcDimToleranceJustify")]
      set;
    }

    /// <summary>
    /// The upper limit at 1561 is declared four members after the lower limit at 1557. Each keeps
    /// its own position, so they cannot be moved next to each other without renumbering the slots
    /// between.
    /// </summary>
    [DispId(1561)]
    double ToleranceUpperLimit
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1561)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1561)]
      [param: In]
      set;
    }

    /// <summary>
    /// TextStyle is a name in a BSTR, separate from StyleName at 1542 by DispId and slot.
    /// </summary>
    [DispId(1562)]
    string TextStyle
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1562)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1562)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// DispIds jump from 1563 to 1565 here. Gaps such as 1564, 1547 and 1550 are allowed because
    /// late binding looks members up by number, not by position.
    /// </summary>
    [DispId(1563)]
    double TextHeight
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1563)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1563)]
      [param: In]
      set;
    }

    /// <summary>
    /// This and the next three bools each marshal as VARIANT_BOOL, so true crosses as -1 and false
    /// as 0 in both directions.
    /// </summary>
    [DispId(1565)]
    bool SuppressLeadingZeros
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1565)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1565)]
      [param: In]
      set;
    }

    [DispId(1566)]
    bool SuppressTrailingZeros
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1566)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1566)]
      [param: In]
      set;
    }

    /// <summary>
    /// The tolerance zero-suppression pair, DispIds 1569 and 1570, is declared right after the main
    /// pair at 1565 and 1566.
    /// </summary>
    [DispId(1569)]
    bool ToleranceSuppressLeadingZeros
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1569)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1569)]
      [param: In]
      set;
    }

    [DispId(1570)]
    bool ToleranceSuppressTrailingZeros
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1570)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1570)]
      [param: In]
      set;
    }

    /// <summary>
    /// TextFill is a bool; TextFillColor follows it in both DispId (1572) and slot order.
    /// </summary>
    [DispId(1571)]
    bool TextFill
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1571)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1571)]
      [param: In]
      set;
    }

    /// <summary>
    /// TextFillColor is another ACAD_COLOR enum value passed as its integer.
    /// </summary>
    [ComAliasName("TeighaX.ACAD_COLOR")]
    [DispId(1572)]
    ACAD_COLOR TextFillColor
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1572)]
      [return: ComAliasName("TeighaX.ACAD_COLOR")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(1572)]
      [param: In]
      [param: ComAliasName("TeighaX.ACAD_COLOR")]
      set;
    }

    /// <summary>
    /// DispIds 37 to 41 and 13 to 90 belong to the dimension-specific members; their order here
    /// fixes their vtable slots.
    /// </summary>
    [DispId(37)]
    object ExtLine1StartPoint
    {
      // Each extension-line point is read as a VARIANT and comes back as object to be cast before
      // its coordinates are read.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(37)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
      // Setting a point passes it wrapped in a VARIANT. A double[] becomes a SAFEARRAY of doubles,
      // as for Normal and TextPosition.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(37)]
      [param: In]
      [param: MarshalAs(UnmanagedType.Struct)]
      set;
    }

    /// <summary>
    /// ExtLine1EndPoint follows the same VARIANT get and set pattern at DispId 38.
    /// </summary>
    [DispId(38)]
    object ExtLine1EndPoint
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(38)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(38)]
      [param: In]
      [param: MarshalAs(UnmanagedType.Struct)]
      set;
    }

    /// <summary>
    /// The second extension line's points use DispIds 39 and 40 and take the slots right after the
    /// first line's.
    /// </summary>
    [DispId(39)]
    object ExtLine2StartPoint
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(39)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(39)]
      [param: In]
      [param: MarshalAs(UnmanagedType.Struct)]
      set;
    }

    /// <summary>
    /// ExtLine2EndPoint is the last point property. The enum-typed AngleFormat at 41 comes next.
    /// </summary>
    [DispId(40)]
    object ExtLine2EndPoint
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(40)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(40)]
      [param: In]
      [param: MarshalAs(UnmanagedType.Struct)]
      set;
    }

    /// <summary>
    /// Sets the angle units for the measured text, for example degrees or radians, independently of
    /// how Measurement returns its value.
    /// </summary>
    [ComAliasName("TeighaX.AcAngleUnits")]
    [DispId(41)]
    AcAngleUnits AngleFormat
    {
      // AcAngleUnits crosses as its integer. An undefined integer cast to the enum is still sent,
      // and the object decides what to do with it.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(41)]
      [return: ComAliasName("TeighaX.AcAngleUnits")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(41)]
      [param: In]
      [param: ComAliasName("TeighaX.AcAngleUnits")]
      set;
    }

    /// <summary>
    /// DispIds drop from 41 back to 13 here. Late binding finds members by DispId, but early
    /// binding follows this declaration order, so the jump does not reorder any slots.
    /// </summary>
    [ComAliasName("TeighaX.ACAD_COLOR")]
    [DispId(13)]
    ACAD_COLOR DimensionLineColor
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(13)]
      [return: ComAliasName("TeighaX.ACAD_COLOR")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(13)]
      [param: In]
      [param: ComAliasName("TeighaX.ACAD_COLOR")]
      set;
    }

    /// <summary>
    /// ExtensionLineColor at 14 uses the same ACAD_COLOR enum as DimensionLineColor.
    /// </summary>
    [ComAliasName("TeighaX.ACAD_COLOR")]
    [DispId(14)]
    ACAD_COLOR ExtensionLineColor
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(14)]
      [return: ComAliasName("TeighaX.ACAD_COLOR")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(14)]
      [param: In]
      [param: ComAliasName("TeighaX.ACAD_COLOR")]
      set;
    }

    /// <summary>
    /// ExtensionLineExtend is a plain double with no alias, so the value crosses unchanged.
    /// </summary>
    [DispId(17)]
    double ExtensionLineExtend
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(17)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(17)]
      [param: In]
      set;
    }

    /// <summary>
    /// Fit is an AcDimFit enum passed as its integer value.
    /// </summary>
    [ComAliasName("TeighaX.AcDimFit")]
    [DispId(18)]
    AcDimFit Fit
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(18)]
      [return: ComAliasName("TeighaX.AcDimFit")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(18)]
      [param: In]
      [param: ComAliasName("TeighaX.AcDimFit")]
      set;
    }

    /// <summary>
    /// HorizontalTextPosition at 20 pairs by type with VerticalTextPosition at 1554, but the two
    /// sit far apart in both DispId and slot.
    /// </summary>
    [DispId(20)]
    [ComAliasName("TeighaX.AcDimHorizontalJustification")]
    AcDimHorizontalJustification HorizontalTextPosition
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(20)]
      [return: ComAliasName("TeighaX.AcDimHorizontalJustification")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(20)]
      [param: In]
      [param: ComAliasName("TeighaX.AcDimHorizontalJustification")]
      set;
    }

    /// <summary>
    /// ExtensionLineWeight uses the AcLineWeight enum like Lineweight, under its own DispId 23.
    /// </summary>
    [DispId(23)]
    [ComAliasName("TeighaX.ACAD_LWEIGHT")]
    AcLineWeight ExtensionLineWeight
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(23)]
      [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(23)]
      [param: In]
      [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
      set;
    }

    /// <summary>
    /// This and the following bool properties up to TextOutsideAlign each marshal as VARIANT_BOOL,
    /// with true as -1.
    /// </summary>
    [DispId(25)]
    bool DimLine1Suppress
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(25)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(25)]
      [param: In]
      set;
    }

    [DispId(26)]
    bool DimLine2Suppress
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(26)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(26)]
      [param: In]
      set;
    }

    /// <summary>
    /// The extension-line suppression pair, 27 and 28, follows the dimension-line pair, 25 and 26,
    /// in both DispId and slot order.
    /// </summary>
    [DispId(27)]
    bool ExtLine1Suppress
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(27)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(27)]
      [param: In]
      set;
    }

    [DispId(28)]
    bool ExtLine2Suppress
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(28)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(28)]
      [param: In]
      set;
    }

    /// <summary>
    /// DimLineInside at 29 and the next three bools each hold one get and one set slot in
    /// declaration order.
    /// </summary>
    [DispId(29)]
    bool DimLineInside
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(29)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(29)]
      [param: In]
      set;
    }

    [DispId(30)]
    bool TextInsideAlign
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(30)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(30)]
      [param: In]
      set;
    }

    [DispId(31)]
    bool TextInside
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(31)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(31)]
      [param: In]
      set;
    }

    [DispId(32)]
    bool ForceLineInside
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(32)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(32)]
      [param: In]
      set;
    }

    [DispId(33)]
    bool TextOutsideAlign
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(33)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(33)]
      [param: In]
      set;
    }

    /// <summary>
    /// TextPrecision (36) is declared before ExtensionLineOffset (35). Declaration order, not
    /// DispId order, sets the slots, so TextPrecision's accessors come first.
    /// </summary>
    [ComAliasName("TeighaX.AcDimPrecision")]
    [DispId(36)]
    AcDimPrecision TextPrecision
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(36)]
      [return: ComAliasName("TeighaX.AcDimPrecision")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(36)]
      [param: In]
      [param: ComAliasName("TeighaX.AcDimPrecision")]
      set;
    }

    /// <summary>
    /// ExtensionLineOffset is a plain double at DispId 35.
    /// </summary>
    [DispId(35)]
    double ExtensionLineOffset
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(35)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(35)]
      [param: In]
      set;
    }

    /// <summary>
    /// DimensionLineWeight at 60 uses the same AcLineWeight enum as ExtensionLineWeight.
    /// </summary>
    [ComAliasName("TeighaX.ACAD_LWEIGHT")]
    [DispId(60)]
    AcLineWeight DimensionLineWeight
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(60)]
      [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(60)]
      [param: In]
      [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
      set;
    }

    /// <summary>
    /// ArrowheadSize is a plain double with get and set under DispId 61.
    /// </summary>
    [DispId(61)]
    double ArrowheadSize
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(61)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(61)]
      [param: In]
      set;
    }

    /// <summary>
    /// Arrowhead1Type and Arrowhead2Type share the AcDimArrowheadType enum, under DispIds 62 and
    /// 63.
    /// </summary>
    [DispId(62)]
    [ComAliasName("TeighaX.AcDimArrowheadType")]
    AcDimArrowheadType Arrowhead1Type
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(62)]
      [return: ComAliasName("TeighaX.AcDimArrowheadType")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(62)]
      [param: In]
      [param: ComAliasName("TeighaX.AcDimArrowheadType")]
      set;
    }

    [DispId(63)]
    [ComAliasName("TeighaX.AcDimArrowheadType")]
    AcDimArrowheadType Arrowhead2Type
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(63)]
      [return: ComAliasName("TeighaX.AcDimArrowheadType")]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(63)]
      [param: In]
      [param: ComAliasName("TeighaX.AcDimArrowheadType")]
      set;
    }

    /// <summary>
    /// Read-only angle in radians, worked out from the extension-line points; 90 degrees reads as
    /// about 1.5708.
    /// </summary>
    [DispId(64)]
    [ComAliasName("TeighaX.ACAD_ANGLE")]
    double Measurement
    {
      // Only a getter exists, so the value cannot be assigned. To show degrees, multiply by 180 /
      // Math.PI: a reading of about 0.5236 gives 30.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(64)]
      [return: ComAliasName("TeighaX.ACAD_ANGLE")]
      get;
    }

    /// <summary>
    /// Block names only apply when the matching arrowhead type is a user-defined block; an empty
    /// name leaves the default arrowhead.
    /// </summary>
    [DispId(65)]
    string Arrowhead1Block
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(65)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(65)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// Arrowhead2Block mirrors Arrowhead1Block's BSTR pattern at DispId 66.
    /// </summary>
    [DispId(66)]
    string Arrowhead2Block
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(66)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(66)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// DimensionLinetype at 80 and the two extension-line linetypes at 81 and 82 are separate BSTR
    /// properties.
    /// </summary>
    [DispId(80)]
    string DimensionLinetype
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(80)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(80)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [DispId(81)]
    string ExtLine1Linetype
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(81)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(81)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [DispId(82)]
    string ExtLine2Linetype
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(82)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(82)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// ExtLineFixedLenSuppress is a VARIANT_BOOL property declared just before the length it pairs
    /// with.
    /// </summary>
    [DispId(83)]
    bool ExtLineFixedLenSuppress
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(83)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(83)]
      [param: In]
      set;
    }

    /// <summary>
    /// Fixed extension-line length, used only when ExtLineFixedLenSuppress is true.
    /// </summary>
    [DispId(84)]
    double ExtLineFixedLen
    {
      // ExtLineFixedLen is a plain double under DispId 84.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(84)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(84)]
      [param: In]
      set;
    }

    /// <summary>
    /// Members 85 to 90 describe the constraint parameter the dimension can carry;
    /// DimConstrExpression and DimConstrValue are strings, so numeric values go in as text.
    /// </summary>
    [DispId(85)]
    bool DimConstrForm
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(85)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(85)]
      [param: In]
      set;
    }

    /// <summary>
    /// DimConstrReference is another VARIANT_BOOL flag, at DispId 86.
    /// </summary>
    [DispId(86)]
    bool DimConstrReference
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(86)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(86)]
      [param: In]
      set;
    }

    /// <summary>
    /// DimConstrName is sent as a BSTR, and a null string crosses as a null BSTR pointer.
    /// </summary>
    [DispId(87)]
    string DimConstrName
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(87)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(87)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [DispId(88)]
    string DimConstrExpression
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(88)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(88)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// Because DimConstrValue is a string, a number such as 1.5 must be formatted as text first.
    /// The culture used for that formatting decides the decimal mark in the string sent.
    /// </summary>
    [DispId(89)]
    string DimConstrValue
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(89)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(89)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// DimConstrDesc is the last member declared. Inserting a member above it would shift the slot
    /// of each member after the insertion point, including these two accessors.
    /// </summary>
    [DispId(90)]
    string DimConstrDesc
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(90)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      // The setter's BSTR is built for the call and freed by the marshaller once the call returns.
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
      [DispId(90)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }
  }
}
