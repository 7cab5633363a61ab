/*
 * Builds the SQL text a Table sends to its database: column expressions changed by a function,
 * values for columns, per-driver column type, default, create and alter clauses, and select-top,
 * select, count, insert and update-assignment statements. The Driver property picks the SQL
 * dialect at each step. Statement builders turn each value into SQL through SQLColumnValue. That
 * method either hands a ModifiedColumn to SQLColumnFunction or converts the value by the column's
 * data type and passes it to ToSQL, along with the caller's shared parameter collection. Column
 * DDL flows from the create or alter clause through SQLColumnDataTypePhrase and SQLColumnType into
 * one per-driver append method, then adds the default phrase.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;

using Core.Data;
using Core.Data.Res;
using Core.Sys;
using NoRes = Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Core.Interface.IDatabase;
using Core.Interface.ITables;

namespace Core.Db.Database
{
	public abstract partial class Table : ITable
	{
		#region OnX
		#region StandardColumnFunction
		/// <summary>
		/// Create/Return a SQL phrase for column function.
		/// </summary>
		[NoRes.NotNull]
		private string SQLColumnFunction([NoRes.NotNull] ModifiedColumn column, [NoRes.CanBeNull] string tableAlias, bool forceUpper = false)
		{
			// The base expression is the column name, qualified by tableAlias when one is given.
			// Each case below wraps it, and any ModifyFunction value not matched here returns the
			// bare column name unchanged.
			string stdExpr = SQLColumnName(column.Index, tableAlias, false);
			switch (column.ModifyFunction)
			{

				case ModifiedColumn.ModifyFunctionEnum.Replace:
					// Both parameters are escaped for single quotes, so Param1 "O'Neil" becomes
					// 'O''Neil'. forceUpper wraps the result only in the Replace and TextBetween
					// cases; the Upper case already uppercases.
					stdExpr = "replace(" + stdExpr + ", '" + SQLStringLiteralText(column.Param1) + "', '" + SQLStringLiteralText(column.Param2) + "')";
					if (forceUpper)
						stdExpr = "upper(" + stdExpr + ")";
					break;

				case ModifiedColumn.ModifyFunctionEnum.Upper:
					stdExpr = "upper(" + stdExpr + ")";
					break;

				case ModifiedColumn.ModifyFunctionEnum.BitAnd:
					// Param1 is parsed as a long with the invariant culture and written back out,
					// so only a plain integer reaches the SQL. Non-numeric text throws
					// FormatException and out-of-range text throws OverflowException. For example,
					// Param1 "12" gives "(col & 12)" or "bitand(col, 12)". Drivers not listed here
					// leave the bare column name.
					switch (Driver)
					{
						case DriverEnum.SQLServer:
						case DriverEnum.SQLite:
						case DriverEnum.PostgreSQL:
							stdExpr = string.Format("({0} & {1})", stdExpr, long.Parse(column.Param1, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
							break;

						case DriverEnum.DB2:
						case DriverEnum.Oracle:
							stdExpr = string.Format("bitand({0}, {1})", stdExpr, long.Parse(column.Param1, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
							break;
					}
					break;

				case ModifiedColumn.ModifyFunctionEnum.Plus:
					// Param1 is parsed as a decimal with NumberStyles.Float and the invariant
					// culture, so "1.5" gives "(col + 1.5)". A thousands separator such as "1,000"
					// throws. This form is used for every driver.
					stdExpr = string.Format("({0} + {1})", stdExpr, decimal.Parse(column.Param1, NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
					break;

				case ModifiedColumn.ModifyFunctionEnum.TextBetween:
					// The format slots are: {0} the column expression, {1} the escaped start
					// marker Param1, {2} the escaped end marker Param2, and {3} the length of
					// Param1. Each dialect returns the text after the first Param1 and before the
					// following Param2. When Param1 is absent, or the result is null, a single
					// space is returned.
					string formatStr;
					switch (Driver)
					{
						case DriverEnum.SQLServer:
							// Trace: for the value 'a[xy]b' with Param1 "[" and Param2 "]",
							// charindex of "[" is 2, so the start is 3. The search for "]" begins
							// at position 4 and finds 5, so the length is 5-3=2, which yields
							// 'xy'.
							formatStr = "coalesce(case charindex('{1}',{0}) when 0 then ' ' else substring({0},charindex('{1}',{0})+{3},charindex('{2}',{0},charindex('{1}',{0})+{3}+1)-(charindex('{1}',{0})+{3})) end ,' ')";
							break;
						case DriverEnum.SQLite:
							// For SQLite this branch throws XDbException, so no TextBetween
							// expression is ever built for that driver.
							throw new XDbException("SQLite version of TextBetween hasn't been implemented.  Best I can tell, there isn't an INSTR or CHARINDEX equivalent");
						case DriverEnum.PostgreSQL:
							// Param2 is concatenated onto the value before the end search, so an
							// end marker is always found. A missing Param2 therefore extends the
							// result to the end of the value. Trace: for 'a[xy' with "[" and "]",
							// strpos is 2 and the start is 3. The tail 'xy]' puts "]" at 3, so the
							// length is 3-1=2, which yields 'xy'.
							formatStr = "coalesce(case strpos({0},'{1}') when 0 then ' ' else substr({0},strpos({0},'{1}')+{3},strpos(substr(concat({0},'{2}'),strpos({0},'{1}')+{3}),'{2}')-1) end,' ')";
							break;
						case DriverEnum.Oracle:
							// In Oracle the single-space fallback is converted with to_nchar for
							// Unicode string columns that IsPreUnicodeColumn does not flag. This
							// gives the fallback the same national character kind as the column it
							// stands in for.
							string defVal = "' '";
							Column col = Layout.Columns[column.Index];
							if ((col.DataType == Column.DataTypeEnum.String) && (col.AllowUnicode) && (!IsPreUnicodeColumn(col)))
								defVal = "to_nchar(" + defVal + ")";
							formatStr = "coalesce(case instr({0},'{1}') when 0 then " + defVal + " else substr({0},instr({0},'{1}')+{3},instr(substr(concat({0},'{2}'),instr({0},'{1}')+{3}),'{2}')-1) end," + defVal + ")";
							break;
						default:
							// Any other driver, including DB2, uses the same instr/substr/concat
							// form as Oracle but keeps a plain single-space fallback.
							formatStr = "coalesce(case instr({0},'{1}') when 0 then ' ' else substr({0},instr({0},'{1}')+{3},instr(substr(concat({0},'{2}'),instr({0},'{1}')+{3}),'{2}')-1) end,' ')";
							break;
					}
					// The offset {3} uses the raw length of Param1, not its escaped length,
					// because it measures text in the column value. Doubled quotes would shift it.
					// Param1 must be non-null here: SQLStringLiteralText accepts null, but .Length
					// does not.
					stdExpr = string.Format(formatStr, stdExpr, SQLStringLiteralText(column.Param1), SQLStringLiteralText(column.Param2), column.Param1.Length);
					if (forceUpper)
						stdExpr = "upper(" + stdExpr + ")";
					break;

				case ModifiedColumn.ModifyFunctionEnum.Length:
					// The function name differs by driver: len for SQL Server, SQLite and
					// PostgreSQL, and length for DB2 and Oracle. Other drivers get the bare column
					// name.
					switch (Driver)
					{
						case DriverEnum.SQLServer:
						case DriverEnum.SQLite:
						case DriverEnum.PostgreSQL:
							stdExpr = string.Format("len({0})", stdExpr);
							break;
						case DriverEnum.DB2:
						case DriverEnum.Oracle:
							stdExpr = string.Format("length({0})", stdExpr);
							break;
					}
					break;
			}
			return stdExpr;
		}

		/// <summary>
		/// Returns text for use inside a single-quoted SQL string literal.
		/// </summary>
		[NoRes.NotNull]
		private static string SQLStringLiteralText([NoRes.CanBeNull] string value)
		{
			// A null value becomes empty text, and each single quote is doubled, so "it's" becomes
			// "it''s". The caller supplies the surrounding quotes.
			return (value ?? string.Empty).Replace("'", "''");
		}
		#endregion

		#region StandardIn
		/// <summary>
		/// Create/Return a SQL phrase for column in phrase.
		/// </summary>
		[NoRes.NotNull]
		private string SQLColumnValueList([NoRes.NotNull] Column column, [NoRes.NotNull] object[] vals, [NoRes.NotNull] IDataParameterCollection parameters)
		{
			// Builds a parenthesised, comma-separated list such as "(1,2,3)" for an IN phrase. An
			// empty array returns an empty string, not "()". Each value goes through
			// SQLColumnValue with no alias and forWhereClause false, so ModifiedColumn entries are
			// not uppercased, and values may add entries to parameters.
			StringBuilder statement = new StringBuilder();

			if (vals.Length > 0)
			{
				statement.Append("(");
				bool first = true;
				foreach (object val in vals)
				{
					statement.AppendFormat("{0}{1}", first ? "" : ",", SQLColumnValue(column, val, parameters, false, null));
					first = false;
				}
				statement.Append(")");
			}

			return statement.ToString();
		}
		#endregion

		#region StandardColumnVal
		/// <summary>
		/// Create/Return a SQL phrase for column value phrase.
		/// </summary>
		[NoRes.NotNull]
		private string SQLColumnValue([NoRes.NotNull] Column column, object val, [NoRes.NotNull] IDataParameterCollection parameters, bool forWhereClause, string tableAlias)
		{
			// A null or DBNull value, or a data type not matched by any case, yields the literal
			// text "null".
			DriverEnum driver = Driver;
			string stdVal = "null";

			if ((val != null) && (!(val is DBNull)))
			{
				// modifiedcolumn clause
				ModifiedColumn mc = val as ModifiedColumn;
				// A ModifiedColumn value produces a column expression instead of a value. It is
				// uppercased only when the value is built for a where clause.
				if (mc != null)
					return SQLColumnFunction(mc, tableAlias, forceUpper: forWhereClause);

				switch (column.DataType)
				{
					case Column.DataTypeEnum.Blob:
						// blob clause
						if (val is int)		// backwards compatibility
							goto case Column.DataTypeEnum.Integer;
						if (val is long)		// backwards compatibility
							goto case Column.DataTypeEnum.Long;
						// Blob bytes go into the statement unless three conditions all hold: a
						// blob storage path exists, the column has an export extension, and
						// _dontNullOutFileSystemBlobColumn is false. A string is first converted
						// to UTF-8, so "abc" becomes 3 bytes. Of the ToSQL calls here, only the
						// blob ones pass forWhereClause.
						if ((!HasBlobStoragePath) || (column.ExportExtension.Length == 0) || (_dontNullOutFileSystemBlobColumn))
						{
							string stringVal = val as string;
							if (stringVal != null)
								val = Encoding.UTF8.GetBytes(stringVal);
							stdVal = ToSQL(IDbUtils.ObjectToBlob(val), driver, column, parameters, forWhereClause);
							break;
						}
						// When the blob is not written into the statement, the value stays "null".
						// A column that does not allow null gets a zero-length blob instead.
						if (!column.AllowsNull(driver)) // if not nullable make it size zero
							stdVal = ToSQL(IDbUtils.ObjectToBlob(new byte[0]), driver, column, parameters, forWhereClause);
						break;

					case Column.DataTypeEnum.Boolean:
						stdVal = ToSQL(IDbUtils.ObjectToBoolean(val), driver, column, parameters);
						break;

					case Column.DataTypeEnum.DateTime:
						stdVal = ToSQL(IDbUtils.ObjectToDateTime(val), driver, column, parameters);
						break;

					case Column.DataTypeEnum.XDateTime:
						stdVal = ToSQL(IDbUtils.ObjectToXDateTime(val), driver, column, parameters);
						break;

					// Decimal columns are converted through ObjectToDouble, the same path as
					// Double columns.
					case Column.DataTypeEnum.Decimal:
						stdVal = ToSQL(IDbUtils.ObjectToDouble(val), driver, column, parameters);
						break;

					case Column.DataTypeEnum.Double:
						stdVal = ToSQL(IDbUtils.ObjectToDouble(val), driver, column, parameters);
						break;

					case Column.DataTypeEnum.Integer:
						stdVal = ToSQL(IDbUtils.ObjectToInteger(val), driver, column, parameters);
						break;

					case Column.DataTypeEnum.Long:
						stdVal = ToSQL(IDbUtils.ObjectToLong(val), driver, column, parameters);
						break;

					case Column.DataTypeEnum.String:
						// The text is uppercased before conversion when the column's StringCase is
						// Upper, so "abc" is stored as "ABC".
						stdVal = ToSQL(UpperText(IDbUtils.ObjectToString(val, false), column.StringCase == StringCaseEnum.Upper), driver, column, parameters);
						break;
				}
			}
			return stdVal;
		}
		#endregion

		#region Standardized_columntype
		/// <summary>
		/// Create/Return a SQL phrase for column data type phrase.
		/// </summary>
		[NoRes.NotNull]
		private string SQLColumnDataTypePhrase([NoRes.NotNull] Column column, bool forAddNewColumn)
		{
			// The phrase starts with a space so it can follow the column name directly.
			// Non-identity columns get only the type. For identity columns, SQLite adds "primary
			// key autoincrement" and DB2 adds "generated always as identity". Oracle and
			// PostgreSQL get no suffix: PostgreSQL uses serial types, and Oracle insert statements
			// draw from a sequence. Every other driver gets " identity".
			string addVal = " " + SQLColumnType(column, forAddNewColumn);
			if (!column.Identity)
				return addVal;

			switch (Driver)
			{
				case DriverEnum.SQLite:
					return addVal + " primary key autoincrement";
				case DriverEnum.DB2:
					return addVal + " generated always as identity";
				case DriverEnum.Oracle:
					return addVal;
				case DriverEnum.PostgreSQL:
					return addVal;
			}

			return addVal + " identity";
		}
		#endregion

		#region StandardColumnDefault
		/// <summary>
		/// Create/Return a SQL phrase for column default phrase.
		/// </summary>
		[NoRes.NotNull]
		private string SQLColumnDefaultPhrase([NoRes.NotNull] Column column, bool forAddNewColumn)
		{
			// Returns an empty string when there is no default, or when the default converts to
			// "null", for example DBNull. No parameter collection is passed, so the default is
			// rendered as text.
			if (column.DefaultValue == null)
				return "";

			string defVal = SQLColumnValue(column, column.DefaultValue, null, false, null);
			if (defVal == "null")
				return "";

			string addVal = string.Format(" default {0}", defVal);
			// When SQL Server adds a new column, "with values" makes existing rows take the
			// default as well.
			if (forAddNewColumn && (Driver == DriverEnum.SQLServer))
				addVal += " with values";
			return addVal;
		}
		#endregion

		#region StandardColumnCreate
		/// <summary>
		/// Create/Return a SQL phrase for the column section in a create/alter table section.
		/// </summary>
		[NoRes.NotNull]
		private string SQLColumnCreateClause([NoRes.NotNull] Column column, bool forAddNewColumn)
		{
			// Builds the column section in the order name, type, default, then " not null". For
			// example, a non-nullable SQL Server string column with MaxLength 20 gives the name,
			// then " varchar(20)", then any default, then " not null".
			StringBuilder createClause = new StringBuilder(64);
			createClause.Append(ObjectName(column.GetName(NameStyleEnum.Database)));
			createClause.Append(SQLColumnDataTypePhrase(column, forAddNewColumn));
			createClause.Append(SQLColumnDefaultPhrase(column, forAddNewColumn));
			if (!column.AllowsNull(Driver))
				createClause.Append(" not null");

			return createClause.ToString();
		}
		#endregion

		#region StandardColumnAlter
		/// <summary>
		/// Create/Return a SQL phrase for the column section in a alter table section.
		/// </summary>
		[NoRes.NotNull]
		private string SQLColumnAlterClause([NoRes.NotNull] Column column)
		{
			// Dialect switches: DB2 puts " set data type" before the type. SQL Server drops the
			// default. PostgreSQL puts " type" before the type and drops both the default and "
			// not null", so nullability is left out of this clause. Other drivers append name,
			// type, default and not null, just as the create clause does.
			DriverEnum driver = Driver;
			string dataTypePhrase = string.Empty;
			bool defaultNotAllowed = false;
			bool mustAllowNullFirst = false;
			switch (driver)
			{
				case DriverEnum.DB2:
					dataTypePhrase = " set data type";
					break;
				case DriverEnum.SQLServer:
					defaultNotAllowed = true;
					break;
				case DriverEnum.PostgreSQL:
					dataTypePhrase = " type";
					defaultNotAllowed = true;
					mustAllowNullFirst = true;
					break;
			}
			StringBuilder alterClause = new StringBuilder(64);
			alterClause.Append(ObjectName(column.GetName(NameStyleEnum.Database)));
			alterClause.Append(dataTypePhrase);
			// forAddNewColumn is false, so for Oracle the type phrase checks IsPreUnicodeColumn
			// for the existing column.
			alterClause.Append(SQLColumnDataTypePhrase(column, forAddNewColumn: false));
			if (!defaultNotAllowed)
				alterClause.Append(SQLColumnDefaultPhrase(column, forAddNewColumn: false));
			if (!mustAllowNullFirst && !column.AllowsNull(driver))
				alterClause.Append(" not null");

			return alterClause.ToString();
		}
		#endregion

		#region StandardColumn_type
		/// <summary>
		/// Create/Return a SQL phrase for the column data type.
		/// </summary>
		[NoRes.NotNull]
		private string SQLColumnType([NoRes.NotNull] Column column, bool forAddNewColumn)
		{
			StringBuilder dataTypeClause = new StringBuilder(64);
			// Picks one per-driver append method. A driver not listed leaves the builder empty,
			// and an empty string is returned.
			switch (Driver)
			{
				case DriverEnum.Access:
					AppendColumnDefinitionAccess(column, dataTypeClause);
					break;
				case DriverEnum.FoxPro:
				case DriverEnum.FoxProForCodebase:
					AppendColumnDefinitionFoxPro(column, dataTypeClause);
					break;
				case DriverEnum.Codebase:
					AppendColumnDefinitionCodebase(column, dataTypeClause);
					break;
				case DriverEnum.DB2:
					AppendColumnDefinitionDb2(column, dataTypeClause);
					break;
				case DriverEnum.SQLServer:
					AppendColumnDefinitionSqlServer(column, dataTypeClause);
					break;
				case DriverEnum.SQLite:
					AppendColumnDefinitionSQLite(column, dataTypeClause);
					break;
				case DriverEnum.Oracle:
					// For a new Oracle column no handler is passed, so Unicode string columns
					// always get N types. For an existing column, IsPreUnicodeColumn decides.
					AppendColumnDefinitionOracle(column, dataTypeClause, forAddNewColumn ? null : new IsPreUnicodeColumnHandler(IsPreUnicodeColumn));
					break;
				case DriverEnum.PostgreSQL:
					AppendColumnDefinitionPostgreSQL(column, dataTypeClause);
					break;
			}
			return dataTypeClause.ToString();
		}

		/// <summary>
		/// Append a data type for the Access driver.
		/// </summary>
		private static void AppendColumnDefinitionAccess([NoRes.NotNull] Column column, [NoRes.NotNull] StringBuilder clause)
		{
			// A MaxLength of -1 means no maximum. Access maps blobs over 510 bytes, or without a
			// maximum, to image, and smaller ones to varbinary of that size. Booleans are char(1)
			// here and in every other driver.
			switch (column.DataType)
			{
				case Column.DataTypeEnum.Blob:
					if ((column.MaxLength == -1) || (column.MaxLength > 510))
						clause.Append("image");
					else
						clause.AppendFormat("varbinary({0})", column.MaxLength);
					break;
				case Column.DataTypeEnum.Boolean:
					clause.Append("char(1)");
					break;
				case Column.DataTypeEnum.DateTime:
					clause.Append("datetime");
					break;
				case Column.DataTypeEnum.Decimal:
					clause.Append("double");
					break;
				case Column.DataTypeEnum.Double:
					clause.Append("double");
					break;
				case Column.DataTypeEnum.Integer:
					clause.Append("integer");
					break;
				case Column.DataTypeEnum.Long:
					clause.Append("number");
					break;
				case Column.DataTypeEnum.String:
				case Column.DataTypeEnum.XDateTime:
					if (column.MaxLength == -1)
						clause.Append("memo");
					else if (column.FixedWidth)
						clause.AppendFormat("char({0})", column.MaxLength);
					else
						clause.AppendFormat("varchar({0})", column.MaxLength);
					break;
			}
		}

		/// <summary>
		/// Append a data type for the FoxPro driver.
		/// </summary>
		private static void AppendColumnDefinitionFoxPro([NoRes.NotNull] Column column, [NoRes.NotNull] StringBuilder clause)
		{
			// FoxPro stores every bounded string as fixed char regardless of FixedWidth. Unbounded
			// strings and all blobs become memo, and Long becomes numeric(19,0).
			switch (column.DataType)
			{
				case Column.DataTypeEnum.Blob:
					clause.Append("memo");
					break;
				case Column.DataTypeEnum.Boolean:
					clause.Append("char(1)");
					break;
				case Column.DataTypeEnum.DateTime:
					clause.Append("timestamp");
					break;
				case Column.DataTypeEnum.Decimal:
					clause.AppendFormat("numeric({0},{1})", column.Precision, column.Decimals);
					break;
				case Column.DataTypeEnum.Double:
					clause.Append("double");
					break;
				case Column.DataTypeEnum.Integer:
					clause.Append("integer");
					break;
				case Column.DataTypeEnum.Long:
					clause.Append("numeric(19,0)");
					break;
				case Column.DataTypeEnum.String:
				case Column.DataTypeEnum.XDateTime:
					if (column.MaxLength == -1)
						clause.Append("memo");
					else
						clause.AppendFormat("char({0})", column.MaxLength);
					break;
			}
		}

		/// <summary>
		/// Append a data type for the Codebase driver.
		/// </summary>
		private static void AppendColumnDefinitionCodebase([NoRes.NotNull] Column column, [NoRes.NotNull] StringBuilder clause)
		{
			// Codebase follows FoxPro except that blobs are longvarbinary and bounded strings
			// honour FixedWidth with char or varchar.
			switch (column.DataType)
			{
				case Column.DataTypeEnum.Blob:
					clause.Append("longvarbinary");
					break;
				case Column.DataTypeEnum.Boolean:
					clause.Append("char(1)");
					break;
				case Column.DataTypeEnum.DateTime:
					clause.Append("timestamp");
					break;
				case Column.DataTypeEnum.Decimal:
					clause.AppendFormat("numeric({0},{1})", column.Precision, column.Decimals);
					break;
				case Column.DataTypeEnum.Double:
					clause.Append("double");
					break;
				case Column.DataTypeEnum.Integer:
					clause.Append("integer");
					break;
				case Column.DataTypeEnum.Long:
					clause.Append("numeric(19,0)");
					break;
				case Column.DataTypeEnum.String:
				case Column.DataTypeEnum.XDateTime:
					if (column.MaxLength == -1)
						clause.Append("memo");
					else if (column.FixedWidth)
						clause.AppendFormat("char({0})", column.MaxLength);
					else
						clause.AppendFormat("varchar({0})", column.MaxLength);
					break;
			}
		}

		/// <summary>
		/// Append a data type for the DB2 driver.
		/// </summary>
		private static void AppendColumnDefinitionDb2([NoRes.NotNull] Column column, [NoRes.NotNull] StringBuilder clause)
		{
			switch (column.DataType)
			{
				case Column.DataTypeEnum.Blob:
					if (column.MaxLength == -1)
						clause.Append("blob");
					else
					{
						string sizeParameter = column.MaxLength.ToString();
						// The DB2 blob size uses the largest unit that divides it exactly, and
						// megabytes are checked first because every megabyte multiple is also a
						// kilobyte multiple. So 2097152 becomes "2M", 3072 becomes "3K" and 1500
						// stays "1500".
						if ((column.MaxLength % 1048576) == 0)
							sizeParameter = (column.MaxLength/1048576).ToString() + "M";
						else if ((column.MaxLength % 1024) == 0)
							sizeParameter = (column.MaxLength/1024).ToString() + "K";
						clause.AppendFormat("blob({0})", sizeParameter);
					}
					break;
				case Column.DataTypeEnum.Boolean:
					clause.Append("char(1)");
					break;
				case Column.DataTypeEnum.DateTime:
					clause.Append("timestamp");
					break;
				case Column.DataTypeEnum.Decimal:
					clause.AppendFormat("decimal({0},{1})", column.Precision, column.Decimals);
					break;
				case Column.DataTypeEnum.Double:
					clause.Append("double");
					break;
				case Column.DataTypeEnum.Integer:
					clause.Append("integer");
					break;
				case Column.DataTypeEnum.Long:
					clause.Append("bigint");
					break;
				case Column.DataTypeEnum.String:
				case Column.DataTypeEnum.XDateTime:
					if (column.MaxLength == -1)
						clause.Append("long varchar");
					else if (column.FixedWidth)
						clause.AppendFormat("char({0})", column.MaxLength);
					else
						clause.AppendFormat("varchar({0})", column.MaxLength);
					break;
			}
		}

		/// <summary>
		/// Append a data type for the SqlServer driver.
		/// </summary>
		private static void AppendColumnDefinitionSqlServer([NoRes.NotNull] Column column, [NoRes.NotNull] StringBuilder clause)
		{
			// SQL Server maps blobs over 8000 bytes, or without a maximum, to image. Strings
			// become text, char or varchar, with an "n" prefix for Unicode: for example, a fixed
			// Unicode string of 30 gives nchar(30) and an unbounded one gives ntext.
			switch (column.DataType)
			{
				case Column.DataTypeEnum.Blob:
					if ((column.MaxLength == -1) || (column.MaxLength > 8000))
						clause.Append("image");
					else
						clause.AppendFormat("varbinary({0})", column.MaxLength);
					break;
				case Column.DataTypeEnum.Boolean:
					clause.Append("char(1)");
					break;
				case Column.DataTypeEnum.DateTime:
					clause.Append("datetime");
					break;
				case Column.DataTypeEnum.Decimal:
					clause.AppendFormat("decimal({0},{1})", column.Precision, column.Decimals);
					break;
				case Column.DataTypeEnum.Double:
					clause.Append("float");
					break;
				case Column.DataTypeEnum.Integer:
					clause.Append("integer");
					break;
				case Column.DataTypeEnum.Long:
					clause.Append("bigint");
					break;
				case Column.DataTypeEnum.XDateTime:
					clause.AppendFormat("varchar({0})", column.MaxLength);
					break;
				case Column.DataTypeEnum.String:
					string dataType = "text";
					if (column.MaxLength != -1)
						dataType = (column.FixedWidth) ? string.Format("char({0})", column.MaxLength) : string.Format("varchar({0})", column.MaxLength);
					if (column.AllowUnicode)
						dataType = "n" + dataType;
					clause.Append(dataType);
					break;
			}
		}

		/// <summary>
		/// Append a data type for the SQLite driver.
		/// </summary>
		private static void AppendColumnDefinitionSQLite([NoRes.NotNull] Column column, [NoRes.NotNull] StringBuilder clause)
		{
			// SQLite uses the same mapping as SQL Server except that DateTime is stored as
			// varchar(23).
			switch (column.DataType)
			{
				case Column.DataTypeEnum.Blob:
					if ((column.MaxLength == -1) || (column.MaxLength > 8000))
						clause.Append("image");
					else
						clause.AppendFormat("varbinary({0})", column.MaxLength);
					break;
				case Column.DataTypeEnum.Boolean:
					clause.Append("char(1)");
					break;
				case Column.DataTypeEnum.DateTime:
					clause.AppendFormat("varchar({0})", 23);
					break;
				case Column.DataTypeEnum.Decimal:
					clause.AppendFormat("decimal({0},{1})", column.Precision, column.Decimals);
					break;
				case Column.DataTypeEnum.Double:
					clause.Append("float");
					break;
				case Column.DataTypeEnum.Integer:
					clause.Append("integer");
					break;
				case Column.DataTypeEnum.Long:
					clause.Append("bigint");
					break;
				case Column.DataTypeEnum.XDateTime:
					clause.AppendFormat("varchar({0})", column.MaxLength);
					break;
				case Column.DataTypeEnum.String:
					string dataType = "text";
					if (column.MaxLength != -1)
						dataType = (column.FixedWidth) ? string.Format("char({0})", column.MaxLength) : string.Format("varchar({0})", column.MaxLength);
					if (column.AllowUnicode)
						dataType = "n" + dataType;
					clause.Append(dataType);
					break;
			}
		}

		/// <summary>
		/// Append a data type for the Oracle driver.
		/// </summary>
		private static void AppendColumnDefinitionOracle([NoRes.NotNull] Column column, [NoRes.NotNull] StringBuilder clause, [NoRes.CanBeNull] IsPreUnicodeColumnHandler isPreUnicodeColumn)
		{
			// Oracle maps blobs up to 2000 bytes to RAW and larger ones to BLOB, Integer to
			// NUMBER(10) and Long to NUMBER(19). An unbounded string is NCLOB whatever
			// AllowUnicode says. Bounded Unicode strings get the N prefix unless the handler flags
			// the column.
			switch (column.DataType)
			{
				case Column.DataTypeEnum.Blob:
					if ((column.MaxLength == -1) || (column.MaxLength > 2000))
						clause.Append("BLOB");
					else
						clause.AppendFormat("RAW({0})", column.MaxLength);
					break;
				case Column.DataTypeEnum.Boolean:
					clause.Append("CHAR(1)");
					break;
				case Column.DataTypeEnum.DateTime:
					clause.Append("TIMESTAMP WITH TIME ZONE");
					break;
				case Column.DataTypeEnum.Decimal:
					clause.AppendFormat("NUMBER({0},{1})", column.Precision, column.Decimals);
					break;
				case Column.DataTypeEnum.Double:
					clause.Append("FLOAT");
					break;
				case Column.DataTypeEnum.Integer:
					clause.Append(string.Format("NUMBER({0})", 10));
					break;
				case Column.DataTypeEnum.Long:
					clause.Append(string.Format("NUMBER({0})", 19));
					break;
				case Column.DataTypeEnum.XDateTime:
					clause.AppendFormat("VARCHAR2({0})", column.MaxLength);
					break;
				case Column.DataTypeEnum.String:
					if (column.MaxLength == -1)
						clause.Append("NCLOB");
					else
					{
						string dataType = "VARCHAR2({0})";
						if (column.FixedWidth)
							dataType = "CHAR({0})";
						if ((column.AllowUnicode) && ((isPreUnicodeColumn == null) || (!isPreUnicodeColumn(column))))
							dataType = "N" + dataType;
						clause.AppendFormat(dataType, column.MaxLength);
					}
					break;
			}
		}

		/// <summary>
		/// Append a data type for the PostgreSQL driver.
		/// </summary>
		private static void AppendColumnDefinitionPostgreSQL([NoRes.NotNull] Column column, [NoRes.NotNull] StringBuilder clause)
		{
			// PostgreSQL marks identity through the type itself, serial or bigserial, which is why
			// SQLColumnDataTypePhrase adds no suffix for it. AllowUnicode is not consulted.
			switch (column.DataType)
			{
				case Column.DataTypeEnum.Blob:
					clause.Append("bytea");
					break;
				case Column.DataTypeEnum.Boolean:
					clause.Append("character(1)");
					break;
				case Column.DataTypeEnum.DateTime:
					clause.Append("timestamp with time zone");
					break;
				case Column.DataTypeEnum.Decimal:
					clause.AppendFormat("numeric({0},{1})", column.Precision, column.Decimals);
					break;
				case Column.DataTypeEnum.Double:
					clause.Append("double precision");
					break;
				case Column.DataTypeEnum.Integer:
					clause.Append(column.Identity ? "serial" : "integer");
					break;
				case Column.DataTypeEnum.Long:
					clause.Append(column.Identity ? "bigserial" : "bigint");
					break;
				case Column.DataTypeEnum.XDateTime:
					clause.AppendFormat("character varying({0})", column.MaxLength);
					break;
				case Column.DataTypeEnum.String:
					if (column.MaxLength == -1)
						clause.Append("text");
					else
					{
						string dataType = "character varying({0})";
						if (column.FixedWidth)
							dataType = "character({0})";
						clause.AppendFormat(dataType, column.MaxLength);
					}
					break;
			}
		}
		#endregion
		#endregion

		#region SQLStandard
		#region TopX
		/// <summary>
		/// Returns a SELECT TOP x SQL statement.
		/// </summary>
		private string SQLSelectTopX(int count, int[] columns, WhereConditions where, OrderBy[] orderBy, [NoRes.NotNull] IDataParameterCollection parameters)
		{
			// Each dialect limits rows its own way. The alias is chosen before the where clause,
			// and the same tableAliases set is passed to GetUnusedTableAlias and SQLWhereClause,
			// so both track the aliases they pick together.
			StringBuilder statement = new StringBuilder(128);
			// The order-by clause is built up front. The FoxPro branches do not use it: they
			// require orderBy to be null and sort by the primary index columns instead.
			string orderByClause = SQLOrderByClause(orderBy, columns);
			HashSet<string> tableAliases = new HashSet<string>();
			switch (Driver)
			{
				case DriverEnum.DB2:
					string tableAlias = GetUnusedTableAlias(this, tableAliases);
					string whereClause = SQLWhereClause(where, parameters, tableAlias, tableAliases);
					// DB2 gives "fetch first 1 row only" for a count of 1 and "fetch first 5 rows
					// only" for a count of 5.
					statement.AppendFormat("select {0} from {1} {2} {3} fetch first {4} row{5} only", SQLColumnList(columns, tableAlias, true), TableAsAlias(tableAlias), whereClause, orderByClause, count, (count > 1) ? "s" : "");
					break;
				case DriverEnum.FoxPro:
					if (orderBy != null)
						throw new Exception(RS.CANT_USE_ORDER_BY_WITH_FOXPRO_DRIVER);
					string foxWhereClause = SQLWhereClause(where, parameters, null, tableAliases);
					statement.AppendFormat("select top {0} {1} from {2} {3} order by {4}", count, SQLColumnList(columns, null, true), FullName, foxWhereClause, SQLPrimaryIndexColumnList(null));
					break;
				case DriverEnum.FoxProForCodebase:
					if (orderBy != null)
						throw new Exception(RS.CANT_USE_ORDER_BY_WITH_FOXPROFORCODEBASE_DRIVER);
					string codebaseWhereClause = SQLWhereClause(where, parameters, null, tableAliases);
					statement.AppendFormat("select top {0} {1} from {2} {3} order by {4}", count, SQLColumnList(columns, null, true), FullName, codebaseWhereClause, SQLPrimaryIndexColumnList(null));
					break;
				case DriverEnum.Oracle:
					string oracleTableAlias = GetUnusedTableAlias(this, tableAliases);
					string oracleWhereClause = SQLWhereClause(where, parameters, oracleTableAlias, tableAliases);
					// The inner select is wrapped so that rownum limits rows after the order by
					// has been applied.
					statement.AppendFormat("select * from (select {0} from {1} {2} {3}) where rownum <= {4}", SQLColumnList(columns, oracleTableAlias, true), TableAsAlias(oracleTableAlias), oracleWhereClause, orderByClause, count);
					break;
				case DriverEnum.SQLite:
				case DriverEnum.PostgreSQL:
					string sqliteTableAlias = GetUnusedTableAlias(this, tableAliases);
					string sqliteWhereClause = SQLWhereClause(where, parameters, sqliteTableAlias, tableAliases);
					// SQLite and PostgreSQL append "limit n" after the where and order-by clauses.
					statement.AppendFormat("select {0} from {1} {2} {3} limit {4}", SQLColumnList(columns, sqliteTableAlias, true), TableAsAlias(sqliteTableAlias), sqliteWhereClause, orderByClause, count);
					break;
				default:
					string defaultTableAlias = GetUnusedTableAlias(this, tableAliases);
					string defaultWhereClause = SQLWhereClause(where, parameters, defaultTableAlias, tableAliases);
					// Any other driver, such as SQL Server, Access or Codebase, uses "select top
					// n" with the aliased table.
					statement.AppendFormat("select top {0} {1} from {2} {3} {4}", count, SQLColumnList(columns, defaultTableAlias, true), TableAsAlias(defaultTableAlias), defaultWhereClause, orderByClause);
					break;
			}

			return statement.ToString();
		}
		#endregion

		#region Select
		/// <summary>
		/// Returns a SELECT SQL statement.
		/// </summary>
		private string SQLSelectStatement(int[] columns, [NoRes.CanBeNull] string tableAlias)
		{
			// A plain select with no aggregate column and no distinct.
			return SQLSelectStatement(columns, null, tableAlias, false);
		}

		/// <summary>
		/// Returns a SELECT SQL statement
		/// </summary>
		private string SQLSelectStatement(int[] columns, [NoRes.CanBeNull] AggregateColumn aggregateColumn, [NoRes.CanBeNull] string tableAlias, bool distinct)
		{
			StringBuilder statement = new StringBuilder(128);
			// Gives "select [distinct ]columns from table alias" with no where clause. The caller
			// appends any conditions.
			statement.AppendFormat("select {0}{1} from {2}", distinct ? "distinct " : string.Empty, SQLColumnList(columns, aggregateColumn, tableAlias, false), TableAsAlias(tableAlias));
			return statement.ToString();
		}
		#endregion

		#region Count
		/// <summary>
		/// Returns a Count SQL statement.
		/// </summary>
		private string SQLCountStatement()
		{
			StringBuilder statement = new StringBuilder(64);
			// Counts all rows of the fully named table, with no alias or conditions.
			statement.AppendFormat("select count(1) from {0}", FullName);
			return statement.ToString();
		}
		#endregion

		#region InsertValues
		/// <summary>
		/// Creates/Returns an SQL insert statement.
		/// </summary>
		[NoRes.NotNull]
		private string SQLInsertStatement([NoRes.NotNull] ColumnValue[] columnValues, [NoRes.NotNull] IDataParameterCollection parameters, bool updateLastUpdated, bool keepIdentity, 
			List<string> bulkInsertValues, ref string bulkInsertStatement, out bool bulkInsert)
		{
			// Column names and values are built in two parallel lists, so position n in one
			// matches position n in the other. Each item is followed by a comma, and the last
			// comma is removed afterwards.
			StringBuilder statementColumns = new StringBuilder(128);
			StringBuilder statementValues = new StringBuilder(128);
			statementColumns.Append("(");
			statementValues.Append("(");

			// attach identity value as an oracle sequence
			if ((Driver == DriverEnum.Oracle) && (Layout.IdentityCol != -1) && (!keepIdentity))
			{
				Column identityCol = Layout.Columns[Layout.IdentityCol];
				statementColumns.Append(SQLColumnName(identityCol.GetName(NameStyleEnum.Database), null));
				statementColumns.Append(",");
				statementValues.Append(SQLSequenceName(identityCol));
				statementValues.Append(".nextval,");
			}

			// add each column and it's value
			foreach (ColumnValue colVal in columnValues)
			{
				// The identity column is skipped unless keepIdentity is set. The last-updated
				// column is skipped when it will be appended below with the current time, so it
				// never appears twice.
				if ((colVal.Column == Layout.IdentityCol) && (!keepIdentity))
					continue;
				if ((colVal.Column == Layout.LastUpdatedCol) && (updateLastUpdated))
					continue;
				Column column = Layout.Columns[colVal.Column];

				// add name
				statementColumns.Append(SQLColumnName(column.GetName(NameStyleEnum.Database), null));
				statementColumns.Append(",");

				// add value
				statementValues.Append(SQLColumnValue(column, colVal.Value, parameters, false, null));
				statementValues.Append(",");
			}

			// if need to update the last updated column
			if ((Layout.LastUpdatedCol != -1) && (updateLastUpdated))
			{
				Column lastUpdatedColumn = Layout.Columns[Layout.LastUpdatedCol];

				// add name
				statementColumns.Append(SQLColumnName(lastUpdatedColumn.GetName(NameStyleEnum.Database), null));
				statementColumns.Append(",");

				// add value
				statementValues.Append(SQLColumnValue(lastUpdatedColumn, new XWDateTime(DateTime.UtcNow, SaveFormat.DateTime), parameters, false, null));
				statementValues.Append(",");
			}

			// remove trailing commas
			statementColumns.Remove(statementColumns.Length - 1, 1);
			statementValues.Remove(statementValues.Length - 1, 1);

			// done altering the sql clauses
			statementColumns.Append(")");
			statementValues.Append(")");

			// Gives a header such as "insert into T (a,b) values " and a value tuple such as
			// "(1,2)".
			string bulkInsertBeginning = string.Format("insert into {0} {1} values ", FullName, statementColumns);
			string bulkInsertValue = statementValues.ToString();
			bulkInsert = false;
			// Bulk mode needs three conditions: the caller passes a list, the parameter collection
			// is empty, and the table has no blob columns. The header is stored only on the first
			// call, when bulkInsertStatement is null, and later calls just add tuples. Null is
			// returned so the caller knows the row was queued rather than built.
			if ((bulkInsertValues != null) && (parameters.Count == 0) && (Layout.BlobColumns().Length == 0))
			{
				bulkInsert = true;
				if (bulkInsertStatement == null)
					bulkInsertStatement = bulkInsertBeginning;
				bulkInsertValues.Add(bulkInsertValue);
				return null;
			}

			// Otherwise a full single-row insert statement is returned, with bulkInsert false.
			return bulkInsertBeginning + bulkInsertValue;
		}
		#endregion

		#region UpdateColumnAssignment
		/// <summary>
		/// Helper function for creating SQL update statements.
		/// </summary>
		private void SQLAppendUpdateColumnAssignment(int columnIndex, [NoRes.CanBeNull] object columnValue, [NoRes.NotNull] StringBuilder statement, [NoRes.NotNull] IDataParameterCollection parameters)
		{
			// Appends "name=value" with no separator, so the caller adds the commas between
			// assignments. A null Column entry appends nothing, and a null value gives
			// "name=null".
			Column column = Layout.Columns[columnIndex];
			if (column == null)
				return;

			statement.AppendFormat("{0}={1}", SQLColumnName(columnIndex, null), SQLColumnValue(column, columnValue, parameters, false, null));
		}
		#endregion
		#endregion
	}
}
