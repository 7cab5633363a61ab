// A plain stand-in of the Android API (Mono.Android's Android.Media, Android.Hardware, Android.Locations,
// Android.Telephony, Android.Speech, Android.Accounts, Android.Provider namespaces) for running the app's own code under
// Mono. There are no devices here: no camera (NumberOfCameras is 0, Open throws as with no camera), no sensors, no
// location fix, no phone, no speech recogniser, no accounts; media players and recorders keep their state, play nothing
// and record nothing (a player "completes" at once when started).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        IOnCompletionListener completion;
        IOnPreparedListener prepared;
        IOnErrorListener error;
        public MediaPlayer() { }
        public bool IsPlaying { get; private set; }
        public int Duration { get; private set; }
        public int CurrentPosition { get; private set; }
        public string DataSource { get; private set; }
        public event EventHandler Completion;
        public event EventHandler Prepared;
        public event EventHandler<ErrorEventArgs> Error;
        public static MediaPlayer Create(Context context, Android.Net.Uri uri) { var p = new MediaPlayer(); p.SetDataSource(context, uri); p.Prepare(); return p; }
        /// <summary>
        /// The resource id is ignored, so DataSource stays null; Android's Create loads the raw
        /// resource and returns null when it cannot.
        /// </summary>
        public static MediaPlayer Create(Context context, int resid) { var p = new MediaPlayer(); p.Prepare(); return p; }
        public void SetDataSource(string path) => DataSource = path;
        public void SetDataSource(Context context, Android.Net.Uri uri) => DataSource = uri?.ToString();
        public void SetDataSource(Java.IO.FileDescriptor fd) => DataSource = "fd";
        public void Prepare() { prepared?.OnPrepared(this); Prepared?.Invoke(this, EventArgs.Empty); }
        public void Start()
        {
            IsPlaying = true;
            // Duration is never set, so it stays 0, and completion sets CurrentPosition to 0;
            // Android plays the media and gives its length in Duration. The posted completion is
            // skipped when Pause, Stop, Reset or Release has cleared IsPlaying first.
            Android.App.ActivityHost.Post(() => { if (!IsPlaying) return; IsPlaying = false; CurrentPosition = Duration; completion?.OnCompletion(this); Completion?.Invoke(this, EventArgs.Empty); });
        }
        public void Pause() => IsPlaying = false;
        public void Stop() => IsPlaying = false;
        public void Reset() { IsPlaying = false; DataSource = null; CurrentPosition = 0; }
        /// <summary>
        /// Release only clears IsPlaying, and the player keeps working; on Android, later calls on
        /// a released player throw IllegalStateException.
        /// </summary>
        public void Release() => IsPlaying = false;
        public void SeekTo(int msec) => CurrentPosition = msec;
        public void SetOnCompletionListener(IOnCompletionListener listener) => completion = listener;
        public void SetOnPreparedListener(IOnPreparedListener listener) => prepared = listener;
        public interface IOnCompletionListener : IJavaObject { void OnCompletion(MediaPlayer mp); }
        public interface IOnPreparedListener : IJavaObject { void OnPrepared(MediaPlayer mp); }
        public interface IOnErrorListener : IJavaObject { bool OnError(MediaPlayer mp, MediaError what, int extra); }
        public class ErrorEventArgs : EventArgs { public bool Handled { get; set; } public MediaError What { get; set; } public int Extra { get; set; } }
    }

    public enum MediaError { Unknown = 1 }
    public enum MediaRecorderInfo { Unknown = 1, MaxDurationReached = 800 }
    public enum Stream { System = 1, Alarm = 4, Notification = 5 }
    public enum AudioSource { Default = 0, Mic = 1 }
    public enum OutputFormat { Default = 0, ThreeGpp = 1, Mpeg4 = 2, AmrNb = 3 }
    public enum AudioEncoder { Default = 0, AmrNb = 1 }
    public enum VideoSource { Default = 0, Camera = 1, Surface = 2 }
    public enum VideoEncoder { Default = 0, H264 = 2 }

    /// <summary>A recorder with no microphone or camera: Start writes an empty output file, Stop ends it.</summary>
    public class MediaRecorder : Java.Lang.Object
    {
        string output;
        IOnInfoListener info;
        public void SetAudioSource(AudioSource audioSource) { }
        public void SetVideoSource(VideoSource videoSource) { }
        public void SetOutputFormat(OutputFormat outputFormat) { }
        public void SetAudioEncoder(AudioEncoder audioEncoder) { }
        public void SetVideoEncoder(VideoEncoder videoEncoder) { }
        public void SetOutputFile(string path) => output = path;
        public void SetMaxDuration(int maxDurationMs) { }
        public void SetVideoSize(int width, int height) { }
        public void SetVideoFrameRate(int rate) { }
        public void SetVideoEncodingBitRate(int bitRate) { }
        public void SetOrientationHint(int degrees) { }
        public void SetPreviewDisplay(Surface sv) { }
        public void SetCamera(Android.Hardware.Camera c) { }
        public void SetOnInfoListener(IOnInfoListener listener) => info = listener;
        public void Prepare() { }
        public void Start() { if (output != null) System.IO.File.WriteAllBytes(output, new byte[0]); }
        public void Pause() { }
        public void Resume() { }
        public void Stop() { }
        public void Reset() { }
        public void Release() { }
        /// <summary>
        /// Always 0 here; Android gives the highest amplitude sampled since the last call.
        /// </summary>
        public int MaxAmplitude => 0;
        public interface IOnInfoListener : IJavaObject { void OnInfo(MediaRecorder mr, MediaRecorderInfo what, int extra); }
    }

    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation", TagImageWidth = "ImageWidth", TagImageLength = "ImageLength", TagDatetime = "DateTime";
        public const int OrientationUndefined = 0, OrientationNormal = 1, OrientationRotate90 = 6, OrientationRotate180 = 3, OrientationRotate270 = 8;
        readonly Dictionary<string, string> tags = new Dictionary<string, string>();
        /// <summary>
        /// Neither constructor reads the image, so GetAttribute gives null for every tag not set
        /// through SetAttribute on this instance, and SaveAttributes writes nothing; Android reads
        /// and writes the file's EXIF data.
        /// </summary>
        public ExifInterface(string filename) { }
        public ExifInterface(System.IO.Stream inputStream) { }
        public string GetAttribute(string tag) => tags.TryGetValue(tag, out var v) ? v : null;
        public int GetAttributeInt(string tag, int defaultValue) => int.TryParse(GetAttribute(tag), out var i) ? i : defaultValue;
        public void SetAttribute(string tag, string value) => tags[tag] = value;
        public void SaveAttributes() { }
    }

    public class ThumbnailUtils : Java.Lang.Object
    {
        public static Android.Graphics.Bitmap CreateVideoThumbnail(string filePath, Android.Provider.ThumbnailKind kind) => null;
        public static Android.Graphics.Bitmap ExtractThumbnail(Android.Graphics.Bitmap source, int width, int height) => source == null ? null : Android.Graphics.Bitmap.CreateScaledBitmap(source, width, height, true);
        public static Android.Graphics.Bitmap ExtractThumbnail(Android.Graphics.Bitmap source, int width, int height, ThumnailExtractOptions options)
        {
            var thumb = ExtractThumbnail(source, width, height);
            if (options == ThumnailExtractOptions.RecycleInput && source != null && thumb != source) source.Recycle();
            return thumb;
        }
    }

    /// <summary>Xamarin's (misspelt) name of ThumbnailUtils' options.</summary>
    [Flags] public enum ThumnailExtractOptions { None = 0, RecycleInput = 2 }

    public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4, All = 7 }

    public class RingtoneManager : Java.Lang.Object
    {
        /// <summary>The settings URI of the default sound of the type (as Android's).</summary>
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/"
            + (type == RingtoneType.Notification ? "notification_sound" : type == RingtoneType.Alarm ? "alarm_alert" : "ringtone"));
    }

    public class MediaMetadataRetriever : Java.Lang.Object
    {
        public void SetDataSource(string path) { }
        public void SetDataSource(Context context, Android.Net.Uri uri) { }
        /// <summary>
        /// Always null, as if the key were absent; Android reads the value from the media set by
        /// SetDataSource.
        /// </summary>
        public string ExtractMetadata(MetadataKey keyCode) => null;
        public Android.Graphics.Bitmap GetFrameAtTime(long timeUs) => null;
        public Android.Graphics.Bitmap FrameAtTime => GetFrameAtTime(-1);
        public void Release() { }
    }

    public enum MetadataKey { Duration = 9 }
}

namespace Android.Hardware
{
    /// <summary>The camera API: there is no camera here.</summary>
    public class Camera : Java.Lang.Object
    {
        Camera() { }
        public static int NumberOfCameras => 0;
        public static Camera Open() => null;
        public static Camera Open(int cameraId) => throw new Java.Lang.RuntimeException("Fail to connect to camera service");
        public static void GetCameraInfo(int cameraId, CameraInfo cameraInfo) => throw new Java.Lang.RuntimeException("Unknown camera ID");
        public Parameters GetParameters() => new Parameters();
        public void SetParameters(Parameters @params) { }
        public void SetPreviewDisplay(ISurfaceHolder holder) { }
        public void SetDisplayOrientation(int degrees) { }
        public void StartPreview() { }
        public void StopPreview() { }
        public void Unlock() { }
        public void Lock() { }
        public void Release() { }
        public class CameraInfo : Java.Lang.Object { public CameraFacing Facing; public int Orientation; }
        public class Parameters : Java.Lang.Object
        {
            public IList<Size> SupportedPreviewSizes => new List<Size>();
            public IList<Size> SupportedVideoSizes => new List<Size>();
            public void SetPreviewSize(int width, int height) { }
            public void SetRotation(int rotation) { }
        }
        public class Size : Java.Lang.Object { public int Width; public int Height; }
    }

    public enum CameraFacing { Back = 0, Front = 1 }
    public enum SensorType { Accelerometer = 1, MagneticField = 2, Orientation = 3, Gyroscope = 4, Gravity = 9 }

    /// <summary>No sensors: GetDefaultSensor answers null and listeners never hear anything.</summary>
    public class SensorManager : Java.Lang.Object
    {
        public Sensor GetDefaultSensor(SensorType type) => null;
    }

    public class Sensor : Java.Lang.Object { public SensorType Type { get; set; } }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object, Android.OS.IParcelable
    {
        public Location(string provider) { Provider = provider; }
        public int DescribeContents() => 0;
        public void WriteToParcel(Android.OS.Parcel dest, Android.OS.ParcelableWriteFlags flags) { }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public long Time { get; set; }
    }

    /// <summary>No location provider is enabled and no fix is known.</summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps", NetworkProvider = "network", PassiveProvider = "passive";
        public bool IsProviderEnabled(string provider) => false;
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener) { }
    }

    public enum Availability { Available = 2 }
    public interface ILocationListener : IJavaObject
    {
    }

    /// <summary>No geocoder service is present.</summary>
    public class Geocoder : Java.Lang.Object
    {
        public Geocoder(Context context) { }
        public IList<Address> GetFromLocationName(string locationName, int maxResults) => new List<Address>();
    }

    public class Address : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
    }
}

namespace Android.Telephony
{
    /// <summary>No phone: no network operator, no signal.</summary>
    public class TelephonyManager : Java.Lang.Object
    {
        public static TelephonyManager FromContext(Context context) => new TelephonyManager();
        public PhoneType PhoneType => PhoneType.None;
        public SimState SimState => SimState.Absent;
        public void Listen(PhoneStateListener listener, PhoneStateListenerFlags events) { }
    }

    public enum PhoneType { None = 0 }
    public enum SimState { Unknown = 0, Absent = 1, Ready = 5 }
    [Flags] public enum PhoneStateListenerFlags { None = 0, SignalStrengths = 256 }

    public class PhoneStateListener : Java.Lang.Object
    {
        public virtual void OnSignalStrengthsChanged(SignalStrength signalStrength) { }
    }

    public class SignalStrength : Java.Lang.Object
    {
        public int Level => 0;
    }

    public static class PhoneNumberUtils
    {
        /// <summary>
        /// Letters are dropped and a plus sign is kept wherever it stands, so "1-800-FLOWERS" gives
        /// "1800"; Android turns keypad letters into digits, giving "18003569377", and keeps a plus
        /// sign only as the first character.
        /// </summary>
        public static string NormalizeNumber(string phoneNumber) => new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(phoneNumber ?? "", c => char.IsDigit(c) || c == '+')));
    }
}

namespace Android.Speech
{
    /// <summary>No speech recogniser is installed.</summary>
    public class SpeechRecognizer : Java.Lang.Object
    {
        public static bool IsRecognitionAvailable(Context context) => false;
        public void StartListening(Intent recognizerIntent) { }
        public void StopListening() { }
        public void Cancel() { }
    }

    public static class RecognizerIntent
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";
        public const string ExtraResults = "android.speech.extra.RESULTS";
        public const string ExtraPartialResults = "android.speech.extra.PARTIAL_RESULTS";
        public const string ExtraLanguage = "android.speech.extra.LANGUAGE";
    }
}

namespace Android.Accounts
{
    public class Account : Java.Lang.Object
    {
        public Account(string name, string type) { Name = name; Type = type; }
        public string Name { get; }
        public string Type { get; }
    }

    /// <summary>No accounts are on this device.</summary>
    public class AccountManager : Java.Lang.Object
    {
        public static AccountManager Get(Context context) => new AccountManager();
        public Account[] GetAccountsByType(string type) => new Account[0];
        /// <summary>No authenticator is here: the future's Result throws AuthenticatorException.</summary>
        public IAccountManagerFuture GetAuthToken(Account account, string authTokenType, Android.OS.Bundle options, Android.App.Activity activity, IAccountManagerCallback callback, Android.OS.Handler handler) => new NoAuthenticatorFuture();
        public IAccountManagerFuture GetAuthToken(Account account, string authTokenType, Android.OS.Bundle options, bool notifyAuthFailure, IAccountManagerCallback callback, Android.OS.Handler handler) => new NoAuthenticatorFuture();
        public void InvalidateAuthToken(string accountType, string authToken) { }
        sealed class NoAuthenticatorFuture : Java.Lang.Object, IAccountManagerFuture
        {
            public bool IsCancelled => false;
            public bool Cancel(bool mayInterruptIfRunning) => false;
            public Java.Lang.Object Result => throw new AuthenticatorException("No authenticator for this account type.");
        }
    }

    public interface IAccountManagerFuture : IJavaObject
    {
        bool IsCancelled { get; }
        bool Cancel(bool mayInterruptIfRunning);
        Java.Lang.Object Result { get; }
    }

    public interface IAccountManagerCallback : IJavaObject { void Run(IAccountManagerFuture future); }

    public class AccountsException : Java.Lang.Exception
    {
        public AccountsException() { }
        public AccountsException(string message) : base(message) { }
    }

    public class AuthenticatorException : AccountsException
    {
        public AuthenticatorException() { }
        public AuthenticatorException(string message) : base(message) { }
    }

    public class OperationCanceledException : AccountsException
    {
        public OperationCanceledException() { }
        public OperationCanceledException(string message) : base(message) { }
    }
}

namespace Android.Provider
{
    public enum ThumbnailKind { MicroKind = 3 }

    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public static class Global
        {
            public const string AirplaneModeOn = "airplane_mode_on";
            public static int GetInt(ContentResolver cr, string name, int def) => def;
            /// <summary>
            /// Answers 0 for any name; Android throws Settings.SettingNotFoundException when the
            /// setting is absent.
            /// </summary>
            public static int GetInt(ContentResolver cr, string name) => 0;
            public static string GetString(ContentResolver cr, string name) => null;
        }
        public static class System
        {
            public static int GetInt(ContentResolver cr, string name, int def) => def;
        }
    }

    public static class MediaStore
    {
        public static class Images
        {
            public static class Media
            {
                public static readonly Android.Net.Uri ExternalContentUri = Android.Net.Uri.Parse("content://media/external/images/media");
                /// <summary>
                /// Decodes the file at the URI's path instead of going through the content
                /// resolver, so a media content URI gives null unless a file lies at that path;
                /// Android opens the content through the resolver.
                /// </summary>
                public static Android.Graphics.Bitmap GetBitmap(ContentResolver cr, Android.Net.Uri url) => Android.Graphics.BitmapFactory.DecodeFile(url.Path);
                public static Android.Database.ICursor Query(ContentResolver cr, Android.Net.Uri uri, string[] projection, string where, string orderBy) => cr.Query(uri, projection, where, null, orderBy);
                public static class InterfaceConsts { public const string Id = "_id"; public const string Data = "_data"; public const string DateTaken = "datetaken"; }
            }
            public static class ImageColumns { public const string DateTaken = "datetaken", Id = "_id", Data = "_data"; }
            public static class Thumbnails
            {
                public const int MiniKind = 1, MicroKind = 3;
            }
        }
        public static class Video
        {
            public static class Media
            {
                public static readonly Android.Net.Uri ExternalContentUri = Android.Net.Uri.Parse("content://media/external/video/media");
            }
        }
    }
}
