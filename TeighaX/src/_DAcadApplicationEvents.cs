namespace TeighaX
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Dispinterface wrapper interface for IQualenixHostApp event. 
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("4647FDCA-B5E5-48C1-A8EC-F97A1A397347")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4112)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DAcadApplicationEvents
    {
        
        /// <summary>
        /// SysVarChanged (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void SysVarChanged([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string SysvarName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object newVal);
        
        /// <summary>
        /// NewDrawing (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void NewDrawing();
        
        /// <summary>
        /// AppActivate (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void AppActivate();
        
        /// <summary>
        /// AppDeactivate (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void AppDeactivate();
        
        /// <summary>
        /// WindowMovedOrResized (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void WindowMovedOrResized([System.Runtime.InteropServices.In()] int HWNDFrame, [System.Runtime.InteropServices.In()] bool bMoved);
        
        /// <summary>
        /// BeginModal (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void BeginModal();
        
        /// <summary>
        /// EndModal (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void EndModal();
        
        /// <summary>
        /// BeginQuit (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void BeginQuit([System.Runtime.InteropServices.In()] ref bool Cancel);
        
        /// <summary>
        /// BeginFileDrop (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        void BeginFileDrop([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [System.Runtime.InteropServices.In()] ref bool Cancel);
        
        /// <summary>
        /// ARXLoaded (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void ARXLoaded([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName);
        
        /// <summary>
        /// ARXUnloaded (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void ARXUnloaded([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName);
        
        /// <summary>
        /// BeginPlot (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        void BeginPlot([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DrawingName);
        
        /// <summary>
        /// EndPlot (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        void EndPlot([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DrawingName);
        
        /// <summary>
        /// BeginSave (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        void BeginSave([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// EndSave (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        void EndSave([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// BeginOpen (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        void BeginOpen([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string FileName);
        
        /// <summary>
        /// EndOpen (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        void EndOpen([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// BeginCommand (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        void BeginCommand([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string CommandName);
        
        /// <summary>
        /// EndCommand (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        void EndCommand([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string CommandName);
        
        /// <summary>
        /// BeginLisp (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        void BeginLisp([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FirstLine);
        
        /// <summary>
        /// EndLisp (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        void EndLisp();
        
        /// <summary>
        /// LispCancelled (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        void LispCancelled();
        
        /// <summary>
        /// WindowChanged (IQualenixHostApp) 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        void WindowChanged([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.ComAliasName("TeighaX.AcWindowState")] AcWindowState WindowState);
    }
    
    /// <summary>
    /// Raised when the IQualenixHostApp becomes the active window. 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DAcadApplicationEvents_AppActivateEventHandler();
    
    /// <summary>
    /// Raised when the IQualenixHostApp becomes the inactive window. 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DAcadApplicationEvents_AppDeactivateEventHandler();
    
    /// <summary>
    /// Raised when a dialog is presented. 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DAcadApplicationEvents_BeginModalEventHandler();
    
    /// <summary>
    /// Raised when the IQualenixHostApp Quit method is called. 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DAcadApplicationEvents_BeginQuitEventHandler([System.Runtime.InteropServices.In()] ref bool Cancel);
    
    /// <summary>
    /// Raised when a LISP session has completed. 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DAcadApplicationEvents_EndLispEventHandler();
    
    /// <summary>
    /// Raised when a displayed dialog is closed. 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DAcadApplicationEvents_EndModalEventHandler();
    
    /// <summary>
    /// Raised when a LISP session is terminated. 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DAcadApplicationEvents_LispCancelledEventHandler();
    
    /// <summary>
    /// Raised when a new drawing is created from the Database. 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DAcadApplicationEvents_NewDrawingEventHandler();
    
    /// <summary>
    /// Raised when the IQualenixHostApp changes window state. 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DAcadApplicationEvents_WindowChangedEventHandler([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.ComAliasName("TeighaX.AcWindowState")] AcWindowState WindowState);
    
    /// <summary>
    /// Raised when either the window position or size changes. 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DAcadApplicationEvents_WindowMovedOrResizedEventHandler([System.Runtime.InteropServices.In()] int HWNDFrame, [System.Runtime.InteropServices.In()] bool bMoved);
}
