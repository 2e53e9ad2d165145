/*
 * Builds the WPF pieces of one closable bookmark tab and returns them together in a BookmarkModel:
 * a header DockPanel holding a label and an image button, and a TabItem whose content is a new
 * AntiplagiarismBookmarkControl. The caller supplies the close and header-click handlers, the
 * button style and a counter used in the control's name. The same id goes into the Tag of both the
 * header panel and the TabItem, so the tab can be found from either.
 */
using System;
using AntiplagiarismApp.Models;
using AntiplagiarismApp.Views.AntiplagiarismBookmark;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using AntiplagiarismApp.Abstracts;

namespace AntiplagiarismApp.Helpers
{
    public class BookmarksUiHelper : IBookmarksUiHelper
    {
        public BookmarkModel CreateNewBookmark(
            string headerName, 
            string id, 
            RoutedEventHandler removeTab_Click, 
            int bookmarkCounter, 
            Style buttonStyle,
            MouseButtonEventHandler dpBookmark_MouseLeftButtonDown)
        {
            var dockPanel = new DockPanel
            {
                Tag = id
            };
                    
            var label = new Label
            {
                Content = headerName,
            };
                    
            var image = new Image
            {
                Width = 16,
                Height = 16,
                Source = new BitmapImage(new Uri(@"/Images/remove-symbol-black.png", UriKind.RelativeOrAbsolute))
            };
                    
            var button = new Button
            {
                Style = buttonStyle,
                Content = image
            };
            // The close handler receives this button as sender; the id is held by the parent panel
            // and TabItem, not by the button.
            button.Click += removeTab_Click;
                    
            DockPanel.SetDock(label, Dock.Left);
            dockPanel.Children.Add(label);
            dockPanel.Children.Add(button);
            // The handler named for MouseLeftButtonDown is attached to PreviewMouseLeftButtonUp,
            // so it runs when the mouse button is released.
            dockPanel.PreviewMouseLeftButtonUp += dpBookmark_MouseLeftButtonDown;
                    
            var antiplagiarismBookmarkControl =
                new AntiplagiarismBookmarkControl
                {
                    Name = "NewBookmark" + bookmarkCounter
                };
            var newTabItem = new TabItem
            {
                Header = dockPanel,
                Content = antiplagiarismBookmarkControl,
                Style = null,
                Tag = id
            };
            
            return new BookmarkModel
            {
                AntiplagiarismBookmarkControl = antiplagiarismBookmarkControl,
                TabItem = newTabItem
            };
        }
    }
}
