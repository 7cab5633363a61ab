/*
 * Defines and queries the contacts table, which holds user contacts as key columns, display
 * columns and a serialized document blob, scoped by an instance and an optional company name.
 * Every lookup, update, delete and list call builds its where clause through GetWhereConditions,
 * which combines the base filter, the company and the contact-type rules in AddTypesToWhere. Reads
 * turn rows into ContactSelectionItem or ContactRecord through FillItemFromRow, or load ContactDoc
 * objects from the blob column. Locks are keyed by the prefix "CON" plus an ID composed from type
 * and code. The methods ending in Async do their work synchronously and then pass the result to
 * the callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Data.Contact;
using Ixrerio.Interface.ITables;
using RS=Ixrerio.Data.Res.RS;

namespace Ixrerio.Db.Tables
{
  #region documentation
  /// <summary>
  /// The database table that keeps track of contacts that the user associates with
  /// the xml they fill in.
  /// </summary>
  #endregion
  [global::System.Serializable]
  public class Contact : Xm8InstanceTable,Ixrerio.Interface.ITables.IContact {
		
    // contact columns
    private const int colInstance          = 0;
    /// <summary>
    /// Positions in the columns array built by CreateTableLayout; each constant must match the
    /// order of the Column entries there, or reads and writes hit the wrong column.
    /// </summary>
    private const int colType              = 1;
    private const int colCode              = 2;
    private const int colName              = 3;
    private const int colPosition          = 4;
    private const int colPhone             = 5;
    private const int colCompany           = 6;
    private const int colXactNetAddress    = 7;
    private const int colDocType           = 8;
    private const int colDoc               = 9;

    // column length optimizers
    internal const int dbLengthType            = 16;   // type (ContactTypeEnum)
    /// <summary>
    /// Maximum string lengths passed to the Column definitions.
    /// </summary>
    internal const int dbLengthCode            = 20;   // quick code
    internal const int dbLengthName            = 85;   // name
    internal const int dbLengthPosition        = 25;   // position
    
    // table layout
    private static TableLayout _layout; 
    
    /// <summary>
    /// Builds the layout once and caches it in the static field, so every Contact instance shares
    /// one TableLayout.
    /// </summary>
    [NotNull]
    internal static TableLayout GetLayout() {
      // returns the table layout, after creating it for the first time
      return _layout ?? (_layout = CreateTableLayout());
    }
    /// <summary>
    /// Declares the table columns in the order the col constants expect, plus index i0 over
    /// (instance, type, quickcode). The insert path in AddIfNotExist relies on a duplicate of that
    /// key making Insert fail.
    /// </summary>
    [NotNull]
    private static TableLayout CreateTableLayout() {
      const bool required = true;
      Column[] columns = {
        #region Column assignments
        new Column("instance",   Column.DataTypeEnum.Integer, false),           // instance defined by XactNet company profile
        new Column("type",       Column.DataTypeEnum.String,!required,dbLengthType),
        new Column("quickcode",  Column.DataTypeEnum.String,!required,dbLengthCode),
        new Column("name",       Column.DataTypeEnum.String,required,dbLengthName),
        new Column("position",   Column.DataTypeEnum.String,required,dbLengthPosition),
        new Column("phone",      Column.DataTypeEnum.String,required,26),
        new Column("company",    Column.DataTypeEnum.String,required,dbLengthCode),
        new Column("xnetaddr",   Column.DataTypeEnum.String,required,40),
        new Column("doc_type",   Column.DataTypeEnum.Integer,required,-1),
        Column.XactDocColumn("doc",required,1024 * 1024),
        #endregion
      };
      Index[] indexes = {
        #region Index assignments
				new Index("i0",new[] {
					columns[colInstance],
          columns[colType],
					columns[colCode]
				},true,true),
        #endregion
      };
      return new TableLayout("contacts",columns,indexes);
    }

    /// <summary>
    /// Binds this table to the shared layout; database, owner and table set may be null as far as
    /// this signature allows.
    /// </summary>
    public Contact(
      [CanBeNull] Database database,[CanBeNull] string tableOwner,[CanBeNull] Xm8Tables xm8Tables
      ) : base(GetLayout(),database,tableOwner,xm8Tables){
    } // Contact

    /// <summary>
    /// Copies the company scope on top of whatever the base copy constructor carries over, so a
    /// copy filters the same rows.
    /// </summary>
    public Contact([NotNull] Contact peer) : base(peer) {
      _company = peer._company;
    } // Contact
    [NotNull]
    public override ITable ConstructCopy() {
      return new Contact(this);
    } // ConstructCopy

    #region table column references
    /// <summary>
    /// Tells the base class which column holds the instance value used for instance filtering.
    /// </summary>
    public override int InstanceColumn {
      get {
        return colInstance;
      }
    } // InstanceColumn
    #endregion

    // this is the company name from XactNet company profile, which is used for company level contact filtering
    private string _company;
    /// <summary>
    /// A null company means no company condition is added; when set, it scopes queries and is
    /// stored on new rows.
    /// </summary>
    public string Company {
      get {
        return _company;
      }
      set {
        _company = value;
      }
    } // Company
    
    /// <summary>
    /// Adds the contact-type part of a where clause; a null array adds nothing, so all types match.
    /// When AuthorityHavingJurisdiction is requested without CommercialOnly, the clause matches
    /// rows whose type is among the remaining requested types, or rows whose stored type is
    /// CommercialOnly with doc_type equal to AuthorityHavingJurisdiction. Example: types {AHJ, X}
    /// gives (type IN (X)) OR (type = CommercialOnly AND doc_type = AHJ); types {AHJ} alone gives
    /// only the second part.
    /// </summary>
    private void AddTypesToWhere([CanBeNull] ContactTypeEnum[] types,[NotNull] WhereConditions where) {
      if (types != null) {
        List<ContactTypeEnum> typesList = new List<ContactTypeEnum>(types);

        // Contact spec:
        // -- Don't show (AHJ or None) in commercial only contact screen
        // -- Show AHJ or None in CommercialAndAHJ
        if (typesList.Contains(ContactTypeEnum.AuthorityHavingJurisdiction) && !typesList.Contains(ContactTypeEnum.CommercialOnly)) {
          // Type is compared in its database string form, while doc_type is compared as the enum's
          // integer value.
          var notCommerical = new WhereConditions(
            new WhereCondition(colType,ContactType.TypeToDbType(ContactTypeEnum.CommercialOnly))
          );
          notCommerical.And(
            new WhereCondition(colDocType,(int)ContactTypeEnum.AuthorityHavingJurisdiction)
          );
          var notAHJList = new List<ContactTypeEnum>(types);
          // Remove returns false once no occurrence is left, so the empty loop strips every copy
          // of AuthorityHavingJurisdiction, not just the first.
          while (notAHJList.Remove(ContactTypeEnum.AuthorityHavingJurisdiction)) {
          }

          if (notAHJList.Count > 0) {
            var notAHJWhere = new WhereConditions(
              new WhereCondition(
                colType,
                WhereCondition.CompareTypeEnum.InList,
                notAHJList.ConvertAll(t => ContactType.TypeToDbType(t)).ToArray()
              )
            );
            notAHJWhere.Or(notCommerical);
            @where.And(notAHJWhere);
          } else {
            @where.And(notCommerical);
          }
        } else {
          // behave the normal way
          AddTypesToWhere(FilterLevel,colType,typesList.ToArray(),ContactType.TypeToDbType,where);
        }
      }
    } // AddTypesToWhere

    /// <summary>
    /// Adds the company condition to the base filter only when the filter level includes all.
    /// </summary>
    [NotNull]
    public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel) {
      var where = base.GetFilterConditions(filterLevel);
      // if filtering includes all, add company filter if set
      if (FilterIncludesAll(filterLevel)) {
        if (_company != null) {
          where.And(new WhereCondition(colCompany,_company));
        }
      }
      return where;
    } // GetFilterConditions
    /// <summary>
    /// Unknown means no type restriction, so it becomes a null array and AddTypesToWhere adds
    /// nothing.
    /// </summary>
    [NotNull]
    private WhereConditions GetWhereConditions([CanBeNull] ContactTypeEnum type,[CanBeNull] string code) {
      var types = (type != ContactTypeEnum.Unknown) ? new[] {type} : null;
      return GetWhereConditions(types,code);
    } // GetWhereConditions
    /// <summary>
    /// Unlike GetFilterConditions, the company condition is added whenever a company is set,
    /// whatever the filter level. A null code leaves the code unrestricted, so these conditions can
    /// match many rows.
    /// </summary>
    [NotNull]
    private WhereConditions GetWhereConditions([CanBeNull] ContactTypeEnum[] types,[CanBeNull] string code) {
      // filter setting for where condition, that will limit access to a subset the contacts if set properly
      // if filtering includes all, add company filter if set
      var where = base.GetFilterConditions(FilterLevel);
      if (_company != null) {
        where.And(new WhereCondition(colCompany,_company));
      }
      AddTypesToWhere(types,where);
      if (code != null) {
        where.And(new WhereCondition(colCode,code));
      }
      return where;
    } // GetWhereConditions
    /// <summary>
    /// An empty or null query returns empty conditions. Otherwise the phrase is wrapped in % so
    /// LIKE matches it anywhere in the name or the quick code.
    /// </summary>
    [NotNull]
    private WhereConditions GetSearchWhereConditions([CanBeNull] string query) {
      var where = new WhereConditions();
      if (!string.IsNullOrEmpty(query)) {
        string siftedQuery = "%" + SQLLikePhrase(query) + "%";
        where.Or(new WhereCondition(colName,WhereCondition.CompareTypeEnum.Like,siftedQuery));
        where.Or(new WhereCondition(colCode,WhereCondition.CompareTypeEnum.Like,siftedQuery));
      }
      return where;
    } // GetSearchWhereConditions    
    /// <summary>
    /// Unknown is the only type that counts as no filter; Lock, Unlock, IsLocked, AddIfNotExist and
    /// UpdateDoc refuse it.
    /// </summary>
    private static bool IsFilterSet(ContactTypeEnum type) {
      return type != ContactTypeEnum.Unknown;
    } // IsFilterSet
    /// <summary>
    /// Maps a sort choice to its column; any unlisted value sorts by quick code.
    /// </summary>
    private static int GetPageQueryColumn(ContactOrderByEnum orderBy) {
      switch (orderBy) {
        case ContactOrderByEnum.Name: return colName;
        case ContactOrderByEnum.Code: return colCode;
        case ContactOrderByEnum.XactNetAddress: return colXactNetAddress;
        case ContactOrderByEnum.Phone: return colPhone;
        case ContactOrderByEnum.Position: return colPosition;
        case ContactOrderByEnum.Company: return colCompany;
        default: return colCode;
      }
    } // GetPageQueryColumn
    /// <summary>
    /// Columns read by FillItemFromRow; instance is left out because every query already filters on
    /// it.
    /// </summary>
    [NotNull]
    private static int[] GetSelectionItemColumns() {
      return new[] {
        colCode,
        colName,
        colXactNetAddress,
        colPhone,
        colCompany,
        colPosition,
        colType,
        colDocType,
      };
    } // GetSelectionItemColumns
    /// <summary>
    /// Null rows are skipped, so the list can be shorter than the row collection.
    /// </summary>
    [NotNull]
    private List<ContactSelectionItem> RowsToItems([NotNull] DataRowCollection rows) {
      var items = new List<ContactSelectionItem>();
      foreach (DataRow row in rows) {
        if (row != null) {
          items.Add(RowToItem(row));
        }
      }
      return items;
    } // RowsToItems
    /// <summary>
    /// Returns null when the fetch fails, and an empty list when it succeeds with no rows.
    /// </summary>
    [CanBeNull]
    private List<ContactSelectionItem> GetSelectionItemsWhere([CanBeNull] WhereConditions where) {
      DataRowCollection rows;
      return GetDataRows(GetSelectionItemColumns(),where,null,out rows) && rows != null ? RowsToItems(rows) : null;
    } // GetSelectionItemsWhere
    [CanBeNull]
    private List<ContactSelectionItem> GetSelectionItemsWhere([CanBeNull] WhereConditions where,[CanBeNull] ContactPagedQueryParams queryParams) {
      if (queryParams == null) {
        return GetSelectionItemsWhere(where);
      }
      // handle searchString
      if (!string.IsNullOrEmpty(queryParams.SearchString)) {
        if (where == null) {
          where = new WhereConditions();          
        }
        string siftedQuery = "%" + SQLLikePhrase(queryParams.SearchString) + "%";
        // This search covers code, name, XactNet address and company, wider than
        // GetSearchWhereConditions, and is ANDed into the passed conditions object itself.
        var search = new WhereConditions(new WhereCondition(colCode,WhereCondition.CompareTypeEnum.Like,siftedQuery));
        search.Or(new WhereCondition(colName,         WhereCondition.CompareTypeEnum.Like,siftedQuery));
        search.Or(new WhereCondition(colXactNetAddress,WhereCondition.CompareTypeEnum.Like,siftedQuery));
        search.Or(new WhereCondition(colCompany,      WhereCondition.CompareTypeEnum.Like,siftedQuery));
        where.And(search);
      }
      // handle ordering of items
      // NOTE - no support for multiple orderings       
      var orders = new[] {new OrderBy(GetPageQueryColumn(queryParams.OrderBy),queryParams.Descending)};
      DataRowCollection rows;
      try {
        // A failed fetch or any exception yields null, and TotalRows is then left unchanged.
        if (!GetDataRows(GetSelectionItemColumns(),where,orders,queryParams.FirstRow,queryParams.MaxRows,out rows) || rows == null) {
          return null;
        }
      } catch {
        // on exception return null
        return null;
      }
      // ensure total rows are updated before returning
      queryParams.TotalRows = Count(where,-1);
      return RowsToItems(rows);
    } // GetSelectionItemsWhere
    private ContactSelectionItem RowToItem([NotNull] DataRow row) {
       var item = new ContactSelectionItem();    
       FillItemFromRow(row,item);
       return item;
    } // RowToItem
    /// <summary>
    /// DocType comes from the integer doc_type column cast to ContactTypeEnum, while Type is the
    /// stored string form.
    /// </summary>
    private void FillItemFromRow([NotNull] DataRow row,[NotNull] ContactSelectionItem item) {
      // instance is unnecessary since it's filtered
      item.Code             = GetColumnAsString (colCode,        row);
      item.Name             = GetColumnAsString (colName,        row);
      item.XactNetAddress   = GetColumnAsString (colXactNetAddress,row);
      item.Phone            = GetColumnAsString (colPhone,       row);
      item.Company          = GetColumnAsString (colCompany,     row);
      item.Position         = GetColumnAsString (colPosition,    row);
      item.Type             = GetColumnAsString (colType,        row);
      item.DocType          = (ContactTypeEnum)GetColumnAsInteger(colDocType,    row);
    } // FillItemFromRow

    /// <summary>
    /// lockedBy starts as an empty array so it is non-null even when the call short-circuits.
    /// Returns false for an Unknown type or when no table set is attached.
    /// </summary>
    public bool Lock(ContactTypeEnum type,[NotNull] string code,LockTypeEnum lockType,[CanBeNull] string owner,[CanBeNull] out string[] lockedBy) {
      lockedBy = new string[0];
      return IsFilterSet(type) && Xm8Tables != null && Xm8Tables.Core.Locks.Lock("CON",ContactRecord.ComposeUniqueID(type,code),lockType,owner,out lockedBy);
    } // Lock
    /// <summary>
    /// False for an Unknown type or without a table set, so those cases read as not locked.
    /// </summary>
    public bool IsLocked(ContactTypeEnum type,[NotNull] string code,LockTypeEnum minLockType) {
      return IsFilterSet(type) && Xm8Tables != null && Xm8Tables.Core.Locks.IsLocked("CON",ContactRecord.ComposeUniqueID(type,code),minLockType);
    } // IsLocked
    public bool Unlock(ContactTypeEnum type,[NotNull] string code) {
      // nothing to do if no filter set
      return IsFilterSet(type) && Xm8Tables != null && Xm8Tables.Core.Locks.Unlock("CON",ContactRecord.ComposeUniqueID(type,code));
    } // Unlock      

    /// <summary>
    /// Count is capped at 1, which is enough to answer yes or no. With Unknown type and null code
    /// only the filter and company conditions apply, so any row in scope makes this true.
    /// </summary>
    public bool Exists(ContactTypeEnum type,[CanBeNull] string code) {
      return Count(GetWhereConditions(type,code),1) > 0;
    } // Exists
    /// <summary>
    /// Inserts only the key columns; display columns and the document are filled later by
    /// UpdateDoc. The type is stored twice: as the database string in type and as the integer in
    /// doc_type.
    /// </summary>
    public bool AddIfNotExist(ContactTypeEnum type,[NotNull] string code) {
      if (!IsFilterSet(type)) {
        return false;
      }
      ColumnValue[] columnValues = {
        new ColumnValue(colInstance,Instance),
        new ColumnValue(colCompany,_company ?? ""),
        new ColumnValue(colType,ContactType.TypeToDbType(type)),
        new ColumnValue(colDocType,(int)type),
        new ColumnValue(colCode,code),
      };
      string errorMessage = "";
      // Insert sets this flag when the failure is a duplicate key.
      bool reason = false;
      bool success = Insert(columnValues,ref reason,ref errorMessage);
      if (!success) {
        if (reason) {
          // Record insertion failed because the (instance,type,quickcode) already exists
          // Issue a warning rather than an error:
          Core.Data.Log.WriteLog(Core.Data.LogLevel.Warning, "failed to insert contact:");
          Core.Data.Log.WriteLog(Core.Data.LogLevel.Warning, "  Instance: \"" + Instance + "\"");
          Core.Data.Log.WriteLog(Core.Data.LogLevel.Warning, "      Code: \"" + code     + "\"");
        } else {
          Core.Data.Log.WriteLog(Core.Data.LogLevel.Error, "failed to insert contact:");
          Core.Data.Log.WriteLog(Core.Data.LogLevel.Error, "  Instance: \"" + Instance + "\"");
          Core.Data.Log.WriteLog(Core.Data.LogLevel.Error, "      Code: \"" + code     + "\"");
        }
      }
      // A contact that already exists counts as success, so callers can treat the result as "the
      // row is there".
      return success || reason;
    } // AddIfNotExists
    /// <summary>
    /// Delete returning zero rows still counts as success; only a negative result is a failure.
    /// With Unknown type and null code the conditions narrow only by filter and company, so every
    /// such row matches.
    /// </summary>
    public bool Delete(ContactTypeEnum type,[CanBeNull] string code) {
      return Delete(GetWhereConditions(type,code)) >= 0;
    } // Delete
    /// <summary>
    /// Keeps going after a failure and returns true only if every key deleted without error.
    /// </summary>
    public bool Delete([NotNull] List<ContactKeyItem> keys) {
      int failureCount = 0;
      foreach (var key in keys) {
        if (!Delete(key.Type,key.Code)) {
          ++failureCount;
        }
      }
      return failureCount == 0;
    } // Delete
    /// <summary>
    /// The row is found by the old code, while the new values include data.Code, so this can also
    /// rename the quick code. The text fields go through TruncateIfNeeded with their column index;
    /// the code and the document bytes do not. Succeeds only when exactly one row is updated.
    /// </summary>
    public bool UpdateDoc(ContactTypeEnum type,[NotNull] string code,[NotNull] ContactDocData data) {
      if (!IsFilterSet(type)) {
        return false;
      }
      ColumnValue[] columnValues = {
        new ColumnValue(colCode,        data.Code),
        new ColumnValue(colName,        TruncateIfNeeded(data.Name, colName)),
        new ColumnValue(colPosition,    TruncateIfNeeded(data.Position, colPosition)),
        new ColumnValue(colPhone,       TruncateIfNeeded(data.Phone, colPhone)),
        new ColumnValue(colCompany,     TruncateIfNeeded(data.Company, colCompany)),
        new ColumnValue(colXactNetAddress,TruncateIfNeeded(data.XactNetAddress, colXactNetAddress)),
        new ColumnValue(colDocType,     data.DocType),
        new ColumnValue(colDoc,         data.DocBytes),
      };
      return Update(columnValues,GetWhereConditions(type,code)) == 1;
    } // UpdateDoc
    /// <summary>
    /// If the document cannot be converted, the database is not touched.
    /// </summary>
    public bool UpdateDoc(ContactTypeEnum type,[NotNull] string code,[NotNull] ContactDoc doc) {
      var data = new ContactDocData();
      return data.FromDoc(doc) && UpdateDoc(type,code,data);
    } // UpdateDoc
    public bool SelectDocBytes(ContactTypeEnum type,[NotNull] string code,[CanBeNull] out byte[] bytes) {
      return GetBlobBytes(colDoc,GetWhereConditions(type,code),out bytes);
    } // SelectDocBytes     
    /// <summary>
    /// On any failure doc is null and the result is false. After a successful load the doc is
    /// replaced by the form GetDocBasedOnType returns.
    /// </summary>
    public bool SelectDoc(ContactTypeEnum type,[NotNull] string code,out ContactDoc doc) {
      byte[] bytes;
      if (!SelectDocBytes(type,code,out bytes)) {
        doc = null;
        return false;
      }
      doc = new ContactDoc();
      if (!doc.Load(bytes,true)) {
        doc = null;
        return false;
      }
      doc = doc.GetDocBasedOnType();
      return true;
    } // SelectDoc

    /// <summary>
    /// record is always non-null, even on failure, and only the first matching row is used.
    /// </summary>
    public bool Get(ContactTypeEnum type,[NotNull] string code,out ContactRecord record) {
      record = new ContactRecord();
      bool success = false;
      int[] columns = {
        colType,
        colCode,
        colName,
        colPosition,
        colPhone,
        colCompany,
        colXactNetAddress,
        colDocType,
      };
      DataRowCollection rows;
      if (GetDataRows(columns,GetWhereConditions(type,code),null,out rows) && rows.Count > 0) {
        DataRow row = rows[0];
        if (row != null) {
          FillItemFromRow(row,record);
          success = true;
        }
      }
      return success;
    } // Get   

    /// <summary>
    /// Proposes a quick code that is free both for the given type and for its paired type. Example:
    /// name "Smith", length 3: the first try is "SMI"; if that is taken, the loop tries "SM1" to
    /// "SM9", then "S10" to "S99". When GetOtherType yields Unknown, Exists has no type condition,
    /// so the code is checked across all types.
    /// </summary>
    public string GenerateCode(ContactTypeEnum type,[CanBeNull] string name,int length) {
      name = name == null ? string.Empty : name.ToUpper();
      
      // Try first way of generating code:
      string code = name.Substring(0,length <= name.Length ? length : name.Length).Trim();
      if (!Exists(type,code)) {
        // code is available for this type, check the other type
        ContactTypeEnum otherType = GetOtherType(type);
        if (!Exists(otherType,code)) {
          // code is confirmed available
          return code;
        }
      }

      // Try second way of generating code until success:
      int incrementLimit = (int)Math.Pow(10,length - 1); // i.e. 10^(length - 1) max
      for (int increment = 1; increment < incrementLimit; increment++) {
        if (name.Length + increment.ToString().Length > length) {
          // if over-length, cut first to make room for numerical suffix
          code = name.Substring(0,length - increment.ToString().Length) + increment;
        } else {
          // otherwise just append all of the name
          code = name + increment;
        }
        
        // check whether the code is available
        if (!Exists(type,code)) {
          // code is available for this type, check the other type
          ContactTypeEnum otherType = GetOtherType(type);
          if (!Exists(otherType,code)) {
            // code is confirmed available
            return code;
          }
        }
      }
      // When every suffix is taken, the last candidate tried is returned even though it already
      // exists.
      return code;
    } // GenerateCode
    /// <summary>
    /// Pairs AuthorityHavingJurisdiction with CommercialOnly; any other type maps to Unknown.
    /// </summary>
    private ContactTypeEnum GetOtherType(ContactTypeEnum type) {
      return (type == ContactTypeEnum.AuthorityHavingJurisdiction) ? ContactTypeEnum.CommercialOnly
        : (type == ContactTypeEnum.CommercialOnly) ? ContactTypeEnum.AuthorityHavingJurisdiction
          : ContactTypeEnum.Unknown;
    } // GetOtherType

    [CanBeNull]
    public List<ContactSelectionItem> GetSelectionItems([CanBeNull] ContactTypeEnum[] types) {      
      return GetSelectionItemsWhere(GetWhereConditions(types,null));
    } // GetSelectionItems
    /// <summary>
    /// Combines the type filter with a name-or-code substring search; an empty query adds no search
    /// condition.
    /// </summary>
    [CanBeNull]
    public List<ContactSelectionItem> GetSearchSelectionItems([CanBeNull] ContactTypeEnum[] types,string query) {
      var where = GetWhereConditions(types,null);
      where.And(GetSearchWhereConditions(query));
      return GetSelectionItemsWhere(where);
    } // GetSearchSelectionItems
    /// <summary>
    /// Paged form; queryParams also receives TotalRows when the fetch succeeds.
    /// </summary>
    [CanBeNull]
    public List<ContactSelectionItem> GetSelectionItems([CanBeNull] ContactTypeEnum[] types,ContactPagedQueryParams queryParams) {      
      return GetSelectionItemsWhere(GetWhereConditions(types,null),queryParams);
    } // GetSelectionItems
    [CanBeNull]
    public List<ContactSelectionItem> GetSearchSelectionItems([CanBeNull] ContactTypeEnum[] types,string query,ContactPagedQueryParams queryParams) {      
      var where = GetWhereConditions(types,null);
      where.And(GetSearchWhereConditions(query));
      return GetSelectionItemsWhere(where,queryParams);
    } // GetSearchSelectionItems
    /// <summary>
    /// docs is cleared first and filled in ascending code order. A missing blob or a document that
    /// fails to load stops the loop and returns false, leaving docs partly filled.
    /// </summary>
    public bool AllDocs([CanBeNull] ContactTypeEnum[] types,[NotNull] List<ContactDoc> docs) {
      docs.Clear();
      int[] columns = {
        colDoc
      };
      var where = GetWhereConditions(types,null);
      var orders = new[] {
        new OrderBy(colCode,false)
      };
      DataRowCollection rows;
      if (GetDataRows(columns,where,orders,out rows)) {
        foreach (DataRow row in rows) {
          if (row != null) {
            byte[] bytes = GetColumnAsBlob(colDoc,row);
            var doc = new ContactDoc();
            if (bytes == null || !doc.Load(bytes,true)) {
              return false;
            }
            docs.Add(doc.GetDocBasedOnType());
          }
        }
        return true;
      }
      return false;
    } // AllDocs
    
    /// <summary>
    /// A failed fetch is passed to the callback as an empty collection, not null.
    /// </summary>
    public void GetSelectionItemsAsync(ContactTypeEnum[] types,[NotNull] Action<ObservableCollection<ContactSelectionItem>> onComplete) {
      var items = GetSelectionItems(types);
      onComplete(new ObservableCollection<ContactSelectionItem>(items ?? new List<ContactSelectionItem>()));
    } // GetSelectionItemsAsync
    /// <summary>
    /// The callback gets the record even when Get fails, in which case it is empty.
    /// </summary>
    public void GetAsync(ContactTypeEnum type,[NotNull] string code,[NotNull] Action<ContactRecord> onComplete) {
      ContactRecord record;
      Get(type,code,out record);
      onComplete(record);
    } // GetAsync    
    /// <summary>
    /// Reports only codes, not types, and because Delete succeeds on zero rows, codes that matched
    /// nothing are reported as deleted too.
    /// </summary>
    public void DeleteListAsync([NotNull] List<ContactKeyItem> keys,[NotNull] Action<ObservableCollection<string>> onComplete) {
      var deleted = new ObservableCollection<string>();
      foreach (var key in keys) {
        if (Delete(key.Type,key.Code)) {
          deleted.Add(key.Code); // add to deleted list
        }
      }
      onComplete(deleted);
    } // DeleteListAsync
    /// <summary>
    /// An empty result string means success. When editing, the existing code locates the row and
    /// data.Code may rename it. When adding, a null code or one already used for this type yields
    /// the localized choose-a-different-code message. The result of AddIfNotExist is ignored;
    /// whether the following UpdateDoc finds the row decides the outcome.
    /// </summary>
    public void AddOrUpdateIfValidAsync(ContactTypeEnum type,bool isEditing,[NotNull] string code,ContactDocData data,[NotNull] Action<string> onComplete) {
      var result = string.Empty;
      if (isEditing) {
        if (!UpdateDoc(type,code,data)) {
          result = "UPDATE ERROR";
        }
      } else {
        var newCode = data.Code;
        if (newCode != null && !Exists(type,newCode)) {
          // add as new contact
          AddIfNotExist(type,newCode);
          if (!UpdateDoc(type,newCode,data)) {
            result = "UPDATE ERROR";
          }
        } else {
          result = RS.CONTACT_CHOOSE_DIFFERENT_QC(newCode ?? "<null>");
        }
      }
      onComplete(result);
    } // AddOrUpdateIfValidAsync
    public void GenerateCodeAsync(ContactTypeEnum type,[CanBeNull] string name,int length,[NotNull] Action<string> onComplete) {
      onComplete(GenerateCode(type,name,length));
    } // GenerateCodeAsync
    /// <summary>
    /// The callback gets null when the blob cannot be read.
    /// </summary>
    public void SelectDocAsync(ContactTypeEnum type,[NotNull] string code,[NotNull] Action<byte[]> onComplete) {
      byte[] bytes;
      if (!SelectDocBytes(type,code,out bytes)) {
        bytes = null;
      }
      onComplete.RunAction(bytes);
    } // SelectDocAsync    
    public void ExistsAsync(ContactTypeEnum type,[CanBeNull] string code,[NotNull] Action<bool> onComplete) {
      bool exists = Exists(type,code);
      onComplete(exists);
    } // ExistsAsync
    /// <summary>
    /// On failure the callback gets null items, together with queryParams unchanged.
    /// </summary>
    public void GetPagedSelectionItemsAsync(
      ContactTypeEnum[] types,
      ContactPagedQueryParams queryParams,
      [NotNull] Action<ObservableCollection<ContactSelectionItem>,ContactPagedQueryParams> onComplete
    ) {
      var items = GetSelectionItems(types,queryParams);
      onComplete.RunAction(items != null ? new ObservableCollection<ContactSelectionItem>(items) : null,queryParams);
    } // GetPagedSelectionItemsAsync

  } // Contact
} // Ixrerio.Db.Tables
