/*
 * Repeats the four host methods with new so this interface's vtable lines up, then adds
 * PageObjects, which takes a document.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    [Guid("4AAACF85-C7AA-4B06-B822-615E5846D13D")]
    [TypeLibType(4160)]
    [ComImport]
    public interface IQualenixHostApp3 : IQualenixHostApp2
    {
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        new void BrowseForOpenFileName([MarshalAs(UnmanagedType.BStr)] string rootFolder, [MarshalAs(UnmanagedType.BStr)] string fileFilter, ref bool bOk, [MarshalAs(UnmanagedType.BStr)] ref string FileName);

        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        new void AuditDatabase([MarshalAs(UnmanagedType.Interface)] AcadDocument pDoc, bool bFixErrors);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        new void OriginalFileType([MarshalAs(UnmanagedType.Interface)] AcadDocument pDoc, [MarshalAs(UnmanagedType.Struct)] ref object FileType);

        /// <summary>
        /// The returned document is an interface pointer, which the runtime wraps in a managed
        /// callable wrapper.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new AcadDocument Recover([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.Struct), Optional] object Password);
        /// <summary>
        /// PageObjects is declared after the redeclared methods, so its slot follows Recover's;
        /// inserting a member above it would shift that slot and break native calls. Late-bound
        /// callers depend on the DispId as written.
        /// </summary>
        [DispId(1610874882), MethodImpl(MethodImplOptions.InternalCall)]
        void PageObjects([MarshalAs(UnmanagedType.Interface)] AcadDocument doc);
    }
}
