using System.Windows;
using System.Windows.Media;

namespace DorveLia
{
    /// <summary>
    /// Helpers for the visual tree.
    /// </summary>
    public static class UIHelpers
    {
        /// <summary>
        /// Depth-first search below parent for the first element of type T with the given Name;
        /// null when there is none.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null) return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                FrameworkElement element = child as FrameworkElement;
                if (child is T && element != null && element.Name == childName) return (T)child;
                T found = FindChild<T>(child, childName);
                if (found != null) return found;
            }
            return null;
        }
    }
}
