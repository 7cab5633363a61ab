// A plain stand-in of the Android API (Mono.Android's Android.Net and Android.Database namespaces) for running the app's
// own code under Mono: Uri parses with System.Uri; the network is reported connected (the host's own network is used).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object, Android.OS.IParcelable, IComparable
    {
        public static readonly Uri Empty = Parse("");
        public abstract string Scheme { get; }
        public abstract string Path { get; }
        public abstract string Host { get; }
        public abstract string Query { get; }
        public abstract string Fragment { get; }
        public abstract int Port { get; }
        public abstract string Authority { get; }
        public abstract IList<string> PathSegments { get; }
        public string LastPathSegment => PathSegments.LastOrDefault();
        public bool IsAbsolute => Scheme != null;
        public abstract string GetQueryParameter(string key);
        public int CompareTo(object obj) => string.CompareOrdinal(ToString(), obj?.ToString());
        public override bool Equals(object obj) => obj is Uri u && u.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();
        public int DescribeContents() => 0;
        public void WriteToParcel(Android.OS.Parcel dest, Android.OS.ParcelableWriteFlags flags) => dest.WriteString(ToString());

        /// <summary>
        /// Android throws for a null string; this stub parses it as an empty uri.
        /// </summary>
        public static Uri Parse(string uriString) => new StringUri(uriString ?? "");
        public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + file.AbsolutePath);
        public static Uri FromParts(string scheme, string ssp, string fragment) => new StringUri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));
        /// <summary>
        /// Android appends the segment as already encoded; this stub escapes it, so "a%20b" becomes
        /// "a%2520b".
        /// </summary>
        public static Uri WithAppendedPath(Uri baseUri, string pathSegment) => new StringUri(baseUri.ToString().TrimEnd('/') + "/" + Encode(pathSegment));
        public static string Encode(string s) => s == null ? null : System.Uri.EscapeDataString(s);
        public static string Decode(string s) => s == null ? null : System.Uri.UnescapeDataString(s);

        sealed class StringUri : Uri
        {
            readonly string text;
            readonly System.Uri uri;
            public StringUri(string text) { this.text = text; System.Uri.TryCreate(text, UriKind.Absolute, out uri); }
            public override string Scheme => uri?.Scheme ?? (text.Contains(":") ? text.Substring(0, text.IndexOf(':')) : null);
            public override string Path => uri != null ? (uri.IsFile ? uri.LocalPath : System.Uri.UnescapeDataString(uri.AbsolutePath)) : text.Split('?', '#')[0];
            public override string Host => uri?.Host;
            public override string Query => uri == null || uri.Query.Length == 0 ? null : uri.Query.Substring(1);
            public override string Fragment => uri == null || uri.Fragment.Length == 0 ? null : uri.Fragment.Substring(1);
            public override int Port => uri == null || uri.IsDefaultPort ? -1 : uri.Port;
            public override string Authority => uri?.Authority;
            public override IList<string> PathSegments => (Path ?? "").Split('/').Where(s => s.Length > 0).ToList();
            public override string GetQueryParameter(string key)
            {
                foreach (var p in (Query ?? "").Split('&'))
                {
                    var kv = p.Split(new[] { '=' }, 2);
                    if (System.Uri.UnescapeDataString(kv[0]) == key) return kv.Length > 1 ? System.Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
                }
                return null;
            }
            public override string ToString() => text;
        }

        public sealed class Builder : Java.Lang.Object
        {
            string scheme, authority, path = "", query, fragment;
            public Builder() { }
            internal Builder(string s)
            {
                var u = new System.Uri(s, UriKind.RelativeOrAbsolute);
                if (u.IsAbsoluteUri) { scheme = u.Scheme; authority = u.Authority; path = u.AbsolutePath; query = u.Query.TrimStart('?'); fragment = u.Fragment.TrimStart('#'); }
                else path = s;
            }
            public Builder Scheme(string s) { scheme = s; return this; }
            public Builder Authority(string a) { authority = a; return this; }
            public Builder Path(string p) { path = p; return this; }
            public Builder AppendPath(string segment) { path = path.TrimEnd('/') + "/" + Encode(segment); return this; }
            public Builder Fragment(string f) { fragment = f; return this; }
            public Uri Build() => Parse((scheme != null ? scheme + "://" : "") + (authority ?? "") + path + (string.IsNullOrEmpty(query) ? "" : "?" + query) + (string.IsNullOrEmpty(fragment) ? "" : "#" + fragment));
            public override string ToString() => Build().ToString();
        }
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1, Bluetooth = 7 }

    /// <summary>The network: the host's own, reported as a connected Wi-Fi network.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        /// <summary>
        /// Never null here; Android gives null when no network is active.
        /// </summary>
        public NetworkInfo ActiveNetworkInfo => new NetworkInfo();
        public Network ActiveNetwork => new Network();
        public NetworkCapabilities GetNetworkCapabilities(Network network) => new NetworkCapabilities();
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => true;
        public bool IsAvailable => true;
        public ConnectivityType Type { get; set; } = ConnectivityType.Wifi;
        public string TypeName => Type.ToString().ToUpperInvariant();
        public enum State { Connecting, Connected, Suspended, Disconnecting, Disconnected, Unknown }
    }

    public class Network : Java.Lang.Object { }
    public class NetworkRequest : Java.Lang.Object { public class Builder : Java.Lang.Object { public NetworkRequest Build() => new NetworkRequest(); } }
    public enum TransportType { Cellular = 0, Wifi = 1, Bluetooth = 2 }
    public class NetworkCapabilities : Java.Lang.Object { public bool HasTransport(TransportType transportType) => transportType == TransportType.Wifi; }
}

namespace Android.Net.Wifi
{
    public class WifiManager : Java.Lang.Object
    {
        public const string NetworkStateChangedAction = "android.net.wifi.STATE_CHANGE";
        public WifiInfo ConnectionInfo { get; } = new WifiInfo();
        /// <summary>Android's bucketing of a signal strength (-100 dBm and below is 0, -55 dBm and above the top level).</summary>
        public static int CalculateSignalLevel(int rssi, int numLevels)
        {
            const int min = -100, max = -55;
            if (rssi <= min) return 0;
            if (rssi >= max) return numLevels - 1;
            return (int)((float)(rssi - min) * (numLevels - 1) / (max - min));
        }
    }

    /// <summary>The current Wi-Fi connection: a good signal (-50 dBm).</summary>
    public class WifiInfo : Java.Lang.Object { public int Rssi { get; } = -50; }
}

namespace Android.Database
{
    public interface ICursor : IJavaObject
    {
        int Count { get; }
        bool MoveToFirst();
        bool MoveToNext();
        int GetColumnIndex(string columnName);
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
        long GetLong(int columnIndex);
        void Close();
    }
}
