namespace Ixrerio.UI.Low
{
    /// <summary>
    /// Initialize type for the TabStrip.
    /// </summary>
    public enum TabStripInitType
    {
        /// <summary>
        /// Initialize the TabPages and Controls as they are loaded with the
        /// scalar controls. The TabPages and Controls are designed to be very thin
        /// in that no object storage is created for them.
        /// </summary>
        DataContext = 0,

        /// <summary>
        /// Initialize the TabPages in each Load event. This option will store the data
        /// for each Page so that it will only have to be as data is changed.
        /// </summary>
        Initialize = 1,

        /// <summary>
        /// Initialize the TabPages and Controls as they are loaded with the
        /// scalar controls. The TabPages and Controls are designed to be very thin
        /// in that no object storage is created for them. If a non-required feature
        /// is not shown, it will not be created.
        /// </summary>
        LazyDataContext = 2,

        /// <summary>
        /// Initialize the TabPages in each Load event. This option will store the data
        /// for each Page so that it will only have to be as data is changed. If an
        /// unused feature is not shown, it will not be created.
        /// </summary>
        LazyInitialize = 3
    }

    /// <summary>
    /// Style of toggle button in the tab strip.
    /// </summary>
    public enum TabStripButtonState
    {
        /// <summary>
        /// Invisible.
        /// </summary>
        Hidden,

        /// <summary>
        /// Normal state.
        /// </summary>
        Normal,

        /// <summary>
        /// Highlighted state.
        /// </summary>
        Highlight,

        /// <summary>
        /// Selected state.
        /// </summary>
        Selected
    }
}
