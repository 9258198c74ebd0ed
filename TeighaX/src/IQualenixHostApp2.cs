/*
 * Redeclares the four methods of the first host interface with new, in the same order, so this
 * interface's vtable matches the native one. Application is not redeclared, so this vtable has no
 * slot for it and calls to it go through the base interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    [TypeLibType(4160)]
    [Guid("2C59324F-28FD-45C5-A58B-9CA0D226C0A7")]
    [ComImport]
    public interface IQualenixHostApp2 : IQualenixHostApp
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        new void BrowseForOpenFileName([MarshalAs(UnmanagedType.BStr)] string rootFolder, [MarshalAs(UnmanagedType.BStr)] string fileFilter, ref bool bOk, [MarshalAs(UnmanagedType.BStr)] ref string FileName);

        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        new void AuditDatabase([MarshalAs(UnmanagedType.Interface)] AcadDocument pDoc, bool bFixErrors);

        /// <summary>
        /// FileType comes back through a ref VARIANT, so the caller gets whatever type the COM
        /// object stores there.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        new void OriginalFileType([MarshalAs(UnmanagedType.Interface)] AcadDocument pDoc, [MarshalAs(UnmanagedType.Struct)] ref object FileType);

        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new AcadDocument Recover([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.Struct), Optional] object Password);
    }
}
