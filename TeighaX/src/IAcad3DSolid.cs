/*
 * Declares a managed view of a COM solid-entity interface so .NET code can call the native object
 * directly; no member has a managed body, and each call is forwarded by the runtime to the COM
 * object behind the reference. By dispatch id the members fall into three groups: object-level
 * ones (1024-1035, plus Erase at 1141), entity drawing properties and edits (1280-1399), and
 * solid-specific ones (1-15). Strings cross as BSTRs, points, matrices and returned sets as
 * VARIANTs boxed in object, and other COM objects as interface or IDispatch references.
 */
namespace TeighaX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// ComImport means the runtime binds these declarations to an existing COM class, and for such
    /// an interface declaration order fixes the vtable slot each call uses, so inserting, removing
    /// or reordering members would send calls to the wrong native routine. PreserveSig is not set
    /// anywhere, so a failing HRESULT from any member is thrown as a managed exception instead of
    /// being returned.
    /// </summary>
    [TypeLibType(4160)]
    [Guid("34C7D347-D220-40C8-A81F-4B76ED6E5751")]
    [ComImport()]
    public interface IAcad3DSolid : IAcadEntity
    {
        
        /// <summary>
        /// The native BSTR is converted into a managed string on each read, and there is no setter.
        /// </summary>
        [DispId(1024)]
        string Handle { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1024)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1025)]
        string ObjectName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1025)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Both outputs come back from one call as VARIANTs boxed in object; AppName chooses whose
        /// data is read, and callers must unbox the two results into whatever shapes the server
        /// places in them.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetXData([In()] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        
        /// <summary>
        /// Takes the same two-VARIANT pair that GetXData hands out, so values read there can be
        /// passed back here.
        /// </summary>
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetXData([In()] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In()] [MarshalAs(UnmanagedType.Struct)] object XDataValue);
        
        /// <summary>
        /// Delete and Erase (dispatch id 1141) are separate native entries, so the one a caller
        /// picks decides which server routine runs.
        /// </summary>
        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
        
        [DispId(1029)]
        int ObjectID { [DispId(1029)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Marshaled as IDispatch into a plain object, so callers need a cast or late binding to
        /// use it, unlike Database, which comes back already typed.
        /// </summary>
        [DispId(1030)]
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(1030)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1031)]
        IAcadDatabase Database { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1031)] [TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1032)]
        bool HasExtensionDictionary { [DispId(1032)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Returns a typed dictionary interface; HasExtensionDictionary is a separate call, and
        /// what this returns when it is false is decided by the server.
        /// </summary>
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        
        [DispId(1034)]
        int OwnerID { [DispId(1034)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1035)]
        object Document { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(1035)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1141)]
        [TypeLibFunc(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Erase();
        
        /// <summary>
        /// Getter and setter share dispatch id 1302; COM tells them apart by property-get versus
        /// property-put invocation, and the same pattern holds for every read-write property below.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1302)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In()] [param: MarshalAs(UnmanagedType.Interface)] [DispId(1302)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1281)]
        string Layer { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1281)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In()] [param: MarshalAs(UnmanagedType.BStr)] [DispId(1281)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1282)]
        string Linetype { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1282)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In()] [param: MarshalAs(UnmanagedType.BStr)] [DispId(1282)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        /// ComAliasName keeps the type library's alias on a plain double, so the managed side
        /// enforces no unit or range.
        /// </summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale { [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(1283)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In()] [param: ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(1283)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1284)]
        bool Visible { [DispId(1284)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In()] [DispId(1284)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        /// The result is a VARIANT whose contents the server defines; NumberOfObjects and
        /// AngleToFill are passed as-is with no managed checking.
        /// </summary>
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In()] int NumberOfObjects, [In()] double AngleToFill, [In()] [MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        
        [DispId(1286)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In()] int NumberOfRows, [In()] int NumberOfColumns, [In()] int NumberOfLevels, [In()] double DistBetweenRows, [In()] double DistBetweenCols, [In()] double DistBetweenLevels);
        
        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Highlight([In()] bool HighlightFlag);
        
        /// <summary>
        /// Returned as an IDispatch object, so the new object has to be cast before typed members
        /// can be used.
        /// </summary>
        [DispId(1288)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        
        /// <summary>
        /// Points are untyped VARIANTs, so the compiler cannot check their shape; a wrong shape is
        /// only found by the server at call time and then surfaces as an exception.
        /// </summary>
        [DispId(1289)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Move([In()] [MarshalAs(UnmanagedType.Struct)] object FromPoint, [In()] [MarshalAs(UnmanagedType.Struct)] object ToPoint);
        
        [DispId(1290)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate([In()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double RotationAngle);
        
        [DispId(1291)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate3D([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, [In()] double RotationAngle);
        
        [DispId(1292)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2);
        
        [DispId(1293)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, [In()] [MarshalAs(UnmanagedType.Struct)] object point3);
        
        [DispId(1294)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ScaleEntity([In()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double ScaleFactor);
        
        /// <summary>
        /// The matrix travels as one VARIANT, so its layout must match what the server expects.
        /// </summary>
        [DispId(1295)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TransformBy([In()] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        
        [DispId(1296)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Update();
        
        /// <summary>
        /// Both corners are returned through out VARIANTs from a single call.
        /// </summary>
        [DispId(1297)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// IntersectObject is marshaled as IDispatch, so any dispatch-capable COM object compiles
        /// here; option is an enum passed by value.
        /// </summary>
        [DispId(1298)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In()] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In()] [ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        
        [DispId(1299)]
        string PlotStyleName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1299)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In()] [param: MarshalAs(UnmanagedType.BStr)] [DispId(1299)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        /// The enum carries the type library's alias name but is marshaled as an ordinary enum
        /// value.
        /// </summary>
        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight { [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] [DispId(1300)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In()] [param: ComAliasName("TeighaX.ACAD_LWEIGHT")] [DispId(1300)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1301)]
        IAcadHyperlinks Hyperlinks { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1301)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1399)]
        string Material { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1399)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In()] [param: MarshalAs(UnmanagedType.BStr)] [DispId(1399)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1397)]
        string EntityName { [DispId(1397)] [TypeLibFunc(64)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1398)]
        int EntityType { [DispId(1398)] [TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// The lowercase color and TrueColor are separate dispatch ids, 1280 and 1302, with
        /// different types: an enum here versus a color interface.
        /// </summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color { [DispId(1280)] [TypeLibFunc(64)] [return: ComAliasName("TeighaX.ACAD_COLOR")] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1280)] [TypeLibFunc(64)] [param: In()] [param: ComAliasName("TeighaX.ACAD_COLOR")] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        /// Solid-specific dispatch ids restart at 1; this and the following mass-property members
        /// are read-only VARIANTs whose array shape the server sets.
        /// </summary>
        [DispId(1)]
        object Centroid { [DispId(1)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(2)]
        object MomentOfInertia { [DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(3)]
        object PrincipalDirections { [DispId(3)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(4)]
        object PrincipalMoments { [DispId(4)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(5)]
        object ProductOfInertia { [DispId(5)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(6)]
        object RadiiOfGyration { [DispId(6)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Unlike the other mass properties, Volume is a plain double, so no unboxing is needed.
        /// </summary>
        [DispId(7)]
        double Volume { [DispId(7)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// SolidObject is typed as IAcad3DSolid, so only solids can be passed at compile time, and
        /// the call returns nothing.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Boolean([In()] [ComAliasName("TeighaX.AcBooleanType")] AcBooleanType Operation, [In()] [MarshalAs(UnmanagedType.Interface)] IAcad3DSolid SolidObject);
        
        /// <summary>
        /// CreateInterferenceSolid is a plain bool; the result comes back as a typed solid
        /// interface rather than IDispatch.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid CheckInterference([In()] [MarshalAs(UnmanagedType.Interface)] IAcad3DSolid Object, [In()] bool CreateInterferenceSolid);
        
        /// <summary>
        /// The three points go through as separate VARIANTs, and the result is typed as a region
        /// interface.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadRegion SectionSolid([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, [In()] [MarshalAs(UnmanagedType.Struct)] object point3);
        
        /// <summary>
        /// Takes the same three VARIANT points as SectionSolid plus the Negative flag, and returns
        /// a typed solid.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid SliceSolid([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, [In()] [MarshalAs(UnmanagedType.Struct)] object point3, [In()] bool Negative);
        
        [DispId(12)]
        string SolidType { [return: MarshalAs(UnmanagedType.BStr)] [DispId(12)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Position is read and written as a whole VARIANT, so changing it means assigning a new
        /// value, not editing the returned one.
        /// </summary>
        [DispId(13)]
        object Position { [return: MarshalAs(UnmanagedType.Struct)] [DispId(13)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In()] [param: MarshalAs(UnmanagedType.Struct)] [DispId(13)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// History and ShowHistory are independent bool properties with their own dispatch ids, 14
        /// and 15.
        /// </summary>
        [DispId(14)]
        bool History { [DispId(14)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In()] [DispId(14)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(15)]
        bool ShowHistory { [DispId(15)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In()] [DispId(15)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
