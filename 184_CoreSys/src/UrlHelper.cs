/*
 * Builds and parses http and https URLs from a scheme, host, optional port, path and query
 * parameters. Every constructor chains to the five-argument one, which strips any scheme prefix
 * from the host and fills Params from an anonymous object. ToString puts the lowercased scheme in
 * front of ToStringNoScheme. TryParse runs the scheme, host-and-port, path and query parsers in
 * that order, passing one read index from each to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace Core.Sys
{
  public class UrlHelper
  {
    public const string HTTPS = "https://";
    public const string HTTP = "http://";

    public UrlScheme Scheme { get; set; }
    public string Host { get; set; }
    public int? Port { get; set; }
    public string Path { get; set; }
    /// <summary>
    /// Keeps parameters ordered by key, so the query text comes out in the same order whatever
    /// order they were added in.
    /// </summary>
    public SortedDictionary<string, string> Params { get; private set; }

    #region Constructors
    public UrlHelper()
      : this(UrlScheme.Http, "") 
    {
    }

    public UrlHelper(UrlScheme scheme, string host) : this(scheme, host, null, "", null)
    {

    }

    public UrlHelper(UrlScheme scheme, string host, int? port)
      : this(scheme, host, port, "", null)
    {
    }

    public UrlHelper(UrlScheme scheme, string host, int? port, object param)
      : this(scheme, host, port, "", param)
    {
    }

    public UrlHelper(UrlScheme scheme, string host, string path)
      : this(scheme, host, null, path, null)
    {
    }

    public UrlHelper(UrlScheme scheme, string host, string path, object param)
      : this(scheme, host, null, path, param)
    {
    }

    public UrlHelper(UrlScheme scheme, string host, int? port, string path)
      : this(scheme, host, port, path, null)
    {
    }

    public UrlHelper(UrlScheme scheme, string host, int? port, string path, object param)
    {
      this.Scheme = scheme;
      this.Host = StripScheme(host ?? "");
      this.Port = port;
      this.Path = path ?? "";
      this.Params = new SortedDictionary<string, string>();
      // Must run after Params is created, because the conversion writes into that dictionary.
      AnonObjectToDictionary(param);
    }
    #endregion

    #region Public Methods
    public static bool HasScheme(string url)
    {
      return (url.StartsWith(HTTPS, StringComparison.OrdinalIgnoreCase) ||
        url.StartsWith(HTTP, StringComparison.OrdinalIgnoreCase));
    }

    public static string StripScheme(string url)
    {
      if (url != null)
      {
        if (url.StartsWith(HTTPS, StringComparison.OrdinalIgnoreCase))
          url = url.Substring(HTTPS.Length);

        if (url.StartsWith(HTTP, StringComparison.OrdinalIgnoreCase))
          url = url.Substring(HTTP.Length);
      }
      return url;
    }

    public override string ToString()
    {
      string stripped = ToStringNoScheme();
      // The enum member name is lowercased, so UrlScheme.Https becomes "https".
      string scheme = Scheme.ToString().ToLower();
      return string.Format("{0}://{1}", scheme, stripped);
    }

    public string ToStringNoScheme()
    {
      string parameterString = "";
      if (Params.Count > 0)
      {
        // Starts from "?" and appends "key=value&" for each pair; {a:"1", b:"x y"} gives
        // "?a=1&b=x+y&", and the next line drops the trailing '&'.
        parameterString = Params.Aggregate("?", (current, pair) => current + string.Format("{0}={1}&", HttpUtility.UrlEncode(pair.Key), HttpUtility.UrlEncode(pair.Value)));
        parameterString = parameterString.TrimEnd('&');
      }

      string hostAndPortString = Host;
      if (Port != null)
      {
        // The port is left out only when it is the default for the scheme (80 with Http, 443 with
        // Https); Https with port 80 gives "host:80".
        if (Port != 80 || Scheme != UrlScheme.Http)
        {
          if (Port != 443 || (UrlScheme.Https != Scheme))
          {
            hostAndPortString = string.Format("{0}:{1}", Host, Port);
          }
        }
      }

      // Slashes are trimmed from both ends, so "/a/b/" becomes "host/a/b" and an empty or "/" path
      // adds no slash.
      string x = Path.Trim('/');
      if ( x.Length == 0 )
      {
        return string.Format("{0}{1}", hostAndPortString, parameterString);
      }
      return string.Format("{0}/{1}{2}", hostAndPortString, x, parameterString);
    }
    #endregion

    #region Static Methods
    public static bool TryParse(string url, out UrlHelper urlHelper)
    {
      urlHelper = null;
      if (string.IsNullOrEmpty(url))
      {
        return false;
      }
      // The new instance is assigned before parsing, so on a false return the out value is this
      // partly filled object, not null.
      urlHelper = new UrlHelper();
      return ParseUrl(url, urlHelper);
    }
    #endregion

    #region Private Methods
    private void AnonObjectToDictionary(object param)
    {
      if (param == null)
        return;
      SysConvert.AnonObjToStringIDictionary(param, Params);
    }
    #endregion

    #region Parser
    private static bool ParseUrl([NotNull] string url, [NotNull] UrlHelper urlHelper)
    {
      int readIdx;
      if (!ParseScheme(url, urlHelper, out readIdx))
        return false;

      if (!ParseHostAndPort(url, urlHelper, ref readIdx))
        return false;

      if (!ParsePath(url, urlHelper, ref readIdx))
        return false;

      if (!ParseQuery(url, urlHelper, ref readIdx))
        return false;

      return true;
    }

    private static bool ParseScheme([NotNull] string url, [NotNull] UrlHelper helper, out int idx)
    {
      idx = 0;
      // A result below 1 rejects both a missing "://" and an empty scheme before it.
      int post = url.IndexOf("://");
      if (post < 1)
        return false;

      string scheme = url.Substring(0, post + "://".Length).ToLower();

      if (scheme == HTTPS)
      {
        helper.Scheme = UrlScheme.Https;
        idx = HTTPS.Length;
        return true;
      }

      if (scheme == HTTP)
      {
        helper.Scheme = UrlScheme.Http;
        idx = HTTP.Length;
        return true;
      }

      return false;
    }

    private static bool ParseHostAndPort([NotNull] string url, [NotNull] UrlHelper helper, ref int idx)
    {
      StringBuilder host = new StringBuilder();
      bool hasPort = false;
      for (int ii = idx; ii < url.Length; ii++)
      {
        char c = url[ii];
        // idx moves once per host character, so when the loop stops it points at the '/', '?', '#'
        // or ':' that ended the host.
        if (c == '/' || c == '?' || c == '#')
          break;
        if (c == ':')
        {
          hasPort = true;
          break;
        }
        host.Append(c);
        idx ++;
      }

      if (host.Length == 0)
        return false;

      // Rejects host text that Uri cannot classify, for example text containing a space.
      if (Uri.CheckHostName(host.ToString()) == UriHostNameType.Unknown)
        return false;

      helper.Host = host.ToString();

      if (hasPort)
      {
        // Skips the ':'; if no digits follow, TryParse fails on the empty string and Port stays
        // null.
        idx ++;
        string port = "";
        for (int ii = idx; ii < url.Length; ii++)
        {
          char c = url[ii];
          if (!char.IsDigit(c))
            break;
          port += c.ToString();
          idx ++;
        }
        int iPort; 
        if(int.TryParse(port,out iPort))
          helper.Port = iPort;
      }

      return true;
    }

    private static bool ParsePath([NotNull] string url, [NotNull] UrlHelper helper, ref int idx)
    {
      StringBuilder path = new StringBuilder();
      for(int ii = idx; ii < url.Length; ii ++)
      {
        // The path keeps its leading '/'; ToStringNoScheme trims it again when the URL is rebuilt.
        char c = url[ii];
        if (c == '?' || c == '#')
          break;
        path.Append(c);
        idx ++;
      }
      helper.Path = path.ToString();
      return true;
    }

    private static bool ParseQuery([NotNull] string url, [NotNull] UrlHelper helper, ref int idx)
    {
      // The remaining text is also split at '#', so a fragment becomes one more piece, and it is
      // kept only if it holds exactly one '='.
      string [] params_url = url.Substring(idx).TrimStart('?','/').Split('&','#');

      foreach(string p in params_url)
      {
        string[] kv = p.Split('=');
        // Pieces without exactly one '=' are skipped: "?a=1&b&c=2=3" yields only a. A repeated key
        // keeps its last value.
        if (kv.Length == 2)
        {
          string key = HttpUtility.UrlDecode(kv[0]);
          string val = HttpUtility.UrlDecode(kv[1]);
          helper.Params[key] = val;
        }
      }

      return true;
    }
    #endregion
  }
}
