/*
 * Exposes three checking status labels, read once from the localized resources when the class is
 * first used.
 */
using AntiplagiarismApp.Cultures;

namespace AntiplagiarismApp.Constants
{
    public static class CheckingStatus
    {
        public static string Check { get; } = Resources.Check;
        public static string Checked { get; } = Resources.Checked;
        public static string Waiting { get; } = Resources.Waiting;
    }
}
