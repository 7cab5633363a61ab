namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// Marks a view holder whose row gets no divider line from <see cref="DividerItemDecoration"/>.
    /// </summary>
    public interface INoDividerViewHolder
    {
    }
}
