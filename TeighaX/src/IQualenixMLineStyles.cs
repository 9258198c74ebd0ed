/*
 * Declares the managed side of a dual COM interface for a collection of multiline styles, so calls
 * go through either the vtable or IDispatch. The IAcadObject members are declared again first, in
 * order and with their dispatch IDs, so the slots line up with the native interface. After them
 * come the collection members: Item, Count, the enumerator and Add.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;

namespace TeighaX
{
    [Guid("EAB07C99-ABCA-4880-9B1C-4FD13FC3DE3A")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Item")]
    public interface IQualenixMLineStyles : IAcadObject, IEnumerable
    {
        /// <summary>
        /// A ComImport interface does not inherit its base interface's vtable slots, so each
        /// IAcadObject member is redeclared here with new; reordering or dropping one would shift
        /// every later slot and send calls to the wrong native method.
        /// </summary>
        [DispId(1024)]
        new string Handle { [MethodImpl(MethodImplOptions.InternalCall), DispId(1024)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1025)]
        new string ObjectName { [MethodImpl(MethodImplOptions.InternalCall), DispId(1025)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1026)]
        new void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)][Out] out object XDataType, [MarshalAs(UnmanagedType.Struct)][Out] out object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1027)]
        new void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1028)]
        new void Delete();
        [DispId(1029)]
        new int ObjectID { [MethodImpl(MethodImplOptions.InternalCall), DispId(1029)] get; }
        [DispId(1030)]
        new object Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(1030)][return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1031)]
        new IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1031)][return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1032)]
        new bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall), DispId(1032)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new IAcadDictionary GetExtensionDictionary();
        [DispId(1034)]
        new int OwnerID { [MethodImpl(MethodImplOptions.InternalCall), DispId(1034)] get; }
        [DispId(1035)]
        new object Document { [MethodImpl(MethodImplOptions.InternalCall), DispId(1035)][return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1141)]
        new void Erase();
        /// <summary>
        /// DispId 0 marks Item as the default dispatch member, which matches the DefaultMember
        /// attribute on the interface; Index is marshaled as a VARIANT, so the native side decides
        /// what kinds of key it accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IQualenixMLineStyle Item([In][MarshalAs(UnmanagedType.Struct)] object Index);
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        /// <summary>
        /// DispId -4 is the standard new-enumerator ID; the custom marshaler wraps the native
        /// IEnumVARIANT as an IEnumerator, which lets foreach walk this collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// The name goes across as a BSTR, and the call returns the style as an IQualenixMLineStyle
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IQualenixMLineStyle Add([In][MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
