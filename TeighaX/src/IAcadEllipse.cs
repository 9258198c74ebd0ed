/*
 * Declares the early-bound COM interface through which managed code drives an ellipse entity held
 * by an unmanaged drawing object model. No managed class implements it: the runtime wraps a COM
 * object and, when that wrapper is cast to this interface, asks the object for the GUID below
 * through QueryInterface. Calls then go out through the vtable, in the order the members are
 * declared. Callers holding only IDispatch reach the same members through the DispId numbers
 * instead. Strings cross as BSTRs, points and arrays as VARIANT-wrapped objects, and returned
 * objects as interface or IDispatch pointers.
 */
namespace TeighaX
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// 4160 is TypeLibTypeFlags.FDual (64) plus FDispatchable (4096), so the object can be called
    /// through the vtable or through IDispatch. The Guid is the interface ID requested on every
    /// cast, so changing it makes such casts fail. ComImport marks the interface as defined by the
    /// COM side, so its member order must match the native vtable exactly.
    /// </summary>
    [TypeLibType(4160)]
    [Guid("5B4B058E-B8AA-4C76-B652-76AF101C380F")]
    [ComImport()]
    public interface IAcadEllipse : IAcadEntity
    {
        /// <summary>
        /// For a ComImport interface, the runtime lays out vtable slots only from this interface's
        /// own declarations, in order, and does not add the base interface's slots. That is why
        /// members also reachable through IAcadEntity are declared again here. Moving, inserting or
        /// removing any member shifts every later slot, and early-bound calls then land on the
        /// wrong native method.
        /// </summary>
        [DispId(1024)]
        string Handle
        {
            // The accessor repeats the property's DispId because IDispatch tells the getter and
            // setter apart by invoke kind (property get or put), not by ID. Late-bound calls use
            // this number, while early-bound calls use the slot position.
            [DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1025)]
        string ObjectName
        {
            [DispId(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Both results come back as VARIANTs boxed into object; callers must inspect the runtime
        /// type themselves. AppName is marshalled as a BSTR and passed in only.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetXData([MarshalAs(UnmanagedType.BStr)] [In()] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        /// <summary>
        /// Takes the same pair of VARIANT-marshalled values that GetXData returns, so the shapes
        /// read from one call can be passed back to the other.
        /// </summary>
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetXData([MarshalAs(UnmanagedType.Struct)] [In()] object XDataType, [MarshalAs(UnmanagedType.Struct)] [In()] object XDataValue);

        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
        
        [DispId(1029)]
        int ObjectID
        {
            [DispId(1029)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// UnmanagedType.IDispatch hands back a plain dispatch pointer typed as object. To reach
        /// typed members, the caller casts the object or calls it late-bound.
        /// </summary>
        [DispId(1030)]
        object Application
        {
            [DispId(1030)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// TypeLibFunc(64) is TypeLibFuncFlags.FHidden: the member is hidden from type-library
        /// browsers but still callable. It keeps its vtable slot here regardless.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database
        {
            [DispId(1031)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read-only, so there is only a get accessor and one slot. Adding a setter would add a
        /// slot and shift everything after it.
        /// </summary>
        [DispId(1032)]
        bool HasExtensionDictionary
        {
            [DispId(1032)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Returns an interface pointer rather than IDispatch, so the result is already typed as
        /// IAcadDictionary without a cast.
        /// </summary>
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        
        [DispId(1034)]
        int OwnerID
        {
            [DispId(1034)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1035)]
        object Document
        {
            [DispId(1035)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// DispId 1141 breaks the numeric run, but only declaration order decides the slot, so the
        /// member stays where it is. It is hidden like Database.
        /// </summary>
        [DispId(1141)]
        [TypeLibFunc(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Erase();

        /// <summary>
        /// Getter and setter each take a slot, in get-then-set order. The value is passed as an
        /// interface pointer in both directions.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor
        {
            [DispId(1302)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            // Each setter takes its value as [In] only, and with MarshalAs.Interface nothing is
            // marshalled back to the caller.
            [DispId(1302)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(1281)]
        string Layer
        {
            [DispId(1281)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1281)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(1282)]
        string Linetype
        {
            [DispId(1282)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1282)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// ComAliasName only records the type-library alias name for tools. The value itself still
        /// crosses as a plain double.
        /// </summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale
        {
            [DispId(1283)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1283)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(1284)]
        bool Visible
        {
            [DispId(1284)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1284)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// The result is a VARIANT boxed into object. Its element type depends on the COM object
        /// and must be inspected after the call.
        /// </summary>
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In()] int NumberOfObjects, [In()] double AngleToFill, [MarshalAs(UnmanagedType.Struct)] [In()] object CenterPoint);

        /// <summary>
        /// All six arguments are passed by value as integers and doubles, so no marshalling
        /// attributes beyond [In] are needed here.
        /// </summary>
        [DispId(1286)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In()] int NumberOfRows, [In()] int NumberOfColumns, [In()] int NumberOfLevels, [In()] double DistBetweenRows, [In()] double DistBetweenCols, [In()] double DistBetweenLevels);

        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Highlight([In()] bool HighlightFlag);
        
        /// <summary>
        /// Returns the new object as an IDispatch pointer typed as object, which the caller may
        /// cast to an interface such as IAcadEllipse.
        /// </summary>
        [DispId(1288)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        
        [DispId(1289)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Move([MarshalAs(UnmanagedType.Struct)] [In()] object FromPoint, [MarshalAs(UnmanagedType.Struct)] [In()] object ToPoint);
        
        [DispId(1290)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate([MarshalAs(UnmanagedType.Struct)] [In()] object BasePoint, [In()] double RotationAngle);
        
        [DispId(1291)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate3D([MarshalAs(UnmanagedType.Struct)] [In()] object Point1, [MarshalAs(UnmanagedType.Struct)] [In()] object Point2, [In()] double RotationAngle);
        
        [DispId(1292)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([MarshalAs(UnmanagedType.Struct)] [In()] object Point1, [MarshalAs(UnmanagedType.Struct)] [In()] object Point2);
        
        [DispId(1293)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([MarshalAs(UnmanagedType.Struct)] [In()] object Point1, [MarshalAs(UnmanagedType.Struct)] [In()] object Point2, [MarshalAs(UnmanagedType.Struct)] [In()] object point3);
        
        [DispId(1294)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ScaleEntity([MarshalAs(UnmanagedType.Struct)] [In()] object BasePoint, [In()] double ScaleFactor);
        
        [DispId(1295)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TransformBy([MarshalAs(UnmanagedType.Struct)] [In()] object TransformationMatrix);
        
        [DispId(1296)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Update();
        
        /// <summary>
        /// The two corners come back through out VARIANTs. They are not initialised before the
        /// call, so their values come only from the callee.
        /// </summary>
        [DispId(1297)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// The extend option is an enum passed by value. The alias records its type-library name,
        /// and the intersection result is returned as a VARIANT.
        /// </summary>
        [DispId(1298)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([MarshalAs(UnmanagedType.IDispatch)] [In()] object IntersectObject, [ComAliasName("TeighaX.AcExtendOption")] [In()] AcExtendOption option);

        [DispId(1299)]
        string PlotStyleName
        {
            [DispId(1299)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1299)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// The enum crosses as its underlying integer. ComAliasName ties it to the library's
        /// line-weight typedef for tools only.
        /// </summary>
        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight
        {
            [DispId(1300)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1300)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(1301)]
        IAcadHyperlinks Hyperlinks
        {
            [DispId(1301)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DispIds 1399, 1397 and 1398 appear out of numeric order. That is harmless for dispatch,
        /// but their positions still fix vtable slots, so they must not be re-sorted.
        /// </summary>
        [DispId(1399)]
        string Material
        {
            [DispId(1399)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1399)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(1397)]
        string EntityName
        {
            [DispId(1397)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1398)]
        int EntityType
        {
            [DispId(1398)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The lowercase name and FHidden flag on both accessors do not affect calls. Late-bound
        /// callers find it by DispId 1280, early-bound callers by its slot after EntityType.
        /// </summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color
        {
            [DispId(1280)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1280)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// The ellipse-specific members start their DispIds again at 1, separate from the shared
        /// 1024 and 1280 ranges. StartPoint has only a getter, so it occupies a single slot.
        /// </summary>
        [DispId(1)]
        object StartPoint
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The point is passed as a VARIANT in both directions. The setter sends whatever object
        /// the caller supplies, and the COM side decides whether it is acceptable.
        /// </summary>
        [DispId(2)]
        object Center
        {
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(2)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-only like StartPoint, so it has one slot and no setter.
        /// </summary>
        [DispId(3)]
        object EndPoint
        {
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Plain double accessors need no marshalling attributes. Each readable and writable
        /// property here takes two consecutive slots, getter first.
        /// </summary>
        [DispId(4)]
        double MajorRadius
        {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(4)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(5)]
        double MinorRadius
        {
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(5)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        [DispId(6)]
        double RadiusRatio
        {
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(6)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// The angle alias is metadata only. Values cross as doubles, and the units are whatever
        /// the COM object uses.
        /// </summary>
        [DispId(7)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double StartAngle
        {
            [DispId(7)]
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(7)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(8)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double EndAngle
        {
            [DispId(8)]
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(8)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(9)]
        double StartParameter
        {
            [DispId(9)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(9)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(10)]
        double EndParameter
        {
            [DispId(10)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(10)]
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Writable and VARIANT-marshalled, unlike MinorAxis just below, which exposes only a
        /// getter.
        /// </summary>
        [DispId(11)]
        object MajorAxis
        {
            [DispId(11)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(11)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(12)]
        object MinorAxis
        {
            [DispId(12)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The setter sends a VARIANT supplied by the caller, and it is validated on the COM side
        /// rather than here.
        /// </summary>
        [DispId(13)]
        object Normal
        {
            [DispId(13)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(13)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-only double. Its value is computed and returned by the COM object on each get.
        /// </summary>
        [DispId(14)]
        double Area
        {
            [DispId(14)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The last slot in the vtable. Any member added after it must also be appended at the
        /// native end, or calls through earlier slots stay aligned while this one breaks. The
        /// result comes back as a VARIANT whose contents the caller must inspect.
        /// </summary>
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Offset([In()] double Distance);
    }
}
