/*
 * Asks for a license key in a MahApps input dialog and saves it if LicenseChecker accepts its
 * format. An invalid key shows an error message and then opens the prompt again. Declining the
 * prompt closes the owning window.
 */
using AntiplagiarismApp.UserSettings;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Windows;

namespace AntiplagiarismApp.License
{
    class EnterLicenseKeyDialog
    {
        private MetroWindow window;

        public EnterLicenseKeyDialog(MetroWindow window)
        {
            this.window = window;
        }

        public async void Show()
        {
            string result = await DialogManager.ShowInputAsync(
                window,
                Cultures.Resources.EnterLicenseKeyDialogTitle,
                Cultures.Resources.EnterLicenseKeyDialogMessage,
                GetDialogSettings());

            // ShowInputAsync yields null when the user presses the negative button, which here is
            // labelled as exiting the program.
            if (WasUserClickedOk(result))
            {
                if (new LicenseChecker().IsLicenseKeyValid(result))
                {
                    new UserSettingsProvider().SaveLicenseKey(result);
                }
                else
                {
                    await DialogManager.ShowMessageAsync(
                        window,
                        Cultures.Resources.InvalidLicenseKeyDialogTitle,
                        Cultures.Resources.InvalidLicenseKeyDialogMessage);

                    // Opens the prompt again without awaiting it, so the loop continues until a
                    // valid key is saved or the user exits.
                    Show();
                }
            }
            else
            {
                window.Close();
            }
        }

        private static MetroDialogSettings GetDialogSettings()
        {
            return new MetroDialogSettings()
            {
                NegativeButtonText = Cultures.Resources.ExitFromProgramButtonText
            };
        }

        /// <summary>
        /// Only null counts as declining, so an empty string entered with OK still goes to
        /// validation.
        /// </summary>
        private static bool WasUserClickedOk(string result)
        {
            return result != null;
        }
    }
}
