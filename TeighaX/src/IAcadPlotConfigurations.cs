/*
 * Declares the COM-imported collection interface over plot configuration objects. It repeats the
 * IAcadObject members, then adds indexed lookup, a count, enumeration and creation of new entries.
 * Item and Add both return IAcadPlotConfiguration. GetEnumerator lets managed code run foreach
 * over the collection by wrapping the native enumerator.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
namespace TeighaX
{
    [Guid("38436519-BF47-4848-B6B2-CB6944F167D3")]
    [TypeLibType(4160)]
    [DefaultMember("Item")]
    [ComImport()]
    public interface IAcadPlotConfigurations : IAcadObject, IEnumerable
    {
        /// <summary>
        /// As in the single-configuration interface, the inherited members come first and in the
        /// same order, so the vtable slots line up with the native interface.
        /// </summary>
        [DispId(1024)]
        string Handle { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1024)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1025)]
        string ObjectName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1025)] [return: MarshalAs(UnmanagedType.BStr)] get; }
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
        [DispId(1031)]
        IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(1031)] [return: MarshalAs(UnmanagedType.Interface)] get; }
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
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(64)]
        void Erase();
        /// <summary>
        /// Index is sent as a VARIANT, so its managed runtime type decides what the native lookup
        /// receives.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadPlotConfiguration Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get; }
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the native IEnumVARIANT as an
        /// IEnumerator. The new modifier hides IEnumerable.GetEnumerator, so foreach reaches this
        /// COM call. TypeLibFunc(65) marks it restricted and hidden.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [TypeLibFunc(65)]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// ModelType is optional; when a C# caller leaves it out, interop passes Type.Missing in
        /// its place.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadPlotConfiguration Add([In, MarshalAs(UnmanagedType.BStr)] string Name, [Optional, In, MarshalAs(UnmanagedType.Struct)] object ModelType);
    }
}
