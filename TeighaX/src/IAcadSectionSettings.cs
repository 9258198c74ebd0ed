/*
 * Declares the COM contract for a settings object that holds a current section type and hands out
 * a settings object for each type. Like the manager interface, it repeats the IAcadObject members
 * first and in a fixed order. The runtime builds the COM vtable from this declaration order, so
 * reordering them would call the wrong native slot. Every member is an InternalCall forwarded to
 * the native object, with section types carried as the AcSectionType enum.
 */
namespace TeighaX
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [ComImport, TypeLibType(0x1040), Guid("BD245AB1-A6D8-4F1F-9D6E-ED76AB3615F9")]
    public interface IAcadSectionSettings : IAcadObject
    {
        [DispId(0x400)]
        string Handle
        {
            [DispId(0x400), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(0x401)]
        string ObjectName
        {
            [DispId(0x401), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, 
                        [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [DispId(0x403), MethodImpl(MethodImplOptions.InternalCall)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x404)]
        void Delete();
        [DispId(0x405)]
        int ObjectID
        {
            [DispId(0x405), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Application and Document are marshaled as IDispatch and typed object, so callers reach
        /// their members only through late binding or a cast.
        /// </summary>
        [DispId(0x406)]
        object Application
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x406)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(0x407)]
        IAcadDatabase Database
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x407), TypeLibFunc(0x40)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [DispId(0x408)]
        bool HasExtensionDictionary
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x408)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        [DispId(0x40a)]
        int OwnerID
        {
            [DispId(0x40a), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(0x40b)]
        object Document
        {
            [DispId(0x40b), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(0x475), MethodImpl(MethodImplOptions.InternalCall), 
         TypeLibFunc(0x40)]
        void Erase();
        /// <summary>
        /// ComAliasName records that the type library calls this value TeighaX.AcSectionType. The
        /// getter and setter share DispId 1, so reading and assigning both go to the same COM
        /// property.
        /// </summary>
        [DispId(1), ComAliasName("TeighaX.AcSectionType")]
        AcSectionType CurrentSectionType
        {
            [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.AcSectionType")]
            get;
            [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("TeighaX.AcSectionType")]
            set;
        }
        /// <summary>
        /// The secType argument selects which section type's settings are returned, and the result
        /// comes back as an interface pointer typed IAcadSectionTypeSettings.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadSectionTypeSettings GetSectionTypeSettings([In, ComAliasName("TeighaX.AcSectionType")] AcSectionType secType);
    }
}
