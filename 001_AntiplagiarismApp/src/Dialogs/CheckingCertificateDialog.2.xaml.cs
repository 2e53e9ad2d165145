/*
 * Lets the user choose a .txt, .pdf or .docx file, extracts its text and shows the file's MD5
 * signature in tbSigniature. Text files first open EncodingFormDialog so the user can pick an
 * encoding, and its callback loads the file on the UI thread. PDF and DOCX files are loaded on a
 * background task. In both cases LoadingFileThread passes every control update through the
 * Dispatcher, while a collapsible first grid row shows progress during the load.
 */
using System;
using System.Windows;
using BusinessLayers;
using BusinessLayers.Logic;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.Threading.Tasks;
using IFileHelper = BusinessLayers.Abstracts.IFileHelper;

namespace AntiplagiarismApp.Dialogs
{
    public partial class CheckingCertificateDialog : BaseMetroDialog
    {
        private MetroWindow window;

        public CheckingCertificateDialog(MetroWindow window)
        {
            InitializeComponent();
            this.window = window;
        }

        /// <summary>
        /// Shows progress by sizing the first row of grMain to its content (Auto), and hides it by
        /// giving that row zero height.
        /// </summary>
        private void SetProgressRingVisibility(bool enabled)
        {
            if (enabled)
            {
                grMain.RowDefinitions[0].Height = new GridLength(0, GridUnitType.Auto);
            }
            else
            {
                grMain.RowDefinitions[0].Height = new GridLength(0);
            }
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            DialogManager.HideMetroDialogAsync(window, this);
        }

        /// <summary>
        /// Reads the text through the given helper and hashes it with MD5. This can run on a worker
        /// thread, so both UI changes are queued with Dispatcher.BeginInvoke rather than touching
        /// controls directly.
        /// </summary>
        private string LoadingFileThread(string path, IFileHelper fileHelper)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SetProgressRingVisibility(true);
            }));

            string text = fileHelper.GetTextFromFile(path);
            string signiature = new Hash().CalculateMD5Hash(text);

            Dispatcher.BeginInvoke(new Action(() =>
            {
                tbSigniature.Text = signiature;
                SetProgressRingVisibility(false);
            }));

            return text;
        }

        private async void btnSelectedFile_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog
            {
                DefaultExt = ".txt",
                Filter = string.Format("{0}|*.txt|Pdf|*.pdf|Docx|*.docx", Cultures.Resources.TextExtensionTitle)
            };

            bool? result = dialog.ShowDialog();
            string text = null;

            // ShowDialog returns a nullable bool, so a cancelled dialog (false or null) skips
            // loading.
            if (result == true)
            {
                string filename = dialog.FileName;
                string ext = System.IO.Path.GetExtension(filename);

                // The extension comparison is case-sensitive, so a name ending in ".TXT" matches
                // no branch and nothing is loaded.
                if (ext == ".txt")
                {
                    // Loading happens only if the user confirms an encoding in this dialog, and it
                    // runs inside the confirm handler on the UI thread.
                    var dialog2 = new EncodingFormDialog(window, encoding =>
                    {
                        text = LoadingFileThread(filename, new TxtHelper(encoding));
                    });

                    await DialogManager.ShowMetroDialogAsync(window, dialog2, new MetroDialogSettings());
                }
                else if (ext == ".pdf")
                {
                    await Task.Factory.StartNew(() =>
                    {
                        text = LoadingFileThread(filename, new PdfHelper());
                    });
                }
                else if (ext == ".docx")
                {
                    await Task.Factory.StartNew(() =>
                    {
                        text = LoadingFileThread(filename, new DocxHelper());
                    });
                }
            }
        }
    }
}
