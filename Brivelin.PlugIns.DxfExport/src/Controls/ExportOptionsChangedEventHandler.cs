/*
 * Declares a handler signature taking a sender and ExportOptionsChangedEventArgs.
 */
namespace Brivelin.PlugIns.DxfExport.Controls {
    public delegate void ExportOptionsChangedEventHandler(object sender, ExportOptionsChangedEventArgs e);

}
