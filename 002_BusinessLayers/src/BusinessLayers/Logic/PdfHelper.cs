/*
 * Extracts the text of every page of a PDF with PDFBox's text stripper.
 */
using BusinessLayers.Abstracts;
using org.apache.pdfbox.pdmodel;
using org.apache.pdfbox.util;

namespace BusinessLayers.Logic
{
    public class PdfHelper : IFileHelper
    {
        public string GetTextFromFile(string path)
        {
            PDDocument doc = PDDocument.load(path);
            try
            {
                var stripper = new PDFTextStripper();
                return stripper.getText(doc);
            }
            finally
            {
                // Runs in finally, so the document is closed even when text extraction throws.
                doc.close();
            }
        }
    }
}
