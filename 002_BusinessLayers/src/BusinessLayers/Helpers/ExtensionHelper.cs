using BusinessLayers.Abstracts;
using BusinessLayers.Enums;
using BusinessLayers.Logic;
using BusinessLayers.Models;
using System;
using System.IO;

namespace BusinessLayers.Helpers
{
    public class ExtensionHelper
    {
        public Extension GetExtension(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".txt":
                    return Extension.TXT;
                case ".pdf":
                    return Extension.PDF;
                case ".docx":
                    return Extension.DOCX;
                default:
                    throw new NotSupportedException($"Unsupported file type: {fileName}");
            }
        }

        /// <summary>
        /// A text file is read with the encoding chosen for it.
        /// </summary>
        public IFileHelper GetFileHelper(FileModel file)
        {
            switch (file.Extension)
            {
                case Extension.PDF:
                    return new PdfHelper();
                case Extension.DOCX:
                    return new DocxHelper();
                default:
                    return new TxtHelper(file.Encoding);
            }
        }
    }
}
