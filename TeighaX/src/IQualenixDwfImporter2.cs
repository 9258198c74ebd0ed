/*
 * Adds Close to the importer interface and redeclares Import with new, because .NET does not place
 * inherited members in a derived COM interface's vtable.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    [Guid("6AB927BF-B8C0-428E-869E-42F29E0A5EA0")]
    [TypeLibType(4160)]
    [ComImport]
    public interface IQualenixDwfImporter2 : IQualenixDwfImporter
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        new void Import([In, MarshalAs(UnmanagedType.Interface)] IAcadDatabase Database, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Password = "", [In] double wPaper = 297, [In] double hPaper = 210);

        /// <summary>
        /// Close follows Import in declaration order, so it takes the next slot; late-bound callers
        /// reach it by DispId 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void Close();
    }
}
