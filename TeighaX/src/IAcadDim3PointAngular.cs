/*
 * Declares a COM interface that .NET code uses to drive a native dimension object: reading and
 * setting its points, text, tolerance, arrowhead, line and constraint settings, and running entity
 * operations such as move, rotate, mirror, copy and intersect. The runtime supplies every member
 * body and forwards each call to the native object. Strings travel as BSTR, points and other
 * loosely typed values as VARIANT objects, and object references as IDispatch or typed interface
 * pointers. No state is kept on the managed side; every read and write goes to the native object.
 * A caller gets an instance by casting a COM object to this interface, which queries the native
 * object for the Guid below.
 */
namespace TeighaX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface ID sent to QueryInterface when a runtime callable wrapper is cast
    /// to this type, so a cast fails with InvalidCastException if the native object does not report
    /// this ID. With no InterfaceType attribute, a ComImport interface is treated as dual.
    /// Early-bound calls therefore go through vtable slots in declaration order. The CLR does not
    /// place inherited members in a ComImport interface's vtable, so every slot the native
    /// interface exposes is declared here again, in native order.
    /// </summary>
    [TypeLibType(4160), Guid("B0E595FE-21A5-4C67-A916-4689ABA37E62")]
    [ComImport]
    public interface IAcadDim3PointAngular : IAcadDimension
    {
        /// <summary>
        /// Slot numbering for a dual interface starts after the seven IUnknown and IDispatch
        /// methods. The Handle getter takes slot 7, the ObjectName getter slot 8, GetXData slot 9
        /// and SetXData slot 10. Inserting, removing or reordering any member shifts every later
        /// slot and sends calls to the wrong native method.
        /// </summary>
        [DispId(0x400)]
        string Handle { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x400)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x401)]
        string ObjectName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x401)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// AppName is passed as a BSTR, and both results come back as VARIANTs unpacked into
        /// objects. An empty VARIANT arrives as null, so callers should check both outputs before
        /// casting them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Nothing in this declaration ties XDataType to XDataValue, so the compiler accepts any
        /// pair of objects. PreserveSig is not set, so a failing HRESULT from the native call is
        /// thrown as an exception rather than returned.
        /// </summary>
        [DispId(0x403), MethodImpl(MethodImplOptions.InternalCall)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        /// <summary>
        /// Delete and Erase are both parameterless void calls, but each owns its own vtable slot.
        /// Both must stay declared even if only one is used.
        /// </summary>
        [DispId(0x404), MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
        [DispId(0x405)]
        int ObjectID { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x405)] get; }
        /// <summary>
        /// The result is marshalled as a raw IDispatch pointer typed as object. Callers must cast
        /// it to a COM interface, which triggers QueryInterface, or use dynamic, which goes through
        /// IDispatch by name.
        /// </summary>
        [DispId(0x406)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x406)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// The returned interface pointer is wrapped in a runtime callable wrapper. The native
        /// object stays referenced until that wrapper is collected or released with
        /// Marshal.ReleaseComObject.
        /// </summary>
        [DispId(0x407)]
        IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x407)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x408)]
        bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x408)] get; }
        /// <summary>
        /// This is declared as a method rather than as a property getter, and the returned pointer
        /// is wrapped as an IAcadDictionary runtime callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        /// <summary>
        /// Both ObjectID and OwnerID are get-only ints, so each is a single getter slot with no
        /// setter.
        /// </summary>
        [DispId(0x40a)]
        int OwnerID { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40a)] get; }
        [DispId(0x40b)]
        object Document { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40b)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// The DispId 0x475 is out of numeric step with its neighbours. DispIds only steer
        /// late-bound IDispatch calls, while early-bound calls use the position in this list, so
        /// the two numberings must not be aligned by reordering.
        /// </summary>
        [DispId(0x475), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)]
        void Erase();
        /// <summary>
        /// TrueColor comes before Layer even though its DispId is higher. Counting from Handle at
        /// slot 7, the TrueColor getter sits at slot 20 and its setter at 21, then Layer takes 22
        /// and 23. Sorting members by DispId would move these slots.
        /// </summary>
        [DispId(0x516)]
        IAcadAcCmColor TrueColor { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x516)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x516)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        /// <summary>
        /// Strings passed to the setter are marshalled as BSTR, and a null string becomes a null
        /// BSTR rather than an empty one.
        /// </summary>
        [DispId(0x501)]
        string Layer { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x501)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x501)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x502)]
        string Linetype { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x502)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x502)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// ComAliasName only records the type library alias. Marshalling uses the underlying CLR
        /// type, a double here, so the alias adds no conversion or range check. The same holds for
        /// the ACAD_ANGLE, ACAD_COLOR and AcLineWeight aliases below.
        /// </summary>
        [DispId(0x503), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x503)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x503)] [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set; }
        /// <summary>
        /// A bool in a COM interop signature with no MarshalAs marshals as VARIANT_BOOL, so true
        /// crosses the boundary as -1 and false as 0.
        /// </summary>
        [DispId(0x504)]
        bool Visible { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x504)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x504)] [param: In] set; }
        /// <summary>
        /// CenterPoint and the return value are VARIANTs typed as object, so the compiler cannot
        /// check the point's shape. The caller must unpack whatever object the native side returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x505)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// The three int counts come first, then the three double distances, in the same row,
        /// column and level order. Swapping two counts still compiles and is only visible in the
        /// result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x506)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        /// <summary>
        /// HighlightFlag marshals as VARIANT_BOOL, like every other bool in this interface.
        /// </summary>
        [DispId(0x507), MethodImpl(MethodImplOptions.InternalCall)]
        void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// The result is the new object as an IDispatch pointer. Callers cast it to the interface
        /// they need, and that cast issues its own QueryInterface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x508)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        /// <summary>
        /// Both points are VARIANTs, so any object can be passed here. The only error feedback is
        /// an exception raised from a failing HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x509)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        /// <summary>
        /// RotationAngle carries no ComAliasName, so the declaration says nothing about its unit.
        /// It is passed through as a plain double.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50a)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        [DispId(0x50b), MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        /// <summary>
        /// Unlike Move and Rotate, Mirror returns an object, marshalled as IDispatch like Copy.
        /// </summary>
        [DispId(0x50c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        /// <summary>
        /// Parameter names do not affect vtable calls, so the lowercase point3 has no effect on
        /// early binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50d)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        /// <summary>
        /// ScaleFactor here is a parameter of this method. It is separate from the ScaleFactor
        /// property declared later, which has its own DispId and slots.
        /// </summary>
        [DispId(0x50e), MethodImpl(MethodImplOptions.InternalCall)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        /// <summary>
        /// The matrix is passed as a single VARIANT, and its layout is not constrained by this
        /// declaration.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50f)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [DispId(0x510), MethodImpl(MethodImplOptions.InternalCall)]
        void Update();
        /// <summary>
        /// Both corners come back as out VARIANTs. As with GetXData, an empty VARIANT arrives as
        /// null.
        /// </summary>
        [DispId(0x511), MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoundingBox([Out, MarshalAs(UnmanagedType.Struct)] out object MinPoint, [Out, MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// IntersectObject is marshalled as an IDispatch pointer, so it should be a COM object. The
        /// result is a VARIANT the caller must unpack and check for null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x512)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        /// <summary>
        /// PlotStyleName is a plain BSTR get and set pair occupying two consecutive slots.
        /// </summary>
        [DispId(0x513)]
        string PlotStyleName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x513)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x513)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [ComAliasName("TeighaX.ACAD_LWEIGHT"), DispId(0x514)]
        AcLineWeight Lineweight { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x514)] [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x514)] [param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")] set; }
        /// <summary>
        /// Hyperlinks has only a getter, so its single slot returns an interface pointer wrapped in
        /// a runtime callable wrapper.
        /// </summary>
        [DispId(0x515)]
        IAcadHyperlinks Hyperlinks { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x515)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x577)]
        string Material { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x577)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x577)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// EntityName and EntityType are get-only. Each takes a single slot and cannot be assigned
        /// from C#.
        /// </summary>
        [DispId(0x575)]
        string EntityName { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x575)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x576)]
        int EntityType { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x576), TypeLibFunc(0x40)] get; }
        /// <summary>
        /// The lowercase name color is the C# member name callers must use. It is a separate slot
        /// pair from TrueColor, and writing one is a different native call from writing the other.
        /// </summary>
        [DispId(0x500), ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x500), TypeLibFunc(0x40)] [return: ComAliasName("TeighaX.ACAD_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x500)] [param: In, ComAliasName("TeighaX.ACAD_COLOR")] set; }
        /// <summary>
        /// Normal is read and written as a VARIANT object, so a value read back has to be cast or
        /// unpacked by the caller.
        /// </summary>
        [DispId(0x601)]
        object Normal { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x601)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x601)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
        /// <summary>
        /// Rotation and TextRotation are two independent angle properties with separate DispIds and
        /// slots.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_ANGLE"), DispId(0x602)]
        double Rotation { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x602)] [return: ComAliasName("TeighaX.ACAD_ANGLE")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x602)] [param: In, ComAliasName("TeighaX.ACAD_ANGLE")] set; }
        [DispId(0x603)]
        object TextPosition { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x603)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x603)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(0x604), ComAliasName("TeighaX.ACAD_ANGLE")]
        double TextRotation { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x604)] [return: ComAliasName("TeighaX.ACAD_ANGLE")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x604)] [param: In, ComAliasName("TeighaX.ACAD_ANGLE")] set; }
        /// <summary>
        /// TextOverride, TextPrefix and TextSuffix are separate BSTR properties, each with its own
        /// get and set slot pair.
        /// </summary>
        [DispId(0x605)]
        string TextOverride { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x605)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x605)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x606)]
        string StyleName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x606)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x606)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [ComAliasName("TeighaX.ACAD_COLOR"), DispId(0x60a)]
        ACAD_COLOR TextColor { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60a)] [return: ComAliasName("TeighaX.ACAD_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60a)] [param: In, ComAliasName("TeighaX.ACAD_COLOR")] set; }
        [DispId(0x60c)]
        string DecimalSeparator { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60c)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60c)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// TextGap, like ToleranceLowerLimit, ToleranceUpperLimit and TextHeight, is a plain double
        /// with no ComAliasName.
        /// </summary>
        [DispId(0x60d)]
        double TextGap { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60d)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60d)] [param: In] set; }
        [DispId(0x60f)]
        string TextPrefix { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60f)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60f)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x610)]
        string TextSuffix { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x610)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x610)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// This property pair is unrelated to the ScaleEntity parameter of the same name; it has
        /// its own DispId, 0x611.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_NOUNITS"), DispId(0x611)]
        double ScaleFactor { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x611)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x611)] [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set; }
        [DispId(0x612), ComAliasName("TeighaX.AcDimVerticalJustification")]
        AcDimVerticalJustification VerticalTextPosition { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x612)] [return: ComAliasName("TeighaX.AcDimVerticalJustification")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x612)] [param: In, ComAliasName("TeighaX.AcDimVerticalJustification")] set; }
        [ComAliasName("TeighaX.AcDimPrecision"), DispId(0x613)]
        AcDimPrecision TolerancePrecision { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x613)] [return: ComAliasName("TeighaX.AcDimPrecision")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x613)] [param: In, ComAliasName("TeighaX.AcDimPrecision")] set; }
        [DispId(0x614), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ToleranceHeightScale { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x614)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x614)] [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set; }
        /// <summary>
        /// The lower and upper tolerance limits are not adjacent: three members sit between them.
        /// Grouping them would shift slots.
        /// </summary>
        [DispId(0x615)]
        double ToleranceLowerLimit { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x615)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x615)] [param: In] set; }
        [ComAliasName("TeighaX.AcDimTextMovement"), DispId(0x616)]
        AcDimTextMovement TextMovement { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x616)] [return: ComAliasName("TeighaX.AcDimTextMovement")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x616)] [param: In, ComAliasName("TeighaX.AcDimTextMovement")] set; }
        /// <summary>
        /// ToleranceDisplay and ToleranceJustification are typed with their own enum-named types,
        /// and each takes a get and set slot pair.
        /// </summary>
        [DispId(0x617), ComAliasName("TeighaX.AcDimToleranceMethod")]
        AcDimToleranceMethod ToleranceDisplay { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x617)] [return: ComAliasName("TeighaX.AcDimToleranceMethod")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x617)] [param: In, ComAliasName("TeighaX.AcDimToleranceMethod")] set; }
        [ComAliasName("TeighaX.AcDimToleranceJustify"), DispId(0x618)]
        AcDimToleranceJustify ToleranceJustification { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x618)] [return: ComAliasName("TeighaX.AcDimToleranceJustify")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x618)] [param: In, ComAliasName("TeighaX.AcDimToleranceJustify")] set; }
        [DispId(0x619)]
        double ToleranceUpperLimit { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x619)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x619)] [param: In] set; }
        [DispId(0x61a)]
        string TextStyle { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61a)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61a)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x61b)]
        double TextHeight { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61b)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61b)] [param: In] set; }
        /// <summary>
        /// The four zero-suppression flags are separate VARIANT_BOOL properties. The two tolerance
        /// flags are independent of the two text flags.
        /// </summary>
        [DispId(0x61d)]
        bool SuppressLeadingZeros { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61d)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61d)] [param: In] set; }
        [DispId(0x61e)]
        bool SuppressTrailingZeros { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61e)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61e)] [param: In] set; }
        [DispId(0x621)]
        bool ToleranceSuppressLeadingZeros { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x621)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x621)] [param: In] set; }
        [DispId(0x622)]
        bool ToleranceSuppressTrailingZeros { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x622)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x622)] [param: In] set; }
        /// <summary>
        /// TextFill and TextFillColor are independent properties; setting the color is a separate
        /// call from switching the fill.
        /// </summary>
        [DispId(0x623)]
        bool TextFill { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x623)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x623)] [param: In] set; }
        [ComAliasName("TeighaX.ACAD_COLOR"), DispId(0x624)]
        ACAD_COLOR TextFillColor { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x624)] [return: ComAliasName("TeighaX.ACAD_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x624)] [param: In, ComAliasName("TeighaX.ACAD_COLOR")] set; }
        /// <summary>
        /// DispIds drop here from 0x624 to 0x26. This is a second numbering range, and since
        /// declaration position alone drives early-bound calls, the block must stay where it is.
        /// </summary>
        [DispId(0x26)]
        object ExtLine1EndPoint { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x26)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x26)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
        /// <summary>
        /// The decimal DispId 40 equals 0x28, so it falls between 0x26 above and 0x2d below. The
        /// mix of decimal and hex literals has no effect on the value.
        /// </summary>
        [DispId(40)]
        object ExtLine2EndPoint { [MethodImpl(MethodImplOptions.InternalCall), DispId(40)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(40)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
        /// <summary>
        /// AngleVertex, like the two extension-line end points, is exchanged as a VARIANT object,
        /// so the caller picks and unpacks the point representation.
        /// </summary>
        [DispId(0x2d)]
        object AngleVertex { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2d)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2d)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
        /// <summary>
        /// TextPrecision and TolerancePrecision share the AcDimPrecision type but are distinct
        /// properties with different DispIds.
        /// </summary>
        [ComAliasName("TeighaX.AcDimPrecision"), DispId(0x24)]
        AcDimPrecision TextPrecision { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x24)] [return: ComAliasName("TeighaX.AcDimPrecision")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x24)] [param: In, ComAliasName("TeighaX.AcDimPrecision")] set; }
        [ComAliasName("TeighaX.AcAngleUnits"), DispId(0x29)]
        AcAngleUnits AngleFormat { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x29)] [return: ComAliasName("TeighaX.AcAngleUnits")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x29)] [param: In, ComAliasName("TeighaX.AcAngleUnits")] set; }
        /// <summary>
        /// The decimal DispIds 13 and 14 equal 0xd and 0xe, so they follow the 0x29 of AngleFormat
        /// as a separate run of numbers.
        /// </summary>
        [DispId(13), ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR DimensionLineColor { [MethodImpl(MethodImplOptions.InternalCall), DispId(13)] [return: ComAliasName("TeighaX.ACAD_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(13)] [param: In, ComAliasName("TeighaX.ACAD_COLOR")] set; }
        [ComAliasName("TeighaX.ACAD_COLOR"), DispId(14)]
        ACAD_COLOR ExtensionLineColor { [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] [return: ComAliasName("TeighaX.ACAD_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] [param: In, ComAliasName("TeighaX.ACAD_COLOR")] set; }
        /// <summary>
        /// ExtensionLineExtend and ExtensionLineOffset are both plain doubles but sit far apart in
        /// slot order.
        /// </summary>
        [DispId(0x11)]
        double ExtensionLineExtend { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)] [param: In] set; }
        [ComAliasName("TeighaX.AcDimFit"), DispId(0x12)]
        AcDimFit Fit { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12)] [return: ComAliasName("TeighaX.AcDimFit")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12)] [param: In, ComAliasName("TeighaX.AcDimFit")] set; }
        [DispId(20), ComAliasName("TeighaX.AcDimHorizontalJustification")]
        AcDimHorizontalJustification HorizontalTextPosition { [MethodImpl(MethodImplOptions.InternalCall), DispId(20)] [return: ComAliasName("TeighaX.AcDimHorizontalJustification")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(20)] [param: In, ComAliasName("TeighaX.AcDimHorizontalJustification")] set; }
        [ComAliasName("TeighaX.ACAD_LWEIGHT"), DispId(0x17)]
        AcLineWeight ExtensionLineWeight { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x17)] [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x17)] [param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")] set; }
        [DispId(0x19)]
        bool DimLine1Suppress { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x19)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x19)] [param: In] set; }
        [DispId(0x1a)]
        bool DimLine2Suppress { [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a)] [param: In] set; }
        [DispId(0x1b)]
        bool ExtLine1Suppress { [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x1c)]
        bool ExtLine2Suppress { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c)] [param: In] set; }
        /// <summary>
        /// DimLineInside, TextInsideAlign, TextInside, ForceLineInside and TextOutsideAlign are
        /// separate VARIANT_BOOL properties with consecutive DispIds from 0x1d to 0x21.
        /// </summary>
        [DispId(0x1d)]
        bool DimLineInside { [DispId(0x1d), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d)] [param: In] set; }
        [DispId(30)]
        bool TextInsideAlign { [DispId(30), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(30)] [param: In] set; }
        [DispId(0x1f)]
        bool TextInside { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f)] [param: In] set; }
        [DispId(0x20)]
        bool ForceLineInside { [DispId(0x20), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x20), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x21)]
        bool TextOutsideAlign { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x21)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x21)] [param: In] set; }
        [DispId(0x23)]
        double ExtensionLineOffset { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)] [param: In] set; }
        /// <summary>
        /// The decimal DispId 60 equals 0x3c, which starts the run continued by ArrowheadSize at
        /// 0x3d.
        /// </summary>
        [DispId(60), ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight DimensionLineWeight { [MethodImpl(MethodImplOptions.InternalCall), DispId(60)] [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get; [DispId(60), MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")] set; }
        [DispId(0x3d)]
        double ArrowheadSize { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3d)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3d)] [param: In] set; }
        /// <summary>
        /// Each arrowhead has a type property here and a block-name property further down. The two
        /// are separate slot pairs.
        /// </summary>
        [DispId(0x3e), ComAliasName("TeighaX.AcDimArrowheadType")]
        AcDimArrowheadType Arrowhead1Type { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3e)] [return: ComAliasName("TeighaX.AcDimArrowheadType")] get; [DispId(0x3e), MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("TeighaX.AcDimArrowheadType")] set; }
        [ComAliasName("TeighaX.AcDimArrowheadType"), DispId(0x3f)]
        AcDimArrowheadType Arrowhead2Type { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3f)] [return: ComAliasName("TeighaX.AcDimArrowheadType")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3f)] [param: In, ComAliasName("TeighaX.AcDimArrowheadType")] set; }
        /// <summary>
        /// Only a getter is declared, so Measurement cannot be assigned from C#. Adding a setter
        /// would insert a slot and shift every member after it.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_ANGLE"), DispId(0x40)]
        double Measurement { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40)] [return: ComAliasName("TeighaX.ACAD_ANGLE")] get; }
        /// <summary>
        /// Arrowhead1Block and Arrowhead2Block exchange block names as BSTR strings.
        /// </summary>
        [DispId(0x41)]
        string Arrowhead1Block { [DispId(0x41), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x41)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x42)]
        string Arrowhead2Block { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x42)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x42)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Both a getter and a setter are declared, matching the native get and set slots.
        /// Removing either accessor would drop a vtable slot and shift every member declared after it.
        /// </summary>
        [DispId(80)]
        string DimensionLinetype { [MethodImpl(MethodImplOptions.InternalCall), DispId(80)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(80), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The two extension-line linetypes are separate BSTR properties with consecutive DispIds
        /// 0x51 and 0x52.
        /// </summary>
        [DispId(0x51)]
        string ExtLine1Linetype { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x51)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x51)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x52)]
        string ExtLine2Linetype { [DispId(0x52), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x52), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The suppress flag and the length value are two separate properties, so writing
        /// ExtLineFixedLen is a different call from toggling its flag.
        /// </summary>
        [DispId(0x53)]
        bool ExtLineFixedLenSuppress { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x53)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x53)] [param: In] set; }
        [DispId(0x54)]
        double ExtLineFixedLen { [DispId(0x54), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x54), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// The DimConstr properties use consecutive DispIds 0x55 to 0x5a and are the last six
        /// members.
        /// </summary>
        [DispId(0x55)]
        bool DimConstrForm { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x55)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x55)] [param: In] set; }
        [DispId(0x56)]
        bool DimConstrReference { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x56)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x56)] [param: In] set; }
        [DispId(0x57)]
        string DimConstrName { [DispId(0x57), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x57), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x58)]
        string DimConstrExpression { [DispId(0x58), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x58), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// DimConstrValue is exchanged as a BSTR string, not as a double, so callers must convert
        /// numbers themselves.
        /// </summary>
        [DispId(0x59)]
        string DimConstrValue { [DispId(0x59), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x59)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// DimConstrDesc is the final slot pair. Appending new members after it is the only change
        /// that leaves every earlier slot in place.
        /// </summary>
        [DispId(0x5a)]
        string DimConstrDesc { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x5a)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x5a)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
