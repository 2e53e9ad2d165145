/*
 * Builds the report's document-details block as one left-aligned paragraph, added to the section
 * the caller passes. It lists author, title, sentence count, character count, plagiarism score and
 * fingerprint, each as a bold localized label followed by its value and a line break.
 * ReportContentGenerator adds this paragraph before the table and chart.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.Rendering;
using Cultures = AntiplagiarismApp.Cultures;

namespace AntiplagiarismApp.Report {
    /// <summary>
    /// Clasa care genereaza campul cu informatii despre document.
    /// </summary>
    class ThesisDetailsParagraphGenerator {
        private ReportInput input;

        /// <summary>
        /// Constructorul pentru initializarea campurilor.
        /// </summary>
        /// <param name="input"> Datele de intrare.</param>
        public ThesisDetailsParagraphGenerator(ReportInput input) {
            this.input = input;
        }

        /// <summary>
        /// Atasarea paragrafului la pagina din document.
        /// </summary>
        /// <param name="section"> Sectiunea paginii.</param>
        public void AttachParagraphToPdf(Section section) {
            Paragraph paragraph = section.AddParagraph();

            // Leaves 5 cm of empty space above the details block.
            paragraph.Format.SpaceBefore = "5cm";
            paragraph.Format.LineSpacing = "8mm";
            // The Exactly rule fixes every line at 8 mm whatever the font size, so the block's
            // height is predictable.
            paragraph.Format.LineSpacingRule = LineSpacingRule.Exactly;
            paragraph.Format.Alignment = ParagraphAlignment.Left;
            paragraph.Format.Font.Name = "Arial";
            paragraph.Format.Font.Size = 12;
            paragraph.Format.Font.Color = Colors.Black;

            // The value is appended right after the label with no separator, so any space or colon
            // must already be in the resource string.
            paragraph.AddFormattedText(Cultures.Resources.ReportAuthor, TextFormat.Bold);
            paragraph.AddText(input.Author);
            paragraph.AddLineBreak();

            paragraph.AddFormattedText(Cultures.Resources.ReportThesisTitle, TextFormat.Bold);
            paragraph.AddText(input.Title);
            paragraph.AddLineBreak();

            paragraph.AddFormattedText(Cultures.Resources.ReportSentencesCount, TextFormat.Bold);
            paragraph.AddText(input.FinalResult.SentencesCount.ToString());
            paragraph.AddLineBreak();

            paragraph.AddFormattedText(Cultures.Resources.ReportCharactersCount, TextFormat.Bold);
            paragraph.AddText(input.FinalResult.CharactersCount.ToString());
            paragraph.AddLineBreak();

            paragraph.AddFormattedText(Cultures.Resources.ReportPlagiarismScore, TextFormat.Bold);
            // A null percentage prints "0 %"; without this check, the nullable's ToString would
            // give an empty string and leave a bare " %".
            string plagiarismPercentage = input.FinalResult.PlagiarismPercentage.HasValue ? input.FinalResult.PlagiarismPercentage.ToString() : "0";
            paragraph.AddText($"{plagiarismPercentage} %");
            paragraph.AddLineBreak();

            paragraph.AddFormattedText(Cultures.Resources.ReportDocumentFingerprint, TextFormat.Bold);
            paragraph.AddText(input.Fingerprint);
            paragraph.AddLineBreak();
            // The two extra breaks add blank lines between the fingerprint and the next content in
            // the section.
            paragraph.AddLineBreak();
            paragraph.AddLineBreak();
        }
    }
}
