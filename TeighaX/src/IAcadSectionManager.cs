/*
 * Declares the COM contract through which managed code reaches a native section manager object.
 * Every member is implemented by the runtime as a call into the COM object, with strings marshaled
 * as BSTRs and object parameters as VARIANTs. The members inherited from IAcadObject are declared
 * again ahead of the collection members. A ComImport interface lays out its vtable from its own
 * declarations in order, so this sequence must match the type library. Item, GetEnumerator and
 * Count expose the sections as a collection that C# can index and walk with foreach.
 */
namespace TeighaX
{
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// DefaultMember names Item as the default member, which agrees with DispId 0 on Item below, so
    /// late-bound callers that invoke the object's default value reach Item.
    /// </summary>
    [ComImport, Guid("47495992-2633-4FA4-8B0F-213F0C2D20A5"), 
     DefaultMember("Item"), TypeLibType(0x1040)]
    public interface IAcadSectionManager : IAcadObject, IEnumerable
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
        /// <summary>
        /// Both results come back as VARIANT out parameters, so callers receive them typed as
        /// object and must inspect or cast their runtime type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, 
                        [MarshalAs(UnmanagedType.Struct)] out object XDataType,
                        [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x403)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, 
                        [MarshalAs(UnmanagedType.Struct), In] object XDataValue);
        [DispId(0x404), MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
        [DispId(0x405)]
        int ObjectID
        {
            [DispId(0x405), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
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
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x407)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [DispId(0x408)]
        bool HasExtensionDictionary
        {
            [DispId(0x408), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(0x409), MethodImpl(MethodImplOptions.InternalCall)]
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
        [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), 
         DispId(0x475)]
        void Erase();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
        IAcadSection Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        /// <summary>
        /// DispId -4 is the standard COM identifier for the new-enumerator member. The custom
        /// marshaler wraps the returned IEnumVARIANT as an IEnumerator, which lets foreach walk the
        /// sections.
        /// </summary>
        [DispId(-4), TypeLibFunc(0x41)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IEnumerator GetEnumerator();
        [DispId(1)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            get;
        }
        /// <summary>
        /// The section is returned as an interface pointer rather than as a late-bound IDispatch,
        /// so callers can use the result directly as IAcadSection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        IAcadSection GetLiveSection();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueSectionName([In, MarshalAs(UnmanagedType.BStr)] string pBaseName);
    }
}
