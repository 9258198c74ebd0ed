/*
 * Declares the COM interface that exports a drawing database to the file named by FileName; the
 * database is passed as an interface pointer and the name as a BSTR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    [Guid("79320A7E-1524-4DCC-A776-E80DEF7E34ED")]
    [TypeLibType(4160)]
    [ComImport]
    public interface IQualenixDwf3dExport
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Export3dDwf([In, MarshalAs(UnmanagedType.Interface)] IAcadDatabase Database, [In, MarshalAs(UnmanagedType.BStr)] string FileName);
    }
}
