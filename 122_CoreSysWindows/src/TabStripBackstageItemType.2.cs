/*
 * Kinds of item a tab strip backstage holds; Group, first, is the zero default.
 */
namespace Core.Sys.Windows
{
    /// <summary>
    /// The TabStripBackstageItemType enumeration
    /// </summary>
    public enum TabStripBackstageItemType
    {
        Group,
        Link,
        Switch,
        Separator,
        Split,
        Label,
        View
    }
}
