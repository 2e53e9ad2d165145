/*
 * Lets the user pick the interface language from English or Polish, with the saved choice
 * preselected. Confirming applies the culture right away, stores the language name in user
 * settings, and asks whether to restart the application. The dialog keeps the owning MetroWindow
 * so it can show the restart prompt on that window and later hide itself from it.
 */
using AntiplagiarismApp.ViewModels;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AntiplagiarismApp.Dialogs
{
    /// <summary>
    /// Interaction logic for ChangeLanguageFormDialog.xaml
    /// </summary>
    public partial class ChangeLanguageFormDialog : BaseMetroDialog
    {
        private MetroWindow window;
        
        public ChangeLanguageFormDialog(MetroWindow window)
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it fills cbChangeLanguage, which exists
            // only once the XAML has loaded.
            InitilizeValues();
            this.window = window;
        }

        private void InitilizeValues()
        {
            // Each entry's Name is the key saved in user settings and compared against on the next
            // open, so names must stay unique for the Single call below.
            IList<CultureViewModel> items = new List<CultureViewModel>()
            {
                new CultureViewModel { Value = System.Globalization.CultureInfo.GetCultureInfo("en"), Description = Cultures.Resources.English, Name = "en" },
                new CultureViewModel { Value = System.Globalization.CultureInfo.GetCultureInfo("pl"), Description = Cultures.Resources.Polish, Name = "pl" },
            };

            cbChangeLanguage.ItemsSource = items;
            cbChangeLanguage.DisplayMemberPath = "Description";

            string selectedLanguage = new UserSettings.UserSettingsProvider().GetSelectedLanguage();

            // If the stored language matches no entry, for example an empty or unknown setting,
            // the combo box starts with no selection.
            if (items.Any(elem => elem.Name == selectedLanguage))
            {
                cbChangeLanguage.SelectedItem = items.Where(elem => elem.Name == selectedLanguage).Single();
            }
        }

        private async void Affirmative_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var selectedItem = (CultureViewModel)cbChangeLanguage.SelectedItem;

            // With nothing selected the click is ignored and the dialog stays open.
            if (selectedItem == null)
            {
                return;
            }
            
            // The culture is applied and saved before the restart question, so answering No still
            // keeps the new language for the next launch.
            Cultures.CultureResources.ChangeCulture(selectedItem.Value);
            new UserSettings.UserSettingsProvider().SaveSelectedLanguage(selectedItem.Name);

            var result = await DialogManager.ShowMessageAsync(window,
                    Cultures.Resources.ApplicationRestartTitle,
                    Cultures.Resources.ApplicationRestartMessage,
                    MessageDialogStyle.AffirmativeAndNegative,
                    new MetroDialogSettings()
                    {
                        AffirmativeButtonText = Cultures.Resources.Yes,
                        NegativeButtonText = Cultures.Resources.No
                    });

            if (result == MessageDialogResult.Affirmative)
            {
                // Starts a new instance from the application assembly's path and then shuts down
                // the current one.
                System.Diagnostics.Process.Start(System.Windows.Application.ResourceAssembly.Location);
                System.Windows.Application.Current.Shutdown();
            }

            // Runs after either answer, so the dialog closes whenever the user declines the
            // restart.
            await DialogManager.HideMetroDialogAsync(window, this);
        }

        private void Cancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogManager.HideMetroDialogAsync(window, this);
        }
    }
}
