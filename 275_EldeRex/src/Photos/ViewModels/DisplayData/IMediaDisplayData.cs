/*
 * Base media entry that ListDiffUtil can diff, with album id, media and thumbnail guids and a
 * photo path; the photo and video entries extend it.
 */
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Photos.ViewModels.DisplayData
{
    public interface IMediaDisplayData :
        ListDiffUtil<IMediaDisplayData>.IListDiffUtilItem
    {
        string AlbumId { get; }

        string MediaGuid { get; }

        string ThumbnailGuid { get; }

        string PhotoPath { get; }
    }
}
