namespace Core.Sys
{
    /// <summary>
    /// A view that reloads what it shows on demand (Ixrerio.UI.Low's TabStrip.RefreshPages calls it on each page that
    /// has it). Written from its callers and implementers (137, 149, 088); no file of the tree holds it.
    /// </summary>
    public interface IRefresh
    {
        void Refresh();
    }
}
