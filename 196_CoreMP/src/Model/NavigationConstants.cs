/*
 * Property-name strings matching INavigationMenuBarItem's IsSelected, IsExpanded and Visibility,
 * for use in change notifications.
 */
namespace Core.MP.Model
{
    public static class NavigationConstants
    {
        public const string PROPERTY_NAME_IS_SELECTED = "IsSelected";
        public const string PROPERTY_NAME_IS_EXPANDED = "IsExpanded";
        public const string PROPERTY_NAME_VISIBILITY = "Visibility";
    }
}
