// A plain stand-in of ExoPlayer (Com.Google.Android.Exoplayer2 and its Source, Upstream, Trackselection, Extractor,
// Mediacodec, Audio, Video, Text, Metadata, Drm and Util namespaces) for running the app's own code under Mono: the
// player keeps its media source and play state and plays nothing (there is no media playback here).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Com.Google.Android.Exoplayer2.Source;
using Com.Google.Android.Exoplayer2.Trackselection;

namespace Com.Google.Android.Exoplayer2
{
    public interface IRenderer : IJavaObject { }
    public interface IRenderersFactory : IJavaObject
    {
        IRenderer[] CreateRenderers(Handler eventHandler, Video.IVideoRendererEventListener videoRendererEventListener, Audio.IAudioRendererEventListener audioRendererEventListener,
            Text.ITextOutput textRendererOutput, Metadata.IMetadataOutput metadataRendererOutput, Drm.IDrmSessionManager drmSessionManager);
    }

    public class SimpleExoPlayer : Java.Lang.Object
    {
        public IMediaSource MediaSource { get; private set; }
        public bool PlayWhenReady { get; set; }
        public bool IsReleased { get; private set; }
        /// <summary>
        /// Changes only through SeekTo and never advances, since nothing plays.
        /// </summary>
        public long CurrentPosition { get; private set; }
        /// <summary>
        /// Always 0 whatever source is prepared, unlike ExoPlayer, which reports the media's
        /// duration once it is known.
        /// </summary>
        public long Duration => 0;
        public float Volume { get; set; } = 1;
        public void Prepare(IMediaSource mediaSource) => MediaSource = mediaSource;
        public void Prepare(IMediaSource mediaSource, bool resetPosition, bool resetState) => MediaSource = mediaSource;
        public void SeekTo(long positionMs) => CurrentPosition = positionMs;
        /// <summary>
        /// Clears PlayWhenReady, unlike ExoPlayer, whose stop leaves PlayWhenReady as it was.
        /// </summary>
        public void Stop() => PlayWhenReady = false;
        public void Release() { PlayWhenReady = false; IsReleased = true; }
        public void SetVideoSurfaceView(global::Android.Views.SurfaceView surfaceView) { }
    }

    public static class ExoPlayerFactory
    {
        /// <summary>
        /// The context and track selector are ignored here, and in the overload below the renderers
        /// factory as well; each call gives a new idle player.
        /// </summary>
        public static SimpleExoPlayer NewSimpleInstance(Context context, TrackSelector trackSelector) => new SimpleExoPlayer();
        public static SimpleExoPlayer NewSimpleInstance(Context context, IRenderersFactory renderersFactory, TrackSelector trackSelector) => new SimpleExoPlayer();
    }
}

namespace Com.Google.Android.Exoplayer2.Source
{
    public interface IMediaSource : IJavaObject { }

    public sealed class ExtractorMediaSource : Java.Lang.Object, IMediaSource
    {
        ExtractorMediaSource(global::Android.Net.Uri uri) { Uri = uri; }
        public global::Android.Net.Uri Uri { get; }
        public sealed class Factory : Java.Lang.Object
        {
            public Factory(Upstream.IDataSourceFactory dataSourceFactory) { }
            /// <summary>
            /// The extractors factory is ignored and the same factory is returned.
            /// </summary>
            public Factory SetExtractorsFactory(Extractor.IExtractorsFactory extractorsFactory) => this;
            public ExtractorMediaSource CreateMediaSource(global::Android.Net.Uri uri) => new ExtractorMediaSource(uri);
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Source.Hls
{
    public sealed class HlsMediaSource : Java.Lang.Object, IMediaSource
    {
        HlsMediaSource(global::Android.Net.Uri uri) { Uri = uri; }
        public global::Android.Net.Uri Uri { get; }
        public sealed class Factory : Java.Lang.Object
        {
            public Factory(Upstream.IDataSourceFactory dataSourceFactory) { }
            public HlsMediaSource CreateMediaSource(global::Android.Net.Uri uri) => new HlsMediaSource(uri);
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Upstream
{
    public interface IDataSourceFactory : IJavaObject { }
    public interface ITransferListener : IJavaObject { }
    public interface IBandwidthMeter : IJavaObject { }

    public sealed class DefaultBandwidthMeter : Java.Lang.Object, IBandwidthMeter, ITransferListener
    {
        public long BitrateEstimate { get; private set; }
        public sealed class Builder : Java.Lang.Object
        {
            long estimate = 1000000;
            public Builder SetInitialBitrateEstimate(long initialBitrateEstimate) { estimate = initialBitrateEstimate; return this; }
            public DefaultBandwidthMeter Build() => new DefaultBandwidthMeter { BitrateEstimate = estimate };
        }
    }

    public sealed class DefaultHttpDataSourceFactory : Java.Lang.Object, IDataSourceFactory
    {
        public DefaultHttpDataSourceFactory(string userAgent) { UserAgent = userAgent; }
        public DefaultHttpDataSourceFactory(string userAgent, ITransferListener listener) { UserAgent = userAgent; }
        public string UserAgent { get; }
        public RequestProperties DefaultRequestProperties { get; } = new RequestProperties();
    }

    public sealed class RequestProperties : Java.Lang.Object
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public void Set(string name, string value) => values[name] = value;
        public IDictionary<string, string> Snapshot => new Dictionary<string, string>(values);
    }

    public sealed class DefaultDataSourceFactory : Java.Lang.Object, IDataSourceFactory
    {
        public DefaultDataSourceFactory(Context context, string userAgent) { }
        public DefaultDataSourceFactory(Context context, ITransferListener listener, IDataSourceFactory baseDataSourceFactory) { }
    }
}

namespace Com.Google.Android.Exoplayer2.Trackselection
{
    public abstract class TrackSelector : Java.Lang.Object { }
    public interface ITrackSelectionFactory : IJavaObject { }
    public class DefaultTrackSelector : TrackSelector
    {
        public DefaultTrackSelector() { }
        public DefaultTrackSelector(ITrackSelectionFactory adaptiveTrackSelectionFactory) { }
    }
    public class AdaptiveTrackSelection : Java.Lang.Object
    {
        public sealed class Factory : Java.Lang.Object, ITrackSelectionFactory
        {
            public Factory(Upstream.IBandwidthMeter bandwidthMeter) { }
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Extractor
{
    public interface IExtractor : IJavaObject { }
    public interface IExtractorsFactory : IJavaObject { IExtractor[] CreateExtractors(); }
}

namespace Com.Google.Android.Exoplayer2.Extractor.Mp4
{
    public sealed class Mp4Extractor : Java.Lang.Object, IExtractor { }
}

namespace Com.Google.Android.Exoplayer2.Mediacodec
{
    public interface IMediaCodecSelector : IJavaObject { }
    public static class MediaCodecSelector
    {
        public static readonly IMediaCodecSelector Default = new Selector();
        sealed class Selector : Java.Lang.Object, IMediaCodecSelector { }
    }
}

namespace Com.Google.Android.Exoplayer2.Audio
{
    public interface IAudioRendererEventListener : IJavaObject { }
    public class MediaCodecAudioRenderer : Java.Lang.Object, IRenderer
    {
        public MediaCodecAudioRenderer(Context context, Mediacodec.IMediaCodecSelector mediaCodecSelector, Drm.IDrmSessionManager drmSessionManager, bool playClearSamplesWithoutKeys, Handler eventHandler, IAudioRendererEventListener eventListener) { }
    }
}

namespace Com.Google.Android.Exoplayer2.Video
{
    public interface IVideoRendererEventListener : IJavaObject { }
    public class MediaCodecVideoRenderer : Java.Lang.Object, IRenderer
    {
        public MediaCodecVideoRenderer(Context context, Mediacodec.IMediaCodecSelector mediaCodecSelector, long allowedJoiningTimeMs, Drm.IDrmSessionManager drmSessionManager, bool playClearSamplesWithoutKeys, Handler eventHandler, IVideoRendererEventListener eventListener, int maxDroppedFramesToNotify) { }
    }
}

namespace Com.Google.Android.Exoplayer2.Text { public interface ITextOutput : IJavaObject { } }
namespace Com.Google.Android.Exoplayer2.Metadata { public interface IMetadataOutput : IJavaObject { } }
namespace Com.Google.Android.Exoplayer2.Drm { public interface IDrmSessionManager : IJavaObject { } }

namespace Com.Google.Android.Exoplayer2.Util
{
    public static class Util
    {
        /// <summary>
        /// The context is ignored and the Android release and library version are fixed, unlike
        /// ExoPlayer, which also adds the app's version name and reads the release from the device.
        /// </summary>
        public static string GetUserAgent(Context context, string applicationName) => applicationName + " (Linux;Android 9) ExoPlayerLib/2.8.4";
    }
}
