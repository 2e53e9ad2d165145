using System;

using System.IO;


using System.Windows;

using System.Windows.Controls;

using MahApps.Metro.Controls;

using MahApps.Metro.Controls.Dialogs;

using PdfSharpCore.Drawing;

using PdfSharpCore.Pdf;

namespace AntiplagiarismApp.Utils
{
    /// <summary>
    /// Collection of utility functions related to file manipulation.
    /// </summary>
    class PdfUtils
    {
        /// <summary>
        /// Opens pdf document.
        /// </summary>
        ///
        /// <param name="path">File path.</param>
        public static void OpenPdfDocument(string path)
        {
            try
            {
                // A document path opens in the program registered for its file type.
                System.Diagnostics.Process.Start(path);
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so the caller gets no signal that the
                // viewer did not open.
                Logger.Error("Failed to open pdf document", e);
            }
        }
    }
}
