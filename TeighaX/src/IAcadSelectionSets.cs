/*
 * Declares the COM dispatch interface for the collection of selection sets. Through it, .NET code
 * counts, indexes, enumerates and adds AcadSelectionSet objects held on the native side.
 */
namespace TeighaX
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Collections;

    [ComImport, DefaultMember("Item"), Guid("0E39C3DF-F5DA-4C23-AE61-69A001A8784C"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAcadSelectionSets : IEnumerable
    {
        /// <summary>
        /// Index is a VARIANT, so the native side decides which key types it accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadSelectionSet Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        /// <summary>
        /// The marshaler exposes the native IEnumVARIANT as an IEnumerator, so foreach works over
        /// the sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        [TypeLibFunc(65), DispId(-4)]
        new IEnumerator GetEnumerator();
        [DispId(0x60020003)]
        AcadApplication Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Name is marshalled as a BSTR, and the new set comes back as a COM interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(2)]
        AcadSelectionSet Add([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
