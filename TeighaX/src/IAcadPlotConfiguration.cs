/*
 * Declares the COM-imported contract through which managed code reads and changes plot settings
 * held by a native object: names, paper and media, scale, rotation, plot area, and lineweight and
 * plot-style options. No managed code runs behind it. Each member call is passed by the runtime to
 * the native object, with arguments converted as the MarshalAs attributes direct. The first block
 * repeats the members of IAcadObject with their DispIds. The rest add the plot-specific members,
 * including CopyFrom, which takes another instance of this same interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace TeighaX
{
    /// <summary>
    /// The GUID is the interface ID that the runtime asks the native object for when it is cast to
    /// this type, so changing it makes such casts fail.
    /// </summary>
    [Guid("3648ECB5-D174-4212-8D3F-273DB12C4EAC")]
    [TypeLibType(4160)]
    [ComImport()]
    public interface IAcadPlotConfiguration : IAcadObject
    {
        /// <summary>
        /// The inherited IAcadObject members are declared again here, first and in the same order,
        /// because a ComImport interface builds its vtable only from its own declarations, in
        /// order. Moving or removing any member shifts every later slot, and calls then reach the
        /// wrong native method.
        /// </summary>
        [DispId(1024)]
        string Handle { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1024)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1025)]
        string ObjectName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1025)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// The out values come back as VARIANTs boxed into object, so callers must check their
        /// runtime type before casting; AppName goes out as a BSTR.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
        [DispId(1029)]
        int ObjectID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1029)] get; }
        [DispId(1030)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1030)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// TypeLibFunc(64) is FHidden: the property is hidden from type browsers but can still be
        /// called.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1031)] [TypeLibFunc(64)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1032)]
        bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1032)] get; }
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        [DispId(1034)]
        int OwnerID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1034)] get; }
        [DispId(1035)]
        object Document { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1035)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// The vtable slot comes from declaration order, not from the DispId, so this member's
        /// place after Document matters even though 1141 is far from the other DispIds.
        /// </summary>
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(64)]
        void Erase();
        /// <summary>
        /// From here on the members are specific to plot settings. Their DispIds restart at small
        /// values and skip some numbers, which does not matter because dispatch finds members by
        /// DispId, not by position.
        /// </summary>
        [DispId(1)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        string ConfigName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(6)]
        string CanonicalMediaName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(6)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(6)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// ComAliasName keeps the type-library name of the enum, so tools can map the integer
        /// passed over COM back to AcPlotPaperUnits.
        /// </summary>
        [DispId(7)]
        [ComAliasName("TeighaX.AcPlotPaperUnits")]
        AcPlotPaperUnits PaperUnits { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] [return: ComAliasName("TeighaX.AcPlotPaperUnits")] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] [param: In, ComAliasName("TeighaX.AcPlotPaperUnits")] set; }
        [DispId(8)]
        bool PlotViewportBorders { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(8)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(8)] [param: In] set; }
        [DispId(9)]
        bool ShowPlotStyles { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(9)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(9)] [param: In] set; }
        [DispId(10)]
        [ComAliasName("TeighaX.AcPlotRotation")]
        AcPlotRotation PlotRotation { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(10)] [return: ComAliasName("TeighaX.AcPlotRotation")] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(10)] [param: In, ComAliasName("TeighaX.AcPlotRotation")] set; }
        [DispId(11)]
        bool CenterPlot { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(11)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(11)] [param: In] set; }
        [DispId(12)]
        bool PlotHidden { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(12)] [param: In] set; }
        [DispId(13)]
        [ComAliasName("TeighaX.AcPlotType")]
        AcPlotType PlotType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(13)] [return: ComAliasName("TeighaX.AcPlotType")] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(13)] [param: In, ComAliasName("TeighaX.AcPlotType")] set; }
        [DispId(14)]
        string ViewToPlot { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(14)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(14)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(15)]
        bool UseStandardScale { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(15)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(15)] [param: In] set; }
        [DispId(16)]
        [ComAliasName("TeighaX.AcPlotScale")]
        AcPlotScale StandardScale { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(16)] [return: ComAliasName("TeighaX.AcPlotScale")] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(16)] [param: In, ComAliasName("TeighaX.AcPlotScale")] set; }
        /// <summary>
        /// The custom scale travels as two doubles rather than one ratio. GetCustomScale fills both
        /// through out parameters, and SetCustomScale sends them in the same order, numerator
        /// first.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetCustomScale(out double Numerator, out double Denominator);
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetCustomScale([In] double Numerator, [In] double Denominator);
        [DispId(20)]
        bool ScaleLineweights { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(20)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(20)] [param: In] set; }
        [DispId(21)]
        bool PlotWithLineweights { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(21)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(21)] [param: In] set; }
        [DispId(24)]
        bool PlotViewportsFirst { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(24)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(24)] [param: In] set; }
        [DispId(25)]
        string StyleSheet { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(25)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(25)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Both corners come back as VARIANTs, unlike GetPaperSize below, which returns plain
        /// doubles.
        /// </summary>
        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPaperMargins([MarshalAs(UnmanagedType.Struct)] out object LowerLeft, [MarshalAs(UnmanagedType.Struct)] out object UpperRight);
        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPaperSize(out double Width, out double Height);
        /// <summary>
        /// Both the getter and the setter use a VARIANT, so managed code does not check the
        /// assigned value's type; only the native side does.
        /// </summary>
        [DispId(30)]
        object PlotOrigin { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(30)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(30)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
        /// <summary>
        /// GetWindowToPlot and the following SetWindowToPlot exchange the corners as a VARIANT
        /// pair, in lower-left, upper-right order.
        /// </summary>
        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetWindowToPlot([MarshalAs(UnmanagedType.Struct)] out object LowerLeft, [MarshalAs(UnmanagedType.Struct)] out object UpperRight);
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetWindowToPlot([In, MarshalAs(UnmanagedType.Struct)] object LowerLeft, [In, MarshalAs(UnmanagedType.Struct)] object UpperRight);
        [DispId(33)]
        bool PlotWithPlotStyles { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(33)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(33)] [param: In] set; }
        /// <summary>
        /// Read-only, unlike the other bool settings above it, which all have setters.
        /// </summary>
        [DispId(34)]
        bool ModelType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(34)] get; }
        /// <summary>
        /// The argument is passed as a COM interface pointer, so any object that implements this
        /// interface can be given.
        /// </summary>
        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyFrom([In, MarshalAs(UnmanagedType.Interface)] IAcadPlotConfiguration pPlotConfig);
        /// <summary>
        /// This method and the two below it return a VARIANT as object; the managed signature does
        /// not fix what it holds, so callers must test its type before use.
        /// </summary>
        [DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCanonicalMediaNames();
        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetPlotDeviceNames();
        [DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetPlotStyleTableNames();
        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RefreshPlotDeviceInfo();
        /// <summary>
        /// The name goes in as a BSTR and a separate BSTR comes back; the argument is in-only and
        /// is not changed.
        /// </summary>
        [DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocaleMediaName([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
