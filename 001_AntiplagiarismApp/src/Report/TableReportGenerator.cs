using System.Collections.Generic;
using System.Linq;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.Rendering;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;

using AntiplagiarismApp.Utils;

namespace AntiplagiarismApp.Report {

    /// <summary>
    /// Clasa ce genereaza continutul tabelului din raport.
    /// </summary>
    class TableReportGenerator {
        /// <summary>
        /// This is the length passed to StringUtils.AddBreakLinesToStringIfTooLong for link text in
        /// the source column.
        /// </summary>
        private const int MAX_STRING_LENGTH_IN_TABLE = 45;

        // culorile tabelului
        private static readonly Color TableBorder = new Color(81, 125, 192);
        private static readonly Color TableBlue = new Color(235, 240, 249);
        private static readonly Color TableGray = new Color(242, 242, 242);
        private static readonly Color TablePink = new Color(234, 153, 153);
        // ===============================================================

        private ReportInput input;

        /// <summary>
        /// Constructorul pentru initializarea campurilor.
        /// </summary>
        /// <param name="input"> Datele de intrare.</param>
        public TableReportGenerator(ReportInput input) {
            this.input = input;
        }

        /// <summary>
        /// Se ataseaza tabelul la pagina din document.
        /// </summary>
        /// <param name="section"> Sectiunea paginii.</param>
        public void AttachTableToPdf(Section section) {
            var table = CreateTable(section);
            FillTableWithData(table);
        }

        /// <summary>
        /// Construieste tabelul plus formatarile sale.
        /// </summary>
        /// <param name="section"> Sectiunea paginii.</param>
        /// <returns> Tabelul.</returns>
        private Table CreateTable(Section section) {
            var table = section.AddTable();

            table.Borders.Color = TableBorder;
            table.Borders.Width = 0.25;
            table.Borders.Left.Width = 0.5;
            table.Borders.Right.Width = 0.5;
            table.Rows.LeftIndent = 0;

            // The widths add up to 1 + 10.5 + 3 + 2.5 = 17cm. Every Cells[0..3] index below
            // depends on this column order.
            var column = table.AddColumn("1cm");
            column.Format.Alignment = ParagraphAlignment.Center;

            column = table.AddColumn("10.5cm");
            column.Format.Alignment = ParagraphAlignment.Right;

            column = table.AddColumn("3cm");
            column.Format.Alignment = ParagraphAlignment.Right;

            column = table.AddColumn("2.5cm");
            column.Format.Alignment = ParagraphAlignment.Right;

            // Header pentru primele doua coloane
            Row firstRow = table.AddRow();
            // Heading rows are repeated at the top of each page when the table breaks across
            // pages.
            firstRow.HeadingFormat = true;
            firstRow.Format.Alignment = ParagraphAlignment.Center;
            firstRow.Format.Font.Bold = true;
            firstRow.Shading.Color = TableBlue;
            firstRow.Cells[0].AddParagraph(Cultures.Resources.ReportTableColumnNumber);
            firstRow.Cells[0].Format.Font.Bold = false;
            firstRow.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            firstRow.Cells[0].VerticalAlignment = VerticalAlignment.Bottom;
            // The number cell spans both header rows, so Cells[0] of the second row is left empty.
            firstRow.Cells[0].MergeDown = 1;
            firstRow.Cells[1].AddParagraph(Cultures.Resources.ReportTableColumnPlagiarizedText);
            firstRow.Cells[1].Format.Alignment = ParagraphAlignment.Left;
            // The text header spans columns 1 to 3. Below it, the second row splits into source,
            // rank and weight.
            firstRow.Cells[1].MergeRight = 2;

            // Header pentru urmatoarele coloane
            Row secondRow = table.AddRow();
            secondRow.HeadingFormat = true;
            secondRow.Format.Alignment = ParagraphAlignment.Center;
            secondRow.Format.Font.Bold = true;
            secondRow.Shading.Color = TableBlue;
            secondRow.Cells[1].AddParagraph(Cultures.Resources.ReportTableColumnSource);
            secondRow.Cells[1].Format.Alignment = ParagraphAlignment.Left;
            secondRow.Cells[2].AddParagraph(Cultures.Resources.ReportTableColumnWebsiteRank);
            secondRow.Cells[2].Format.Alignment = ParagraphAlignment.Left;
            secondRow.Cells[3].AddParagraph(Cultures.Resources.ReportTableColumnWebsiteWeight);
            secondRow.Cells[3].Format.Alignment = ParagraphAlignment.Left;

            // This boxes columns 0 to 3 of the two header rows.
            table.SetEdge(0, 0, 4, 2, Edge.Box, BorderStyle.Single, 0.75);

            return table;
        }

        /// <summary>
        /// Se completeaza tabelul cu informatii.
        /// </summary>
        /// <param name="table"> Tabelul.</param>
        private void FillTableWithData(Table table) {
            AntiplagiarismResultHelper resultHelper = new AntiplagiarismResultHelper(input.Results);
            var matchedWebsitesForSentencesList = resultHelper.GetMatchedWebsitesForSentencesDictionary();

            // rowId numbers the sentences from 1. It does not count table rows, since each
            // sentence also takes one row per website.
            int rowId = 1;
            foreach(var matchedWebsitesForSentence in matchedWebsitesForSentencesList) {
                string sentence = matchedWebsitesForSentence.Key;
                var websites = matchedWebsitesForSentence.Value;

                AddRowToTable(table, rowId, sentence, websites);

                rowId++;
            }
        }

        /// <summary>
        /// Se adauga un rand cu informatiile corespunzatoare: numarul de identificare,
        /// propozitia plagiata, si surse catre site-uri.
        /// </summary>
        /// <param name="table"> Tabelul ce se completeaza.</param>
        /// <param name="rowId"> Id-ul din stanga.</param>
        /// <param name="sentence"> Propozitia plagiata.</param>
        /// <param name="websites"> Lista site-urilor la care s-a facut match.</param>
        private void AddRowToTable(Table table, int rowId, string sentence, List<Website> websites) {
            Row row = table.AddRow();
            row.TopPadding = 1.5;
            row.Cells[0].Shading.Color = TableGray;
            row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
            // The number cell spans the sentence row plus one row per website. With no websites,
            // MergeDown is 0 and it covers only the sentence row.
            row.Cells[0].MergeDown = websites.Count;
            row.Cells[1].Format.Alignment = ParagraphAlignment.Left;
            // The sentence spans the source, rank and weight columns, so each website row below
            // can keep its own three cells.
            row.Cells[1].MergeRight = 2;

            row.Cells[0].AddParagraph(rowId.ToString());

            Paragraph paragraph = row.Cells[1].AddParagraph();
            row.Cells[1].Shading.Color = TablePink;

            paragraph.AddText(sentence);

            // se creeaza rand nou pentru fiecare site
            // de aceea in locul unde s-a facut MergeDown le lasam goale
            foreach(Website website in websites) {
                Row siteRow = table.AddRow();

                // The hyperlink target is the full link. Only the displayed text gets line breaks.
                siteRow.Cells[1].AddParagraph()
                         .AddHyperlink(website.Link, HyperlinkType.Web)
                         .AddFormattedText(StringUtils.AddBreakLinesToStringIfTooLong(website.Link, MAX_STRING_LENGTH_IN_TABLE));

                siteRow.Cells[2].AddParagraph(website.RankInWebSearch.ToString());
                siteRow.Cells[3].AddParagraph(website.RankWeight.ToString());
            }

            // se termina tabelul, si se face sa se deseneze cu linii de chenar
            table.SetEdge(0, table.Rows.Count - websites.Count - 1, 4, websites.Count + 1, Edge.Box, BorderStyle.Single, 0.75);
        }
    }
}
