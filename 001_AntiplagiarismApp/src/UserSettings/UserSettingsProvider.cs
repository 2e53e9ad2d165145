using AntiplagiarismApp.Properties;
using AntiplagiarismApp.License;

namespace AntiplagiarismApp.UserSettings
{
    /// <summary>
    /// Allows for easier management of user settings through user preference file on user's computer.
    /// </summary>
    class UserSettingsProvider
    {
        /// <summary>
        /// Indicates whether a license key was correct and has been acknowledged.
        /// </summary>
        ///
        /// <returns>
        /// Indication of whether a license key was correct and therefore skipping a license key entry screen should be done.
        /// </returns>
        public bool HasAcceptedLicenseKey()
        {
            // The stored key is checked again on every call, so a key that stops being valid sends
            // the user back to the entry screen.
            return new LicenseChecker().IsLicenseKeyValid(Settings.Default.LicenseKey);
        }

        /// <summary>
        /// Saves license key to user preference file on user's computer.
        /// </summary>
        ///
        /// <param name="licenseKey">License key to be saved.</param>
        public void SaveLicenseKey(string licenseKey)
        {
            Logger.Info("Saving license key");
            var settings = Settings.Default;
            // The key is saved as given, without validation. Save writes all settings to the
            // preference file right away.
            settings.LicenseKey = licenseKey;
            settings.Save();
        }

        /// <summary>
        /// Saves speed of the execution to user preference file on user's computer.
        /// </summary>
        ///
        /// <param name="value">Speed of execution to be saved.</param>
        public void SaveSpeedExecution(byte value)
        {
            Logger.Info($"Saving speed of execution: {value}");
            var settings = Settings.Default;
            settings.SpeedExecution = value;
            settings.Save();
        }

        /// <summary>
        /// Returns saved speed of the execution setting.
        /// </summary>
        ///
        /// <returns>
        /// Saved speed of the execution setting.
        /// </returns>
        public byte GetSpeedExecution()
        {
            return Settings.Default.SpeedExecution;
        }

        /// <summary>
        /// Saves selected language to user preference file on user's computer.
        /// </summary>
        ///
        /// <param name="value">Language name to be saved.</param>
        public void SaveSelectedLanguage(string value)
        {
            Logger.Info($"Saving selected language: {value}");
            var settings = Settings.Default;
            settings.SelectedLanguage = value;
            settings.Save();
        }

        /// <summary>
        /// Returns saved selected language name.
        /// </summary>
        ///
        /// <returns>
        /// Saved selected language name.
        /// </returns>
        public string GetSelectedLanguage()
        {
            return Settings.Default.SelectedLanguage;
        }

        /// <summary>
        /// Increments launch count by one and saves it to user preference file on user's computer.
        /// </summary>
        public void IncrementAppLaunchCounter()
        {
            var settings = Settings.Default;
            // This is unchecked int arithmetic, so at int.MaxValue the count wraps to a negative
            // number.
            settings.AppLaunchCount = settings.AppLaunchCount + 1;
            settings.Save();
        }

        /// <summary>
        /// Returns app launch count.
        /// </summary>
        ///
        /// <returns>
        /// App launch count.
        /// </returns>
        public int GetAppLaunchCount()
        {
            return Settings.Default.AppLaunchCount;
        }

        /// <summary>
        /// Indicates whether app has been launched for the first time.
        /// </summary>
        ///
        /// <returns>
        /// Indication of whether app has been launched for the first time.
        /// </returns>
        public bool IsFirstAppLaunch()
        {
            // This is true only until the first IncrementAppLaunchCounter, so it must be checked
            // before the counter is incremented in that launch.
            return GetAppLaunchCount() == 0;
        }
    }
}
