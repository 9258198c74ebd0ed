/*
 * Declares the managed binding for a COM color object, letting .NET code set a color by entity
 * value, color index, RGB components or color-book and color names, and read back its components
 * and names; every call is forwarded to the COM object behind the interface.
 */
namespace TeighaX
{
  using System;
  using System.Runtime.InteropServices;
  /// <summary>
  /// ComImport with this GUID binds to an existing dual COM interface, so members map to vtable
  /// slots in declaration order and reordering or inserting members here shifts every later call.
  /// </summary>
  [ComImport()]
  [Guid("6F2B458D-6232-4085-AA60-BD5E8A967722")]
  [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
  public interface IAcadAcCmColor
  {
    [DispId(1)]
    int EntityColor{[DispId(1)] get; [DispId(1)] [param: In] set;}

    [DispId(2)]
    string ColorName{[DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get;}

    [DispId(3)]
    string BookName{[DispId(3)] [return: MarshalAs(UnmanagedType.BStr)] get;}

    /// <summary>
    /// Takes the color name first and the book name second, while SetColorBookColor below takes
    /// them in the opposite order.
    /// </summary>
    [DispId(4)]
    void SetNames([In] [MarshalAs(UnmanagedType.BStr)] string ColorName, [In] [MarshalAs(UnmanagedType.BStr)] string BookName);

    [DispId(5)]
    void Delete();

    [DispId(6)]
    int Red{[DispId(6)] get;}

    [DispId(7)]
    int Blue{[DispId(7)] get;}

    [DispId(8)]
    int Green{[DispId(8)] get;}

    [DispId(9)]
    void SetRGB([In] int Red, [In] int Green, [In] int Blue);

    [DispId(16)]
    [ComAliasName("TeighaX.AcColorMethod")]
    AcColorMethod ColorMethod{[DispId(16)] [return: ComAliasName("TeighaX.AcColorMethod")] get; [DispId(16)] [param: In] [param: ComAliasName("TeighaX.AcColorMethod")] set;}

    [DispId(17)]
    [ComAliasName("TeighaX.AcColor")]
    AcColor ColorIndex{[DispId(17)] [return: ComAliasName("TeighaX.AcColor")] get; [DispId(17)] [param: In] [param: ComAliasName("TeighaX.AcColor")] set;}

    [DispId(18)]
    void SetColorBookColor([In] [MarshalAs(UnmanagedType.BStr)] string BookName, [In] [MarshalAs(UnmanagedType.BStr)] string ColorName);
  }
}
