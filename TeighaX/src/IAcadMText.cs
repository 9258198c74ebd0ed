/*
 * Declares the COM interop view of a multiline text entity that extends IAcadEntity, so callers
 * reach both its own members and the inherited ones. Each getter and setter repeats its property's
 * DispId so that dispatch callers bind the two to one property, while the vtable follows
 * declaration order.
 */
namespace TeighaX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM interop view of a multiline text. TextString carries the inline format codes
    /// (\P for a new paragraph, {\f...;} for fonts, \H for heights); Rotation is in radians.
    /// </summary>
    [ComImport, Guid("2F8E4C82-E267-4052-9DE4-3FDF9074D415"), TypeLibType(0x1040)]
    public interface IAcadMText : IAcadEntity
    {
        /// <summary>
        /// Marshalled as a BSTR both ways; the format codes are part of the string itself.
        /// </summary>
        [DispId(1)]
        string TextString { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)][param: MarshalAs(UnmanagedType.BStr), In] set; }

        /// <summary>
        /// Read as a VARIANT, which gives a new managed object each time, so changing it does not
        /// move the text until it is assigned back.
        /// </summary>
        [DispId(2)]
        object InsertionPoint { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)][return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)][param: MarshalAs(UnmanagedType.Struct), In] set; }

        [DispId(6)]
        double Height { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(6)][param: In] set; }

        [DispId(7)]
        double Rotation { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(7)][param: In] set; }

        /// <summary>
        /// The enum passes as its integer value; ComAliasName only records the type library name.
        /// </summary>
        [DispId(10), ComAliasName("TeighaX.AcAttachmentPoint")]
        AcAttachmentPoint AttachmentPoint { [MethodImpl(MethodImplOptions.InternalCall), DispId(10)][return: ComAliasName("TeighaX.AcAttachmentPoint")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(10)][param: In, ComAliasName("TeighaX.AcAttachmentPoint")] set; }
    }
}
