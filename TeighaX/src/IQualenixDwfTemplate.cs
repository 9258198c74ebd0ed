/*
 * Declares the COM interface that collects layout pages and writes a drawing database to a file in
 * a chosen format and version.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    [Guid("778644FD-A7C7-4C6F-A0EF-443780A76E6D")]
    [TypeLibType(4160)]
    [ComImport]
    public interface IQualenixDwfTemplate
    {
        /// <summary>
        /// ComAliasName only records the type-library alias; the enum arguments are passed as their
        /// integer values.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void WriteFile([In, MarshalAs(UnmanagedType.Interface)] IAcadDatabase Database, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, ComAliasName("TeighaX.OdDwfFormat")] OdDwfFormat FileType, [In, ComAliasName("TeighaX.OdDwfVersion")] OdDwfVersion Version);

        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        int AddPage([In, MarshalAs(UnmanagedType.BStr)] string LayoutName);

        /// <summary>
        /// Index is marshaled as a VARIANT, so a boxed value of any type can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void RemovePage([In, MarshalAs(UnmanagedType.Struct)] object Index);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void RemoveAllPages();
    }
}
