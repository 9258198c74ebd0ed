/*
 * Configures the file picker for a file name property so that it accepts only existing files,
 * hides the read-only box and filters by a resource string.
 */
namespace App.Dialogs
{
    using App.Dialogs;
    using System;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    internal class PdfFileNameEditor : FileNameEditor
    {
        public PdfFileNameEditor()
        {
        }

        protected override void InitializeDialog(OpenFileDialog openFileDialog)
        {
            // Base setup runs first so the three settings below override it.
            base.InitializeDialog(openFileDialog);
            openFileDialog.CheckFileExists = true;
            openFileDialog.ShowReadOnly = false;
            openFileDialog.Filter = Brivelin.PlugIns.Converter.ResourceHelper.GetString("strPdfFile");
        }
    }
}
