/*
 * Shows a MahApps dialog that lets the user pick a text encoding for a named file and passes the
 * choice to a callback. The constructor fills the combo box with six fixed encodings, preselects
 * the system default, and stores the host window and callback. Affirmative_Click invokes the
 * callback before hiding the dialog, while Cancel_Click only hides it.
 */
using AntiplagiarismApp.Cultures;
using AntiplagiarismApp.ViewModels;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AntiplagiarismApp.Dialogs
{
    public partial class EncodingFormDialog : BaseMetroDialog
    {
        MetroWindow _window;
        /// <summary>
        /// Receives the chosen Encoding when the affirmative button is clicked. It runs before the
        /// dialog is hidden.
        /// </summary>
        Action<System.Text.Encoding> _callbackOnAffirmativeButtonClicked;

        public EncodingFormDialog(string fileName, MetroWindow window, Action<System.Text.Encoding> callbackOnAffirmativeButtonClicked) : base()
        {
            InitializeComponent();
            InitilizeValues();
            _window = window;
            _callbackOnAffirmativeButtonClicked = callbackOnAffirmativeButtonClicked;
            this.Title = Cultures.Resources.EncodingFile + ": " + fileName;
        }

        private void InitilizeValues()
        {
            IList<EncodingFileViewModel> encodings = new List<EncodingFileViewModel>()
            {
                new EncodingFileViewModel(){ Value = System.Text.Encoding.UTF8, Description = "UTF8" },
                new EncodingFileViewModel(){ Value = System.Text.Encoding.ASCII, Description = "ASCII" },
                new EncodingFileViewModel(){ Value = System.Text.Encoding.UTF32, Description = "UTF32" },
                new EncodingFileViewModel(){ Value = System.Text.Encoding.Unicode, Description = "Unicode" },
                new EncodingFileViewModel(){ Value = System.Text.Encoding.GetEncoding(1252), Description = "Windows-1252" },
                new EncodingFileViewModel(){ Value = System.Text.Encoding.Default, Description = Cultures.Resources.Default }
            };
            cbEncoding.ItemsSource = encodings;
            // The combo box shows each item's Description text, while SelectedItem stays the view
            // model itself.
            cbEncoding.DisplayMemberPath = "Description";

            var currentEncoding = System.Text.Encoding.Default;
            // Here == compares Encoding references, and First picks the earliest match. The last
            // entry holds Encoding.Default itself, so it is a candidate for the match.
            if(encodings.Any(elem => elem.Value == currentEncoding))
            {
                cbEncoding.SelectedItem = encodings.Where(elem => elem.Value == currentEncoding).First();
            }
        }

        private async void Affirmative_Click(object sender, RoutedEventArgs e)
        {
            var selectedEncoding = ((EncodingFileViewModel)cbEncoding.SelectedItem).Value;
            _callbackOnAffirmativeButtonClicked(selectedEncoding);
            // Blocks the calling thread for 300 ms between running the callback and hiding the
            // dialog.
            System.Threading.Thread.Sleep(300);
            await DialogManager.HideMetroDialogAsync(_window, this);
        }

        private async void Cancel_Click(object sender, RoutedEventArgs e)
        {
            System.Threading.Thread.Sleep(100);
            await DialogManager.HideMetroDialogAsync(_window, this);
        }
    }
}
