using BusinessLayers.Abstracts;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace BusinessLayers.Logic
{
    public class DocxHelper : IFileHelper
    {
        /// <summary>
        /// Returns the text of top-level body paragraphs only, each followed by a newline; tables
        /// and nested content are skipped.
        /// </summary>
        public string GetTextFromFile(string path)
        {
            var result = string.Empty;
            // Opened writable although only read, so a read-only or locked file fails to open.
            using (WordprocessingDocument wordDocument = WordprocessingDocument.Open(path, true))
            {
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
