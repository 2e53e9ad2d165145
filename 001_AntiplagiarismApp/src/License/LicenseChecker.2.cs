/*
 * Checks only the shape of a license key, not any signature: with the "-" separators removed, it
 * must be 24 characters of valid Base64 that decode to at least one byte.
 */
using System;

namespace AntiplagiarismApp.License
{
    class LicenseChecker
    {
        private const string LICENSE_SEPARATOR_CHARACTER = "-";
        private const string BASE_64_PADDING_CHARACTER = "=";

        public bool IsLicenseKeyValid(string licenseKey)
        {
            string alignedLicenseKey = GetAlignedLicenseKey(licenseKey);
            // Short-circuit order matters: the null check comes first, so licenseKey.Length is
            // never read for a null key. For example, a 29-character key with five hyphens leaves
            // 24 characters, which passes both length tests.
            var result = alignedLicenseKey == null
                      || alignedLicenseKey.Length != 24
                      || licenseKey.Length != 29
                      || !IsValidBase64Text(alignedLicenseKey);

            return !result;
        }

        private string GetAlignedLicenseKey(string licenseKey)
        {
            if (licenseKey == null)
            {
                return null;
            }

            return licenseKey.Replace(LICENSE_SEPARATOR_CHARACTER, "");
        }

        private bool IsValidBase64Text(string encodedText)
        {
            try
            {
                var decodedData = Convert.FromBase64String(encodedText);
                return decodedData != null && decodedData.Length > 0;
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
    }
}
