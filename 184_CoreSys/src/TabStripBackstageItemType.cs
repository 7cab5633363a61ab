namespace Core.Sys
{
    using JetBrains.Annotations;

    /// <summary>
    /// TabStrip Backstage Item Type
    /// </summary>
    public enum TabStripBackstageItemType
    {
        /// <summary>
        /// Group item
        /// </summary>
        Group,

        /// <summary>
        /// Link item
        /// </summary>
        Link,

        /// <summary>
        /// Switch item
        /// </summary>
        Switch,

        /// <summary>
        /// Separator item
        /// </summary>
        Separator,

        /// <summary>
        /// Split item
        /// </summary>
        Split,

        /// <summary>
        /// Label item
        /// </summary>
        Label,

        // Named by 157 (Ixrerio.UI.Low's TabStrip), which no version of the enum held; added at the end, no number moved.
        CheckBox,
    }
}
