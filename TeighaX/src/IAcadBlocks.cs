/*
 * Declares a COM interface for a collection of block objects, bound to the unmanaged object
 * through its interface ID and called either through the vtable or through IDispatch by the listed
 * dispatch IDs. The runtime supplies every method body, so the declarations only describe calls
 * and how each argument and result is marshaled. The interface is dual (flags 0x1040 combine
 * dispatchable and dual), so the declaration order here must match the unmanaged vtable, and
 * reordering members would call the wrong slot.
 */
namespace TeighaX
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("98F7CE82-8E41-4D58-A784-30B3F33F7853"), TypeLibType(0x1040), DefaultMember("Item"), ComImport]
    public interface IAcadBlocks : IAcadObject, IEnumerable
    {
        /// <summary>
        /// DispId 0 makes Item the default member, and its index travels as a VARIANT so callers
        /// can pass whatever key type the unmanaged side accepts.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
        IAcadBlock Item([MarshalAs(UnmanagedType.Struct), In] object Index);
        [DispId(1)]
        int Count { [return: MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] get; }
        /// <summary>
        /// DispId -4 is the standard new-enumerator ID; the custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, which lets foreach walk the collection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] [TypeLibFunc(0x41), DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        IEnumerator GetEnumerator();
        [DispId(0x475), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)]
        void Erase();
        /// <summary>
        /// Both arguments cross as typed COM values: the insertion point as a VARIANT and the name
        /// as a BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        IAcadBlock Add([In, MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// From here on, the base object's members are declared again, because the vtable of a COM
        /// import interface includes inherited slots in order.
        /// </summary>
        [DispId(0x400)]
        string Handle { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x400)] get; }
        [DispId(0x401)]
        string ObjectName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x401)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// Both type and value come back as VARIANTs through out parameters, so callers must cast
        /// them.
        /// </summary>
        [DispId(0x402), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x403)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [DispId(0x404), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Delete();
        [DispId(0x405)]
        int ObjectID { [return: MarshalAs(UnmanagedType.I4)] [DispId(0x405), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x406)]
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0x406), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x407)]
        IAcadDatabase Database { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x407)] get; }
        /// <summary>
        /// VariantBool maps the COM true value of -1 and false of 0 to a .NET bool.
        /// </summary>
        [DispId(0x408)]
        bool HasExtensionDictionary { [return: MarshalAs(UnmanagedType.VariantBool)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x408)] get; }
        [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x409)]
        IAcadDictionary GetExtensionDictionary();
        [DispId(0x40a)]
        int OwnerID { [return: MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40a)] get; }
        [DispId(0x40b)]
        object Document { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0x40b)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }
}
