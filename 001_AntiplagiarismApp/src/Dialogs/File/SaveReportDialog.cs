/*
 * Builds the save dialog for reports, with the .pdf extension as default, a localized default file
 * name, and a filter limited to .pdf files.
 */
using AntiplagiarismApp.Cultures;
using Microsoft.Win32;

namespace AntiplagiarismApp.Dialogs.File
{
    class SaveReportDialog : AbstractSaveFileDialog
    {
        protected override SaveFileDialog CreateSaveFileDialog()
        {
            var saveFileDialog = new SaveFileDialog()
            {
                DefaultExt = ".pdf",
                FileName = Resources.Report,
                Filter = $"{Resources.PdfExtensionTitle} (*.pdf)|*.pdf"
            };
            return saveFileDialog;
        }
    }
}
