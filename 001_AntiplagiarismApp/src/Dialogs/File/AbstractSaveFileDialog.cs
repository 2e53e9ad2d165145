/*
 * A template for save dialogs: subclasses configure the SaveFileDialog, and Show returns the
 * chosen path, or null unless the user confirms.
 */
using Microsoft.Win32;

namespace AntiplagiarismApp.Dialogs.File
{
    abstract class AbstractSaveFileDialog : ISaveFileDialog
    {
        public string Show()
        {
            var dialog = CreateSaveFileDialog();
            var result = dialog.ShowDialog();
            if (result != true)
            {
                return null;
            }

            return dialog.FileName;
        }

        protected abstract SaveFileDialog CreateSaveFileDialog();
    }
}
