using System;

using System.IO;

namespace AntiplagiarismApp.Utils
{
    /// <summary>
    /// Collection of utility functions related to file manipulation.
    /// </summary>
    class FileUtils
    {
        /// <summary>
        /// Deletes file if it does exist.
        /// </summary>
        ///
        /// <param name="path">File path.</param>
        public static void DeleteFileIfExists(string path)
        {
            try
            {
                // File.Delete does nothing for a missing file. A file that is locked or in use
                // throws IOException, which is not caught here.
                File.Delete(path);
            }
            catch (UnauthorizedAccessException e)
            {
                // Only access errors are swallowed, so the caller still tries to write to the
                // path.
                Logger.Warning($"Failed to delete file: {e.Message}");
            }
        }
    }
}
