/*
 * Declares two COM dual interfaces through which .NET code calls an existing COM object model by
 * vtable or IDispatch. The first is a hyperlink collection that can be indexed, counted,
 * enumerated and appended to; the second is a read-only pair of integer identifiers with three
 * flags. Both expose their owning application as an IDispatch object. No state lives on the .NET
 * side, since every member forwards to the COM object behind the interface.
 */
namespace TeighaX 
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;


    /// <summary>
    /// ComImport with this Guid binds the interface to an existing COM definition rather than a new
    /// .NET type.
    /// </summary>
    [ComImport()]
    [Guid("BBC2B22B-AE20-47B7-98AC-A75114C62CF9")]
    [DefaultMember("Item")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAcadHyperlinks : System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId 0 makes Item the default dispatch member, matching DefaultMember above, so
        /// late-bound indexing resolves here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadHyperlink Item([In()] int Index);

        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }

        /// <summary>
        /// DispId -4 is the standard new-enum slot; the custom marshaler turns the returned
        /// IEnumVARIANT into an IEnumerator so foreach works.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();

        [DispId(2)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Name travels as a BSTR, while the two optional arguments travel as VARIANTs and may be
        /// left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadHyperlink Add([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object Description, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object NamedLocation);
    }


    [ComImport()]
    [Guid("1033C7F9-2D77-449D-8EA2-BD61DA1C9BCB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAcadIdPair
    {
        [DispId(1)]
        bool IsCloned { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }

        [DispId(2)]
        bool IsOwnerXlated { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }

        [DispId(3)]
        bool IsPrimary { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }

        [DispId(4)]
        int key { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; }

        [DispId(5)]
        int Value { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; }

        [DispId(6)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
