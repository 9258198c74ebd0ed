/*
 * Declares the COM interface that imports a named file into a given drawing database.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    [Guid("C4A76582-5F07-4E20-AFE6-0C44D160847B")]
    [ComImport]
    [TypeLibType(4160)]
    public interface IQualenixDwfImporter
    {
        /// <summary>
        /// The defaults are C# optional values compiled into each caller, so leaving out Password,
        /// wPaper or hPaper sends an empty string, 297 and 210.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Import([In, MarshalAs(UnmanagedType.Interface)] IAcadDatabase Database, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Password = "", [In] double wPaper = 297, [In] double hPaper = 210);
    }
}
