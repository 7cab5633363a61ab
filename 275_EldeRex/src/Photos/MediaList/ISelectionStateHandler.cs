/*
 * Holds selection mode and selected photo ids as settable values and selected indexes as
 * read-only, and tests whether one view holder is selected.
 */
using EldeRex.Photos.ViewModels.DisplayData;

namespace EldeRex.Photos.MediaList
{
    public interface ISelectionStateHandler
    {
        bool IsPhotoSelected(PhotoViewHolder viewHolder, IThumbnailDisplayData data);

        bool InSelectionMode { get; set; }

        string[] SelectedPhotoIds { get; set; }

        int[] SelectedIndexes { get; }
    }
}
