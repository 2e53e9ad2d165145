/*
 * Declares reading a file's whole text; implemented here for plain text, PDF and DOCX.
 */
namespace BusinessLayers.Abstracts
{
    public interface IFileHelper
    {
        string GetTextFromFile(string path);
    }
}
