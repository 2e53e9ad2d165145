/*
 * Checks only the shape of a license key. Separators are stripped, the key must be 29 characters
 * long with separators and 24 without, and the rest must decode as base64 to at least one byte.
 * Nothing else about the decoded bytes is examined.
 */
namespace AntiplagiarismApp.License
{
    using System;

    /// <summary>
    /// Klasa weryfikuje prawidłowość klucza licencji.
    /// </summary>
    internal class LicenseChecker
    {
        #region CONSTANTS

        private const string LICENSE_SEPARATOR_CHARACTER = "-";
        private const string BASE_64_PADDING_CHARACTER = "=";

        #endregion CONSTANTS

        #region PUBLIC METHODS

        /// <summary>
        /// Sprawdź czy podany klucz licencji jest prawidłowy.
        /// </summary>
        /// <param name="licenseKey">Klucz licencji.</param>
        /// <returns>True jeśli podany klucz licencji jest prawidłowy, w przeciwnym razie false.</returns>
        public bool IsLicenseKeyValid(string licenseKey)
        {
            var alignedLicenseKey = GetAlignedLicenseKey(licenseKey);

            // The null test short-circuits before licenseKey.Length is read, so a null key returns
            // false. Example: six groups of four characters joined by five dashes give 29
            // characters before stripping and 24 after; any other number of dashes fails one of
            // the length tests.
            return
                alignedLicenseKey != null &&
                alignedLicenseKey.Length == 24 &&
                licenseKey.Length == 29 &&
                IsValidBase64Text(alignedLicenseKey);
        }

        #endregion PUBLIC METHODS

        #region PRIVATE METHODS

        /// <summary>
        /// Pobiera wyrównany klucz licencji poprzez usunięcie znaków ukośnika.
        /// </summary>
        /// <param name="licenseKey">Klucz licencji.</param>
        /// <returns>Wyrównany klucz licencji.</returns>
        private string GetAlignedLicenseKey(string licenseKey)
        {
            if (licenseKey == null)
            {
                return null;
            }

            // Removes every dash wherever it appears, so the position of the groups is not checked
            // here.
            return licenseKey.Replace(LICENSE_SEPARATOR_CHARACTER, string.Empty);
        }

        /// <summary>
        /// Sprawdź czy podany tekst zaszyfrowany algorytmem base64 jest prawidłowy.
        /// </summary>
        /// <param name="encodedText">Zaszyfrowany tekst base64.</param>
        /// <returns>True jeżeli podany tekst zaszyfrowany base64 jest prawidłowy, w przeciwnym razie false.</returns>
        private bool IsValidBase64Text(string encodedText)
        {
            try
            {
                // Convert.FromBase64String throws FormatException for characters outside the
                // base64 alphabet or misplaced padding. Twenty-four valid characters decode to 18
                // bytes, or to 17 or 16 when they end in one or two padding characters.
                var decodedCjipher = Convert.FromBase64String(encodedText);
                return decodedCjipher != null && decodedCjipher.Length > 0;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        #endregion PRIVATE METHODS
    }
}
