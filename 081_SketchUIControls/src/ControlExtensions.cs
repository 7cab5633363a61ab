using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Sketch.UI.Controls
{
    /// <summary>
    /// Helpers for locating ancestors and template parts of WPF elements.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Tries the logical parent, then the owning ItemsControl of an item container, then the
        /// visual tree; returns null if all three find nothing.
        /// </summary>
        public static ItemsControl FindItemsControlParent(this FrameworkElement target)
        {
            //Method 1: use the parent as the answer
            ItemsControl container = target.Parent as ItemsControl;
            if (container != null)
                return container;

            //Method 2: ask the ItemsControl that owns the item container
            container = ItemsControl.ItemsControlFromItemContainer(target);
            if (container != null)
                return container;

            //Method 3: walk up the visual tree
            return FindVisualParent<ItemsControl>(target);
        }

        /// <summary>
        /// Recursive walk up the visual tree; returns null once it reaches the root or a
        /// non-FrameworkElement ancestor, since the cast below then yields null.
        /// </summary>
        public static T FindVisualParent<T>(FrameworkElement target) where T : FrameworkElement
        {
            if (target == null)
                return null;
            // The parent is read before checking the type, so target itself is never returned even
            // if it is a T.
            DependencyObject depObj = VisualTreeHelper.GetParent(target);
            T parent = depObj as T;

            if (parent != null)
                return parent;

            return FindVisualParent<T>(depObj as FrameworkElement);
        }

        /// <summary>
        /// Finds and returns a ControlTemplate child in the Visual Tree of the passed
        /// control with type T and name templatePartName.
        /// </summary>
        /// <param name="target">The Control to search for the template part.</param>
        /// <param name="templatePartName">The name of the template part.</param>
        /// <returns>The template part with the specified name.</returns>
        public static T GetTemplateChild<T>(this Control target, string templatePartName) where T : FrameworkElement
        {
            if (target == null)
                throw new ArgumentNullException("target", "Cannot get the templtae child of a null object");

            // A templated control has no visual children until its template is applied, so null is
            // returned before then.
            int childrenCount = VisualTreeHelper.GetChildrenCount(target);
            if (childrenCount == 0)
                return null;

            // The template root is assumed to be the first visual child and a FrameworkElement;
            // FindName resolves names in that template's namescope.
            FrameworkElement frm = (FrameworkElement)VisualTreeHelper.GetChild(target, 0);

            return frm.FindName(templatePartName) as T;
        }
    }
}
