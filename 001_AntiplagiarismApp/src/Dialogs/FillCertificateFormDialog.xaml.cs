/*
 * Collects a title and an author for a certificate and, on confirmation, hides itself before
 * passing both strings to the caller's callback. Cancel only hides the dialog, and the callback is
 * never called.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Windows;

namespace AntiplagiarismApp.Dialogs
{
    /// <summary>
    /// Interaction logic for FillCertificateFormDialog.xaml
    /// </summary>
    public partial class FillCertificateFormDialog : BaseMetroDialog
    {
        private MetroWindow window;
        private Action<string, string> CallbackOnAffirmativeButtonClicked;

        public FillCertificateFormDialog(MetroWindow window, Action<string, string> CallbackOnAffirmativeButtonClicked)
        {
            InitializeComponent();
            
            this.window = window;
            this.CallbackOnAffirmativeButtonClicked = CallbackOnAffirmativeButtonClicked;
        }

        private async void Affirmative_Click(object sender, RoutedEventArgs e)
        {
            string title = titleTextBox.Text;
            string author = authorTextBox.Text;

            // The text boxes are read first, and the hide is awaited, so the callback runs only
            // after the dialog has been removed from the window.
            await DialogManager.HideMetroDialogAsync(window, this);
            CallbackOnAffirmativeButtonClicked(title, author);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogManager.HideMetroDialogAsync(window, this);
        }
    }
}
