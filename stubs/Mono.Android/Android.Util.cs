// A plain stand-in of the Android API (Mono.Android's Android.Util namespace) for running the app's own code under Mono:
// Log writes to the console's error stream, IAttributeSet reads a layout element's attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceURI, string name);
        int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue);
        bool GetAttributeBooleanValue(string namespaceURI, string attribute, bool defaultValue);
        int GetAttributeIntValue(string namespaceURI, string attribute, int defaultValue);
        int GetAttributeIntValue(int index, int defaultValue);
        int GetAttributeNameResource(int index);
        float GetAttributeFloatValue(string namespaceURI, string attribute, float defaultValue);
        string IdAttribute { get; }
        string StyleAttribute { get; }
    }

    /// <summary>The attributes of one layout element.</summary>
    public class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";
        public const string ResAutoNs = "http://schemas.android.com/apk/res-auto";
        readonly List<XAttribute> attributes;
        public XmlAttributeSet(XElement element) { attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList(); }
        /// <summary>Text of an attribute: a @string reference is read from the app's strings.</summary>
        public static string Text(string value)
        {
            if (value != null && value.StartsWith("@string/"))
            {
                int id = Android.Content.Res.Resources.IdOf(value);
                if (id != 0) { try { return Android.Content.Res.Resources.System.GetString(id); } catch (Android.Content.Res.Resources.NotFoundException) { } }
            }
            return value;
        }
        XAttribute Find(string ns, string name) => attributes.FirstOrDefault(a => a.Name.LocalName == name && (ns == null || a.Name.NamespaceName == ns || a.Name.NamespaceName != AndroidNs && ns != AndroidNs));
        public int AttributeCount => attributes.Count;
        public string GetAttributeValue(int index) => attributes[index].Value;
        public string GetAttributeValue(string namespaceURI, string name) => Find(namespaceURI, name)?.Value;
        public int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue)
        {
            var v = GetAttributeValue(namespaceURI, attribute);
            int id = Android.Content.Res.Resources.IdOf(v);
            return id == 0 ? defaultValue : id;
        }
        public bool GetAttributeBooleanValue(string namespaceURI, string attribute, bool defaultValue) => bool.TryParse(GetAttributeValue(namespaceURI, attribute), out var b) ? b : defaultValue;
        /// <summary>
        /// Only plain decimal text parses here; Android's attribute set also reads hex such as 0x10
        /// and #-prefixed values.
        /// </summary>
        public int GetAttributeIntValue(string namespaceURI, string attribute, int defaultValue) => int.TryParse(GetAttributeValue(namespaceURI, attribute), out var i) ? i : defaultValue;
        /// <summary>The value as the compiled layout holds it: match_parent -1, wrap_content -2.</summary>
        public int GetAttributeIntValue(int index, int defaultValue)
        {
            var v = GetAttributeValue(index);
            return v == "match_parent" || v == "fill_parent" ? -1 : v == "wrap_content" ? -2 : int.TryParse(v, out var i) ? i : defaultValue;
        }
        /// <summary>The id of an android: attribute's name (Android.Resource.Attribute), 0 for others.</summary>
        public int GetAttributeNameResource(int index)
        {
            var a = attributes[index];
            if (a.Name.NamespaceName != AndroidNs) return 0;
            var name = string.Concat(a.Name.LocalName.Split('_').Select(p => p.Length == 0 ? p : char.ToUpperInvariant(p[0]) + p.Substring(1)));
            var field = typeof(Android.Resource.Attribute).GetField(name);
            return field == null ? 0 : (int)field.GetValue(null);
        }
        public float GetAttributeFloatValue(string namespaceURI, string attribute, float defaultValue) => float.TryParse(GetAttributeValue(namespaceURI, attribute), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public string IdAttribute => GetAttributeValue(AndroidNs, "id");
        public string StyleAttribute => GetAttributeValue(null, "style");
    }

    public class StateSet : Java.Lang.Object
    {
        /// <summary>The state set that matches every state.</summary>
        public static readonly int[] WildCard = new int[0];
    }

    public static class Log
    {
        /// <summary>
        /// Returns 0 here, where Android's Log returns the number of bytes written.
        /// </summary>
        static int Write(string level, string tag, string msg) { Console.Error.WriteLine(level + "/" + tag + ": " + msg); return 0; }
        /// <summary>
        /// Verbose and Debug messages are dropped here, with or without format arguments, while
        /// Android's Log writes them to logcat.
        /// </summary>
        public static int Verbose(string tag, string msg) => 0;
        public static int Debug(string tag, string msg) => 0;
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
        public static int Verbose(string tag, string format, params object[] args) => 0;
        public static int Debug(string tag, string format, params object[] args) => 0;
        public static int Info(string tag, string format, params object[] args) => Info(tag, args.Length == 0 ? format : string.Format(format, args));
        public static int Warn(string tag, string format, params object[] args) => Warn(tag, args.Length == 0 ? format : string.Format(format, args));
        public static int Error(string tag, string format, params object[] args) => Error(tag, args.Length == 0 ? format : string.Format(format, args));
        public static int Error(string tag, Java.Lang.Throwable tr, string msg) => Error(tag, msg + ": " + tr);
        public static int Warn(string tag, Java.Lang.Throwable tr, string msg) => Warn(tag, msg + ": " + tr);
    }

    public enum DisplayMetricsDensity { Low = 120, Medium = 160, Default = 160, Tv = 213, High = 240, Xhigh = 320 }

    /// <summary>A phone-sized screen of density 2.625 (420 dpi).</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels = 1080;
        public int HeightPixels = 1920;
        public float Density = 2.625f;
        public DisplayMetricsDensity DensityDpi = (DisplayMetricsDensity)420;
        public float ScaledDensity = 2.625f;
        public float Xdpi = 420;
        public float Ydpi = 420;
        public void SetTo(DisplayMetrics o) { WidthPixels = o.WidthPixels; HeightPixels = o.HeightPixels; Density = o.Density; DensityDpi = o.DensityDpi; ScaledDensity = o.ScaledDensity; Xdpi = o.Xdpi; Ydpi = o.Ydpi; }
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public class TypedValue : Java.Lang.Object
    {
        public int Data;
        public int ResourceId;
        public int Type;
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.Xdpi / 72;
                case ComplexUnitType.In: return value * metrics.Xdpi;
                case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
                default: return value;
            }
        }
        /// <summary>
        /// Returns the data unchanged here, while Android unpacks the unit and value from the
        /// complex number and converts them to pixels with the metrics.
        /// </summary>
        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics) => data;
        /// <summary>The value's dimension, read as ComplexToDimensionPixelSize reads its data.</summary>
        public float GetDimension(DisplayMetrics metrics) => ComplexToDimensionPixelSize(Data, metrics);
    }

    public class SparseBooleanArray : Java.Lang.Object
    {
        readonly SortedDictionary<int, bool> map = new SortedDictionary<int, bool>();
        public bool Get(int key) => map.TryGetValue(key, out var v) && v;
        public bool Get(int key, bool valueIfKeyNotFound) => map.TryGetValue(key, out var v) ? v : valueIfKeyNotFound;
        public void Put(int key, bool value) => map[key] = value;
        public void Delete(int key) => map.Remove(key);
        public void Clear() => map.Clear();
        public int Size() => map.Count;
        public int KeyAt(int index) => map.Keys.ElementAt(index);
        public bool ValueAt(int index) => map.Values.ElementAt(index);
    }

    public class Patterns
    {
        public static readonly Java.Util.Regex.Pattern EmailAddress = new Java.Util.Regex.Pattern(@"^[a-zA-Z0-9+._%\-]{1,256}@[a-zA-Z0-9][a-zA-Z0-9\-]{0,64}(\.[a-zA-Z0-9][a-zA-Z0-9\-]{0,25})+$");
        public static readonly Java.Util.Regex.Pattern Phone = new Java.Util.Regex.Pattern(@"^(\+[0-9]+[\- \.]*)?(\([0-9]+\)[\- \.]*)?([0-9][0-9\- \.]+[0-9])$");
    }

    public class Size : Java.Lang.Object
    {
        public Size(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
    }
}
