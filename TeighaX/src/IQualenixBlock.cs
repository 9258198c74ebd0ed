/*
 * Declares the managed view of a COM block-definition object so .NET code can call the native
 * server directly. The runtime maps each member to a slot on the COM interface named by the Guid,
 * marshals strings as BSTRs and object parameters as VARIANTs, and turns failing HRESULTs into
 * exceptions. The members fall into object-level properties, collection access through Item,
 * GetEnumerator and Count, a family of Add methods that create entities inside the block and
 * return typed wrappers, and reference operations such as attach, unload, reload, bind and detach.
 * No managed logic runs here: every call crosses into the COM object, so VARIANT arguments such as
 * point arrays are not checked on the managed side.
 */
namespace TeighaX
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid makes a cast of a COM object to this interface perform
    /// QueryInterface for that IID, so the Guid must match the server's. TypeLibType 0x1040
    /// combines the Dual flag (0x40) and the Dispatchable flag (0x1000), so the object can be
    /// reached both through the vtable and through IDispatch. DefaultMember names Item, which pairs
    /// with DispId 0 on Item below.
    /// </summary>
    [ComImport, Guid("D288082B-EC5B-4B26-A983-3AAD6F980D6C"), TypeLibType(0x1040), DefaultMember("Item")]
    public interface IQualenixBlock : IAcadBlock
    {
        /// <summary>
        /// Members of IAcadBlock are declared again here because a ComImport interface's vtable is
        /// built only from its own members, in declaration order. Moving, inserting or removing a
        /// member shifts every later slot, and early-bound calls then land on the wrong native
        /// method. DispId 1024 is 0x400, so this entry starts the contiguous run 0x400 to 0x40b.
        /// </summary>
        [DispId(1024)]
        string Handle
        {
            // InternalCall with no body means the runtime supplies the call into the COM slot. The
            // BStr return converts the native BSTR into a managed string.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Read-only: there is no setter, so assigning ObjectName does not compile.
        /// </summary>
        [DispId(0x401)]
        string ObjectName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x401)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Both results come back as VARIANT out parameters boxed as object. The caller must cast
        /// them to whatever array types the server places there, because nothing here fixes their
        /// element types. AppName goes in as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// The type and value VARIANTs are passed through unchanged as a pair. Nothing on the
        /// managed side checks that the two correspond.
        /// </summary>
        [DispId(0x403), MethodImpl(MethodImplOptions.InternalCall)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        /// <summary>
        /// Returns nothing. Success is silent, and a failing HRESULT from the server is raised as
        /// an exception instead of being returned.
        /// </summary>
        [DispId(0x404), MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
        /// <summary>
        /// A plain 32-bit int read straight from the server. OwnerID below has the same type, so
        /// the two values can be compared directly.
        /// </summary>
        [DispId(0x405)]
        int ObjectID
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x405)]
            get;
        }
        /// <summary>
        /// Typed as object and marshaled as IDispatch. Callers receive a runtime-callable wrapper
        /// that they must cast to a specific interface or use through late binding.
        /// </summary>
        [DispId(0x406)]
        object Application
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x406)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(0x407)]
        IAcadDatabase Database
        {
            // TypeLibFunc 0x40 is the Hidden flag. The getter stays callable, but type browsers
            // that honour the flag do not list it.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x407), TypeLibFunc(0x40)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Read-only bool. A bool in a COM interface marshals as VARIANT_BOOL by default.
        /// </summary>
        [DispId(0x408)]
        bool HasExtensionDictionary
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x408)]
            get;
        }
        /// <summary>
        /// Returns the typed IAcadDictionary interface rather than IDispatch, so the result is
        /// usable without a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        [DispId(0x40a)]
        int OwnerID
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40a)]
            get;
        }
        /// <summary>
        /// Like Application, this is returned through IDispatch as a bare object. Callers must cast
        /// it or bind to it late.
        /// </summary>
        [DispId(0x40b)]
        object Document
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40b)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        /// <summary>
        /// DispId 0x475 lies outside the 0x400 run, so the number does not follow from position.
        /// The vtable slot still comes from declaration order, between Document and Item. It is
        /// hidden like the Database getter.
        /// </summary>
        [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x475)]
        void Erase();
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member. It matches the DefaultMember attribute, so
        /// late-bound callers can index the block directly. Index is a VARIANT, so an int position
        /// and a string both marshal through. The server decides which kinds it accepts, and a
        /// refusal surfaces here as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadEntity Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the native IEnumVARIANT in a
        /// managed IEnumerator, which lets foreach walk the block's entities. Flags 0x41 mark the
        /// member hidden (0x40) and restricted (0x01).
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x41)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
        /// <summary>
        /// DispId 0x600 starts the run that holds the block's own members, continuing in steps of
        /// one through 0x645.
        /// </summary>
        [DispId(0x600)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600)]
            get;
        }
        /// <summary>
        /// A read-write string: the setter passes the new value as an In BSTR. Any rejection by the
        /// server arrives as a COMException from the failing HRESULT.
        /// </summary>
        [DispId(0x601)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x601)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x601)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Get and set both carry a VARIANT. Reading returns a boxed value that must be cast.
        /// Writing passes whatever is given, with no length check here.
        /// </summary>
        [DispId(0x602)]
        object Origin
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x602)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x602)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// Returned as IDispatch typed as object, because the class of the new object is chosen at
        /// run time by ClassName.
        /// </summary>
        [DispId(0x603), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object AddCustomObject([In, MarshalAs(UnmanagedType.BStr)] string ClassName);
        /// <summary>
        /// Each Add method from here on creates one entity in this block and returns its typed
        /// interface. Point arguments are VARIANTs, so a managed array is boxed and handed over
        /// unchanged. The third parameter is spelled point3, which matters only to callers using
        /// named arguments.
        /// </summary>
        [DispId(0x604), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DFace Add3DFace([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3, [In, MarshalAs(UnmanagedType.Struct)] object Point4);
        /// <summary>
        /// M and N are passed as plain ints beside PointsMatrix. Nothing here ties the matrix size
        /// to M times N; for example, M = 3 and N = 4 still marshal whatever PointsMatrix holds.
        /// </summary>
        [DispId(0x605), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadPolygonMesh Add3DMesh([In] int M, [In] int N, [In, MarshalAs(UnmanagedType.Struct)] object PointsMatrix);
        [DispId(0x606), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DPolyline Add3DPoly([In, MarshalAs(UnmanagedType.Struct)] object PointsArray);
        /// <summary>
        /// Radius and both angles cross as raw doubles. No range or unit check happens before the
        /// call.
        /// </summary>
        [DispId(0x607), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadArc AddArc([In, MarshalAs(UnmanagedType.Struct)] object Center, [In] double Radius, [In] double StartAngle, [In] double EndAngle);
        /// <summary>
        /// Mode is an enum carrying ComAliasName, so type-library tools see the
        /// TeighaX.AcAttributeMode name. It travels as its underlying integer. Height, Prompt, Tag
        /// and Value are all passed as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x608)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadAttribute AddAttribute([In] double Height, [In, ComAliasName("TeighaX.AcAttributeMode")] AcAttributeMode Mode, [In, MarshalAs(UnmanagedType.BStr)] string Prompt, [In, MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In, MarshalAs(UnmanagedType.BStr)] string Tag, [In, MarshalAs(UnmanagedType.BStr)] string Value);
        [DispId(0x609), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddBox([In, MarshalAs(UnmanagedType.Struct)] object Origin, [In] double Length, [In] double Width, [In] double Height);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60a)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadCircle AddCircle([In, MarshalAs(UnmanagedType.Struct)] object Center, [In] double Radius);
        [DispId(0x60b), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddCone([In, MarshalAs(UnmanagedType.Struct)] object Center, [In] double BaseRadius, [In] double Height);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60c)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddCylinder([In, MarshalAs(UnmanagedType.Struct)] object Center, [In] double Radius, [In] double Height);
        [DispId(0x60d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimAligned AddDimAligned([In, MarshalAs(UnmanagedType.Struct)] object ExtLine1Point, [In, MarshalAs(UnmanagedType.Struct)] object ExtLine2Point, [In, MarshalAs(UnmanagedType.Struct)] object TextPosition);
        [DispId(0x60e), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimAngular AddDimAngular([In, MarshalAs(UnmanagedType.Struct)] object AngleVertex, [In, MarshalAs(UnmanagedType.Struct)] object FirstEndPoint, [In, MarshalAs(UnmanagedType.Struct)] object SecondEndPoint, [In, MarshalAs(UnmanagedType.Struct)] object TextPoint);
        [DispId(0x60f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimDiametric AddDimDiametric([In, MarshalAs(UnmanagedType.Struct)] object ChordPoint, [In, MarshalAs(UnmanagedType.Struct)] object FarChordPoint, [In] double LeaderLength);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x610)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimRotated AddDimRotated([In, MarshalAs(UnmanagedType.Struct)] object ExtLine1Point, [In, MarshalAs(UnmanagedType.Struct)] object ExtLine2Point, [In, MarshalAs(UnmanagedType.Struct)] object DimLineLocation, [In] double RotationAngle);
        /// <summary>
        /// UseXAxis is declared int rather than bool, so callers pass a number and the server
        /// interprets it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x611)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimOrdinate AddDimOrdinate([In, MarshalAs(UnmanagedType.Struct)] object DefinitionPoint, [In, MarshalAs(UnmanagedType.Struct)] object LeaderEndPoint, [In] int UseXAxis);
        [DispId(0x612), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimRadial AddDimRadial([In, MarshalAs(UnmanagedType.Struct)] object Center, [In, MarshalAs(UnmanagedType.Struct)] object ChordPoint, [In] double LeaderLength);
        [DispId(0x613), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadEllipse AddEllipse([In, MarshalAs(UnmanagedType.Struct)] object Center, [In, MarshalAs(UnmanagedType.Struct)] object MajorAxis, [In] double RadiusRatio);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x614)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddEllipticalCone([In, MarshalAs(UnmanagedType.Struct)] object Center, [In] double MajorRadius, [In] double MinorRadius, [In] double Height);
        [DispId(0x615), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddEllipticalCylinder([In, MarshalAs(UnmanagedType.Struct)] object Center, [In] double MajorRadius, [In] double MinorRadius, [In] double Height);
        /// <summary>
        /// Profile is typed IAcadRegion, so the compiler rejects other entity wrappers. The
        /// marshaler passes the region's native interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x616)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddExtrudedSolid([In, MarshalAs(UnmanagedType.Interface)] IAcadRegion Profile, [In] double Height, [In] double TaperAngle);
        /// <summary>
        /// Path is typed object and marshaled as IDispatch, so any dispatchable COM object compiles
        /// here. Whether it is a usable path is left to the server.
        /// </summary>
        [DispId(0x617), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddExtrudedSolidAlongPath([In, MarshalAs(UnmanagedType.Interface)] IAcadRegion Profile, [In, MarshalAs(UnmanagedType.IDispatch)] object Path);
        /// <summary>
        /// Annotation is a typed IAcadEntity. Type is an aliased enum passed as its integer value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x618)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadLeader AddLeader([In, MarshalAs(UnmanagedType.Struct)] object PointsArray, [In, MarshalAs(UnmanagedType.Interface)] IAcadEntity Annotation, [In, ComAliasName("TeighaX.AcLeaderType")] AcLeaderType Type);
        [DispId(0x619), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadMText AddMText([In, MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In] double Width, [In, MarshalAs(UnmanagedType.BStr)] string Text);
        [DispId(0x61a), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadPoint AddPoint([In, MarshalAs(UnmanagedType.Struct)] object Point);
        [DispId(0x61b), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadLWPolyline AddLightWeightPolyline([In, MarshalAs(UnmanagedType.Struct)] object VerticesList);
        [DispId(0x61c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadPolyline AddPolyline([In, MarshalAs(UnmanagedType.Struct)] object VerticesList);
        [DispId(0x61d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadRay AddRay([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        /// <summary>
        /// Returns a VARIANT boxed as object rather than one typed interface. The caller casts the
        /// result to the shape the server returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61e)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object AddRegion([In, MarshalAs(UnmanagedType.Struct)] object ObjectList);
        [DispId(0x61f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddRevolvedSolid([In, MarshalAs(UnmanagedType.Interface)] IAcadRegion Profile, [In, MarshalAs(UnmanagedType.Struct)] object AxisPoint, [In, MarshalAs(UnmanagedType.Struct)] object AxisDir, [In] double Angle);
        [DispId(0x620), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadShape AddShape([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In] double ScaleFactor, [In] double RotationAngle);
        [DispId(0x621), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadSolid AddSolid([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3, [In, MarshalAs(UnmanagedType.Struct)] object Point4);
        [DispId(0x622), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddSphere([In, MarshalAs(UnmanagedType.Struct)] object Center, [In] double Radius);
        [DispId(0x623), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadSpline AddSpline([In, MarshalAs(UnmanagedType.Struct)] object PointsArray, [In, MarshalAs(UnmanagedType.Struct)] object StartTangent, [In, MarshalAs(UnmanagedType.Struct)] object EndTangent);
        /// <summary>
        /// TextString comes first here, unlike AddMText, which takes the insertion point first.
        /// Positional callers must follow each signature exactly.
        /// </summary>
        [DispId(0x624), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadText AddText([In, MarshalAs(UnmanagedType.BStr)] string TextString, [In, MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In] double Height);
        [DispId(0x625), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadTolerance AddTolerance([In, MarshalAs(UnmanagedType.BStr)] string Text, [In, MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In, MarshalAs(UnmanagedType.Struct)] object Direction);
        [DispId(0x626), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddTorus([In, MarshalAs(UnmanagedType.Struct)] object Center, [In] double TorusRadius, [In] double TubeRadius);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x627)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadTrace AddTrace([In, MarshalAs(UnmanagedType.Struct)] object PointsArray);
        [DispId(0x628), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddWedge([In, MarshalAs(UnmanagedType.Struct)] object Center, [In] double Length, [In] double Width, [In] double Height);
        [DispId(0x629), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadXline AddXline([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        /// <summary>
        /// Password is marked Optional. When a C# caller omits it on this COM interface,
        /// Type.Missing is passed, which interop sends as a missing-parameter VARIANT.
        /// </summary>
        [DispId(0x62a), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadBlockReference InsertBlock([In, MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In, MarshalAs(UnmanagedType.BStr)] string Name, [In] double Xscale, [In] double Yscale, [In] double Zscale, [In] double Rotation, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password);
        /// <summary>
        /// PatternType is a plain int, not an aliased enum. Associativity marshals as VARIANT_BOOL,
        /// and HatchObjectType is optional in the same way as Password above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x62b)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadHatch AddHatch([In] int PatternType, [In, MarshalAs(UnmanagedType.BStr)] string PatternName, [In] bool Associativity, [In, Optional, MarshalAs(UnmanagedType.Struct)] object HatchObjectType);
        [DispId(0x62c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadRasterImage AddRaster([In, MarshalAs(UnmanagedType.BStr)] string imageFileName, [In, MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In] double ScaleFactor, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x62d)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadLine AddLine([In, MarshalAs(UnmanagedType.Struct)] object StartPoint, [In, MarshalAs(UnmanagedType.Struct)] object EndPoint);
        /// <summary>
        /// IsLayout and Layout are read-only. Layout returns the typed IAcadLayout interface.
        /// </summary>
        [DispId(0x62e)]
        bool IsLayout
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x62e)]
            get;
        }
        [DispId(0x62f)]
        IAcadLayout Layout
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x62f)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [DispId(0x630)]
        bool IsXRef
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x630)]
            get;
        }
        /// <summary>
        /// Takes the same leading arguments as InsertBlock, then row and column counts and
        /// spacings, all declared int, and the same optional Password.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x631)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadMInsertBlock AddMInsertBlock([In, MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In, MarshalAs(UnmanagedType.BStr)] string Name, [In] double Xscale, [In] double Yscale, [In] double Zscale, [In] double Rotation, [In] int NumRows, [In] int NumColumns, [In] int RowSpacing, [In] int ColumnSpacing, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password);
        /// <summary>
        /// VertexList and FaceList are two independent VARIANTs. Any index relation between them is
        /// interpreted by the server only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x632)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadPolyfaceMesh AddPolyfaceMesh([In, MarshalAs(UnmanagedType.Struct)] object VertexList, [In, MarshalAs(UnmanagedType.Struct)] object FaceList);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x633)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadMLine AddMLine([In, MarshalAs(UnmanagedType.Struct)] object VertexList);
        [DispId(0x634), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDim3PointAngular AddDim3PointAngular([In, MarshalAs(UnmanagedType.Struct)] object AngleVertex, [In, MarshalAs(UnmanagedType.Struct)] object FirstEndPoint, [In, MarshalAs(UnmanagedType.Struct)] object SecondEndPoint, [In, MarshalAs(UnmanagedType.Struct)] object TextPoint);
        /// <summary>
        /// Returns a typed IAcadDatabase, unlike Application and Document, which come back through
        /// IDispatch.
        /// </summary>
        [DispId(0x635)]
        IAcadDatabase XRefDatabase
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x635)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// bOverlay is a bool marshaled as VARIANT_BOOL, the default for COM interfaces. Password
        /// is optional as in InsertBlock.
        /// </summary>
        [DispId(0x636), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadExternalReference AttachExternalReference([In, MarshalAs(UnmanagedType.BStr)] string PathName, [In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In] double Xscale, [In] double Yscale, [In] double Zscale, [In] double Rotation, [In] bool bOverlay, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password);
        /// <summary>
        /// Unload, Reload and Detach take no arguments and return nothing. Their outcome is visible
        /// only as the absence or presence of an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x637)]
        void Unload();
        [DispId(0x638), MethodImpl(MethodImplOptions.InternalCall)]
        void Reload();
        /// <summary>
        /// bPrefixName crosses as VARIANT_BOOL. It is the only argument of Bind.
        /// </summary>
        [DispId(0x639), MethodImpl(MethodImplOptions.InternalCall)]
        void Bind([In] bool bPrefixName);
        [DispId(0x63a), MethodImpl(MethodImplOptions.InternalCall)]
        void Detach();
        /// <summary>
        /// NumRows and NumColumns are ints, while RowHeight and ColWidth are doubles. They are
        /// passed as given.
        /// </summary>
        [DispId(0x63b), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadTable AddTable([In, MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In] int NumRows, [In] int NumColumns, [In] double RowHeight, [In] double ColWidth);
        /// <summary>
        /// Read-write string. Both accessors use BSTR marshaling like Name.
        /// </summary>
        [DispId(0x63c)]
        string Path
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63c)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63c)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Read-write string. The setter passes the new text as an In BSTR, so a failing HRESULT
        /// from the server surfaces as an exception.
        /// </summary>
        [DispId(0x63d)]
        string Comments
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63d)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63d)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The property and both accessors carry ComAliasName, so the enum keeps its
        /// TeighaX.AcInsertUnits name in type-library views. It still marshals as an integer.
        /// </summary>
        [ComAliasName("TeighaX.AcInsertUnits"), DispId(0x63e)]
        AcInsertUnits Units
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63e)]
            [return: ComAliasName("TeighaX.AcInsertUnits")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63e)]
            [param: In, ComAliasName("TeighaX.AcInsertUnits")]
            set;
        }
        /// <summary>
        /// Read-write bool. The setter's In attribute marks the value as travelling to the server
        /// only.
        /// </summary>
        [DispId(0x63f)]
        bool Explodable
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63f)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63f)]
            [param: In]
            set;
        }
        /// <summary>
        /// Aliased enum property in the same pattern as Units.
        /// </summary>
        [DispId(0x640), ComAliasName("TeighaX.AcBlockScaling")]
        AcBlockScaling BlockScaling
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x640)]
            [return: ComAliasName("TeighaX.AcBlockScaling")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x640)]
            [param: In, ComAliasName("TeighaX.AcBlockScaling")]
            set;
        }
        /// <summary>
        /// Read-only bool marshaled as VARIANT_BOOL.
        /// </summary>
        [DispId(0x641)]
        bool IsDynamicBlock
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x641)]
            get;
        }
        /// <summary>
        /// Returns IAcadDimArcLength, whose name differs from the method name AddDimArc.
        /// </summary>
        [DispId(0x642), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimArcLength AddDimArc([In, MarshalAs(UnmanagedType.Struct)] object ArcCenter, [In, MarshalAs(UnmanagedType.Struct)] object FirstEndPoint, [In, MarshalAs(UnmanagedType.Struct)] object SecondEndPoint, [In, MarshalAs(UnmanagedType.Struct)] object ArcPoint);
        /// <summary>
        /// JogAngle is the only scalar argument. The four points are VARIANTs passed unchanged.
        /// </summary>
        [DispId(0x643), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimRadialLarge AddDimRadialLarge([In, MarshalAs(UnmanagedType.Struct)] object Center, [In, MarshalAs(UnmanagedType.Struct)] object ChordPoint, [In, MarshalAs(UnmanagedType.Struct)] object OverrideCenter, [In, MarshalAs(UnmanagedType.Struct)] object JogPoint, [In] double JogAngle);
        /// <summary>
        /// planeVector is lower-case, which matters only for named arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x644)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadSection AddSection([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint, [In, MarshalAs(UnmanagedType.Struct)] object planeVector);
        /// <summary>
        /// The only Add method with an out parameter. leaderLineIndex receives an int from the
        /// server alongside the returned leader.
        /// </summary>
        [DispId(0x645), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadMLeader AddMLeader([In, MarshalAs(UnmanagedType.Struct)] object PointsArray, out int leaderLineIndex);
        /// <summary>
        /// DispId 0x701 starts a separate run after 0x645. The result is a VARIANT boxed as object,
        /// to be cast by the caller.
        /// </summary>
        [DispId(0x701), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetReferences();
        /// <summary>
        /// This flag and the three after it are read-only bools. They are spelled with lower-case
        /// initials, which is how C# callers must write them.
        /// </summary>
        [DispId(0x702)]
        bool isFromOverlayReference
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x702)]
            get;
        }
        [DispId(0x703)]
        bool isResolved
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x703)]
            get;
        }
        [DispId(0x704)]
        bool isDependent
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x704)]
            get;
        }
        [DispId(0x705)]
        bool isUnloaded
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x705)]
            get;
        }
        /// <summary>
        /// Sets state through a method rather than a property setter. bOverlaid marshals as
        /// VARIANT_BOOL like bOverlay above.
        /// </summary>
        [DispId(0x706), MethodImpl(MethodImplOptions.InternalCall)]
        void setOverlaid([In] bool bOverlaid);
    }
}
