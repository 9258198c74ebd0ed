/*
 * Declares the COM interface for a DWF page's document properties: a read-only layout name and
 * nine read/write text fields. Every value crosses as a BSTR, and the interop marshaler converts
 * it to or from a managed string on each get or set. Accessors take vtable slots in declaration
 * order, getter before setter, so reordering properties breaks calls made from native code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    [Guid("8A2F100D-0F04-460B-A301-DB7C51A44656")]
    [TypeLibType(4160)]
    [ComImport]
    public interface IQualenixDwfPageData
    {
        /// <summary>
        /// Only a getter is declared, so LayoutName cannot be set through this interface; the
        /// accessor's DispId matches the property's so late-bound reads reach the same member.
        /// </summary>
        [DispId(1)]
        string LayoutName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Each read/write property pairs a getter and a setter under one DispId, and IDispatch
        /// tells them apart by the invoke flag, property get versus property put.
        /// </summary>
        [DispId(2)]
        string Author
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The In attribute makes the setter's value marshal one way only, into the COM object.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        [DispId(3)]
        string Title
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        [DispId(4)]
        string Subject
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        [DispId(5)]
        string Company
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        [DispId(6)]
        string Comments
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        /// <summary>
        /// Each read builds a new managed string from the returned BSTR, so compare values with
        /// string equality rather than by reference.
        /// </summary>
        [DispId(7)]
        string Reviewers
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        [DispId(8)]
        string Keywords
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        [DispId(9)]
        string Description
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        [DispId(10)]
        string Copyright
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }
    }
}
