/*
 * Covers the saved user settings, the licence key check and the language of Resources. Each test
 * starts from reset settings, and the language test sets the culture back when it ends.
 */
using System.Globalization;
using AntiplagiarismApp.Cultures;
using AntiplagiarismApp.License;
using AntiplagiarismApp.UserSettings;
using Xunit;

// The tests share the saved settings and the language of Resources.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AntiplagiarismApp.Tests
{
    public class SettingsTests
    {
        public SettingsTests()
        {
            // Reset puts the saved settings back to their defaults before every test, so each test
            // starts as a first launch with no accepted key.
            Properties.Settings.Default.Reset();
        }

        [Fact]
        public void SavedSettingsAreReadBackAndTheFirstLaunchEndsWithTheCounter()
        {
            var provider = new UserSettingsProvider();
            provider.SaveSpeedExecution(4);
            provider.SaveSelectedLanguage("pl");
            // No launch has been counted since the reset, so this is still a first launch.
            Assert.True(provider.IsFirstAppLaunch());

            provider.IncrementAppLaunchCounter();

            // Reload discards in-memory values and rereads what was saved, so the checks below
            // pass only if the provider saved its changes.
            Properties.Settings.Default.Reload();
            Assert.Equal(4, provider.GetSpeedExecution());
            Assert.Equal("pl", provider.GetSelectedLanguage());
            Assert.False(provider.IsFirstAppLaunch());
        }

        [Fact]
        public void MalformedOrMissingLicenceKeysAreRefused()
        {
            var checker = new LicenseChecker();
            Assert.False(checker.IsLicenseKeyValid(null));
            // Five groups of four letters, so each group has the wrong length.
            Assert.False(checker.IsLicenseKeyValid("ABCD-EFGH-IJKL-MNOP-QRST"));
            // Five groups of five, but one group holds a character that is not a letter.
            Assert.False(checker.IsLicenseKeyValid("ABCDE-FGHIJ-KLMNO-PQRST-UVW!X"));

            Assert.False(new UserSettingsProvider().HasAcceptedLicenseKey());
        }

        [Fact]
        public void ResourcesFollowTheChosenLanguage()
        {
            try
            {
                CultureResources.ChangeCulture(CultureInfo.GetCultureInfo("pl"));
                Assert.Equal("Tekst 1", Resources.Text1);

                CultureResources.ChangeCulture(CultureInfo.GetCultureInfo("en"));
                Assert.Equal("Text 1", Resources.Text1);
            }
            finally
            {
                // Runs even when an assertion fails, so the next test does not inherit the
                // language set here.
                CultureResources.ChangeCulture(null);
            }
        }
    }
}
