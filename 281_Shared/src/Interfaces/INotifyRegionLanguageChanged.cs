namespace Shared.Interfaces
{
    /// <summary>
    /// Fragments or activities that need to listen for when the application's RegionLanguage changes and then update the UI should subscribe
    /// to using the RegionLanguage's OnFormatChanged event and sending its CallBack delegate.
    /// </summary>
    public interface INotifyRegionLanguageChanged
    {
        /// <summary>
        /// Called when the RegionLanguage format changes so that the implementer can redraw any
        /// text, numbers or dates that depend on the format.
        /// </summary>
        void ReloadOnFormatChanged();
    }
}
