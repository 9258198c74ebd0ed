/*
 * Lists the drawing file formats an export can target, each pairing a release with dxf, dwg or
 * template output; BatchExportData.GetFileNameForExport maps every member to a file extension.
 */
namespace Brivelin.PlugIns.DxfExport {

    public enum AcadFileType {
        AcR09_dxf = -5,
        AcR10_dxf = -4,
        AcR12_dwg = -3,
        AcUnknown = -1,
        AcR12_dxf = 1,
        AcR13_dwg = 4,
        AcR13_dxf = 5,
        AcR14_dwg = 8,
        AcR14_dxf = 9,
        Ac2000_dwg = 12,
        Ac2000_dxf = 13,
        Ac2000_Template = 14,
        Ac2004_dwg = 24,
        Ac2004_dxf = 25,
        Ac2004_Template = 26,
        Ac2007_dwg = 36,
        Ac2007_dxf = 37,
        Ac2007_Template = 38,
        Ac2010_dwg = 48,
        Ac2010_dxf = 49,
        Ac2010_Template = 50,
        Ac2013_dwg = 60,
        Ac2013_dxf = 61,
        Ac2013_Template = 62
    }
}
