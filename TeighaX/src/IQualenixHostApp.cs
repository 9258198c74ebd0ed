/*
 * Declares the host application's COM interface for browsing for a file to open, auditing and
 * recovering documents, reporting a document's original file type, and exposing the application
 * object. TypeLibType 4160 marks it dual and dispatchable, so its members can be reached by vtable
 * slot or by DispId.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    [Guid("097198FE-77D8-4D45-9A7B-D0604B299D52")]
    [TypeLibType(4160)]
    [ComImport]
    public interface IQualenixHostApp
    {
        /// <summary>
        /// bOk and FileName are ref parameters, so results come back in them; FileName is marshaled
        /// as a BSTR in both directions.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void BrowseForOpenFileName([MarshalAs(UnmanagedType.BStr)] string rootFolder, [MarshalAs(UnmanagedType.BStr)] string fileFilter, ref bool bOk, [MarshalAs(UnmanagedType.BStr)] ref string FileName);

        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void AuditDatabase([MarshalAs(UnmanagedType.Interface)] AcadDocument pDoc, bool bFixErrors);

        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void OriginalFileType([MarshalAs(UnmanagedType.Interface)] AcadDocument pDoc, [MarshalAs(UnmanagedType.Struct)] ref object FileType);

        /// <summary>
        /// Password is an optional VARIANT that callers may leave out.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadDocument Recover([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.Struct), Optional] object Password);

        /// <summary>
        /// The drawing engine application this host runs; its Documents open and create drawings.
        /// </summary>
        [DispId(1)]
        AcadApplication Application { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
