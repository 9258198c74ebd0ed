/*
 * Declares an imported dual COM interface for reading and writing string, boolean and enum values
 * on an unmanaged object, with a read-only AcadApplication reference in the first slot. Accessors
 * are runtime-implemented, so every property access calls into the COM object, and a failing
 * HRESULT is raised as an exception. Members bind to vtable slots in declaration order, which must
 * stay as written for early-bound calls to land on the right entries.
 */
namespace TeighaX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid must match the identifier the COM object answers QueryInterface with, or the cast
    /// to this interface fails.
    /// </summary>
    [Guid("A6CF6B5D-88CB-418B-A810-331121823163")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [ComImport]
    public interface IAcadPreferencesOutput
    {
        [DispId(0x60020000)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadApplication Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020000)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// With BStr marshalling, the getter's returned BSTR is copied into a managed string and
        /// then freed by the marshaller. For the setter, a temporary BSTR is allocated from the
        /// value and freed after the call. A null managed string goes across as a null BSTR,
        /// leaving its handling to the object.
        /// </summary>
        [DispId(0x60020001)]
        string DefaultOutputDevice { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020001)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020001)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// The enum is passed as its underlying integer; ComAliasName only keeps the type-library
        /// name and adds no range check.
        /// </summary>
        [DispId(0x60020003)]
        [ComAliasName("TeighaX.AcPrinterSpoolAlert")]
        AcPrinterSpoolAlert PrinterSpoolAlert { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020003)] [return: ComAliasName("TeighaX.AcPrinterSpoolAlert")] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020003)] [param: In, ComAliasName("TeighaX.AcPrinterSpoolAlert")] set; }

        [DispId(0x60020005)]
        bool PrinterPaperSizeAlert { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020005)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020005)] [param: In] set; }

        [DispId(0x60020007)]
        bool PlotLegacy { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020007)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020007)] [param: In] set; }

        [DispId(0x60020009)]
        [ComAliasName("TeighaX.AcOleQuality")]
        AcOleQuality OLEQuality { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020009)] [return: ComAliasName("TeighaX.AcOleQuality")] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020009)] [param: In, ComAliasName("TeighaX.AcOleQuality")] set; }

        /// <summary>
        /// DispIds climb by two from one property to the next; IDispatch callers depend on these
        /// exact values, so they must stay in step with the object's type library.
        /// </summary>
        [DispId(0x6002000b)]
        bool UseLastPlotSettings { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000b)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000b)] [param: In] set; }

        [DispId(0x6002000d)]
        [ComAliasName("TeighaX.AcPlotPolicy")]
        AcPlotPolicy PlotPolicy { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000d)] [return: ComAliasName("TeighaX.AcPlotPolicy")] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000d)] [param: In, ComAliasName("TeighaX.AcPlotPolicy")] set; }

        /// <summary>
        /// These string properties do no managed-side validation; whatever is set reaches the
        /// object unchanged inside a BSTR.
        /// </summary>
        [DispId(0x6002000f)]
        string DefaultPlotStyleTable { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000f)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000f)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x60020011)]
        string DefaultPlotStyleForObjects { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020011)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020011)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x60020013)]
        string DefaultPlotStyleForLayer { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020013)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020013)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
