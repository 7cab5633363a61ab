/*
 * Keeps a tree of XML-backed sync records: profiles hold tables and users, users hold tables, and
 * tables hold data types. Each level has a container class, searched by name, user code or
 * profile, and a contained class that stores an IMobileSyncDoc tick-count timestamp. Child
 * containers are created on first access and dropped again by DestroySubElements. Merge calls
 * cascade downward: a container looks up each incoming child, adds a new element built from it
 * when absent, and otherwise asks the existing element to merge. The element refuses on a key
 * mismatch. GetLastModified prefers a node's own timestamp and, when that is empty, falls back to
 * the latest among its children.
 */
using System;
using System.Collections.Generic;

using Core.Sys;

namespace Core.Data
{
  #region Search Result Item

  /// <summary>
  /// Pairs a list of search results with a total count. TotalCount is set on its own and is not
  /// derived from the list's length.
  /// </summary>
  public class ResultsListWithTotalCount
  {
    public int TotalCount { get; set; }
    private List<SearchResultItem> _searchResultItems;
    public List<SearchResultItem> SearchResultItems
    {
      get
      {
        // Creates an empty list on first read, and again after the setter stores null, so a reader
        // never gets null back.
        return _searchResultItems ?? (_searchResultItems = new List<SearchResultItem>());
      }
      set
      {
        _searchResultItems = value;
      }
    }
  }

  #endregion

  #region Mobile Sync Data Document

  /// <summary>
  /// Interface for the mobile sync profiles document tree.
  /// Every document in the tree has a time stamp - but only the mobile sync data doc has a profile.
  /// </summary>
  public interface IMobileSyncDoc
  {
    /// <summary>
    /// Each implementer below stores this as the LastModifiedTicks attribute through ReadLong and
    /// Write.
    /// </summary>
    long LastModifiedTicks { get; set; }
  }

  #region Extensions

  /// <summary>
  /// Extensions for last date comparisons.
  /// </summary>
  public static class LastModifiedDateExtensions
  {
    /// <summary>
    /// Builds an XWDateTime from the stored ticks. A tick count of 0 gives DateTime.MinValue, and
    /// the DateTime has unspecified kind because only ticks are passed.
    /// </summary>
    public static XWDateTime GetLastModifiedDate(this IMobileSyncDoc sync, bool convertToLocalTime = false)
    {
      return new XWDateTime(new DateTime(sync.LastModifiedTicks), SaveFormat.DateTime);
    }

    /// <summary>
    /// Stores only the ticks of the given value's DateTime, so its kind is not kept. Reading back
    /// through GetLastModifiedDate gives the same tick count.
    /// </summary>
    public static void SetLastModifiedDate(this IMobileSyncDoc sync, XWDateTime currentDateTime, bool isUtcTime = false)
    {
      sync.LastModifiedTicks = currentDateTime.DateTime.Ticks;
    }
  }
  #endregion

  #region DataTypes type

  /// <summary>
  /// Leaf of the tree: a named data type with its own timestamp and no child containers.
  /// </summary>
  public class DataTypeDoc : XactDocContained, IMobileSyncDoc
  {
    private static readonly XMLTag TAG_ID;
    private static readonly XMLTag ATTR_NAME;
    private static readonly XMLTag ATTR_LAST_MODIFIED_LONG;

    static DataTypeDoc()
    {
      TAG_ID = XMLTagStrings.GetTag("DATA_TYPE");
      ATTR_NAME = XMLTagStrings.GetTag("name");
      ATTR_LAST_MODIFIED_LONG = XMLTagStrings.GetTag("LastModifiedTicks");
    }

    public DataTypeDoc()
      : base(TAG_ID)
    {
    }

    public DataTypeDoc([NotNull]DataTypeDoc peer)
      : base(peer)
    {
    }

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_ID;
      }
    }

    [NotNull]
    public string Name
    {
      get
      {
        return ReadString(ATTR_NAME);
      }
      set
      {
        Write(ATTR_NAME, value);
      }
    }

    public long LastModifiedTicks
    {
      get
      {
        // Read and written as a long attribute named LastModifiedTicks; the same attribute name is
        // used at every level of the tree.
        return ReadLong(ATTR_LAST_MODIFIED_LONG);
      }
      set
      {
        Write(ATTR_LAST_MODIFIED_LONG, value);
      }
    }

    public void Assign([NotNull]DataTypeDoc peer)
    {
      base.Assign(peer);
    }

    [NotNull]
    public override string GetKey()
    {
      return Name;
    }

    /// <summary>
    /// Returns false without changes when the names differ. Otherwise it returns true and only ever
    /// moves the timestamp forward. For example, at 100 ticks, merging one at 200 gives 200, while
    /// merging one at 50 stays at 100.
    /// </summary>
    public bool Merge(DataTypeDoc doc)
    {
      if (doc.Name != Name)
        return false;

      if (doc.LastModifiedTicks > LastModifiedTicks)
      {
        LastModifiedTicks = doc.LastModifiedTicks;
      }

      return true;
    }
  }

  /// <summary>
  /// Container of DataTypeDoc children, looked up by Name.
  /// </summary>
  public class DataTypesDoc : XactDocContainer<DataTypeDoc>
  {
    private static readonly XMLTag TAG_ID;

    static DataTypesDoc()
    {
      TAG_ID = XMLTagStrings.GetTag("DATA_TYPES");
    }

    public DataTypesDoc()
      : base(TAG_ID)
    {
    }

    public DataTypesDoc([NotNull]DataTypesDoc peer)
      : base(peer)
    {
    }

    public DataTypesDoc([NotNull]XactDoc parent)
      : base(parent, TAG_ID)
    {
    }

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_ID;
      }
    }

    public void Assign([NotNull]DataTypesDoc peer)
    {
      base.Assign(peer);
    }

    /// <summary>
    /// Adds each incoming data type not found by name and merges the rest. Returns true only when
    /// no merge of an existing entry returned false. Entries added or merged before a false result
    /// stay changed.
    /// </summary>
    public bool Merge(DataTypesDoc doc)
    {
      // Counts merges that returned false; the method succeeds only when it is still zero.
      var mergedOK = 0;
      foreach (DataTypeDoc child in doc)
      {
        DataTypeDoc existing;
        if (!Get(child.Name, out existing))
        {
          // The incoming element is passed to the peer constructor, and the newly built element is
          // added, not the incoming one.
          existing = new DataTypeDoc(child);
          Add(existing);
          continue;
        }

        if (!existing.Merge(child))
          ++mergedOK;
      }

      return mergedOK == 0;
    }

    /// <summary>
    /// Returns the latest timestamp among the children, or XWDateTime.MinValue when there are none.
    /// </summary>
    public XWDateTime GetLastModified()
    {
      var lastModified = XWDateTime.MinValue;
      foreach (DataTypeDoc child in this)
      {
        var modTime = child.GetLastModifiedDate();
        if (modTime > lastModified)
          lastModified = modTime;
      }

      return lastModified;
    }
  }

  #endregion

  #region Mobile Sync Data Tables type

  /// <summary>
  /// A named table with its own timestamp and a DataTypesDoc child container that is built on first
  /// use.
  /// </summary>
  public class MobileSyncTableDoc : XactDocContained, IMobileSyncDoc
  {
    #region Class Data

    private static readonly XMLTag TAG_ID;
    private static readonly XMLTag ATTR_NAME;
    private static readonly XMLTag ATTR_LAST_MODIFIED_LONG;

    #endregion

    static MobileSyncTableDoc()
    {
      TAG_ID = XMLTagStrings.GetTag("MOBILE_SYNC_TABLE");
      ATTR_NAME = XMLTagStrings.GetTag("name");
      ATTR_LAST_MODIFIED_LONG = XMLTagStrings.GetTag("LastModifiedTicks");
    }

    public MobileSyncTableDoc()
      : base(TAG_ID)
    {
    }

    public MobileSyncTableDoc([NotNull]MobileSyncTableDoc peer)
      : base(peer)
    {
    }

    #region Class Properties

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_ID;
      }
    }

    [NotNull]
    public string Name
    {
      get
      {
        return ReadString(ATTR_NAME);
      }
      set
      {
        Write(ATTR_NAME, value);
      }
    }

    public long LastModifiedTicks
    {
      get
      {
        return ReadLong(ATTR_LAST_MODIFIED_LONG);
      }
      set
      {
        Write(ATTR_LAST_MODIFIED_LONG, value);
      }
    }


    [NotNull]
    public DataTypesDoc DataTypes
    {
      get
      {
        // Created on first access with this table as its parent, and cached in _dataTypes until
        // DestroySubElements clears it.
        return _dataTypes ?? (_dataTypes = new DataTypesDoc(this));
      }
      set
      {
        // Does not replace the cached container. It loads the given container's content into the
        // existing one through Assign, creating that one first if needed.
        DataTypes.Assign(value);
      }
    }
    DataTypesDoc _dataTypes;

    #endregion

    public void Assign([NotNull]MobileSyncTableDoc peer)
    {
      base.Assign(peer);
    }

    /// <summary>
    /// Drops the cached child container, so the next DataTypes read builds a fresh one with this
    /// table as parent.
    /// </summary>
    protected override void DestroySubElements()
    {
      _dataTypes = null;
    }

    [NotNull]
    public override string GetKey()
    {
      return Name;
    }

    /// <summary>
    /// Refuses a table with a different name. Otherwise it merges data types first and returns
    /// false if that fails. In that case the timestamp is not advanced, but data types added or
    /// merged before the failure remain.
    /// </summary>
    public bool Merge(MobileSyncTableDoc doc)
    {
      if (Name != doc.Name)
      {
        return false;
      }

      if (!DataTypes.Merge(doc.DataTypes))
      {
        return false;
      }

      // Keeps the later of the two timestamps, as DataTypeDoc.Merge does.
      if (doc.LastModifiedTicks > LastModifiedTicks)
      {
        LastModifiedTicks = doc.LastModifiedTicks;
      }

      return true;
    }

    /// <summary>
    /// Returns this table's own date unless it is empty; only then does it use the latest data type
    /// date. A set table timestamp wins even if a data type is newer.
    /// </summary>
    [NotNull]
    public XWDateTime GetLastModified()
    {
      var lastModified = this.GetLastModifiedDate();
      if (lastModified.IsEmpty)
      {
        lastModified = DataTypes.GetLastModified();
      }

      return lastModified;
    }
  }

  /// <summary>
  /// Container of MobileSyncTableDoc children, looked up by Name.
  /// </summary>
  public class MobileSyncTablesDoc : XactDocContainer<MobileSyncTableDoc>
  {
    private static readonly XMLTag TAG_ID;

    static MobileSyncTablesDoc()
    {
      TAG_ID = XMLTagStrings.GetTag("MOBILE_SYNC_TABLES");
    }

    public MobileSyncTablesDoc()
      : base(TAG_ID)
    {
    }

    public MobileSyncTablesDoc([NotNull]MobileSyncTablesDoc peer)
      : base(peer)
    {
    }

    public MobileSyncTablesDoc([NotNull]XactDoc parent)
      : base(parent, TAG_ID)
    {
    }

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_ID;
      }
    }

    public void Assign([NotNull]MobileSyncTablesDoc peer)
    {
      base.Assign(peer);
    }

    /// <summary>
    /// Adds missing tables and merges existing ones. It returns no result, so the outcome of each
    /// table merge is discarded.
    /// </summary>
    public void Merge(MobileSyncTablesDoc doc)
    {
      foreach (MobileSyncTableDoc child in doc)
      {
        MobileSyncTableDoc existing;
        if (!Get(child.Name, out existing))
        {
          existing = new MobileSyncTableDoc(child);
          Add(existing);
          continue;
        }

        existing.Merge(child);
      }
    }

    /// <summary>
    /// Takes the latest GetLastModified across all tables, so each table's own fallback to its data
    /// types applies. Returns MinValue when there are no tables.
    /// </summary>
    public XWDateTime GetLastModified()
    {
      var lastModified = XWDateTime.MinValue;
      foreach (MobileSyncTableDoc child in this)
      {
        var modTime = child.GetLastModified();
        if (modTime > lastModified)
          lastModified = modTime;
      }

      return lastModified;
    }
  }

  #endregion

  #region Mobile Sync Data User type

  /// <summary>
  /// One user's entry: a user code, a timestamp and that user's own tables container, built on
  /// first use.
  /// </summary>
  public class MobileSyncUserDoc : XactDocContained, IMobileSyncDoc
  {
    /// <summary>
    /// Three user-code markers: null means no user, the empty string is the empty user, and
    /// NonEmptyUser is a fixed string. IsUserLess and IsSpecificUser test only the first two.
    /// </summary>
    public const string UserLess = null;
    public const string EmptyUser = "";
    public const string NonEmptyUser = "<USER>";

    private static readonly XMLTag TAG_ID;
    private static readonly XMLTag ATTR_USER;
    private static readonly XMLTag ATTR_LAST_MODIFIED_LONG;
    /// <summary>
    /// Cached tables container, built on the first Tables read and cleared by DestroySubElements.
    /// </summary>
    private MobileSyncTablesDoc _tables;

    static MobileSyncUserDoc()
    {
      TAG_ID = XMLTagStrings.GetTag("MOBILE_SYNC_USER");

      ATTR_USER = XMLTagStrings.GetTag("user");
      ATTR_LAST_MODIFIED_LONG = XMLTagStrings.GetTag("LastModifiedTicks");
    }

    public MobileSyncUserDoc()
      : base(TAG_ID)
    {
    }

    public MobileSyncUserDoc([NotNull]MobileSyncUserDoc peer)
      : base(peer)
    {
    }

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_ID;
      }
    }

    [NotNull]
    public string User
    {
      get
      {
        return ReadString(ATTR_USER);
      }
      set
      {
        Write(ATTR_USER, value);
      }
    }

    public long LastModifiedTicks
    {
      get
      {
        return ReadLong(ATTR_LAST_MODIFIED_LONG);
      }
      set
      {
        Write(ATTR_LAST_MODIFIED_LONG, value);
      }
    }

    [NotNull]
    public MobileSyncTablesDoc Tables
    {
      get
      {
        return _tables ?? (_tables = new MobileSyncTablesDoc(this));
      }
      set
      {
        Tables.Assign(value);
      }
    }

    public void Assign([NotNull]MobileSyncUserDoc peer)
    {
      base.Assign(peer);
    }

    /// <summary>
    /// Clears the cache so Tables rebuilds on the next access.
    /// </summary>
    protected override void DestroySubElements()
    {
      _tables = null;
    }

    [NotNull]
    public override string GetKey()
    {
      return User;
    }

    /// <summary>
    /// Returns false on a user-code mismatch. Otherwise it merges tables and returns true whatever
    /// the table merges did, leaving this user's own timestamp unchanged.
    /// </summary>
    public bool Merge([NotNull]MobileSyncUserDoc doc)
    {
      if (User != doc.User)
        return false;

      Tables.Merge(doc.Tables);

      return true;
    }

    [NotNull]
    public XWDateTime GetLastModified()
    {
      var lastModified = this.GetLastModifiedDate();
      if (lastModified.IsEmpty)
      {
        lastModified = Tables.GetLastModified();
      }

      return lastModified;
    }

    /// <summary>
    /// True only for null; the empty string is not user-less.
    /// </summary>
    static public bool IsUserLess([CanBeNull]string userCode)
    {
      return userCode == MobileSyncUserDoc.UserLess;
    }

    /// <summary>
    /// False for null or the empty string, true for any other code, including NonEmptyUser. For
    /// example, "" gives false and "A1" gives true.
    /// </summary>
    static public bool IsSpecificUser([CanBeNull]string userCode)
    {
      if (IsUserLess(userCode) || userCode == MobileSyncUserDoc.EmptyUser)
        return false;

      return true;
    }
  }

  /// <summary>
  /// Container of MobileSyncUserDoc children, looked up by user code.
  /// </summary>
  public class MobileSyncUsersDoc : XactDocContainer<MobileSyncUserDoc>
  {
    private static readonly XMLTag TAG_ID;

    static MobileSyncUsersDoc()
    {
      TAG_ID = XMLTagStrings.GetTag("MOBILE_SYNC_USERS");
    }

    public MobileSyncUsersDoc()
      : base(TAG_ID)
    {
    }

    public MobileSyncUsersDoc([NotNull]MobileSyncUsersDoc peer)
      : base(peer)
    {
    }

    public MobileSyncUsersDoc([NotNull]XactDoc parent)
      : base(parent, TAG_ID)
    {
    }

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_ID;
      }
    }

    public void Assign([NotNull]MobileSyncUsersDoc peer)
    {
      base.Assign(peer);
    }

    /// <summary>
    /// Same add-or-merge walk as DataTypesDoc.Merge, keyed by User. Returns true only if no
    /// existing user refused its merge.
    /// </summary>
    public bool Merge(MobileSyncUsersDoc doc)
    {
      var mergedOK = 0;
      foreach (MobileSyncUserDoc child in doc)
      {
        MobileSyncUserDoc existing;
        if (!Get(child.User, out existing))
        {
          existing = new MobileSyncUserDoc(child);
          Add(existing);
          continue;
        }

        if (!existing.Merge(child))
          ++mergedOK;
      }

      return mergedOK == 0;
    }
  }

  #endregion

  #region Mobile Sync Data Profile type

  /// <summary>
  /// A profile with a timestamp, the tables used when no user code is given, and a container of
  /// per-user entries; both containers are built on first use.
  /// </summary>
  public class MobileSyncProfileDoc : XactDocContained, IMobileSyncDoc
  {
    private static readonly XMLTag TAG_ID;
    private static readonly XMLTag ATTR_PROFILE;
    private static readonly XMLTag ATTR_LAST_MODIFIED_LONG;

    /// <summary>
    /// Both caches are cleared together by DestroySubElements and rebuilt on the next Tables or
    /// Users read.
    /// </summary>
    private MobileSyncTablesDoc _tables;
    private MobileSyncUsersDoc _users;

    static MobileSyncProfileDoc()
    {
      TAG_ID = XMLTagStrings.GetTag("MOBILE_SYNC_PROFILE");

      ATTR_PROFILE = XMLTagStrings.GetTag("profile");
      ATTR_LAST_MODIFIED_LONG = XMLTagStrings.GetTag("LastModifiedTicks");
    }

    public MobileSyncProfileDoc()
      : base(TAG_ID)
    {
    }

    public MobileSyncProfileDoc([NotNull]MobileSyncProfileDoc peer)
      : base(peer)
    {
    }

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_ID;
      }
    }

    [NotNull]
    public string Profile
    {
      get
      {
        return ReadString(ATTR_PROFILE);
      }
      set
      {
        Write(ATTR_PROFILE, value);
      }
    }

    public long LastModifiedTicks
    {
      get
      {
        return ReadLong(ATTR_LAST_MODIFIED_LONG);
      }
      set
      {
        Write(ATTR_LAST_MODIFIED_LONG, value);
      }
    }

    [NotNull]
    public MobileSyncTablesDoc Tables
    {
      get
      {
        return _tables ?? (_tables = new MobileSyncTablesDoc(this));
      }
      set
      {
        Tables.Assign(value);
      }
    }

    [NotNull]
    public MobileSyncUsersDoc Users
    {
      get
      {
        return _users ?? (_users = new MobileSyncUsersDoc(this));
      }
      set
      {
        Users.Assign(value);
      }
    }

    public void Assign([NotNull]MobileSyncProfileDoc peer)
    {
      base.Assign(peer);
    }

    protected override void DestroySubElements()
    {
      _tables = null;
      _users = null;
    }

    [NotNull]
    public override string GetKey()
    {
      return Profile;
    }

    /// <summary>
    /// Returns false on a profile mismatch. Otherwise it merges tables, whose outcome is discarded,
    /// then returns the result of merging users. The profile's own timestamp is left unchanged.
    /// </summary>
    public bool Merge([NotNull]MobileSyncProfileDoc doc)
    {
      if (Profile != doc.Profile)
        return false;

      Tables.Merge(doc.Tables);

      return Users.Merge(doc.Users);
    }

    /// <summary>
    /// Uses the profile's own date unless it is empty. Only then does it scan the profile-level
    /// tables, not those under Users, starting from that empty value and keeping any later table
    /// date.
    /// </summary>
    [NotNull]
    public XWDateTime GetLastModified()
    {
      var lastModified = this.GetLastModifiedDate();
      if (lastModified.IsEmpty)
      {
        foreach (MobileSyncTableDoc child in Tables)
        {
          var modTime = child.GetLastModified();
          if (modTime > lastModified)
            lastModified = modTime;
        }
      }

      return lastModified;
    }

    /// <returns>
    /// May return null if no tables and createUserDocIfNeeded == false.
    /// </returns>
    public MobileSyncTablesDoc GetTables([CanBeNull] string userCode, bool createUserDocIfNeeded)
    {
      // null selects the profile-level tables. The empty string does not; it goes on to the user
      // lookup below.
      if (userCode == MobileSyncUserDoc.UserLess)
        return this.Tables;

      MobileSyncUserDoc userDoc;
      // If a user entry with this code exists, that user's tables are returned, built on first use
      // if needed.
      if (Users.Get(userCode, out userDoc))
        return userDoc.Tables;

      // With creation allowed, a new user entry is added; for example, userCode "" with
      // createUserDocIfNeeded true adds a user with code "" and returns its empty tables. Without
      // it, null is returned.
      if (createUserDocIfNeeded)
      {
        userDoc = new MobileSyncUserDoc { User = userCode };
        this.Users.Add(userDoc);
        return userDoc.Tables;
      }

      return null;
    }
  }

  /// <summary>
  /// Container of MobileSyncProfileDoc children, looked up by Profile.
  /// </summary>
  public class MobileSyncProfilesDoc : XactDocContainer<MobileSyncProfileDoc>
  {
    private static readonly XMLTag TAG_ID;

    static MobileSyncProfilesDoc()
    {
      TAG_ID = XMLTagStrings.GetTag("MOBILE_SYNC_PROFILES");
    }

    public MobileSyncProfilesDoc()
      : base(TAG_ID)
    {
    }

    public MobileSyncProfilesDoc([NotNull]MobileSyncProfilesDoc peer)
      : base(peer)
    {
    }

    public MobileSyncProfilesDoc([NotNull]XactDoc parent)
      : base(parent, TAG_ID)
    {
    }

    protected override XMLTag EleTag
    {
      get
      {
        return TAG_ID;
      }
    }

    public void Assign([NotNull]MobileSyncProfilesDoc peer)
    {
      base.Assign(peer);
    }

    /// <summary>
    /// Add-or-merge over the incoming profiles. Returns true only when every merge of an existing
    /// profile, including its users merge, succeeded. New profiles are added as elements built from
    /// the incoming ones.
    /// </summary>
    public bool Merge([NotNull]MobileSyncProfilesDoc doc)
    {
      var mergedOK = 0;
      foreach (MobileSyncProfileDoc child in doc)
      {
        MobileSyncProfileDoc existing;
        if (!Get(child.Profile, out existing))
        {
          existing = new MobileSyncProfileDoc(child);
          Add(existing);
          continue;
        }

        if (!existing.Merge(child))
          ++mergedOK;
      }

      return mergedOK == 0;
    }
  }

  #endregion

  #endregion
}
