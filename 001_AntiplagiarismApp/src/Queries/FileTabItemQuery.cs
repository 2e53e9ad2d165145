/*
 * Finds tab view models in a shared observable collection. The lookup key is the id stored in the
 * Tag of the TabItem that hosts a given bookmark control.
 */
using System;
using System.Linq;
using BusinessLayers.Collections;
using AntiplagiarismApp.Abstracts.Queries;
using AntiplagiarismApp.ViewModels;
using System.Windows.Controls;
using System.Windows;
using AntiplagiarismApp.Views.AntiplagiarismBookmark;

namespace AntiplagiarismApp.Queries
{
    public class FileTabItemQuery : IFileTabItemQuery
    {
        private readonly ObservableRangeCollection<FileTabItemViewModel> _filesTabItem;

        public FileTabItemQuery(ObservableRangeCollection<FileTabItemViewModel> filesTabItem)
        {
            _filesTabItem = filesTabItem;
        }

        public FileTabItemViewModel GetByAntiplagiarismTabControl(AntiplagiarismBookmarkControl antiplagiarismBookmarkControl)
        {
            if (antiplagiarismBookmarkControl == null) throw new ArgumentNullException(nameof(antiplagiarismBookmarkControl));

            try
            {
                // The control's Parent must be a TabItem with a non-null Tag, or the cast or
                // ToString throws; Single fails on no match or on more than one.
                return _filesTabItem.Single(elem => elem.Id == ((TabItem)antiplagiarismBookmarkControl.Parent).Tag.ToString());
            }
            catch (InvalidOperationException ex)
            {
                // Only Single's no-match and duplicate failures reach this point; they are logged
                // and turned into null.
                Logger.Error("Failed to get FileTabItemViewModel by AntiplagiarismBookmarkControl", ex);
                return null;
            }
        }

        public string GetIdByAntiplagiarismTabControl(AntiplagiarismBookmarkControl antiplagiarismTabControl)
        {
            // Returns the same Tag string that the lookup above compares against Id.
            var id = ((TabItem)antiplagiarismTabControl.Parent).Tag.ToString();
            return id;
        }
    }
}
