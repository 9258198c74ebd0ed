/*
 * Declares a COM-imported dual interface through which managed code reads and drives one native
 * aligned-dimension object. Every accessor and method has no managed body. The runtime turns each
 * call into a call on the native object. Strings cross as BSTR, points and other loosely typed
 * data as VARIANT, and related objects as interface or IDispatch pointers. The interface holds no
 * managed state, so every property read or write is a separate round trip to the native object,
 * and the server sees the calls in the order the caller makes them. Most properties pair a getter
 * and a setter under one dispatch id, and a few are read-only.
 */
namespace TeighaX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// ComImport with this Guid makes the runtime use the GUID as the interface id when a COM
    /// object is cast to this type, so a cast fails with InvalidCastException if the object's
    /// QueryInterface rejects it. FDual means calls can go through the vtable or through IDispatch.
    /// The runtime builds the vtable of a ComImport interface only from the members declared in it,
    /// in declaration order. Reordering, inserting or removing members therefore shifts every later
    /// slot and sends calls to the wrong native function.
    /// </summary>
    [ComImport, Guid("9E7FFD46-F51C-44CE-9C06-01EFE94B7E04"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAcadDimAligned : IAcadDimension
    {
        /// <summary>
        /// The getter carries the same DispId as the property, which is how late-bound callers
        /// reach it. The BSTR the server returns is converted to a managed string, and the interop
        /// marshaler frees the native BSTR. With no setter declared, assigning Handle does not
        /// compile.
        /// </summary>
        [DispId(0x400)]
        string Handle { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x400)] get; }
        [DispId(0x401)]
        string ObjectName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x401)] get; }
        /// <summary>
        /// Both results come back as VARIANT out parameters and are unboxed into plain objects. The
        /// caller must test their runtime types before casting, because nothing in this declaration
        /// fixes what the server puts in them. AppName is sent as a BSTR that exists only for the
        /// duration of the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Each object argument is packed into a VARIANT according to its CLR runtime type. For
        /// example, an int becomes VT_I4, a double VT_R8 and a string VT_BSTR. An array becomes a
        /// SAFEARRAY whose element type follows the array's element type, so a short[] and an int[]
        /// reach the server differently even when they hold the same numbers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x403)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        /// <summary>
        /// Takes and returns nothing. Its position in the declaration list, not its DispId, decides
        /// which vtable slot an early-bound call uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x404)]
        void Delete();
        /// <summary>
        /// A 32-bit integer read from the native object on each access. The property is read-only
        /// here, as is OwnerID further down.
        /// </summary>
        [DispId(0x405)]
        int ObjectID { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x405)] get; }
        /// <summary>
        /// The server's IDispatch pointer is wrapped in a runtime callable wrapper and returned as
        /// object. Casting it to a specific interface performs a QueryInterface, which throws
        /// InvalidCastException if the object does not support that interface.
        /// </summary>
        [DispId(0x406)]
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x406)] get; }
        /// <summary>
        /// TypeLibFunc(0x40) sets the hidden flag, which only affects visibility in type browsers:
        /// the property stays callable. The Interface marshaling returns a typed wrapper, so no
        /// cast is needed, unlike Application and Document.
        /// </summary>
        [DispId(0x407)]
        IAcadDatabase Database { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x407)] get; }
        /// <summary>
        /// The bool is marshaled with the COM-interop default, VARIANT_BOOL, on this read-only
        /// property and on every bool property below.
        /// </summary>
        [DispId(0x408)]
        bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x408)] get; }
        /// <summary>
        /// The MarshalAs on the return sends the native pointer back as a typed IAcadDictionary
        /// wrapper. What the server returns when HasExtensionDictionary is false cannot be told
        /// from this declaration.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        [DispId(0x40a)]
        int OwnerID { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40a)] get; }
        [DispId(0x40b)]
        object Document { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40b)] get; }
        /// <summary>
        /// Its DispId, 0x475, is out of numeric sequence with its neighbours, which is harmless.
        /// Late binding uses the DispId, while early binding uses the slot position after Document.
        /// The hidden flag matches the one on Database.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x475), TypeLibFunc(0x40)]
        void Erase();
        /// <summary>
        /// The getter and the setter share DispId 0x516, as property get and put do in IDispatch.
        /// The setter takes an interface pointer, so the value must be a COM object, or a managed
        /// object the runtime can expose as one, that implements IAcadAcCmColor.
        /// </summary>
        [DispId(0x516)]
        IAcadAcCmColor TrueColor { 
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x516)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x516)]
            set; }
        /// <summary>
        /// For the setter the runtime allocates a BSTR from the managed string for the call and
        /// releases it afterwards. A null string is sent as a null BSTR pointer rather than an
        /// empty one.
        /// </summary>
        [DispId(0x501)]
        string Layer { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x501)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x501)]
            set; }
        [DispId(0x502)]
        string Linetype { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x502)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x502)]
            set; }
        /// <summary>
        /// ComAliasName only records the type-library alias name for this double. It does not
        /// change how the value is marshaled, which stays a plain 8-byte floating-point value, and
        /// the same holds on every aliased member below.
        /// </summary>
        [DispId(0x503), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale { 
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x503)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x503)]
            set; }
        /// <summary>
        /// This single-line form carries exactly the same attributes as the expanded multi-line
        /// properties above. [param: In] marks the setter's value as flowing into the call only.
        /// </summary>
        [DispId(0x504)]
        bool Visible { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x504)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x504)] [param: In] set; }
        /// <summary>
        /// NumberOfObjects crosses as a 32-bit integer and AngleToFill as an 8-byte double.
        /// CenterPoint is packed into a VARIANT from its runtime type. The result is an unboxed
        /// VARIANT whose content is not typed by this declaration, so callers must inspect it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x505)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// The arguments are positional, and the three counts and the three distances each share a
        /// type. Passing rows and columns swapped, or the distances in the wrong order, compiles
        /// without warning and is sent to the server exactly as written.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x506)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        /// <summary>
        /// A single VARIANT_BOOL argument. The method returns nothing, so any failure the server
        /// reports surfaces as a COMException thrown by the runtime.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x507)]
        void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// The copy comes back as an IDispatch-based object and must be cast to reach typed
        /// members. Each cast is a QueryInterface on the new native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x508)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        /// <summary>
        /// Both points are separate VARIANTs built from their runtime types. They are sent in
        /// declaration order, first FromPoint and then ToPoint.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x509)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50a)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        /// <summary>
        /// Point1 and Point2 are VARIANTs and RotationAngle is a double passed by value. Their
        /// order is fixed by the declaration, and the two point arguments are interchangeable to
        /// the compiler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50b)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        /// <summary>
        /// The result is an IDispatch-based object, like Copy, and needs a cast for typed access.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50c)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        /// <summary>
        /// This takes three VARIANT points, one more than Mirror, and returns the same
        /// IDispatch-based result. The lower-case name of the third parameter has no effect on the
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50d)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50e)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        /// <summary>
        /// The matrix travels as one VARIANT. A CLR double[,] becomes a two-dimensional SAFEARRAY
        /// of VT_R8, while a jagged double[][] does not become a two-dimensional SAFEARRAY, so the
        /// managed array shape decides what the server receives.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50f)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x510)]
        void Update();
        /// <summary>
        /// Both corners come back as VARIANT out parameters unboxed into objects. The caller
        /// supplies no input, and the two results arrive together from a single call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x511)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// The other object is passed as an IDispatch pointer, so a plain managed object without a
        /// COM identity cannot stand in for it. The enum crosses as its underlying integer value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x512)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        [DispId(0x513)]
        string PlotStyleName { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x513)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x513)]
            set; }
        /// <summary>
        /// AcLineWeight crosses as its underlying integer. The ACAD_LWEIGHT alias is metadata only,
        /// the same as on ExtensionLineWeight and DimensionLineWeight below.
        /// </summary>
        [DispId(0x514), ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight { 
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x514)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x514)]
            set; }
        /// <summary>
        /// This property is read-only. The collection comes back as a typed interface wrapper, so a
        /// caller changes hyperlinks through the returned object rather than by assigning this
        /// property.
        /// </summary>
        [DispId(0x515)]
        IAcadHyperlinks Hyperlinks { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x515)] get; }
        [DispId(0x577)]
        string Material { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x577)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x577)]
            set; }
        /// <summary>
        /// This property is read-only and hidden through the 0x40 flag, the same as EntityType on
        /// the next member.
        /// </summary>
        [DispId(0x575)]
        string EntityName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x575)] get; }
        [DispId(0x576)]
        int EntityType { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x576)] get; }
        /// <summary>
        /// TypeLibFuncFlags.FHidden has the value 0x40, so the named flag here and the numeric 0x40
        /// on Database, Erase and EntityName set the same bit. The lower-case name is the managed
        /// name used for this member, and the late-bound DispId is 0x500.
        /// </summary>
        [DispId(0x500), ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color { 
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x500)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x500)]
            set; }
        /// <summary>
        /// The point is read and written as a whole VARIANT. Changing a returned value changes
        /// nothing on the native object until the value is assigned back through the setter, which
        /// is a separate call.
        /// </summary>
        [DispId(0x601)]
        object Normal { 
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x601)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x601)]
            set; }
        /// <summary>
        /// This is a plain double, and the ACAD_ANGLE alias does not change its marshaling.
        /// TextRotation below is a separate property with its own DispId, 0x604.
        /// </summary>
        [DispId(0x602), ComAliasName("TeighaX.ACAD_ANGLE")]
        double Rotation { 
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x602)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x602)]
            set; }
        /// <summary>
        /// Like Normal, this is a VARIANT property. Each get and each set is a separate round trip
        /// to the native object.
        /// </summary>
        [DispId(0x603)]
        object TextPosition { 
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x603)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x603)]
            set; }
        [DispId(0x604), ComAliasName("TeighaX.ACAD_ANGLE")]
        double TextRotation { 
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x604)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x604)]
            set; }
        /// <summary>
        /// A managed null is sent as a null BSTR, and an empty string as an allocated zero-length
        /// BSTR. The two can reach the server differently.
        /// </summary>
        [DispId(0x605)]
        string TextOverride { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x605)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x605)]
            set; }
        [DispId(0x606)]
        string StyleName { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x606)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x606)]
            set; }
        [DispId(0x60a), ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR TextColor { 
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x60a)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x60a)]
            set; }
        [DispId(0x60c)]
        string DecimalSeparator { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x60c)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x60c)]
            set; }
        /// <summary>
        /// The single-line form marshals the value as a plain double both ways.
        /// </summary>
        [DispId(0x60d)]
        double TextGap { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60d)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60d)] [param: In] set; }
        [DispId(0x60f)]
        string TextPrefix { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x60f)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x60f)]
            set; }
        [DispId(0x610)]
        string TextSuffix { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x610)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x610)]
            set; }
        [DispId(0x611), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ScaleFactor { 
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x611)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x611)]
            set; }
        /// <summary>
        /// The enum crosses as its underlying integer. A cast from an integer outside the enum's
        /// declared members still compiles and is sent unchanged.
        /// </summary>
        [DispId(0x612), ComAliasName("TeighaX.AcDimVerticalJustification")]
        AcDimVerticalJustification VerticalTextPosition { 
            [return: ComAliasName("TeighaX.AcDimVerticalJustification")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x612)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.AcDimVerticalJustification")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x612)]
            set; }
        [DispId(0x613), ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision TolerancePrecision { 
            [return: ComAliasName("TeighaX.AcDimPrecision")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x613)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.AcDimPrecision")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x613)]
            set; }
        [DispId(0x614), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ToleranceHeightScale { 
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x614)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x614)]
            set; }
        /// <summary>
        /// The lower limit and the upper limit, at 0x619, are independent properties. Setting both
        /// takes two calls, which the server receives in the caller's order.
        /// </summary>
        [DispId(0x615)]
        double ToleranceLowerLimit { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x615)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x615)] [param: In] set; }
        [DispId(0x616), ComAliasName("TeighaX.AcDimTextMovement")]
        AcDimTextMovement TextMovement { 
            [return: ComAliasName("TeighaX.AcDimTextMovement")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x616)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.AcDimTextMovement")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x616)]
            set; }
        [DispId(0x617), ComAliasName("TeighaX.AcDimToleranceMethod")]
        AcDimToleranceMethod ToleranceDisplay { 
            [return: ComAliasName("TeighaX.AcDimToleranceMethod")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x617)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.AcDimToleranceMethod")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x617)]
            set; }
        [DispId(0x618), ComAliasName("TeighaX.AcDimToleranceJustify")]
        AcDimToleranceJustify ToleranceJustification { 
            [return: ComAliasName("TeighaX.AcDimToleranceJustify")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x618)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.AcDimToleranceJustify")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x618)]
            set; }
        [DispId(0x619)]
        double ToleranceUpperLimit { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x619)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x619)] [param: In] set; }
        [DispId(0x61a)]
        string TextStyle { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x61a)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x61a)]
            set; }
        [DispId(0x61b)]
        double TextHeight { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61b)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61b)] [param: In] set; }
        [DispId(0x61d)]
        bool SuppressLeadingZeros { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61d)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61d)] [param: In] set; }
        [DispId(0x61e)]
        bool SuppressTrailingZeros { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61e)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61e)] [param: In] set; }
        [DispId(0x621)]
        bool ToleranceSuppressLeadingZeros { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x621)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x621)] [param: In] set; }
        [DispId(0x622)]
        bool ToleranceSuppressTrailingZeros { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x622)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x622)] [param: In] set; }
        [DispId(0x623)]
        bool TextFill { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x623)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x623)] [param: In] set; }
        [DispId(0x624), ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR TextFillColor { 
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x624)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x624)]
            set; }
        /// <summary>
        /// From here the DispIds restart at small numbers: 1, 2, 3 and so on. Late binding works by
        /// these numbers alone, so each one must match the id the server assigns. The vtable
        /// position still follows the declaration order.
        /// </summary>
        [DispId(1)]
        object ExtLine1Point { 
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            set; }
        [DispId(2)]
        object ExtLine2Point { 
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            set; }
        /// <summary>
        /// DispId 3 follows ExtLine2Point at 2 and precedes AltUnitsPrecision at 4.
        /// </summary>
        [DispId(3)]
        bool AltUnits { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] [param: In] set; }
        [DispId(4), ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision AltUnitsPrecision { [return: ComAliasName("TeighaX.AcDimPrecision")] [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [param: In] [param: ComAliasName("TeighaX.AcDimPrecision")] [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] set; }
        [DispId(5), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double AltUnitsScale { [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [param: In] [param: ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] set; }
        [DispId(6)]
        double AltRoundDistance { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [param: In] set; }
        [DispId(7), ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision AltTolerancePrecision { [return: ComAliasName("TeighaX.AcDimPrecision")] [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get; [param: In] [param: ComAliasName("TeighaX.AcDimPrecision")] [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] set; }
        /// <summary>
        /// DispId 9 follows 7, and 8 does not occur in this interface, nor does 10 before 11.
        /// Dispatch ids may have gaps, but vtable slots may not, so the declaration order must stay
        /// exactly as it is.
        /// </summary>
        [DispId(9), ComAliasName("TeighaX.AcDimUnits")]
        AcDimUnits AltUnitsFormat { [return: ComAliasName("TeighaX.AcDimUnits")] [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] get; [param: In] [param: ComAliasName("TeighaX.AcDimUnits")] [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] set; }
        [DispId(11)]
        string AltTextPrefix { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            set; }
        [DispId(12)]
        string AltTextSuffix { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(12)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(12)]
            set; }
        [DispId(13), ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR DimensionLineColor { 
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(13)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(13)]
            set; }
        [DispId(14), ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR ExtensionLineColor { 
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(14)]
            get;
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(14)]
            set; }
        [DispId(15), ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision PrimaryUnitsPrecision { [return: ComAliasName("TeighaX.AcDimPrecision")] [MethodImpl(MethodImplOptions.InternalCall), DispId(15)] get; [param: In] [param: ComAliasName("TeighaX.AcDimPrecision")] [MethodImpl(MethodImplOptions.InternalCall), DispId(15)] set; }
        /// <summary>
        /// 0x10 is 16, the next id after PrimaryUnitsPrecision at 15, so hexadecimal and decimal
        /// forms are mixed in one continuous run.
        /// </summary>
        [DispId(0x10)]
        double DimensionLineExtend { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)] [param: In] set; }
        [DispId(0x11)]
        double ExtensionLineExtend { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)] [param: In] set; }
        [DispId(0x12), ComAliasName("TeighaX.AcDimFit")]
        AcDimFit Fit { [return: ComAliasName("TeighaX.AcDimFit")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12)] get; [param: In] [param: ComAliasName("TeighaX.AcDimFit")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12)] set; }
        [DispId(0x13), ComAliasName("TeighaX.AcDimFractionType")]
        AcDimFractionType FractionFormat { [return: ComAliasName("TeighaX.AcDimFractionType")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x13)] get; [param: In] [param: ComAliasName("TeighaX.AcDimFractionType")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x13)] set; }
        /// <summary>
        /// DispId(20) is 0x14, which fits between FractionFormat at 0x13 and LinearScaleFactor at
        /// 0x15.
        /// </summary>
        [DispId(20), ComAliasName("TeighaX.AcDimHorizontalJustification")]
        AcDimHorizontalJustification HorizontalTextPosition { [return: ComAliasName("TeighaX.AcDimHorizontalJustification")] [MethodImpl(MethodImplOptions.InternalCall), DispId(20)] get; [param: In] [param: ComAliasName("TeighaX.AcDimHorizontalJustification")] [MethodImpl(MethodImplOptions.InternalCall), DispId(20)] set; }
        [DispId(0x15), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinearScaleFactor { [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x15)] get; [param: In] [param: ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x15)] set; }
        [DispId(0x16), ComAliasName("TeighaX.AcDimLUnits")]
        AcDimLUnits UnitsFormat { [return: ComAliasName("TeighaX.AcDimLUnits")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x16)] get; [param: In] [param: ComAliasName("TeighaX.AcDimLUnits")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x16)] set; }
        [DispId(0x17), ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight ExtensionLineWeight { [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x17)] get; [param: In] [param: ComAliasName("TeighaX.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x17)] set; }
        [DispId(0x18)]
        double RoundDistance { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x18)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x18)] [param: In] set; }
        [DispId(0x19)]
        bool DimLine1Suppress { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x19)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x19)] [param: In] set; }
        [DispId(0x1a)]
        bool DimLine2Suppress { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a)] [param: In] set; }
        [DispId(0x1b)]
        bool ExtLine1Suppress { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b)] [param: In] set; }
        [DispId(0x1c)]
        bool ExtLine2Suppress { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c)] [param: In] set; }
        [DispId(0x1d)]
        bool DimLineInside { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d)] [param: In] set; }
        /// <summary>
        /// DispId(30) is 0x1e, so it sits between DimLineInside at 0x1d and TextInside at 0x1f.
        /// </summary>
        [DispId(30)]
        bool TextInsideAlign { [MethodImpl(MethodImplOptions.InternalCall), DispId(30)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(30)] [param: In] set; }
        [DispId(0x1f)]
        bool TextInside { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f)] [param: In] set; }
        [DispId(0x20)]
        bool ForceLineInside { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x20)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x20)] [param: In] set; }
        [DispId(0x21)]
        bool TextOutsideAlign { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x21)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x21)] [param: In] set; }
        /// <summary>
        /// 0x23 follows TextOutsideAlign at 0x21, and 0x22 is absent. The next member jumps to
        /// 0x30.
        /// </summary>
        [DispId(0x23)]
        double ExtensionLineOffset { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)] [param: In] set; }
        [DispId(0x30)]
        bool AltSuppressLeadingZeros { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x30)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x30)] [param: In] set; }
        [DispId(0x31)]
        bool AltSuppressTrailingZeros { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x31)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x31)] [param: In] set; }
        /// <summary>
        /// DispId(50) is 0x32, sitting between 0x31 and 0x33.
        /// </summary>
        [DispId(50)]
        bool AltSuppressZeroFeet { [MethodImpl(MethodImplOptions.InternalCall), DispId(50)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(50)] [param: In] set; }
        [DispId(0x33)]
        bool AltSuppressZeroInches { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x33)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x33)] [param: In] set; }
        [DispId(0x34)]
        bool AltToleranceSuppressLeadingZeros { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x34)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x34)] [param: In] set; }
        [DispId(0x35)]
        bool AltToleranceSuppressTrailingZeros { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x35)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x35)] [param: In] set; }
        [DispId(0x36)]
        bool AltToleranceSuppressZeroFeet { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x36)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x36)] [param: In] set; }
        [DispId(0x37)]
        bool AltToleranceSuppressZeroInches { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x37)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x37)] [param: In] set; }
        [DispId(0x38)]
        bool SuppressZeroFeet { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x38)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x38)] [param: In] set; }
        [DispId(0x39)]
        bool SuppressZeroInches { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x39)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x39)] [param: In] set; }
        [DispId(0x3a)]
        bool ToleranceSuppressZeroFeet { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3a)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3a)] [param: In] set; }
        [DispId(0x3b)]
        bool ToleranceSuppressZeroInches { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3b)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3b)] [param: In] set; }
        /// <summary>
        /// DispId(60) is 0x3c, continuing the run after ToleranceSuppressZeroInches at 0x3b.
        /// </summary>
        [DispId(60), ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight DimensionLineWeight { [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall), DispId(60)] get; [param: In] [param: ComAliasName("TeighaX.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall), DispId(60)] set; }
        [DispId(0x3d)]
        double ArrowheadSize { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3d)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3d)] [param: In] set; }
        [DispId(0x3e), ComAliasName("TeighaX.AcDimArrowheadType")]
        AcDimArrowheadType Arrowhead1Type { [return: ComAliasName("TeighaX.AcDimArrowheadType")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3e)] get; [param: In] [param: ComAliasName("TeighaX.AcDimArrowheadType")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3e)] set; }
        [DispId(0x3f), ComAliasName("TeighaX.AcDimArrowheadType")]
        AcDimArrowheadType Arrowhead2Type { [return: ComAliasName("TeighaX.AcDimArrowheadType")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3f)] get; [param: In] [param: ComAliasName("TeighaX.AcDimArrowheadType")] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3f)] set; }
        /// <summary>
        /// This property is read-only. Each read returns a fresh double from the native object, so
        /// a cached value can go stale after geometry properties such as ExtLine1Point or
        /// ExtLine2Point are set.
        /// </summary>
        [DispId(0x40)]
        double Measurement { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40)] get; }
        /// <summary>
        /// The block name is a BSTR in both directions, as is Arrowhead2Block. Each arrowhead has
        /// its own DispId.
        /// </summary>
        [DispId(0x41)]
        string Arrowhead1Block { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x41)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x41)] set; }
        [DispId(0x42)]
        string Arrowhead2Block { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x42)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x42)] set; }
        /// <summary>
        /// DispId(80) is 0x50, which starts the run that continues with 0x51 and 0x52 on the two
        /// extension-line linetypes.
        /// </summary>
        [DispId(80)]
        string DimensionLinetype { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(80)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(80)]
            set; }
        [DispId(0x51)]
        string ExtLine1Linetype { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x51)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x51)]
            set; }
        [DispId(0x52)]
        string ExtLine2Linetype { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x52)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x52)]
            set; }
        /// <summary>
        /// This bool and ExtLineFixedLen at 0x54 are separate properties. Writing one does not
        /// write the other.
        /// </summary>
        [DispId(0x53)]
        bool ExtLineFixedLenSuppress { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x53)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x53)] [param: In] set; }
        [DispId(0x54)]
        double ExtLineFixedLen { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x54)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x54)] [param: In] set; }
        /// <summary>
        /// The bool properties at 0x55 and 0x56 and the four string properties at 0x57 through 90
        /// (0x5a) form one continuous id run.
        /// </summary>
        [DispId(0x55)]
        bool DimConstrForm { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x55)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x55)] [param: In] set; }
        [DispId(0x56)]
        bool DimConstrReference { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x56)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x56)] [param: In] set; }
        [DispId(0x57)]
        string DimConstrName { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x57)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x57)]
            set; }
        [DispId(0x58)]
        string DimConstrExpression { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x58)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x58)]
            set; }
        [DispId(0x59)]
        string DimConstrValue { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x59)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x59)]
            set; }
        /// <summary>
        /// DispId(90) is 0x5a, the last in this run of small ids.
        /// </summary>
        [DispId(90)]
        string DimConstrDesc { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(90)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(90)]
            set; }
        /// <summary>
        /// The ids jump back up to 0x626. These members are declared after everything else, and any
        /// member added later must also be appended after the last one to leave existing vtable
        /// slots unchanged.
        /// </summary>
        [DispId(0x626)]
        string SubUnitsSuffix { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x626)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x626)] set; }
        [DispId(0x627)]
        double SubUnitsFactor { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x627)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x627)] [param: In] set; }
        [DispId(0x628)]
        string AltSubUnitsSuffix { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x628)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x628)] set; }
        /// <summary>
        /// This is the last vtable slot of the interface. Its DispId, 0x629, follows
        /// AltSubUnitsSuffix at 0x628 with no gap.
        /// </summary>
        [DispId(0x629)]
        double AltSubUnitsFactor { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x629)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x629)] [param: In] set; }
    }
}
