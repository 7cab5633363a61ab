// A plain stand-in of the Android API (Mono.Android's Android.OS namespace) for running the app's own code under Mono:
// Bundle is a plain key/value map, Handler.Post runs on the host's UI queue (ActivityHost), Build names a stand-in device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Runtime;

namespace Android.OS
{
    [Flags]
    public enum ParcelableWriteFlags { None = 0, ReturnValue = 1 }

    public interface IParcelable : IJavaObject
    {
        int DescribeContents();
        void WriteToParcel(Parcel dest, ParcelableWriteFlags flags);
    }

    public interface IParcelableCreator : IJavaObject
    {
        Java.Lang.Object CreateFromParcel(Parcel source);
        Java.Lang.Object[] NewArray(int size);
    }

    /// <summary>Values written in order and read back in the same order.</summary>
    /// <summary>A descriptor of a file a content resolver opened; here the host file the uri's path names.</summary>
    public class ParcelFileDescriptor : Java.Lang.Object, Java.IO.ICloseable
    {
        internal ParcelFileDescriptor(string path) { FileDescriptor = new Java.IO.FileDescriptor(path); }
        public Java.IO.FileDescriptor FileDescriptor { get; }
        /// <summary>
        /// Android's Close releases the descriptor; this stub's Close does nothing.
        /// </summary>
        public void Close() { }
    }

    public sealed class Parcel : Java.Lang.Object
    {
        readonly List<object> values = new List<object>();
        int position;
        public void Recycle() { }
        /// <summary>
        /// A read of a kind other than the next written value gives the default and does not move
        /// on, unlike Android's untyped parcel, which reads whatever bytes come next.
        /// </summary>
        T Next<T>() => position < values.Count && values[position] is T t ? (T)values[position++] : default(T);
        public void WriteString(string val) => values.Add(val);
        public void WriteInt(int val) => values.Add(val);
        public void WriteDouble(double val) => values.Add(val);
        public void WriteByte(sbyte val) => values.Add(val);
        public void WriteBundle(Bundle val) => values.Add(val);
        public void WriteList(System.Collections.IList val) => values.Add(val);
        public void WriteIntArray(int[] val) => values.Add(val);
        public void WriteStringArray(string[] val) => values.Add(val);
        public string ReadString() => Next<string>();
        public int ReadInt() => Next<int>();
        public double ReadDouble() => Next<double>();
        public sbyte ReadByte() => Next<sbyte>();
        /// <summary>Reads an int array written by WriteIntArray into the given array (of the same length).</summary>
        public void ReadIntArray(int[] val) { var a = Next<int[]>(); if (a != null) Array.Copy(a, val, Math.Min(a.Length, val.Length)); }
    }

    public class BaseBundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> map = new Dictionary<string, object>();
        public BaseBundle() { }
        public int Size() => map.Count;
        public bool IsEmpty => map.Count == 0;
        public bool ContainsKey(string key) => map.ContainsKey(key);
        public void Clear() => map.Clear();
        public void Remove(string key) => map.Remove(key);
        public Java.Lang.Object Get(string key) => map.TryGetValue(key, out var v) ? Wrap(v) : null;
        static Java.Lang.Object Wrap(object v)
        {
            switch (v)
            {
                case null: return null;
                case Java.Lang.Object o: return o;
                case string s: return new Java.Lang.String(s);
                case bool b: return new Java.Lang.Boolean(b);
                case int i: return new Java.Lang.Integer(i);
                case long l: return new Java.Lang.Long(l);
                case double d: return new Java.Lang.Double(d);
                // Other values, arrays among them, come back as their ToString text, where
                // Android's Get gives the stored object itself.
                default: return new Java.Lang.String(v.ToString());
            }
        }
        protected T Read<T>(string key, T defaultValue) => key != null && map.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public void PutString(string key, string value) => map[key] = value;
        public void PutInt(string key, int value) => map[key] = value;
        public void PutLong(string key, long value) => map[key] = value;
        public void PutDouble(string key, double value) => map[key] = value;
        public void PutBoolean(string key, bool value) => map[key] = value;
        public void PutStringArray(string key, string[] value) => map[key] = value;
        public void PutIntArray(string key, int[] value) => map[key] = value;
        public void PutLongArray(string key, long[] value) => map[key] = value;
        public void PutBooleanArray(string key, bool[] value) => map[key] = value;
        public string GetString(string key) => Read<string>(key, null);
        public string GetString(string key, string defaultValue) => Read(key, defaultValue);
        public int GetInt(string key) => Read(key, 0);
        public int GetInt(string key, int defaultValue) => Read(key, defaultValue);
        public long GetLong(string key) => Read(key, 0L);
        public long GetLong(string key, long defaultValue) => Read(key, defaultValue);
        public double GetDouble(string key) => Read(key, 0.0);
        public double GetDouble(string key, double defaultValue) => Read(key, defaultValue);
        public bool GetBoolean(string key) => Read(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Read(key, defaultValue);
        public string[] GetStringArray(string key) => Read<string[]>(key, null);
        public int[] GetIntArray(string key) => Read<int[]>(key, null);
        public bool[] GetBooleanArray(string key) => Read<bool[]>(key, null);
    }

    /// <summary>A plain key/value map (the values are kept as given, not flattened).</summary>
    public sealed class Bundle : BaseBundle, IParcelable
    {
        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) PutAll(b); }
        public Bundle(Java.Lang.ClassLoader loader) { }
        public static readonly Bundle Empty = new Bundle();
        public void PutAll(Bundle bundle) { foreach (var kv in bundle.map) map[kv.Key] = kv.Value; }
        public void PutFloat(string key, float value) => map[key] = value;
        public void PutByteArray(string key, byte[] value) => map[key] = value;
        public void PutFloatArray(string key, float[] value) => map[key] = value;
        // Android's bundle takes a null key as any other (275's navigators save their first, unnamed page under it); here it holds nothing, as Read gives nothing for it.
        public void PutBundle(string key, Bundle value) { if (key != null) map[key] = value; }
        public void PutParcelable(string key, IParcelable value) => map[key] = value;
        public void PutParcelableArray(string key, IParcelable[] value) => map[key] = value;
        public void PutSerializable(string key, Java.IO.ISerializable value) => map[key] = value;
        public void PutStringArrayList(string key, IList<string> value) => map[key] = value?.ToList();
        public void PutCharSequence(string key, Java.Lang.ICharSequence value) => map[key] = value;
        public float GetFloat(string key) => Read(key, 0f);
        public float GetFloat(string key, float defaultValue) => Read(key, defaultValue);
        public byte[] GetByteArray(string key) => Read<byte[]>(key, null);
        public float[] GetFloatArray(string key) => Read<float[]>(key, null);
        public Bundle GetBundle(string key) => Read<Bundle>(key, null);
        public Java.Lang.Object GetParcelable(string key) => Read<IParcelable>(key, null) as Java.Lang.Object;
        public IList<string> GetStringArrayList(string key) => Read<List<string>>(key, null);
        public int DescribeContents() => 0;
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) => dest.WriteBundle(this);
    }

    public sealed class PersistableBundle : BaseBundle
    {
        public PersistableBundle() { }
    }

    public interface IBinder : IJavaObject { }

    public class Binder : Java.Lang.Object, IBinder
    {
        public Binder() { }
    }

    /// <summary>The UI thread's message loop: here the host's queue (ActivityHost.Post).</summary>
    public sealed class Looper : Java.Lang.Object
    {
        static readonly Looper main = new Looper();
        public static Looper MainLooper => main;
        public static void Prepare() { }
        /// <summary>
        /// Android gives the looper's thread; this stub gives null.
        /// </summary>
        public Java.Lang.Thread Thread => null;
    }

    [Register("android/os/Handler", DoNotGenerateAcw = true)]
    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        public Handler(Looper looper) { }
        /// <summary>
        /// The callback is not kept, unlike Android, which passes messages to it.
        /// </summary>
        public Handler(Action<Message> handler) { }
        protected Handler(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Looper Looper => Looper.MainLooper;
        public bool Post(Action action) { Android.App.ActivityHost.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable r) => Post(r.Run);
        public bool PostDelayed(Action action, long delayMillis) { Android.App.ActivityHost.PostDelayed(action, delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) => PostDelayed(r.Run, delayMillis);
        public void RemoveCallbacks(Action action) => Android.App.ActivityHost.RemoveCallbacks(action);
        /// <summary>
        /// Does nothing here, so a runnable already posted still runs; Android removes its pending
        /// posts.
        /// </summary>
        public void RemoveCallbacks(Java.Lang.IRunnable r) { }
        /// <summary>
        /// Android removes every pending callback and message for a null token; this stub removes
        /// none.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) { }
        public bool HasMessages(int what) => false;
    }

    public sealed class Message : Java.Lang.Object
    {
        public int What { get; set; }
        public Java.Lang.Object Obj { get; set; }
    }

    [Register("android/os/HandlerThread", DoNotGenerateAcw = true)]
    public class HandlerThread : Java.Lang.Thread
    {
        public HandlerThread(string name) { Name = name; }
        protected HandlerThread(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Android gives the thread's own looper; here it is the main looper, so work posted
        /// through it runs on the host's UI queue.
        /// </summary>
        public Looper Looper => Looper.MainLooper;
        public bool Quit() => true;
    }

    public enum BuildVersionCodes
    {
        Base = 1, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30,
        S = 31,
    }

    /// <summary>The device the app runs on: a stand-in device of the newest API level the app tests for.</summary>
    public static class Build
    {
        public static string Model => "Mono";
        public static string Manufacturer => "Mono";
        public static string Brand => "Mono";
        public static string Device => "mono";
        public static string Product => "mono";
        public static string Serial => "unknown";
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
            public static string Release => "9";
            public static int Sdk => (int)SdkInt;
        }
    }

    public static class Environment
    {
        public static string DirectoryDownloads = "Download";
        public static Java.IO.File DataDirectory => new Java.IO.File(Android.App.ActivityHost.DataDirectory);
    }

    /// <summary>Runs DoInBackground on a worker and OnPostExecute on the host's UI queue.</summary>
    public abstract class AsyncTask : Java.Lang.Object
    {
        protected AsyncTask() { }
        protected AsyncTask(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] native_parms);
        protected virtual void OnPreExecute() { }
        protected virtual void OnPostExecute(Java.Lang.Object result) { }
        protected virtual void OnProgressUpdate(params Java.Lang.Object[] native_values) { }
        protected virtual void OnCancelled() { }
        public bool IsCancelled { get; private set; }
        /// <summary>
        /// Always true and interrupts nothing; Android returns false for a task already finished or
        /// cancelled.
        /// </summary>
        public bool Cancel(bool mayInterruptIfRunning) { IsCancelled = true; return true; }
        /// <summary>
        /// Android drops progress published after Cancel; this stub still posts it.
        /// </summary>
        protected void PublishProgress(params Java.Lang.Object[] values) => Android.App.ActivityHost.Post(() => OnProgressUpdate(values));
        internal virtual Java.Lang.Object Background(object[] @params) => DoInBackground(Array.ConvertAll(@params ?? new object[0], p => p as Java.Lang.Object));
        internal void Run(object[] @params)
        {
            OnPreExecute();
            Task.Run(() => Background(@params)).ContinueWith(t => Android.App.ActivityHost.Post(() =>
            {
                if (IsCancelled) OnCancelled();
                else OnPostExecute(t.Result);
            }));
        }
        /// <summary>
        /// Android throws on a second Execute and runs tasks one at a time by default; here each
        /// call starts another Task.Run.
        /// </summary>
        public AsyncTask Execute(params Java.Lang.Object[] @params) { Run(@params); return this; }
    }

    public abstract class AsyncTask<TParams, TProgress, TResult> : AsyncTask
    {
        protected AsyncTask() { }
        protected AsyncTask(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected abstract TResult RunInBackground(params TParams[] @params);
        protected sealed override Java.Lang.Object DoInBackground(params Java.Lang.Object[] native_parms) => null;
        internal override Java.Lang.Object Background(object[] @params) => new Result(RunInBackground(Array.ConvertAll(@params ?? new object[0], p => (TParams)p)));
        protected override void OnPostExecute(Java.Lang.Object result) => OnPostExecute(result is Result r ? r.Value : default(TResult));
        protected virtual void OnPostExecute(TResult result) { }
        protected virtual void OnProgressUpdate(params TProgress[] values) { }
        protected void PublishProgress(params TProgress[] values) => Android.App.ActivityHost.Post(() => OnProgressUpdate(values));
        public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params) { Run(Array.ConvertAll(@params ?? new TParams[0], p => (object)p)); return this; }
        sealed class Result : Java.Lang.Object { public Result(TResult value) { Value = value; } public TResult Value { get; } }
    }
}

namespace Android.OS
{
    /// <summary>The kinds of path pattern an IntentFilter's data path can be (Xamarin's enum of PatternMatcher's constants).</summary>
    public enum Pattern { Literal = 0, Prefix = 1, SimpleGlob = 2 }

    public class PatternMatcher : Java.Lang.Object
    {
        public const Pattern PatternLiteral = Pattern.Literal, PatternPrefix = Pattern.Prefix, PatternSimpleGlob = Pattern.SimpleGlob;
        public PatternMatcher(string pattern, Pattern type) { Path = pattern; Type = type; }
        public string Path { get; }
        public Pattern Type { get; }
        /// <summary>
        /// A simple glob is matched as a literal here, so '*' and '.' are plain characters, unlike
        /// Android.
        /// </summary>
        public bool Match(string str) => Type == Pattern.Prefix ? str != null && str.StartsWith(Path, StringComparison.Ordinal) : str == Path;
    }
}
