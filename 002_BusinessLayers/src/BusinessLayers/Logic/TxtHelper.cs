/*
 * Reads a whole text file as one string in the encoding given at construction.
 */
using BusinessLayers.Abstracts;
using System.IO;
using System.Text;

namespace BusinessLayers.Logic
{
    public class TxtHelper : IFileHelper
    {
        /// <summary>
        /// Used for every read; File.ReadAllText still honours a byte order mark.
        /// </summary>
        private Encoding encoding;

        public TxtHelper(Encoding encoding)
        {
            this.encoding = encoding;
        }

        public string GetTextFromFile(string path)
        {
            return File.ReadAllText(path, this.encoding);
        }
    }
}
