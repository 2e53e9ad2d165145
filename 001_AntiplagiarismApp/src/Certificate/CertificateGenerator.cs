/*
 * Renders an anti-plagiarism certificate by drawing text onto a copy of an embedded template image
 * and saving the result as a BMP file. Generate opens one Graphics on that copy and draws the
 * title, author, sentence and character counts, plagiarism percentage, current date and signature
 * in that order. Each group of text gets its own short-lived font. Every position and size is a
 * fixed constant tied to the template's pixel layout.
 */
using AntiplagiarismApp.Certificate;
using AntiplagiarismApp.Helpers;
using AntiplagiarismApp.Cultures;
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace AntiplagiarismApp.Certificate
{
    class CertificateGenerator
    {
        /// <summary>
        /// These are layout boxes in template pixels. Text is centered horizontally across each
        /// box's width, so the title and author span the full 1400-pixel width.
        /// </summary>
        private static readonly Rectangle TITLE_LAYOUT_RECTANGLE = new Rectangle(0, 300, 1400, 250);
        private static readonly Rectangle AUTHOR_LAYOUT_RECTANGLE = new Rectangle(0, 570, 1400, 0);
        private static readonly Rectangle SENTENCES_COUNT_LAYOUT_RECTANGLE = new Rectangle(220, 750, 200, 0);
        private static readonly Rectangle CHARACTERS_COUNT_LAYOUT_RECTANGLE = new Rectangle(540, 750, 260, 0);
        private static readonly Rectangle PLAGIARISM_PERCENTAGE_LAYOUT_RECTANGLE = new Rectangle(925, 750, 280, 0);
        /// <summary>
        /// The date and signature are drawn at points rather than in boxes, so STRING_FORMAT does
        /// not apply and each text starts at its point.
        /// </summary>
        private static readonly PointF DATE_TEXT_POSITION = new PointF(80, 935);
        private static readonly PointF SIGNATURE_TEXT_POSITION = new PointF(935, 948);
        private static readonly StringFormat STRING_FORMAT = new StringFormat()
        {
            LineAlignment = StringAlignment.Center,
            Alignment = StringAlignment.Center
        };
        private const string TEXT_FONT_NAME = "Constantia";
        private const string SECONDARY_TEXT_FONT_NAME = "Arial";
        private const int LARGE_FONT_SIZE = 40;
        private const int MEDIUM_FONT_SIZE = 35;
        private const int SMALL_FONT_SIZE = 30;
        private const int VERY_SMALL_FONT_SIZE = 17;
        /// <summary>
        /// In this custom format, '/' is replaced by the current culture's date separator.
        /// </summary>
        private const string DATE_TIME_FORMAT = "dd/MM/yyyy";


        public void Generate(string title, string author, string signiature, AntiplagiarismResult result, string certificatePath)
        {
            // Drawing happens on this copy, which leaves the resource image unchanged.
            var bitmap = new Bitmap(Resources.CertificateTemplateImage);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                using (var font = new Font(TEXT_FONT_NAME, LARGE_FONT_SIZE))
                {
                    graphics.DrawString(title, font, Brushes.Black, TITLE_LAYOUT_RECTANGLE, STRING_FORMAT);
                }
                using (var font = new Font(TEXT_FONT_NAME, MEDIUM_FONT_SIZE))
                {
                    graphics.DrawString(author, font, Brushes.Black, AUTHOR_LAYOUT_RECTANGLE, STRING_FORMAT);
                }
                using (var font = new Font(SECONDARY_TEXT_FONT_NAME, SMALL_FONT_SIZE))
                {
                    graphics.DrawString(result.SentencesCount.ToString(), font, Brushes.Black, SENTENCES_COUNT_LAYOUT_RECTANGLE, STRING_FORMAT);
                    graphics.DrawString(result.CharactersCount.ToString(), font, Brushes.Black, CHARACTERS_COUNT_LAYOUT_RECTANGLE, STRING_FORMAT);
                    // A null percentage formats as an empty string, so only " %" is drawn. A value
                    // of 12.5 prints as "12.5 %", using the current culture's decimal separator.
                    graphics.DrawString(result.PlagiarismPercentage.ToString() + " %", font, Brushes.Black, PLAGIARISM_PERCENTAGE_LAYOUT_RECTANGLE, STRING_FORMAT);
                }
                using (var font = new Font(TEXT_FONT_NAME, SMALL_FONT_SIZE))
                {
                    // The date and signature use white brushes, unlike the black text above.
                    graphics.DrawString(DateTime.Now.ToString(DATE_TIME_FORMAT), font, Brushes.White, DATE_TEXT_POSITION);
                }
                using (var font = new Font(SECONDARY_TEXT_FONT_NAME, VERY_SMALL_FONT_SIZE))
                {
                    graphics.DrawString(signiature, font, Brushes.White, SIGNATURE_TEXT_POSITION);
                }
            }
            // Saving comes after the Graphics is disposed, so every draw is already in the bitmap.
            bitmap.Save(certificatePath, ImageFormat.Bmp);
            bitmap.Dispose();
        }
    }
}
