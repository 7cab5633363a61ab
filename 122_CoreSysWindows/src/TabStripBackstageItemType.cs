namespace Core.Sys.Windows
{
    /// <summary>
    /// SYS Note: Enumeration describes a Item in a <see cref="TabStripBackstageItem"/>
    /// </summary>
    public enum TabStripBackstageItemType
    {
        /// <summary>
        /// The item is a updateable button, say for unsent mail.
        /// </summary>
        UpdatingButton,
        /// <summary>
        /// The item is a label
        /// </summary>
        Label,
        /// <summary>
        /// The item is a group, or a name of a section in the backstage
        /// </summary>
        Group,
        /// <summary>
        /// The item is just a blank separator.
        /// </summary>
        Separator,
        /// <summary>
        /// The item is a menu link item that may or may not have children.
        /// </summary>
        Link,
        /// <summary>
        /// The item is a horizontal rule.
        /// </summary>
        HeaderLink,
        /// <summary>
        ///The item is a tree view.
        /// </summary>
        TreeView
    }
}
