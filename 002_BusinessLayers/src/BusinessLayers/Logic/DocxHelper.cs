/*
 * Extracts plain text from a Word document, one line per paragraph.
 */
using BusinessLayers.Abstracts;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace BusinessLayers.Logic
{
    public class DocxHelper : IFileHelper
    {
        public string GetTextFromFile(string path)
        {
            var result = string.Empty;
            // Opened read-only, so a read-only file, or one open in another program, can be read.
            using (WordprocessingDocument wordDocument = WordprocessingDocument.Open(path, false))
            {
                // Only paragraphs directly under the body are read, so text inside tables is left
                // out; each paragraph's text is followed by a newline, giving "a\nb\n" for two
                // paragraphs.
                foreach (var item in wordDocument.MainDocumentPart.Document.Body.ChildElements)
                {
                    if(item is Paragraph)
                    {
                        result = $"{result}{item.InnerText}\n";
                    }
                }
            }
            return result;
        }
    }
}
