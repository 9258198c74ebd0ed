/*
 * Declares the managed view of a dual COM interface for an infinite construction line, so .NET
 * code can drive it through vtable calls or late-bound IDispatch. Every member is InternalCall, so
 * the runtime supplies the body and forwards the call to the COM server. The members come in three
 * layers in vtable order: the IAcadObject members, then the IAcadEntity members for display and
 * editing, then the line's own BasePoint, SecondPoint, DirectionVector and Offset. Points, arrays
 * and results of unknown shape cross as VARIANTs in object, and new objects come back as
 * IDispatch. Inserting, removing or reordering members shifts every later vtable slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    /// <summary>
    /// The Guid must equal the interface ID the COM server answers in QueryInterface. Otherwise the
    /// cast from the runtime wrapper fails.
    /// </summary>
    [Guid("703DF76F-5C64-414A-B271-4520E1244353")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [ComImport]
    public interface IAcadXline : IAcadEntity
    {
        /// <summary>
        /// The base-interface members are declared again here, because a ComImport interface gets
        /// no vtable slots from its managed base interfaces.
        /// </summary>
        [DispId(1024)]
        string Handle
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1025)]
        string ObjectName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// AppName is sent as a BSTR. The type codes and values come back as two separate VARIANT
        /// out parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1026)]
        void GetXData([MarshalAs(UnmanagedType.BStr)][In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        void SetXData([MarshalAs(UnmanagedType.Struct)][In] object XDataType, [MarshalAs(UnmanagedType.Struct)][In] object XDataValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1028)]
        void Delete();

        [DispId(1029)]
        int ObjectID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1029)]
            get;
        }

        /// <summary>
        /// Application and Document return raw IDispatch as object, so callers must cast them or
        /// call them late-bound.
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
        /// Hidden in the type library but still callable. Unlike Application, it returns the typed
        /// IAcadDatabase interface pointer.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1031)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1032)]
        bool HasExtensionDictionary
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1032)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        [DispId(1034)]
        int OwnerID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1034)]
            get;
        }

        [DispId(1035)]
        object Document
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1035)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1141)]
        void Erase();

        /// <summary>
        /// TrueColor has DispId 1302 yet comes before Layer at 1281. The vtable slot follows
        /// declaration order, not DispId, so this order has to stay as written.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1302)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            // The setter passes an interface pointer in, so the value must be an object that
            // implements IAcadAcCmColor.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1302)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(1281)]
        string Layer
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1281)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1281)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1282)]
        string Linetype
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1282)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1282)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// ComAliasName only records the type-library alias. On the wire the value is still a plain
        /// double.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        [DispId(1283)]
        double LinetypeScale
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1283)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1283)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        /// <summary>
        /// The bool has no MarshalAs, so it uses the runtime's default marshaling for COM interface
        /// parameters.
        /// </summary>
        [DispId(1284)]
        bool Visible
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1284)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1284)]
            [param: In]
            set;
        }

        /// <summary>
        /// Takes the copy count, the fill angle and a VARIANT centre point, and returns the new
        /// objects wrapped in a single VARIANT for the caller to unpack.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1285)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [MarshalAs(UnmanagedType.Struct)][In] object CenterPoint);

        /// <summary>
        /// The row, column and level counts and the three spacings all go in by value, and the
        /// created objects come back in one VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

        /// <summary>
        /// Passes one flag in and returns nothing, so any visual change is left to the server.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1287)]
        void Highlight([In] bool HighlightFlag);

        /// <summary>
        /// The duplicate comes back as IDispatch in object. Cast it to IAcadXline or call it
        /// late-bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();

        /// <summary>
        /// Both points are VARIANTs, so the caller chooses the array shape the server expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1289)]
        void Move([MarshalAs(UnmanagedType.Struct)][In] object FromPoint, [MarshalAs(UnmanagedType.Struct)][In] object ToPoint);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1290)]
        void Rotate([MarshalAs(UnmanagedType.Struct)][In] object BasePoint, [In] double RotationAngle);

        /// <summary>
        /// The two VARIANT points and the angle all go in, and nothing is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1291)]
        void Rotate3D([MarshalAs(UnmanagedType.Struct)][In] object Point1, [MarshalAs(UnmanagedType.Struct)][In] object Point2, [In] double RotationAngle);

        /// <summary>
        /// Mirror and Mirror3D return the mirrored object as IDispatch rather than changing this
        /// one in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([MarshalAs(UnmanagedType.Struct)][In] object Point1, [MarshalAs(UnmanagedType.Struct)][In] object Point2);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1293)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([MarshalAs(UnmanagedType.Struct)][In] object Point1, [MarshalAs(UnmanagedType.Struct)][In] object Point2, [MarshalAs(UnmanagedType.Struct)][In] object point3);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1294)]
        void ScaleEntity([MarshalAs(UnmanagedType.Struct)][In] object BasePoint, [In] double ScaleFactor);

        /// <summary>
        /// The matrix also travels as a VARIANT, so its layout is whatever the server accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1295)]
        void TransformBy([MarshalAs(UnmanagedType.Struct)][In] object TransformationMatrix);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1296)]
        void Update();

        /// <summary>
        /// The two corners come back through VARIANT out parameters, not as a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

        /// <summary>
        /// The other object is passed as IDispatch. The AcExtendOption value is sent as the enum
        /// itself, and any hits come back in one VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1298)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([MarshalAs(UnmanagedType.IDispatch)][In] object IntersectObject, [In][ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

        [DispId(1299)]
        string PlotStyleName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1299)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1299)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The enum is typed through ComAliasName so it maps onto the AcLineWeight typedef.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        [DispId(1300)]
        AcLineWeight Lineweight
        {
            // Each accessor carries the same alias as the property, so the enum type is the same
            // in both directions.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1300)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1300)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }

        /// <summary>
        /// Read-only. The collection comes back as a typed interface pointer.
        /// </summary>
        [DispId(1301)]
        IAcadHyperlinks Hyperlinks
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1301)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1399)]
        string Material
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1399)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1399)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// EntityName and EntityType are hidden from browsers. They stay declared to keep their
        /// vtable slots.
        /// </summary>
        [DispId(1397)]
        string EntityName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1397)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1398)]
        int EntityType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1398)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// The hidden color property uses DispId 1280 but is declared after EntityType at 1398.
        /// Moving it would shift the slots of every member below it.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_COLOR")]
        [DispId(1280)]
        ACAD_COLOR color
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1280)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1280)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }

        /// <summary>
        /// The line-specific members restart DispIds at 1, separate from the 1024-and-up range of
        /// the inherited members.
        /// </summary>
        [DispId(1)]
        object BasePoint
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        [DispId(2)]
        object SecondPoint
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// The get and set both use a VARIANT, like BasePoint and SecondPoint.
        /// </summary>
        [DispId(3)]
        object DirectionVector
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Takes one distance by value and returns the result in a VARIANT, leaving this line's own
        /// data unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Offset([In] double Distance);
    }
}
