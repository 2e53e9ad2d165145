using System.Globalization;

namespace AntiplagiarismApp.ViewModels
{
    public class CultureViewModel
    {
        public string Name { get; set; }
        public CultureInfo Value { get; set; }
        public string Description { get; set; }
    }
}
