using System.Windows;
using System.Windows.Media;

namespace Ixrerio.UI.ControlCenter.VisualTree
{
    /// <summary>
    /// Static helpers that walk the WPF visual tree up to ancestors or down to descendants.
    /// </summary>
    public class VisualTreeHelpers
    {
        /// <summary>
        /// Finds an ancestor of the given type in the UI tree.
        /// </summary>
        /// <typeparam name="T"> The type of the ancestor we're searching for.</typeparam>
        /// <param name="current">The node to start the search from.</param>
        /// <returns>The first ancestor of type T, otherwise null.</returns>
        public static T FindAncestor<T>(DependencyObject current) where T : DependencyObject
        {
            // The search starts at the parent, so current itself is never returned even when it is
            // a T.
            current = VisualTreeHelper.GetParent(current);

            while (current != null)
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            };
            return null;
        }

        /// <summary>
        /// Finds an ancestor of a specified type inside a visual tree.
        /// </summary>
        /// <typeparam name="T"> The type of the ancestor we're searching for.</typeparam>
        /// <param name="current">The node to start the search from.</param>
        /// <param name="lookupItem">The ancestor instance to look for.</param>
        /// <returns>The given instance if it is current or one of its ancestors, otherwise null.</returns>
        public static T FindAncestor<T>(DependencyObject current, T lookupItem) where T : DependencyObject
        {
            // Unlike the overload above, current itself is checked first; the walk returns
            // lookupItem only if it lies on the path up to the root.
            while (current != null)
            {
                if (current is T && current == lookupItem)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            };
            return null;
        }

        /// <summary>
        /// Finds an ancestor of a specified type inside a visual tree.
        /// </summary>
        /// <typeparam name="T"> The type of the ancestor we're searching for.</typeparam>
        /// <param name="current">The node to start the search from.</param>
        /// <param name="parentName">The name of the visual tree ancestor.</param>
        /// <returns>The ancestor of type T with the specified name, otherwise null.</returns>
        public static T FindAncestor<T>(DependencyObject current, string parentName) where T : DependencyObject
        {
            while (current != null)
            {
                // A null or empty name matches the first T, and current itself is included in the
                // search.
                if (!string.IsNullOrEmpty(parentName))
                {
                    var frameworkElement = current as FrameworkElement;
                    // Elements that are not a FrameworkElement carry no Name, so with a name given
                    // they never match.
                    if ((current is T) && (frameworkElement != null) && (frameworkElement.Name == parentName))
                    {
                        return (T)current;
                    }
                }
                else if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            return null;
        }

        /// <summary>
        /// Finds a child of a given item in the visual tree.
        /// </summary>
        /// <typeparam name="T">The type of the child we are looking for.</typeparam>
        /// <param name="parent">The parent item that is used to do the search.</param>
        /// <param name="childName">The child's name (optional).</param>
        /// <returns>The first child of the parent item that matches the given type and the given name,otherwise null.</returns>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }
            T element = null;
            var childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // A child that is not a T cannot match, but its descendants still can.
                if (child as T == null)
                {
                    element = FindChild<T>(child, childName);
                    if (element != null)
                    {
                        break;
                    }
                    continue;
                }

                if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        element = (T)child;
                        break;
                    }
                    // A T with the wrong name does not stop the search; its own subtree is
                    // searched too.
                    element = FindChild<T>(child, childName);
                    if (element != null)
                    {
                        break;
                    }
                    continue;
                }
                // With no name given, the first T found is returned.
                element = (T)child;
                break;
            }
            return element;
        }

        /// <summary>
        /// Finds a child of a given item in the visual tree.
        /// </summary>
        /// <typeparam name="T">The type of the child we are looking for.</typeparam>
        /// <param name="parent">The parent item that is used to do the search.</param>
        /// <returns>The first child of the parent item that matches the given type, otherwise null.</returns>
        public static T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }
            T element = null;
            var childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child as T == null)
                {
                    element = FindChild<T>(child);
                    if (element != null)
                    {
                        break;
                    }
                    continue;
                }
                element = (T)child;
                break;
            }
            return element;
        }
    }
}
