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
        public bool Looping { get; set; }
        public string DataSource { get; private set; }
        public event EventHandler Completion;
        public event EventHandler Prepared;
        public event EventHandler<ErrorEventArgs> Error;
        public static MediaPlayer Create(Context context, Android.Net.Uri uri) { var p = new MediaPlayer(); p.SetDataSource(context, uri); p.Prepare(); return p; }
        public static MediaPlayer Create(Context context, int resid) { var p = new MediaPlayer(); p.Prepare(); return p; }
        public void SetDataSource(string path) => DataSource = path;
        public void SetDataSource(Context context, Android.Net.Uri uri) => DataSource = uri?.ToString();
        public void SetDataSource(Java.IO.FileDescriptor fd) => DataSource = "fd";
        public void SetAudioStreamType(Stream streamtype) { }
        public void SetAudioAttributes(AudioAttributes attributes) { }
        public void SetVolume(float leftVolume, float rightVolume) { }
        public void SetDisplay(ISurfaceHolder sh) { }
        public void Prepare() { prepared?.OnPrepared(this); Prepared?.Invoke(this, EventArgs.Empty); }
        public void PrepareAsync() => Android.App.ActivityHost.Post(Prepare);
        public void Start()
        {
            IsPlaying = true;
            Android.App.ActivityHost.Post(() => { if (!IsPlaying) return; IsPlaying = false; CurrentPosition = Duration; completion?.OnCompletion(this); Completion?.Invoke(this, EventArgs.Empty); });
        }
        public void Pause() => IsPlaying = false;
        public void Stop() => IsPlaying = false;
        public void Reset() { IsPlaying = false; DataSource = null; CurrentPosition = 0; }
        public void Release() => IsPlaying = false;
        public void SeekTo(int msec) => CurrentPosition = msec;
        public void SetOnCompletionListener(IOnCompletionListener listener) => completion = listener;
        public void SetOnPreparedListener(IOnPreparedListener listener) => prepared = listener;
        public void SetOnErrorListener(IOnErrorListener listener) => error = listener;
        public interface IOnCompletionListener : IJavaObject { void OnCompletion(MediaPlayer mp); }
        public interface IOnPreparedListener : IJavaObject { void OnPrepared(MediaPlayer mp); }
        public interface IOnErrorListener : IJavaObject { bool OnError(MediaPlayer mp, MediaError what, int extra); }
        public class ErrorEventArgs : EventArgs { public bool Handled { get; set; } public MediaError What { get; set; } public int Extra { get; set; } }
    }

    public enum MediaError { Unknown = 1, ServerDied = 100, Io = -1004, Malformed = -1007, Unsupported = -1010, TimedOut = -110 }
    public enum MediaRecorderInfo { Unknown = 1, MaxDurationReached = 800, MaxFilesizeReached = 801 }
    public enum Stream { VoiceCall = 0, System = 1, Ring = 2, Music = 3, Alarm = 4, Notification = 5 }
    public enum AudioSource { Default = 0, Mic = 1, Camcorder = 5, VoiceRecognition = 6 }
    public enum OutputFormat { Default = 0, ThreeGpp = 1, Mpeg4 = 2, AmrNb = 3, AacAdts = 6 }
    public enum AudioEncoder { Default = 0, AmrNb = 1, AmrWb = 2, Aac = 3, HeAac = 4 }
    public enum VideoSource { Default = 0, Camera = 1, Surface = 2 }
    public enum VideoEncoder { Default = 0, H263 = 1, H264 = 2, Mpeg4Sp = 3 }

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
        public void SetAudioEncodingBitRate(int bitRate) { }
        public void SetAudioSamplingRate(int samplingRate) { }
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
        public int MaxAmplitude => 0;
        public interface IOnInfoListener : IJavaObject { void OnInfo(MediaRecorder mr, MediaRecorderInfo what, int extra); }
    }

    public class AudioAttributes : Java.Lang.Object { }
    public class AudioManager : Java.Lang.Object { public int GetStreamVolume(Stream streamType) => 0; }

    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation", TagImageWidth = "ImageWidth", TagImageLength = "ImageLength", TagDatetime = "DateTime";
        public const int OrientationUndefined = 0, OrientationNormal = 1, OrientationRotate90 = 6, OrientationRotate180 = 3, OrientationRotate270 = 8;
        readonly Dictionary<string, string> tags = new Dictionary<string, string>();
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

    public class MediaScannerConnection : Java.Lang.Object
    {
        public static void ScanFile(Context context, string[] paths, string[] mimeTypes, IOnScanCompletedListener callback) { }
        public interface IOnScanCompletedListener : IJavaObject { void OnScanCompleted(string path, Android.Net.Uri uri); }
    }

    public class MediaMetadataRetriever : Java.Lang.Object
    {
        public void SetDataSource(string path) { }
        public void SetDataSource(Context context, Android.Net.Uri uri) { }
        public string ExtractMetadata(MetadataKey keyCode) => null;
        public Android.Graphics.Bitmap GetFrameAtTime(long timeUs) => null;
        public Android.Graphics.Bitmap FrameAtTime => GetFrameAtTime(-1);
        public void Release() { }
    }

    public enum MetadataKey { Duration = 9, VideoWidth = 18, VideoHeight = 19, VideoRotation = 24 }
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
            public IList<Size> SupportedPictureSizes => new List<Size>();
            public IList<Size> SupportedVideoSizes => new List<Size>();
            public IList<string> SupportedFocusModes => new List<string>();
            public string FocusMode { get; set; }
            public void SetPreviewSize(int width, int height) { }
            public void SetPictureSize(int width, int height) { }
            public void SetRotation(int rotation) { }
        }
        public class Size : Java.Lang.Object { public int Width; public int Height; }
    }

    public enum CameraFacing { Back = 0, Front = 1 }
    public enum SensorType { Accelerometer = 1, MagneticField = 2, Orientation = 3, Gyroscope = 4, RotationVector = 11, Gravity = 9 }
    public enum SensorDelay { Fastest = 0, Game = 1, Ui = 2, Normal = 3 }
    public enum SensorStatus { Unreliable = 0, AccuracyLow = 1, AccuracyMedium = 2, AccuracyHigh = 3 }

    /// <summary>No sensors: GetDefaultSensor answers null and listeners never hear anything.</summary>
    public class SensorManager : Java.Lang.Object
    {
        public Sensor GetDefaultSensor(SensorType type) => null;
        public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay rate) => false;
        public void UnregisterListener(ISensorEventListener listener) { }
        public void UnregisterListener(ISensorEventListener listener, Sensor sensor) { }
        public static bool GetRotationMatrix(float[] r, float[] i, float[] gravity, float[] geomagnetic) => false;
        public static float[] GetOrientation(float[] r, float[] values) => values;
        public static void GetRotationMatrixFromVector(float[] r, float[] rotationVector) { }
    }

    public class Sensor : Java.Lang.Object { public SensorType Type { get; set; } }
    public class SensorEvent : Java.Lang.Object { public Sensor Sensor; public IList<float> Values = new List<float>(); public long Timestamp; }
    public interface ISensorEventListener : IJavaObject { void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy); void OnSensorChanged(SensorEvent e); }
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
        public double Altitude { get; set; }
        public float Accuracy { get; set; }
        public long Time { get; set; }
        public bool HasAccuracy => Accuracy > 0;
        public float DistanceTo(Location dest)
        {
            const double R = 6371000;
            double dLat = (dest.Latitude - Latitude) * Math.PI / 180, dLon = (dest.Longitude - Longitude) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(Latitude * Math.PI / 180) * Math.Cos(dest.Latitude * Math.PI / 180) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return (float)(R * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a)));
        }
    }

    /// <summary>No location provider is enabled and no fix is known.</summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps", NetworkProvider = "network", PassiveProvider = "passive";
        public bool IsProviderEnabled(string provider) => false;
        public Location GetLastKnownLocation(string provider) => null;
        public IList<string> GetProviders(bool enabledOnly) => new List<string>();
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener) { }
        public void RemoveUpdates(ILocationListener listener) { }
    }

    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }
    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Android.OS.Bundle extras);
    }

    /// <summary>No geocoder service is present.</summary>
    public class Geocoder : Java.Lang.Object
    {
        public Geocoder(Context context) { }
        public static bool IsPresent => false;
        public IList<Address> GetFromLocation(double latitude, double longitude, int maxResults) => new List<Address>();
        public IList<Address> GetFromLocationName(string locationName, int maxResults) => new List<Address>();
        public System.Threading.Tasks.Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults) => System.Threading.Tasks.Task.FromResult<IList<Address>>(new List<Address>());
        public System.Threading.Tasks.Task<IList<Address>> GetFromLocationNameAsync(string locationName, int maxResults) => System.Threading.Tasks.Task.FromResult<IList<Address>>(new List<Address>());
    }

    public class Address : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Locality { get; set; }
        public string AdminArea { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string Thoroughfare { get; set; }
        public string SubThoroughfare { get; set; }
        public int MaxAddressLineIndex => -1;
        public string GetAddressLine(int index) => null;
    }
}

namespace Android.Telephony
{
    /// <summary>No phone: no network operator, no signal.</summary>
    public class TelephonyManager : Java.Lang.Object
    {
        public static TelephonyManager FromContext(Context context) => new TelephonyManager();
        public string NetworkOperatorName => "";
        public string Line1Number => null;
        public PhoneType PhoneType => PhoneType.None;
        public SimState SimState => SimState.Absent;
        public void Listen(PhoneStateListener listener, PhoneStateListenerFlags events) { }
    }

    public enum PhoneType { None = 0, Gsm = 1, Cdma = 2, Sip = 3 }
    public enum SimState { Unknown = 0, Absent = 1, Ready = 5 }
    [Flags] public enum PhoneStateListenerFlags { None = 0, SignalStrengths = 256, CallState = 32, ServiceState = 1, DataConnectionState = 64 }

    public class PhoneStateListener : Java.Lang.Object
    {
        public virtual void OnSignalStrengthsChanged(SignalStrength signalStrength) { }
    }

    public class SignalStrength : Java.Lang.Object
    {
        public int Level => 0;
        public int GsmSignalStrength => 99;
        public bool IsGsm => false;
    }

    public static class PhoneNumberUtils
    {
        public static string FormatNumber(string source, string defaultCountryIso) => source;
        public static string NormalizeNumber(string phoneNumber) => new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(phoneNumber ?? "", c => char.IsDigit(c) || c == '+')));
    }
}

namespace Android.Speech
{
    /// <summary>No speech recogniser is installed.</summary>
    public class SpeechRecognizer : Java.Lang.Object
    {
        public static bool IsRecognitionAvailable(Context context) => false;
        public static SpeechRecognizer CreateSpeechRecognizer(Context context) => new SpeechRecognizer();
        public void SetRecognitionListener(IRecognitionListener listener) { }
        public void StartListening(Intent recognizerIntent) { }
        public void StopListening() { }
        public void Cancel() { }
        public void Destroy() { }
        public const string ResultsRecognition = "results_recognition";
    }

    public interface IRecognitionListener : IJavaObject { }

    public static class RecognizerIntent
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";
        public const string ExtraResults = "android.speech.extra.RESULTS";
        public const string ExtraPartialResults = "android.speech.extra.PARTIAL_RESULTS";
        public const string ExtraLanguage = "android.speech.extra.LANGUAGE";
        public const string ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL";
        public const string LanguageModelFreeForm = "free_form";
        public const string ExtraPrompt = "android.speech.extra.PROMPT";
        public const string ExtraMaxResults = "android.speech.extra.MAX_RESULTS";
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
        public Account[] GetAccounts() => new Account[0];
        public Account[] GetAccountsByType(string type) => new Account[0];
        /// <summary>No authenticator is here: the future's Result throws AuthenticatorException.</summary>
        public IAccountManagerFuture GetAuthToken(Account account, string authTokenType, Android.OS.Bundle options, Android.App.Activity activity, IAccountManagerCallback callback, Android.OS.Handler handler) => new NoAuthenticatorFuture();
        public IAccountManagerFuture GetAuthToken(Account account, string authTokenType, Android.OS.Bundle options, bool notifyAuthFailure, IAccountManagerCallback callback, Android.OS.Handler handler) => new NoAuthenticatorFuture();
        public void InvalidateAuthToken(string accountType, string authToken) { }
        sealed class NoAuthenticatorFuture : Java.Lang.Object, IAccountManagerFuture
        {
            public bool IsCancelled => false;
            public bool IsDone => true;
            public bool Cancel(bool mayInterruptIfRunning) => false;
            public Java.Lang.Object Result => throw new AuthenticatorException("No authenticator for this account type.");
        }
    }

    public interface IAccountManagerFuture : IJavaObject
    {
        bool IsCancelled { get; }
        bool IsDone { get; }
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
    public enum ThumbnailKind { MiniKind = 1, FullScreenKind = 2, MicroKind = 3 }

    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionSettings = "android.settings.SETTINGS";
        public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
        public static class Global
        {
            public const string AirplaneModeOn = "airplane_mode_on";
            public static int GetInt(ContentResolver cr, string name, int def) => def;
            public static int GetInt(ContentResolver cr, string name) => 0;
            public static string GetString(ContentResolver cr, string name) => null;
        }
        public static class Secure
        {
            public const string AndroidId = "android_id";
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? "0000000000000000" : null;
        }
        public static class System
        {
            public static int GetInt(ContentResolver cr, string name, int def) => def;
        }
    }

    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";
        public const string ExtraOutput = "output";
        public const string ExtraVideoQuality = "android.intent.extra.videoQuality";
        public const string ExtraDurationLimit = "android.intent.extra.durationLimit";
        public static class Images
        {
            public static class Media
            {
                public static readonly Android.Net.Uri ExternalContentUri = Android.Net.Uri.Parse("content://media/external/images/media");
                public static Android.Graphics.Bitmap GetBitmap(ContentResolver cr, Android.Net.Uri url) => Android.Graphics.BitmapFactory.DecodeFile(url.Path);
                public static string InsertImage(ContentResolver cr, string imagePath, string name, string description) => null;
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
        public static class MediaColumns
        {
            public const string Data = "_data", DisplayName = "_display_name", Size = "_size", MimeType = "mime_type";
        }
    }

    public static class OpenableColumns
    {
        public const string DisplayName = "_display_name", Size = "_size";
    }

    public static class ContactsContract
    {
        public static class Contacts { public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.contacts/contacts"); }
    }
}
