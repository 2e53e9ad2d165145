/*
 * Declares lookups that take an AntiplagiarismBookmarkControl and return either its
 * FileTabItemViewModel or its id string.
 */
using AntiplagiarismApp.ViewModels;
using AntiplagiarismApp.Views.AntiplagiarismBookmark;

namespace AntiplagiarismApp.Abstracts.Queries
{
    public interface IFileTabItemQuery
    {
        FileTabItemViewModel GetByAntiplagiarismTabControl(AntiplagiarismBookmarkControl elem);
        string GetIdByAntiplagiarismTabControl(AntiplagiarismBookmarkControl antiplagiarismTabControl);
    }
}
