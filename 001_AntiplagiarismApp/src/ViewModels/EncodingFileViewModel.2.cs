using System.Text;

namespace AntiplagiarismApp.ViewModels
{
    public class EncodingFileViewModel
    {
        public Encoding Value { get; set; }
        public string Description { get; set; }
    }
}
