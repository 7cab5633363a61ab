/*
 * Extension methods that merge a resource dictionary into a FrameworkElement's resources, given
 * either a path or an instance.
 */
using System.Windows;
using Core.Sys;

namespace Core.UI
{
    public static class ResourceDictionaryExtensions
    {
        public static void AddResourceDictionary([NotNull] this FrameworkElement element, string resource)
        {
            AddResourceDictionary(element, ResourceDictionaryBase.GetDictionaryFromAssembly(resource));
        }

        public static void AddResourceDictionary([NotNull] this FrameworkElement element, ResourceDictionary resource)
        {
            // Null is skipped and containment is checked by reference, but each string call builds
            // a new dictionary, so repeating a path merges it again.
            if (resource != null && !element.Resources.MergedDictionaries.Contains(resource))
            {
                element.Resources.MergedDictionaries.Add(resource);
            }
        }
    }
}
