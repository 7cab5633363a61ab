/*
 * Stores objects in the ASP.NET HttpRuntime cache under keys with the current session id appended,
 * so each session gets its own entries. Get, Insert and Remove each take the one static lock and
 * convert the key. They then reach the cache through GetCache, which creates a single HttpRuntime
 * instance the first time.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;

namespace Core.Data
{
  public class XwCache
  {
    static private readonly object _syncRoot = new object ();

    private XwCache ()
    {
    }

    static private Cache GetCache ()
    {
      EnsureHttpRuntime ();
      return HttpRuntime.Cache;
    }
    
    static private void EnsureHttpRuntime ()
    {
      if (_httpRuntime == null)
      {
        lock (_syncRoot)
        {
          if (_httpRuntime == null)
          {
            _httpRuntime = new HttpRuntime ();
          }
        }
      }
    }

    static public object Get (string key)
    {
      lock (_syncRoot)
      {
        string convertedKey = ConvertKey(key);
        return GetCache()[convertedKey];
      }
    }

    static public void Insert (string key, Object value)
    {
      // A null value turns the call into Remove, so a later Get for that key returns null.
      if (value == null)
      {
        Remove (key);
        return;
      }

      lock (_syncRoot)
      {
        string convertedKey = ConvertKey(key);
        GetCache().Insert(convertedKey, value);
      }
    }

    static public object Remove (string key)
    {
      lock (_syncRoot)
      {
        string convertedKey = ConvertKey(key);
        return GetCache().Remove(convertedKey);
      }
    }

    /// <summary>
    /// Appends directly with no separator: key "XWC1" with session id "abc" becomes "XWC1abc",
    /// while a request without a session id uses "XWC1" as is.
    /// </summary>
    static private string ConvertKey(string key)
    {
      string sessionId = Sys.Auth.CurrentUser.SessionId;

      //Requests outside of the normal authorization will not have a session id.
      //We'll do nothing for these.
      if (!String.IsNullOrEmpty(sessionId))
      {
        key += sessionId;
      }

      return key;
    }

    static private HttpRuntime _httpRuntime;
  }
}
