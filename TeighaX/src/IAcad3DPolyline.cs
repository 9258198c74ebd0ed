/*
 * Declares how managed code calls a native COM 3D polyline object, either through its vtable or
 * late-bound through IDispatch using the DispIds listed here. No accessor or method has a managed
 * body. Each is an InternalCall runtime stub: the runtime marshals the arguments (strings as BSTR,
 * object parameters as VARIANT or IDispatch pointers) and forwards the call to the COM object. A
 * failing HRESULT comes back as a thrown exception. Because a ComImport interface takes its vtable
 * slots from declaration order, members must stay in this order, from Handle through color and
 * then the DispId 1 to 7 members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX {
    /// <summary>
    /// FDual marks the interface as callable both through vtable slots and through
    /// IDispatch.Invoke. The Guid is the interface id the runtime asks for with QueryInterface.
    /// ComImport means instances always come from a COM object, never from a managed class.
    /// </summary>
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    [Guid("e82f96b5-ba0e-4569-bd8a-596495947c12")]
    [ComImport()]
    public interface IAcad3DPolyline : TeighaX.IAcadEntity {
        /// <summary>
        /// The returned BSTR is converted to a managed string, and the runtime frees the native
        /// copy. The getter-only shape means late-bound callers get a property-get with DispId 1024
        /// and no property-put.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1024)]
        string Handle {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Read-only string fetched the same way as Handle, under its own DispId 1025.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1025)]
        string ObjectName {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// AppName goes in as a BSTR. The two results come back as out VARIANTs boxed into object,
        /// and a VT_EMPTY result arrives as null. Callers must inspect the runtime type of each out
        /// value, because the signature fixes no element type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1026)]
        void GetXData([In()][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        
        /// <summary>
        /// Both arguments travel one way as VARIANTs. A null passed here marshals as VT_EMPTY, so
        /// the native side, not this declaration, decides whether that is accepted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1027)]
        void SetXData([In()][MarshalAs(UnmanagedType.Struct)] object XDataType, [In()][MarshalAs(UnmanagedType.Struct)] object XDataValue);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1028)]
        void Delete();
        
        /// <summary>
        /// The int is passed as a plain 32-bit value with no conversion, so it can hold no more
        /// than that width.
        /// </summary>
        [DispId(1029)]
        int ObjectID {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1029)]
            get;
        }
        
        /// <summary>
        /// Returned as a raw IDispatch pointer wrapped in object. Casting the result to a typed
        /// interface triggers a QueryInterface, which throws if the native object does not support
        /// it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1030)]
        object Application {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1030)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Unlike Application, this getter is typed, so the runtime hands back an IAcadDatabase
        /// wrapper directly. TypeLibFunc(64) is the FHidden flag, which hides the member from
        /// type-library browsers without changing how it is called.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1031)]
        IAcadDatabase Database {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [TypeLibFunc(64)]
            [DispId(1031)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// In COM interop a bool on an interface member defaults to VARIANT_BOOL, so native true
        /// (-1) and false (0) map to true and false here.
        /// </summary>
        [DispId(1032)]
        bool HasExtensionDictionary {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1032)]
            get;
        }
        
        /// <summary>
        /// Returns a typed IAcadDictionary interface pointer rather than a late-bound IDispatch
        /// object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1033)]
        TeighaX.IAcadDictionary GetExtensionDictionary();
        
        [DispId(1034)]
        int OwnerID {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1034)]
            get;
        }
        
        /// <summary>
        /// Like Application, this comes back as an untyped IDispatch object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1035)]
        object Document {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1035)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// FHidden like the Database getter. Its DispId 1141 sits outside the 1024–1035 run of its
        /// neighbours, so late-bound callers must use this exact id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1141)]
        [TypeLibFunc(64)]
        void Erase();
        
        /// <summary>
        /// Get and set share DispId 1302, and IDispatch tells them apart only by property-get
        /// versus property-put. The setter passes an interface pointer in, so the value must be a
        /// COM-backed IAcadAcCmColor.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1302)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1302)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Both accessors marshal a BSTR, one outward and one inward. The setter's In attribute
        /// means changes to the string are never copied back.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1281)]
        string Layer {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1281)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1281)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1282)]
        string Linetype {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1282)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1282)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ComAliasName only records the type-library alias ACAD_NOUNITS. The value still crosses
        /// the boundary as an ordinary double.
        /// </summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1283)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1283)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        /// <summary>
        /// Same VARIANT_BOOL mapping as HasExtensionDictionary, applied to both the getter and the
        /// setter.
        /// </summary>
        [DispId(1284)]
        bool Visible {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1284)]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1284)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// NumberOfObjects and AngleToFill go by value, while CenterPoint is packed into a VARIANT.
        /// The result is an untyped VARIANT, so callers must unbox it themselves.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1285)]
        object ArrayPolar([In()] int NumberOfObjects, [In()] double AngleToFill, [In()][MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        
        /// <summary>
        /// All six arguments are plain ints and doubles passed by value, with nothing wrapped. Only
        /// the VARIANT result needs unboxing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1286)]
        object ArrayRectangular([In()] int NumberOfRows, [In()] int NumberOfColumns, [In()] int NumberOfLevels, [In()] double DistBetweenRows, [In()] double DistBetweenCols, [In()] double DistBetweenLevels);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1287)]
        void Highlight([In()] bool HighlightFlag);
        
        /// <summary>
        /// Returns IDispatch, so the result needs a cast or late binding before polyline-specific
        /// members can be used.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1288)]
        object Copy();
        
        /// <summary>
        /// Both points are VARIANT inputs. Whatever object the caller supplies is converted by the
        /// standard object-to-VARIANT rules before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1289)]
        void Move([In()][MarshalAs(UnmanagedType.Struct)] object FromPoint, [In()][MarshalAs(UnmanagedType.Struct)] object ToPoint);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1290)]
        void Rotate([In()][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double RotationAngle);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1291)]
        void Rotate3D([In()][MarshalAs(UnmanagedType.Struct)] object Point1, [In()][MarshalAs(UnmanagedType.Struct)] object Point2, [In()] double RotationAngle);
        
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1292)]
        object Mirror([In()][MarshalAs(UnmanagedType.Struct)] object Point1, [In()][MarshalAs(UnmanagedType.Struct)] object Point2);
        
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1293)]
        object Mirror3D([In()][MarshalAs(UnmanagedType.Struct)] object Point1, [In()][MarshalAs(UnmanagedType.Struct)] object Point2, [In()][MarshalAs(UnmanagedType.Struct)] object point3);
        
        /// <summary>
        /// The name ScaleEntity is what late binding resolves, under DispId 1294. Only a rename
        /// with the same DispId keeps IDispatch callers working.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1294)]
        void ScaleEntity([In()][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double ScaleFactor);
        
        /// <summary>
        /// The single matrix argument is a VARIANT, so its shape is checked natively, not by this
        /// declaration.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1295)]
        void TransformBy([In()][MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1296)]
        void Update();
        
        /// <summary>
        /// Two out VARIANTs are filled by the callee. Unlike GetXData there is no input beyond the
        /// object itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// The other object goes in as a raw IDispatch pointer, so any COM-backed object can be
        /// passed. The AcExtendOption enum crosses as its integer value, and the result is a
        /// VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1298)]
        object IntersectWith([In()][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In()][ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1299)]
        string PlotStyleName {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1299)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1299)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// AcLineWeight crosses as its underlying integer. ComAliasName only ties it to the
        /// ACAD_LWEIGHT alias.
        /// </summary>
        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1300)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1300)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }
        
        /// <summary>
        /// Read-only typed interface pointer with no setter, so late-bound callers cannot replace
        /// the object it returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1301)]
        IAcadHyperlinks Hyperlinks {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1301)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1399)]
        string Material {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1399)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1399)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The getter is marked FHidden, so it is left out of browsing but can still be called by
        /// DispId 1397.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1397)]
        string EntityName {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1397)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [TypeLibFunc(64)]
            get;
        }
        
        [DispId(1398)]
        int EntityType {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1398)]
            [TypeLibFunc(64)]
            get;
        }
        
        /// <summary>
        /// The lowercase name and ACAD_COLOR alias are what IDispatch callers see. Both accessors
        /// are FHidden under the shared DispId 1280.
        /// </summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1280)]
            [TypeLibFunc(64)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1280)]
            [TypeLibFunc(64)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }
        
        /// <summary>
        /// DispId 1 begins the members numbered 1 to 7. Both directions pass one VARIANT, so the
        /// declaration sets no element type or count.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1)]
        object Coordinates {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// The vertex goes in as one VARIANT. How it is validated and stored is decided natively.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(2)]
        void AppendVertex([In()][MarshalAs(UnmanagedType.Struct)] object vertex);
        
        /// <summary>
        /// Returns a VARIANT, so whatever the native side produces must be unboxed and cast by the
        /// caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(3)]
        object Explode();
        
        /// <summary>
        /// IndexerName makes the metadata property Coordinate, with get_Coordinate and
        /// set_Coordinate, instead of the default Item. This keeps the name matching DispId 4 for
        /// late-bound callers. The int Index is passed by value, and range checks happen natively.
        /// </summary>
        [IndexerName("Coordinate")]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(4)]
        object this[[In()] int Index] {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(4)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// The Ac3DPolylineType enum crosses as its integer value in both directions. No managed
        /// check stops an undefined value from being set.
        /// </summary>
        [ComAliasName("TeighaX.Ac3DPolylineType")]
        [DispId(5)]
        Ac3DPolylineType Type {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(5)]
            [return: ComAliasName("TeighaX.Ac3DPolylineType")]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(5)]
            [param: In()]
            [param: ComAliasName("TeighaX.Ac3DPolylineType")]
            set;
        }
        
        /// <summary>
        /// Read-write VARIANT_BOOL property, marshalled like Visible.
        /// </summary>
        [DispId(6)]
        bool Closed {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(6)]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(6)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Getter-only double under DispId 7, the last slot in the vtable order.
        /// </summary>
        [DispId(7)]
        double Length {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(7)]
            get;
        }
    }
}
