using System;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Message asking for the images window to be shown.
    /// </summary>
    public class DisplayImagesWindowMessage
    {
        /// <summary>
        /// Called when the DisplayImagesWindow has been closed.
        /// </summary>
        public Action OnWindowClosed { get; set; }

        /// <summary>
        /// Folder the window opens on first.
        /// </summary>
        public string DefaultFolderId { get; set; }
    }
}
