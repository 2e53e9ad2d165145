/*
 * Hands a file path to Process.Start so the system opens it.
 */
namespace AntiplagiarismApp.Certificate
{
    static class ImageUtils
    {
        public static void OpenImageInGallery(string path)
        {
            System.Diagnostics.Process.Start(path);
        }
    }
}
