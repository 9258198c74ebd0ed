/*
 * Declares managed bindings for two COM interfaces that read and write program preference
 * settings. One holds system-wide switches; the other holds per-user keyboard, hyperlink,
 * insert-unit and shortcut-menu settings. Neither interface has managed code: a caller casts a COM
 * object to one of them, and each property get or set is forwarded across the interop boundary to
 * the native implementation. Both expose a read-only Application property that returns the owning
 * application object. No state is kept on the managed side, so every read returns whatever the
 * native object currently holds.
 */
namespace TeighaX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport makes the runtime query the COM object for this Guid when casting, so the Guid
    /// must match the native interface identifier exactly or the cast fails with
    /// InvalidCastException. Members bind to vtable slots in declaration order, so inserting,
    /// removing or reordering properties here shifts every later slot and sends calls to the wrong
    /// native method.
    /// </summary>
    [Guid("D5CF27D1-DDE4-4B5C-92F1-FD03FFA21B10")]
    [TypeLibType(4160)]
    [ComImport()]
    public interface IAcadPreferencesSystem
    {
        
        /// <summary>
        /// There is no setter, so the owning application cannot be replaced through this interface.
        /// </summary>
        [DispId(1610743808)]
        AcadApplication Application
        {
            // The result is marshaled as a COM interface pointer, so the caller receives a runtime
            // callable wrapper around the native application object.
            [DispId(1610743808)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Getter and setter share one DispId, which late-bound callers use through IDispatch to
        /// address this property, so each property's DispId must stay distinct within the
        /// interface.
        /// </summary>
        [DispId(1610743809)]
        bool SingleDocumentMode
        {
            // InternalCall means the runtime supplies the body, so there is no managed
            // implementation to step into or change.
            [DispId(1610743809)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            // In marks the value as flowing only to the native side, so nothing is marshaled back
            // to the caller after the set.
            [DispId(1610743809)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(1610743811)]
        bool DisplayOLEScale
        {
            [DispId(1610743811)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743811)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(1610743813)]
        bool StoreSQLIndex
        {
            [DispId(1610743813)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743813)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(1610743815)]
        bool TablesReadOnly
        {
            [DispId(1610743815)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743815)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(1610743817)]
        bool EnableStartupDialog
        {
            [DispId(1610743817)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743817)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(1610743819)]
        bool BeepOnError
        {
            [DispId(1610743819)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743819)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(1610743821)]
        bool ShowWarningMessages
        {
            [DispId(1610743821)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743821)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Like the other bool properties here, this crosses the COM boundary as VARIANT_BOOL by
        /// default, where true is -1 and false is 0.
        /// </summary>
        [DispId(1610743823)]
        bool LoadAcadLspInAllDocuments
        {
            [DispId(1610743823)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743823)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
    }
    
    /// <summary>
    /// This interface follows the same binding rules as the first. Its own Guid identifies it to
    /// QueryInterface, and its members map to vtable slots in declaration order, so its layout must
    /// stay in step with the native definition.
    /// </summary>
    [TypeLibType(4160)]
    [Guid("596952FF-2FEE-44E9-946E-B25F6F325DF4")]
    [ComImport()]
    public interface IAcadPreferencesUser
    {
        
        [DispId(1610743808)]
        AcadApplication Application
        {
            [DispId(1610743808)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// ComAliasName records the type library alias of the enum. At the binary level the enum
        /// travels as its underlying integer, so the getter can return a number that has no named
        /// member.
        /// </summary>
        [DispId(1610743809)]
        [ComAliasName("TeighaX.AcKeyboardAccelerator")]
        AcKeyboardAccelerator KeyboardAccelerator
        {
            [DispId(1610743809)]
            [return: ComAliasName("TeighaX.AcKeyboardAccelerator")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            // The setter repeats the alias on its parameter so the value is described the same way
            // in both directions.
            [DispId(1610743809)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcKeyboardAccelerator")]
            set;
        }
        
        [DispId(1610743811)]
        [ComAliasName("TeighaX.AcKeyboardPriority")]
        AcKeyboardPriority KeyboardPriority
        {
            [DispId(1610743811)]
            [return: ComAliasName("TeighaX.AcKeyboardPriority")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743811)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcKeyboardPriority")]
            set;
        }
        
        [DispId(1610743813)]
        bool HyperlinkDisplayCursor
        {
            [DispId(1610743813)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743813)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(1610743815)]
        bool HyperlinkDisplayTooltip
        {
            [DispId(1610743815)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743815)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The source and target defaults are distinct properties that share the AcInsertUnits
        /// enum, each with its own DispId.
        /// </summary>
        [DispId(1610743817)]
        [ComAliasName("TeighaX.AcInsertUnits")]
        AcInsertUnits ADCInsertUnitsDefaultSource
        {
            [DispId(1610743817)]
            [return: ComAliasName("TeighaX.AcInsertUnits")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743817)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcInsertUnits")]
            set;
        }
        
        [DispId(1610743819)]
        [ComAliasName("TeighaX.AcInsertUnits")]
        AcInsertUnits ADCInsertUnitsDefaultTarget
        {
            [DispId(1610743819)]
            [return: ComAliasName("TeighaX.AcInsertUnits")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743819)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcInsertUnits")]
            set;
        }
        
        [DispId(1610743821)]
        bool ShortCutMenuDisplay
        {
            [DispId(1610743821)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743821)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Each of the three shortcut-menu mode properties takes a different enum type, so a value
        /// meant for one cannot be passed to another without an explicit cast.
        /// </summary>
        [DispId(1610743823)]
        [ComAliasName("TeighaX.AcDrawingAreaSCMDefault")]
        AcDrawingAreaSCMDefault SCMDefaultMode
        {
            [DispId(1610743823)]
            [return: ComAliasName("TeighaX.AcDrawingAreaSCMDefault")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743823)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDrawingAreaSCMDefault")]
            set;
        }
        
        [DispId(1610743825)]
        [ComAliasName("TeighaX.AcDrawingAreaSCMEdit")]
        AcDrawingAreaSCMEdit SCMEditMode
        {
            [DispId(1610743825)]
            [return: ComAliasName("TeighaX.AcDrawingAreaSCMEdit")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743825)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDrawingAreaSCMEdit")]
            set;
        }
        
        [DispId(1610743827)]
        [ComAliasName("TeighaX.AcDrawingAreaSCMCommand")]
        AcDrawingAreaSCMCommand SCMCommandMode
        {
            [DispId(1610743827)]
            [return: ComAliasName("TeighaX.AcDrawingAreaSCMCommand")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743827)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDrawingAreaSCMCommand")]
            set;
        }
        
        /// <summary>
        /// This property pairs with SCMTimeValue below. Neither has range checks on the managed
        /// side, so any validation happens only in native code.
        /// </summary>
        [DispId(1610743829)]
        bool SCMTimeMode
        {
            [DispId(1610743829)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743829)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The value is marshaled as a 32-bit integer. The managed side accepts any int, including
        /// zero and negatives, and passes it through unchanged.
        /// </summary>
        [DispId(1610743831)]
        int SCMTimeValue
        {
            [DispId(1610743831)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743831)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
    }
}
