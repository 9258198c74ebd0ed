/*
 * Declares a COM console interface with one call that sends text to the COM object as a BSTR and
 * one that returns a string read back from it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    [Guid("36F427AC-B93B-471B-BF78-7FA8DE4017E7")]
    [ComImport]
    [TypeLibType(4160)]
    public interface IQualenixConsole
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void PutString([In, MarshalAs(UnmanagedType.BStr)] string Text);

        /// <summary>
        /// The bool parameter is marshaled as a VARIANT_BOOL, the interop default for COM methods.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetString([In] bool bAllowSpaces);
    }
}
