/*
 * Declares the integer enumerations used to pass drawing, unit, display and loading options, and
 * delegate types whose parameters mirror the event methods of _DAcadDocumentEvents and
 * _IQualenixHostAppEvents. Each enum member's explicit value is the number that crosses the
 * interop boundary, so renumbering a member changes what the other side receives. The delegates
 * are .NET-only types and declare each argument with interop attributes: IDispatch pointers,
 * integers, booleans and by-reference values.
 */
namespace TeighaX
{
    using System;
    using System.Runtime.InteropServices;
    
    
    
    public enum AcPreferenceSettings
    {
        
        acPreferenceClassic = 0,

        acPreferenceCustom = 1,
    }
    
    /// <summary>
    /// No member is 0; the members run 1 through 5. A default-initialised field of this type
    /// therefore holds a value that matches none of the named cases.
    /// </summary>
    public enum AcTextGenerationFlag
    {
        
        acLeftToRight = 1,
        
        acRightToLeft = 2,
        
        acTopToBottom = 3,
        
        acBottomToTop = 4,
        
        acByStyle = 5,
    }
    
    
    
    
    
    public enum acHatchPatternType
    {
        
        acHatchPatternTypeUserDefined = 0,
        
        acHatchPatternTypePreDefined = 1,
        
        acHatchPatternTypeCustomDefined = 2,
    }
    
    /// <summary>
    /// The non-default members are distinct single bits (1, 2, 4, 8), so two can be ORed without
    /// colliding. For example, acHatchLoopTypeExternal | acHatchLoopTypePolyline gives 3. The enum
    /// has no Flags attribute, so such a combination formats as the number 3.
    /// </summary>
    public enum AcHatchLoopTypes
    {
        
        acHatchLoopTypeDefault = 0,
        
        acHatchLoopTypeExternal = 1,
        
        acHatchLoopTypePolyline = 2,
        
        acHatchLoopTypeDerived = 4,
        
        acHatchLoopTypeTextbox = 8,
    }
    
    
    public enum AcPolyType
    {
        
        acSimplePoly = 0,
        
        acFitCurvePoly = 1,
        
        acQuadSplinePoly = 2,
        
        acCubicSplinePoly = 3,
    }
    
    public enum AcPoly3DType
    {
        
        acSimple3DPoly = 0,
        
        acQuadSpline3DPoly = 1,
        
        acCubicSpline3DPoly = 2,
    }
    
    public enum AcIncreaseSpace
    {
        
        acActiveViewport = 0,
        
        acAllViewports = 1,
    }
    
    
    
    /// <summary>
    ///Angular units.
    ///</summary>
    public enum AcAngularUnits
    {
        
        acDegrees = 0,
        
        acDegreeMinuteSeconds = 1,
        
        acGrads = 2,
        
        acRadians = 3,
    }
    
    /// <summary>
    ///Kinds of database units.
    ///</summary>
    public enum AcUnitsFormat
    {
        
        /// <summary>
        /// This is the only negative member, and the values then continue from 1. So 0 is not a
        /// named member, and a default-initialised field of this type matches none of them.
        /// </summary>
        acDefaultUnits = -1,
        
        acScientific = 1,
        
        acDecimal = 2,
        
        acEngineering = 3,
        
        acArchitectural = 4,
        
        acFractional = 5,
    }
    
    /// <summary>
    ///Kinds of points space.
    ///</summary>
    public enum AcPointSpace
    {
        
        acWorld = 0,
        
        acUCS = 1,
        
        acDisplayDCS = 2,
        
        acPaperSpaceDCS = 3,
        
        acOCS = 4,
    }
    
    public enum AcDemandLoadingFlags
    {
        
        acDemandLoadDisabled = 0,
        
        acDemandLoadEnabled = 1,
        
        acDemandLoadEnabledWithCopy = 2,
    }
    
    public enum AcPreview
    {
        
        acPartialPreview = 0,
        
        acFullPreview = 1,
    }
    
    /// <summary>
    ///Kinds of surface mashe types.
    ///</summary>
    public enum AcSurfaceMesh
    {
        
        /// <summary>
        /// The values are sparse (0, 5, 6, 8), so casting an integer such as 1 or 7 yields a value
        /// with no name. Compare against the members rather than testing numeric ranges.
        /// </summary>
        acSimpleMesh = 0,
        
        acQuadSurfaceMesh = 5,
        
        acCubicSurfaceMesh = 6,
        
        acBezierSurfaceMesh = 8,
    }
    
    public enum AcZoomScaledType
    {
        
        acZoomScaledAbsolute = 0,
        
        acZoomScaledRelative = 1,
        
        acZoomScaledRelativePSpace = 2,
    }
    
    public enum AcDemandLoadingMode
    {
        
        acDemanLoadDisable = 0,
        
        acDemandLoadOnObjectDetect = 1,
        
        acDemandLoadCmdInvoke = 2,
    }
    
    public enum AcFontTypes
    {
        
        acFontRegular = 0,
        
        acFontItalic = 1,
        
        acFontBold = 2,

        acFontBoldItalic = 3,
    }
    
    public enum AcProxyViewVisibility
    {
        
        acProxyNotShow = 0,
        
        acProxyShow = 1,
        
        acProxyBoundingBox = 2,
    }
    
    public enum AcKeyboardEntryMode
    {
        
        acKeyboardRunningObjSnap = 0,
        
        acKeyboardEntry = 1,
        
        acKeyboardEntryExceptScripts = 2,
    }
    
    
    
    /// <summary>
    /// ComVisible(false) keeps these delegate types out of type-library export. Each one
    /// corresponds to the same-named method of _DAcadDocumentEvents.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_EndLispEventHandler();
    
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_LispCancelledEventHandler();
    
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_SelectionChangedEventHandler();
    
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_ActivateEventHandler();
    
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_DeactivateEventHandler();
    
    /// <summary>
    /// The shortcut menu is an out parameter marshaled as an IDispatch pointer. C# requires every
    /// out parameter to be assigned, so a handler must set it before returning.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_BeginShortcutMenuDefaultEventHandler([MarshalAs(UnmanagedType.IDispatch)] out object ShortcutMenu);
    
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_BeginShortcutMenuEditEventHandler([MarshalAs(UnmanagedType.IDispatch)] out object ShortcutMenu, [MarshalAs(UnmanagedType.IDispatch)] out object SelectionSet);
    
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_BeginShortcutMenuGripEventHandler([MarshalAs(UnmanagedType.IDispatch)] out object ShortcutMenu);
    
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_BeginShortcutMenuOsnapEventHandler([MarshalAs(UnmanagedType.IDispatch)] out object ShortcutMenu);
    
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_EndShortcutMenuEventHandler([MarshalAs(UnmanagedType.IDispatch)] out object ShortcutMenu);
    
    /// <summary>
    /// The added object arrives as an IDispatch pointer wrapped in a runtime-callable object, not
    /// as a typed .NET class.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_ObjectAddedEventHandler([In()][MarshalAs(UnmanagedType.IDispatch)] object Object);
    
    /// <summary>
    /// Unlike the added and modified handlers, erasure passes only an integer identifier rather
    /// than the object itself.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_ObjectErasedEventHandler([In()] int ObjectID);
    
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_ObjectModifiedEventHandler([In()][MarshalAs(UnmanagedType.IDispatch)] object Object);

    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_WindowMovedOrResizedEventHandler([In()] int HWNDFrame, [In()] bool bMoved);

    /// <summary>
    /// ComAliasName records the type-library alias name for the AcWindowState parameter; the value
    /// itself marshals as the enum's integer.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_WindowChangedEventHandler([In()][ComAliasName("TeighaX.AcWindowState")] AcWindowState WindowState);
    
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_BeginCloseEventHandler();

    /// <summary>
    /// Cancel is marked In and Out and passed by reference, so the value the handler stores is
    /// copied back to the caller after the handler returns.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DAcadDocumentEvents_BeginDocCloseEventHandler([In()][Out()] ref bool Cancel);
    
    /// <summary>
    /// These three delegates match Step, Stop and SetLimit of _IQualenixHostAppEvents, with nMax
    /// passed as a 32-bit int.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IQualenixHostAppEvents_StepEventHandler();
    
    [ComVisible(false)]
    public delegate void _IQualenixHostAppEvents_StopEventHandler();
    
    [ComVisible(false)]
    public delegate void _IQualenixHostAppEvents_SetLimitEventHandler([In()] int nMax);
}
