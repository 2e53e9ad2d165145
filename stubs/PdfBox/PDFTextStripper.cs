// Stand-in for PDFBox's org.apache.pdfbox.util.PDFTextStripper (the IKVM build of PDFBox is not
// served here). It hands the work on to PdfPig.
using System.Linq;
using org.apache.pdfbox.pdmodel;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace org.apache.pdfbox.util
{
    public class PDFTextStripper
    {
        /// <summary>
        /// The text of every page in order: words separated by spaces, lines by line breaks.
        /// </summary>
        public string getText(PDDocument document)
        {
            return string.Concat(document.Document.GetPages()
                .Select(page => ContentOrderTextExtractor.GetText(page) + "\n"));
        }
    }
}
