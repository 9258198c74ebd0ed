/*
 * Declares the managed view of a COM material object. It is a dual dispatch interface whose
 * members the COM object implements, and every call goes through the runtime's COM interop layer.
 * The inherited object members are listed again before the two material-specific properties, so
 * the declared order matches the interface's slot layout. The DispId on each member and accessor
 * keeps late-bound callers in step with those slots.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    [ComImport()]
    [Guid("4D24EA66-A2B3-4129-8367-81D93B44BE07")]
    [TypeLibType(4160)]
    public interface IAcadMaterial : IAcadObject
    {
        /// <summary>
        /// Inherited members are redeclared with new because .NET does not carry a base interface's
        /// slots into a derived ComImport interface. Removing or reordering any of these would
        /// shift every later slot and call the wrong native method.
        /// </summary>
        [DispId(1024)]
        new string Handle
        {
            [DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1025)]
        new string ObjectName
        {
            [DispId(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Both results come back as VARIANTs boxed into object, so the caller must cast or inspect
        /// them. AppName travels as a BSTR.
        /// </summary>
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
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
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
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Erase has DispId 1141, out of sequence with the 1024 to 1035 block before it. Its
        /// position in this list, not its id, fixes its slot.
        /// </summary>
        [DispId(1141)]
        [TypeLibFunc(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void Erase();
        /// <summary>
        /// Description and Name are the only members this interface adds. Each has a setter, and
        /// both directions marshal the string as a BSTR under the same DispId for get and put.
        /// </summary>
        [DispId(1)]
        string Description
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(2)]
        string Name
        {
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
