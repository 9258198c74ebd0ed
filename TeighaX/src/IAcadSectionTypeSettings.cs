/*
 * Declares a COM dual interface through which managed code reads and writes a flat set of
 * properties on an object from the TeighaX type library. No managed logic runs here: every
 * accessor is an InternalCall stub that the runtime forwards to the COM object. Each property is a
 * get/set pair sharing one dispatch ID, so late-bound callers choose the direction by invoke flag,
 * while early-bound callers use vtable slots fixed by declaration order. Four general properties
 * come first, followed by groups with their own DISPID ranges that repeat a color, layer,
 * linetype, plot style, scale and lineweight layout.
 */
namespace TeighaX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;

    /// <summary>
    /// ComImport marks this interface as defined by an existing COM type library, so it is never
    /// implemented in managed code. Instead a COM object is cast to it, which makes the runtime
    /// call QueryInterface with the Guid below, and an object that does not support that IID makes
    /// the cast throw InvalidCastException. No InterfaceType attribute is given, so the runtime
    /// treats the interface as dual and places these members after the seven IUnknown and IDispatch
    /// slots.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("2F52131D-45D6-4302-993D-ADA413443FD7")]
    public interface IAcadSectionTypeSettings
    {
        /// <summary>
        /// The first block uses dispatch IDs 1 to 4, and later blocks jump to 0x33, 0x47, 0x5b,
        /// 0x6f and 0x83. These gaps are part of the contract, so a new member must take the ID the
        /// COM side expects rather than the next free number. ComAliasName only records the type
        /// library alias for tools and does not change marshaling, so the enum crosses as its
        /// underlying integer.
        /// </summary>
        [DispId(1)]
        [ComAliasName("TeighaX.AcSectionGeneration")]
        AcSectionGeneration GenerationOptions
        {
            // Accessor bodies are empty because InternalCall hands each call to the runtime's COM
            // interop layer. PreserveSig is not set, so a failing HRESULT from the server surfaces
            // as an exception rather than as a return value.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [return: ComAliasName("TeighaX.AcSectionGeneration")]
            get;
            // The getter and setter share DISPID 1, and IDispatch callers tell them apart with
            // DISPATCH_PROPERTYGET versus DISPATCH_PROPERTYPUT. The [In] attribute marks the value
            // as travelling only toward the server.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [param: In]
            [param: ComAliasName("TeighaX.AcSectionGeneration")]
            set;
        }

        /// <summary>
        /// This property is typed as object and marshaled as a VARIANT, so the interop marshaler
        /// converts whatever the caller supplies. For example, an object[] becomes a VARIANT
        /// wrapping a SAFEARRAY of VARIANTs, and null becomes an empty VARIANT. The COM side
        /// decides which shapes it accepts; nothing here checks them.
        /// </summary>
        [DispId(2)]
        object SourceObjects
        {
            // The returned VARIANT is unpacked into a managed object on every read, so callers
            // must inspect its runtime type. A COM interface inside the VARIANT arrives as a
            // runtime callable wrapper.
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
        /// DestinationBlock uses the same VARIANT marshaling as SourceObjects, so the same
        /// conversion rules apply and the managed side does no type checking.
        /// </summary>
        [DispId(3)]
        object DestinationBlock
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
        /// Strings cross as BSTRs: the marshaler allocates a BSTR for each set and converts the
        /// BSTR returned by each get. A null string is passed as a null BSTR, and how the server
        /// treats that is not decided by this declaration.
        /// </summary>
        [DispId(4)]
        string DestinationFile
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// From here on, groups repeat one layout with IDs running consecutively from each group's
        /// base, here 0x33 to 0x39. The layout is a color exposed as an IAcadAcCmColor interface,
        /// then layer, linetype and plot style name strings, a linetype scale double and a
        /// lineweight enum. A misplaced ID would route a call to a different property, so new
        /// members must match this pattern exactly.
        /// </summary>
        [DispId(0x33)]
        IAcadAcCmColor IntersectionBoundaryColor
        {
            // The getter returns a runtime callable wrapper around the COM color object. The
            // wrapper holds a COM reference until it is collected or released with
            // Marshal.ReleaseComObject, so code that reads colors in a loop keeps those references
            // alive until then.
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x33)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x33)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Layer, linetype and plot style names are passed as plain BSTRs. The managed side does
        /// not check that a named item exists, so only the server can reject an unknown name, as an
        /// exception on set.
        /// </summary>
        [DispId(0x34)]
        string IntersectionBoundaryLayer
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x34)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x34)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x35)]
        string IntersectionBoundaryLinetype
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x35)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x35)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// ACAD_NOUNITS is only an alias on a plain double, which is passed through unchanged with
        /// no range check. Any limit, such as rejecting a zero or negative scale, can only come
        /// from the server as an exception on set.
        /// </summary>
        [DispId(0x36)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double IntersectionBoundaryLinetypeScale
        {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x36)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x36)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        [DispId(0x37)]
        string IntersectionBoundaryPlotStyleName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x37)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x37)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// AcLineWeight is marshaled as its underlying integer, so a value cast from an arbitrary
        /// int reaches the server without any managed-side validation.
        /// </summary>
        [DispId(0x38)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight IntersectionBoundaryLineweight
        {
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x38)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x38)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }

        /// <summary>
        /// A bool with no MarshalAs in a COM interface marshals as VARIANT_BOOL, a two-byte value
        /// where true is -1 (0xFFFF) and false is 0. The marshaler converts both ways, so managed
        /// code sees ordinary true and false.
        /// </summary>
        [DispId(0x39)]
        bool IntersectionBoundaryDivisionLines
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x39)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x39)]
            [param: In]
            set;
        }

        /// <summary>
        /// The second repeating group spans IDs 0x47 to 0x53. Besides the shared color, layer,
        /// linetype, scale, plot style and lineweight members, it adds hatch settings and a
        /// transparency integer.
        /// </summary>
        [DispId(0x47)]
        bool IntersectionFillVisible
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x47)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x47)]
            [param: In]
            set;
        }

        [DispId(0x48)]
        [ComAliasName("TeighaX.AcPatternType")]
        AcPatternType IntersectionFillHatchPatternType
        {
            [return: ComAliasName("TeighaX.AcPatternType")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x48)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x48)]
            [param: In]
            [param: ComAliasName("TeighaX.AcPatternType")]
            set;
        }

        [DispId(0x49)]
        string IntersectionFillHatchPatternName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x49)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x49)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// ACAD_ANGLE is an alias on a double and implies no conversion in this declaration, so the
        /// caller must supply whatever unit the server expects.
        /// </summary>
        [DispId(0x4a)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double IntersectionFillHatchAngle
        {
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x4a)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x4a)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }

        [DispId(0x4b)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double IntersectionFillHatchScale
        {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x4b)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x4b)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        /// <summary>
        /// Unlike its neighbours, this double carries no ComAliasName. That attribute only affects
        /// type library metadata, so the value is passed exactly as the others are.
        /// </summary>
        [DispId(0x4c)]
        double IntersectionFillHatchSpacing
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x4c)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x4c)]
            [param: In]
            set;
        }

        [DispId(0x4d)]
        IAcadAcCmColor IntersectionFillColor
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x4d)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x4d)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(0x4e)]
        string IntersectionFillLayer
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x4e)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x4e)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x4f)]
        string IntersectionFillLinetype
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x4f)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x4f)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// DISPID 80 is written in decimal but equals 0x50, the slot between 0x4f and 0x51, so the
        /// group stays consecutive. Rewriting it as 0x50 would not change the value.
        /// </summary>
        [DispId(80)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double IntersectionFillLinetypeScale
        {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(80)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(80)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        [DispId(0x51)]
        string IntersectionFillPlotStyleName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x51)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x51)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x52)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight IntersectionFillLineweight
        {
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x52)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x52)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }

        /// <summary>
        /// This is a plain 32-bit integer passed as is. The interface defines no valid range, so
        /// any bounds are enforced, if at all, by the server.
        /// </summary>
        [DispId(0x53)]
        int IntersectionFillFaceTransparency
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x53)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x53)]
            [param: In]
            set;
        }

        /// <summary>
        /// The third group spans IDs 0x5b to 0x62. It starts with two flags, followed by the usual
        /// color, layer, linetype, scale, plot style and lineweight members.
        /// </summary>
        [DispId(0x5b)]
        bool BackgroundLinesVisible
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x5b)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x5b)]
            [param: In]
            set;
        }

        [DispId(0x5c)]
        bool BackgroundLinesHiddenLine
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x5c)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x5c)]
            [param: In]
            set;
        }

        [DispId(0x5d)]
        IAcadAcCmColor BackgroundLinesColor
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x5d)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x5d)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(0x5e)]
        string BackgroundLinesLayer
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x5e)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x5e)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x5f)]
        string BackgroundLinesLinetype
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x5f)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x5f)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x60)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double BackgroundLinesLinetypeScale
        {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x60)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x60)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        [DispId(0x61)]
        string BackgroundLinesPlotStyleName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x61)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x61)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x62)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight BackgroundLinesLineweight
        {
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x62)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x62)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }

        /// <summary>
        /// The fourth group starts at 0x6f. After the usual layout it ends with two transparency
        /// integers instead of stopping at the lineweight.
        /// </summary>
        [DispId(0x6f)]
        bool ForegroundLinesVisible
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x6f)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x6f)]
            [param: In]
            set;
        }

        [DispId(0x70)]
        bool ForegroundLinesHiddenLine
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x70)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x70)]
            [param: In]
            set;
        }

        [DispId(0x71)]
        IAcadAcCmColor ForegroundLinesColor
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x71)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x71)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(0x72)]
        string ForegroundLinesLayer
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x72)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x72)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x73)]
        string ForegroundLinesLinetype
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x73)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x73)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x74)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ForegroundLinesLinetypeScale
        {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x74)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x74)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        [DispId(0x75)]
        string ForegroundLinesPlotStyleName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x75)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x75)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x76)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight ForegroundLinesLineweight
        {
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x76)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x76)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }

        [DispId(0x77)]
        int ForegroundLinesFaceTransparency
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x77)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x77)]
            [param: In]
            set;
        }

        /// <summary>
        /// DISPID 120 is decimal for 0x78, one past the face transparency at 0x77, so this group
        /// also stays consecutive.
        /// </summary>
        [DispId(120)]
        int ForegroundLinesEdgeTransparency
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(120)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(120)]
            [param: In]
            set;
        }

        /// <summary>
        /// The last group spans IDs 0x83 to 0x89. It has no hidden line flag, so its color sits
        /// directly after the visibility flag, at 0x84.
        /// </summary>
        [DispId(0x83)]
        bool CurveTangencyLinesVisible
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x83)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x83)]
            [param: In]
            set;
        }

        [DispId(0x84)]
        IAcadAcCmColor CurveTangencyLinesColor
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x84)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x84)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(0x85)]
        string CurveTangencyLinesLayer
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x85)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x85)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x86)]
        string CurveTangencyLinesLinetype
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x86)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x86)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x87)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double CurveTangencyLinesLinetypeScale
        {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x87)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x87)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        [DispId(0x88)]
        string CurveTangencyLinesPlotStyleName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x88)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x88)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Declaration order is also vtable order for early-bound calls. Inserting, removing or
        /// reordering any member would shift every later slot and send those calls to the wrong
        /// server method.
        /// </summary>
        [DispId(0x89)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight CurveTangencyLinesLineweight
        {
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x89)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x89)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }
    }
}
