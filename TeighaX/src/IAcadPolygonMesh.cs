/*
 * Declares a managed binding to a COM interface so that .NET code can drive a mesh entity
 * implemented outside the runtime. The interface has no managed implementation. The runtime's
 * interop layer routes each early-bound call to the native vtable slot matching the member's
 * position in the declaration order. Late-bound callers reach members by their dispatch IDs
 * instead. Values cross the boundary in three forms: BSTR strings, VARIANTs held in object, and
 * interface pointers.
 */
namespace TeighaX
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;
    using Microsoft.Win32;
    using VARIANT = System.Object;
    #pragma warning disable 108

    /// <summary>
    /// The runtime never expects a managed implementation of this interface. Casting a COM wrapper
    /// to this type succeeds only if the object answers QueryInterface for this GUID. Members bind
    /// to native slots by position. Inserting, removing or reordering any member below shifts every
    /// later slot and makes calls land on the wrong native function.
    /// </summary>
    [TypeLibType(4160)]
    [Guid("CA0C9AB2-0AC7-47C1-9877-FBCDCA68F403")]
    [ComImport()]
    public interface IAcadPolygonMesh : IAcadEntity
    {
        /// <summary>
        /// These leading members repeat the inherited shape because a COM import interface must
        /// declare its whole vtable itself. Warning 108, disabled above, is the one raised when
        /// such a member hides an inherited one.
        /// </summary>
        [DispId(1024)]
        string Handle
        {
            // The returned BSTR is converted into a managed string, and the marshaler frees the
            // native copy.
            [DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [DispId(1025)]
        string ObjectName
        {
            [DispId(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Both outputs come back as VARIANTs unwrapped into object. A VT_EMPTY result arrives as
        /// null, so callers must check the runtime type before casting.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        /// <summary>
        /// The marshaler turns each managed argument into a VARIANT according to its runtime type.
        /// A managed array therefore travels as a SAFEARRAY inside the VARIANT.
        /// </summary>
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Delete();

        [DispId(1029)]
        int ObjectID
        {
            [DispId(1029)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// The result is a raw IDispatch pointer wrapped in object. It can only be used late-bound
        /// or cast to an interface the COM object supports.
        /// </summary>
        [DispId(1030)]
        object Application
        {
            [DispId(1030)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// TypeLibFunc on the getter is descriptive metadata and does not change how the call is
        /// made or marshaled.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database
        {
            [DispId(1031)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [TypeLibFunc(64)]
            get;
        }

        [DispId(1032)]
        bool HasExtensionDictionary
        {
            [DispId(1032)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        [DispId(1034)]
        int OwnerID
        {
            [DispId(1034)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [DispId(1035)]
        object Document
        {
            [DispId(1035)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Its dispatch ID is out of sequence with its neighbours. Early-bound calls still go by
        /// declaration position, and only late-bound calls use this ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1141)]
        [TypeLibFunc(64)]
        void Erase();

        /// <summary>
        /// A property with both accessors takes two consecutive slots, laid out in the order the
        /// accessors are written. Swapping get and set would therefore also break the layout.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor
        {
            [DispId(1302)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(1302)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// On set, the marshaler allocates a BSTR from the managed string and frees it after the
        /// call. A null string is passed as a null BSTR.
        /// </summary>
        [DispId(1281)]
        string Layer
        {
            [DispId(1281)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1281)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1282)]
        string Linetype
        {
            [DispId(1282)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1282)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// ComAliasName only records the type-library alias. The value still crosses as a plain
        /// double.
        /// </summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale
        {
            [DispId(1283)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [DispId(1283)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        /// <summary>
        /// A managed bool crosses as a VARIANT_BOOL, the default for COM interface members: true
        /// becomes -1 and false becomes 0.
        /// </summary>
        [DispId(1284)]
        bool Visible
        {
            [DispId(1284)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1284)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        /// <summary>
        /// CenterPoint travels as a VARIANT, and the result returns as a VARIANT unwrapped into
        /// object. Callers must check and cast it themselves.
        /// </summary>
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);

        /// <summary>
        /// All six arguments pass by value in declaration order. Swapping two arguments of the same
        /// type still compiles, but it sends each value to the wrong native parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Highlight([In] bool HighlightFlag);

        /// <summary>
        /// The copy is returned as an IDispatch pointer, so using it early-bound requires a cast to
        /// an interface the object supports.
        /// </summary>
        [DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Copy();

        /// <summary>
        /// Both points cross as VARIANTs, so each may be any managed value the marshaler can
        /// convert, such as an array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1289)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1290)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

        /// <summary>
        /// Two VARIANT points precede the angle, and only their position decides which native
        /// parameter each one fills.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1291)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

        [DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);

        /// <summary>
        /// Each of the three points crosses as a VARIANT. COM calls go by position, so parameter
        /// names have no effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1293)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);

        /// <summary>
        /// The base point crosses as a VARIANT and the factor as a plain double.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1294)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

        /// <summary>
        /// The matrix goes in as one VARIANT, so a managed two-dimensional array becomes a
        /// two-dimensional SAFEARRAY.
        /// </summary>
        [DispId(1295)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

        [DispId(1296)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Update();

        /// <summary>
        /// Each out object is filled from the VARIANT the native method writes. Any value the
        /// caller held beforehand is discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

        /// <summary>
        /// The other object must be usable as IDispatch, so the argument has to wrap a COM object
        /// exposing it. The enum crosses as its underlying integer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1298)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

        [DispId(1299)]
        string PlotStyleName
        {
            [DispId(1299)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1299)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The enum value travels as its underlying integer. ComAliasName only records the
        /// type-library alias.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        [DispId(1300)]
        AcLineWeight Lineweight
        {
            [DispId(1300)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;
            [DispId(1300)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }

        /// <summary>
        /// Returned as an interface pointer typed IAcadHyperlinks; the wrapper is created by the
        /// runtime on each read.
        /// </summary>
        [DispId(1301)]
        IAcadHyperlinks Hyperlinks
        {
            [DispId(1301)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1399)]
        string Material
        {
            [DispId(1399)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1399)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The getter carries a TypeLibFunc flag, which is descriptive metadata only.
        /// </summary>
        [DispId(1397)]
        string EntityName
        {
            [DispId(1397)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [TypeLibFunc(64)]
            get;
        }

        [DispId(1398)]
        int EntityType
        {
            [DispId(1398)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [TypeLibFunc(64)]
            get;
        }

        /// <summary>
        /// Both accessors carry the alias and the TypeLibFunc flag. The value still crosses as the
        /// ACAD_COLOR enum's underlying integer.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_COLOR")]
        [DispId(1280)]
        ACAD_COLOR color
        {
            [DispId(1280)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(64)]
            get;
            [DispId(1280)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(64)]
            set;
        }

        /// <summary>
        /// Reads and writes the whole coordinate set as one VARIANT. The indexer at DispId 11 reads
        /// or writes a single entry through separate native calls.
        /// </summary>
        [DispId(1)]
        object Coordinates
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Crosses as VARIANT_BOOL in both directions, like every bool member here.
        /// </summary>
        [DispId(2)]
        bool MClose
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        /// <summary>
        /// Same layout as MClose: getter then setter, in two consecutive slots.
        /// </summary>
        [DispId(3)]
        bool NClose
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        /// <summary>
        /// Here MethodImpl is listed before DispId on the accessors. Attribute order has no effect
        /// on binding or slot layout.
        /// </summary>
        [DispId(4)]
        int MDensity
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(4)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            [DispId(4)]
            set;
        }

        [DispId(5)]
        int NDensity
        {
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        /// <summary>
        /// Read-only, so it occupies a single slot, and no setter exists to change the count
        /// directly.
        /// </summary>
        [DispId(6)]
        int MVertexCount
        {
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Also read-only, and it takes one slot immediately after MVertexCount's getter.
        /// </summary>
        [DispId(7)]
        int NVertexCount
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(7)]
            get;
        }

        /// <summary>
        /// The enum crosses as its underlying integer. A value outside the declared members is
        /// still passed through unchanged by the marshaler.
        /// </summary>
        [DispId(8)]
        [ComAliasName("TeighaX.AcPolymeshType")]
        AcPolymeshType Type
        {
            [DispId(8)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: ComAliasName("TeighaX.AcPolymeshType")]
            get;
            [DispId(8)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, ComAliasName("TeighaX.AcPolymeshType")]
            set;
        }

        /// <summary>
        /// The vertex goes in as one VARIANT, converted from the managed argument by its runtime
        /// type.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AppendVertex([In, MarshalAs(UnmanagedType.Struct)] object vertex);

        /// <summary>
        /// Whatever the native side returns arrives as an unwrapped VARIANT in object. Callers must
        /// test its runtime type before casting.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Explode();

        /// <summary>
        /// IndexerName makes the compiler emit the accessors as get_Coordinate and set_Coordinate
        /// rather than get_Item and set_Item. C# callers still write this[index], while other
        /// languages see the Coordinate name. Index is a plain int passed by value.
        /// </summary>
        [DispId(11)]
        [IndexerName("Coordinate")]
        object this[[In] int Index]
        {
            // Returns one entry as an unwrapped VARIANT, in contrast to Coordinates, which returns
            // the whole set.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(11)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(11)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}
