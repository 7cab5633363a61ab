/*
 * Wraps an Android Uri as thumbnail data, using its last path segment as the identifier and giving
 * no label.
 */
using Android.Net;
using EldeRex.Photos.ViewModels.DisplayData;

namespace EldeRex.Photos.MediaList
{
	public class UriAdapterData : IThumbnailDisplayData
	{
		public Uri Uri { get; }

		public string Identifier => Uri.LastPathSegment;

		public string Label => null;

		public UriAdapterData(Uri uri)
		{
			Uri = uri;
		}
	}
}
