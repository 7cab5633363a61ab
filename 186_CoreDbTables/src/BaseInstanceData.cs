using Core.Db.Database;
using Core.Sys;
using System;

namespace Core.Db.Tables {
  /// <summary>Tables containing binary BLOBs, with complementary Enum and string
  /// fields. Using a unique table for each type may have benefit when used with
  /// a single Enum value, otherwise all are stored within a single table</summary>
  /// <typeparam name="EnumType">Enum type used to specialize this</typeparam>
  /// <remarks>Note time-zones adjustments are not required and are not applied to
  /// system data.</remarks>
  [Serializable]
  public abstract class BaseInstanceData<EnumType, TableType> : InstanceTable {
    #region implementation
    #region private

    /// <summary>
    /// Column indexes follow the layout order used by derived tables and must not be renumbered.
    /// </summary>
    public const int colInstance = 0;
    public const int colType = 1;
    public const int colCode = 2;
    public const int colDesc = 3;
    public const int colData = 4;

    internal const int dbLengthType = 32;
    internal const int dbLengthCode = 64;
    internal const int dbLengthDesc = 256;

    #endregion
    #region data

    /// <summary>Container of all parties types currently associated with this instance</summary>
    protected EnumType[] _types;

    /// <summary>Container of references to all other core tables</summary>
    protected TableType _tables;

    #region abstract

    /// <summary>Compose and return database filter-conditions object</summary>
    protected abstract WhereConditions GetWhereConditions(EnumType type, string code);

    #endregion

    #endregion
    #region constructors

    protected BaseInstanceData([NotNull] InstanceTable t) : base(t) { }

    /// <summary>Construct and store args to corresponding data members</summary>
    /// <param name="database">Database context</param>
    /// <param name="owner">Sql table owner of this table</param>
    /// <param name="tableManager">Referenced manager of all tables in this database instance</param>
    /// <param name="instance">Database instance</param>
    protected BaseInstanceData([NotNull] TableLayout layout, [CanBeNull] Database.Database database, [CanBeNull] string owner
      , [CanBeNull] TableManager tableManager, int instance) : base(layout, database, owner, instance) { }

    #endregion
    #endregion
    #region properties

    /// <summary>Container of all parties types currently associated with this instance</summary>
    /// <remarks>Unknown is returned when _types is null or does not have exactly one element</remarks>
    /// <remarks>Assigning Unknown clears the assigned types</remarks>
    public EnumType Type {
      // A null array, an empty array or more than one type all read back as the enum member named
      // Unknown, so the enum must define it or Enum.Parse throws.
      get => _types == null || _types.Length != 1 ? (EnumType)Enum.Parse(typeof(EnumType), "Unknown") : _types[0];
      // Assigning Unknown stores null rather than a one-element array, which the getter then
      // reports as Unknown again.
      set => _types = string.Compare(Enum.GetName(typeof(EnumType), value), "Unknown")==0 ? null : new EnumType[] {value};
    }

    /// <summary>Container of all parties types currently associated with this instance</summary>
    /// <remarks>This member is null if no types are assigned</remarks>
    public EnumType[] Types { get => _types; set => _types = value; }
    
    #endregion
    #region interface

    /// <summary>Check if a record with given type exists</summary>
    [Pure]
    public bool Exists(EnumType type) => Exists(type, "");

    /// <summary>Get byte array of record with given type</summary>
    [Pure]
    public bool Get(EnumType type, out byte[] bytes) => Get(type, "", out string desc, out bytes);

    /// <summary>Get and return decompressed document</summary>
    /// <param name="type">Data type</param>
    /// <param name="doc">Result document</param>
    /// <returns>True if record with given type fetched and decoded, false otherwise</returns>
    public bool Get(EnumType type, out XactDoc doc) => Get(type, "", out string desc, out doc);

    /// <summary>Replace compressed doc field in existing table row</summary>
    /// <param name="type">Data type</param>
    /// <param name="doc">Data to be saved</param>
    /// <returns>True if data specified by given key is successfully written, false otherwise</returns>
    /// <remarks>Note the given code must match an existing code</remarks>
    public bool Update(EnumType type, [NotNull] XactDoc doc) => Update(type, "", "", doc);
    
    /// <summary>Delete row specified by given key</summary>
    /// <param name="type">Data type</param>
    /// <returns>True if data from assigned row is successfully removed, false otherwise</returns>
    public bool Delete(EnumType type) => Delete(type, "");

    #endregion
    #region with code

    /// <summary>Existence check</summary>
    [Pure]
    public bool Exists(EnumType type, string code) => Count(GetWhereConditions(type, code), -1) > 0;

    /// <summary>Get byte array</summary>
    public bool Get(EnumType type, string code, out string desc, out XactDoc doc) {
      // On a failed fetch doc is set to null so callers never see a half-built document.
      if (Get(type, code, out desc, out byte[] bytes)==false) {
        doc = null;
        return false;
      }
      doc = new XactDoc();
      // Returns the load result, so doc may be non-null while the method returns false.
      return doc.Load(bytes, true);
    }

    /// <summary>Add</summary>
    public bool Add(string type, string code, string desc, [NotNull] byte[] bytes) {
      // Type is written as the given string, while lookups use the enum through
      // GetWhereConditions; the two must map to the same stored value.
      ColumnValue[] colVals = {
        new ColumnValue(colInstance, Instance), 
        new ColumnValue(colType, type),
        new ColumnValue(colCode, code), 
        new ColumnValue(colDesc, desc), 
        new ColumnValue(colData, bytes)
      };
      return Insert(colVals);
    }

    /// <summary>Add</summary>
    public bool Add(string type, string code, string desc, [NotNull] XactDoc doc) {
      // A compression failure returns false before any database call.
      if (CompressDoc(doc, colData, out byte[] bytes) == false)
        return false;
      return Add(type, code, desc, bytes);
    }

    /// <summary>Update</summary>
    public bool Update(EnumType type, string code, string desc, [NotNull] byte[] bytes) {
      return UpdateCompressedDoc(type, code, desc, bytes);
    }

    /// <summary>Update</summary>
    public bool Update(EnumType type, string code, string desc, [NotNull] XactDoc doc) {
      if (CompressDoc(doc, colData, out byte[] bytes) == false)
        return false;
      return UpdateCompressedDoc(type, code, desc, bytes);
    }

    /// <summary>Common handler for all field-byte such as involved in all Update() methods</summary>
    protected bool UpdateCompressedDoc(EnumType type, [NotNull] string code, [CanBeNull] string desc, byte[] compressedDocBytes) {
      ColumnValue[] colVals = {
        new ColumnValue(colDesc, desc),
        new ColumnValue(colData, compressedDocBytes)
      };
      // True only when at least one row changed, so updating a missing code returns false.
      return Update(colVals, GetWhereConditions(type, code)) > 0;
    }

    /// <summary>
    /// typeString is used only for adding; updates locate the row through the enum type.
    /// </summary>
    public bool AddOrUpdate(bool? exists, EnumType type, string typeString, string code, string desc, [NotNull] XactDoc doc) {
      if (exists==null)                                 // if existence is unknown
        exists = Exists(type, code);                    // check if exists
      if (exists==false)                                // if record does not exist
        return Add(typeString, code, desc, doc);        // attempt to add
      else                                              // otherwise record does exist
        return Update(type, code, desc, doc); // attempt to update
    }

    /// <summary>Delete</summary>
    public bool Delete(EnumType type, string code) {
      // Returns false when no row matched, unlike the Delete of Audit and BillingData, which
      // accept zero rows.
      return Delete(GetWhereConditions(type, code)) > 0;
    }

    #endregion


    #region Table

    /// <summary>
    /// InstanceColumn for instance tables
    /// </summary>
    public override int InstanceColumn => colInstance;

    #endregion

    #region abstract

    public abstract bool Get(EnumType type, string code, out string desc, out byte[] bytes);

    #endregion
  }
}
