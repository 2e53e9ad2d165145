/*
 * Lets the user pick one or more .txt, .pdf or .docx files and turns each picked path into a
 * FileModel with its extension. Each text file then gets an encoding through an EncodingFormDialog
 * shown over the stored MetroWindow. A text file left without an encoding is dropped, while PDF
 * and DOCX files are kept as they are.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AntiplagiarismApp.Cultures;
using AntiplagiarismApp.Dialogs;
using BusinessLayers.Enums;
using BusinessLayers.Helpers;
using BusinessLayers.Models;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using File = System.IO.File;
using Path = System.IO.Path;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace AntiplagiarismApp.Helpers
{
    public class OpenDialogHelper
    {
        private MetroWindow _window;
        
        public OpenDialogHelper(MetroWindow window)
        {
            _window = window;
        }
            
        public async Task<IList<FileModel>> GetFiles()
        {
            IList<FileModel> files = new List<FileModel>();

            var openFileDialog = new OpenFileDialog
            {
                DefaultExt = ".txt",
                Filter = string.Format("{0}|*.txt;*.pdf;*.docx|{1}|*.txt|Pdf|*.pdf|Docx|*.docx",
                    Resources.AllSupportedExtensionsTitle, Resources.TextExtensionTitle),
                Multiselect = true
            };

            // Closing or cancelling the picker returns the empty list, not null.
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return files;

            foreach (var fileName in openFileDialog.FileNames)
            {
                var file = GetFile(fileName);
                await SelectEncodingByFile(fileName, file);

                if (file.Extension == Extension.TXT && file.Encoding == null)
                    continue;
                
                files.Add(file);
            }

            return files;
        }
        
        private FileModel GetFile(string fileName)
        {
            return new FileModel
            {
                Path = fileName,
                Extension = new ExtensionHelper().GetExtension(fileName)
            };
        }
        
        private async Task SelectEncodingByFile(string fileName, FileModel file)
        {
            if (file.Extension == Extension.TXT)
            {
                var dialog = new EncodingFormDialog(fileName, _window, encoding => { file.Encoding = encoding; });

                await _window.ShowMetroDialogAsync(dialog, new MetroDialogSettings());

                // Waiting for the dialog to unload, and not only for the show call, keeps the loop
                // from moving to the next file before the encoding callback has had its chance to
                // run.
                await dialog.WaitUntilUnloadedAsync();
            }
        }
    }
}
