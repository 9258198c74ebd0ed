/*
 * Declares two COM event dispatch interfaces imported from a type library. One carries document
 * events: saves, commands, LISP runs, selection, shortcut menus, object changes, plotting, window
 * and layout changes, and closing. The other carries host-application progress, audit and password
 * callbacks. Both are IDispatch-only, so each call is matched by its DispId number, not by method
 * order or name. Strings travel as BSTRs and objects as IDispatch pointers or VARIANTs, and a few
 * parameters are passed by reference so the receiver can write a value back.
 */
namespace TeighaX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// FHidden keeps the interface out of type-library browsers. FDispatchable and
    /// InterfaceIsIDispatch route every call through IDispatch::Invoke with the DispId attached to
    /// each method. ComImport means the runtime supplies the implementation rather than any .NET
    /// code.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [Guid("A293D4DE-8908-4482-B633-880A76DB389E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface _DAcadDocumentEvents
    {
        
        /// <summary>
        /// InternalCall marks a method with no managed body that the runtime dispatches; every
        /// member below follows the same pattern.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginSave([In()][MarshalAs(UnmanagedType.BStr)] string FileName);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EndSave([In()][MarshalAs(UnmanagedType.BStr)] string FileName);
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginCommand([In()][MarshalAs(UnmanagedType.BStr)] string CommandName);
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EndCommand([In()][MarshalAs(UnmanagedType.BStr)] string CommandName);
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginLisp([In()][MarshalAs(UnmanagedType.BStr)] string FirstLine);
        
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EndLisp();
        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LispCancelled();
        
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SelectionChanged();
        
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Activate();
        
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Deactivate();
        
        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT, so the receiver
        /// gets the pick point boxed in a variant and must unpack it.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginRightClick([In()][MarshalAs(UnmanagedType.Struct)] object PickPoint);
        
        /// <summary>
        /// ShortcutMenu is passed by reference as an IDispatch pointer, so the receiver gets the
        /// menu object and may replace it with another.
        /// </summary>
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginShortcutMenuDefault([MarshalAs(UnmanagedType.IDispatch)] ref object ShortcutMenu);
        
        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginShortcutMenuEdit([MarshalAs(UnmanagedType.IDispatch)] ref object ShortcutMenu, [MarshalAs(UnmanagedType.IDispatch)] ref object SelectionSet);
        
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginShortcutMenuCommand([MarshalAs(UnmanagedType.IDispatch)] ref object ShortcutMenu, [In()][MarshalAs(UnmanagedType.BStr)] string Command);
        
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginShortcutMenuGrip([MarshalAs(UnmanagedType.IDispatch)] ref object ShortcutMenu);
        
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginShortcutMenuOsnap([MarshalAs(UnmanagedType.IDispatch)] ref object ShortcutMenu);
        
        /// <summary>
        /// The DispIds here are not ascending in declaration order: 30 sits between 19 and 20.
        /// Dispatch uses the number, so keep each DispId fixed when reordering or adding members.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EndShortcutMenu([MarshalAs(UnmanagedType.IDispatch)] ref object ShortcutMenu);
        
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginDoubleClick([In()][MarshalAs(UnmanagedType.Struct)] object PickPoint);
        
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ObjectAdded([In()][MarshalAs(UnmanagedType.IDispatch)] object Object);
        
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ObjectErased([In()] int ObjectID);
        
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ObjectModified([In()][MarshalAs(UnmanagedType.IDispatch)] object Object);
        
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginPlot([In()][MarshalAs(UnmanagedType.BStr)] string DrawingName);
        
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EndPlot([In()][MarshalAs(UnmanagedType.BStr)] string DrawingName);
        
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void WindowMovedOrResized([In()] int HWNDFrame, [In()] bool bMoved);
        
        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LayoutSwitched([In()][MarshalAs(UnmanagedType.BStr)] string LayoutName);
        
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void WindowChanged([In()][ComAliasName("TeighaX.AcWindowState")] AcWindowState WindowState);
        
        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginClose();
        
        /// <summary>
        /// Cancel travels in both directions, so after the call the caller reads back whatever the
        /// receiver stored in it.
        /// </summary>
        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginDocClose([In()][Out()] ref bool Cancel);
    }


    /// <summary>
    /// Unlike the document interface, this one lacks FHidden, so it appears in type-library
    /// browsers. Its DispIds 32 to 39 overlap those of _DAcadDocumentEvents, because each dispatch
    /// interface numbers its members separately.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("8C1741CF-EC4D-4C2D-BB8C-3143E4496EB8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface _IQualenixHostAppEvents
    {
        
        /// <summary>
        /// PreserveSig on every member here keeps each signature exactly as declared, instead of
        /// turning a failure HRESULT into an exception.
        /// </summary>
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Step();
        
        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Start([In()][MarshalAs(UnmanagedType.BStr)] string DisplayString);
        
        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Stop();
        
        /// <summary>
        /// Start, SetLimit, Step and Stop are independent calls, and the interface itself enforces
        /// no order among them.
        /// </summary>
        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void SetLimit([In()] int nMax);
        
        [DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void AuditError([In()][MarshalAs(UnmanagedType.BStr)] string DisplayString);
        
        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void AuditMessage([In()][MarshalAs(UnmanagedType.BStr)] string DisplayString);
        
        /// <summary>
        /// The four BSTR strings are passed in declared order. Swapping two arguments would still
        /// compile, because all four share the type string.
        /// </summary>
        [DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void AuditErrorEx([In()][MarshalAs(UnmanagedType.BStr)] string Name, [In()][MarshalAs(UnmanagedType.BStr)] string Value, [In()][MarshalAs(UnmanagedType.BStr)] string Validation, [In()][MarshalAs(UnmanagedType.BStr)] string DefaultValue);
        
        /// <summary>
        /// Value is a BSTR passed by reference, so the receiver can return a string to the caller
        /// through it, while FileName is input only.
        /// </summary>
        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void GetPassword([In()][MarshalAs(UnmanagedType.BStr)] string FileName, [MarshalAs(UnmanagedType.BStr)] ref string Value);
    }
}
