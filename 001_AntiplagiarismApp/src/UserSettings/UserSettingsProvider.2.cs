/*
 * Wraps the application's persisted Properties.Settings values: the license key, execution speed,
 * selected language and launch count. Every setter writes the value and calls Save at once, so
 * each change is persisted on its own.
 */
using AntiplagiarismApp.License;

namespace AntiplagiarismApp.UserSettings
{
    class UserSettingsProvider
    {
        /// <summary>
        /// Re-validates the stored key each time rather than trusting that one was saved, so a
        /// missing or malformed value reads as not accepted.
        /// </summary>
        public bool HasAcceptedLicenseKey()
        {
            string key = Properties.Settings.Default.LicenseKey;
            return new LicenseChecker().IsLicenseKeyValid(key);
        }

        public void SaveLicenseKey(string licenseKey)
        {
            Logger.Info("Saving license key");

            Properties.Settings.Default.LicenseKey = licenseKey;
            Properties.Settings.Default.Save();
        }

        public void SaveSpeedExecution(byte value)
        {
            Logger.Info(string.Format("Saving speed of execution: {0}", value));

            Properties.Settings.Default.SpeedExecution = value;
            Properties.Settings.Default.Save();
        }

        public byte GetSpeedExecution()
        {
            return Properties.Settings.Default.SpeedExecution;
        }

        public void SaveSelectedLanguage(string value)
        {
            Logger.Info(string.Format("Saving selected language: {0}", value));

            Properties.Settings.Default.SelectedLanguage = value;
            Properties.Settings.Default.Save();
        }

        public string GetSelectedLanguage()
        {
            return Properties.Settings.Default.SelectedLanguage;
        }

        public void IncrementAppLaunchCounter()
        {
            // Read-modify-write on the stored count, followed by an immediate save.
            Properties.Settings.Default.AppLaunchCount = Properties.Settings.Default.AppLaunchCount + 1;
            Properties.Settings.Default.Save();
        }

        public int GetAppLaunchCount()
        {
            return Properties.Settings.Default.AppLaunchCount;
        }

        /// <summary>
        /// True only while the count is still zero, so it must be read before
        /// IncrementAppLaunchCounter runs for the current launch.
        /// </summary>
        public bool IsFirstAppLaunch()
        {
            return GetAppLaunchCount() == 0;
        }
    }
}
