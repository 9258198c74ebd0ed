namespace TeighaX
{
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM interop view of a block definition: a named, enumerable list of entities with a base
    /// point. Model space and paper space are blocks too, so every Add method here creates the
    /// entity in this block. Points travel as VARIANTs holding a double array of x, y, z.
    /// </summary>
    [ComImport, Guid("0FF32273-CC5F-46A4-ADE3-2489E99E75FC"), TypeLibType(0x1040)]
    public interface IAcadBlock : IAcadObject, IEnumerable
    {
        [DispId(0x600)]
        int Count { [DispId(0x600), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x601)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x601)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x601), MethodImpl(MethodImplOptions.InternalCall)][param: MarshalAs(UnmanagedType.BStr), In] set; }

        [DispId(0x602)]
        object Origin { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x602)][return: MarshalAs(UnmanagedType.Struct)] get; [DispId(0x602), MethodImpl(MethodImplOptions.InternalCall)][param: MarshalAs(UnmanagedType.Struct), In] set; }

        [DispId(0x619), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadMText AddMText([MarshalAs(UnmanagedType.Struct), In] object InsertionPoint, [In] double Width, [MarshalAs(UnmanagedType.BStr), In] string Text);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61a)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadPoint AddPoint([MarshalAs(UnmanagedType.Struct), In] object Point);

        /// <summary>
        /// VerticesList is one flat double array, three values per vertex.
        /// </summary>
        [DispId(0x61c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadPolyline AddPolyline([MarshalAs(UnmanagedType.Struct), In] object VerticesList);

        [DispId(0x62a), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadBlockReference InsertBlock([MarshalAs(UnmanagedType.Struct), In] object InsertionPoint, [MarshalAs(UnmanagedType.BStr), In] string Name, [In] double Xscale, [In] double Yscale, [In] double Zscale, [In] double Rotation, [MarshalAs(UnmanagedType.Struct), Optional, In] object Password);

        /// <summary>
        /// The hatch starts without loops; they are appended afterwards from existing boundary
        /// entities.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x62b)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadHatch AddHatch([In] int PatternType, [MarshalAs(UnmanagedType.BStr), In] string PatternName, [In] bool Associativity, [MarshalAs(UnmanagedType.Struct), Optional, In] object HatchObjectType);

        [DispId(0x62d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadLine AddLine([MarshalAs(UnmanagedType.Struct), In] object StartPoint, [MarshalAs(UnmanagedType.Struct), In] object EndPoint);
    }
}
