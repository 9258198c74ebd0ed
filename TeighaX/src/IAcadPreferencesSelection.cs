/*
 * Declares an imported dual COM interface for reading and writing boolean, integer and AcColor
 * values on an unmanaged object, plus a read-only AcadApplication reference. The runtime supplies
 * each accessor, so reads and writes are individual calls into the COM object, with failures
 * surfacing as exceptions. Vtable slots follow declaration order from Application through
 * PickGroup, so that order must match the object's layout.
 */
namespace TeighaX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// These attributes are listed in a different order from the sibling interfaces, which has no
    /// effect; only the Guid value matters, and it must match the COM interface identifier.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("99B76B84-0F4C-4B0F-A041-FC7DD48DF86F")]
    [ComImport]
    public interface IAcadPreferencesSelection
    {
        [DispId(0x60020000)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadApplication Application { [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// On a COM interface a bool is marshalled by default as VARIANT_BOOL, 0 for false and -1
        /// for true. The runtime converts both ways, so callers see a plain bool.
        /// </summary>
        [DispId(0x60020001)]
        bool PickFirst { [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }

        [DispId(0x60020003)]
        bool PickAdd { [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }

        [DispId(0x60020005)]
        bool PickDrag { [DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }

        [DispId(0x60020007)]
        bool PickAuto { [DispId(0x60020007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x60020007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }

        /// <summary>
        /// An int with no range check on this side; values outside what the object accepts are for
        /// the object to reject, which arrives as an exception.
        /// </summary>
        [DispId(0x60020009)]
        int PickBoxSize { [DispId(0x60020009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x60020009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }

        [DispId(0x6002000b)]
        bool DisplayGrips { [DispId(0x6002000b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x6002000b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }

        [DispId(0x6002000d)]
        bool DisplayGripsWithinBlocks { [DispId(0x6002000d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x6002000d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }

        [DispId(0x6002000f)]
        [ComAliasName("TeighaX.AcColor")]
        AcColor GripColorSelected { [DispId(0x6002000f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: ComAliasName("TeighaX.AcColor")] get; [DispId(0x6002000f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, ComAliasName("TeighaX.AcColor")] set; }

        /// <summary>
        /// In this member's accessors the MethodImpl attribute precedes DispId, unlike its
        /// neighbours; attribute order inside a list changes nothing.
        /// </summary>
        [DispId(0x60020011)]
        [ComAliasName("TeighaX.AcColor")]
        AcColor GripColorUnselected { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020011)] [return: ComAliasName("TeighaX.AcColor")] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020011)] [param: In, ComAliasName("TeighaX.AcColor")] set; }

        [DispId(0x60020013)]
        int GripSize { [DispId(0x60020013), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x60020013), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }

        /// <summary>
        /// Final member and final vtable slot; a new member belongs after it only if the object's
        /// interface has it there too.
        /// </summary>
        [DispId(0x60020015)]
        bool PickGroup { [DispId(0x60020015), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x60020015), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
    }
}
