/*
 * Pairs a byte speed value with a description to show for it.
 */
namespace AntiplagiarismApp.ViewModels
{
    public class SpeedExecutionViewModel
    {
        public byte Value { get; set; }
        public string Description { get; set; }
    }
}
