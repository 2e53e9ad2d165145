// Stand-in for the MahApps.Metro UI library (not served here): the controls the program uses,
// as plain WPF controls.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }

    public class MetroProgressBar : ProgressBar
    {
    }

    /// <summary>
    /// An indeterminate activity indicator while IsActive is set.
    /// </summary>
    public class ProgressRing : ProgressBar
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            nameof(IsActive), typeof(bool), typeof(ProgressRing),
            new PropertyMetadata(false, (d, e) => ((ProgressRing)d).IsIndeterminate = (bool)e.NewValue));

        public ProgressRing()
        {
            Height = 10;
            Width = 200;
        }

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }
    }

    public static class TreeHelper
    {
        /// <summary>
        /// The nearest ancestor of type T, or null.
        /// </summary>
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            var parent = GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = GetParent(parent);
            }

            return parent as T;
        }

        private static DependencyObject GetParent(DependencyObject child)
        {
            return LogicalTreeHelper.GetParent(child)
                ?? (child is Visual ? VisualTreeHelper.GetParent(child) : null);
        }
    }
}
