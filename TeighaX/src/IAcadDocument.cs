namespace TeighaX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM interop view of an open drawing. The document is its own database (blocks, layers,
    /// line types, model space); Database returns the same content for callers that hold only the
    /// database view.
    /// </summary>
    [ComImport, Guid("336BA90E-FCE6-4F94-80C5-9CDA9F7BD44C"), TypeLibType(0x1040)]
    public interface IAcadDocument : IAcadDatabase
    {
        [DispId(0x23)]
        IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)][return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// SaveAsType is a boxed AcSaveAsType; a missing value keeps the format the drawing was
        /// opened or created with.
        /// </summary>
        [DispId(48), MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAs([MarshalAs(UnmanagedType.BStr), In] string FullFileName, [MarshalAs(UnmanagedType.Struct), Optional, In] object SaveAsType, [MarshalAs(UnmanagedType.Struct), In, Optional] object vSecurityParams);

        [DispId(58), MethodImpl(MethodImplOptions.InternalCall)]
        void Close([Optional, MarshalAs(UnmanagedType.Struct), In] object SaveChanges, [Optional, MarshalAs(UnmanagedType.Struct), In] object FileName);
    }

    /// <summary>
    /// The documents open in the application. Add creates an empty drawing, Open reads one from a
    /// file, and Close closes all of them.
    /// </summary>
    [ComImport, Guid("106ABB5B-E820-45B2-8A47-52F4A19E45EC"), TypeLibType(0x1040)]
    public interface IAcadDocuments
    {
        [DispId(0x60020001)]
        AcadApplication Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020001)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadDocument Add([MarshalAs(UnmanagedType.Struct), Optional, In] object TemplateName);

        [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadDocument Open([MarshalAs(UnmanagedType.BStr), In] string Name, [Optional, In, MarshalAs(UnmanagedType.Struct)] object ReadOnly, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password);

        [DispId(0x60020004), MethodImpl(MethodImplOptions.InternalCall)]
        void Close();
    }

    /// <summary>
    /// A dictionary object of the drawing (named objects, extension dictionaries).
    /// </summary>
    [ComImport, Guid("C7E6E64F-8380-4AD4-97A8-935B313D4820"), TypeLibType(0x1040)]
    public interface IAcadDictionary : IAcadObject
    {
    }

    /// <summary>Multiline style of the engine.</summary>
    [ComImport, Guid("40A0C097-DEA3-4589-A890-D7779E915CB6"), TypeLibType(0x1040)]
    public interface IQualenixMLineStyle : IAcadObject
    {
    }

    /// <summary>Application preferences.</summary>
    [ComImport, Guid("1657CB2F-011E-44CA-A4FE-E40A392FFA8D"), TypeLibType(0x1040)]
    public interface IAcadPreferences
    {
    }

    /// <summary>Search paths and file locations of the preferences.</summary>
    [ComImport, Guid("465385F7-D22E-40BC-9A6E-FF14F5F8859A"), TypeLibType(0x1040)]
    public interface IAcadPreferencesFiles
    {
        [DispId(0x60020000)]
        AcadApplication Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)][return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
