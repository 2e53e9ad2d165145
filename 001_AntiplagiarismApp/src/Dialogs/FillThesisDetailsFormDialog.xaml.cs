/*
 * Shows a MahApps dialog that collects a thesis title and author and hands them to a callback.
 * Affirmative_Click reads both text boxes, waits for the dialog to hide, then invokes the
 * callback. Cancel_Click hides the dialog without calling back.
 */
using AntiplagiarismApp.Cultures;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Windows;
using System.Windows.Controls;

namespace AntiplagiarismApp.Dialogs
{
    public partial class FillThesisDetailsFormDialog : BaseMetroDialog
    {
        MetroWindow window;
        private Action<string, string> CallbackOnAffirmativeButtonClicked;

        public FillThesisDetailsFormDialog(MetroWindow window, string title, Action<string, string> CallbackOnAffirmativeButtonClicked) : base()
        {
            InitializeComponent();
            this.window = window;
            this.Title = title;
            this.CallbackOnAffirmativeButtonClicked = CallbackOnAffirmativeButtonClicked;
        }

        private async void Affirmative_Click(object sender, RoutedEventArgs e)
        {
            string title = titleTextBox.Text;
            string author = authorTextBox.Text;
            // Both texts are read before hiding, and the callback runs only after the hide
            // finishes.
            await DialogManager.HideMetroDialogAsync(window, this);

            CallbackOnAffirmativeButtonClicked(title, author);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // The hide is started but not awaited, so the handler returns at once.
            DialogManager.HideMetroDialogAsync(window, this);
        }
    }
}
