namespace Ixrerio.MP.Global.Model
{
    /// <summary>
    /// Event delegate for changes in the TagFilter
    /// </summary>
    public delegate void TagFilterChangedEventHandler(TagFilterChangedEventArgs e);
}
