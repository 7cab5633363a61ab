/*
 * Keeps database connection settings and per-table-collection load state in an XML file,
 * core\config.xml, under a data path. Each Settings instance reads or writes either the
 * PrimaryDatabase or the RemoteDatabase element under a root Jalterel element, picked by its
 * readonly _remote flag. Load and SaveToXml reach their elements through get-or-create helpers:
 * root, then style element, then the Database, DataExists and TableCollection children. The older
 * layout, with Database directly under the root, is converted on first access.
 * UseSwappedOrOriginal keeps .original and .swapped copies of the file and copies one of them over
 * it. TableCollectionInfo carries one collection's name, owner process, load status, timestamp and
 * versions.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.ServiceProcess;

using Core.Data;

namespace Core.Db.Database
{
  /// <summary>
  /// Pairs two Settings objects, either of which may be null.
  /// </summary>
  public class DatabaseSettings
  {
    public Settings Normal { get; set; }

    public Settings Common { get; set; }

    /// <summary>
    /// Normal takes precedence over Common. For example, a non-null Normal with Remote false gives
    /// false even when Common is remote. With both null the result is false.
    /// </summary>
    public bool Remote
    {
      get
      {
        if (Normal != null)
          return Normal.Remote;
        if (Common != null)
          return Common.Remote;
        return false;
      }
    }
  } // DatabaseSettings

  //
  // Settings of the database such as server/database name, password, layout version
  // and also whether data has been loaded in.
  // These settings are stored in the xml file core\config.xml under the data path,
  // with the primary and the remote settings kept in separate elements.
  //
  [Serializable]
  public class Settings
  {
    //
    // XML tags/keys.
    //
    const string _tagPrimaryDatabase    = "PrimaryDatabase";
    /// <summary>
    /// Element names chosen by _remote in GetStyleElement. Only one of them is read or written per
    /// instance.
    /// </summary>
    const string _tagRemoteDatabase     = "RemoteDatabase";

    /// <summary>
    /// Root element of the document, found or created by GetJalterelElement.
    /// </summary>
    const string _tagJalterel          = "Jalterel";
    const string _tagDatabase           = "Database";
    const string _keyDriver             = "Driver";
    const string _keyServer             = "Server";
    const string _keyPort               = "Port";
    const string _keyUser               = "User";
    const string _keyPassword           = "Password";
    const string _keyDatabase           = "Database";
    const string _keyOwner              = "Owner";
    const string _keyUncBase            = "UncBase";
    const string _keyImpUser            = "ImpUser";
    const string _keyImpPassword        = "ImpPassword";
    const string _tagTableCollection    = "TableCollection";
    const string _keyName               = "Name";
    const string _keyWho                = "Who";
    const string _keyProcessID          = "ProcessID";
    const string _keyProcessName        = "ProcessName";
    const string _keyStatus             = "Status";
    const string _keyWhen               = "When";
    const string _keyLayoutVersion      = "LayoutVersion";
    const string _keyDataVersion        = "DataVersion";
    const string _tagDataExists         = "DataExists";
    const string _keyAction             = "Action";
    const string _keyUpdating           = "Updating";

    /// <summary>
    /// Values of the Updating attribute. Load treats anything other than "Y", including a missing
    /// attribute, as false.
    /// </summary>
    const string _valueYes              = "Y";
    const string _valueNo               = "N";

    //
    // First member in lock order here.  Anywhere we lock, must lock this member first.
    //
    static readonly object  _syncObj        = new object();


    //
    // constructors
    //
    public Settings(string dataPath, bool remote)
    {
      // Trailing backslashes are trimmed before combining. "C:\data\" and "C:\data" both resolve
      // to C:\data\core\config.xml.
      _dataPath = dataPath.TrimEnd('\\');
      _filename = GetFilename(_dataPath);
      _remote = remote;
    }

    /// <summary>
    /// Points an instance at an arbitrary file, such as the .swapped copy used by
    /// SwapPrimaryAndRemote. _dataPath stays empty.
    /// </summary>
    private Settings(FileInfo file, bool remote)
    {
      _filename = file.FullName;
      _remote = remote;
    }

    /// <summary>
    /// No filename is set, so _filename stays "". LoadFromXml and SaveToXml then return false, and
    /// only LoadFromString can fill the instance.
    /// </summary>
    public Settings(bool remote)
    {
      _remote = remote;
    }

    /// <summary>
    /// Strings are shared because they are immutable. Byte arrays are duplicated through CopyBytes,
    /// and each TableCollectionInfo and the DataExistsInfo are rebuilt as new instances. Edits to
    /// the copy's lists and passwords therefore don't reach the source.
    /// </summary>
    public Settings(Settings settings)
    {
      _filename           = settings._filename;
      _remote             = settings._remote;
      _driver             = settings._driver;
      _server             = settings._server;
      _port               = settings._port;
      _user               = settings._user;
      _database           = settings._database;
      _owner              = settings._owner;
      _uncBase            = settings._uncBase;
      _dataPath           = settings._dataPath;
      _impUser            = settings._impUser;
      _updating           = settings._updating;

      CopyBytes(settings._password, out _password);
      CopyBytes(settings._impPassword, out _impPassword);

      _tableCollectionArray = new List<TableCollectionInfo>();
      foreach (TableCollectionInfo info in settings._tableCollectionArray)
        _tableCollectionArray.Add(new TableCollectionInfo(info));
      _dataExists = new DataExistsInfo(settings._dataExists);
    }

    /// <summary>
    /// A null source gives a null target. Otherwise the target is a new array of the same length
    /// holding the same bytes.
    /// </summary>
    private static void CopyBytes(byte[] from, out byte[] to)
    {
      if (from != null)
      {
        to = new byte[from.Length];
        from.CopyTo(to, 0);
      }
      else
      {
        to = null;
      }
    }

    //
    // properties
    //
    public string Filename
    {
      get { return _filename; }
    }

    public Server.DriverEnum Driver
    {
      get { return _driver; }
      set { _driver = value; }
    }

    public string Server
    {
      get { return _server; }
      set { _server = value; }
    }

    public string Port
    {
      get { return _port; }
      set { _port = value; }
    }

    public string User
    {
      get { return _user; }
      set { _user = value; }
    }

    /// <summary>
    /// Write-only. The stored value is whatever Server.Encrypt returns, and that is what Password
    /// returns and SaveToXml writes as base64.
    /// </summary>
    public string UnencryptedPassword
    {
      set { _password = Core.Db.Database.Server.Encrypt(value); }
    }

    /// <summary>
    /// Returns and stores the array reference itself, without copying.
    /// </summary>
    public byte[] Password
    {
      get { return _password; }
      set { _password = value; }
    }

    public string Database
    {
      get { return _database; }
      set { _database = value; }
    }

    public string Owner
    {
      get { return _owner; }
      set { _owner = value; }
    }

    public string UncBase
    {
      get { return _uncBase; }
      set { _uncBase = value; }
    }

    public string DataPath
    {
      get { return _dataPath; }
      set { _dataPath = value; }
    }

    public bool Updating
    {
      get { return _updating; }
      set { _updating = value; }
    }

    public string ImpUser
    {
      get { return _impUser; }
      set { _impUser = value; }
    }

    public byte[] ImpPassword
    {
      get { return _impPassword; }
      set { _impPassword = value; }
    }

    public bool Remote
    {
      get { return _remote; }
    }

    /// <summary>
    /// Returns the live list. Adding or removing entries changes what the next SaveToXml writes.
    /// </summary>
    public List<TableCollectionInfo> TableCollections
    {
      get { return _tableCollectionArray; }
    }

    /// <summary>
    /// For example, "D:\data" gives "D:\data\core\config.xml".
    /// </summary>
    private static string GetFilename(string path)
    {
      string dirPath = Path.Combine(path, "core");
      return Path.Combine(dirPath, "config.xml");
    }

    /// <summary>
    /// Any value not listed, such as Unknown, gives "". These strings must match TextToDriver's
    /// cases exactly, because Load accepts a driver only when the text round-trips.
    /// </summary>
    public static string DriverToText(Server.DriverEnum driver)
    {
      string str = "";

      switch (driver)
      {
      case Core.Db.Database.Server.DriverEnum.Access:        str = "Access";                 break;
      case Core.Db.Database.Server.DriverEnum.Codebase:      str = "Codebase";               break;
      case Core.Db.Database.Server.DriverEnum.DB2:           str = "DB2";                    break;
      case Core.Db.Database.Server.DriverEnum.FoxPro:        str = "FoxPro";                 break;
      case Core.Db.Database.Server.DriverEnum.FoxProForCodebase: str = "FoxPro for Codebase"; break;
      case Core.Db.Database.Server.DriverEnum.SQLServer:     str = "SQL Server";             break;
      case Core.Db.Database.Server.DriverEnum.SQLite:        str = "SQLite";                 break;
      case Core.Db.Database.Server.DriverEnum.Oracle:        str = "Oracle";                 break;
      }

      return str;
    } // DriverToText

    // Returns driver SQL as default because that's what we always used to
    // share as the remote database when it was introduced.
    public static Server.DriverEnum TextToDriver(string text)
    {
      // Unknown or empty text falls back to SQLServer. Load then rejects it: "" becomes SQLServer,
      // which maps back to "SQL Server", which differs from "", so ok is false.
      Server.DriverEnum driver = Core.Db.Database.Server.DriverEnum.SQLServer;

      switch (text)
      {
      case "Access":                        driver = Core.Db.Database.Server.DriverEnum.Access;              break;
      case "Codebase":                      driver = Core.Db.Database.Server.DriverEnum.Codebase;            break;
      case "DB2":                           driver = Core.Db.Database.Server.DriverEnum.DB2;                 break;
      case "FoxPro":                        driver = Core.Db.Database.Server.DriverEnum.FoxPro;              break;
      case "FoxPro for Codebase":           driver = Core.Db.Database.Server.DriverEnum.FoxProForCodebase;   break;
      case "SQL Server":                    driver = Core.Db.Database.Server.DriverEnum.SQLServer;           break;
      case "SQLite":                        driver = Core.Db.Database.Server.DriverEnum.SQLite;              break;
      case "Oracle":                        driver = Core.Db.Database.Server.DriverEnum.Oracle;              break;
      }

      return driver;
    } // TextToDriver

    //
    // Keeps a copy of the original settings file and a copy with primary and
    // remote settings exchanged, and puts the requested one in place.
    //
    public static bool UseSwappedOrOriginal(string dataPath, bool swapped, out string reason)
    {
      // Resolves the config path the same way as the public path constructor.
      string filename = GetFilename(dataPath.TrimEnd('\\'));
      FileInfo original = new FileInfo(filename + ".original");
      FileInfo swapped_ = new FileInfo(filename + ".swapped");
      string swappedName = swapped_.FullName;
      
      try
      {
        // The .original snapshot is taken only on the first call. Later calls leave it alone, even
        // after the swapped copy has been put in place.
        if (!File.Exists(original.FullName))
          File.Copy(filename, original.FullName, true);
    
        // The .swapped copy is built once from the current config file and then swapped in place.
        // If the swap fails, the partial copy is deleted so that the next call retries.
        if (!File.Exists(swappedName))
        {
          File.Copy(filename, swappedName, true);
          if (!SwapPrimaryAndRemote(swapped_, out reason))
          {
            File.Delete(swappedName);
            return false;
          }
        }
    
        // Overwrites the config file with the chosen copy. Any exception from the copies or
        // deletes is returned as the reason, with false.
        FileInfo copy = (swapped ? swapped_ : original);
        File.Copy(copy.FullName, filename, true);
      }
      catch (Exception ex)
      {
        reason = ex.Message;
        return false;
      }
    
      reason = null;
      return true;
    } // UseSwappedOrOriginal


    /// <summary>
    /// Exchanges the PrimaryDatabase and RemoteDatabase contents within one file and reports
    /// failures through reason.
    /// </summary>
    private static bool SwapPrimaryAndRemote(FileInfo file, out string reason)
    {
      try
      {
        // The file is loaded three times. originalPrimary keeps the primary values after primary's
        // fields are overwritten with remote's, and those kept values are then given to remote.
        Settings primary = new Settings(file, false);
        if (!primary.LoadFromXml())
        {
          reason = "Could not load primary database settings";
          return false;
        }

        Settings remote = new Settings(file, true);
        if (!remote.LoadFromXml())
        {
          reason = "Could not load remote database settings";
          return false;
        }

        Settings originalPrimary = new Settings(file, false);
        if (!originalPrimary.LoadFromXml())
        {
          reason = "Could not load original primary database settings";
          return false;
        }

        primary._driver                    = remote._driver;
        primary._server                    = remote._server;
        primary._port                      = remote._port;
        primary._user                      = remote._user;
        primary._password                  = remote._password;
        primary._database                  = remote._database;
        primary._owner                     = remote._owner;
        primary._uncBase                   = remote._uncBase;
        primary._impUser                   = remote._impUser;
        primary._impPassword               = remote._impPassword;
        primary._tableCollectionArray      = remote._tableCollectionArray;
        primary._dataExists                = remote._dataExists;
        primary._updating                  = remote._updating;

        remote._driver                     = originalPrimary._driver;
        remote._server                     = originalPrimary._server;
        remote._port                       = originalPrimary._port;
        remote._user                       = originalPrimary._user;
        remote._password                   = originalPrimary._password;
        remote._database                   = originalPrimary._database;
        remote._owner                      = originalPrimary._owner;
        remote._uncBase                    = originalPrimary._uncBase;
        remote._impUser                    = originalPrimary._impUser;
        remote._impPassword                = originalPrimary._impPassword;
        remote._tableCollectionArray       = originalPrimary._tableCollectionArray;
        remote._dataExists                 = originalPrimary._dataExists;
        remote._updating                   = originalPrimary._updating;

       // Each SaveToXml rereads the file from disk and updates only its own style element. Saving
       // primary first and then remote leaves both changes in the file.
       if (!primary.SaveToXml(out reason))
       {
         return false;
       }

       if (!remote.SaveToXml(out reason))
       {
         return false;
       }
      }
      catch (Exception ex)
      {
        reason = ex.Message;
        return false;
      }

      reason = null;
      return true;
    }

    /// <summary>
    /// Returns null when neither source yields a name.
    /// </summary>
    public static string GetDatabaseName(bool remote, bool checkRegistry)
    {
      string database = null;

      // The GetRemoteDatabaseName lookup runs only for remote settings with checkRegistry set on
      // the Estimator product. If it gives no name, the config file is read instead.
      if (remote && checkRegistry && BuildType.Product == BuildProductEnum.Estimator)
      {
        string name;
        if (Core.Db.Database.Database.GetRemoteDatabaseName(out name))
          database = name;
      }

      // Reads the config under Paths.DataPath. A failed load leaves database null.
      if (database == null)
      {
        // We can get the filename from the datapath
        Settings settings = new Settings(Paths.DataPath, remote);
        if (settings.LoadFromXml())
          database = settings.Database;
      }

      return database;
    }

    //
    // Take over the settings of a Database object.
    //
    public void Set(Database database)
    {
      _driver      = database.Server.Driver;
      _server      = database.Server.GetName(Core.Interface.IDatabase.NameStyleEnum.Short);
      _port        = database.Server.Port;
      _user        = database.Server.User;
      _password    = database.Server.Password;
      _database    = database.GetName(Core.Interface.IDatabase.NameStyleEnum.Short);
      _owner       = database.DefaultOwner;
      _uncBase     = database.UncBase;
    }

    //
    // Get.  Create if not existing.
    //
    public TableCollectionInfo GetTableCollectionInfo(TableManager manager)
    {
      // Linear search by name. A new entry starts with LayoutVersion and DataVersion both set to
      // the manager's CurrentLayoutVersion. It is added to the list but is not in the file until
      // SaveToXml.
      TableCollectionInfo info = null;

      foreach (TableCollectionInfo current in _tableCollectionArray)
      {
        if (current.Name == manager.Name)
        {
          info = current;
          break;
        }
      }

      if (info == null)
      {
        info = new TableCollectionInfo();
        info.Name = manager.Name;
        info.LayoutVersion = manager.CurrentLayoutVersion;
        info.DataVersion   = manager.CurrentLayoutVersion;
        _tableCollectionArray.Add(info);
      }

      return info;
    }

    //
    // Returns true if removed, false if wasn't there to being with
    //
    public bool RemoveTableCollectionInfo(string name)
    {
      // info is cleared after each non-matching entry, so it is non-null only on a match. Only the
      // first matching entry is removed.
      TableCollectionInfo info = null;

      foreach (TableCollectionInfo current in _tableCollectionArray)
      {
        info = current;
        if (info.Name == name)
          break;
        info = null;
      }

      if (info == null)
        return false;

      _tableCollectionArray.Remove(info);

      return true;
    }

    public DataExistsInfo DataExists
    {
      get { return _dataExists; }
    }

    //
    // XML
    //
    private static XmlDocument  GetXmlDoc(string filename)
    {
      // Runs under the lock. It creates the directory if missing, so that a later save can create
      // the file, and opens any existing file with ReadWrite sharing. A missing file or malformed
      // XML yields an empty document. A failure creating the directory or opening the file returns
      // null.
      lock (_syncObj)
      {
        FileInfo file = new FileInfo(filename);
        DirectoryInfo dir = file.Directory;

        FileStream stream = null;
        try
        {
          if (dir != null && !dir.Exists)
            dir.Create();
          if (file.Exists)
            stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }
        catch
        {
          return null;
        }

        XmlDocument doc = new XmlDocument();
        if (stream != null)
        {
          try
          {
            doc.Load(stream);
          }
          catch (XmlException)
          {
            // OK, create a new document
          }
        }

        if (stream != null)
          stream.Close();

        return doc;
      }
    } // GetXmlDoc


    //
    // With build 916, converted Jalterel->Database to Jalterel->PrimaryDatabase.Database.
    // This method updates the document accordingly.
    //
    private static bool ConvertDoc(XmlDocument doc)
    {
      XmlElement jalterelElement = GetJalterelElement(doc);
      if (jalterelElement == null)
        return false;
      XmlElement primaryDatabaseElement = doc.CreateElement(_tagPrimaryDatabase);
      // The children are copied to a list first, because AppendChild removes each node from
      // ChildNodes while it is being enumerated.
      List<XmlNode> nodeList = new List<XmlNode>();
      foreach (XmlNode node in jalterelElement.ChildNodes)
        nodeList.Add(node);
      foreach (XmlNode node in nodeList)
        primaryDatabaseElement.AppendChild(node);
      jalterelElement.AppendChild(primaryDatabaseElement);
      return true;
    } // ConvertDoc


    //
    // Used to get or create <Jalterel>.
    // Called from GetStyleElement()
    //
    private static XmlElement GetJalterelElement(XmlDocument doc)
    {
      // A null document gives null, which makes every element helper above it return null.
      if (doc == null)
        return null;

      XmlElement element = null;

      //
      // Iterate top-level elements
      //
      foreach (XmlNode node in doc.ChildNodes)
      {
        // Only a top-level element named Jalterel matches. If none exists, one is created and
        // appended to the document.
        if (node.NodeType == XmlNodeType.Element && node.Name == _tagJalterel)
        {
          element = (XmlElement)node;
          break;
        }
      }

      // If not created, so create.
      if (element == null)
      {
        element = doc.CreateElement(_tagJalterel);
        doc.AppendChild(element);
      }

      return element;
    } // GetJalterelElement


    //
    // Used to get or create <Jalterel><PrimaryDatabase>
    //
    private XmlElement GetStyleElement(XmlDocument doc)
    {
      // _remote picks which element this instance reads and writes.
      string key = (_remote ? _tagRemoteDatabase : _tagPrimaryDatabase);

      XmlElement element = GetJalterelElement(doc);
      if (element == null)
        return null;

      XmlElement style = null;

      //
      // Iterate top-level elements
      //
      foreach (XmlNode node in element.ChildNodes)
      {
        if (node.NodeType == XmlNodeType.Element)
        {
          // Scanning stops at the first match, or at a legacy Database child. That child triggers
          // ConvertDoc and a recursive retry, which then finds the new PrimaryDatabase. After
          // conversion, Database is no longer a direct child, so the recursion ends.
          if (node.Name == key)
          {
            style = (XmlElement)node;
            break;
          }
          else if (node.Name == _tagDatabase)
          {
            // convert to new doc
            if (!ConvertDoc(doc))
              return null;
            return GetStyleElement(doc);
          }
        }
      }

      // If not created, so create.
      if (style == null)
      {
        // A missing style element is created in memory only. It reaches disk only when SaveToXml
        // writes the document.
        style = doc.CreateElement(key);
        element.AppendChild(style);
      }

      return style;
    } // GetStyleElement

    /// <summary>
    /// Get-or-create. On a new or empty file this builds Jalterel, the style element and Database,
    /// but the Database element has no attributes.
    /// </summary>
    private XmlElement GetDatabaseElement(XmlDocument doc)
    {
      XmlElement style = GetStyleElement(doc);
      if (style == null)
        return null;

      XmlElement database = null;

      //
      // Iterate top-level elements
      //
      foreach (XmlNode node in style.ChildNodes)
      {
        if (node.NodeType == XmlNodeType.Element && node.Name == _tagDatabase)
        {
          database = (XmlElement)node;
          break;
        }
      }

      // If not created, so create.
      if (database == null)
      {
        database = doc.CreateElement(_tagDatabase);
        style.AppendChild(database);
      }

      return database;
    } // GetDatabaseElement    

    /// <summary>
    /// Same get-or-create pattern as GetDatabaseElement, for the DataExists child of the style
    /// element.
    /// </summary>
    private XmlElement GetDataExistsElement(XmlDocument doc)
    {
      XmlElement style = GetStyleElement(doc);
      if (style == null)
        return null;

      XmlElement dataExists = null;

      //
      // Iterate top-level elements
      //
      foreach (XmlNode node in style.ChildNodes)
      {
        if (node.NodeType == XmlNodeType.Element && node.Name == _tagDataExists)
        {
          dataExists = (XmlElement)node;
          break;
        }
      }

      // If not created, so create.
      if (dataExists == null)
      {
        dataExists = doc.CreateElement(_tagDataExists);
        style.AppendChild(dataExists);
      }

      return dataExists;
    } // GetDataExistsElement

    /// <summary>
    /// Matches are collected before removal, because removing children while enumerating ChildNodes
    /// would skip nodes. SaveToXml calls this so that entries dropped from the list disappear from
    /// the file.
    /// </summary>
    private void RemoveAllTableCollectionElements(XmlDocument doc)
    {
      XmlElement style = GetStyleElement(doc);
      if (style == null)
        return;

      List<XmlNode> nodes = new List<XmlNode>();

      foreach (XmlNode node in style.ChildNodes)
      {
        if (node.NodeType == XmlNodeType.Element && node.Name == _tagTableCollection)
          nodes.Add(node);
      }

      foreach (XmlNode node in nodes)
        style.RemoveChild(node);
    } // RemoveAllTableCollectionElements

    /// <summary>
    /// Returns the TableCollection element whose Name attribute equals name. If none exists, one is
    /// created carrying that Name.
    /// </summary>
    private XmlElement GetTableCollectionElement(XmlDocument doc, string name)
    {
      XmlElement style = GetStyleElement(doc);
      if (style == null)
        return null;

      XmlElement tableCollection = null;
      string val = "";

      //
      // Iterate top-level elements
      //
      foreach (XmlNode node in style.ChildNodes)
      {
        if (node.NodeType == XmlNodeType.Element && node.Name == _tagTableCollection)
        {
          tableCollection = (XmlElement)node;
          if (GetXmlValue(tableCollection, _keyName, ref val) && val == name)
            break;
          tableCollection = null;
        }
      }

      // If not created, so create.
      if (tableCollection == null)
      {
        tableCollection = doc.CreateElement(_tagTableCollection);
        if (SetXmlValue(tableCollection, _keyName, name))
          style.AppendChild(tableCollection);
        else
          tableCollection = null;
      }

      return tableCollection;
    } // GetTableCollectionElement

    /// <summary>
    /// Returns null only when there is no style element. Otherwise it may return an empty array.
    /// </summary>
    private XmlElement[] GetTableCollectionElements(XmlDocument doc)
    {
      XmlElement style = GetStyleElement(doc);
      if (style == null)
        return null;

      List<XmlElement> elements = new List<XmlElement>();

      foreach (XmlNode node in style.ChildNodes)
      {
        if (node.NodeType == XmlNodeType.Element && node.Name == _tagTableCollection)
          elements.Add((XmlElement)node);
      }

      return elements.ToArray();
    } // GetTableCollectionElements

    /// <summary>
    /// val is left untouched when the attribute is missing, so the caller's current value survives.
    /// For example, a file without Port keeps _port as "".
    /// </summary>
    private static bool GetXmlValue(XmlElement element, string key, ref string val)
    {
      if (element != null && element.HasAttribute(key))
      {
        val = element.GetAttribute(key);
        return true;
      }
      return false;
    }

    private static bool SetXmlValue(XmlElement element, string key, string val)
    {
      if (element != null)
      {
        element.SetAttribute(key, val);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Decodes base64. Malformed text makes Convert.FromBase64String throw, and neither this method
    /// nor Load catches it.
    /// </summary>
    private static bool GetXmlValue(XmlElement element, string key, ref byte[] val)
    {
      if (element != null && element.HasAttribute(key))
      {
        val = Convert.FromBase64String(element.GetAttribute(key));
        return true;
      }
      return false;
    }

    /// <summary>
    /// A null array returns false and writes nothing. In SaveToXml a null _password therefore stops
    /// the save before the file is written.
    /// </summary>
    private static bool SetXmlValue(XmlElement element, string key, byte[] val)
    {
      if (element != null && val != null)
      {
        element.SetAttribute(key, Convert.ToBase64String(val));
        return true;
      }
      return false;
    }

    //
    // Loads settings from file.
    //
    public bool LoadFromXml()
    {
      return LoadFromXml(false);
    }


    /// <summary>
    /// When Load reports modified, because a table collection lacked DataVersion, the file is
    /// rewritten at once. A failure of that save is ignored and does not change the result.
    /// </summary>
    internal bool LoadFromXml(bool testForCrashRecovery)
    {
      if (_filename.Length == 0)
        return false;

      XmlDocument doc = GetXmlDoc(_filename);
      
      bool modified;
      
      bool ok = Load(doc, testForCrashRecovery, out modified);
      if (modified)
      {
        string reason;
        SaveToXml(out reason);
      }

      return ok;
    } // LoadFromXml

    //
    // Loads settings from string.
    //
    public bool LoadFromString(string xml)
    {
      // Parses under the same lock as file reads. Unlike LoadFromXml, it never saves, even when
      // Load reports modified.
      if (xml.Length == 0)
        return false;

      XmlDocument doc = new XmlDocument();
      try
      {
        lock (_syncObj)
          doc.LoadXml(xml);
      }
      catch (XmlException)
      {
        return false;
      }

      bool modified;
      return Load(doc, false, out modified);
    } // LoadFromString

    //
    // Load documents
    //
    private bool Load(XmlDocument doc, bool testForCrashRecovery, out bool modified)
    {
      // Fills this instance's fields from the style element chosen by _remote. Fields read before
      // a failure stay set.
      modified = false;

      bool ok = true;
      string val = "";

      XmlElement database = GetDatabaseElement(doc);
      if (database != null)
      {
        // Driver, Server, User, Password, Database and Owner are required, and the chain stops at
        // the first one missing. Port, UncBase, ImpUser and ImpPassword are optional.
        ok = GetXmlValue(database, _keyDriver, ref val);
        if (ok)
          ok = GetXmlValue(database, _keyServer, ref _server);
        if (ok)
          ok = GetXmlValue(database, _keyUser, ref _user);
        if (ok)
          ok = GetXmlValue(database, _keyPassword, ref _password);
        if (ok)
          ok = GetXmlValue(database, _keyDatabase, ref _database);
        if (ok)
          ok = GetXmlValue(database, _keyOwner, ref _owner);
        if (ok)
        {
          GetXmlValue(database, _keyPort, ref _port);
          GetXmlValue(database, _keyUncBase, ref _uncBase);
          GetXmlValue(database, _keyImpUser, ref _impUser);
          GetXmlValue(database, _keyImpPassword, ref _impPassword);
        }
      }
      // Round-trip check. "FoxPro for Codebase" maps to FoxProForCodebase and back to the same
      // text, so ok stays true. A missing Database element leaves val as "", which fails.
      if (ok)
      {
        _driver = TextToDriver(val);
        ok = (val == DriverToText(_driver));
      }

      string when = "";

      if (ok)
      {
        database = GetDataExistsElement(doc);
        if (database != null)
        {
          // DataExists Action and When are copied only when present.
          if (GetXmlValue(database, _keyAction, ref when))
            _dataExists.ActionText = when;
          if (GetXmlValue(database, _keyWhen, ref when))
            _dataExists.WhenText = when;
        }
      }

      if (ok)
      {
        // Reset to false first, so that a missing attribute does not keep a value from an earlier
        // load.
        _updating = false;
        database = GetStyleElement(doc);
        if (database != null && GetXmlValue(database, _keyUpdating, ref when))
          _updating = (when == _valueYes);
      }

      // Merges into the existing list. A file entry with a matching Name updates that entry, and
      // any other entry is appended. List entries that are absent from the file are kept.
      if (ok)
      {
        XmlElement[] elements = GetTableCollectionElements(doc);
        if (elements != null)
        {
          TableCollectionInfo info;

          for (int i = 0; i < elements.Length; i++)
          {
            // when is cleared per element, so an element without a Name attribute produces an
            // entry named "".
            when = "";

            info = null;
            XmlElement element = elements[i];

            if (GetXmlValue(element, _keyName, ref when))
            {
              TableCollectionInfo current = null;

              for (int j = 0; j < _tableCollectionArray.Count; j++)
              {
                current = _tableCollectionArray[j];
                if (current.Name == when)
                  break;
                current = null;
              }

              if (current != null)
                info = current;
            }

            if (info == null)
            {
              info = new TableCollectionInfo();
              info.Name = when;
              _tableCollectionArray.Add(info);
            }

            if (GetXmlValue(element, _keyName, ref when))
              info.Name = when;

            if (GetXmlValue(element, _keyWho, ref when))
              info.Who = when;

            // Convert.ToInt32 throws on non-numeric text here and for both version attributes, and
            // nothing in Load catches it.
            if (GetXmlValue(element, _keyProcessID, ref when))
              info.ProcessID = Convert.ToInt32(when);

            if (GetXmlValue(element, _keyProcessName, ref when))
              info.ProcessName = when;

            if (GetXmlValue(element, _keyStatus, ref when))
              info.LoadStatusText = when;

            if (GetXmlValue(element, _keyWhen, ref when))
              info.WhenText = when;

            if (GetXmlValue(element, _keyLayoutVersion, ref when))
              info.LayoutVersion = Convert.ToInt32(when);

            // A missing DataVersion is set to LayoutVersion, for example 5 and 5, and modified is
            // raised so that LoadFromXml persists it.
            if (GetXmlValue(element, _keyDataVersion, ref when))
              info.DataVersion = Convert.ToInt32(when);
            else
            {
              // Probably converted from an earlier version, need to save.
              modified = true;
              info.DataVersion = info.LayoutVersion;
            }

            // Only InProgress entries recorded on this computer with a positive process ID are
            // checked. If GetProcessById throws, or the running process has a different name
            // because the ID was reused, the entry counts as crashed.
            if (testForCrashRecovery)
            {
              bool crashed = false;

              // If process in progress, and on same machine that we are running
              // on now... but process does not exist, we can recover from a crash
              if (info.LoadStatus == TableCollectionInfo.LoadStatusEnum.InProgress &&
                  info.Who == ApplicationData.ComputerName)
              {
                int processID = info.ProcessID;

                if (processID > 0)
                {
                  try
                  {
                    Process process = Process.GetProcessById(processID);
                    string processName = string.Empty;
                    try
                    {
                      // If the name cannot be read, processName stays empty. That counts as a
                      // mismatch unless the recorded name is also empty.
                      processName = process.ProcessName;
                    }
                    catch
                    {
                    }
                    if (processName != info.ProcessName)
                      crashed = true;
                  }
                  catch
                  {
                    crashed = true;
                  }
                }
              }

              // Reset changes memory only. modified is not raised, so LoadFromXml does not write
              // the reset back.
              if (crashed)
                info.Reset();
            }
          }
        }
      }

      return ok;
    } // Load


    //
    // Saves the settings to file.
    //
    public bool SaveToXml(out string reason)
    {
      // Rereads the current file and updates only this instance's style element, so the other
      // style element in the file survives. The whole file is then rewritten.
      if (_filename.Length == 0)
      {
        reason = Data.Res.RS.FILENAME_NOT_SET;
        return false;
      }

      reason = "";

      XmlDocument doc = GetXmlDoc(_filename);
      
      XmlElement element = GetDatabaseElement(doc);
      bool ok;
      if (element == null)
      {
        reason = Data.Res.RS.COULD_NOT_GET_DATABASE_ELEMENT_FROM_XML_FILE(_filename);
        ok = false;
      }
      else
      {
        // Same required and optional split as Load. A failure at any required step means no file
        // write and a false result.
        ok = SetXmlValue(element, _keyDriver, DriverToText(_driver));
        if (ok)
          ok = SetXmlValue(element, _keyServer, _server);
        if (ok)
          ok = SetXmlValue(element, _keyUser, _user);
        if (ok)
          ok = SetXmlValue(element, _keyPassword, _password);
        if (ok)
          ok = SetXmlValue(element, _keyDatabase, _database);
        if (ok)
          ok = SetXmlValue(element, _keyOwner, _owner);
        if (ok)
        {
          // Optional values are written only when present. A null _impPassword is skipped without
          // affecting ok.
          SetXmlValue(element, _keyPort, _port);
          SetXmlValue(element, _keyUncBase, _uncBase);
          SetXmlValue(element, _keyImpUser, _impUser);
          SetXmlValue(element, _keyImpPassword, _impPassword);
        }
      }
      if (ok)
      {
        element = GetDataExistsElement(doc);
        if (element != null)
        {
          ok = SetXmlValue(element, _keyAction, _dataExists.ActionText);
          if (ok)
            ok = SetXmlValue(element, _keyWhen, _dataExists.WhenText);
        }
      }

      if (ok)
      {
        element = GetStyleElement(doc);
        // Updating is written as Y or N on the style element itself, not on Database.
        if (element != null)
          ok = SetXmlValue(element, _keyUpdating, (_updating ? _valueYes : _valueNo));
      }

      if (ok)
      {
        // Table collection elements are rebuilt from scratch, so the file matches the list
        // exactly.
        RemoveAllTableCollectionElements(doc);

        if (_tableCollectionArray != null)
        {
          foreach (TableCollectionInfo info in _tableCollectionArray)
          {
            element = GetTableCollectionElement(doc, info.Name);
            ok = (element != null);

            int processID      = 0;
            string processName = string.Empty;
            // Process ID and name are written only while InProgress; otherwise they are 0 and "".
            // A later crash check skips such entries because processID is not positive.
            if (info.LoadStatus == TableCollectionInfo.LoadStatusEnum.InProgress)
            {
              processID   = info.ProcessID;
              processName = info.ProcessName;
            }

            if (ok)
              ok = SetXmlValue(element, _keyWho, info.Who);
            if (ok)
              ok = SetXmlValue(element, _keyProcessID, processID.ToString());
            if (ok)
              ok = SetXmlValue(element, _keyProcessName, processName);
            if (ok)
              ok = SetXmlValue(element, _keyStatus, info.LoadStatusText);
            if (ok)
              ok = SetXmlValue(element, _keyWhen, info.WhenText);
            if (ok)
              ok = SetXmlValue(element, _keyLayoutVersion, info.LayoutVersion.ToString());
            if (ok)
              ok = SetXmlValue(element, _keyDataVersion, info.DataVersion.ToString());

            // Stops at the first failed element. Earlier changes exist only in the in-memory
            // document, because the file is written only when ok.
            if (!ok)
              break;
          }
        }
      }

      if (ok)
      {
        // FileMode.Create truncates any existing file before the document is written.
        FileStream stream = File.Open(_filename, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
        doc.Save(stream);
        stream.Close();
      }

      return ok;
    } // SaveToXml

    /// <summary>
    /// Readonly, so an instance always addresses the same style element.
    /// </summary>
    private readonly bool _remote;
    private byte[] _password;
    private bool _updating;
    private byte[] _impPassword;
    /// <summary>
    /// "" means no file. LoadFromXml and SaveToXml check this and return false.
    /// </summary>
    private readonly string _filename = "";
    /// <summary>
    /// Unknown maps to "" in DriverToText. Saving without setting a driver writes Driver="", which
    /// a later Load rejects.
    /// </summary>
    private Server.DriverEnum _driver = Core.Db.Database.Server.DriverEnum.Unknown;
    private string _server = "";
    private string _port = "";
    private string _user = "";
    private string _database = "";
    private string _owner = "";
    private string _uncBase = "";
    private string _dataPath = "";
    private string _impUser = "";
    /// <summary>
    /// Entries are matched by Name in Load and GetTableCollectionInfo.
    /// </summary>
    private List<TableCollectionInfo> _tableCollectionArray = new List<TableCollectionInfo>();
    private DataExistsInfo _dataExists = new DataExistsInfo();
  } // Settings

  /// <summary>
  /// Per-collection load state as stored in TableCollection elements: who is loading, with which
  /// process, the status, its time and the layout and data versions.
  /// </summary>
  [Serializable]
  public class TableCollectionInfo
  {
    //
    // Strings to be stored in XML file.
    //
    const string _statusUnknown     = "";
    /// <summary>
    /// Unknown is stored as "", matching what LoadStatusText returns for it.
    /// </summary>
    const string _statusInProgress  = "InProgress";
    const string _statusComplete    = "Complete";

    public enum LoadStatusEnum
    {
      Unknown                       = 0,
      InProgress                    = 1,
      Complete                      = 2
    } // LoadStatusEnum

    public TableCollectionInfo()
    {
    } // constructor

    /// <summary>
    /// Copies every field, so the copy is independent for all value fields.
    /// </summary>
    public TableCollectionInfo(TableCollectionInfo info)
    {
      _status       = info._status;
      _name         = info._name;
      _who          = info._who;
      _processID    = info._processID;
      _processName  = info._processName;
      _when         = info._when;
      _layoutVersion = info._layoutVersion;
      _dataVersion   = info._dataVersion;
    }

    public string Name
    {
      get { return _name; }
      set { _name = value; }
    } // Name

    public string Who
    {
      get { return _who; }
      set { _who = value; }
    }

    public int ProcessID
    {
      get { return _processID; }
      set { _processID = value; }
    }

    public string ProcessName
    {
      get { return _processName; }
      set { _processName = value; }
    }

    /// <summary>
    /// Maps between the enum and the stored strings. Unrecognized text becomes Unknown. Unlike
    /// LoadStatus, setting it leaves _when alone, so a load keeps the stored time.
    /// </summary>
    internal string LoadStatusText
    {
      get
      {
        string text = "";
        switch (_status)
        {
          case LoadStatusEnum.InProgress:
          {
            text = _statusInProgress;
            break;
          }
          case LoadStatusEnum.Complete:
          {
            text = _statusComplete;
            break;
          }
        }
        return text;
      }

      set
      {
        _status = LoadStatusEnum.Unknown;

        switch (value)
        {
          case _statusInProgress:
            _status = LoadStatusEnum.InProgress;
            break;
          case _statusComplete:
            _status = LoadStatusEnum.Complete;
            break;
        }
      }
    }

    /// <summary>
    /// Setting the status stamps _when with the current local time, so the saved When reflects the
    /// last status change.
    /// </summary>
    public LoadStatusEnum LoadStatus
    {
      get { return _status; }
      set
      {
        _status = value;
        _when = DateTime.Now;
      }
    }

    /// <summary>
    /// Formats and parses with ApplicationData.DataCultureInfo so that the text round-trips.
    /// Unparsable text makes Convert.ToDateTime throw.
    /// </summary>
    internal string WhenText
    {
      get { return _when.ToString(ApplicationData.DataCultureInfo); }
      set { _when = Convert.ToDateTime(value, ApplicationData.DataCultureInfo); }
    } // WhenText

    public DateTime When
    {
      get { return _when; }
    } // When

    public int LayoutVersion
    {
      get { return _layoutVersion; }
      set { _layoutVersion = value; }
    } // LayoutVersion

    public int DataVersion
    {
      get { return _dataVersion; }
      set { _dataVersion = value; }
    } // DataVersion

    /// <summary>
    /// Clears the in-progress ownership: status, who, process ID and process name. Name, when and
    /// both versions are kept.
    /// </summary>
    public void Reset()
    {
      _status      = LoadStatusEnum.Unknown;
      _who         = string.Empty;
      _processID   = 0;
      _processName = string.Empty;
    }

    private string _name = string.Empty;
    private string _who = string.Empty;
    private string _processName = string.Empty;
    private LoadStatusEnum _status;
    private int _processID;
    private DateTime _when;
    private int _layoutVersion;
    private int _dataVersion;
  } // TableCollectionInfo
} // namespace Core.Db.Database
