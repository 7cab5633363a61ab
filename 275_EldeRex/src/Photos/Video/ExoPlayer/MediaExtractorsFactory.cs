using Com.Google.Android.Exoplayer2.Extractor;
using Com.Google.Android.Exoplayer2.Extractor.Mp4;

namespace EldeRex.Photos.Video.ExoPlayer
{
    /// <summary>
    /// Factory class to use with <see cref="ExtractorMediaSource.Factory.SetExtractorsFactory(IExtractorsFactory)"/>.
    /// </summary>
    /// <seealso cref="Java.Lang.Object" />
    /// <seealso cref="Com.Google.Android.Exoplayer2.Extractor.IExtractorsFactory" />
    internal class MediaExtractorsFactory : Java.Lang.Object, IExtractorsFactory
    {
        /// <summary>
        /// Creates new extractors so that custom ones can be used if needed.
        /// </summary>
        /// <returns>An array of <see cref="IExtractor"/>s to use.</returns>
        public IExtractor[] CreateExtractors()
        {
            // Returns a new extractor on each call, since extractors hold per-stream parsing
            // state.
            return new IExtractor[] { new Mp4Extractor() };
        }
    }
}
