/*
 * An abstraction for showing a save dialog and getting back a path.
 */
namespace AntiplagiarismApp.Dialogs.File
{
    public interface ISaveFileDialog
    {
        string Show();
    }
}
