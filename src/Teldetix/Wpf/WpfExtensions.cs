using System.Windows;
using System.Windows.Media;

namespace Teldetix.Wpf
{
    /// <summary>
    /// Searches of the visual tree.
    /// </summary>
    public static class WpfExtensions
    {
        /// <summary>
        /// The nearest ancestor of type T, or null.
        /// </summary>
        public static T FindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            var parent = child is Visual ? VisualTreeHelper.GetParent(child) : LogicalTreeHelper.GetParent(child);
            if (parent == null)
                return null;
            return parent as T ?? parent.FindParent<T>();
        }

        /// <summary>
        /// The first descendant of type T, depth first, or null.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            return parent.FindVisualChild<T>(null);
        }

        /// <summary>
        /// The first descendant of type T with the given name (any name when null), or null.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject parent, string name) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found && (name == null || (child as FrameworkElement)?.Name == name))
                    return found;
                var descendant = child.FindVisualChild<T>(name);
                if (descendant != null)
                    return descendant;
            }
            return null;
        }
    }
}
