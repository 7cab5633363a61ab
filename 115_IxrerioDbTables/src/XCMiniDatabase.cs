/*
 * Connects to the Ixrerio database for a data path and keeps the resulting table managers and an
 * Xm8State built from them. The public Connect always disconnects first. It then calls a static
 * helper that strips trailing slashes, resolves a common path, connects the shared tables, and
 * connects Ixrerio managers built on top of those shared tables. Only when the managers and their
 * Ixrerio tables exist are the fields recorded and IsConnected set to true. The file also declares
 * interop types and functions for the Windows mpr.dll network-connection API.
 */
using System;
using System.Runtime.InteropServices;
using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Sys;
using GeneralInterface = Core.Interface;
using ITables = Ixrerio.Interface.ITables;


namespace Ixrerio.Db.Tables
{
  public class XCMiniDatabase
  {
    private Xm8TableManagers _xm8TMs;

    public bool IsConnected { get; private set; }

    [CanBeNull]
    public Xm8Tables Xm8Tables
    {
      // Null until a connection succeeds and again after Disconnect.
      get
      {
        if (_xm8TMs != null)
          return _xm8TMs.Ixrerio;
        return null;
      }
    }

    [CanBeNull]
    public ITables.Xm8State Xm8State { get; private set; }


		/// <summary>
		/// Because Disconnect runs first, a failed attempt also drops any earlier connection.
		/// </summary>
		public bool Connect([NotNull] string dataPath, out string reason)
		{
			bool result = false;

      //  disconnect
      Disconnect();

      //  connect
      Xm8TableManagers xm8TMs;
      // The connection counts only if the managers and their Ixrerio tables exist. Otherwise
      // IsConnected stays false.
      if (Connect(dataPath, out xm8TMs, out reason))
        if (xm8TMs != null)
          if (xm8TMs.Ixrerio != null)
          {
            //  record data
            _xm8TMs = xm8TMs;
            Xm8State = new ITables.Xm8State(xm8TMs.Ixrerio);
            IsConnected = true;
            
            //  done
            result = true;
          }

      //  result
      return result;
		}

    /// <summary>
    /// Only clears the references. The managers are not closed here.
    /// </summary>
    public void Disconnect()
    {
      //  clear data
      _xm8TMs = null;
      Xm8State = null;
      IsConnected = false;
    }


    private static bool Connect([NotNull] string dataPath, [CanBeNull] out Xm8TableManagers xmTMs, [CanBeNull] out string reason)
    {
      //  result
      dataPath = StripTrailingSlash(dataPath);
      bool result = false;
      xmTMs = null;

      //  connect
      string snapShot = "";
      // Stays zero unless a manager Connect call reports a failure reason. It is formatted,
      // together with snapShot, into reason.
      TableManager.ConnectFailureEnum failReason = 0;
      string error;
      // When GetCommonPath fails, reason holds whatever that call set, and the method returns
      // false.
      if (Paths.GetCommonPath(dataPath, out error, out reason))
      {
        SharedTableManagers sharedTMs = new SharedTableManagers(new SharedTables());
        if (sharedTMs.Connect(error, false, out failReason, ref snapShot, false, true))
        {
          //  good, connect to database
          xmTMs = new Xm8TableManagers(new Xm8Tables(new CoreTables(sharedTMs.Shared)));
          // Only this second connection uses the stripped data path. On failure, xmTMs is still
          // returned non-null with the reason set, but the public Connect only uses it when the
          // helper returns true.
          if (xmTMs.Connect(dataPath, false, out failReason, ref snapShot, false, true))
          {
            //  good, done
            result = true;
          }
          else
          {
            reason = string.Format("Unable to connect to database.\nReason '{0}'", TableManager.FormatConnectionError(failReason, snapShot));
          }
        }
        else
        {
          reason = string.Format("Unable to connect to shared database.\nReason '{0}'", TableManager.FormatConnectionError(failReason, snapShot));
        }
      }

      // report
      return result;
    }

    private static string StripTrailingSlash(string path)
    {
      // Removes every trailing backslash or forward slash, so "C:\data\/" becomes "C:\data".
      return path.TrimEnd('\\', '/');
    }

    #region nested structs and enums

    /// <summary>
    /// The field order follows the native NETRESOURCE layout that WNetAddConnection2 receives by
    /// reference.
    /// </summary>
    private struct NetResource
    {
      public ResourceScope dwScope;
      public ResourceType dwType;
      public ResourceDisplayType dwDisplayType;
      public ResourceUsage dwUsage;
      public string lpLocalName;
      public string lpRemoteName;
      public string lpComment;
      public string lpProvider;
    }

    [Flags]
    private enum ConnectionFlags
    {
      CONNECT_UPDATE_PROFILE = 0x00000001,
      CONNECT_UPDATE_RECENT = 0x00000002,
      CONNECT_TEMPORARY = 0x00000004,
      CONNECT_INTERACTIVE = 0x00000008,
      CONNECT_PROMPT = 0x00000010,
      CONNECT_REDIRECT = 0x00000080,
      CONNECT_CURRENT_MEDIA = 0x00000200,
      CONNECT_COMMANDLINE = 0x00000800,
      CONNECT_CMD_SAVECRED = 0x00001000,
      CONNECT_CRED_RESET = 0x00002000
    }

    private enum ResourceDisplayType
    {
      RESOURCEDISPLAYTYPE_GENERIC = 0x00000000,
      RESOURCEDISPLAYTYPE_DOMAIN = 0x00000001,
      RESOURCEDISPLAYTYPE_SERVER = 0x00000002,
      RESOURCEDISPLAYTYPE_SHARE = 0x00000003,
      RESOURCEDISPLAYTYPE_FILE = 0x00000004,
      RESOURCEDISPLAYTYPE_GROUP = 0x00000005,
      RESOURCEDISPLAYTYPE_NETWORK = 0x00000006,
      RESOURCEDISPLAYTYPE_ROOT = 0x00000007,
      RESOURCEDISPLAYTYPE_SHAREADMIN = 0x00000008,
      RESOURCEDISPLAYTYPE_DIRECTORY = 0x00000009,
      RESOURCEDISPLAYTYPE_TREE = 0x0000000a,
      RESOURCEDISPLAYTYPE_NDSCONTAINER = 0x0000000b
    }

    private enum ResourceScope
    {
      RESOURCE_CONNECTED = 0x00000001,
      RESOURCE_GLOBALNET = 0x00000002,
      RESOURCE_REMEMBERED = 0x00000003,
      RESOURCE_RECENT = 0x00000004,
      RESOURCE_CONTEXT = 0x00000005
    }

    private enum ResourceType
    {
      RESOURCETYPE_ANY = 0x00000000,
      RESOURCETYPE_DISK = 0x00000001,
      RESOURCETYPE_PRINT = 0x00000002,
      RESOURCETYPE_RESERVED = 0x00000003
    }

    private enum ResourceUsage
    {
      RESOURCEUSAGE_CONNECTABLE = 0x00000001,
      RESOURCEUSAGE_CONTAINER = 0x00000002,
      RESOURCEUSAGE_NOLOCALDEVICE = 0x00000004,
      RESOURCEUSAGE_SIBLING = 0x00000008,
      RESOURCEUSAGE_ATTACHED = 0x00000010
    }

    #endregion

    #region accessed windows APIs

    [DllImport("mpr.dll")]
    private static extern int WNetAddConnection2(ref NetResource netResource, string password, string username, int flags);

    [DllImport("mpr.dll")]
    private static extern int WNetCancelConnection2(string lpName, int dwFlags, bool fForce);

    #endregion
  }
}
