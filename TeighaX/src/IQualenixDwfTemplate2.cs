/*
 * Redeclares every member of the template interface with new, in the same order, because .NET does
 * not place inherited members in a derived COM interface's vtable, and the slots must match the
 * native layout.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    [Guid("825C0DE1-1334-4C71-BBE0-F6A4FCD0791E")]
    [ComImport]
    [TypeLibType(4160)]
    public interface IQualenixDwfTemplate2 : IQualenixDwfTemplate
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        new void WriteFile([In, MarshalAs(UnmanagedType.Interface)] IAcadDatabase Database, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, ComAliasName("TeighaX.OdDwfFormat")] OdDwfFormat FileType, [In, ComAliasName("TeighaX.OdDwfVersion")] OdDwfVersion Version);

        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        new int AddPage([In, MarshalAs(UnmanagedType.BStr)] string LayoutName);

        /// <summary>
        /// The DispIds 5 and 6 must stay equal to those in the base interface so that late-bound
        /// calls reach the same members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        new void RemovePage([In, MarshalAs(UnmanagedType.Struct)] object Index);

        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        new void RemoveAllPages();
    }
}
