/*
 * Holds one flag that tells whether progress bars should be shown.
 */
namespace AntiplagiarismApp.Models
{
    public class VisibilityPropertyModel
    {
        public bool ProgressBarsVisibility { get; set; }
    }
}
