/*
 * Lets the user choose a text encoding from a fixed list and hands the choice to a caller-supplied
 * callback when confirmed. The list preselects the system default encoding. The owning window is
 * kept so the dialog can hide itself from it after either button.
 */
using AntiplagiarismApp.UserSettings;
using AntiplagiarismApp.ViewModels;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AntiplagiarismApp.Dialogs
{
    /// <summary>
    /// Interaction logic for EncodingFormDialog.xaml
    /// </summary>
    public partial class EncodingFormDialog : BaseMetroDialog
    {
        private MetroWindow window;
        private Action<Encoding> callbackOnAffirmativeButtonClicked;

        public EncodingFormDialog(MetroWindow window, Action<Encoding> callbackOnAffirmativeButtonClicked)
        {
            InitializeComponent();
            // Runs right after InitializeComponent so cbEncoding exists before it is filled.
            InitilizeValues();

            this.window = window;
            this.callbackOnAffirmativeButtonClicked = callbackOnAffirmativeButtonClicked;
        }

        private void InitilizeValues()
        {
            IList<EncodingFileViewModel> items = new List<EncodingFileViewModel>()
            {
                new EncodingFileViewModel { Value = Encoding.UTF8, Description = "UTF8" },
                new EncodingFileViewModel { Value = Encoding.ASCII, Description = "ASCII" },
                new EncodingFileViewModel { Value = Encoding.UTF32, Description = "UTF32" },
                new EncodingFileViewModel { Value = Encoding.Unicode, Description = "Unicode" },
                new EncodingFileViewModel { Value = Encoding.GetEncoding(1252), Description = "Windows-1252" },
                new EncodingFileViewModel { Value = Encoding.Default, Description = Cultures.Resources.Default },
            };

            cbEncoding.ItemsSource = items;
            cbEncoding.DisplayMemberPath = "Description";

            Encoding selectedValue = Encoding.Default;

            // The == here compares references. The last entry holds the same Encoding.Default
            // instance, so at least one item always matches, and First picks the earliest matching
            // entry.
            if (items.Any(elem => elem.Value == selectedValue))
            {
                cbEncoding.SelectedItem = items.Where(elem => elem.Value == selectedValue).First();
            }
        }

        private void Affirmative_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Assumes an item is selected, which the default preselection provides.
            Encoding selectedEncoding = ((EncodingFileViewModel)cbEncoding.SelectedItem).Value;
            // The callback runs synchronously before the dialog hides, so the caller's work
            // finishes while the dialog is still open.
            callbackOnAffirmativeButtonClicked(selectedEncoding);

            DialogManager.HideMetroDialogAsync(window, this);
        }

        private void Cancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogManager.HideMetroDialogAsync(window, this);
        }
    }
}
