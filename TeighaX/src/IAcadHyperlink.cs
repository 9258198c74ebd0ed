/*
 * Declares the dual COM interface for a single hyperlink, whose calls the runtime forwards to the
 * native object either by vtable position or by DispIds 1 to 5. It has three settable BSTR
 * properties, a late-bound Application getter and Delete. Unlike IAcadHelix it names no base
 * interface. Its member order and DispIds must match the native type library.
 */
namespace TeighaX {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Casting a COM object to this interface runs QueryInterface with the Guid below, and the cast
    /// throws InvalidCastException if the object does not support it.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [System.Runtime.InteropServices.GuidAttribute("CFC06944-7FD0-432E-A430-B77F2967EB4C")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IAcadHyperlink
    {
        
        /// <summary>
        /// Both accessors marshal as BSTR. A managed null given to the setter is sent as a null
        /// BSTR, not an empty string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string URL {
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get ;
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set ;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string URLDescription {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get ;
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set ;
        }
        
        /// <summary>
        /// Marshalled as IDispatch and typed as object, so it needs a cast before early-bound use.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        object Application {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get ;
        }
        
        /// <summary>
        /// There is no PreserveSig, so a failing HRESULT is thrown as an exception and not
        /// returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Delete();
        
        /// <summary>
        /// Declared after Delete with DispId 5. Its vtable slot follows Delete, so inserting a
        /// member above it would shift the slot for early-bound callers.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        string URLNamedLocation {
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get ;
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set ;
        }
    }
}
