/*
 * Writes real TXT, DOCX and PDF files into the temporary folder and reads them back through
 * LoadText. LoadText follows the program's own path: ExtensionHelper names the extension, picks a
 * file helper for it, and that helper returns the text. Results are compared character for
 * character, including the line break after each paragraph or page. For the TXT file, the MD5
 * signature of the text read back is checked as well.
 */
using System.IO;
using System.Text;
using BusinessLayers.Helpers;
using BusinessLayers.Logic;
using BusinessLayers.Models;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using Xunit;

namespace AntiplagiarismApp.Tests
{
    /// <summary>
    /// Loading a file as the program does: ExtensionHelper picks the helper by the file's
    /// extension, and a text file is read with the encoding chosen for it.
    /// </summary>
    public class TextExtractionTests : TemporaryFolderTests
    {

        /// <summary>
        /// The encoding is set only on the FileModel. It stays null in the DOCX and PDF tests,
        /// which pass none.
        /// </summary>
        internal static string LoadText(string path, Encoding encoding = null)
        {
            var extensionHelper = new ExtensionHelper();
            var file = new FileModel { Path = path, Extension = extensionHelper.GetExtension(path), Encoding = encoding };
            return extensionHelper.GetFileHelper(file).GetTextFromFile(path);
        }

        [Fact]
        public void TextFileIsReadWithItsEncoding()
        {
            // The extension is upper case, and the file must still reach the text helper.
            var path = Path.Combine(Folder, "text.TXT");
            // UTF-16 little-endian with no byte order mark, so nothing in the file reveals its
            // encoding and the reader must use the encoding passed in.
            File.WriteAllText(path, "Zażółć gęślą jaźń.", new UnicodeEncoding(false, false));

            Assert.Equal("Zażółć gęślą jaźń.", LoadText(path, Encoding.Unicode));
        }

        [Fact]
        public void CertificateSignatureIsTheMd5OfTheLoadedText()
        {
            var path = Path.Combine(Folder, "text.txt");
            // Encoding.UTF32 writes a byte order mark before the text, and both readings below
            // must still yield the same string.
            File.WriteAllText(path, "The quick brown fox jumps over the lazy dog", Encoding.UTF32);

            // As CheckingCertificateDialog reads the file, and as loading it into a tab signs it.
            var signature = new Hash().CalculateMD5Hash(new TxtHelper(Encoding.UTF32).GetTextFromFile(path));

            Assert.Equal(new Hash().CalculateMD5Hash(LoadText(path, Encoding.UTF32)), signature);
            // The digest is expected as 32 upper-case hex digits.
            Assert.Equal("9E107D9D372BB6826BD81D3542A419D6", signature);
        }

        [Fact]
        public void DocxGivesBodyParagraphsInOrderWithoutTables()
        {
            var path = Path.Combine(Folder, "text.docx");
            using (var document = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                // The paragraph inside the table is the one to skip. The second paragraph is split
                // into two Text elements, which must be joined as stored, keeping the trailing
                // space of the first.
                document.AddMainDocumentPart().Document = new Document(new Body(
                    new Paragraph(new Run(new Text("First paragraph."))),
                    new Table(new TableRow(new TableCell(new Paragraph(new Run(new Text("In a table.")))))),
                    new Paragraph(new Run(new Text("Second "), new Text("paragraph.") { Space = SpaceProcessingModeValues.Preserve }))));
            }

            // Each kept paragraph ends with a single \n, including the last one.
            Assert.Equal("First paragraph.\nSecond paragraph.\n", LoadText(path));

            // Also while another program holds it open for reading.
            using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // This handle shares only reading, so the load succeeds only if it asks for no
                // write access.
                Assert.Equal("First paragraph.\nSecond paragraph.\n", LoadText(path));
            }
        }

        [Fact]
        public void PdfGivesTheTextOfEveryPageInOrder()
        {
            var path = Path.Combine(Folder, "text.pdf");
            var document = new PdfDocument();
            foreach (var line in new[] { "First page text", "Second page text" })
            {
                // Each line goes on its own new page, at the same position.
                using (var graphics = XGraphics.FromPdfPage(document.AddPage()))
                {
                    graphics.DrawString(line, new XFont("Verdana", 12), XBrushes.Black, 50, 100);
                }
            }
            document.Save(path);

            // Pages come back in order, and each page's text is followed by \n.
            Assert.Equal("First page text\nSecond page text\n", LoadText(path));
        }
    }
}
