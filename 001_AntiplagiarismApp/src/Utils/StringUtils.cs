using System.Text;

namespace AntiplagiarismApp.Utils
{
    /// <summary>
    /// Collection of utility functions related to string manipulation.
    /// </summary>
    static class StringUtils
    {
        /// <summary>
        /// Places '\r\n' characters in a string in order to limit characters count in a single line to a specified value.
        /// </summary>
        ///
        /// <param name="text">Text to be modified.</param>
        /// <param name="maxLineLength">Maximum characters count in a single line.</param>
        ///
        /// <returns>
        /// Modified string.
        /// </returns>
        public static string AddBreakLinesToStringIfTooLong(string text, int maxLineLength)
        {
            // Text at or under the limit comes back as the same string. With maxLineLength 0, any
            // non-empty text divides by zero.
            if (text.Length > maxLineLength)
            {
                // Round up. For example, 25 characters with a limit of 10 gives 3 lines: 10, 10
                // and 5.
                int lines = text.Length / maxLineLength;
                if (text.Length % maxLineLength != 0)
                {
                    lines++;
                }

                StringBuilder stringBuilder = new StringBuilder();
                for (int i = 0; i < lines; i++)
                {
                    // Only lines before the last get a break, so 20 characters with a limit of 10
                    // give two lines and no trailing newline. Breaks fall at fixed positions, even
                    // inside words.
                    if (i < lines - 1)
                    {
                        string subString = text.Substring(i * maxLineLength, maxLineLength);
                        stringBuilder.Append(subString);
                        stringBuilder.AppendLine();
                    }
                    else
                    {
                        string subString = text.Substring(i * maxLineLength, text.Length - i * maxLineLength);
                        stringBuilder.Append(subString);
                    }
                }

                return stringBuilder.ToString();
            }

            return text;
        }
    }
}
