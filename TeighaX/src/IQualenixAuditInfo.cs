/*
 * Declares two imported COM interfaces whose calls the runtime forwards to a native object, so no
 * state lives on the managed side. One exposes read-only audit counts and a flag; the other moves
 * data between an IAcadObject and a pair of variants.
 */
namespace TeighaX {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("405C2A25-0338-4898-8F47-558638C9B32B")]
    [TypeLibType(4160)]
    [ComImport]
    public interface IQualenixAuditInfo {

        [DispId(1)]
        int numFixes {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1)]
            get;
        }

        [DispId(2)]
        int numErrors {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(2)]
            get;
        }

        [DispId(3)]
        bool fixErrors {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(3)]
            get;
        }
    }

    [Guid("50D44FBC-DFD2-45CC-A197-73200F514017")]
    [TypeLibType(4160)]
    [ComImport]
    public interface IQualenixBagFiler {

        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ObjectToBuffer([In][MarshalAs(UnmanagedType.Interface)] IAcadObject pObj, [MarshalAs(UnmanagedType.Struct)] ref object ResType, [MarshalAs(UnmanagedType.Struct)] ref object ResValue);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BufferToObject([In][MarshalAs(UnmanagedType.Interface)] IAcadObject pObj, [In][MarshalAs(UnmanagedType.Struct)] object ResType, [In][MarshalAs(UnmanagedType.Struct)] object ResValue);
    }
}
