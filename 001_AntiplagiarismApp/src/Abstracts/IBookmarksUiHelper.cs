/*
 * Declares the contract for building a BookmarkModel from a header, an id, a count, a button style
 * and two event handlers.
 */
using AntiplagiarismApp.Models;
using System.Windows;
using System.Windows.Input;

namespace AntiplagiarismApp.Abstracts
{
    public interface IBookmarksUiHelper
    {
        BookmarkModel CreateNewBookmark(string headerName, string id, RoutedEventHandler removeTab_Click, int countBookmarks, Style buttonStyle, MouseButtonEventHandler dpBookmark_MouseLeftButtonDown);
    }
}
