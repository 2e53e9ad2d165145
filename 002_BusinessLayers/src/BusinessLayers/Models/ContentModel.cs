namespace BusinessLayers.Models
{
    /// <summary>
    /// Text loaded from a file, kept under the id of the bookmark that will show it.
    /// </summary>
    public class ContentModel
    {
        public string Source { get; set; }

        public string Text { get; set; }
    }
}
