/*
 * Gives client code one type per COM object of the drawing library: the application, documents,
 * selection sets, preferences, utilities, and several import and export objects. Three of them,
 * application, document and host app, also inherit an event interface, so code holding one can
 * attach handlers directly without casting to a second type.
 */
namespace TeighaX
{
    using System.Runtime.InteropServices;

    // Coclass interfaces: each names the coclass that `new` on the interface creates, and adds
    // nothing to its default interface and event interface. Each carries the GUID of its default
    // interface.

    [ComImport, Guid("FDF9679C-B8F6-40B6-9F6B-207ADCF72BEE"), CoClass(typeof(AcadApplicationClass))]
    public interface AcadApplication : IAcadApplication, _DAcadApplicationEvents_Event
    {
    }

    /// <summary>
    /// A document reached through this type offers both its members and its events, so adding a
    /// handler goes through the document event interface.
    /// </summary>
    [ComImport, Guid("336BA90E-FCE6-4F94-80C5-9CDA9F7BD44C"), CoClass(typeof(AcadDocumentClass))]
    public interface AcadDocument : IAcadDocument, _DAcadDocumentEvents_Event
    {
    }

    /// <summary>
    /// No event interface is inherited here, so a selection set exposes no events through this
    /// type.
    /// </summary>
    [ComImport, Guid("8E847445-AF8D-40D9-BBE3-0F2ECD68556A"), CoClass(typeof(AcadSelectionSetClass))]
    public interface AcadSelectionSet : IAcadSelectionSet
    {
    }

    [ComImport, Guid("1657CB2F-011E-44CA-A4FE-E40A392FFA8D"), CoClass(typeof(AcadPreferencesClass))]
    public interface AcadPreferences : IAcadPreferences
    {
    }

    [ComImport, Guid("90200AAE-E3B4-47EC-AB28-7304E13C5FC5"), CoClass(typeof(AcadUtilityClass))]
    public interface AcadUtility : IAcadUtility
    {
    }

    /// <summary>
    /// Builds on the third host-app interface rather than an earlier one, and adds the host-app
    /// events.
    /// </summary>
    [ComImport, Guid("4AAACF85-C7AA-4B06-B822-615E5846D13D"), CoClass(typeof(QualenixHostAppClass))]
    public interface QualenixHostApp : IQualenixHostApp3, _IQualenixHostAppEvents_Event
    {
    }

    [ComImport, Guid("50D44FBC-DFD2-45CC-A197-73200F514017"), CoClass(typeof(QualenixBagFilerClass))]
    public interface QualenixBagFiler : IQualenixBagFiler
    {
    }

    [ComImport, Guid("694F5318-F44B-4DB6-A0E7-CB50436EE1F1"), CoClass(typeof(QualenixBmpOutClass))]
    public interface QualenixBmpOut : IQualenixBmpOut
    {
    }

    [ComImport, Guid("79320A7E-1524-4DCC-A776-E80DEF7E34ED"), CoClass(typeof(QualenixDwf3dExportClass))]
    public interface QualenixDwf3dExport : IQualenixDwf3dExport
    {
    }

    /// <summary>
    /// Inherits the second importer interface, so its members are what this type exposes.
    /// </summary>
    [ComImport, Guid("6AB927BF-B8C0-428E-869E-42F29E0A5EA0"), CoClass(typeof(QualenixDwfImporterClass))]
    public interface QualenixDwfImporter : IQualenixDwfImporter2
    {
    }

    [ComImport, Guid("825C0DE1-1334-4C71-BBE0-F6A4FCD0791E"), CoClass(typeof(QualenixDwfTemplateClass))]
    public interface QualenixDwfTemplate : IQualenixDwfTemplate2
    {
    }

    [ComImport, Guid("10710C85-A31F-40AA-9B45-1E2251E36E05"), CoClass(typeof(QualenixPdfExportClass))]
    public interface QualenixPdfExport : IQualenixPdfExport2
    {
    }

    [ComImport, Guid("80021C4E-7A7F-47CD-8B44-783B3D76FD69"), CoClass(typeof(QualenixSvgExporterClass))]
    public interface QualenixSvgExporter : IQualenixSvgExporter
    {
    }
}
