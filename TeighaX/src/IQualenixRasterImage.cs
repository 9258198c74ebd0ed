/*
 * Declares a COM interface through which managed code drives a raster image object that lives in a
 * native COM server. No member has a managed body: every accessor and method is forwarded by the
 * runtime to the native object. Casting a runtime callable wrapper to this type makes the runtime
 * query the object for the Guid below. Strings cross as BSTRs, loosely typed values such as points
 * and matrices cross as VARIANTs boxed in object, and object references cross as IDispatch or
 * typed interface pointers. No managed state is kept, so each property read or write is a separate
 * call into the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    /// <summary>
    /// ComImport marks the type as defined by COM. The Guid is the interface ID used when a wrapper
    /// is cast, and a mismatch makes the cast throw InvalidCastException. A ComImport interface
    /// gets its vtable only from its own declarations, in the order they are listed. Moving or
    /// inserting a member therefore shifts every later slot for early-bound calls.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.TypeLibType((System.Int16)4160)]
    [System.Runtime.InteropServices.Guid("D2F02FB4-2990-4D58-80DC-9B756FC36FD0")]
    public interface IQualenixRasterImage : TeighaX.IAcadRasterImage
    {
        /// <summary>
        /// Only a getter is declared, so assigning Handle does not compile. The property and its
        /// accessor carry the same DispId, and for IDispatch callers a get and a put of one
        /// property share that number.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1024)]
        string Handle
        {
            // InternalCall hands the accessor to the runtime's COM call path instead of IL. The
            // returned BSTR is copied into a managed string and then freed by the marshaler.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1024)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1025)]
        string ObjectName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1025)]
            get;
        }

        /// <summary>
        /// AppName goes in as a BSTR. Both outputs come back as VARIANTs unboxed into object, so
        /// the caller must inspect or cast them. Being out parameters, they overwrite whatever the
        /// caller's variables held.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1026)]
        void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Takes the type and value as two separate VARIANTs and, unlike GetXData, has no
        /// application-name argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);
        /// <summary>
        /// Without PreserveSig, a failing HRESULT from the native call is turned into a
        /// COMException, so void methods such as this report failure by throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1028)]
        void Delete();
        /// <summary>
        /// The 32-bit value is passed through exactly as the native side returns it, with no
        /// managed conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1029)]
        int ObjectID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1029)]
            get;
        }
        /// <summary>
        /// Typed as IDispatch-backed object rather than an interface, so reaching its members needs
        /// a cast or late binding.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1030)]
        object Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(1030)]
            get;
        }
        /// <summary>
        /// TypeLibFunc only records a type library flag in metadata and does not change how the
        /// call is made.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1031)]
        TeighaX.IAcadDatabase Database
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((System.Int16)64)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1031)]
            get;
        }
        /// <summary>
        /// Lets a caller test for a dictionary before calling GetExtensionDictionary.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1032)]
        bool HasExtensionDictionary
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1032)]
            get;
        }

        /// <summary>
        /// Returns a typed interface pointer, so the result can be used early-bound without
        /// casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TeighaX.IAcadDictionary GetExtensionDictionary();
        [System.Runtime.InteropServices.DispId(1034)]
        int OwnerID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1034)]
            get;
        }
        /// <summary>
        /// Like Application, comes back as an IDispatch-backed object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1035)]
        object Document
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(1035)]
            get;
        }

        /// <summary>
        /// Its DispId, 1141, lies outside the 1024–1035 run of its neighbours. Late-bound callers
        /// dispatch by this number, so it must stay as declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFunc((System.Int16)64)]
        [DispId(1141)]
        void Erase();
        /// <summary>
        /// Both accessors pass an interface pointer, so the getter returns a reference to a native
        /// color object, not a managed copy.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1302)]
        TeighaX.IAcadAcCmColor TrueColor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1302)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            [DispId(1302)]
            set;
        }
        /// <summary>
        /// For the setter, the runtime allocates a BSTR from the managed string for the duration of
        /// the call.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1281)]
        string Layer
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1281)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [DispId(1281)]
            set;
        }
        [System.Runtime.InteropServices.DispId(1282)]
        string Linetype
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1282)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [DispId(1282)]
            set;
        }
        /// <summary>
        /// ComAliasName only names the type library alias. The property, the getter's return and
        /// the setter's parameter are all plain double to the CLR.
        /// </summary>
        [System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
        [System.Runtime.InteropServices.DispId(1283)]
        double LinetypeScale
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [DispId(1283)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [DispId(1283)]
            set;
        }
        /// <summary>
        /// A bool with no MarshalAs on a COM interface method defaults to VARIANT_BOOL marshaling.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1284)]
        bool Visible
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1284)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(1284)]
            set;
        }

        /// <summary>
        /// CenterPoint is a VARIANT that is not type-checked on the managed side, so a wrongly
        /// shaped value can only fail inside the native call. The result also returns as one
        /// VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1285)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// Row, column and level counts come first, then the three spacings in the same order.
        /// Swapping arguments of the same kind still compiles, because the types match pairwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1286)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1287)]
        void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// The new object comes back as an IDispatch-backed object, not a typed interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1288)]
        object Copy();
        /// <summary>
        /// FromPoint precedes ToPoint, and both are VARIANTs, so reversing them compiles without
        /// complaint.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1289)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1290)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        /// <summary>
        /// Point1 and Point2 share one type, so their order is not checked at compile time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1291)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1292)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        /// <summary>
        /// Takes three VARIANT points, the last named point3 in lower case, and returns an
        /// IDispatch-backed object like Mirror.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1293)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1294)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        /// <summary>
        /// The matrix is a single VARIANT, and its layout is whatever the native side accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1295)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1296)]
        void Update();
        /// <summary>
        /// Both corners arrive as out VARIANTs and replace any prior values in the caller's
        /// variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// IntersectObject is marshaled as IDispatch, so any object the marshaler can expose that
        /// way passes the compiler. The enum option travels as its underlying integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1298)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, System.Runtime.InteropServices.ComAliasName("TeighaX.AcExtendOption")] TeighaX.AcExtendOption option);
        [System.Runtime.InteropServices.DispId(1299)]
        string PlotStyleName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1299)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [DispId(1299)]
            set;
        }
        /// <summary>
        /// The enum type is what callers see, and the alias only records the type library name.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1300)]
        [System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
        TeighaX.AcLineWeight Lineweight
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [DispId(1300)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [DispId(1300)]
            set;
        }
        /// <summary>
        /// Read-only; the getter returns an interface pointer to a hyperlink collection.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1301)]
        TeighaX.IAcadHyperlinks Hyperlinks
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1301)]
            get;
        }
        /// <summary>
        /// DispIds 1399, 1397 and 1398 are declared out of numeric order. Dispatch uses the
        /// numbers, while vtable slots follow this declaration order.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1399)]
        string Material
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1399)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [DispId(1399)]
            set;
        }
        [System.Runtime.InteropServices.DispId(1397)]
        string EntityName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [System.Runtime.InteropServices.TypeLibFunc((System.Int16)64)]
            [DispId(1397)]
            get;
        }
        /// <summary>
        /// TypeLibFunc sits on the getter, as it does on EntityName.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1398)]
        int EntityType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((System.Int16)64)]
            [DispId(1398)]
            get;
        }
        /// <summary>
        /// The property name is lower-case color, and its type is the enum bearing the ACAD_COLOR
        /// alias.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1280)]
        [System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
        TeighaX.ACAD_COLOR color
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            [System.Runtime.InteropServices.TypeLibFunc((System.Int16)64)]
            [DispId(1280)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            [System.Runtime.InteropServices.TypeLibFunc((System.Int16)64)]
            [DispId(1280)]
            set;
        }
        /// <summary>
        /// DispIds restart at 1 here for the image-specific members. They stay unique because every
        /// earlier member uses 1024 or higher.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        int Brightness
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(1)]
            set;
        }
        /// <summary>
        /// A plain int with no range enforced on the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        int Contrast
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(2)]
            set;
        }
        /// <summary>
        /// Also a plain int, read and written directly on the native object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        int Fade
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(3)]
            set;
        }
        /// <summary>
        /// Both directions use a VARIANT, so the boxed value set must be one the native side
        /// accepts.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        object Origin
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(4)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            [DispId(4)]
            set;
        }
        /// <summary>
        /// The ACAD_ANGLE alias is informational, and the CLR type is double.
        /// </summary>
        [System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
        [System.Runtime.InteropServices.DispId(5)]
        double Rotation
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
            [DispId(5)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
            [DispId(5)]
            set;
        }
        /// <summary>
        /// Settable, unlike the read-only Width declared further down.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        double ImageWidth
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(6)]
            set;
        }
        /// <summary>
        /// Settable, unlike the read-only Height declared further down.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        double ImageHeight
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(7)]
            set;
        }
        /// <summary>
        /// Both accessors marshal through BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(8)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(8)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [DispId(8)]
            set;
        }
        /// <summary>
        /// Both accessors marshal through BSTR, as with Name.
        /// </summary>
        [System.Runtime.InteropServices.DispId(9)]
        string ImageFile
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(9)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [DispId(9)]
            set;
        }
        /// <summary>
        /// A separate call with DispId 10, distinct from Visible at 1284. Nothing here links the
        /// two.
        /// </summary>
        [System.Runtime.InteropServices.DispId(10)]
        bool ImageVisibility
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(10)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(10)]
            set;
        }
        /// <summary>
        /// A bool marshaled as VARIANT_BOOL, like the other flags.
        /// </summary>
        [System.Runtime.InteropServices.DispId(11)]
        bool ClippingEnabled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(11)]
            set;
        }
        [System.Runtime.InteropServices.DispId(12)]
        bool Transparency
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(12)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(12)]
            set;
        }
        /// <summary>
        /// Void, with the boundary passed as one VARIANT under the parameter name boundry.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        void ClipBoundary([In, MarshalAs(UnmanagedType.Struct)] object boundry);
        /// <summary>
        /// Read-only, with no setter declared.
        /// </summary>
        [System.Runtime.InteropServices.DispId(14)]
        double Height
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(14)]
            get;
        }
        /// <summary>
        /// Read-only, with no setter declared.
        /// </summary>
        [System.Runtime.InteropServices.DispId(15)]
        double Width
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(15)]
            get;
        }
        /// <summary>
        /// Marshaled as VARIANT_BOOL, with both getter and setter declared.
        /// </summary>
        [System.Runtime.InteropServices.DispId(16)]
        bool ShowRotation
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(16)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(16)]
            set;
        }
        /// <summary>
        /// Carries the ACAD_NOUNITS alias like LinetypeScale, but under a different DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispId(17)]
        [System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ScaleFactor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [DispId(17)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [DispId(17)]
            set;
        }
        /// <summary>
        /// Read-only bool; only a getter is declared.
        /// </summary>
        [System.Runtime.InteropServices.DispId(18)]
        bool Loaded
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(18)]
            get;
        }
    }
}
