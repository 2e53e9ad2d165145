/*
 * Asks the user for a license key in a MahApps input dialog on the given window, validates it with
 * LicenseChecker and saves it through UserSettingsProvider when it passes. An invalid key shows an
 * error message and then reopens the same input dialog. The prompt therefore repeats until a valid
 * key is entered or the user picks the negative button, which closes the window.
 */
namespace AntiplagiarismApp.License
{
    using System;
    using Cultures;
    using MahApps.Metro.Controls;
    using MahApps.Metro.Controls.Dialogs;
    using UserSettings;

    /// <summary>
    /// Klasa dialogu wyświetlania okienka klucza licencji.
    /// </summary>
    internal class EnterLicenseKeyDialog
    {
        #region FIELDS

        /// <summary>
        /// Window that hosts every dialog shown here and that is closed when the user declines to
        /// enter a key.
        /// </summary>
        private MetroWindow window;

        #endregion FIELDS

        #region CONSTRUCTORS

        /// <summary>
        /// Domyślny konstruktor.
        /// </summary>
        /// <param name="window">Okienko interfejsu graficznego używający dialogi.</param>
        public EnterLicenseKeyDialog(MetroWindow window)
        {
            this.window = window;
        }

        #endregion CONSTRUCTORS

        #region PUBLIC METHODS

        /// <summary>
        /// Wyświetl dialog pobrania klucza licencji.
        /// </summary>
        public async void Show()
        {
            // ShowInputAsync yields the typed text on the affirmative button and null on the
            // negative one, which GetDialogSettings labels as exiting the program.
            var reuslt = await DialogManager.ShowInputAsync(
                this.window,
                Resources.EnterLicenseKeyDialogTitle,
                Resources.EnterLicenseKeyDialogMessage,
                GetDialogSettings());

            if (WasUserClickedOk(reuslt))
            {
                if (new LicenseChecker().IsLicenseKeyValid(reuslt))
                {
                    new UserSettingsProvider().SaveLicenseKey(reuslt);
                }
                else
                {
                    // The retry starts only after this error message is dismissed. An empty entry
                    // also lands here, because it is non-null but fails validation.
                    await DialogManager.ShowMessageAsync(
                        this.window,
                        Resources.InvalidLicenseKeyDialogTitle,
                        Resources.InvalidLicenseKeyDialogMessage);

                    // Ponów wywołanie dialogu
                    this.Show();
                }
            }
            else
            {
                this.window.Close();
            }
        }

        #endregion PUBLIC METHODS

        #region PRIVATE STATIC METHODS

        /// <summary>
        /// Pobiera ustawienia dialogu.
        /// </summary>
        /// <returns>Ustawienia dialogu.</returns>
        private static MetroDialogSettings GetDialogSettings()
        {
            return new MetroDialogSettings()
            {
                NegativeButtonText = Resources.ExitFromProgramButtonText
            };
        }
        
        /// <summary>
        /// Sprawdź czy użytkownik kliknął przycisk "OK".
        /// </summary>
        /// <param name="result">Zwracana wartość przez dialog.</param>
        /// <returns>True, gdy kliknięto przycisk. W przeciwnym razie false.</returns>
        private static bool WasUserClickedOk(string result)
        {
            // Only null counts as declined; an empty string counts as OK and is left to the key
            // check to reject.
            return result != null;
        }
        
        #endregion PRIVATE STATIC METHODS
    }
}
