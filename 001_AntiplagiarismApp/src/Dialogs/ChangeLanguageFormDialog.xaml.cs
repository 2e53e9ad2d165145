/*
 * Lets the user pick English or Polish in a Metro dialog, with the saved language preselected. On
 * confirmation it switches the culture, stores the choice through the user settings provider and
 * asks whether to restart. A yes starts a new process from the application's assembly and shuts
 * the current one down. The dialog is always hidden on the host window given to the constructor.
 */
using System.Windows;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.Collections.Generic;
using AntiplagiarismApp.ViewModels;
using System.Globalization;
using AntiplagiarismApp.Cultures;
using AntiplagiarismApp.UserSettings;
using System.Linq;

namespace AntiplagiarismApp.Dialogs
{
    public partial class ChangeLanguageFormDialog : BaseMetroDialog
    {
        MetroWindow window;

        public ChangeLanguageFormDialog(MetroWindow window)
        {
            InitializeComponent();
            InitilizeValues();
            this.window = window;
        }

        private void InitilizeValues()
        {
            IList<CultureViewModel> languages = new List<CultureViewModel>()
            {
                new CultureViewModel() { Value = CultureInfo.GetCultureInfo("en"),
                    Description = Cultures.Resources.English, Name = "en"},
                 new CultureViewModel() { Value = CultureInfo.GetCultureInfo("pl"),
                     Description = Cultures.Resources.Polish, Name = "pl" }
            };
            cbChangeLanguage.ItemsSource = languages;
            cbChangeLanguage.DisplayMemberPath = "Description";

            string selectedLanguage = new UserSettingsProvider().GetSelectedLanguage();
            // If the saved language is neither en nor pl, nothing is preselected. Single is only
            // reached after Any finds a match, and each name appears once in the list.
            if (languages.Any(elem => elem.Name == selectedLanguage))
            {
                cbChangeLanguage.SelectedItem = languages.Where(elem => elem.Name == selectedLanguage).Single();
            }
        }

        private async void Affirmative_Click(object sender, RoutedEventArgs e)
        {
            var selectedCulture = (CultureViewModel)cbChangeLanguage.SelectedItem;

            // With nothing selected, no setting changes and the dialog stays open.
            if (selectedCulture == null)
            {
                return;
            }

            // The culture and the saved language are applied before the user answers. Choosing no
            // therefore keeps them, and the saved choice is read again by InitilizeValues the next
            // time the dialog opens.
            CultureResources.ChangeCulture(selectedCulture.Value);
            new UserSettingsProvider().SaveSelectedLanguage(selectedCulture.Name);
            var result = await DialogManager.ShowMessageAsync(window, Cultures.Resources.ApplicationRestartTitle, Cultures.Resources.ApplicationRestartMessage, MessageDialogStyle.AffirmativeAndNegative,
                new MetroDialogSettings()
                {
                    AffirmativeButtonText = Cultures.Resources.Yes,
                    NegativeButtonText = Cultures.Resources.No
                });
            if (result == MessageDialogResult.Affirmative)
            {
                // The new process is started before Shutdown, so the application comes back up
                // with the saved language.
                System.Diagnostics.Process.Start(Application.ResourceAssembly.Location);
                Application.Current.Shutdown();
            }
            await DialogManager.HideMetroDialogAsync(window, this);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // The hide task is not awaited, so the click returns at once.
            DialogManager.HideMetroDialogAsync(this.window, this);
        }
    }
}
