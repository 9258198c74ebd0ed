/*
 * Declares the managed view of a COM polyface mesh object, so .NET code can call it through the
 * runtime's COM interop. No member has a managed body; each call is forwarded to the COM object,
 * with strings marshaled as BSTRs and untyped values as VARIANTs. The first block repeats the
 * general entity members (handle, extended data, layer, color, transforms), and the last block
 * adds the mesh-specific coordinates, vertex and face counts and a write-only face list. Each
 * member carries a DispId, so late-bound callers reach it by number, while early-bound callers
 * reach it by its position in this declaration.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX {
    /// <summary>
    /// The GUID must match the interface ID the COM server answers to; with ComImport the runtime
    /// uses it in QueryInterface when a COM object is cast to this type, and the cast fails if the
    /// server does not support it. FDual with FDispatchable lets the interface be called both
    /// through vtable slots and through IDispatch by DispId.
    /// </summary>
    [Guid("5BBFB818-58E4-466A-BCBF-27CF88E2FE08")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAcadPolyfaceMesh : IAcadEntity {
        /// <summary>
        /// DispIds 1024 to 1035 form the object-level block; each accessor repeats its property's
        /// DispId so that get and put reach the same dispatch member.
        /// </summary>
        [DispId(1024)]
        string Handle {
            // InternalCall marks the accessor as supplied by the runtime, which routes it to the
            // COM object rather than to managed code.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1024)]
            get;
        }

        [DispId(1025)]
        string ObjectName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1025)]
            get;
        }

        /// <summary>
        /// Both results come back through out parameters as VARIANTs typed object, so the caller
        /// must unpack and cast them after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1026)]
        void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        /// <summary>
        /// Unlike GetXData, no application name is passed separately; only the two VARIANT
        /// arguments cross the call, both marked In.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In] [MarshalAs(UnmanagedType.Struct)] object XDataValue);

        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();

        [DispId(1029)]
        int ObjectID {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1029)]
            get;
        }

        /// <summary>
        /// Application comes back as a raw IDispatch typed as object, so callers must cast it or
        /// use late binding; Document at 1035 works the same way.
        /// </summary>
        [DispId(1030)]
        object Application {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(1030)]
            get;
        }

        /// <summary>
        /// Database comes back as a typed interface pointer; FHidden only hides it from
        /// type-library browsers and does not stop calls through this interface.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(1031)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1032)]
        bool HasExtensionDictionary {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1032)]
            get;
        }

        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        [DispId(1034)]
        int OwnerID {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1034)]
            get;
        }

        [DispId(1035)]
        object Document {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(1035)]
            get;
        }

        /// <summary>
        /// Erase has a DispId outside the 1024 block and is hidden in the type library, yet it
        /// remains callable here.
        /// </summary>
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Erase();

        /// <summary>
        /// The color object crosses as an IAcadAcCmColor interface pointer in both directions; on
        /// the setter, In marks the value as flowing only to the server.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1302)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            [DispId(1302)]
            set;
        }

        [DispId(1281)]
        string Layer {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1281)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1281)]
            set;
        }

        [DispId(1282)]
        string Linetype {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1282)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1282)]
            set;
        }

        /// <summary>
        /// ComAliasName records the type-library alias ACAD_NOUNITS; managed code still sees and
        /// passes a plain double.
        /// </summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [DispId(1283)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [DispId(1283)]
            set;
        }

        [DispId(1284)]
        bool Visible {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1284)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(1284)]
            set;
        }

        /// <summary>
        /// CenterPoint goes in as a VARIANT and the result comes back as one, so nothing on the
        /// managed side checks their shape; the caller must build a value the server accepts.
        /// </summary>
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In] [MarshalAs(UnmanagedType.Struct)] object CenterPoint);

        /// <summary>
        /// All six arguments are passed by value as plain ints and doubles; only the result is a
        /// VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1287)]
        void Highlight([In] bool HighlightFlag);

        /// <summary>
        /// Copy returns an IDispatch typed as object, which must be cast to the expected interface
        /// before early-bound use; Mirror and Mirror3D at 1292 and 1293 return their result the
        /// same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();

        [DispId(1289)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Move([In] [MarshalAs(UnmanagedType.Struct)] object FromPoint, [In] [MarshalAs(UnmanagedType.Struct)] object ToPoint);

        [DispId(1290)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

        [DispId(1291)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2);

        [DispId(1293)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Mirror3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] [MarshalAs(UnmanagedType.Struct)] object point3);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1294)]
        void ScaleEntity([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1295)]
        void TransformBy([In] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

        [DispId(1296)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Update();

        /// <summary>
        /// Both corners arrive through out VARIANTs rather than a return value, so both must be
        /// read from the out arguments after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

        /// <summary>
        /// The option travels as the AcExtendOption enum's underlying integer, and the intersection
        /// result comes back as a VARIANT.
        /// </summary>
        [DispId(1298)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] [ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

        [DispId(1299)]
        string PlotStyleName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1299)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1299)]
            set;
        }

        /// <summary>
        /// Lineweight is typed by the AcLineWeight enum with the ACAD_LWEIGHT alias, so values
        /// cross the call as the enum's integer.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        [DispId(1300)]
        AcLineWeight Lineweight {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [DispId(1300)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [DispId(1300)]
            set;
        }

        [DispId(1301)]
        IAcadHyperlinks Hyperlinks {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1301)]
            get;
        }

        [DispId(1399)]
        string Material {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1399)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1399)]
            set;
        }

        /// <summary>
        /// EntityName and EntityType are hidden from browsers but still readable; Material at 1399
        /// is declared before them, and this declaration order, not the DispId order, decides their
        /// vtable slots.
        /// </summary>
        [DispId(1397)]
        string EntityName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(1397)]
            get;
        }

        [DispId(1398)]
        int EntityType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(1398)]
            get;
        }

        /// <summary>
        /// The lower-case name color is kept as declared; both accessors are hidden and typed by
        /// the ACAD_COLOR enum alias, and the setter sits at the same DispId 1280 as the getter.
        /// </summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(1280)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(1280)]
            set;
        }

        /// <summary>
        /// DispIds 1 to 4 and 80 begin the mesh-specific members; Coordinates reads and writes all
        /// vertex data at once as a single VARIANT.
        /// </summary>
        [DispId(1)]
        object Coordinates {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(1)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [DispId(1)]
            set;
        }

        /// <summary>
        /// IndexerName gives this indexer the member name Coordinate, which is what COM and other
        /// languages see; from C# it is used as mesh[index] to read or write one entry through
        /// DispId 2.
        /// </summary>
        [IndexerName("Coordinate")]
        [DispId(2)]
        object this[[In] int Index] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(2)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [DispId(2)]
            set;
        }

        /// <summary>
        /// NumberOfVertices and NumberOfFaces are read-only; this interface declares no setter for
        /// either count.
        /// </summary>
        [DispId(3)]
        int NumberOfVertices {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
        }

        [DispId(4)]
        int NumberOfFaces {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
        }

        /// <summary>
        /// Faces has only a setter, so C# code can write face data through this interface but
        /// cannot read it back here; the value is passed in as a VARIANT.
        /// </summary>
        [DispId(80)]
        object Faces {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(80)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}
