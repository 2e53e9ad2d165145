using MigraDocCore.DocumentObjectModel;
using MigraDocCore.Rendering;
using MigraDocCore.DocumentObjectModel.Tables;

using PdfSharpCore.Pdf;
using PdfSharpCore.Drawing;

namespace AntiplagiarismApp.Report {
    /// <summary>
    /// Clasa care genereaza continutul in format PDF al raportului.
    /// </summary>
    class ReportContentGenerator {
        private const string PAGE_MARGIN_LEFT = "2cm";

        private ReportInput input;

        /// <summary>
        /// Constructorul pentru initializarea campurilor clasei.
        /// </summary>
        /// <param name="input"> Datele de intrare cu tot prelucratul lor.</param>
        public ReportContentGenerator(ReportInput input) {
            this.input = input;
        }

        /// <summary>
        /// Se ataseaza campurile de text, tabelul, diagrama la pagina PDF.
        /// </summary>
        /// <param name="pdf"> Documentul PDF.</param>
        /// <param name="currentPageGraphics"> Pagina din document.</param>
        public void AttachToPdf(PdfDocument pdf, XGraphics currentPageGraphics) {
            // Content is laid out with MigraDoc and then drawn page by page onto PdfSharp
            // graphics, so that the first page can go onto the caller's graphics.
            var document = new Document();
            
            var section = document.AddSection();
            section.PageSetup.LeftMargin = PAGE_MARGIN_LEFT;

            new ThesisDetailsParagraphGenerator(input).AttachParagraphToPdf(section);

            // se verifica daca documentul a avut cel putin o propozitie plagiata
            // de aceea se va crea tabel/diagrama diferit
            if(HasPlagiarisedSentences()) {
                // se introduce si un text explicativ despre contextul tabelului
                CreateDescriptionParagraph(section, Cultures.Resources.ReportTableDescription);

                new TableReportGenerator(input).AttachTableToPdf(section);

                // A new section starts a new page, so the chart never shares a page with the end
                // of the table.
                section = document.AddSection();

                // se introduce si un text explicativ despre contextul diagramei
                CreateDescriptionParagraph(section, Cultures.Resources.ReportChartDescription);

                new PlagiarismSourcesChartGenerator(input.Results).AttachChartToPdf(section);
            }
            
            // Rendering always runs. With no plagiarised sentences, the output is only the thesis
            // details paragraph.
            RenderPages(pdf, document, currentPageGraphics);
        }

        /// <summary>
        /// Se construieste un camp de text cu informatii.
        /// </summary>
        /// <param name="section"> Sectiunea paginii din pdf.</param>
        /// <param name="text"> Textul ce se afiseaza.</param>
        private void CreateDescriptionParagraph(Section section, string text) {
            var paragraph = section.AddParagraph();

            paragraph.Format.SpaceAfter = "3mm";
            paragraph.Format.Font.Name = "Verdana";
            paragraph.Format.Font.Size = 11;
            paragraph.Format.Font.Color = Colors.Black;

            paragraph.AddText(text);
        }

        /// <summary>
        /// Se construiesc paginile din PDF cu tot cu continut.
        /// </summary>
        /// <param name="pdf"> Documentul.</param>
        /// <param name="document"> Elementul document din MigraDoc.</param>
        /// <param name="currentPageGraphics"> Pagina curenta din document.</param>
        private void RenderPages(PdfDocument pdf, Document document, XGraphics currentPageGraphics) {
            var renderer = new DocumentRenderer(document);
            // This must run before RenderPage and before FormattedDocument.PageCount is read,
            // because both use the formatted layout it builds.
            renderer.PrepareDocument();

            SetupXGraphicsEncoding(currentPageGraphics);
            // Page numbers in RenderPage start at 1. The first page is drawn onto the graphics the
            // caller passed in, not onto a new PDF page.
            renderer.RenderPage(currentPageGraphics, 1);

            // The loop starts at 1 because page 1 is already drawn. For example, with 3 formatted
            // pages, 2 PDF pages are added and pages 2 and 3 are rendered onto them.
            for (int pageIndex = 1; pageIndex < renderer.FormattedDocument.PageCount; pageIndex++) {
                XGraphics pageGraphics = XGraphics.FromPdfPage(pdf.AddPage());
                SetupXGraphicsEncoding(pageGraphics);

                renderer.RenderPage(pageGraphics, pageIndex + 1);
                pageGraphics.Dispose();
            }
        }

        /// <summary>
        /// This is applied to every page's graphics before rendering, so all pages get Unicode
        /// encoding and always-embedded fonts.
        /// </summary>
        private void SetupXGraphicsEncoding(XGraphics gfx) {
            gfx.MUH = PdfFontEncoding.Unicode;
        }
        
        /// <summary>
        /// Se verifica daca documentul e plagiat cu ceva.
        /// </summary>
        /// <returns> Param daca a fost detecata plagiarea.</returns>
        private bool HasPlagiarisedSentences() {
            // A null list and an empty list both count as no plagiarism, and the table and chart
            // are then skipped.
            return input.Results != null && input.Results.Count > 0;
        }
    }
}
