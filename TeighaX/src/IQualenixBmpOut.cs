/*
 * Declares the COM interface that writes a drawing database to a bitmap file; the database is
 * passed as an interface pointer and the file name as a BSTR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    [Guid("694F5318-F44B-4DB6-A0E7-CB50436EE1F1")]
    [TypeLibType(4160)]
    [ComImport]
    public interface IQualenixBmpOut
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void WriteFile([In, MarshalAs(UnmanagedType.Interface)] IAcadDatabase Database, [In, MarshalAs(UnmanagedType.BStr)] string BitmapName);
    }
}
