/*
 * Static helpers for WPF rich text: highlighting part of a paragraph, reading or replacing a whole
 * FlowDocument's text, walking the logical tree, and mapping each sentence of a document to every
 * TextRange where it occurs. The sentence map walks the document's context positions, splits each
 * text run at periods and cuts long pieces with SplitSentence, giving callers ranges they can
 * later compare or highlight.
 */
using BusinessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using System.Text.RegularExpressions;

namespace AntiplagiarismApp
{
    public static class Helper
    {
        /// <summary>
        /// Offsets are TextPointer symbol offsets from the paragraph start, so element boundaries
        /// count as well as characters.
        /// </summary>
        public static void HighlightString(Paragraph paragraph, int startIndex, int length, Color color)
        {
            var ptrStart = paragraph.ContentStart.GetPositionAtOffset(startIndex);
            var ptrEnd = ptrStart.GetPositionAtOffset(length);
            var range = new TextRange(ptrStart, ptrEnd);

            range.ApplyPropertyValue(TextElement.BackgroundProperty, new SolidColorBrush(color));
        }

        public static string GetText(FlowDocument flowDocument)
        {
            TextRange textRange = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
            return textRange.Text;
        }

        public static void SetText(FlowDocument flowDocument, string text)
        {
            TextRange textRange = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
            textRange.Text = text;
        }

        /// <summary>
        /// Pre-order depth-first walk: the root comes first, then each child's subtree; a null root
        /// yields nothing, and children that are not DependencyObjects, such as strings, are
        /// skipped.
        /// </summary>
        public static IEnumerable<DependencyObject> Descendants(this DependencyObject root)
        {
            if (root == null)
            {
                yield break;
            }
            yield return root;

            foreach (var child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                foreach (var descendant in child.Descendants())
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// Steps forward one symbol at a time, counting only steps where text or the content start
        /// lies behind the pointer; it stops after pos counts or at the last reachable position.
        /// </summary>
        private static TextPointer GetTextPointAt(TextPointer from, int pos)
        {
            TextPointer ret = from;
            int i = 0;

            while (i < pos && ret != null)
            {
                if (ret.GetPointerContext(LogicalDirection.Backward) == TextPointerContext.Text ||
                    ret.GetPointerContext(LogicalDirection.Backward) == TextPointerContext.None)
                    i++;
                if (ret.GetPositionAtOffset(1, LogicalDirection.Forward) == null)
                    return ret;

                ret = ret.GetPositionAtOffset(1, LogicalDirection.Forward);
            }

            return ret;
        }

        /// <summary>
        /// Equal sentences share one key, and their ranges accumulate in its list. Only text inside
        /// a single run is read, so a sentence broken by formatting becomes separate pieces.
        /// </summary>
        public static IDictionary<string, IList<TextRange>> GetAllWordRanges(FlowDocument document, int minLengthSentence, int maxLengthSentence)
        {
            // Matches each stretch without a period, so periods separate sentences and are never
            // part of a match.
            string pattern = @"[^\.]+";
            TextPointer navigator = document.ContentStart;
            IDictionary<string, IList<TextRange>> dict = new Dictionary<string, IList<TextRange>>();

            while (navigator != null)
            {
                if (navigator.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                {
                    foreach (Match match in Regex.Matches(navigator.GetTextInRun(LogicalDirection.Forward), pattern))
                    {
                        int index = match.Index;
                        int length = match.Length;
                        // Within one text run, symbol offsets equal character offsets. Example:
                        // the run "Ab. Cd" yields "Ab" at index 0, length 2, and " Cd" at index 3,
                        // length 3.
                        TextPointer startPos = navigator.GetPositionAtOffset(index);
                        TextPointer endPos = startPos.GetPositionAtOffset(length);
                        TextRange textRange = new TextRange(startPos, endPos);

                        // With a minimum of 3, "Ab" is dropped. The test uses untrimmed text, so "
                        // Cd" passes.
                        if (textRange.Text.Length < minLengthSentence)
                            continue;

                        if (textRange.Text.Length >= maxLengthSentence)
                        {
                            // Long pieces are cut at the positions SplitSentence returns, which
                            // are relative to the match; each cut's pointer is rebuilt from the
                            // run start plus the match index plus the cut start.
                            var positions = textRange.Text.SplitSentence(' ', maxLengthSentence);
                            for (int i = 0; i < positions.Length; i++)
                            {
                                TextPosition position = positions[i];
                                var text = textRange.Text.Substring(position.Start, position.Length).Replace("\r\n", "").Trim();

                                if (!dict.ContainsKey(text))
                                    dict[text] = new List<TextRange>();

                                startPos = navigator.GetPositionAtOffset(index + position.Start);
                                endPos = startPos.GetPositionAtOffset(position.Length);
                                dict[text].Add(new TextRange(startPos, endPos));
                            }
                        }
                        else
                        {
                            // Keys drop CRLF pairs and surrounding whitespace, so " Cd" is stored
                            // as "Cd" while its range keeps the space.
                            var text = textRange.Text.Replace("\r\n", "").Trim();

                            if (!dict.ContainsKey(text))
                                dict[text] = new List<TextRange>();

                            dict[text].Add(textRange);
                        }
                    }
                }
                navigator = navigator.GetNextContextPosition(LogicalDirection.Forward);
            }
            return dict;
        }
    }
}
