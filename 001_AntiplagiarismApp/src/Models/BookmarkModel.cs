/*
 * Pairs a tab item with the bookmark control that is placed as that tab's content.
 */
using System.Windows.Controls;
using AntiplagiarismApp.Views.AntiplagiarismBookmark;

namespace AntiplagiarismApp.Models
{
    public class BookmarkModel
    {
        public TabItem TabItem { get; set; }
        public AntiplagiarismBookmarkControl AntiplagiarismBookmarkControl { get; set; }
    }
}
