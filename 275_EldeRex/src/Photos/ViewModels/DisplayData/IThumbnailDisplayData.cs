/*
 * Thumbnail entry with an Android Uri, an identifier string and a label.
 */
using Android.Net;

namespace EldeRex.Photos.ViewModels.DisplayData
{
    public interface IThumbnailDisplayData
    {
        Uri Uri { get; }
        string Identifier { get; }
        string Label { get; }
    }
}
