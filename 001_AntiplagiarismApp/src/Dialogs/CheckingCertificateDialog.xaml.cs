/*
 * Shows the MD5 signature of the text extracted from a file the user picks. The click handler
 * chooses a helper by extension (txt, pdf or docx) and runs LoadingFileThread on a task. That
 * method shows the progress row, extracts and hashes the text, then writes the signature and hides
 * the row through the dispatcher. Text files first go through an encoding dialog, whose callback
 * starts the task.
 */
using System.Windows;
using System;
using Microsoft.Win32;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using BusinessLayers.Logic;
using BusinessLayers.Abstracts;
using AntiplagiarismApp.Cultures;
using System.IO;
using System.Threading.Tasks;

namespace AntiplagiarismApp.Dialogs
{
    public partial class CheckingCertificateDialog : BaseMetroDialog
    {
        MetroWindow window;

        public CheckingCertificateDialog(MetroWindow window)
        {
            InitializeComponent();
            this.window = window;
        }

        private void SetProgressRingVisibility(bool enabled)
        {
            if (enabled)
            {
                // An Auto height lets the first grid row size to its content, and a zero height
                // collapses it.
                grMain.RowDefinitions[0].Height = new GridLength(0, GridUnitType.Auto);
            }
            else
            {
                grMain.RowDefinitions[0].Height = new GridLength(0);
            }
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            DialogManager.HideMetroDialogAsync(this.window, this);
        }

        /// <summary>
        /// Runs on a worker task, so controls are only touched through Dispatcher.BeginInvoke.
        /// </summary>
        private string LoadingFileThread(string path, IFileHelper fileHelper)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SetProgressRingVisibility(true);
            }));
            string text = null;
            string signiature = string.Empty;
            try
            {
                text = fileHelper.GetTextFromFile(path);
                // The hash is taken over the extracted text, not the raw file bytes, so the
                // signature depends on what the helper extracts.
                signiature = new Hash().CalculateMD5Hash(text);
            }
            catch (Exception exception)
            {
                // A file that cannot be read shows no signature.
                Logger.Error("Failed to read the file to check its signature", exception);
            }
            Dispatcher.BeginInvoke(new Action(() =>
            {
                tbSigniature.Text = signiature;
                SetProgressRingVisibility(false);
            }));
            return text;
        }

        private async void btnSelectedFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.DefaultExt = ".txt";
            openDialog.Filter = $"{Cultures.Resources.TextExtensionTitle}|*.txt|Pdf|*.pdf|Docx|*.docx";

            string text = null;

            // ShowDialog returns a nullable bool, so cancelling or closing the picker skips all
            // loading.
            if (openDialog.ShowDialog() == true)
            {
                string filePath = openDialog.FileName;
                // Extension matching ignores case, as the picker's filter does.
                string extension = Path.GetExtension(filePath).ToLowerInvariant();
                // Any other extension falls through, and nothing is loaded.
                if (extension == ".txt")
                {
                    var encodingFormDialog = new EncodingFormDialog(filePath, window, encoding => 
                    {
                        // The file is read when the encoding dialog invokes this callback, on a
                        // task that nothing awaits.
                        Task.Factory.StartNew(() => text = LoadingFileThread(filePath, new TxtHelper(encoding)));
                    });
                    await DialogManager.ShowMetroDialogAsync(window, encodingFormDialog, new MetroDialogSettings());
                }
                else if (extension == ".pdf")
                {
                    // Awaiting suspends the handler until extraction finishes, while the
                    // dispatcher calls inside update the controls.
                    await Task.Factory.StartNew(() => 
                    {
                        text = LoadingFileThread(filePath, new PdfHelper());
                    });
                }
                else if (extension == ".docx")
                {
                    await Task.Factory.StartNew(() =>
                    {
                        text = LoadingFileThread(filePath, new DocxHelper());
                    });
                }
            }
        }
    }
}
