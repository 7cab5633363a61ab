namespace EldeRex.Photos.ViewModels.DisplayData
{
    /// <summary>
    /// Outcome of downloading a photo (and its annotation) that AlbumsViewModel posts to the view that asked
    /// for it through GetPhotoDownloadLiveData.
    /// </summary>
    public class PhotoDownloadResult
    {
        public bool PhotoSuccess { get; set; }

        /// <summary>Position of the photo in its album.</summary>
        public int PhotoIndex { get; set; }

        public bool AnnotationSuccess { get; set; }
    }
}
