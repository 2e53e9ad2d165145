/*
 * Declares conversions between file paths and bookmark ids, and the choice of an id for a selected
 * file among existing ids.
 */
using AntiplagiarismApp.Views.AntiplagiarismBookmark;

namespace AntiplagiarismApp.Abstracts
{
    public interface IIdGeneratorBookmarkModelHelper
    {
        string GenerateId(string path);
        string GetPath(string id);
        string SetId(System.Collections.Generic.IEnumerable<string> ids, string selectedFilePath);
    }
}
