/*
 * Describes one table column: its name, data type, nullability, length or precision, decimals,
 * default value, export extension, and flags for identity and last-updated columns. The shorter
 * constructors pass their values to the full constructor, and static factories preset the
 * arguments for blob, zipped-document, identity and last-updated columns. Instance methods map the
 * data type to a .NET type for a DataSet and work out, for each driver, whether empty values are
 * stored as null. Static helpers pack two column indexes into one flagged int and unpack them
 * again. Only the string case can change after construction.
 */
using System;
using Core.Interface;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Db.Database
{
	[Serializable]
	public class Column
	{
		[NotNull]
		private readonly string _name;

		private readonly bool AllowNull;

		private StringCaseEnum _stringCase;

		public readonly DataTypeEnum DataType;

		public readonly int MaxLength;

		public readonly int Decimals;

		public readonly bool FixedWidth;

		public readonly bool AllowUnicode;

		public readonly string DefaultValue;

		public readonly string ExportExtension;

		public readonly bool ExportUnzip;

		public readonly bool Identity;

		public readonly bool IsLastUpdatedColumn;

		public readonly bool StringNeverEmpty;

		public Column(
			[NotNull] string name,
			DataTypeEnum type,
			bool allowNull,
			// Optional: Ixrerio.Db.Tables (115) gives columns by name, type and nullability alone, or
			// with a length.
			int maxLengthOrPrecision = 0,
			int decimals = 0,
			bool fixedWidth = false,
			bool allowUnicode = true,
			string defaultValue = null,
			string exportExtension = "",
			bool exportUnzip = false,
			bool identity = false,
			bool allowBlob = false,
			StringCaseEnum stringCase = StringCaseEnum.Unknown,
			bool isLastUpdatedColumn = false,
			bool stringNeverEmpty = false)
		{
			_name = name;
			DataType = type;
			AllowNull = allowNull;
			AllowUnicode = allowUnicode;
			// XDateTime columns always get length 20, whatever length is passed in.
			MaxLength = ((type == DataTypeEnum.XDateTime) ? 20 : maxLengthOrPrecision);
			Decimals = decimals;
			FixedWidth = fixedWidth;
			DefaultValue = defaultValue;
			// Puts a dot at the start of the extension: "zip" and ".zip" both give ".zip", and
			// null or empty gives an empty string.
			ExportExtension = (string.IsNullOrEmpty(exportExtension) ? string.Empty : (exportExtension.StartsWith(".") ? exportExtension : ("." + exportExtension)));
			ExportUnzip = exportUnzip;
			Identity = identity;
			IsLastUpdatedColumn = isLastUpdatedColumn;
			StringNeverEmpty = stringNeverEmpty;
			_stringCase = stringCase;
		}

		public Column([NotNull] string name, DataTypeEnum type, bool allowNull, int maxLengthOrPrecision, int decimals, bool fixedWidth, bool allowUnicode, string defaultValue, StringCaseEnum stringCase, bool stringNeverEmpty = false)
			: this(name, type, allowNull, maxLengthOrPrecision, decimals, fixedWidth, allowUnicode, defaultValue, string.Empty, false, false, false, stringCase, false, stringNeverEmpty)
		{
		}

		public static Column BlobColumn([NotNull] string name, bool allowNull, int maxLength, string exportExtension, bool exportUnzip, string defaultValue = null)
		{
			return new Column(name, DataTypeEnum.Blob, allowNull, maxLength, 0, false, true, defaultValue, exportExtension, exportUnzip, false, true);
		}

		public static Column XactDocColumn([NotNull] string name, bool allowNull, int maxLength)
		{
			// A zipped-document column is a blob exported with a ".zip" extension and the unzip
			// flag set.
			return BlobColumn(name, allowNull, maxLength, "zip", true);
		}

		public static Column IdentityColumn([NotNull] string name, bool isLong = false, bool allowNull = false)
		{
			return new Column(name, isLong ? DataTypeEnum.Long : DataTypeEnum.Integer, allowNull, 0, 0, false, true, null, string.Empty, false, true);
		}

		public static Column LastUpdatedColumn([NotNull] string name)
		{
			return new Column(name, DataTypeEnum.XDateTime, true, 0, 0, false, true, null, string.Empty, false, false, false, StringCaseEnum.Unknown, true);
		}

		public Column(string name, Column peer)
			: this(name, peer.DataType, peer.AllowNull, peer.MaxLength, peer.Decimals, peer.FixedWidth, peer.AllowUnicode, peer.DefaultValue, peer.ExportExtension, peer.ExportUnzip, peer.Identity, true, peer.StringCase, peer.IsLastUpdatedColumn, peer.StringNeverEmpty)
		{
		}

		/// <summary>
		/// For decimal columns the maxLengthOrPrecision argument is the precision, so this reads
		/// the same field as MaxLength.
		/// </summary>
		public int Precision => MaxLength;

		public StringCaseEnum StringCase => _stringCase;

		[NotNull]
		public string GetName(Interface.IDatabase.NameStyleEnum style)
		{
			return Server.GetName(_name, style);
		}

		[NotNull]
		public Type GetDataSetDataType()
		{
			switch (DataType)
			{
				case DataTypeEnum.Blob:
					return typeof(byte[]);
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
				case DataTypeEnum.String:
				case DataTypeEnum.XDateTime:
				case DataTypeEnum.Boolean:
					// XDateTime and Boolean values are carried as strings, the same as String.
					return typeof(string);
				default:
					return typeof(object);
			}
		}

		internal bool IsEmptyIsNullString(DriverEnum driver, out bool nullIfEmpty)
		{
			// When the driver treats empty as null, each type held as a string returns true, and
			// nullIfEmpty is always true.
			if (driver.EmptyIsNull() && (DataType == DataTypeEnum.String || DataType == DataTypeEnum.XDateTime || DataType == DataTypeEnum.Boolean))
			{
				nullIfEmpty = true;
				return true;
			}
			nullIfEmpty = false;
			return false;
		}

		internal bool IsEmptyIsNullBlob(DriverEnum driver, out bool nullIfEmpty)
		{
			if (driver.EmptyIsNull() && DataType == DataTypeEnum.Blob)
			{
				// For blobs, an empty value becomes null only if the column allows null.
				nullIfEmpty = AllowNull;
				return true;
			}
			nullIfEmpty = false;
			return false;
		}

		internal bool AllowsNull(DriverEnum driver)
		{
			if (AllowNull)
			{
				return true;
			}
			// On such drivers a NOT NULL string column still takes null, because empty strings
			// turn into null, unless StringNeverEmpty says the value is never empty.
			if (IsEmptyIsNullString(driver, out var nullIfEmpty) && nullIfEmpty && !StringNeverEmpty)
			{
				return true;
			}
			return false;
		}

		public void SetStringCase(StringCaseEnum stringCase)
		{
			_stringCase = stringCase;
		}

		/// <summary>
		/// Packs two indexes, each at most 4095 (12 bits), under flag bit 0x1000000: colA 1 and
		/// colB 2 give 16777216 + 4096 + 2 = 16781314.
		/// </summary>
		public static int CreateAorB(int colA, int colB)
		{
			if (colA > 4095)
			{
				throw new ArgumentException($"colA {colA} > {4095}");
			}
			if (colB > 4095)
			{
				throw new ArgumentException($"colB {colB} > {4095}");
			}
			return checked(16777216 + (colA << 12) + colB);
		}

		public static bool SplitAorB(int col, out int colA, out int colB)
		{
			// Without the flag bit the value is not a packed pair, so both outputs are zero.
			if ((col & 0x1000000) == 0)
			{
				colA = 0;
				colB = 0;
				return false;
			}
			// Reverses CreateAorB: 16781314 yields colA 1 and colB 2.
			colA = (col & 0xFFF000) >> 12;
			colB = col & 0xFFF;
			return true;
		}

		public enum DataTypeEnum
		{
			String = 0,
			Integer = 1,
			Long = 2,
			DateTime = 3,
			XDateTime = 4,
			Boolean = 5,
			Decimal = 6,
			Double = 7,
			Blob = 8
		}
	}
}
