/*
 * Named serializable dictionary types for two-level caches. Each outer type maps a string key to
 * an inner type, which maps another string key to DataRowCollection objects, DataSets or lists of
 * ListsSelectionItem. Each class adds only a public parameterless constructor and a protected
 * serialization constructor, so all lookup and storage behavior is Dictionary's own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Interface.ITables;
using Core.Sys;


namespace Core.Db.Tables {
  // IdentityRowsCache Class =======================================================
  [Serializable]
  public class IdentityRowsCache : Dictionary<string, DataRowsCache> {
    /// <summary>
    /// Creates an empty cache using Dictionary's default string comparer.
    /// </summary>
    public IdentityRowsCache()
      : base() { }
    /// <summary>
    /// Serialization constructor that lets Dictionary restore its contents when a serialized
    /// instance is rebuilt; the same pattern repeats in each class below.
    /// </summary>
    protected IdentityRowsCache(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) { }
  }

  // DataRowsCache Class  (stores datarows by UserID or other identity column)
  [Serializable]
  public class DataRowsCache : Dictionary<string, DataRowCollection> {
    public DataRowsCache()
      : base() { }
    protected DataRowsCache(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) { }
  }

  // IdentityCache Class =======================================================
  [Serializable]
  public class IdentityCache : Dictionary<string, DataSetCache> {
    public IdentityCache()
    : base() { }
    protected IdentityCache(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) { }
  }

  // DataSetCache Class  (stores datasets by UserID or other identity column)
  [Serializable]
  public class DataSetCache : Dictionary<string, DataSet> {
    public DataSetCache()
      : base() { }
    protected DataSetCache(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) { }
  }

  // Lists Cache
  [Serializable]
  public class IdentityListsCache : Dictionary<string, ListsCache> {
    public IdentityListsCache()
      : base() { }
    protected IdentityListsCache(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) { }
  }

  // ListsCache Class  (stores selection lists by UserID or other identity column)
  [Serializable]
  public class ListsCache : Dictionary<string, List<ListsSelectionItem>> {
    public ListsCache()
      : base() { }
    protected ListsCache(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) { }
  }
}
