/*
 * Supplies ExoPlayer with two renderers: a MediaCodec audio renderer followed by a MediaCodec
 * video renderer. Both are built on the stored context and the default codec selector, and the
 * player's handler, DRM manager and event listeners are passed through to them.
 */
using Android.Content;
using Android.OS;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.Audio;
using Com.Google.Android.Exoplayer2.Drm;
using Com.Google.Android.Exoplayer2.Mediacodec;
using Com.Google.Android.Exoplayer2.Metadata;
using Com.Google.Android.Exoplayer2.Text;
using Com.Google.Android.Exoplayer2.Video;

namespace EldeRex.Photos.Video.ExoPlayer
{
    internal class MediaRenderersFactory : Java.Lang.Object, IRenderersFactory
    {
        /// <summary>
        /// Shared by both renderers; false means clear samples in protected streams are not played
        /// before keys are available.
        /// </summary>
        private const bool PlayClearSamplesWithoutKeys = false;
        private const int AllowedJoiningTimeInMilliseconds = 0;
        private const int MaxDroppedFramesToNotify = 0;

        private readonly Context _context;

        public MediaRenderersFactory(Context context)
        {
            _context = context;
        }

        public IRenderer[] CreateRenderers(Handler handler, IVideoRendererEventListener videoRendererEventListener, IAudioRendererEventListener audioRendererEventListener, ITextOutput textOutput, IMetadataOutput metadataOutput, IDrmSessionManager drmSessionManager)
        {
            // The text and metadata outputs are accepted but get no renderer, so subtitle and
            // metadata tracks are not rendered.
            return new IRenderer[] { new MediaCodecAudioRenderer(_context, MediaCodecSelector.Default, drmSessionManager, PlayClearSamplesWithoutKeys, handler, audioRendererEventListener), new MediaCodecVideoRenderer(_context, MediaCodecSelector.Default, AllowedJoiningTimeInMilliseconds, drmSessionManager, PlayClearSamplesWithoutKeys, handler, videoRendererEventListener, MaxDroppedFramesToNotify) };
        }
    }
}
