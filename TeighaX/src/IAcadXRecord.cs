/*
 * Declares the managed view of a dual COM interface for an extended-record object, so .NET code
 * can reach it either through its vtable or through late-bound IDispatch calls. The runtime
 * forwards each call to the COM server. Strings cross the boundary as BSTRs, and untyped values
 * cross as VARIANTs boxed in object. The leading block repeats the members of IAcadObject. The
 * tail adds the record's own name, its data access pair and the TranslateIDs flag. Declaration
 * order fixes each member's vtable slot, so members must not be reordered or dropped.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    /// <summary>
    /// FDual together with FDispatchable exposes both binding paths. ComImport with the Guid tells
    /// the runtime to wrap an existing COM object rather than build a managed class.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("30EDB9F1-6E3A-4428-9DA5-BFCDFEF07D75")]
    [ComImport]
    public interface IAcadXRecord : IAcadObject
    {
        /// <summary>
        /// A COM interface does not inherit vtable slots from its managed base, so the base members
        /// are declared here again with their original DispIds.
        /// </summary>
        [DispId(1024)]
        string Handle
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1025)]
        string ObjectName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// AppName goes in as a BSTR, and both results come back as VARIANT out parameters that the
        /// caller unboxes from object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1026)]
        void GetXData([MarshalAs(UnmanagedType.BStr)][In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        void SetXData([MarshalAs(UnmanagedType.Struct)][In] object XDataType, [MarshalAs(UnmanagedType.Struct)][In] object XDataValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1028)]
        void Delete();

        [DispId(1029)]
        int ObjectID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1029)]
            get;
        }

        [DispId(1030)]
        object Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1030)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1031)]
        IAcadDatabase Database
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1031)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1032)]
        bool HasExtensionDictionary
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1032)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        [DispId(1034)]
        int OwnerID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1034)]
            get;
        }

        [DispId(1035)]
        object Document
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1035)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Hidden from type-library browsers but still callable. Its DispId sits outside the 1024
        /// to 1035 run of the other base members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1141)]
        void Erase();

        /// <summary>
        /// The record's own members restart DispIds at 1. This does not clash with the base
        /// members, which use 1024 and up.
        /// </summary>
        [DispId(1)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Returns the type codes and values as two separate VARIANTs, and SetXRecordData takes
        /// them in the same split form.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void GetXRecordData([MarshalAs(UnmanagedType.Struct)] out object XRecordDataType, [MarshalAs(UnmanagedType.Struct)] out object XRecordDataValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void SetXRecordData([MarshalAs(UnmanagedType.Struct)][In] object XRecordDataType, [MarshalAs(UnmanagedType.Struct)][In] object XRecordDataValue);

        /// <summary>
        /// The bool crosses the COM boundary with the runtime's default interface marshaling, since
        /// no MarshalAs is given.
        /// </summary>
        [DispId(4)]
        bool TranslateIDs
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            [param: In]
            set;
        }
    }
}
