using System.Globalization;

namespace AntiplagiarismApp.Cultures
{
    /// <summary>
    /// Chooses the language in which Resources gives its texts.
    /// </summary>
    public static class CultureResources
    {
        /// <summary>
        /// A null culture keeps the system's language.
        /// </summary>
        public static void ChangeCulture(CultureInfo culture)
        {
            Resources.Culture = culture;
        }
    }
}
