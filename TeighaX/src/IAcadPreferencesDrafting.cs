/*
 * Declares an imported dual COM interface through which managed code reads and writes boolean,
 * integer and enum values held by an unmanaged object, along with a read-only AcadApplication
 * reference. The runtime supplies every accessor body, so each get or set is a separate call into
 * the COM object and nothing is kept on the managed side. Casting a COM object to this interface
 * triggers a QueryInterface for the Guid below, and a failing HRESULT from any accessor is raised
 * as an exception.
 */
namespace TeighaX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid has to equal the interface identifier the COM object exposes; otherwise casting its
    /// runtime-callable wrapper to this interface throws InvalidCastException.
    /// </summary>
    [Guid("D8DC6B6A-F03F-490B-BE96-CC6506999D0E")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [ComImport]
    public interface IAcadPreferencesDrafting
    {
        /// <summary>
        /// For an imported dual interface the runtime maps members to vtable slots in declaration
        /// order, starting with this one, so reordering, inserting or removing members would send
        /// early-bound calls to the wrong entries. The pointer returned is wrapped in a
        /// runtime-callable wrapper.
        /// </summary>
        [DispId(0x60020000)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadApplication Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020000)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Getter and setter carry the same DispId, so an IDispatch caller reaches both through one
        /// member as property-get and property-put.
        /// </summary>
        [DispId(0x60020001)]
        bool AutoSnapMarker { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020001)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020001)] [param: In] set; }

        [DispId(0x60020003)]
        bool AutoSnapMagnet { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020003)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020003)] [param: In] set; }

        [DispId(0x60020005)]
        bool AutoSnapTooltip { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020005)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020005)] [param: In] set; }

        [DispId(0x60020007)]
        bool AutoSnapAperture { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020007)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020007)] [param: In] set; }

        /// <summary>
        /// The int crosses as a 32-bit integer with no range checked here; any limit is the COM
        /// object's to enforce, and a rejected value comes back as an exception.
        /// </summary>
        [DispId(0x60020009)]
        int AutoSnapApertureSize { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020009)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020009)] [param: In] set; }

        /// <summary>
        /// ComAliasName only records the type-library name; the enum travels as its underlying
        /// integer, so an undefined value cast to AcColor is not stopped on the managed side.
        /// </summary>
        [DispId(0x6002000b)]
        [ComAliasName("TeighaX.AcColor")]
        AcColor AutoSnapMarkerColor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000b)] [return: ComAliasName("TeighaX.AcColor")] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000b)] [param: In, ComAliasName("TeighaX.AcColor")] set; }

        [DispId(0x6002000d)]
        int AutoSnapMarkerSize { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000d)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000d)] [param: In] set; }

        [DispId(0x6002000f)]
        bool PolarTrackingVector { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000f)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000f)] [param: In] set; }

        [DispId(0x60020011)]
        bool FullScreenTrackingVector { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020011)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020011)] [param: In] set; }

        [DispId(0x60020013)]
        bool AutoTrackTooltip { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020013)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020013)] [param: In] set; }

        [DispId(0x60020015)]
        [ComAliasName("TeighaX.AcAlignmentPointAcquisition")]
        AcAlignmentPointAcquisition AlignmentPointAcquisition { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020015)] [return: ComAliasName("TeighaX.AcAlignmentPointAcquisition")] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020015)] [param: In, ComAliasName("TeighaX.AcAlignmentPointAcquisition")] set; }
    }
}
