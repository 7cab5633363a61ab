using System;
using System.Data;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Data.Res;

namespace Core.Db.Database {
	/// <summary>
	/// Base class for <c>Table</c>
	/// </summary>
	public abstract partial class Table : ITable {
		#region SQL manipulation functions
		/// <summary>
		/// Boolean
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private static string ToSQL(bool val) {
			// Booleans are written as the quoted letters Y or N. This matches the char(1) type
			// every column definition below gives to Boolean columns.
			return val ? "'Y'" : "'N'";
		}
		/// <summary>
		/// Double
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private static string ToSQL(double val) {
			return SysConvert.DoubleToString(val);
		}
		/// <summary>
		/// Integer
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private static string ToSQL(int val) {
			return val.ToString();
		}
		/// <summary>
		/// DateTime
		/// </summary>
		/// <param name="val"></param>
		/// <param name="allowNull"></param>
		/// <param name="allowEmptyString"></param>
		/// <returns></returns>
		private string ToSQL(DateTime val, bool allowNull, bool allowEmptyString) {
			Server.DriverEnum driver = Driver;
			// An empty date becomes SQL null when the column allows it. Otherwise it becomes an
			// empty string literal, except on DB2. On DB2 it falls through and is written as a
			// formatted date like any other value.
			if (val == _emptyDateTime) {
				if (allowNull)
					return "null";
				if (allowEmptyString) {
					if (driver != Server.DriverEnum.DB2)
                    {
						return "''";
                    }
				}
			}
			
			switch (driver) {
				case Server.DriverEnum.Access:
					// Access and both FoxPro forms drop the milliseconds; the other engines keep
					// them. Each part is zero padded, so a month of 3 is written as 03 and a year
					// of 5 as 0005.
					return String.Format("'{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}'", val.Year, val.Month, val.Day, val.Hour, val.Minute, val.Second);
				case Server.DriverEnum.FoxPro:
					return String.Format("datetime({0:D4},{1:D2},{2:D2},{3:D2},{4:D2},{5:D2})", val.Year, val.Month, val.Day, val.Hour, val.Minute, val.Second);
				case Server.DriverEnum.FoxProForCodebase:
					return String.Format("datetime({0:D4},{1:D2},{2:D2},{3:D2},{4:D2},{5:D2})", val.Year, val.Month, val.Day, val.Hour, val.Minute, val.Second);
				case Server.DriverEnum.Oracle:
					// Oracle gets a timestamp with a zero time zone offset. The format mask's FF
					// takes the three digit millisecond part that follows the seconds.
					return String.Format("TO_TIMESTAMP_TZ('{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}.{6:D3} -0:00','YYYY-MM-DD HH24:MI:SS.FF TZH:TZM')",
						val.Year, val.Month, val.Day, val.Hour, val.Minute, val.Second, val.Millisecond);
				default:
					return String.Format("'{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}.{6:D3}'", val.Year, val.Month, val.Day, val.Hour, val.Minute, val.Second, val.Millisecond);
			}
		}
		/// <summary>
		/// XWDateTime
		/// </summary>
		/// <param name="val"></param>
		/// <param name="oracleString"></param>
		/// <param name="allowsNull"></param>
		/// <returns></returns>
		private static string ToSQL(XWDateTime val, bool oracleString, bool allowsNull) {
			if (val == null) {
				return "null";
			}
			else {
				// A value that is not null but converts to an empty database text is still quoted
				// as '' on every engine except Oracle string columns.
				String dbValue = XWDateTime.ToDb(val);
				if (dbValue.Length == 0) {
					if (oracleString) {
						if (allowsNull) {
							return "null";
						}
						else {
							// An Oracle string column that does not allow nulls gets a single
							// space instead of an empty literal, giving ' '.
							dbValue = " ";
						}
					}
				}
				
				return ("'" + dbValue + "'");
			}
		}
		/// <summary>
		/// Specify Blob Value
		/// 
		/// Used ParameterizedData technique to store Blob
		/// </summary>
		/// <param name="val"></param>
		/// <param name="parameters"></param>
		/// <param name="forWhereClause"></param>
		/// <returns></returns>
		private string ToSQL(byte[] val, IDataParameterCollection parameters, bool forWhereClause) {
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			switch (Driver) {
				case Server.DriverEnum.Codebase:
					// Codebase cannot take parameters, so a blob value cannot be written for it at
					// all. Other drivers not listed also throw.
					throw new Exception(RS.PARAMETERIZED_DATA_NOT_SUPPORTED_BY_CODEDBASE_DRIVER);
				case Server.DriverEnum.DB2:
					ToSQL_DB2(val, parameters, result, forWhereClause);
					break;
				case Server.DriverEnum.SQLServer:
					ToSQL_SQLServer(val, parameters, result);
					break;
				case Server.DriverEnum.SQLite:
					ToSQL_SQLite(val, parameters, result);
					break;
				case Server.DriverEnum.Oracle:
					ToSQL_Oracle(val, parameters, result);
					break;
				default:
					throw new XDbException(RS.UNSUPPORTED_DRIVER);
			}
            return result.ToString();
        }
        /// <summary>
        /// Used to specify string data for SQL Server.
        /// 
        /// Stores the string in a param that is then used at time of execution
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="val"></param>
        /// <param name="allowUnicode"></param>
        /// <param name="parameters"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SQLServerToSQL(string paramName, string val, bool allowUnicode, IDataParameterCollection parameters) {
            // The parameter size is the text length in characters, or 0 for null. The type follows
            // allowUnicode: NVarChar when true, VarChar when false.
            System.Data.SqlClient.SqlParameter param = new System.Data.SqlClient.SqlParameter(paramName, allowUnicode ? System.Data.SqlDbType.NVarChar : System.Data.SqlDbType.VarChar);
            param.Value = val;
            param.Size = (val == null) ? 0 : val.Length;
            parameters.Add(param);
        }
		/// <summary>
		/// Used to format string data for Use with Sqlite.
		/// </summary>
		/// <param name="val"></param>
		/// <param name="parameters"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SQLiteToSQL(string val, IDataParameterCollection parameters) {
        }
		/// <summary>
		/// Used to format string data for Use with Db2.
		/// </summary>
		/// <param name="val"></param>
		/// <param name="parameters"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DB2ToSQL(string val, IDataParameterCollection parameters) {
			IBM.Data.DB2.DB2Parameter parameter = new IBM.Data.DB2.DB2Parameter("", IBM.Data.DB2.DB2Type.VarChar);
			parameter.Value = val;
			parameter.Size = (val == null) ? 0 : val.Length;
			parameters.Add(parameter);
		}
        /// <summary>
        /// Used to format string data for Use with OracleServer.
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="val"></param>
        /// <param name="allowUnicode"></param>
        /// <param name="parameters"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void OracleServerToSQL(string paramName, string val, bool allowUnicode, IDataParameterCollection parameters) {
            Oracle.DataAccess.Client.OracleParameter param = new Oracle.DataAccess.Client.OracleParameter(paramName, allowUnicode ? Oracle.DataAccess.Client.OracleDbType.NVarchar2 : Oracle.DataAccess.Client.OracleDbType.Varchar2);
            param.Value = val;
            param.Size = (val == null) ? 0 : val.Length;
            parameters.Add(param);
        }
		/// <summary>
		/// Generate SQL Server SQL formatted string for Blob replacement criteria.
		/// 
		/// This writes a parameter for a SQL Server SQL Blob (of type BINARY)
		/// </summary>
		/// <param name="val"></param>
		/// <param name="parameters"></param>
		/// <param name="result"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ToSQL_SQLServer(byte[] val, IDataParameterCollection parameters, System.Text.StringBuilder result) {
			// The name comes from how many parameters are already collected. The first is @P0, the
			// next @P1, and so on. Names stay unique only while the collection only grows and
			// every parameter is added here in order.
			string paramName = "@P" + parameters.Count.ToString();
			System.Data.SqlClient.SqlParameter param = new System.Data.SqlClient.SqlParameter(paramName, System.Data.SqlDbType.VarBinary);
			param.Value = val;
			param.Size = (val == null) ? 0 : val.Length;
			parameters.Add(param);
			// Only the parameter name goes into the SQL text. The bytes travel in the parameter
			// collection.
			result.Append(paramName);
		}
		/// <summary>
		/// Generate SQLite SQL formatted string for Blob replacement criteria.
		/// 
		/// This writes a parameter for a SQLite SQL Blob (of type BINARY)
		/// </summary>
		/// <param name="val"></param>
		/// <param name="parameters"></param>
		/// <param name="result"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ToSQL_SQLite(byte[] val, IDataParameterCollection parameters, System.Text.StringBuilder result) {
        }
		/// <summary>
		/// Generate DB2 SQL formatted string for Blob replacement criteria.
		/// 
		/// This writes a parameter for a DB2 SQL Blob (of type FOR BIT DATA)
		/// </summary>
		/// <param name="val"></param>
		/// <param name="parameters"></param>
		/// <param name="result"></param>
		/// <param name="forWhereClause"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ToSQL_DB2(byte[] val, IDataParameterCollection parameters, System.Text.StringBuilder result, bool forWhereClause) {
			// In a where clause the bytes are written inline as a hex literal. For example the
			// bytes 0x0A and 0xFF give BLOB(x'0AFF'). A null array gives the word null.
			if (forWhereClause) {
				// We can't use parameterized data here, but it isn't
				// a significant performance penalty for the where clause.
				if (val == null) {
					result.Append("null");
				}
				else {
					result.Append("BLOB(x'");
					foreach (byte b in val) {
						// Each byte is always two upper case hex digits, so the literal length is
						// twice the byte count.
						result.Append(String.Format("{0:X2}", b));
					}
					result.Append("')");
				}
			}
			else {
				// DB2 parameters are unnamed and positional. The order they are added to the
				// collection must match the order of the question marks in the final statement.
				IBM.Data.DB2.DB2Parameter parameter = new IBM.Data.DB2.DB2Parameter("", IBM.Data.DB2.DB2Type.VarBinary);
				parameter.Value = val;
				parameter.Size = (val == null) ? 0 : val.Length;
				parameters.Add(parameter);
				result.Append("?");
			}
		}
        /// <summary>
        /// Generate OracleServer SQL formatted string for Blob replacement criteria.
        /// 
        /// This writes a parameter for a OracleServer SQL Blob
        /// </summary>
        /// <param name="val"></param>
        /// <param name="parameters"></param>
        /// <param name="result"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ToSQL_Oracle(byte[] val, IDataParameterCollection parameters, System.Text.StringBuilder result) {
			if (val != null && val.Length == 0) {
				// Oracle isn't able to handle parameterized empty strings VARBYTE parameters (aka RAW).  It
				// gives the error "ORA-1465: Invalid hex number".
				// So we just insert into the string instead of parameterizing...
				result.Append("''");
			}
			else {
				// parameterized data
				string paramName = ":P" + parameters.Count.ToString();
				Oracle.DataAccess.Client.OracleParameter param = new Oracle.DataAccess.Client.OracleParameter(paramName, Oracle.DataAccess.Client.OracleDbType.Blob);
				param.Value = val;
				param.Size = (val == null) ? 0 : val.Length;
				parameters.Add(param);
				result.Append(paramName);
			}
		}
		#endregion

		#region SQL String Generating
		/// <summary>
		/// Returns the SQL to use to select data from a table.
		/// </summary>
		/// <param name="columnIndexes">null means all columns</param>
		/// <param name="tableAlias"><c>null</c> means no table needed, otherwise the table name is prepended</param>
		/// <param name="fromSelect">True if the column list for a select clause, false if used in a where clause.
		/// RTRIM( <c>fromSelect</c> requires we see <c>fromSelect</c> as <c>true</c>)
		/// </param>
		/// <returns>SQL String</returns>
		private string SQLColumnList(int[] columnIndexes, string tableAlias, bool fromSelect) {
			return SQLColumnList(columnIndexes, null, tableAlias, fromSelect);
		}
		/// <summary>
		/// Returns the SQL to use to select data from a table.
		/// </summary>
		/// <param name="columnIndexes">null means all columns</param>
		/// <param name="tableAlias"><c>null</c> means no table needed, otherwise the table name is prepended</param>
		/// <param name="fromSelect">True if the column list for a select clause, false if used in a where clause.
		/// RTRIM( <c>fromSelect</c> requires we see <c>fromSelect</c> as <c>true</c>)
		/// </param>
		/// <param name="aggregateColumn"></param>
		/// <returns>SQL String</returns>
		private string SQLColumnList(int[] columnIndexes, AggregateColumn aggregateColumn, string tableAlias, bool fromSelect) {
			// A null index list means every column of the layout, in layout order.
			int[] allColumns = (columnIndexes != null) ? columnIndexes : GetAllColumns();
			bool appendRTrim = false;
			// Trimming applies only to a select list. In a where clause the bare column must stay
			// comparable.
			if (fromSelect) {
				switch (Driver) {
					// string select results need to be trimmed
					case Server.DriverEnum.SQLServer:
					case Server.DriverEnum.SQLite:
					case Server.DriverEnum.DB2:
						appendRTrim = true;
						break;
				}
			}
			System.Text.StringBuilder result = new System.Text.StringBuilder(64);
			int count = allColumns.Length;
			for (int i = 0; i < count; i = checked(i + 1)) {
				string rt = "{0}";
				if (appendRTrim) {
					Column col = Layout.Columns[allColumns[i]];
					// Only fixed-width string columns are trimmed. The trimmed expression is
					// aliased back to the bare column name, so readers still find the column under
					// its own name.
					if (col.DataType == Column.DataTypeEnum.String && col.FixedWidth)
						rt = "RTRIM({0}) as {1}";
				}
				result.AppendFormat(rt, SQLColumnName(allColumns[i], tableAlias), SQLColumnName(allColumns[i], null));
				// A comma also follows the last column when an aggregate column comes after it.
				// This keeps the list well formed, as in a,b,sum(c).
				if (i < checked(count - 1) || aggregateColumn != null) result.Append(",");
			}
			// If the aggregate's column name comes back null, the text <null> is passed on in its
			// place.
			if (aggregateColumn != null) result.Append(aggregateColumn.ToString(SQLColumnName(aggregateColumn.Column, tableAlias) ?? "<null>"));
			return result.ToString();
		}
		/// <summary>
		/// Returns the columns that make up the primary index columns..
		/// </summary>
		/// <param name="tableAlias"><c>null</c> means no table needed, otherwise the table name is prepended</param>
		/// <returns>SQL String</returns>
		private string SQLPrimaryIndexColumnList(string tableAlias) { 
			// The list is built on the first call and cached. Later calls return it as built,
			// whatever tableAlias they pass. An empty list is rebuilt on every call.
			if (_primaryIndexColumnList.Length == 0)
				_primaryIndexColumnList = SQLColumnList(Layout.PrimaryIndexColumns(), tableAlias, false);
			return _primaryIndexColumnList;
		}
		/// <summary>
		/// Returns the name of a table column.
		/// </summary>
		/// <param name="name">Column name</param>
		/// <param name="tableAlias">tableAlias "" means just the tablename itself, <c>null</c> means no table needed, otherwise the table name is prepended</param>
		/// <returns>SQL String</returns>
		public string SQLColumnName(string name, string tableAlias) {
			// null means the bare column name. An empty alias means the table's full name is the
			// prefix. Any other alias is quoted and used as the prefix.
			if (tableAlias == null)
				return ObjectName(name);
			else {
				if (tableAlias.Length == 0)
					return String.Format("{0}.{1}", FullName, ObjectName(name));
				return String.Format("{0}.{1}", ObjectName(tableAlias), ObjectName(name));
			}
		}
		/// <summary>
		/// Returns the table prefixed name of a table column.
		/// </summary>
		/// <param name="columnIndex">Column index</param>
		/// <param name="tableAlias"><c>null</c> means no table needed, otherwise the table name is prepended</param>
		/// <returns>SQL String</returns>
		public string SQLColumnName(int columnIndex, string tableAlias) { return SQLColumnName(Layout.Columns[columnIndex].GetName(NameStyleEnum.Normal), tableAlias); }
		/// <summary>
		/// Doubles single quotes so a text can be placed inside an SQL string literal
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		private static string SQLQuoteEscape(string text) {
			// Doubling the quotes keeps the text inside one literal, so it's becomes it''s. null
			// is returned unchanged.
			return (text == null) ? text : text.Replace("'", "''");
		}
		/// <summary>
		/// Returns a modified column (used for replace function)
		/// </summary>
		/// <param name="column"></param>
		/// <param name="tableAlias">tableAlias "" means just the tablename itself, <c>null</c> means no table needed, otherwise the table name is prepended</param>
		/// <returns>SQL String</returns>
		private string SQLColumnFunction(ModifiedColumn column, string tableAlias) {
			string result = SQLColumnName(column.Index, tableAlias);
			switch (column.ModifyFunction) {
				case ModifiedColumn.ModifyFunctionEnum.Replace:
					// Both replace arguments are quote-escaped before they are placed inside the
					// literals.
					result = "replace("+result+", '"+SQLQuoteEscape(column.Param1)+"', '"+SQLQuoteEscape(column.Param2)+"')";
					break;
				case ModifiedColumn.ModifyFunctionEnum.Upper:
					result = "upper("+result+")";
					break;
				case ModifiedColumn.ModifyFunctionEnum.BitAnd:
					// Drivers not listed here leave the plain column name, with no bit operation
					// applied.
					switch (Driver) {
						case Server.DriverEnum.SQLServer:
						case Server.DriverEnum.SQLite:
							result = String.Format("({0} & {1})", result, column.Param1);
							break;
						case Server.DriverEnum.DB2:
						case Server.DriverEnum.Oracle:
							result = String.Format("bitand({0}, {1})", result, column.Param1);
							break;
                    }
                    break;
				case ModifiedColumn.ModifyFunctionEnum.Plus:
					result = String.Format("({0} + {1})", result, column.Param1);
					break;
				case ModifiedColumn.ModifyFunctionEnum.TextBetween:
					string ssql;
					switch (Driver) {
						case Server.DriverEnum.SQLServer:
							// The text between the first start marker and the next end marker is
							// taken. {3} is the start marker's length, so the cut begins right
							// after it. For example, with marker [ of length 1 and text a[bc], the
							// result is bc. If the start marker is missing, a single space is
							// returned. coalesce also turns a null column into a single space.
							ssql = "coalesce(case charindex('{1}',{0}) when 0 then ' ' else substring({0},charindex('{1}',{0})+{3},charindex('{2}',{0},charindex('{1}',{0})+{3}+1)-(charindex('{1}',{0})+{3})) end ,' ')";
							break;
						case Server.DriverEnum.SQLite:
							throw new XDbException("SQLite version of TextBetween hasn't been implemented.  Best I can tell, there isn't an INSTR of CHARINDEX equivalent");
						default:
							// Appending the end marker with concat makes sure instr always finds
							// one. If the text has no end marker, everything after the start
							// marker is returned.
							ssql = "coalesce(case instr({0},'{1}') when 0 then ' ' else substr({0},instr({0},'{1}')+{3},instr(substr(concat({0},'{2}'),instr({0},'{1}')+{3}),'{2}')-1) end,' ')";
							break;
					}
					// The length is taken from the raw Param1, not the escaped text, because it
					// counts characters in the stored value.
					result = String.Format(ssql, result, SQLQuoteEscape(column.Param1), SQLQuoteEscape(column.Param2), column.Param1.Length);
					break;
			}
			return result;
		}

		/// <summary>
		/// Returns the SQL to use to select data from a table.
		/// </summary>
		/// <param name="column"></param>
		/// <param name="vals"></param>
		/// <param name="parameters"></param>
		/// <returns>SQL String</returns>
		private string SQLColumnValueList(Column column, object[] vals, IDataParameterCollection parameters) {
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			// An empty value array gives an empty string, with no parentheses.
			if (vals.Length != 0) {
				result.Append("(");
				bool first = true;
				foreach (object val in vals) {
					// Values in a list are never for a where clause here, so blobs are
					// parameterized.
					result.AppendFormat("{0}{1}", first ? "" : ",", SQLColumnValue(column, val, parameters, false, null));
					first = false;
				}
				result.Append(")");
			}
			return result.ToString();
		}
		/// <summary>
		/// Returns the SQL value given a particular column and value
		/// </summary>
		/// <param name="column"></param>
		/// <param name="val"></param>
		/// <param name="parameters">Collecting parameters to be added by Server layer</param>
		/// <param name="forWhereClause">true if for a where clause (can't use parameterized data)</param>
		/// <param name="tableAlias">tableAlias "" means just the tablename itself, <c>null</c> means no table needed, otherwise the table name is prepended</param>
		/// <returns>SQL String</returns>
		private string SQLColumnValue(Column column, object val, IDataParameterCollection parameters, bool forWhereClause, string tableAlias) {
			Server.DriverEnum driver = Driver;
			string result = "null";
			// Both null and DBNull produce the word null, for every data type.
			if (val != null && !(val is System.DBNull)) {
				ModifiedColumn mc = val as ModifiedColumn;
				if (mc != null) {
					// A ModifiedColumn value is written as an expression on a column, not as a
					// literal.
					result = SQLColumnFunction(mc, tableAlias);
				}
				else {
					switch (column.DataType) {
						case Column.DataTypeEnum.Blob:
							// When blob data lives in the file system for this column, the column
							// itself holds only a marker. That marker is a one byte blob if the
							// column rejects nulls, otherwise null.
							if (HasBlobStoragePath && column.ExportExtension.Length != 0 && (!_dontNullOutFileSystemBlobColumn))
								if (!column.AllowsNull(driver))
									result = ToSQL(Core.Interface.IDatabase.IDbUtils.ObjectToBlob(new byte[] { 1 }), parameters, forWhereClause);
								else
									; // leave result = "null"
							else
								result = ToSQL(Core.Interface.IDatabase.IDbUtils.ObjectToBlob(val), parameters, forWhereClause);
							break;
						case Column.DataTypeEnum.Boolean:
							result = ToSQL(IDbUtils.ObjectToBoolean(val));
							break;
						case Column.DataTypeEnum.DateTime:
							// An empty date may become an empty string literal on every engine
							// except Oracle.
							result = ToSQL(IDbUtils.ObjectToDateTime(val), column.AllowsNull(driver), driver != Server.DriverEnum.Oracle);
							break;
						case Column.DataTypeEnum.XDateTime:
							bool allowsNull;
							// The string test also reports whether the column allows nulls, and
							// the XDateTime conversion uses that result.
							bool oracleString = column.IsOracleString(driver, out allowsNull);
							result = ToSQL(IDbUtils.ObjectToXDateTime(val), oracleString, allowsNull);
							break;
						case Column.DataTypeEnum.Decimal:
							result = ToSQL(IDbUtils.ObjectToDouble(val));
							break;
						case Column.DataTypeEnum.Double:
							result = ToSQL(IDbUtils.ObjectToDouble(val));
							break;
						case Column.DataTypeEnum.Integer:
							result = ToSQL(IDbUtils.ObjectToInteger(val));
							break;
						case Column.DataTypeEnum.Long:
							result = ToSQL(IDbUtils.ObjectToLong(val));
							break;
						case Column.DataTypeEnum.String:
							bool allowsNullsString;
							bool oracleStringString = column.IsOracleString(driver, out allowsNullsString);
							result = ToSQL(UpperText(IDbUtils.ObjectToString(val, true), column.StringCase == StringCaseEnum.Upper), parameters, oracleStringString, allowsNullsString, column.AllowUnicode);
                            break;
                    }
                }
			}
			return result;
		}
		#endregion

		#region Utility Functions
		/// <summary>
		/// Returns the SQL "create" clause for a particular column
		/// </summary>
		/// <param name="column"></param>
		/// <param name="forAddNewColumn">SqlServer needs to know that we need "WITH VALUES" in the creat clause of AddNewColumn</param>
		/// <returns>String</returns>
		private string SQLColumnCreateClause(Column column, bool forAddNewColumn) {
			Server.DriverEnum driver = Driver;
			System.Text.StringBuilder result = new System.Text.StringBuilder(64);
			result.AppendFormat("{0} {1}", ObjectName(column.GetName(NameStyleEnum.Normal)), SQLColumnType(column));
			// Identity wording differs per engine. Oracle gets nothing added to the column
			// definition.
			if (column.Identity) {
				switch (driver) {
					case Server.DriverEnum.Oracle:
						// Oracle no-op on IDENTITY col
						break;
					case Server.DriverEnum.SQLite:
						result.Append(" primary key autoincrement");
						break;
					case Server.DriverEnum.DB2:
						result.Append(" generated always as identity");
						break;
					default:
						result.Append(" identity");
						break;
				}
			}
			if (column.DefaultValue != null) {
				// The default is rendered with no parameter collection, so it must come out as
				// literal text. A result of null means no default clause is written.
				string sql = SQLColumnValue(column, column.DefaultValue, null, false, null);
				if (sql != "null") {
					result.AppendFormat(" default {0}", sql);
					// SQL Server needs "with values" so existing rows receive the default when the
					// column is added.
					if (forAddNewColumn && driver == Server.DriverEnum.SQLServer)
						result.Append(" with values");
				}
			}
			// The clause order is name, type, identity, default, then not null.
			if (!column.AllowsNull(driver)) result.Append(" not null");
			return result.ToString();
		}
		/// <summary>
		/// Returns the SQL type of a column
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		private string SQLColumnType(Column column) {
			System.Text.StringBuilder clause = new System.Text.StringBuilder(64);
			switch (Driver) {
				case Server.DriverEnum.Access:
					AppendColumnDefinitionAccess(column, clause);
					break;
				case Server.DriverEnum.FoxPro:
				case Server.DriverEnum.FoxProForCodebase:
					AppendColumnDefinitionFoxPro(column, clause);
					break;
				case Server.DriverEnum.Codebase:
					AppendColumnDefinitionCodebase(column, clause);
					break;
				case Server.DriverEnum.DB2:
					AppendColumnDefinitionDb2(column, clause);
					break;
				case Server.DriverEnum.SQLServer:
					AppendColumnDefinitionSqlServer(column, clause);
					break;
				case Server.DriverEnum.SQLite:
					AppendColumnDefinitionSQLite(column, clause);
					break;
				case Server.DriverEnum.Oracle:
					AppendColumnDefinitionOracle(column, clause);
					break;
			}
			return clause.ToString();
		}
		/// <summary>
		/// Appends the ms-access SQL type of a column
		/// </summary>
		/// <param name="column"></param>
		/// <param name="clause"></param>
		private static void AppendColumnDefinitionAccess(Column column, System.Text.StringBuilder clause) {
			switch (column.DataType) {
				case Column.DataTypeEnum.Blob:
					// Blobs over 510 bytes, or unlimited (-1), become image. Smaller ones use
					// varbinary of the exact length.
					if (column.MaxLength == -1 || column.MaxLength > 510)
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
				case Column.DataTypeEnum.Double:
					clause.Append("double");
					break;
				case Column.DataTypeEnum.Integer:
					clause.Append("integer");
					break;
				case Column.DataTypeEnum.Long:
					clause.Append(ACCESS_LONG);
					break;
				case Column.DataTypeEnum.String:
				case Column.DataTypeEnum.XDateTime:
					// A MaxLength of -1 means unlimited text and maps to memo.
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
		/// Appends the FoxPro SQL type of a column
		/// </summary>
		/// <param name="column"></param>
		/// <param name="clause"></param>
		private static void AppendColumnDefinitionFoxPro(Column column, System.Text.StringBuilder clause) {
			switch (column.DataType) {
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
		/// Appends the Codebase SQL type of a column
		/// </summary>
		/// <param name="column"></param>
		/// <param name="clause"></param>
		private static void AppendColumnDefinitionCodebase(Column column, System.Text.StringBuilder clause) {
			switch (column.DataType) {
				case Column.DataTypeEnum.Blob:
					clause.Append(CODEBASE_BLOB_UNLIMITED);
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
		/// Appends the DB2 SQL type of a column
		/// </summary>
		/// <param name="column"></param>
		/// <param name="clause"></param>
		private static void AppendColumnDefinitionDb2(Column column, System.Text.StringBuilder clause) {
			switch (column.DataType) {
				case Column.DataTypeEnum.Blob:
					if (column.MaxLength == -1) {
						clause.Append(DB2_BLOB_UNLIMITED);
					}
					else {
						string size = column.MaxLength.ToString();
						// Megabyte multiples are checked first, so a size that is a whole number
						// of ONE_MEG units is written with M and never with K. Sizes that fit
						// neither are written in plain bytes.
						if (column.MaxLength % ONE_MEG == 0)
							size = (column.MaxLength / ONE_MEG) + "M";
						else if (column.MaxLength % ONE_K == 0)
							size = (column.MaxLength / ONE_K) + "K";
						clause.AppendFormat(DB2_BLOB_LIMITED, size);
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
						clause.Append(DB2_STRING_UNLIMITED);
					else if (column.FixedWidth)
						clause.AppendFormat("char({0})", column.MaxLength);
					else
						clause.AppendFormat("varchar({0})", column.MaxLength);
					break;
			}
		}
		/// <summary>
		/// Appends the SQL Server SQL type of a column
		/// </summary>
		/// <param name="column"></param>
		/// <param name="clause"></param>
		private static void AppendColumnDefinitionSqlServer(Column column, System.Text.StringBuilder clause) {
			switch (column.DataType) {
				case Column.DataTypeEnum.Blob:
					// Blobs over 8000 bytes, or unlimited (-1), become image. Smaller ones use
					// varbinary of the exact length.
					if (column.MaxLength == -1 || column.MaxLength > 8000)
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
					string type = "text";
					if (column.MaxLength != -1)
						type = String.Format(column.FixedWidth ? "char({0})" : "varchar({0})", column.MaxLength);
					// The n prefix applies to every string form, so a Unicode column becomes
					// ntext, nchar(n) or nvarchar(n).
					if (column.AllowUnicode)
						type = "n" + type;
					clause.Append(type);
					break;
			}
		}
		/// <summary>
		/// Appends the SQLite SQL type of a column
		/// </summary>
		/// <param name="column"></param>
		/// <param name="clause"></param>
		private static void AppendColumnDefinitionSQLite(Column column, System.Text.StringBuilder clause) {
			switch (column.DataType) {
				case Column.DataTypeEnum.Blob:
					if (column.MaxLength == -1 || column.MaxLength > 8000)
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
					string type = "text";
					if (column.MaxLength != -1)
						type = String.Format(column.FixedWidth ? "char({0})" : "varchar({0})", column.MaxLength);
					if (column.AllowUnicode)
						type = "n" + type;
					clause.Append(type);
					break;
			}
		}
		#endregion
	}
}
