// A plain stand-in of the Android API (Mono.Android's Android.Content.Res and Android.Content.PM namespaces) for running
// the app's own code under Mono. Resources answer from the app's Resources folder: the host names it and the app's
// generated Resource class (Resources.Load), ids map back to names through that class, strings, colours, integers, bools
// and string arrays are read from values/*.xml, layouts from layout/NAME.xml (LayoutInflater); a view's styled attributes
// (TypedArray) are the app's own attributes its layout element sets (a drawable or resource reference).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public static readonly Resources System = new Resources();
        static readonly Dictionary<int, KeyValuePair<string, string>> names = new Dictionary<int, KeyValuePair<string, string>>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, XElement> values = new Dictionary<string, XElement>();
        static string directory;

        /// <summary>Reads the app's Resource class (nested classes Layout, Id, String, ... of int fields) and its Resources folder.</summary>
        public static void Load(Type resourceClass, string resourcesDirectory)
        {
            directory = resourcesDirectory;
            foreach (var kind in resourceClass.GetNestedTypes())
                foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    int id = (int)f.GetValue(null);
                    string k = kind.Name.ToLowerInvariant();
                    if (!names.ContainsKey(id)) names[id] = new KeyValuePair<string, string>(k, f.Name);
                    ids[k + "/" + f.Name] = id;
                }
            var valuesDir = Path.Combine(resourcesDirectory, "values");
            if (Directory.Exists(valuesDir))
                foreach (var file in Directory.GetFiles(valuesDir, "*.xml"))
                    foreach (var e in XDocument.Load(file).Root.Elements())
                    {
                        var n = (string)e.Attribute("name");
                        if (n != null) values[e.Name.LocalName + "/" + n] = e;
                    }
        }

        /// <summary>The kind and name of a resource id ("layout", "StartUpLayout"); null when the id names none.</summary>
        public static KeyValuePair<string, string>? NameOf(int id) => names.TryGetValue(id, out var n) ? n : (KeyValuePair<string, string>?)null;

        /// <summary>The id of "@+id/name", "@string/name" and the like, and a framework id ("@android:id/list", Android.Resource.Id);
        /// 0 when the Resource class has none.</summary>
        public static int IdOf(string reference)
        {
            if (string.IsNullOrEmpty(reference) || reference[0] != '@') return 0;
            var r = reference.TrimStart('@').Replace("+", "");
            if (r.StartsWith("android:id/"))
                return typeof(Android.Resource.Id).GetFields().FirstOrDefault(f => string.Equals(f.Name, r.Substring(11), StringComparison.OrdinalIgnoreCase))?.GetValue(null) as int? ?? 0;
            if (r.StartsWith("android:")) return 0;
            var slash = r.IndexOf('/');
            if (slash < 0) return 0;
            return ids.TryGetValue(r.Substring(0, slash).ToLowerInvariant() + "/" + r.Substring(slash + 1), out var id) ? id : 0;
        }

        /// <summary>The path of a resource file (a layout, menu, xml) by its id; null when there is none.</summary>
        public static string FileOf(int id)
        {
            var n = NameOf(id);
            if (n == null || directory == null) return null;
            var dir = Path.Combine(directory, n.Value.Key);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), n.Value.Value, StringComparison.OrdinalIgnoreCase));
        }

        static XElement Value(string kind, int id)
        {
            var n = NameOf(id);
            if (n == null || !values.TryGetValue(kind + "/" + n.Value.Value, out var e))
                throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            return e;
        }

        static string Resolve(string text, string kind)
        {
            if (text != null && text.StartsWith("@" + kind + "/") && values.TryGetValue(kind + "/" + text.Substring(kind.Length + 2), out var e))
                return Resolve(e.Value, kind);
            return text;
        }

        static string Unescape(string s) => s?.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");

        public virtual string GetString(int id) => Unescape(Resolve(Value("string", id).Value, "string"));
        public virtual string GetString(int id, params Java.Lang.Object[] formatArgs) => Java.Lang.String.Format(GetString(id), formatArgs);
        public string GetText(int id) => GetString(id);
        public string[] GetStringArray(int id)
        {
            var n = NameOf(id);
            XElement e = null;
            if (n != null && !values.TryGetValue("string-array/" + n.Value.Value, out e)) values.TryGetValue("array/" + n.Value.Value, out e);
            if (e == null) throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            return e.Elements("item").Select(i => Unescape(Resolve(i.Value, "string"))).ToArray();
        }
        public int[] GetIntArray(int id) => Value("integer-array", id).Elements("item").Select(i => int.Parse(i.Value, CultureInfo.InvariantCulture)).ToArray();
        public int GetInteger(int id) => int.Parse(Resolve(Value("integer", id).Value, "integer"), CultureInfo.InvariantCulture);
        public bool GetBoolean(int id) => bool.Parse(Resolve(Value("bool", id).Value, "bool"));
        // A colour is read from the resource's own kind: a color, or a drawable whose value is a colour.
        public Android.Graphics.Color GetColor(int id) => Android.Graphics.Color.ParseColor(FrameworkColor(id) ?? Resolve(Value(NameOf(id)?.Key, id).Value, "color"));

        /// <summary>The framework's own colours (android.R.color) that the app names: Android's values.</summary>
        static string FrameworkColor(int id) =>
            id == Android.Resource.Color.White ? "#ffffffff" : id == Android.Resource.Color.Black ? "#ff000000" :
            id == Android.Resource.Color.Transparent ? "#00000000" : id == Android.Resource.Color.DarkerGray ? "#ffaaaaaa" : null;
        public Android.Graphics.Color GetColor(int id, Theme theme) => GetColor(id);
        public ColorStateList GetColorStateList(int id, Theme theme) => ColorStateList.ValueOf(GetColor(id));
        public float GetDimension(int id)
        {
            var text = Resolve(Value("dimen", id).Value, "dimen");
            var number = new string(text.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            // Android scales sp by the scaled density (which includes the font scale) and converts
            // pt, in and mm by the screen's dpi. This stub multiplies sp by Density like dp, and
            // reads pt, in, mm and px as plain pixels.
            return float.Parse(number, CultureInfo.InvariantCulture) * (text.EndsWith("dp") || text.EndsWith("dip") || text.EndsWith("sp") ? DisplayMetrics.Density : 1);
        }
        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
        /// <summary>
        /// Every id, even an unknown one, gives a new ColorDrawable here. Android loads the
        /// drawable the id names and throws NotFoundException for an unknown id.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.ColorDrawable();
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);
        /// <summary>
        /// defPackage is ignored here, and name must be a bare name.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => ids.TryGetValue(defType + "/" + name, out var id) ? id : 0;
        static string ActivityHost() => Android.App.ActivityHost.PackageName;

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public Configuration Configuration { get; private set; } = new Configuration();
        /// <summary>Takes the given configuration as the resources' own (no resources are reloaded here).</summary>
        public void UpdateConfiguration(Configuration config, Android.Util.DisplayMetrics metrics) => Configuration = config;
        public Theme NewTheme() => new Theme();

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        public sealed class Theme : Java.Lang.Object
        {
            /// <summary>
            /// The array is empty here whatever attrs holds. Android returns one entry per
            /// requested attribute, so Length() would equal attrs.Length.
            /// </summary>
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray();
            public TypedArray ObtainStyledAttributes(int resid, int[] attrs) => new TypedArray();
            public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set, attrs);
            /// <summary>
            /// This stub always reports that the attribute did not resolve and leaves outValue
            /// untouched. Android fills outValue from the theme when the attribute is set.
            /// </summary>
            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs) => false;
        }
    }

    /// <summary>Styled attribute values: the app's own attributes a layout element sets (app:NAME) are read from it
    /// (a drawable or resource reference); with no theme here every other value is the caller's default.</summary>
    public class TypedArray : Java.Lang.Object
    {
        readonly string[] set;
        public TypedArray() { set = new string[0]; }
        internal TypedArray(Android.Util.IAttributeSet attributes, int[] attrs)
        {
            set = (attrs ?? new int[0]).Select(id => Resources.NameOf(id) is KeyValuePair<string, string> n && n.Key == "attribute"
                ? attributes?.GetAttributeValue(Android.Util.XmlAttributeSet.ResAutoNs, n.Value) : null).ToArray();
        }
        string Value(int index) => index >= 0 && index < set.Length ? set[index] : null;
        public int Length() => set.Length;
        public bool HasValue(int index) => Value(index) != null;
        /// <summary>
        /// This stub gives null even where HasValue is true. Android returns the attribute's
        /// string.
        /// </summary>
        public string GetString(int index) => null;
        public Java.Lang.ICharSequence GetText(int index) => null;
        public bool GetBoolean(int index, bool defValue) => defValue;
        public int GetInt(int index, int defValue) => defValue;
        public int GetInteger(int index, int defValue) => defValue;
        public float GetFloat(int index, float defValue) => defValue;
        public float GetDimension(int index, float defValue) => defValue;
        public int GetDimensionPixelSize(int index, int defValue) => defValue;
        public int GetResourceId(int index, int defValue) { int id = Resources.IdOf(Value(index)); return id == 0 ? defValue : id; }
        /// <summary>Xamarin's binding hands the colour back as a Color.</summary>
        public Android.Graphics.Color GetColor(int index, int defValue) => new Android.Graphics.Color(defValue);
        public Android.Graphics.Drawables.Drawable GetDrawable(int index) { int id = Resources.IdOf(Value(index)); return id == 0 ? null : Android.App.Application.Context.Resources.GetDrawable(id); }
        public ColorStateList GetColorStateList(int index) => null;
        public Android.Graphics.Color GetColor(int index, Android.Graphics.Color defValue) => defValue;
        public void Recycle() { }
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors) { DefaultColor = colors.Length > 0 ? colors[0] : 0; }
        public int DefaultColor { get; }
        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(new int[0][], new[] { color.ToArgb() });
    }

    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();
        /// <summary>The app's Assets folder (the host names it).</summary>
        public static string Directory;
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(Directory ?? ".", fileName));
        public string[] List(string path) => System.IO.Directory.Exists(Path.Combine(Directory ?? ".", path))
            ? System.IO.Directory.GetFileSystemEntries(Path.Combine(Directory ?? ".", path)).Select(Path.GetFileName).ToArray() : new string[0];
    }

    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2, Square = 3 }
    [Flags] public enum ScreenLayout { SizeMask = 15, SizeUndefined = 0, SizeSmall = 1, SizeNormal = 2, SizeLarge = 3, SizeXlarge = 4, LongMask = 48, LongYes = 32 }
    [Flags] public enum UiMode { NightNo = 16 }

    public class Configuration : Java.Lang.Object
    {
        public Configuration() { }
        /// <summary>A copy of the given configuration.</summary>
        public Configuration(Configuration o)
        {
            Orientation = o.Orientation; ScreenLayout = o.ScreenLayout; UiMode = o.UiMode; Locale = o.Locale; ScreenWidthDp = o.ScreenWidthDp;
            ScreenHeightDp = o.ScreenHeightDp; SmallestScreenWidthDp = o.SmallestScreenWidthDp; DensityDpi = o.DensityDpi; FontScale = o.FontScale;
        }
        public Orientation Orientation { get; set; } = Orientation.Portrait;
        public ScreenLayout ScreenLayout { get; set; } = ScreenLayout.SizeNormal;
        public UiMode UiMode { get; set; } = UiMode.NightNo;
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
        /// <summary>
        /// The screen size, density and font scale below are fixed here. Android reports the
        /// running device's values.
        /// </summary>
        public int ScreenWidthDp { get; set; } = 411;
        public int ScreenHeightDp { get; set; } = 731;
        public int SmallestScreenWidthDp { get; set; } = 411;
        public int DensityDpi { get; set; } = 420;
        public float FontScale { get; set; } = 1;
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Sensor = 4, SensorLandscape = 6, SensorPortrait = 7, ReverseLandscape = 8, ReversePortrait = 9, Locked = 14 }
    [Flags] public enum PackageInfoFlags { Activities = 1, MetaData = 128, Permissions = 4096, MatchDefaultOnly = 65536 }

    /// <summary>The package manager: the app is the only package; nothing else is installed and no other activity resolves.</summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        public const string FeatureTelephony = "android.hardware.telephony";
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != Android.App.ActivityHost.PackageName) throw new NameNotFoundException(packageName);
            // Here the version comes from the entry assembly, with VersionCode taken from its
            // major number. Android reads versionName and versionCode from the installed package.
            var v = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0);
            return new PackageInfo { PackageName = packageName, VersionName = v.ToString(), VersionCode = v.Major };
        }
        public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo>();
        /// <summary>
        /// This stub answers false for every feature. Android reports the features the device
        /// actually has.
        /// </summary>
        public bool HasSystemFeature(string name) => false;
        public Intent GetLaunchIntentForPackage(string packageName) => null;
        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName;
        public string VersionName;
        public int VersionCode;
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName;
        public string DataDir;
        public Android.OS.Bundle MetaData;
        public ApplicationInfoFlags Flags;
    }

    [Flags] public enum ApplicationInfoFlags { Debuggable = 2 }
    public class ResolveInfo : Java.Lang.Object { }
}
