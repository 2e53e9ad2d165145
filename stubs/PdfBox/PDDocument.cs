// Stand-in for PDFBox's org.apache.pdfbox.pdmodel.PDDocument (the IKVM build of PDFBox is not
// served here). It hands the work on to PdfPig.
using System.IO;
using UglyToad.PdfPig;

namespace org.apache.pdfbox.pdmodel
{
    public class PDDocument
    {
        internal PdfDocument Document { get; }

        private PDDocument(PdfDocument document)
        {
            Document = document;
        }

        /// <summary>
        /// Reads the whole file first, so the file is not held open by the returned document.
        /// </summary>
        public static PDDocument load(string path)
        {
            return new PDDocument(PdfDocument.Open(File.ReadAllBytes(path)));
        }

        public void close()
        {
            Document.Dispose();
        }
    }
}
