/*
 * Holds one plagiarism match for display: its Id, text, link and percentage, plus a tooltip string
 * that is rebuilt whenever the percentage is set.
 */
namespace AntiplagiarismApp.ViewModels
{
    public class AntiplagiarismResultViewModel
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public string Link { get; set; }

        private int plagiarismPercentValue;
        public int PlagiarismPercentValue {
            get {
                return plagiarismPercentValue;
            }
            set {
                plagiarismPercentValue = value;
                // For example, setting 42 sets PlagiarismPercentValueToolpit to "Plagiat w 42%".
                PlagiarismPercentValueToolpit = string.Format("Plagiat w {0}%", value);
            }
        }
        public string PlagiarismPercentValueToolpit { get; set; }
    }
}
