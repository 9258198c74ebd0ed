/*
 * Declares the COM collection of materials as an object in its own right and as something .NET
 * code can index or enumerate. The inherited object members come first, followed by Item, Count,
 * the enumerator and Add, in the order the native slots expect. Item and Add return IAcadMaterial
 * instances. GetEnumerator turns the native enumerator into an IEnumerator so that foreach works
 * over the collection.
 */
using System.Runtime.InteropServices;
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace TeighaX
{
    /// <summary>
    /// DefaultMember("Item") pairs with Item's DispId 0, the COM default-value id, so late-bound
    /// access and indexer-style access both resolve to Item.
    /// </summary>
    [ComImport]
    [Guid("6b7dda98-b483-40f8-905c-2df10e936021")]
    [TypeLibType(4160)]
    [DefaultMember("Item")]
    public interface IAcadMaterials : IAcadObject, IEnumerable
    {
        /// <summary>
        /// Repeated from IAcadObject with new, because a derived ComImport interface needs its base
        /// members listed again to keep its slot order.
        /// </summary>
        [DispId(1024)]
        new string Handle
        {
            [DispId(1024)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1025)]
        new string ObjectName
        {
            [DispId(1025)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In] [MarshalAs(UnmanagedType.Struct)] object XDataValue);

        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void Delete();

        [DispId(1029)]
        new int ObjectID
        {
            [DispId(1029)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1030)]
        new object Application
        {
            [DispId(1030)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1031)]
        new IAcadDatabase Database
        {
            [TypeLibFunc(64)]
            [DispId(1031)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1032)]
        new bool HasExtensionDictionary
        {
            [DispId(1032)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new IAcadDictionary GetExtensionDictionary();

        [DispId(1034)]
        new int OwnerID
        {
            [DispId(1034)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1035)]
        new object Document
        {
            [DispId(1035)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1141)]
        [TypeLibFunc(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void Erase();

        /// <summary>
        /// Index is marshalled as a VARIANT, so any boxed value can be passed. The COM side decides
        /// which kinds it accepts.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadMaterial Item([In] [MarshalAs(UnmanagedType.Struct)] object Index);

        [DispId(1)]
        int Count
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DispId -4 is the standard COM new-enum id. The custom marshaler wraps the returned
        /// IEnumVARIANT as a .NET IEnumerator, and new hides IEnumerable.GetEnumerator with this
        /// COM-backed version.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(65)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Add takes the new material's name as a BSTR and returns the created entry as an
        /// interface pointer.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAcadMaterial Add([In] [MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
