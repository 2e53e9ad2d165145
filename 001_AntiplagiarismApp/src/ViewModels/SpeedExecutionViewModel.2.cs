namespace AntiplagiarismApp.ViewModels
{
    public class SpeedExecutionViewModel
    {
        public byte Value { get; set; }
        public string Description { get; set; }
    }
}
