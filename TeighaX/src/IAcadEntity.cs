/*
 * Declares the managed view of a dual COM entity interface, so .NET code can call a COM server
 * through its vtable or late bound through IDispatch by DispId. Each member is an InternalCall
 * stub with no body. The runtime forwards each call to the COM object and marshals strings as
 * BSTRs, loosely typed values as VARIANTs, and object results as IDispatch or interface pointers.
 * .NET does not place a ComImport interface's inherited members into its vtable, so each member's
 * position fixes its slot, not its DispId. Reordering, inserting or removing members shifts the
 * slots and breaks early-bound calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX {
    /// <summary>
    /// The Guid must match the IID the COM server answers in QueryInterface, and casting a COM
    /// object to this type fails with InvalidCastException if the server lacks it. FDual with
    /// FDispatchable marks the interface as callable both early and late bound.
    /// </summary>
    [ComImport, Guid("FFE64704-CEBD-4C88-A867-E7C821AFE488"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAcadEntity : IAcadObject {
        /// <summary>
        /// Handle has only a get accessor, so it takes a single slot. The returned BSTR is copied
        /// into a managed string by the marshaler.
        /// </summary>
        [DispId(1024)]
        string Handle {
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
        /// The two out VARIANTs are unpacked by the marshaler into managed objects, so a SAFEARRAY
        /// arrives as a managed array that the caller must cast to the element type the server
        /// used.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1026)]
        void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        /// <summary>
        /// SetXData takes the same type and value pair as the two out arguments of GetXData, passed
        /// in only, so managed arrays are converted to SAFEARRAYs for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In] [MarshalAs(UnmanagedType.Struct)] object XDataValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1028)]
        void Delete();

        [DispId(1029)]
        int ObjectID {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1029)]
            get;
        }

        /// <summary>
        /// Application and Document are typed as object and marshaled as IDispatch. The result is a
        /// runtime callable wrapper that can be cast to a known interface or invoked late bound.
        /// </summary>
        [DispId(1030)]
        object Application {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1030)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// FHidden only hides Database from type library browsers; it stays callable from C# like
        /// any other member.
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

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1033)]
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
            [DispId(1035)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Erase carries DispId 1141 between 1035 and 1302. Slot order comes from declaration
        /// order, so the DispIds here need not ascend.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1141)]
        void Erase();

        /// <summary>
        /// TrueColor has a get and a set accessor, so it occupies two consecutive vtable slots,
        /// getter first. The setter passes the interface pointer in only.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1302)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1302)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(1281)]
        string Layer {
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
        string Linetype {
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
        /// ComAliasName only records the type library's typedef name for tools; LinetypeScale still
        /// marshals as a plain double.
        /// </summary>
        [DispId(1283), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale {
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

        [DispId(1284)]
        bool Visible {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1284)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1284)]
            [param: In]
            set;
        }

        /// <summary>
        /// ArrayPolar and ArrayRectangular take their counts and distances by value and return a
        /// VARIANT. The caller must cast the result to the array or object type the server placed
        /// in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1285)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In] [MarshalAs(UnmanagedType.Struct)] object CenterPoint);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1286)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1287)]
        void Highlight([In] bool HighlightFlag);

        /// <summary>
        /// Copy returns an IDispatch pointer rather than a typed interface. Casting it to a
        /// ComImport interface such as this one performs a QueryInterface for that interface's IID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1288)]
        object Copy();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1289)]
        void Move([In] [MarshalAs(UnmanagedType.Struct)] object FromPoint, [In] [MarshalAs(UnmanagedType.Struct)] object ToPoint);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1290)]
        void Rotate([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1291)]
        void Rotate3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1292)]
        object Mirror([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1293)]
        object Mirror3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] [MarshalAs(UnmanagedType.Struct)] object point3);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1294)]
        void ScaleEntity([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1295)]
        void TransformBy([In] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1296)]
        void Update();

        /// <summary>
        /// GetBoundingBox hands back both corners through out VARIANTs. Because no member here uses
        /// PreserveSig, a failing HRESULT from this or any other call surfaces as a COMException
        /// and the out values are not assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

        /// <summary>
        /// IntersectWith passes the other object as an IDispatch pointer and the AcExtendOption
        /// enum by value. Its VARIANT result is unpacked the same way as the other array returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1298)]
        object IntersectWith([In] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] [ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

        [DispId(1299)]
        string PlotStyleName {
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
        /// Lineweight is typed with the AcLineWeight enum, so values cross as that enum's
        /// underlying integer; the ComAliasName again only names the typedef.
        /// </summary>
        [DispId(1300), ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight {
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
        /// EntityName and EntityType are read-only and hidden, yet they are reached through their
        /// vtable slots and DispIds exactly like the visible members.
        /// </summary>
        [DispId(1397)]
        string EntityName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(1397)]
            [return: MarshalAs(UnmanagedType.BStr)]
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
        /// color has DispId 1280, lower than every other property declared here. Its get and set
        /// slots are nonetheless the last two in the vtable because it is declared last, so any
        /// added member belongs after it.
        /// </summary>
        [DispId(1280), ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(1280)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(1280)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }
    }
}
