/*
 * Checks what the report, certificate and chart code produce. GenerateReport builds a PDF report
 * from the header and content generators in the per-test folder, then reads it back with PdfPig so
 * the tests can search each page's text. The certificate test compares the written bitmap with the
 * template pixel by pixel. The other tests use weighted link counts, worked by hand, to check
 * AntiplagiarismResultHelper, the sources chart, and line breaking in StringUtils.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using AntiplagiarismApp.Certificate;
using AntiplagiarismApp.Cultures;
using AntiplagiarismApp.Report;
using AntiplagiarismApp.Utils;
using AntiplagiarismApp.ViewModels;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.IO;
using MigraDocCore.DocumentObjectModel.Shapes.Charts;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;
using Xunit;

namespace AntiplagiarismApp.Tests
{
    public class ReportTests : TemporaryFolderTests
    {

        private static SentenceResultViewModel Sentence(string text, params string[] links)
        {
            return new SentenceResultViewModel { Text = text, MatchedLinksForText = links };
        }

        private static AntiplagiarismResult FinalResult()
        {
            return new AntiplagiarismResult { PlagiarismPercentage = 37.5, SentencesCount = 8, CharactersCount = 512 };
        }

        /// <summary>
        /// The pages' text of the report, put together as ReportGenerator.Generate does.
        /// </summary>
        private string[] GenerateReport(IList<SentenceResultViewModel> results)
        {
            // The details in FinalResult (37.5, 8 and 512) and this title, author and fingerprint
            // are the values the first test expects to find printed on page one.
            var input = new ReportInput("Thesis title", "Jan Kowalski", "9E107D9D372BB682", FinalResult(), results);
            var path = Path.Combine(Folder, "report.pdf");
            var document = new PdfDocument();
            var pdfPage = document.AddPage();
            // The header and the content draw through the same XGraphics on the first page. The
            // content generator is also given the document, so it can add pages; the two-page
            // report in the first test depends on this.
            var gfx = XGraphics.FromPdfPage(pdfPage);
            new ReportHeaderGenerator().AttachToPdf(pdfPage, gfx);
            new ReportContentGenerator(input).AttachToPdf(document, gfx);
            gfx.Dispose();
            document.Close();
            document.Save(path);

            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(path))
            {
                // Each array element is one page's text. The assertions look for each label
                // directly followed by its value in this extracted text.
                return pdf.GetPages().Select(page => ContentOrderTextExtractor.GetText(page)).ToArray();
            }
        }

        [Fact]
        public void ReportHoldsTheDetailsTheSentencesWithTheirLinksAndTheChart()
        {
            var pages = GenerateReport(new List<SentenceResultViewModel>
            {
                Sentence("First copied sentence.", "http://a.example/one", "http://b.example/two"),
                Sentence("Second copied sentence.", "http://b.example/two")
            });

            var first = pages[0];
            foreach (var expected in new[] { Resources.ReportTitle, Resources.ReportThesisTitle + "Thesis title", Resources.ReportAuthor + "Jan Kowalski",
                Resources.ReportSentencesCount + "8", Resources.ReportCharactersCount + "512", Resources.ReportPlagiarismScore + "37.5 %",
                Resources.ReportDocumentFingerprint + "9E107D9D372BB682",
                Resources.ReportTableDescription, "First copied sentence.", "Second copied sentence.", "http://a.example/one", "http://b.example/two" })
            {
                // Every detail, both sentences and both links must be on the first page.
                Assert.Contains(expected, first);
            }

            // The sources chart spills onto a second page. The first link appears there too, as a
            // chart category.
            Assert.Equal(2, pages.Length);
            Assert.Contains(Resources.ReportChartDescription, pages[1]);
            Assert.Contains("http://a.example/one", pages[1]);
        }

        [Fact]
        public void ReportWithoutResultsHoldsTheDetailsAlone()
        {
            // With no sentence results the report is a single page, and the table description is
            // left out.
            var page = Assert.Single(GenerateReport(new List<SentenceResultViewModel>()));

            Assert.Contains("Jan Kowalski", page);
            Assert.DoesNotContain(Resources.ReportTableDescription, page);
        }

        [Fact]
        public void CertificateIsTheTemplateWithTheTitleWrittenOnIt()
        {
            var path = Path.Combine(Folder, "certificate.bmp");

            new CertificateGenerator().Generate("Thesis title", "Jan Kowalski", "9E107D9D372BB682", FinalResult(), path);

            // A bitmap file starts with the bytes "BM".
            Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(path), 0, 2));
            using (var template = Resources.CertificateTemplateImage)
            using (var certificate = new Bitmap(path))
            {
                Assert.Equal(template.Size, certificate.Size);
                // The band from y 300 to 549 and x 0 to 1399 is where the title is expected.
                // GetPixel throws on points outside the image, so the template must be at least
                // 1400 by 550. Contains stops at the first pixel that differs.
                var titleArea = from y in Enumerable.Range(300, 250) from x in Enumerable.Range(0, 1400) select new { x, y };
                Assert.Contains(titleArea, point => certificate.GetPixel(point.x, point.y) != template.GetPixel(point.x, point.y));
            }
        }

        [Fact]
        public void LinksWeighByTheirRankAndSentencesKeepTheirWebsites()
        {
            var helper = new AntiplagiarismResultHelper(new List<SentenceResultViewModel>
            {
                Sentence("s1", "a", "b", "c", "d", "e", "f"),
                Sentence("s2", "f", "a"),
                Sentence("s1", "x")
            });

            // Every sighting of a link, the first too, adds its rank's weight.
            Assert.Equal(new Dictionary<string, int> { ["a"] = 9, ["f"] = 6, ["x"] = 5, ["b"] = 4, ["c"] = 3, ["d"] = 2, ["e"] = 1 },
                helper.GetLinksCountDictionary());
            // Assert.Equal on dictionaries ignores order, so this separately checks that the keys
            // come out heaviest first.
            Assert.Equal(new[] { "a", "f", "x" }, helper.GetLinksCountDictionary().Keys.Take(3));

            var websites = helper.GetMatchedWebsitesForSentencesDictionary();
            // The second "s1" adds no key. Its single link "x" is not merged in either: s1 keeps
            // only its first six websites, ranked 1 to 6.
            Assert.Equal(new[] { "s1", "s2" }, websites.Keys);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, websites["s1"].Select(website => website.RankInWebSearch));
            Assert.Equal(new[] { 5, 4, 3, 2, 1, 1 }, websites["s1"].Select(website => website.RankWeight));
        }

        [Fact]
        public void ChartGroupsTheLinksPastTheNinthIntoOther()
        {
            // Link i is at the top of i sentences, so it weighs 5 * i.
            var results = Enumerable.Range(1, 12)
                .SelectMany(i => Enumerable.Repeat(Sentence("s" + i, "link" + i), i)).ToList();
            var document = new Document();
            var section = document.AddSection();

            new PlagiarismSourcesChartGenerator(results).AttachChartToPdf(section);

            var series = ((Chart)section.Elements.LastObject).SeriesCollection[0].Elements;
            // The nine heaviest links, link12 to link4, are kept. link3, link2 and link1 (15 + 10
            // + 5) become Other at 30. Other is sorted among the rest by value and falls after
            // link6, which also weighs 30.
            Assert.Equal(new double[] { 60, 55, 50, 45, 40, 35, 30, 5 + 10 + 15, 25, 20 },
                series.Cast<MigraDocCore.DocumentObjectModel.Shapes.Charts.Point>().Select(point => point.Value));
            var names = new[] { "link12", "link11", "link10", "link9", "link8", "link7", "link6", Resources.ReportChartCategoryOther, "link5", "link4" };
            // The categories are checked through the DDL text, as a quoted, comma-separated list
            // in the same order as the values.
            Assert.Contains(string.Join(", ", names.Select(name => $"\"{name}\"")), DdlWriter.WriteToString(document));
        }

        [Fact]
        public void LongTextIsBrokenIntoLinesOfTheGivenLength()
        {
            var text = new string('a', 10) + new string('b', 10) + new string('c', 5);

            // 25 characters with a limit of 10 give lines of 10, 10 and 5, joined by
            // Environment.NewLine.
            Assert.Equal($"{new string('a', 10)}{Environment.NewLine}{new string('b', 10)}{Environment.NewLine}ccccc",
                StringUtils.AddBreakLinesToStringIfTooLong(text, 10));
            // When the text already fits, the same string instance comes back, not a copy.
            Assert.Same(text, StringUtils.AddBreakLinesToStringIfTooLong(text, 25));
        }
    }
}
