namespace EldeRex.Photos.ViewModels.DisplayData
{
    /// <summary>
    /// What AlbumsViewModel posts once media have been moved to another album.
    /// </summary>
    public class MoveToAlbumResult
    {
        public string DestinationAlbumId { get; set; }

        public string DestinationAlbumName { get; set; }

        /// <summary>The guids of the media that were moved.</summary>
        public string[] MovedImageGuids { get; set; }
    }
}
