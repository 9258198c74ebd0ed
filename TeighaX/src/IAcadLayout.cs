/*
 * Declares the COM view of a layout object so .NET code can drive it through the TeighaX
 * automation server, with the runtime building a proxy from these declarations. Each call goes
 * either through the vtable slot given by a member's position or, for late-bound callers, through
 * IDispatch using the member's DispId. The members fall into three groups: object-level members
 * such as handle, extended data and ownership, then plot settings, then the layout's block and tab
 * order. Because the interface is dual, declaration order is binding order, so inserting, removing
 * or reordering a member shifts every later slot and misroutes calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    #pragma warning disable CS1591

    /// <summary>
    /// The Guid must equal the interface ID the server reports, or the cast from a server object to
    /// this interface fails. TypeLibType 4160 combines the dual and dispatchable flags, which is
    /// why both vtable order and DispIds matter.
    /// </summary>
    [ComImport()]
    [Guid("50D89DB1-E146-428F-92BD-87F4EB9A46B4")]
    [TypeLibType(4160)]
    public interface IAcadLayout : IAcadPlotConfiguration
    {
        /// <summary>
        /// Read-only, and returned as a BSTR that the marshaler turns into a managed string.
        /// </summary>
        [DispId(1024)]
        string Handle { [DispId(1024)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(1025)]
        string ObjectName { [DispId(1025)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Both out parameters are VARIANTs, so they arrive as plain object values that the caller
        /// has to cast to whatever the server stored. The AppName argument picks which
        /// application's extended data is read.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        /// <summary>
        /// Takes the same pair of VARIANT shapes that GetXData hands back, passed in rather than
        /// out.
        /// </summary>
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);

        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Delete();

        [DispId(1029)]
        int ObjectID { [DispId(1029)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Marshaled as IDispatch, so the value surfaces as an untyped object and needs late
        /// binding or a cast before use.
        /// </summary>
        [DispId(1030)]
        object Application { [DispId(1030)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// TypeLibFunc 64 is the hidden flag. It hides the member from type browsers but leaves it
        /// callable and keeps its vtable slot.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database { [DispId(1031)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [TypeLibFunc(64)] get; }

        [DispId(1032)]
        bool HasExtensionDictionary { [DispId(1032)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IAcadDictionary GetExtensionDictionary();

        [DispId(1034)]
        int OwnerID { [DispId(1034)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(1035)]
        object Document { [DispId(1035)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// DispId 1141 breaks the numbering, but the slot still follows Document, because position
        /// fixes the vtable slot and DispIds only matter for late binding.
        /// </summary>
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(64)]
        void Erase();

        /// <summary>
        /// DispIds restart at 1 for the plot settings. A getter and setter share one DispId and are
        /// told apart by the invoke kind, property get versus property put.
        /// </summary>
        [DispId(1)]
        string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(3)]
        string ConfigName { [DispId(3)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(3)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(6)]
        string CanonicalMediaName { [DispId(6)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(6)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        /// <summary>
        /// ComAliasName keeps the type-library alias name on the property and both accessors, so
        /// tools map the value back to AcPlotPaperUnits.
        /// </summary>
        [DispId(7)]
        [ComAliasName("TeighaX.AcPlotPaperUnits")]
        AcPlotPaperUnits PaperUnits { [DispId(7)] [return: ComAliasName("TeighaX.AcPlotPaperUnits")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(7)] [param: In] [param: ComAliasName("TeighaX.AcPlotPaperUnits")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(8)]
        bool PlotViewportBorders { [DispId(8)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(8)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(9)]
        bool ShowPlotStyles { [DispId(9)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(9)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(10)]
        [ComAliasName("TeighaX.AcPlotRotation")]
        AcPlotRotation PlotRotation { [DispId(10)] [return: ComAliasName("TeighaX.AcPlotRotation")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(10)] [param: In] [param: ComAliasName("TeighaX.AcPlotRotation")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(11)]
        bool CenterPlot { [DispId(11)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(11)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(12)]
        bool PlotHidden { [DispId(12)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(12)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(13)]
        [ComAliasName("TeighaX.AcPlotType")]
        AcPlotType PlotType { [DispId(13)] [return: ComAliasName("TeighaX.AcPlotType")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(13)] [param: In] [param: ComAliasName("TeighaX.AcPlotType")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        /// <summary>
        /// Settable string, marshaled as a BSTR in both directions.
        /// </summary>
        [DispId(14)]
        string ViewToPlot { [DispId(14)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(14)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(15)]
        bool UseStandardScale { [DispId(15)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(15)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        /// <summary>
        /// DispId 19 does not appear between here and ScaleLineweights. Gaps in DispIds are
        /// harmless, and a new member must not be given a gap number without also being placed in
        /// the matching vtable position.
        /// </summary>
        [DispId(16)]
        [ComAliasName("TeighaX.AcPlotScale")]
        AcPlotScale StandardScale { [DispId(16)] [return: ComAliasName("TeighaX.AcPlotScale")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(16)] [param: In] [param: ComAliasName("TeighaX.AcPlotScale")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        /// <summary>
        /// Returns the two parts as separate doubles through out parameters rather than as one
        /// value, and SetCustomScale takes them back in the same order.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetCustomScale(out double Numerator, out double Denominator);

        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetCustomScale([In] double Numerator, [In] double Denominator);

        [DispId(20)]
        bool ScaleLineweights { [DispId(20)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(20)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(21)]
        bool PlotWithLineweights { [DispId(21)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(21)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(24)]
        bool PlotViewportsFirst { [DispId(24)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(24)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(25)]
        string StyleSheet { [DispId(25)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(25)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        /// <summary>
        /// Each corner comes back as a VARIANT, so the caller receives two objects to cast.
        /// </summary>
        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetPaperMargins([MarshalAs(UnmanagedType.Struct)] out object LowerLeft, [MarshalAs(UnmanagedType.Struct)] out object UpperRight);

        /// <summary>
        /// Width and height arrive as plain doubles through out parameters, with no VARIANT
        /// wrapping.
        /// </summary>
        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetPaperSize(out double Width, out double Height);

        /// <summary>
        /// Both directions use a VARIANT, so assigning the property requires a value boxed in the
        /// form the server expects.
        /// </summary>
        [DispId(30)]
        object PlotOrigin { [DispId(30)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(30)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        /// <summary>
        /// Paired with SetWindowToPlot just below, which takes the same two VARIANT corners as
        /// inputs.
        /// </summary>
        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetWindowToPlot([MarshalAs(UnmanagedType.Struct)] out object LowerLeft, [MarshalAs(UnmanagedType.Struct)] out object UpperRight);

        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetWindowToPlot([In][MarshalAs(UnmanagedType.Struct)] object LowerLeft, [In][MarshalAs(UnmanagedType.Struct)] object UpperRight);

        [DispId(33)]
        bool PlotWithPlotStyles { [DispId(33)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(33)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        /// <summary>
        /// Read-only; unlike most plot settings here it has no setter.
        /// </summary>
        [DispId(34)]
        bool ModelType { [DispId(34)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// The parameter is typed as the base interface, so any plot configuration, including
        /// another layout, can be passed as the source.
        /// </summary>
        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void CopyFrom([In][MarshalAs(UnmanagedType.Interface)] IAcadPlotConfiguration pPlotConfig);

        /// <summary>
        /// Like the two device and style-table lookups after it, this returns its list wrapped in a
        /// single VARIANT, leaving the caller to cast.
        /// </summary>
        [DispId(36)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        object GetCanonicalMediaNames();

        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetPlotDeviceNames();

        [DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetPlotStyleTableNames();

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RefreshPlotDeviceInfo();

        /// <summary>
        /// Maps one name string to another, both marshaled as BSTRs.
        /// </summary>
        [DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocaleMediaName([In][MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// Returned as a typed interface pointer rather than IDispatch, so it can be used without a
        /// cast.
        /// </summary>
        [DispId(48)]
        IAcadBlock Block { [DispId(48)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Read-write integer.
        /// </summary>
        [DispId(49)]
        int TabOrder { [DispId(49)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(49)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
    }

    #pragma warning restore CS1591
}
