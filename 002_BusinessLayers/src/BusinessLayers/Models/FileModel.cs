using BusinessLayers.Enums;
using System.Text;

namespace BusinessLayers.Models
{
    /// <summary>
    /// A file chosen for checking; Encoding is needed only for text files.
    /// </summary>
    public class FileModel
    {
        public string Path { get; set; }

        public Extension Extension { get; set; }

        public Encoding Encoding { get; set; }
    }
}
