// A plain stand-in of the Android API (Mono.Android's Org.Json namespace) for running the app's own code under Mono.
using System;
using Android.Runtime;

namespace Org.Json
{
    [Register("org/json/JSONObject", DoNotGenerateAcw = true)]
    public class JSONObject : Java.Lang.Object
    {
        readonly string json;
        readonly System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, Java.Lang.Object>> pairs = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, Java.Lang.Object>>();
        public JSONObject() { }
        /// <summary>An object given as JSON text; the stand-in keeps the text as it is.</summary>
        public JSONObject(string json) { this.json = json; }
        protected JSONObject(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>Sets the name's value (a later Put of the same name replaces it).</summary>
        public JSONObject Put(string name, Java.Lang.Object value)
        {
            pairs.RemoveAll(pair => pair.Key == name);
            pairs.Add(new System.Collections.Generic.KeyValuePair<string, Java.Lang.Object>(name, value));
            return this;
        }
        /// <summary>The object as JSON text: strings quoted, nested objects and arrays as their own text.</summary>
        public override string ToString()
        {
            if (json != null) return json;
            var parts = new System.Collections.Generic.List<string>();
            foreach (var pair in pairs) parts.Add(Quote(pair.Key) + ":" + ValueText(pair.Value));
            return "{" + string.Join(",", parts) + "}";
        }
        static string ValueText(Java.Lang.Object value)
        {
            if (value == null) return "null";
            if (value is JSONObject || value is JSONArray || value is Java.Lang.Boolean || value is Java.Lang.Integer || value is Java.Lang.Long || value is Java.Lang.Double) return value.ToString();
            return Quote(value.ToString());
        }
        internal static string Quote(string text)
        {
            var sb = new System.Text.StringBuilder("\"");
            foreach (var c in text)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                else sb.Append(c);
            }
            return sb.Append('"').ToString();
        }
    }

    [Register("org/json/JSONArray", DoNotGenerateAcw = true)]
    public class JSONArray : Java.Lang.Object
    {
        readonly string json;
        /// <summary>An array given as JSON text; the stand-in keeps the text as it is.</summary>
        public JSONArray(string json) { this.json = json; }
        public override string ToString() => json;
    }
}
