/*
 * Declares an imported dual COM interface whose one member is a read-only AcadApplication
 * reference, fetched through a runtime-supplied accessor and returned as a runtime-callable
 * wrapper.
 */
namespace TeighaX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("BC76DD28-BBB7-4FEC-8974-9E7AAFDA5425")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [ComImport]
    public interface IAcadPreferencesOpenSave
    {
        [DispId(0x60020000)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadApplication Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020000)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
