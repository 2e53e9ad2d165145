/*
 * Draws the top band of a PDF report page: a filled rectangle 180 points high across the full page
 * width, a row of 180-by-180 pattern tiles over it, the report title in bold white and the
 * generation date in smaller white text near the bottom of the band. It only draws onto the
 * XGraphics it is given, so the caller owns the page, the graphics and the order of any other
 * drawing.
 */
namespace AntiplagiarismApp.Report
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using Cultures;
    using PdfSharpCore.Drawing;
    using PdfSharpCore.Pdf;

    /// <summary>
    /// Klasa generuje nagłówek raportu w formacie PDF.
    /// </summary>
    internal class ReportHeaderGenerator
    {
        #region CONSTANTS

        private const int PATTERN_IMAGE_WIDTH = 180;
        private const int PATTERN_IMAGE_HEIGHT = 180;

        /// <summary>
        /// The slash is the custom-format date separator, so .NET prints the current culture's
        /// separator in its place.
        /// </summary>
        private const string DATE_TIME_FORMAT = "dd/MM/yyyy";

        private const int REPORT_TITLE_MARGIN_LEFT = 40;
        private const int DATE_OF_GENERATION_POS_X = 365;

        private static readonly XColor HEADER_BACKGROUND_COLOR = XColor.FromArgb(40, 165, 168);

        #endregion CONSTANTS

        #region PUBLIC METHODS

        /// <summary>
        /// Dołącza nagłówek do szablonu w formacie PDF.
        /// </summary>
        /// <param name="pdfPage">Szablon PDF.</param>
        /// <param name="graph">Narzędzie do renderowania plików PDF.</param>
        public void AttachToPdf(PdfPage pdfPage, XGraphics graph)
        {
            XPdfFontOptions pdfFontOptions = new XPdfFontOptions(PdfFontEncoding.Unicode);
            XFont font = new XFont("Verdana", 18.0, XFontStyle.Bold, pdfFontOptions);

            // Rysuj prostokąt o kolorze tła
            graph.DrawRectangle(
                new XSolidBrush(HEADER_BACKGROUND_COLOR),
                new XRect(0, 0, (int)pdfPage.Width.Point, PATTERN_IMAGE_HEIGHT));

            // Rysuj obraz na całej szerokości
            var patternImageStream = new MemoryStream();
            Resources.PatternImage.Save(patternImageStream, ImageFormat.Png);
            // The resource image is encoded once as PNG, and the factory returns a fresh stream
            // over those bytes each time PdfSharpCore asks for one.
            var patternImage = XImage.FromStream(() => new MemoryStream(patternImageStream.ToArray()));
            int posX = 0;
            // The division is done in doubles, so a partial tile is still drawn: for a page 595
            // points wide, 595 / 180 is about 3.3, and the loop draws four tiles ending at 720,
            // past the page edge.
            for (int i = 0; i < pdfPage.Width.Point / PATTERN_IMAGE_WIDTH; i++)
            {
                graph.DrawImage(patternImage, posX, 0, PATTERN_IMAGE_WIDTH, PATTERN_IMAGE_HEIGHT);

                // Przesuń po całej szerokości strony
                posX += PATTERN_IMAGE_WIDTH;
            }

            // Dodaj tytuł raportu
            graph.DrawString(
                Resources.ReportTitle,
                font,
                XBrushes.White,
                new XRect(REPORT_TITLE_MARGIN_LEFT, PATTERN_IMAGE_HEIGHT / 2 - 10, pdfPage.Width.Point, pdfPage.Height.Point),
                XStringFormats.TopLeft);

            // Zmień czciionkę do napisania daty
            font = new XFont("Verdana", 12.0, XFontStyle.Regular, pdfFontOptions);

            // With TopLeft alignment only the rectangle's origin matters, so the date starts at
            // (365, 150), 30 points above the bottom of the band, while the title above starts at
            // (40, 80).
            graph.DrawString(
                $"{Resources.ReportDateOfGeneration}: {DateTime.Now.ToString(DATE_TIME_FORMAT)}",
                font,
                XBrushes.White,
                new XRect(DATE_OF_GENERATION_POS_X, PATTERN_IMAGE_HEIGHT - 30, pdfPage.Width.Point, pdfPage.Height.Point),
                XStringFormats.TopLeft);
        }

        #endregion PUBLIC METHODS
    }
}
