using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Jalterel.Core.Pricelist.Basic;



namespace Core.Sys {

  public class UrlHelper {

    #region Construction

    public UrlHelper() : this(UrlScheme.Http, "", null, "", null) {
    }

    public UrlHelper(UrlScheme scheme, string host, int? port, string path, object param) {
      Scheme = scheme;
      Host = StripScheme(host ?? "");
      Port = port;
      Path = path ?? "";
      Params = new SortedDictionary<string, string>();
      AnonObjectToDictionary(param);
    }
    #endregion

    #region Static Methods

    /// <summary>
    /// Strip HTTP or HTTPS from Url if it is there
    /// </summary>
    public static string StripScheme(string url) {
      if (url != null) {
        if (url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
          url = url.Substring("https://".Length);
        }
        if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase)) {
          url = url.Substring("http://".Length);
        }
      }
      return url;
    }

    #endregion

    #region ToString

    /// <summary>
    /// Return the url arranged from components
    /// </summary>
    public override string ToString() {
      var urlNoScheme = ToStringNoScheme();
      var scheme = Scheme.ToString().ToLower();
      return $"{scheme}://{urlNoScheme}";
    }

    public string ToStringNoScheme() {
      // ReSharper disable HeuristicUnreachableCode
      // Note... ReSharper thinks that switching on Scheme (an enum) where
      // they are all hard-coded produces unreacheable code -- ignore it.
      var myQuery = "";
      if (Params.Count > 0) {
        myQuery = Params.Aggregate("?", (current, pair) => current + $"{HttpUtility.UrlEncode(pair.Key)}={HttpUtility.UrlEncode(pair.Value)}&");
        myQuery = myQuery.TrimEnd('&');
      } 
      var url = Host;
      if (Port != null) {
        if (Port == 80 && Scheme == UrlScheme.Http || Port == 443 && Scheme == UrlScheme.Https) {
          // no need to specify port explicitly
        } else {
          url = $"{Host}:{Port}";
        }
      }
      var path = Path.Trim('/');
      if (path.Length == 0) {
        return $"{url}{myQuery}";
      }
      return $"{url}/{path}{myQuery}";
      // ReSharper restore HeuristicUnreachableCode
    }
    #endregion

    #region Utilities

    // The whole point of this component is building up the query params (from the "Params" property).
    // Place all the key-value pairs at once in one shot with this method.
    private void AnonObjectToDictionary(object param) {
      if (param == null) {
        return;
      }
      SysConvert.AnonObjToStringIDictionary(param, Params);
    }
    #endregion

    #region Properties 

    public UrlScheme Scheme { get; set; }
    public string Host { get; set; }
    public int? Port { get; set; }
    public string Path { get; set; }
    public SortedDictionary<string, string> Params { get; private set; }

    #endregion
  }
}
