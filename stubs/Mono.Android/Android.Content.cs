// A plain stand-in of the Android API (Mono.Android's Android.Content namespace) for running the app's own code under
// Mono: a Context whose files live under the host's data folder (ActivityHost.DataDirectory), Intents that carry their
// extras in a Bundle, SharedPreferences kept, as Android keeps them, in DATA/shared_prefs/NAME.xml (Android's <map>
// format: read at the first use of a name, written on each Commit/Apply), and StartActivity handed to the host hook.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, Append = 32768 }

    /// <summary>Which button of a dialog (Android's values).</summary>
    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000, ClearTask = 0x8000, ClearTop = 0x4000000, SingleTop = 0x20000000,
        GrantReadUriPermission = 1, ReorderToFront = 0x20000, NoAnimation = 0x10000,
    }

    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string InputMethodService = "input_method";
        public const string AccountService = "account";
        public const string ConnectivityService = "connectivity";
        public const string WindowService = "window";
        public const string WifiService = "wifi";
        public const string SensorService = "sensor";
        public const string NotificationService = "notification";
        public const string LocationService = "location";

        protected Context() { }
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual string PackageName => ActivityHost.PackageName;
        public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;
        public virtual Android.Content.Res.AssetManager Assets => Android.Content.Res.AssetManager.Instance;
        public virtual Android.Content.PM.PackageManager PackageManager => Android.Content.PM.PackageManager.Instance;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        /// <summary>
        /// A new theme is made on each read in this stub, unlike Android, where a context keeps one
        /// theme that it hands back each time.
        /// </summary>
        public virtual Android.Content.Res.Resources.Theme Theme => Resources.NewTheme();
        public virtual Java.IO.File FilesDir => ActivityHost.Dir("files");
        public virtual Java.IO.File CacheDir => ActivityHost.Dir("cache");
        public virtual Java.IO.File ExternalCacheDir => ActivityHost.Dir("external-cache");
        public virtual Java.IO.File GetExternalFilesDir(string type) => ActivityHost.Dir(type == null ? "external-files" : "external-files/" + type);
        public virtual Android.Content.PM.ApplicationInfo ApplicationInfo => new Android.Content.PM.ApplicationInfo { DataDir = ActivityHost.DataDirectory };

        public virtual string GetString(int resId) => Resources.GetString(resId);
        public virtual string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public string GetText(int resId) => Resources.GetString(resId);
        public virtual Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id);
        public virtual Android.Graphics.Color GetColor(int id) => Resources.GetColor(id);
        public virtual Android.Content.Res.TypedArray ObtainStyledAttributes(int[] attrs) => new Android.Content.Res.TypedArray();
        public virtual Android.Content.Res.TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs) => new Android.Content.Res.TypedArray(set, attrs);
        /// <summary>
        /// The default style attribute and default style resource are ignored in this stub, unlike
        /// Android, which resolves attributes through them and the theme.
        /// </summary>
        public virtual Android.Content.Res.TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new Android.Content.Res.TypedArray(set, attrs);
        /// <summary>
        /// The style resource is ignored and the array is empty in this stub, unlike Android, which
        /// reads the attributes from that style.
        /// </summary>
        public virtual Android.Content.Res.TypedArray ObtainStyledAttributes(int resid, int[] attrs) => new Android.Content.Res.TypedArray();

        public virtual Java.Lang.Object GetSystemService(string name) => ActivityHost.GetSystemService(this, name);

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

        public virtual void StartActivity(Intent intent) => ActivityHost.StartActivity(this, intent, -1, null);
        public virtual void StartActivity(Intent intent, Bundle options) => ActivityHost.StartActivity(this, intent, -1, options);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual ComponentName StartService(Intent service) { ActivityHost.StartService(this, service); return service.Component; }
        /// <summary>
        /// No service is bound and false is returned in this stub, unlike Android, which binds and
        /// returns true when the service can be reached.
        /// </summary>
        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags) => false;
        public virtual void UnbindService(IServiceConnection conn) { }
        public virtual void SendBroadcast(Intent intent) => ActivityHost.SendBroadcast(this, intent);
        public virtual void SendStickyBroadcast(Intent intent) => ActivityHost.SendBroadcast(this, intent);
        /// <summary>
        /// The body is empty in this stub, unlike Android, which removes the sticky broadcast.
        /// </summary>
        public virtual void RemoveStickyBroadcast(Intent intent) { }
        /// <summary>
        /// This stub always returns null, unlike Android, which returns the last sticky broadcast
        /// that matches the filter, if there is one.
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { ActivityHost.RegisterReceiver(this, receiver, filter); return null; }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => ActivityHost.UnregisterReceiver(receiver);
        /// <summary>
        /// Every permission reads as granted in this stub, unlike Android, which returns Denied for
        /// any permission the app has not been granted.
        /// </summary>
        public virtual Android.Content.PM.Permission CheckSelfPermission(string permission) => Android.Content.PM.Permission.Granted;
        public virtual bool DeleteFile(string name) { var f = new Java.IO.File(FilesDir, name); return f.Delete(); }
        public virtual Android.Views.Display Display => new Android.Views.Display();
    }

    [Flags]
    public enum Bind { }

    public interface IServiceConnection : IJavaObject
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        /// <summary>
        /// The base context is only stored in this stub, unlike Android's ContextWrapper, which
        /// forwards its calls to it; here calls go to the Context defaults instead.
        /// </summary>
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Context BaseContext { get; private set; }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context pkg, Type cls) : this(pkg?.PackageName ?? ActivityHost.PackageName, cls.FullName) { Type = cls; }
        public ComponentName(Context pkg, Java.Lang.Class cls) : this(pkg, cls.Type) { }
        public ComponentName(Context pkg, string cls) : this(pkg?.PackageName ?? ActivityHost.PackageName, cls) { }
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public string PackageName { get; }
        public string ClassName { get; }
        /// <summary>The managed class named, where the component was named by its type.</summary>
        public Type Type { get; }
        public string FlattenToString() => PackageName + "/" + ClassName;
        public override string ToString() => "ComponentInfo{" + FlattenToString() + "}";
    }

    /// <summary>An intent: action, data, the component it names (the activity or service type) and its extras.</summary>
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionEdit = "android.intent.action.EDIT";
        public const string ActionAirplaneModeChanged = "android.intent.action.AIRPLANE_MODE";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        readonly HashSet<string> categories = new HashSet<string>();
        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }
        public Intent(Context packageContext, Java.Lang.Class type) : this(packageContext, type.Type) { }
        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type) : this(packageContext, type) { Action = action; Data = uri; }
        /// <summary>
        /// Package and ClipData are not copied in this stub, unlike Android's copy constructor,
        /// which copies them along with the other fields.
        /// </summary>
        public Intent(Intent o)
        {
            Action = o.Action; Data = o.Data; Type = o.Type; Component = o.Component; Flags = o.Flags;
            if (o.extras != null) extras = new Bundle(o.extras);
            foreach (var c in o.categories) categories.Add(c);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ComponentName Component { get; set; }
        public ActivityFlags Flags { get; set; }
        public string Package { get; set; }
        /// <summary>
        /// With no categories added, this stub gives an empty collection, unlike Android, which
        /// gives null.
        /// </summary>
        public ICollection<string> Categories => categories;
        public ClipData ClipData { get; set; }
        public Bundle Extras => extras == null ? null : new Bundle(extras);
        Bundle X => extras ?? (extras = new Bundle());

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { categories.Add(category); return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public bool HasExtra(string name) => extras != null && extras.ContainsKey(name);
        public Intent PutExtras(Bundle extras) { if (extras != null) X.PutAll(extras); return this; }
        public Intent PutExtras(Intent src) { if (src?.extras != null) X.PutAll(src.extras); return this; }
        public void RemoveExtra(string name) => extras?.Remove(name);
        public Intent PutExtra(string name, string value) { X.PutString(name, value); return this; }
        public Intent PutExtra(string name, bool value) { X.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, int value) { X.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { X.PutLong(name, value); return this; }
        public Intent PutExtra(string name, double value) { X.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, float value) { X.PutFloat(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { X.PutBundle(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { X.PutParcelable(name, value); return this; }
        public Intent PutExtra(string name, Java.IO.ISerializable value) { X.PutSerializable(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { X.PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, int[] value) { X.PutIntArray(name, value); return this; }
        public Intent PutExtra(string name, byte[] value) { X.PutByteArray(name, value); return this; }
        public Intent PutExtra(string name, long[] value) { X.PutLongArray(name, value); return this; }
        public Intent PutExtra(string name, bool[] value) { X.PutBooleanArray(name, value); return this; }
        public Intent PutExtra(string name, Java.Lang.ICharSequence value) { X.PutCharSequence(name, value); return this; }
        public Intent PutExtra(string name, IParcelable[] value) { X.PutParcelableArray(name, value); return this; }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { X.PutStringArrayList(name, value); return this; }
        public string GetStringExtra(string name) => extras?.GetString(name);
        public bool GetBooleanExtra(string name, bool defaultValue) => extras == null ? defaultValue : extras.GetBoolean(name, defaultValue);
        public int GetIntExtra(string name, int defaultValue) => extras == null ? defaultValue : extras.GetInt(name, defaultValue);
        public Bundle GetBundleExtra(string name) => extras?.GetBundle(name);
        public string[] GetStringArrayExtra(string name) => extras?.GetStringArray(name);
        public int[] GetIntArrayExtra(string name) => extras?.GetIntArray(name);
        public IList<string> GetStringArrayListExtra(string name) => extras?.GetStringArrayList(name);
        public Java.Lang.Object GetParcelableExtra(string name) => extras?.GetParcelable(name);

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra("android.intent.extra.INTENT", target).PutExtra(ExtraTitle, title);
        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) => CreateChooser(target, title?.ToString());

        public int DescribeContents() => 0;
        /// <summary>
        /// The body is empty in this stub, unlike Android, which writes the intent's fields to the
        /// parcel.
        /// </summary>
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) { }
        public override string ToString() => "Intent { act=" + Action + " cmp=" + Component?.FlattenToString() + " }";
    }

    public class ClipData : Java.Lang.Object
    {
        readonly List<Item> items = new List<Item>();
        /// <summary>
        /// The label and MIME types are dropped in this stub, unlike Android, which keeps them in
        /// the clip's description.
        /// </summary>
        public ClipData(string label, string[] mimeTypes, Item item) { items.Add(item); }
        public int ItemCount => items.Count;
        public Item GetItemAt(int index) => items[index];
        public void AddItem(Item item) => items.Add(item);
        public class Item : Java.Lang.Object
        {
            public Item(string text) { Text = text; }
            public Item(Android.Net.Uri uri) { Uri = uri; }
            public string Text { get; }
            public Android.Net.Uri Uri { get; }
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { actions.Add(action); }
        public void AddAction(string action) => actions.Add(action);
        /// <summary>
        /// The category is ignored in this stub, unlike Android, which adds it to the filter so
        /// that it takes part in matching.
        /// </summary>
        public void AddCategory(string category) { }
        readonly List<string> schemes = new List<string>(), authorities = new List<string>();
        readonly List<Android.OS.PatternMatcher> paths = new List<Android.OS.PatternMatcher>();
        public void AddDataScheme(string scheme) => schemes.Add(scheme);
        /// <summary>A null port matches any port.</summary>
        public void AddDataAuthority(string host, string port) => authorities.Add(port == null ? host : host + ":" + port);
        public void AddDataPath(string path, Android.OS.Pattern type) => paths.Add(new Android.OS.PatternMatcher(path, type));
        public Android.OS.PatternMatcher GetDataPath(int index) => paths[index];
        public bool HasAction(string action) => actions.Contains(action);
        public int Priority { get; set; }
    }

    /// <summary>Receives the broadcasts the host delivers to the filters it was registered with.</summary>
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ContentProviderAttribute : Attribute
    {
        public ContentProviderAttribute(string[] authorities) { Authorities = authorities; }
        public string[] Authorities { get; }
        public bool Exported { get; set; }
        public bool GrantUriPermissions { get; set; }
        public string Name { get; set; }
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public string Permission { get; set; }
    }

    public abstract class ContentProvider : Java.Lang.Object
    {
        protected ContentProvider() { }
        public Context Context => Android.App.Application.Context;
        public virtual bool OnCreate() => true;
    }

    /// <summary>A token for starting an activity later; here only its failure exception is used.</summary>
    public sealed class IntentSender : Java.Lang.Object
    {
        public class SendIntentException : Java.Lang.Exception
        {
            public SendIntentException() { }
            public SendIntentException(string message) : base(message) { }
        }
    }

    /// <summary>Opens the streams that content and file uris name; a content uri is read from the file its path names.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
        /// <summary>
        /// The uri's path is opened as a local file in this stub, unlike Android, which resolves a
        /// content uri through the provider for its authority.
        /// </summary>
        public System.IO.Stream OpenInputStream(Android.Net.Uri uri) => System.IO.File.OpenRead(uri.Path);
        public Android.OS.ParcelFileDescriptor OpenFileDescriptor(Android.Net.Uri uri, string mode) => new Android.OS.ParcelFileDescriptor(uri.Path);
        /// <summary>
        /// The type is always null, Query always null, Delete always 0 and Insert always null in
        /// this stub, unlike Android, which asks the content provider.
        /// </summary>
        public string GetType(Android.Net.Uri uri) => null;
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => null;
        public int Delete(Android.Net.Uri url, string where, string[] selectionArgs) => 0;
        public Android.Net.Uri Insert(Android.Net.Uri url, ContentValues values) => null;
    }

    public class ContentValues : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void Put(string key, string value) => values[key] = value;
        public void Put(string key, int value) => values[key] = value;
        public void Put(string key, long value) => values[key] = value;
        public void Put(string key, bool value) => values[key] = value;
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener : IJavaObject { void OnClick(IDialogInterface dialog, int which); }
    public interface IDialogInterfaceOnDismissListener : IJavaObject { void OnDismiss(IDialogInterface dialog); }
    public interface IDialogInterfaceOnCancelListener : IJavaObject { void OnCancel(IDialogInterface dialog); }
    public interface IDialogInterfaceOnShowListener : IJavaObject { void OnShow(IDialogInterface dialog); }
    public interface IDialogInterfaceOnKeyListener : IJavaObject { }
    public interface IDialogInterfaceOnMultiChoiceClickListener : IJavaObject { void OnClick(IDialogInterface dialog, int which, bool isChecked); }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface ISharedPreferences : IJavaObject
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        void Apply();
        ISharedPreferencesEditor Clear();
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
        ISharedPreferencesEditor Remove(string key);
    }

    public interface ISharedPreferencesOnSharedPreferenceChangeListener : IJavaObject
    {
        void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
    }

    /// <summary>Shared preferences as Android keeps them: one store a name, in DATA/shared_prefs/NAME.xml
    /// (ActivityHost.DataDirectory), read at its first use and written whole on each Commit/Apply.</summary>
    public sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> stores = new Dictionary<string, SharedPreferences>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> listeners = new List<ISharedPreferencesOnSharedPreferenceChangeListener>();
        readonly string file;

        SharedPreferences(string file)
        {
            this.file = file;
            if (!System.IO.File.Exists(file))
                return;
            foreach (var e in System.Xml.Linq.XDocument.Load(file).Root.Elements())
            {
                string key = (string)e.Attribute("name"), v = (string)e.Attribute("value");
                switch (e.Name.LocalName)
                {
                    case "string": values[key] = e.Value; break;
                    case "boolean": values[key] = bool.Parse(v); break;
                    case "int": values[key] = int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); break;
                    case "long": values[key] = long.Parse(v, System.Globalization.CultureInfo.InvariantCulture); break;
                    case "float": values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); break;
                    case "set": values[key] = e.Elements("string").Select(x => x.Value).ToList(); break;
                }
            }
        }

        /// <summary>The store of that name in the current data folder (a store a file: another data folder is
        /// another install).</summary>
        public static SharedPreferences Get(string name)
        {
            var file = System.IO.Path.Combine(ActivityHost.DataDirectory, "shared_prefs", (name ?? "") + ".xml");
            lock (stores)
            {
                if (!stores.TryGetValue(file, out var s))
                    stores[file] = s = new SharedPreferences(file);
                return s;
            }
        }

        void Save()
        {
            var map = new System.Xml.Linq.XElement("map");
            foreach (var kv in values)
            {
                var inv = System.Globalization.CultureInfo.InvariantCulture;
                var name = new System.Xml.Linq.XAttribute("name", kv.Key);
                switch (kv.Value)
                {
                    case string str: map.Add(new System.Xml.Linq.XElement("string", name, str)); break;
                    case bool b: map.Add(new System.Xml.Linq.XElement("boolean", name, new System.Xml.Linq.XAttribute("value", b ? "true" : "false"))); break;
                    case int i: map.Add(new System.Xml.Linq.XElement("int", name, new System.Xml.Linq.XAttribute("value", i.ToString(inv)))); break;
                    case long l: map.Add(new System.Xml.Linq.XElement("long", name, new System.Xml.Linq.XAttribute("value", l.ToString(inv)))); break;
                    case float f: map.Add(new System.Xml.Linq.XElement("float", name, new System.Xml.Linq.XAttribute("value", f.ToString("R", inv)))); break;
                    case ICollection<string> set: map.Add(new System.Xml.Linq.XElement("set", name, set.Select(x => new System.Xml.Linq.XElement("string", x)))); break;
                }
            }
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            using (var w = System.Xml.XmlWriter.Create(file, new System.Xml.XmlWriterSettings { Encoding = new System.Text.UTF8Encoding(false), Indent = true }))
                new System.Xml.Linq.XDocument(new System.Xml.Linq.XDeclaration("1.0", "utf-8", "yes"), map).Save(w);
        }

        public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }
        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
        public ISharedPreferencesEditor Edit() => new Editor(this);
        /// <summary>
        /// A stored value of another type gives the default in this stub, unlike Android, whose
        /// typed getters throw ClassCastException.
        /// </summary>
        T Read<T>(string key, T defValue) { lock (values) return values.TryGetValue(key, out var v) && v is T t ? t : defValue; }
        public bool GetBoolean(string key, bool defValue) => Read(key, defValue);
        public float GetFloat(string key, float defValue) => Read(key, defValue);
        public int GetInt(string key, int defValue) => Read(key, defValue);
        public long GetLong(string key, long defValue) => Read(key, defValue);
        public string GetString(string key, string defValue) => Read(key, defValue);
        public ICollection<string> GetStringSet(string key, ICollection<string> defValues) => Read(key, defValues);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            readonly HashSet<string> removed = new HashSet<string>();
            bool clear;
            public Editor(SharedPreferences owner) { this.owner = owner; }
            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; removed.Remove(key); return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => value == null ? Remove(key) : Put(key, value);
            public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) => values == null ? Remove(key) : Put(key, new List<string>(values));
            public ISharedPreferencesEditor Remove(string key) { removed.Add(key); changes.Remove(key); return this; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            /// <summary>
            /// The write is done at once and on the caller's thread in this stub, unlike Android,
            /// whose Apply updates memory at once but writes the file in the background.
            /// </summary>
            public void Apply() => Commit();
            public bool Commit()
            {
                var keys = new List<string>();
                lock (owner.values)
                {
                    if (clear) owner.values.Clear();
                    foreach (var k in removed) { owner.values.Remove(k); keys.Add(k); }
                    foreach (var kv in changes) { owner.values[kv.Key] = kv.Value; keys.Add(kv.Key); }
                    owner.Save();
                }
                // Listeners are called for every key that was put or removed, even when its value
                // is unchanged, in this stub, unlike Android, which reports only keys whose values
                // actually changed.
                foreach (var l in owner.listeners.ToList())
                    foreach (var k in keys)
                        l.OnSharedPreferenceChanged(owner, k);
                return true;
            }
        }
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException() { }
        public ActivityNotFoundException(string message) : base(message) { }
    }
}
