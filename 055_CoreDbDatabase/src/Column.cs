/*
 * Describes one table column's schema: data type, length or precision, decimals, nullability,
 * Unicode and fixed-width flags, default value, export settings, identity flag and string case.
 * Every public constructor and factory method funnels into the private full constructor, which
 * normalizes the XDateTime length and the export extension. Callers then read the settings, get
 * the .NET type a DataSet column should use, and ask per driver whether nulls are allowed. On
 * Oracle, String, XDateTime and Boolean columns are treated as nullable because Oracle does not
 * distinguish an empty string from null.
 */
using Core.Interface.IDatabase;
using Core.Sys;
using System;

namespace Core.Db.Database
{
  /// <summary>
  /// Attributes a table column.
  /// </summary>
  [Serializable]
  public class Column
  {
    /// <summary>
    /// Raw name; callers see it only through GetName, which formats it for a naming style.
    /// </summary>
    [NotNull]
    readonly string _name;
    /// <summary>
    /// Declared nullability; AllowsNull overrides it to true for Oracle string-like columns.
    /// </summary>
    readonly bool AllowNull;
    /// <summary>
    /// The only mutable setting; SetStringCase can change it after construction.
    /// </summary>
    StringCaseEnum _stringCase;

    public const int NO_MAX = -1;
    /// <summary>
    /// The constructor forces MaxLength to this value for every XDateTime column, whatever length
    /// is passed.
    /// </summary>
    public const int dbLengthXDateTime = 20;

    /// <summary>
    /// The shorter constructors pass these same values as literals rather than reading the
    /// constants, so editing a constant does not change them.
    /// </summary>
    public const bool FixedWidthDefault = false;
    public const bool AllowUnicodeDefault = true;
    public const string DefaultValueDefault = null;
    public const string ExportExtensionDefault = "";
    public const bool ExportUnzipDefault = false;
    public const bool IdentityDefault = false;
    public const StringCaseEnum StringCaseDefault = StringCaseEnum.Unknown;

    public readonly DataTypeEnum DataType;
    /// <summary>
    /// Holds the length for strings and the precision for Decimal; Precision returns the same
    /// value.
    /// </summary>
    public readonly int MaxLength;
    public readonly int Decimals;
    public readonly bool FixedWidth;
    public readonly bool AllowUnicode;
    public readonly string DefaultValue;
    public readonly string ExportExtension;
    public readonly bool ExportUnzip;
    public readonly bool Identity;

    /// <summary>
    /// Data Types.
    /// </summary>
    public enum DataTypeEnum
    {
      /// <summary>
      /// String column.
      /// </summary>
      String,
      Integer,
      Long,
      DateTime,
      XDateTime,
      Boolean,
      /// <summary>
      /// Precision (MaxLength) and Decimals are used.
      /// </summary>
      Decimal,
      Double,
      Blob
    }
    /// <summary>
    /// Every public constructor and factory method ends here.
    /// </summary>
    Column([NotNull] string name, DataTypeEnum type, bool allowNull, int maxLengthOrPrecision, int decimals, bool fixedWidth, bool allowUnicode, string defaultValue, string exportExtension, bool exportUnzip, bool identity, bool allowBlob, StringCaseEnum stringCase)
    {
      _name = name;
      DataType = type;
      AllowNull = allowNull;
      AllowUnicode = allowUnicode;
      // Example: an XDateTime column built with length 50 gets MaxLength 20.
      MaxLength = type == DataTypeEnum.XDateTime ? dbLengthXDateTime : maxLengthOrPrecision;
      Decimals = decimals;
      FixedWidth = fixedWidth;
      DefaultValue = defaultValue;
      // Example: "zip" becomes ".zip", ".txt" stays ".txt", and null or "" becomes an empty
      // string.
      ExportExtension = string.IsNullOrEmpty(exportExtension) ? string.Empty : exportExtension.StartsWith(".") ? exportExtension : "." + exportExtension;
      ExportUnzip = exportUnzip;
      Identity = identity;
      _stringCase = stringCase;
    }

    /// <summary>
    /// Adds an explicit string case; there is no export extension or unzip, and the column is not
    /// an identity column.
    /// </summary>
    public Column([NotNull] string name, DataTypeEnum type, bool allowNull, int maxLengthOrPrecision, int decimals, bool fixedWidth, bool allowUnicode, string defaultValue, StringCaseEnum stringCase)
      : this(name, type, allowNull, maxLengthOrPrecision, decimals, fixedWidth, allowUnicode, defaultValue, "", false, false, false, stringCase) { }

    public Column([NotNull] string name, DataTypeEnum type, bool allowNull, int maxLengthOrPrecision, int decimals, bool fixedWidth, bool allowUnicode, string defaultValue)
      : this(name, type, allowNull, maxLengthOrPrecision, decimals, fixedWidth, allowUnicode, defaultValue, "", false, false, false, StringCaseEnum.Unknown) { }

    public Column([NotNull] string name, DataTypeEnum type, bool allowNull, int maxLengthOrPrecision, int decimals, bool fixedWidth, bool allowUnicode)
      : this(name, type, allowNull, maxLengthOrPrecision, decimals, fixedWidth, allowUnicode, null, "", false, false, false, StringCaseEnum.Unknown) { }

    public Column([NotNull] string name, DataTypeEnum type, bool allowNull, int maxLengthOrPrecision, int decimals, bool fixedWidth)
      : this(name, type, allowNull, maxLengthOrPrecision, decimals, fixedWidth, true, null, "", false, false, false, StringCaseEnum.Unknown) { }

    /// <summary>
    /// The shortest form: not fixed width, Unicode allowed, no default and Unknown string case.
    /// </summary>
    public Column([NotNull] string name, DataTypeEnum type, bool allowNull, int maxLengthOrPrecision, int decimals)
      : this(name, type, allowNull, maxLengthOrPrecision, decimals, false, true, null, "", false, false, false, StringCaseEnum.Unknown) { }

    public static Column BlobColumn([NotNull] string name, bool allowNull, int maxLength, string exportExtension, bool exportUnzip)
    {
      // Decimals is 0; the column is not an identity column and has no default value.
      return new Column(name, Column.DataTypeEnum.Blob, allowNull, maxLength, 0, false, true, null, exportExtension, exportUnzip, false, true, StringCaseEnum.Unknown);
    }
    public static Column XactDocColumn([NotNull] string name, bool allowNull, int maxLength)
    {
      // A blob whose export uses the ".zip" extension and is unzipped.
      return BlobColumn(name, allowNull, maxLength, "zip", true);
    }
    public static Column IdentityColumn([NotNull] string name, bool isLong = false)
    {
      // Identity columns never allow null and are Long only when isLong is true, otherwise
      // Integer; length and decimals are 0.
      return new Column(name, isLong ? DataTypeEnum.Long : Column.DataTypeEnum.Integer, false, 0, 0, false, true, null, "", false, true, false, StringCaseEnum.Unknown);
    }

    public int Precision => MaxLength;
    public StringCaseEnum StringCase => _stringCase;

    [NotNull]
    public string GetName(NameStyleEnum style)
    {
      return Server.GetName(_name, style);
    }
    [NotNull]
    public Type GetDataSetDataType()
    {
      // Boolean and XDateTime values are held as strings in a DataSet. The object fallback is
      // reached only by a value outside the listed cases.
      switch (DataType)
      {
        case DataTypeEnum.Blob:
          return typeof(byte[]);
        case DataTypeEnum.Boolean:
        case DataTypeEnum.String:
        case DataTypeEnum.XDateTime:
          return typeof(string);
        case DataTypeEnum.DateTime:
          return typeof(DateTime);
        case DataTypeEnum.Decimal:
          return typeof(decimal);
        case DataTypeEnum.Double:
          return typeof(double);
        case DataTypeEnum.Integer:
          return typeof(int);
        case DataTypeEnum.Long:
          return typeof(long);
      }
      return typeof(object);
    }
    //sets nullIfEmpty if the column must use nulls since oracle doesn't distinguish empty from null
    internal bool IsOracleString(Core.Db.Database.Server.DriverEnum driver, out bool nullIfEmpty)
    {
      // Only the Oracle driver reaches the switch; every other driver returns false with
      // nullIfEmpty false.
      if (driver == Server.DriverEnum.Oracle)
      {
        switch (DataType)
        {
          case DataTypeEnum.String:
          case DataTypeEnum.XDateTime:
          case DataTypeEnum.Boolean:
            nullIfEmpty = true;
            return true;
        }
      }
      nullIfEmpty = false;
      return false;
    }
    internal bool AllowsNull(Core.Db.Database.Server.DriverEnum driver)
    {
      bool overrideIfOracle = false;
      // Example: a String column declared with AllowNull false returns true on Oracle and false on
      // any other driver.
      if (IsOracleString(driver, out bool nullIfEmpty))
        overrideIfOracle = nullIfEmpty;

      if (!AllowNull && !overrideIfOracle)
        return false;
      else
        return true;
    }
    /// <summary>
    /// Mutates shared state; other code holding this Column sees the new case.
    /// </summary>
    public void SetStringCase(StringCaseEnum stringCase)
    {
      _stringCase = stringCase;
    }
  }
}
