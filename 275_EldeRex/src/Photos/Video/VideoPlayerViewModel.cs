/*
 * Holds one ExoPlayer for the video screen and fetches the video's stream data, tying both to the
 * view model's lifetime. InitPlayer wires a bandwidth meter, a cookie-bearing HTTP source, a media
 * source chosen by the URI's extension and an adaptive track selector into a prepared player. That
 * player starts as soon as it can and lives until ReleaseExoPlayer or OnCleared releases it.
 * Separately, StartVideoStreamLinkDownload fetches the stream response on a worker thread with
 * retries. It caches the response and posts it to VideoStream, or posts a localized error to
 * ErrorMessage once every try has failed.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.Source;
using Com.Google.Android.Exoplayer2.Source.Hls;
using Com.Google.Android.Exoplayer2.Trackselection;
using Com.Google.Android.Exoplayer2.Upstream;
using Com.Google.Android.Exoplayer2.Util;
using Shared.Networking.Errors;
using Shared.Networking.S3;
using Shared.Res;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalterel.Core.Project;
using EldeRex.AndroidShared.LiveData;
using EldeRex.Photos.Video.ExoPlayer;

namespace EldeRex.Photos.Video
{
    /// <summary>
    /// View model for <see cref="VideoPlayerActivity"/>.
    /// </summary>
    /// <seealso cref="Android.Arch.Lifecycle.AndroidViewModel" />
    /// <seealso cref="System.IDisposable" />
    public class VideoPlayerViewModel : Android.Arch.Lifecycle.AndroidViewModel
    {
        /// <summary>
        /// The retry loop runs while attempts &lt;= 2, so the S3 call is made up to three times.
        /// </summary>
        private const int MaxAttempts = 2;
        /// <summary>
        /// Each cookie dictionary must hold both this entry and CookieValue; a missing one makes
        /// the indexer throw.
        /// </summary>
        private const string CookieKey = "key";
        private const string CookieValue = "value";
        /// <summary>
        /// Compared ignoring case against the end of the URI path, so a query string after the
        /// extension does not hide a playlist link.
        /// </summary>
        private const string HlsExtension = ".m3u8";

        /// <summary>
        /// Receives the cached or freshly downloaded stream response, posted from the worker
        /// thread.
        /// </summary>
        private readonly SingleLiveEvent<Ixrerio.Data.NetworkingModels.VideoAttachmentStreamResponse> _videoStream = new SingleLiveEvent<Ixrerio.Data.NetworkingModels.VideoAttachmentStreamResponse>();
        private readonly SingleLiveEvent<string> _errorMessage = new SingleLiveEvent<string>();

        private IS3Client _s3Client;
        /// <summary>
        /// Set while a download is in flight so repeated start requests do not issue a second
        /// request.
        /// </summary>
        private bool _isDownloadingLink;

        /// <summary>
        /// Gets the video stream response.
        /// </summary>
        public ILiveData<Ixrerio.Data.NetworkingModels.VideoAttachmentStreamResponse> VideoStream => _videoStream;

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public ILiveData<string> ErrorMessage => _errorMessage;

        /// <summary>
        /// Gets the active <see cref="SimpleExoPlayer"/>.
        /// </summary>
        public SimpleExoPlayer ActivePlayer { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoPlayerViewModel"/> class.
        /// </summary>
        /// <param name="application">The application instance.</param>
        public VideoPlayerViewModel(Android.App.Application application)
            : base(application)
        {
            // The S3 client comes from the shared IoC container rather than a constructor
            // argument.
            _s3Client = Shared.IoC.IoCContainer.Instance.Resolve<IS3Client>();
        }

        /// <summary>
        /// Initializes the player based upon video attachment url.
        /// </summary>
        /// <param name="videoUri">The video URI to use as a media source.</param>
        /// <param name="cookies">The cookies needed for the video request if any are needed.</param>
        /// <returns>The simple exo player to configure with a surface view.</returns>
        public SimpleExoPlayer InitPlayer(string videoUri, List<Dictionary<string, string>> cookies = null)
        {
            // An existing player is returned as is, so a later call's URI and cookies are ignored
            // until ReleaseExoPlayer clears it.
            if (ActivePlayer != null)
            {
                return ActivePlayer;
            }

            // One meter is shared by the HTTP source, the data source and the track selector, so
            // measured throughput drives adaptive track choice.
            var bandwidthMeter = CreateDefaultBandwidthMeter();
            var httpDataSourceFactory = CreateDefaultHttpDataSourceFactory(cookies, bandwidthMeter);
            var mediaSource = CreateMediaSourceForUriString(videoUri, httpDataSourceFactory, bandwidthMeter);
            var trackSelector = CreateTrackSelector(bandwidthMeter);

            // Kept in ActivePlayer so the caller can attach a surface and OnCleared can release
            // it.
            ActivePlayer = CreateSimpleExoPlayer(mediaSource, trackSelector);

            return ActivePlayer;
        }

        private DefaultBandwidthMeter CreateDefaultBandwidthMeter()
        {
            var initialBitrateEstimate = GetInitialBitrateEstimate();
            return new DefaultBandwidthMeter.Builder()
                .SetInitialBitrateEstimate(initialBitrateEstimate)
                .Build();
        }

        /// <summary>
        /// Gives the meter a starting guess before any transfer has been measured: 5,400,000 on a
        /// connected Wi-Fi network, 1,000,000 otherwise.
        /// </summary>
        private long GetInitialBitrateEstimate()
        {
            try
            {
                // ActiveNetworkInfo can be null with no network; any exception here is swallowed
                // and the lower estimate is used.
                var connectivityManager = (ConnectivityManager)(Application as Context).GetSystemService(Context.ConnectivityService);
                if (connectivityManager.ActiveNetworkInfo.IsConnected && connectivityManager.ActiveNetworkInfo.Type == ConnectivityType.Wifi)
                {
                    return 5400000L;
                }
            }
            catch { }

            return 1000000L;
        }

        private DefaultHttpDataSourceFactory CreateDefaultHttpDataSourceFactory(List<Dictionary<string, string>> cookies, ITransferListener transferListener)
        {
            var context = Application as Context;
            // The user agent is built from the app's package name, and the meter is registered as
            // transfer listener to observe downloads.
            var httpFactory = new DefaultHttpDataSourceFactory(Util.GetUserAgent(context, context.PackageName), transferListener);
            AddCookies(httpFactory, cookies);
            return httpFactory;
        }

        private void AddCookies(DefaultHttpDataSourceFactory httpDataSourceFactory, List<Dictionary<string, string>> cookies)
        {
            // With null cookies no header is set; an empty list sets an empty Cookie header.
            if (cookies != null)
            {
                var builder = new System.Text.StringBuilder();

                foreach (var cookie in cookies)
                {
                    // Two entries {key:a, value:1} and {key:b, value:2} give "a=1;b=2;".
                    builder.Append(cookie[CookieKey].ToString()).Append("=").Append(cookie[CookieValue].ToString()).Append(";");
                }

                // Applied as a default request property, so every HTTP request from this factory
                // carries the cookies, including HLS segment requests.
                httpDataSourceFactory.DefaultRequestProperties.Set("Cookie", builder.ToString());
            }
        }

        private IMediaSource CreateMediaSourceForUriString(string mediaUriString, DefaultHttpDataSourceFactory defaultHttpDataSourceFactory, ITransferListener transferListener)
        {
            // Wraps the HTTP factory so non-HTTP URIs such as local files are also readable, while
            // HTTP(S) goes through the cookie-bearing factory.
            var dataSourceFactory = new DefaultDataSourceFactory(Application as Context, transferListener, defaultHttpDataSourceFactory);

            return CreateMediaSource(mediaUriString, dataSourceFactory);
        }

        private IMediaSource CreateMediaSource(string mediaUriString, DefaultDataSourceFactory dataSourceFactory)
        {
            var mediaUri = Uri.Parse(mediaUriString);
            if ((mediaUri.Path ?? mediaUriString).EndsWith(HlsExtension, System.StringComparison.InvariantCultureIgnoreCase))
            {
                return new HlsMediaSource.Factory(dataSourceFactory).CreateMediaSource(mediaUri);
            }

            // Other URIs are read progressively with the MP4-only extractor set, so container
            // formats other than MP4 are not recognized.
            return new ExtractorMediaSource.Factory(dataSourceFactory).SetExtractorsFactory(new MediaExtractorsFactory()).CreateMediaSource(mediaUri);
        }

        private TrackSelector CreateTrackSelector(DefaultBandwidthMeter bandwidthMeter)
        {
            return new DefaultTrackSelector(new AdaptiveTrackSelection.Factory(bandwidthMeter));
        }

        private SimpleExoPlayer CreateSimpleExoPlayer(IMediaSource mediaSource, TrackSelector trackSelector)
        {
            var exoPlayer = ExoPlayerFactory.NewSimpleInstance(Application as Context, trackSelector);
            // Passing false for both flags keeps the player's existing position and state when the
            // source is attached.
            exoPlayer.Prepare(mediaSource, resetPosition: false, resetState: false);
            // Playback begins automatically once enough data is buffered.
            exoPlayer.PlayWhenReady = true;

            return exoPlayer;
        }

        /// <summary>
        /// Method to Start the Video Streaming Url Downloading.
        /// </summary>
        /// <param name="applicationId">The application id the video used.</param>
        /// <param name="projectId">The project id we want to download.</param>
        /// <param name="fileName">The file name we want to download</param>
        public void StartVideoStreamLinkDownload(string applicationId, string projectId, string fileName)
        {
            // The download runs on a thread pool task and is not awaited; results arrive only
            // through VideoStream or ErrorMessage.
            Task.Run(() => DownloadLinkAsync(new S3AttachmentKey(applicationId, projectId, fileName)));
        }

        private async Task DownloadLinkAsync(S3AttachmentKey key)
        {
            // A response downloaded earlier is re-posted without a network call, so a recreated
            // screen gets it again.
            if (_response != null)
            {
                _videoStream.PostValue(_response);
            }
            else
            {
                // If a download is already running this call returns without posting; the running
                // download posts its result when it finishes.
                if (!_isDownloadingLink)
                {
                    _isDownloadingLink = true;
                    var response = await DownloadVideoResponseWithAttempts(key);

                    // A null result means all tries failed; the error has already been posted and
                    // nothing goes to VideoStream.
                    if (response != null)
                    {
                        _response = response;
                        _videoStream.PostValue(_response);
                    }

                    // Cleared afterwards so a later start request can try again when no response
                    // was cached.
                    _isDownloadingLink = false;
                }
            }
        }

        /// <summary>
        /// Cached stream response shared by all later start requests for this view model, whatever
        /// key they pass.
        /// </summary>
        private Ixrerio.Data.NetworkingModels.VideoAttachmentStreamResponse _response;

        private async Task<Ixrerio.Data.NetworkingModels.VideoAttachmentStreamResponse> DownloadVideoResponseWithAttempts(S3AttachmentKey key)
        {
            int attempts = 0;
            while (attempts <= MaxAttempts)
            {
                try
                {
                    // A successful call returns at once and ends the retry loop.
                    return await _s3Client.GetVideoStreamDataAsync(key);
                }
                catch (NetworkTaskException)
                {
                    // Only NetworkTaskException is retried; any other exception ends the task
                    // without posting to either event.
                    attempts++;
                }
            }

            // Reached after the third failed attempt.
            _errorMessage.PostValue(RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR);
            return null;
        }

        /// <summary>
        /// This method is called when this object is no longer used.
        /// Releases <see cref="SimpleExoPlayer"/> associated with this <see cref="VideoPlayerViewModel"/> instance.
        /// </summary>
        protected override void OnCleared()
        {
            base.OnCleared();
            // Runs when the view model is discarded, so the decoders and network resources held by
            // the player are freed.
            ReleaseExoPlayer();
        }

        public void ReleaseExoPlayer()
        {
            if (ActivePlayer != null)
            {
                // Playback is paused before Release, and ActivePlayer is nulled so the next
                // InitPlayer builds a new player.
                ActivePlayer.PlayWhenReady = false;
                ActivePlayer.Release();
                ActivePlayer = null;
            }
        }
    }
}
