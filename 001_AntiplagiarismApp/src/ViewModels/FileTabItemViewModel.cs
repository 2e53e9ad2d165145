/*
 * Holds the display state of one file tab and keeps two derived text properties in step with their
 * sources.
 */
namespace AntiplagiarismApp.ViewModels
{
    public class FileTabItemViewModel
    {
        private string _path;
        public string Id { get; set; }
        public string Path
        {
            get => _path;
            // Setting Path also sets ShortPath, so "docs/essay.txt" gives "essay".
            set { _path = value; ShortPath = System.IO.Path.GetFileNameWithoutExtension(_path); }
        }
        public string ShortPath { get; private set; }
        public string Status { get; set; }
        public string PlagiarismPercentText { get; private set; }
        private double? _plagiarismPercentValue;
        public double? PlagiarismPercentValue
        {
            get => _plagiarismPercentValue;
            // A null value gives empty text, and 42 gives "42%".
            set { _plagiarismPercentValue = value; PlagiarismPercentText = (_plagiarismPercentValue is null ? string.Empty : $"{value}%"); }
        }
    }
}
