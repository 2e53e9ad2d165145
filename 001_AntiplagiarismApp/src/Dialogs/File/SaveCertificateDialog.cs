/*
 * Builds the save dialog for certificate images, with the .bmp extension as default, a localized
 * default file name, and a filter limited to .bmp files.
 */
using AntiplagiarismApp.Cultures;
using Microsoft.Win32;

namespace AntiplagiarismApp.Dialogs.File
{
    class SaveCertificateDialog : AbstractSaveFileDialog
    {
        protected override SaveFileDialog CreateSaveFileDialog()
        {
            var saveFileDialog = new SaveFileDialog()
            {
                DefaultExt = ".bmp",
                FileName = Resources.Certificate,
                Filter = $"{Resources.BmpExtensionTitle} (*.bmp)|*.bmp"
            };
            return saveFileDialog;
        }
    }
}
