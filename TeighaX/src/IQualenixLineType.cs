namespace TeighaX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Engine extension of a line type that lets its dash pattern be defined. A dash length is
    /// positive for a dash, negative for a gap and 0 for a dot; PatternLength is the sum of their
    /// absolute values. NumDashes must be set before the dash lengths.
    /// </summary>
    [ComImport, Guid("230BDB2D-F4E4-4A77-B0F7-004C58AFEADB"), TypeLibType(0x1040)]
    public interface IQualenixLineType : IAcadLineType
    {
        [DispId(0x60030000)]
        int NumDashes { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)][param: In] set; }

        [DispId(0x60030002)]
        double PatternLength { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)][param: In] set; }

        /// <summary>
        /// Setter of the indexed DashLengthAt property: the length of dash number Index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030004)]
        void set_DashLengthAt([In] int Index, [In] double pVal);
    }
}
