/*
 * Holds the counts and optional plagiarism percentage that CertificateGenerator prints.
 */
namespace AntiplagiarismApp.Certificate
{
    public class AntiplagiarismResult
    {
        public double? PlagiarismPercentage { get; set; }
        public int SentencesCount { get; set; }
        public int CharactersCount { get; set; }
    }
}
