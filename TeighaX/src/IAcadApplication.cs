/*
 * Declares the managed binding for the COM application object, through which .NET code loads and
 * unloads modules, evaluates expressions, runs macros, zooms the view and reaches the open
 * documents. Each member is dispatched to the COM object by its DispId, strings cross as BSTRs and
 * untyped values cross as VARIANTs.
 */
namespace TeighaX
{
  using System;
  using System.Runtime.InteropServices;
  [ComImport()]
  [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
  [Guid("FDF9679C-B8F6-40B6-9F6B-207ADCF72BEE")]
  public interface IAcadApplication
  {
    /// <summary>
    /// The result arrives as a VARIANT, so the caller gets a plain object and must cast it to
    /// whatever it holds.
    /// </summary>
    [DispId(18)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object ListArx();

    [DispId(19)]
    void LoadArx([In] [MarshalAs(UnmanagedType.BStr)] string Name);

    /// <summary>
    /// Returned as IDispatch, so the caller gets an untyped object and casts it to the interface it
    /// expects.
    /// </summary>
    [DispId(20)]
    [return:  MarshalAs(UnmanagedType.IDispatch)]
    object GetInterfaceObject([In] [MarshalAs(UnmanagedType.BStr)] string ProgID);

    [DispId(23)]
    void UnloadArx([In] [MarshalAs(UnmanagedType.BStr)] string Name);

    [DispId(24)]
    void Update();

    [DispId(25)]
    void Quit();

    /// <summary>
    /// Hidden from type-library browsers; vParams is passed by reference, so the callee may replace
    /// its contents.
    /// </summary>
    [DispId(26)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    void Zoom([In] int Type, [In] [MarshalAs(UnmanagedType.Struct)] ref object vParams);

    [DispId(30)]
    void LoadDVB([In] [MarshalAs(UnmanagedType.BStr)] string Name);

    [DispId(31)]
    void UnloadDVB([In] [MarshalAs(UnmanagedType.BStr)] string Name);

    [DispId(33)]
    void Eval([In] [MarshalAs(UnmanagedType.BStr)] string Expression);

    [DispId(35)]
    void RunMacro([In] [MarshalAs(UnmanagedType.BStr)] string MacroPath);

    [DispId(36)]
    void ZoomExtents();

    [DispId(37)]
    void ZoomAll();

    /// <summary>
    /// Center is marshaled as a VARIANT, so the point is passed boxed in an object rather than as a
    /// typed structure.
    /// </summary>
    [DispId(38)]
    void ZoomCenter([In] [MarshalAs(UnmanagedType.Struct)] object Center, [In] double Magnify);

    [DispId(39)]
    void ZoomScaled([In] double scale, [In] [ComAliasName("TeighaX.AcZoomScaleType")] AcZoomScaleType ScaleType);

    /// <summary>
    /// Both corners are marshaled as VARIANTs, the same way as the center in ZoomCenter.
    /// </summary>
    [DispId(40)]
    void ZoomWindow([In] [MarshalAs(UnmanagedType.Struct)] object LowerLeft, [In] [MarshalAs(UnmanagedType.Struct)] object UpperRight);

    [DispId(41)]
    void ZoomPickWindow();

    [DispId(42)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GetAcadState();

    [DispId(43)]
    void ZoomPrevious();

    /// <summary>
    /// The open documents; Documents.Add and Documents.Open create new ones.
    /// </summary>
    [DispId(0x60020002)]
    IAcadDocuments Documents { [DispId(0x60020002)] [return: MarshalAs(UnmanagedType.Interface)] get; }
  }
}
