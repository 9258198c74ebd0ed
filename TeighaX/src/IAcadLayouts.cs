/*
 * Declares the COM collection that holds layouts: it indexes, counts, enumerates and creates
 * IAcadLayout objects through the TeighaX automation server. Item sits at DispId 0, the default
 * member, so indexer-style access in late-bound languages resolves to it. GetEnumerator is exposed
 * at the standard new-enum DispId and bridged by a custom marshaler, so C# foreach works over the
 * collection. As with other dual interfaces, declaration order fixes the vtable slots.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;

namespace TeighaX
{
    #pragma warning disable CS1591

    /// <summary>
    /// DefaultMember names Item, which pairs with Item's DispId 0 so default-member syntax binds to
    /// the lookup method.
    /// </summary>
    [ComImport()]
    [Guid("88CC8ED5-7AEF-459A-BE86-45C7AFD8EAE8")]
    [TypeLibType(4160)]
    [DefaultMember("Item")]
    public interface IAcadLayouts : IAcadObject, IEnumerable
    {
        [DispId(1024)]
        string Handle { [DispId(1024)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(1025)]
        string ObjectName { [DispId(1025)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);

        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Delete();

        [DispId(1029)]
        int ObjectID { [DispId(1029)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(1030)]
        object Application { [DispId(1030)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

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

        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(64)]
        void Erase();

        /// <summary>
        /// The index is a VARIANT, so the method accepts whatever value the caller boxes. The
        /// server decides which kinds of index are valid and what happens when none matches.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IAcadLayout Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

        [DispId(1)]
        int Count { [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// DispId -4 is the standard new-enum ID. The marshaler wraps the server's variant
        /// enumerator as an IEnumerator, so each foreach item arrives as an object to cast.
        /// TypeLibFunc 65 marks the member restricted and hidden.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalCookie = "", MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [TypeLibFunc(65)]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Sends the new layout's name as a BSTR and returns the resulting layout as a typed
        /// interface pointer.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IAcadLayout Add([In][MarshalAs(UnmanagedType.BStr)] string Name);
    }

    #pragma warning restore CS1591
}
