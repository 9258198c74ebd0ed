/*
 * Declares the COM interface through which managed code reads and changes a diametric dimension
 * object owned by a COM server. No logic runs on the managed side: every member is an InternalCall
 * that the runtime forwards to the server object behind the interface, and the server does all the
 * work. Strings cross as BSTRs, objects marked Struct cross as VARIANTs, and interface-typed
 * results come back as runtime-wrapped COM pointers. Declaration order fixes each member's vtable
 * slot, and each DispId fixes its late-bound identifier, so both must agree with the server's type
 * library.
 */
namespace TeighaX
{
    using System;
    using System.Runtime;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// ComImport tells the runtime there is no managed implementation. Instances come only from COM
    /// objects, and a cast to this interface succeeds only when the object answers QueryInterface
    /// for the Guid below.
    /// </summary>
    [ComImport]
    [TypeLibType(4160)]
    [Guid("0FB4DC41-B309-41C8-B5E7-23B284C98450")]
    public interface IAcadDimDiametric : IAcadDimension
    {
        
        /// <summary>
        /// Read-only, since only a getter is declared, so assigning Handle does not compile. The
        /// BStr return is copied into a managed string, and the marshaller frees the BSTR.
        /// </summary>
        [DispId(1024)]
        string Handle
        {
            // InternalCall leaves the accessor without a managed body; the runtime routes the call
            // to the matching slot of the COM object. Every accessor and method in this interface
            // carries the same marker.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Read-only string, marshalled the same way as Handle.
        /// </summary>
        [DispId(1025)]
        string ObjectName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// AppName goes in as a BSTR, and both results come back through out VARIANTs that the
        /// server fills; the caller supplies nothing in them. Each out object holds whatever
        /// managed value the runtime converts its VARIANT to, so its type must be checked before
        /// casting.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        
        /// <summary>
        /// Takes the type and value as a pair of VARIANTs, the same shape GetXData returns. Unlike
        /// GetXData it has no separate AppName argument.
        /// </summary>
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In] [MarshalAs(UnmanagedType.Struct)] object XDataValue);
        
        /// <summary>
        /// Not marked PreserveSig, so a failing HRESULT from the server surfaces as a COMException
        /// rather than a return code; this holds for every method and accessor here.
        /// </summary>
        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
        
        /// <summary>
        /// Exposed as a 32-bit int with no setter, so the identifier is limited to the Int32 range
        /// on the managed side.
        /// </summary>
        [DispId(1029)]
        int ObjectID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1029)]
            get;
        }
        
        /// <summary>
        /// Typed only as IDispatch wrapped in object, so callers must cast to a known interface or
        /// use late binding (dynamic) to reach its members.
        /// </summary>
        [DispId(1030)]
        object Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1030)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Unlike Application and Document, this getter returns the typed IAcadDatabase through
        /// UnmanagedType.Interface, so no cast is needed. Its accessor carries the same TypeLibFunc
        /// flag as Erase, EntityName, EntityType and color.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(1031)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Read-only flag declared next to GetExtensionDictionary; the two are separate calls to
        /// the server.
        /// </summary>
        [DispId(1032)]
        bool HasExtensionDictionary
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1032)]
            get;
        }
        
        /// <summary>
        /// A method rather than a property getter. Its result is typed IAcadDictionary through
        /// UnmanagedType.Interface.
        /// </summary>
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        
        /// <summary>
        /// Read-only Int32, the same type as ObjectID.
        /// </summary>
        [DispId(1034)]
        int OwnerID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1034)]
            get;
        }
        
        /// <summary>
        /// Like Application, returned as an untyped IDispatch object.
        /// </summary>
        [DispId(1035)]
        object Document
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1035)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// DispId 1141 breaks the 1024 to 1035 run of the preceding members. The vtable slot
        /// follows declaration order, not DispId order, so its position here and its number must
        /// each match the server independently.
        /// </summary>
        [DispId(1141)]
        [TypeLibFunc(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Erase();
        
        /// <summary>
        /// Declared before Layer even though its DispId, 1302, is higher than Layer's 1281; only
        /// the declaration order sets the slot. Both accessors pass an IAcadAcCmColor interface
        /// pointer.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1302)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            // param: In marks the value as flowing only from caller to server. The same pattern is
            // used on every setter below.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1302)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// The setter allocates a BSTR from the managed string for the call and frees it afterward,
        /// so the caller keeps ownership of its string; every string setter here works the same
        /// way.
        /// </summary>
        [DispId(1281)]
        string Layer
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1281)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1281)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Read-write string with the same BSTR handling as Layer, under its own DispId 1282.
        /// </summary>
        [DispId(1282)]
        string Linetype
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1282)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1282)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ComAliasName records the type-library alias ACAD_NOUNITS on the property and on both
        /// accessors. The value still crosses as a plain double, so the alias changes no
        /// marshalling.
        /// </summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1283)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1283)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        /// <summary>
        /// A bool with no MarshalAs. In a COM interface signature the runtime's default is
        /// VARIANT_BOOL, which applies to every bool property and parameter in this interface.
        /// </summary>
        [DispId(1284)]
        bool Visible
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1284)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1284)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// NumberOfObjects and AngleToFill go in as a plain int and double, while CenterPoint is a
        /// VARIANT that may hold any value the runtime can wrap, such as a double array. The result
        /// is also a VARIANT, so its managed type depends on what the server returns.
        /// </summary>
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In()] int NumberOfObjects, [In()] double AngleToFill, [In()] [MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        
        /// <summary>
        /// All six arguments are value types passed by position. Swapping DistBetweenRows and
        /// DistBetweenCols, or any two of the counts, still compiles because the types match.
        /// </summary>
        [DispId(1286)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In()] int NumberOfRows, [In()] int NumberOfColumns, [In()] int NumberOfLevels, [In()] double DistBetweenRows, [In()] double DistBetweenCols, [In()] double DistBetweenLevels);
        
        /// <summary>
        /// One VARIANT_BOOL argument and no result.
        /// </summary>
        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Highlight([In()] bool HighlightFlag);
        
        /// <summary>
        /// Returns IDispatch, so the new object comes back untyped. Casting it to IAcadDimDiametric
        /// works only if that object answers for the Guid above.
        /// </summary>
        [DispId(1288)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        
        /// <summary>
        /// Both points are VARIANTs, and nothing in the signature checks their shape. A value the
        /// server refuses shows up only at call time as a COMException.
        /// </summary>
        [DispId(1289)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Move([In()] [MarshalAs(UnmanagedType.Struct)] object FromPoint, [In()] [MarshalAs(UnmanagedType.Struct)] object ToPoint);
        
        /// <summary>
        /// Only the base point is a VARIANT. The angle is a plain double and, unlike the Rotation
        /// property, carries no ComAliasName.
        /// </summary>
        [DispId(1290)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate([In()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double RotationAngle);
        
        /// <summary>
        /// Takes two VARIANT points and then a double angle, in that order.
        /// </summary>
        [DispId(1291)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate3D([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, [In()] double RotationAngle);
        
        /// <summary>
        /// Returns an untyped IDispatch object, like Copy.
        /// </summary>
        [DispId(1292)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2);
        
        /// <summary>
        /// The third parameter is named point3 in lower case, which matters only to callers who
        /// pass it as a named argument.
        /// </summary>
        [DispId(1293)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, [In()] [MarshalAs(UnmanagedType.Struct)] object point3);
        
        /// <summary>
        /// This ScaleFactor is a method parameter. It is unrelated to the ScaleFactor property
        /// further down, which has its own DispId 1553.
        /// </summary>
        [DispId(1294)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ScaleEntity([In()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double ScaleFactor);
        
        /// <summary>
        /// The matrix travels as one VARIANT, so its dimensions and element type are not fixed by
        /// this signature.
        /// </summary>
        [DispId(1295)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TransformBy([In()] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        
        /// <summary>
        /// No arguments and no result; any failure arrives only as an exception.
        /// </summary>
        [DispId(1296)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Update();
        
        /// <summary>
        /// Returns both corners through out VARIANTs, so one call yields both values.
        /// </summary>
        [DispId(1297)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// IntersectObject must be passable as IDispatch, and option crosses as the underlying
        /// integer of AcExtendOption. The result VARIANT holds whatever the server returns.
        /// </summary>
        [DispId(1298)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In()] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In()] [ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        
        /// <summary>
        /// Read-write string with the same BSTR handling as Layer.
        /// </summary>
        [DispId(1299)]
        string PlotStyleName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1299)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1299)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Typed as the AcLineWeight enum under the alias ACAD_LWEIGHT. The enum crosses as its
        /// underlying integer, so a cast value outside its named members still compiles and is sent
        /// unchanged.
        /// </summary>
        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1300)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1300)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }
        
        /// <summary>
        /// Read-only, and returns the IAcadHyperlinks interface directly.
        /// </summary>
        [DispId(1301)]
        IAcadHyperlinks Hyperlinks
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1301)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// DispId 1399 is declared ahead of 1397 and 1398 on the next two members; declaration
        /// order, not the number, sets the slot.
        /// </summary>
        [DispId(1399)]
        string Material
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1399)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1399)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Read-only string whose getter carries the same TypeLibFunc flag as Database.
        /// </summary>
        [DispId(1397)]
        string EntityName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(1397)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Read-only Int32 whose getter also carries that TypeLibFunc flag.
        /// </summary>
        [DispId(1398)]
        int EntityType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(1398)]
            get;
        }
        
        /// <summary>
        /// Callers must use the lower-case name color exactly as declared. Its DispId 1280 is the
        /// lowest of the entity group even though it is declared last, and both accessors carry the
        /// TypeLibFunc flag.
        /// </summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(1280)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(1280)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }
        
        /// <summary>
        /// DispIds from 1537 onward begin here. Normal is a VARIANT in both directions, so reads
        /// return whatever managed value the runtime makes of it.
        /// </summary>
        [DispId(1537)]
        object Normal
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1537)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1537)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// ACAD_ANGLE is only an alias on a double; no unit conversion happens in the marshalling.
        /// </summary>
        [DispId(1538)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double Rotation
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1538)]
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1538)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }
        
        /// <summary>
        /// Another VARIANT point property, read and written whole.
        /// </summary>
        [DispId(1539)]
        object TextPosition
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1539)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1539)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// A double carrying the ACAD_ANGLE alias, like Rotation, under its own DispId 1540.
        /// </summary>
        [DispId(1540)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double TextRotation
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1540)]
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1540)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }
        
        /// <summary>
        /// Read-write BSTR string.
        /// </summary>
        [DispId(1541)]
        string TextOverride
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1541)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1541)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// StyleName, at 1542, and TextStyle, at 1562, are separate properties with separate
        /// DispIds, so neither accessor reaches the other.
        /// </summary>
        [DispId(1542)]
        string StyleName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1542)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1542)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Uses the same ACAD_COLOR enum type as color, DimensionLineColor and TextFillColor, each
        /// under its own DispId.
        /// </summary>
        [DispId(1546)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR TextColor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1546)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1546)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }
        
        /// <summary>
        /// A BSTR string; nothing in the signature limits it to a single character.
        /// </summary>
        [DispId(1548)]
        string DecimalSeparator
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1548)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1548)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// A plain double with no ComAliasName, unlike ScaleFactor and LinetypeScale.
        /// </summary>
        [DispId(1549)]
        double TextGap
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1549)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1549)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// TextPrefix and TextSuffix are independent BSTR properties with adjacent DispIds 1551 and
        /// 1552.
        /// </summary>
        [DispId(1551)]
        string TextPrefix
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1551)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1551)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Read-write BSTR string, the counterpart of TextPrefix.
        /// </summary>
        [DispId(1552)]
        string TextSuffix
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1552)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1552)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// A double under the ACAD_NOUNITS alias, the same as LinetypeScale and LinearScaleFactor.
        /// </summary>
        [DispId(1553)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ScaleFactor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1553)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1553)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        /// <summary>
        /// An enum property marshalled as its underlying integer.
        /// </summary>
        [DispId(1554)]
        [ComAliasName("TeighaX.AcDimVerticalJustification")]
        AcDimVerticalJustification VerticalTextPosition
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1554)]
            [return: ComAliasName("TeighaX.AcDimVerticalJustification")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1554)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimVerticalJustification")]
            set;
        }
        
        /// <summary>
        /// One of four properties typed AcDimPrecision (with PrimaryUnitsPrecision,
        /// AltUnitsPrecision and AltTolerancePrecision), each with its own DispId.
        /// </summary>
        [DispId(1555)]
        [ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision TolerancePrecision
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1555)]
            [return: ComAliasName("TeighaX.AcDimPrecision")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1555)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimPrecision")]
            set;
        }
        
        /// <summary>
        /// A double under the ACAD_NOUNITS alias.
        /// </summary>
        [DispId(1556)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ToleranceHeightScale
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1556)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1556)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        /// <summary>
        /// The lower and upper tolerance limits are separate doubles at DispIds 1557 and 1561.
        /// Nothing in the signature relates one to the other.
        /// </summary>
        [DispId(1557)]
        double ToleranceLowerLimit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1557)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1557)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// An enum property; its value crosses as an integer.
        /// </summary>
        [DispId(1558)]
        [ComAliasName("TeighaX.AcDimTextMovement")]
        AcDimTextMovement TextMovement
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1558)]
            [return: ComAliasName("TeighaX.AcDimTextMovement")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1558)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimTextMovement")]
            set;
        }
        
        /// <summary>
        /// The property name ToleranceDisplay differs from its enum type AcDimToleranceMethod, so
        /// searching by type name will not find it.
        /// </summary>
        [DispId(1559)]
        [ComAliasName("TeighaX.AcDimToleranceMethod")]
        AcDimToleranceMethod ToleranceDisplay
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1559)]
            [return: ComAliasName("TeighaX.AcDimToleranceMethod")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1559)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimToleranceMethod")]
            set;
        }
        
        /// <summary>
        /// An enum property typed AcDimToleranceJustify.
        /// </summary>
        [DispId(1560)]
        [ComAliasName("TeighaX.AcDimToleranceJustify")]
        AcDimToleranceJustify ToleranceJustification
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1560)]
            [return: ComAliasName("TeighaX.AcDimToleranceJustify")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1560)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimToleranceJustify")]
            set;
        }
        
        /// <summary>
        /// A plain double, paired by name with ToleranceLowerLimit.
        /// </summary>
        [DispId(1561)]
        double ToleranceUpperLimit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1561)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1561)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Read-write BSTR string, distinct from StyleName.
        /// </summary>
        [DispId(1562)]
        string TextStyle
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1562)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1562)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// A plain double with no alias.
        /// </summary>
        [DispId(1563)]
        double TextHeight
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1563)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1563)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// This and the following bool flags each map to their own DispId and all marshal as
        /// VARIANT_BOOL.
        /// </summary>
        [DispId(1565)]
        bool SuppressLeadingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1565)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1565)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 1566.
        /// </summary>
        [DispId(1566)]
        bool SuppressTrailingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1566)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1566)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The tolerance zero flags, at 1569 and 1570, are separate from the primary ones at 1565
        /// and 1566.
        /// </summary>
        [DispId(1569)]
        bool ToleranceSuppressLeadingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1569)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1569)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 1570.
        /// </summary>
        [DispId(1570)]
        bool ToleranceSuppressTrailingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1570)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1570)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 1571.
        /// </summary>
        [DispId(1571)]
        bool TextFill
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1571)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1571)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A color value typed ACAD_COLOR, declared right after the TextFill flag.
        /// </summary>
        [DispId(1572)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR TextFillColor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1572)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1572)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }
        
        /// <summary>
        /// Write-only: only a setter is declared, so reading LeaderLength does not compile. Its
        /// DispId 42 is declared ahead of AltUnits at 3, so the numbers here are not in order
        /// either.
        /// </summary>
        [DispId(42)]
        double LeaderLength
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(42)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// DispIds below 100 begin here, well clear of the 1024 and higher ranges used above.
        /// </summary>
        [DispId(3)]
        bool AltUnits
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// AcDimPrecision for the alternate units, at DispId 4.
        /// </summary>
        [DispId(4)]
        [ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision AltUnitsPrecision
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            [return: ComAliasName("TeighaX.AcDimPrecision")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimPrecision")]
            set;
        }
        
        /// <summary>
        /// A double under the ACAD_NOUNITS alias.
        /// </summary>
        [DispId(5)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double AltUnitsScale
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        /// <summary>
        /// A plain double, distinct from RoundDistance at DispId 24.
        /// </summary>
        [DispId(6)]
        double AltRoundDistance
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A precision enum at DispId 7.
        /// </summary>
        [DispId(7)]
        [ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision AltTolerancePrecision
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            [return: ComAliasName("TeighaX.AcDimPrecision")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimPrecision")]
            set;
        }
        
        /// <summary>
        /// Typed AcDimUnits, while UnitsFormat below is typed AcDimLUnits; the two enums are not
        /// interchangeable without a cast.
        /// </summary>
        [DispId(9)]
        [ComAliasName("TeighaX.AcDimUnits")]
        AcDimUnits AltUnitsFormat
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(9)]
            [return: ComAliasName("TeighaX.AcDimUnits")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(9)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimUnits")]
            set;
        }
        
        /// <summary>
        /// The alternate prefix and suffix are BSTR strings separate from TextPrefix and
        /// TextSuffix.
        /// </summary>
        [DispId(11)]
        string AltTextPrefix
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Read-write BSTR string at DispId 12.
        /// </summary>
        [DispId(12)]
        string AltTextSuffix
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(12)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(12)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// An ACAD_COLOR enum at DispId 13.
        /// </summary>
        [DispId(13)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR DimensionLineColor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(13)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(13)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }
        
        /// <summary>
        /// A precision enum at DispId 15.
        /// </summary>
        [DispId(15)]
        [ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision PrimaryUnitsPrecision
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(15)]
            [return: ComAliasName("TeighaX.AcDimPrecision")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(15)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimPrecision")]
            set;
        }
        
        /// <summary>
        /// Declared before Fit even though its DispId 19 is higher than Fit's 18; declaration order
        /// alone decides the slot.
        /// </summary>
        [DispId(19)]
        [ComAliasName("TeighaX.AcDimFractionType")]
        AcDimFractionType FractionFormat
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(19)]
            [return: ComAliasName("TeighaX.AcDimFractionType")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(19)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimFractionType")]
            set;
        }
        
        /// <summary>
        /// An enum typed AcDimFit at DispId 18.
        /// </summary>
        [DispId(18)]
        [ComAliasName("TeighaX.AcDimFit")]
        AcDimFit Fit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(18)]
            [return: ComAliasName("TeighaX.AcDimFit")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(18)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimFit")]
            set;
        }
        
        /// <summary>
        /// A double under the ACAD_NOUNITS alias at DispId 21.
        /// </summary>
        [DispId(21)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinearScaleFactor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(21)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(21)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        /// <summary>
        /// Typed AcDimLUnits, unlike AltUnitsFormat.
        /// </summary>
        [DispId(22)]
        [ComAliasName("TeighaX.AcDimLUnits")]
        AcDimLUnits UnitsFormat
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(22)]
            [return: ComAliasName("TeighaX.AcDimLUnits")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(22)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimLUnits")]
            set;
        }
        
        /// <summary>
        /// A plain double at DispId 24.
        /// </summary>
        [DispId(24)]
        double RoundDistance
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(24)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(24)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// DimLine1Suppress and DimLine2Suppress are independent VARIANT_BOOL flags.
        /// </summary>
        [DispId(25)]
        bool DimLine1Suppress
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(25)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(25)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 26.
        /// </summary>
        [DispId(26)]
        bool DimLine2Suppress
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(26)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(26)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Together with TextInside, ForceLineInside and TextOutsideAlign, one of four bool flags
        /// at DispIds 30 to 33, each read and written on its own.
        /// </summary>
        [DispId(30)]
        bool TextInsideAlign
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(30)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(30)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 31.
        /// </summary>
        [DispId(31)]
        bool TextInside
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(31)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(31)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 32.
        /// </summary>
        [DispId(32)]
        bool ForceLineInside
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(32)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(32)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 33.
        /// </summary>
        [DispId(33)]
        bool TextOutsideAlign
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(33)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(33)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// An enum typed AcDimCenterType at DispId 43.
        /// </summary>
        [DispId(43)]
        [ComAliasName("TeighaX.AcDimCenterType")]
        AcDimCenterType CenterType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(43)]
            [return: ComAliasName("TeighaX.AcDimCenterType")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(43)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimCenterType")]
            set;
        }
        
        /// <summary>
        /// A plain double at DispId 44.
        /// </summary>
        [DispId(44)]
        double CenterMarkSize
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(44)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(44)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The alternate zero-suppression flags run through DispIds 48 to 55 in declaration order.
        /// </summary>
        [DispId(48)]
        bool AltSuppressLeadingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(48)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(48)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 49.
        /// </summary>
        [DispId(49)]
        bool AltSuppressTrailingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(49)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(49)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 50.
        /// </summary>
        [DispId(50)]
        bool AltSuppressZeroFeet
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(50)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(50)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 51.
        /// </summary>
        [DispId(51)]
        bool AltSuppressZeroInches
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(51)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(51)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 52.
        /// </summary>
        [DispId(52)]
        bool AltToleranceSuppressLeadingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(52)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(52)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 53.
        /// </summary>
        [DispId(53)]
        bool AltToleranceSuppressTrailingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(53)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(53)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 54.
        /// </summary>
        [DispId(54)]
        bool AltToleranceSuppressZeroFeet
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(54)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(54)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 55.
        /// </summary>
        [DispId(55)]
        bool AltToleranceSuppressZeroInches
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(55)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(55)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The primary feet and inch flags at 56 and 57 are separate from the alternate ones at 50
        /// and 51.
        /// </summary>
        [DispId(56)]
        bool SuppressZeroFeet
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(56)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(56)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 57.
        /// </summary>
        [DispId(57)]
        bool SuppressZeroInches
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(57)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(57)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 58.
        /// </summary>
        [DispId(58)]
        bool ToleranceSuppressZeroFeet
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(58)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(58)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 59.
        /// </summary>
        [DispId(59)]
        bool ToleranceSuppressZeroInches
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(59)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(59)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Uses the same AcLineWeight enum and ACAD_LWEIGHT alias as Lineweight, but under DispId
        /// 60.
        /// </summary>
        [DispId(60)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight DimensionLineWeight
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(60)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(60)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }
        
        /// <summary>
        /// A plain double at DispId 61.
        /// </summary>
        [DispId(61)]
        double ArrowheadSize
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(61)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(61)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The arrowhead type enums for ends 1 and 2 are independent properties at 62 and 63.
        /// </summary>
        [DispId(62)]
        [ComAliasName("TeighaX.AcDimArrowheadType")]
        AcDimArrowheadType Arrowhead1Type
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(62)]
            [return: ComAliasName("TeighaX.AcDimArrowheadType")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(62)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimArrowheadType")]
            set;
        }
        
        /// <summary>
        /// An enum typed AcDimArrowheadType at DispId 63.
        /// </summary>
        [DispId(63)]
        [ComAliasName("TeighaX.AcDimArrowheadType")]
        AcDimArrowheadType Arrowhead2Type
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(63)]
            [return: ComAliasName("TeighaX.AcDimArrowheadType")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(63)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimArrowheadType")]
            set;
        }
        
        /// <summary>
        /// Read-only double: only a getter exists, so the value cannot be assigned through this
        /// interface.
        /// </summary>
        [DispId(64)]
        double Measurement
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(64)]
            get;
        }
        
        /// <summary>
        /// The block-name strings at 65 and 66 are separate from the arrowhead type enums at 62 and
        /// 63.
        /// </summary>
        [DispId(65)]
        string Arrowhead1Block
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(65)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(65)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Read-write BSTR string at DispId 66.
        /// </summary>
        [DispId(66)]
        string Arrowhead2Block
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(66)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(66)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// A BSTR string, distinct from the entity-level Linetype at 1282.
        /// </summary>
        [DispId(80)]
        string DimensionLinetype
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(80)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(80)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// DimConstrForm and DimConstrReference are VARIANT_BOOL flags at DispIds 85 and 86.
        /// </summary>
        [DispId(85)]
        bool DimConstrForm
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(85)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(85)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A VARIANT_BOOL flag at DispId 86.
        /// </summary>
        [DispId(86)]
        bool DimConstrReference
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(86)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(86)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The four DimConstr strings that follow use DispIds 87 to 90 in order.
        /// </summary>
        [DispId(87)]
        string DimConstrName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(87)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(87)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Read-write BSTR string at DispId 88.
        /// </summary>
        [DispId(88)]
        string DimConstrExpression
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(88)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(88)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// A string, not a double, so any numeric value crosses as text.
        /// </summary>
        [DispId(89)]
        string DimConstrValue
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(89)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(89)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// This is the last declared member, so a member appended after it takes the next vtable
        /// slot without shifting any existing one.
        /// </summary>
        [DispId(90)]
        string DimConstrDesc
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(90)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(90)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
