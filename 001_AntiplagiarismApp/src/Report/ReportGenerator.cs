using System.IO;


using MahApps.Metro.Controls;

using MahApps.Metro.Controls.Dialogs;

using PdfSharpCore.Drawing;

using PdfSharpCore.Pdf;

using AntiplagiarismApp.Utils;

using AntiplagiarismApp.Cultures;

namespace AntiplagiarismApp.Report
{
    /// <summary>
    /// Generates pdf antiplagiarism report.
    /// </summary>
    class ReportGenerator
    {
        /// <summary>
        /// Main application window associated with the app style.
        /// </summary>
        private MetroWindow window;

        /// <summary>
        /// Initializes members of the class.
        /// </summary>
        ///
        /// <param name="window">Main application window.</param>
        public ReportGenerator(MetroWindow window)
        {
            this.window = window;
        }

        /// <summary>
        /// Generates report.
        /// </summary>
        ///
        /// <param name="input">Report input.</param>
        /// <param name="path">Path to a result file.</param>
        public void Generate(ReportInput input, string path)
        {
            var document = new PdfDocument();
            var pdfPage = document.AddPage();
            var gfx = XGraphics.FromPdfPage(pdfPage);
            // The header is drawn on the first page before the content, which may add more pages
            // to the document.
            new ReportHeaderGenerator().AttachToPdf(pdfPage, gfx);
            new ReportContentGenerator(input).AttachToPdf(document, gfx);
            gfx.Dispose();
            // An old report at the path is removed first. If access is denied, only a warning is
            // logged and saving is still attempted.
            FileUtils.DeleteFileIfExists(path);
            SavePdf(document, path);
        }

        /// <summary>
        /// Saves pdf file on user's computer.
        /// </summary>
        ///
        /// <param name="pdf">Pdf file.</param>
        /// <param name="path">Path to a result file.</param>
        private void SavePdf(PdfDocument pdf, string path)
        {
            pdf.Close();
            try
            {
                pdf.Save(path);
            }
            catch (IOException e)
            {
                // The dialog task is not awaited, so Generate returns while the message is still
                // shown. Only IOException is handled here, and other errors reach the caller.
                DialogManager.ShowMessageAsync(
                    window,
                    Resources.FailedToSaveReportDialogTitle,
                    Resources.FailedToSaveReportDialogMessage);
                Logger.Error("Failed to save report as a pdf file", e);
            }
        }
    }
}
