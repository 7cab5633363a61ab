using Core.Sys;

namespace Shared.Project
{
    /// <summary>
    /// An interface representing a video.
    /// </summary>
    public interface IVideoModel : IMediaModel
    {
        /// <summary>
        /// Gets or sets the application ID, links the video
        /// with the estimate data.
        /// </summary>
        string ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the project ID, links the video
        /// with the estimate data.
        /// </summary>
        string ProjectID { get; set; }

        /// <summary>
        /// Gets the name of the bitmap representing and thumbnailing
        /// this video. This bitmap is readonly and cannot be overwritten.
        /// </summary>
        string StillImageName { get; }

        /// <summary>
        /// Gets the path of the still image of this video.
        /// </summary>
        string StillImagePath { get; }

        /// <summary>
        /// Gets the still image file.
        /// </summary>
        byte[] StillImageBytes { get; }

        /// <summary>
        /// Gets or sets the duration in seconds of this video.
        /// </summary>
        int Duration { get; set; }
    }
}
