/*
 * String helpers for culture lookup, contains checks and splitting a text into chunks.
 * SplitSentence returns TextPosition ranges with inclusive ends that break only at spaces.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BusinessLayer
{
    public static class Extensions
    {
        /// <summary>
        /// Returns null rather than throwing when the code names no known culture.
        /// </summary>
        public static CultureInfo TryGetCultureInfo(this string cultureCode)
        {
            CultureInfo info = null;

            try
            {
                info = CultureInfo.GetCultureInfo(cultureCode);
            }
            catch (CultureNotFoundException)
            {
                info = null;
            }
            return info;
        }

        /// <summary>
        /// Case is ignored only through the default comparison; an empty value always matches,
        /// since IndexOf returns 0.
        /// </summary>
        public static bool CaseInsensitiveContains(this string text, string value,
            StringComparison stringComparison = StringComparison.CurrentCultureIgnoreCase)
        {
            return text.IndexOf(value, stringComparison) >= 0;
        }

        /// <summary>
        /// Each chunk spans at least length + 1 characters and ends just before the first space at
        /// or after Start + length + 1, so the next chunk begins on that space; the last runs to
        /// the end. Example: "aaa bbb ccc" with length 4 gives [0,6] "aaa bbb" and [7,10] " ccc".
        /// </summary>
        public static TextPosition[] SplitSentence(this string text, char splitChar, int length)
        {
            IList<TextPosition> result = new List<TextPosition>();
            var iterations = text.Length / length + 1;
            var delta = 0;
            for (var i = 0; i < iterations; i++)
            {
                var startIndex = length * i + delta;
                if (text.Length - 1 < (i + 1) * length + 1 + delta)
                {
                    result.Add(new TextPosition { Start = startIndex, End = text.Length - 1 });
                    break;
                }

                var count = 0;
                while (text.Length - 1 >= (i + 1) * length + 1 + delta && text[(i + 1) * length + 1 + delta] != ' ')
                {
                    delta++;
                    count++;
                }
                result.Add(new TextPosition { Start = startIndex, End = startIndex + length + count });
                delta++;
            }

            return result.ToArray();
        }
    }

    public class TextPosition
    {
        public int Start { get; set; }

        public int End { get; set; }

        /// <summary>
        /// End is inclusive, so Start 0 and End 6 give 7.
        /// </summary>
        public int Length => this.End - this.Start + 1;
    }
}
