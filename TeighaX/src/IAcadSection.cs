/*
 * Declares the managed face of a dual COM interface for a section object, so .NET code can drive a
 * native COM server without any managed implementation. Each member is an InternalCall stub that
 * the runtime turns into a vtable call or an IDispatch invoke, converting strings to and from
 * BSTR, loose values to and from VARIANT, and objects to and from interface or IDispatch pointers.
 * No state is kept on the managed side, so every property read and method call reaches the COM
 * object. A failing HRESULT from any member surfaces as an exception, because no member uses
 * PreserveSig.
 */
namespace TeighaX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface ID the runtime passes to QueryInterface when a COM object is cast
    /// to this type, so changing it makes those casts fail. The dual and dispatchable flags allow
    /// both vtable and IDispatch calls. A ComImport interface's vtable holds only the members it
    /// declares itself, not those of IAcadEntity, so declaration order fixes the slot layout and
    /// must not be changed.
    /// </summary>
    [ComImport, Guid("3BF84F02-EA6E-4B36-87D7-F9070DDA9657"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAcadSection : IAcadEntity
    {
        /// <summary>
        /// A property with only a getter is read-only to .NET callers; the returned BSTR is copied
        /// into a managed string and then freed by the marshaler.
        /// </summary>
        [DispId(0x400)]
        string Handle
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x400)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(0x401)]
        string ObjectName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x401)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// AppName goes in as a BSTR, and the two outputs come back as VARIANTs mapped to object,
        /// so a SAFEARRAY inside them arrives as a managed array that the caller must cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Both arguments are wrapped as VARIANTs, so a managed array passed here travels as a
        /// SAFEARRAY; unlike GetXData, no application name is passed separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x403)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x404)]
        void Delete();
        [DispId(0x405)]
        int ObjectID
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x405)]
            get;
        }
        /// <summary>
        /// Typed as a bare IDispatch, so callers get a plain object and must cast it or use late
        /// binding to reach its members.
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
            // FHidden only hides the getter from type library browsers; it stays callable and
            // keeps its vtable slot.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x407), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [DispId(0x408)]
        bool HasExtensionDictionary
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x408)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        [DispId(0x40a)]
        int OwnerID
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40a)]
            get;
        }
        [DispId(0x40b)]
        object Document
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40b)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        /// <summary>
        /// DispIds do not need to be contiguous or sorted; here 0x475 sits between 0x40b and 0x516,
        /// while the vtable slot still follows declaration order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x475)]
        void Erase();
        /// <summary>
        /// The getter and setter share one DispId, as IDispatch tells a property get from a put by
        /// its invoke flags, not by its ID.
        /// </summary>
        [DispId(0x516)]
        IAcadAcCmColor TrueColor
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x516)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x516)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        [DispId(0x501)]
        string Layer
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x501)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x501)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(0x502)]
        string Linetype
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x502)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x502)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// ComAliasName only records the type library alias; the value still marshals as a plain
        /// double in both directions.
        /// </summary>
        [DispId(0x503), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x503)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x503)]
            [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        [DispId(0x504)]
        bool Visible
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x504)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x504)]
            [param: In]
            set;
        }
        /// <summary>
        /// The result comes back as a VARIANT, so a SAFEARRAY of objects arrives as an object that
        /// the caller must cast to an array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x505)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x506)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x507)]
        void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// The order of the return and method attributes has no effect; only the order of members
        /// in the interface does.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x508)]
        object Copy();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x509)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50a)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50b)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50c)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50d)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50e)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50f)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x510)]
        void Update();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x511)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// The enum option is passed as its underlying integer, and the intersection result arrives
        /// inside a VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x512)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        [DispId(0x513)]
        string PlotStyleName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x513)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x513)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The alias marks the enum with its type library name for tools; the value marshals as the
        /// enum's integer.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_LWEIGHT"), DispId(0x514)]
        AcLineWeight Lineweight
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x514)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x514)]
            [param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }
        [DispId(0x515)]
        IAcadHyperlinks Hyperlinks
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x515)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [DispId(0x577)]
        string Material
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x577)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x577)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(0x575)]
        string EntityName
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x575)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(0x576)]
        int EntityType
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x576)]
            get;
        }
        /// <summary>
        /// Both accessors are hidden from browsers but callable, and the property keeps its place
        /// in the vtable order.
        /// </summary>
        [DispId(0x500), ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x500)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x500), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }
        /// <summary>
        /// From here on the DispIds restart at 1, and the slots follow the inherited-style block
        /// above in declaration order.
        /// </summary>
        [DispId(1)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The enum state marshals as its integer value through both the getter and the setter.
        /// </summary>
        [DispId(2), ComAliasName("TeighaX.AcSectionState")]
        AcSectionState State
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [return: ComAliasName("TeighaX.AcSectionState")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [param: In, ComAliasName("TeighaX.AcSectionState")]
            set;
        }
        /// <summary>
        /// Taken and returned as a VARIANT, so a managed double array set here is sent as a
        /// SAFEARRAY of doubles, and reads come back as an object that the caller casts.
        /// </summary>
        [DispId(3)]
        object ViewingDirection
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        [DispId(4)]
        object VerticalDirection
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// Read-only here, with no setter, unlike the two direction properties above it.
        /// </summary>
        [DispId(5)]
        object Normal
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// bool maps to VARIANT_BOOL by default on COM interop members, so true and false convert
        /// without extra attributes.
        /// </summary>
        [DispId(6)]
        bool LiveSectionEnabled
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            [param: In]
            set;
        }
        /// <summary>
        /// Plain int with no alias or marshaling attribute, so any range check happens on the COM
        /// side, and a rejected value comes back as an exception.
        /// </summary>
        [DispId(7)]
        int IndicatorTransparency
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
            [param: In]
            set;
        }
        /// <summary>
        /// Set takes an interface pointer, so the object passed must itself be a COM color object,
        /// not a managed value.
        /// </summary>
        [DispId(8)]
        IAcadAcCmColor IndicatorFillColor
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        [DispId(9)]
        double Elevation
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
            [param: In]
            set;
        }
        [DispId(10)]
        double TopHeight
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            [param: In]
            set;
        }
        [DispId(11)]
        double BottomHeight
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
            [param: In]
            set;
        }
        /// <summary>
        /// Read-only count, separate from the Vertices property below, which can be both read and
        /// replaced as one VARIANT.
        /// </summary>
        [DispId(12)]
        int NumVertices
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
            get;
        }
        /// <summary>
        /// The whole vertex list goes in and out as one VARIANT, so setting it replaces the list in
        /// a single call instead of one vertex at a time.
        /// </summary>
        [DispId(13)]
        object Vertices
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// IndexerName makes the metadata name Coordinate, so C# callers write section[i] while COM
        /// and late-bound callers see a property Coordinate that takes an Index argument under
        /// DispId 14.
        /// </summary>
        [IndexerName("Coordinate"), DispId(14)]
        object this[[In] int Index]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// The position is an int index and the point travels as a VARIANT; an index the server
        /// rejects surfaces as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        void AddVertex([In] int nIndex, [In, MarshalAs(UnmanagedType.Struct)] object val);
        /// <summary>
        /// Only the index is passed, so the caller must know the position, for example from
        /// NumVertices or the Vertices array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
        void RemoveVertex([In] int nIndex);
        /// <summary>
        /// One VARIANT point goes in and four results come back through out parameters: the hit
        /// flag as VARIANT_BOOL, a segment index as int, the nearest point as a VARIANT and the
        /// sub-item as its enum integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
        void HitTest([In, MarshalAs(UnmanagedType.Struct)] object varPtHit, out bool pHit, out int pSegmentIndex, [MarshalAs(UnmanagedType.Struct)] out object pPtOnSegment, [ComAliasName("TeighaX.AcSectionSubItem")] out AcSectionSubItem pSubItem);
        /// <summary>
        /// The single VARIANT point is the only input, and the method returns nothing, so callers
        /// read back Vertices or NumVertices to see any change.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
        void CreateJog([In, MarshalAs(UnmanagedType.Struct)] object varPt);
        /// <summary>
        /// Read-only; it returns an interface pointer, so callers work on the settings object
        /// itself rather than a copy held by this interface.
        /// </summary>
        [DispId(19)]
        IAcadSectionSettings Settings
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// The entity goes in as an interface pointer, and five VARIANT out parameters come back,
        /// each mapped to object; a SAFEARRAY inside any of them arrives as a managed array the
        /// caller must cast before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        void GenerateSectionGeometry([In, MarshalAs(UnmanagedType.Interface)] IAcadEntity pEntity, [MarshalAs(UnmanagedType.Struct)] out object pIntersectionBoundaryObjs, [MarshalAs(UnmanagedType.Struct)] out object pIntersectionFillObjs, [MarshalAs(UnmanagedType.Struct)] out object pBackgroudnObjs, [MarshalAs(UnmanagedType.Struct)] out object pForegroudObjs, [MarshalAs(UnmanagedType.Struct)] out object pCurveTangencyObjs);
    }
}
