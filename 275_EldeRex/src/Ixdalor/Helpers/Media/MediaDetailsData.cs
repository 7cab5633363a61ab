
/*
 * Plain data holder implementing IMediaDetailsData, with a settable property for each media detail
 * and no logic of its own.
 */
namespace Ixdalor.Helpers.Media
{
    public class MediaDetailsData : IMediaDetailsData
    {
        public string Name { get; set; }
        public string TakenBy { get; set; }
        public string Description { get; set; }
        public Core.Sys.XWDateTime DateTaken { get; set; }
        public bool IsMultipleDate { get; set; }
        public string AlbumName { get; set; }
        public bool AlbumEnabled { get; set; }
    }
}
