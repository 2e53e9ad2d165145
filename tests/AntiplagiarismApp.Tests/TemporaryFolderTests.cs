using System;
using System.IO;

namespace AntiplagiarismApp.Tests
{
    /// <summary>
    /// Tests that write files: each gets a new folder, deleted afterwards.
    /// </summary>
    public abstract class TemporaryFolderTests : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        protected TemporaryFolderTests()
        {
            Directory.CreateDirectory(Folder);
        }

        public virtual void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
