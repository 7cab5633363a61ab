/*
 * Depth-first, pre-order search of a visual tree for the first FrameworkElement whose Name matches
 * exactly, returning null if none matches.
 */
using Core.Sys;
using System.Windows;
using System.Windows.Media;

namespace Core.UI
{
    public static class HelperExtensions
    {
        [CanBeNull]
        public static object GetTemplateChildByName([NotNull] this DependencyObject parent, [NotNull] string childName)
        {
            for (int x = 0; x < VisualTreeHelper.GetChildrenCount(parent); x++)
            {
                // Children that are not FrameworkElements are neither matched nor searched, so
                // elements below them are never found.
                if (VisualTreeHelper.GetChild(parent, x) is FrameworkElement)
                {
                    FrameworkElement element = VisualTreeHelper.GetChild(parent, x) as FrameworkElement;
                    if (string.Compare(element.Name, childName) == 0)
                        return element;
                    object ret = GetTemplateChildByName(element, childName);
                    if (ret != null)
                        return ret;
                }
            }

            return null;
        }
    }
}
