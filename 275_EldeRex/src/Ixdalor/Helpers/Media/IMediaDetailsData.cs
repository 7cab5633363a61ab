/*
 * Read-only media details. IsMultipleDate sits beside DateTaken, and the album name is paired with
 * an enabled flag.
 */
using Core.Sys;

namespace Ixdalor.Helpers.Media
{
    public interface IMediaDetailsData
    {
        string Name { get; }
        string TakenBy { get; }
        string Description { get; }
        XWDateTime DateTaken { get; }
        bool IsMultipleDate { get; }

        string AlbumName { get; }
        bool AlbumEnabled { get; }
    }
}
