/*
 * Generates the SQL text a table sends to its server: Oracle column types, top-N and plain
 * selects, counts, single-row and batched inserts, inserts and updates copied from another table,
 * deletes, truncates, where and order-by clauses, and Oracle identity sequences and triggers.
 * Dialect differences are picked by Driver. Statement builders stop before the filter, and callers
 * append SQLWhereClause and SQLOrderByClause output. SQLWhereClause walks a condition tree down to
 * SQLWhereCondition2. Builders that render values share one parameters collection, and its count
 * is checked both by the DB2 rule and by the bulk-insert test.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.Odbc;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Xml.Schema;
namespace Core.Db.Database
{
	public abstract partial class Table : Core.Interface.IDatabase.ITable
	{
		/// <summary>
		/// Appends the Oracle type text for one column to clause. Data types not listed in the
		/// switch append nothing. The format constants are filled from the column's length,
		/// precision and scale.
		/// </summary>
		private static void AppendColumnDefinitionOracle([Core.Sys.NotNull] Column column, [Core.Sys.NotNull] StringBuilder clause)
		{
			switch (column.DataType)
			{
			default:
				return;
			case Column.DataTypeEnum.Blob:
				// A blob with no limit (-1) or a limit above 2000 uses the unlimited form. For
				// example, MaxLength 4000 picks ORACLE_BLOB_UNLIMITED, while 500 gives
				// ORACLE_BLOB_LIMITED filled with 500.
				if (column.MaxLength == -1 || column.MaxLength > 2000)
				{
					clause.Append(ORACLE_BLOB_UNLIMITED);
				}
				else
				{
					clause.AppendFormat(ORACLE_BLOB_LIMITED, column.MaxLength);
				}
				break;
			case Column.DataTypeEnum.Boolean:
				clause.Append(ORACLE_BOOLEAN);
				break;
			case Column.DataTypeEnum.DateTime:
				clause.Append(ORACLE_DATETIME);
				break;
			case Column.DataTypeEnum.Decimal:
				clause.AppendFormat(ORACLE_DECIMAL, column.Precision, column.Decimals);
				break;
			case Column.DataTypeEnum.Double:
				clause.Append(ORACLE_DOUBLE);
				break;
			case Column.DataTypeEnum.Integer:
				// Integer and Long share the ORACLE_NUMBER format and differ only in the precision
				// passed to it.
				clause.Append(string.Format(ORACLE_NUMBER, ORACLE_INTEGER_PRECISION));
				break;
			case Column.DataTypeEnum.Long:
				clause.Append(string.Format(ORACLE_NUMBER, ORACLE_LONG_PRECISION));
				break;
			case Column.DataTypeEnum.XDateTime:
				// XDateTime values are stored as variable-length strings sized by MaxLength, not
				// as a date type.
				clause.AppendFormat(ORACLE_STRING_VARIABLE, column.MaxLength);
				break;
			case Column.DataTypeEnum.String:
				if (column.MaxLength == -1)
				{
					clause.Append(ORACLE_STRING_UNLIMITED);
				}
				else
				{
					// The type name is built in steps: CHAR replaces VARCHAR2 for fixed-width
					// columns, and an N prefix is added for Unicode. A fixed-width Unicode column
					// of length 10 becomes NCHAR(10), and a plain one becomes VARCHAR2(10).
					string text = "VARCHAR2({0})";
					if (column.FixedWidth)
					{
						text = "CHAR({0})";
					}
					if (column.AllowUnicode)
					{
						text = "N" + text;
					}
					clause.AppendFormat(text, column.MaxLength);
				}
				break;
			}
		}

		/// <summary>
		/// Builds a query for at most count rows in the dialect of Driver. Any parameters the where
		/// clause needs go into parameters. The order-by text is built once up front but is used
		/// only by the branches that accept it.
		/// </summary>
		private string SQLSelectTopX(int count, int[] columns, WhereConditions where, OrderBy[] orderBy, [Core.Sys.NotNull] IDataParameterCollection parameters)
		{
			StringBuilder stringBuilder = new StringBuilder(128);
			string text = SQLOrderByClause(orderBy);
			switch (Driver)
			{
			case Server.DriverEnum.DB2:
			{
				string text2 = SQLWhereClause(where, parameters, "a");
				StringBuilder stringBuilder2 = stringBuilder;
				string format = "select {0} from {1} {2} {3} fetch first {4} row{5} only";
				object[] array = new object[6];
				array[0] = SQLColumnList(columns, "a", true);
				array[1] = TableAsAlias("a");
				array[2] = text2;
				array[3] = text;
				array[4] = count;
				// Keeps DB2's row/rows wording right: count 1 gives 'fetch first 1 row only', and
				// count 5 gives 'fetch first 5 rows only'.
				array[5] = ((count > 1) ? "s" : "");
				stringBuilder2.AppendFormat(format, array);
				break;
			}
			case Server.DriverEnum.FoxPro:
				// Both FoxPro branches reject a caller ordering and always order by the primary
				// index columns. They use the plain table name with no alias, so the where clause
				// is built with a null alias too.
				if (orderBy != null)
				{
					throw new Exception(Core.Data.Res.RS.CANT_USE_ORDER_BY_WITH_FOXPRO_DRIVER);
				}
				else
				{
					string text3 = SQLWhereClause(where, parameters, null);
					StringBuilder stringBuilder3 = stringBuilder;
					string format2 = "select top {0} {1} from {2} {3} order by {4}";
					object[] array2 = new object[5];
					array2[0] = count;
					array2[1] = SQLColumnList(columns, null, true);
					array2[2] = FullName;
					array2[3] = text3;
					array2[4] = SQLPrimaryIndexColumnList(null);
					stringBuilder3.AppendFormat(format2, array2);
					break;
				}
			case Server.DriverEnum.FoxProForCodebase:
				if (orderBy != null)
				{
					throw new Exception(Core.Data.Res.RS.CANT_USE_ORDER_BY_WITH_FOXPROFORCODEBASE_DRIVER);
				}
				else
				{
					string text4 = SQLWhereClause(where, parameters, null);
					StringBuilder stringBuilder4 = stringBuilder;
					string format4 = "select top {0} {1} from {2} {3} order by {4}";
					object[] array4 = new object[5];
					array4[0] = count;
					array4[1] = SQLColumnList(columns, null, true);
					array4[2] = FullName;
					array4[3] = text4;
					array4[4] = SQLPrimaryIndexColumnList(null);
					stringBuilder4.AppendFormat(format4, array4);
					break;
				}
			case Server.DriverEnum.Oracle:
			{
				string text8 = SQLWhereClause(where, parameters, "a");
				StringBuilder stringBuilder8 = stringBuilder;
				string format8 = "select {0} from {1} {2}{3} rownum <= {4} {5}";
				object[] array8 = new object[6];
				array8[0] = SQLColumnList(columns, "a", true);
				array8[1] = TableAsAlias("a");
				array8[2] = text8;
				// SQLWhereClause returns ' where ...' or an empty string, so the rownum limit
				// either joins the existing conditions with 'and' or starts its own 'where'. With
				// no conditions and count 5, the text ends 'where rownum <= 5'.
				array8[3] = ((text8.Length > 0) ? " and" : "where");
				array8[4] = count;
				array8[5] = text;
				stringBuilder8.AppendFormat(format8, array8);
				break;
			}
			case Server.DriverEnum.SQLite:
			{
				string text7 = SQLWhereClause(where, parameters, "a");
				StringBuilder stringBuilder7 = stringBuilder;
				string format7 = "select {0} from {1} {2} {3} limit {4}";
				object[] array7 = new object[5];
				array7[0] = SQLColumnList(columns, "a", true);
				array7[1] = TableAsAlias("a");
				array7[2] = text7;
				array7[3] = text;
				array7[4] = count;
				stringBuilder7.AppendFormat(format7, array7);
				break;
			}
			// Any other driver uses the top N form with alias a.
			default:
			{
				string text6 = SQLWhereClause(where, parameters, "a");
				StringBuilder stringBuilder6 = stringBuilder;
				string format6 = "select top {0} {1} from {2} {3} {4}";
				object[] array6 = new object[5];
				array6[0] = count;
				array6[1] = SQLColumnList(columns, "a", true);
				array6[2] = TableAsAlias("a");
				array6[3] = text6;
				array6[4] = text;
				stringBuilder6.AppendFormat(format6, array6);
				break;
			}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Plain column select with no aggregate and no distinct; like the overload below, it stops
		/// after the from part.
		/// </summary>
		private string SQLSelectStatement(int[] columns, [Core.Sys.CanBeNull] string tableAlias)
		{
			return SQLSelectStatement(columns, null, tableAlias, false);
		}

		private string SQLSelectStatement(int[] columns, [Core.Sys.CanBeNull] AggregateColumn aggregateColumn, [Core.Sys.CanBeNull] string tableAlias, bool distinct)
		{
			StringBuilder stringBuilder = new StringBuilder(128);
			object arg;
			if (distinct)
			{
				arg = "distinct ";
			}
			else
			{
				arg = string.Empty;
			}
			// Produces 'select [distinct ]<columns> from <table with alias>'; the where clause is
			// left to the caller.
			stringBuilder.AppendFormat("select {0}{1} from {2}", arg, SQLColumnList(columns, aggregateColumn, tableAlias, true), TableAsAlias(tableAlias));
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Counts the whole table; any filter must be appended by the caller.
		/// </summary>
		private string SQLCountStatement()
		{
			StringBuilder stringBuilder = new StringBuilder(64);
			stringBuilder.AppendFormat("select count(1) from {0}", FullName);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Builds the column list and the value list in parallel for one row. When batching is
		/// allowed it returns null instead. It then stores the shared 'insert into T (cols) values
		/// ' prefix in bulkInsertStatement (first call only) and adds this row's '(values)' to
		/// bulkInsertValues. bulkInsert tells the caller which path was taken.
		/// </summary>
		private string SQLInsertStatement([Core.Sys.NotNull] ColumnValue[] columnValues, [Core.Sys.NotNull] IDataParameterCollection parameters, List<string> bulkInsertValues, ref string bulkInsertStatement, out bool bulkInsert)
		{
			StringBuilder stringBuilder = new StringBuilder(128);
			StringBuilder stringBuilder2 = new StringBuilder(128);
			stringBuilder.Append("(");
			stringBuilder2.Append("(");
			// On Oracle the identity column is filled from its sequence. It is placed first in
			// both lists, with seq.nextval as its value.
			if (Driver == Server.DriverEnum.Oracle && Layout.IdentityCol != -1)
			{
				Column column = Layout.Columns[Layout.IdentityCol];
				stringBuilder.AppendFormat("{0},", SQLColumnName(column.GetName(Core.Interface.IDatabase.NameStyleEnum.Unqualified), null));
				stringBuilder2.AppendFormat("{0}.nextval,", SQLSequenceName(column));
			}
			int num = columnValues.Length;
			for (int i = 0; i < num; i++)
			{
				// Identity columns given by the caller are skipped, since the server or the Oracle
				// sequence supplies them.
				if (!Layout.Columns[columnValues[i].Column].Identity)
				{
					Column column2 = Layout.Columns[columnValues[i].Column];
					stringBuilder.Append(SQLColumnName(column2.GetName(Core.Interface.IDatabase.NameStyleEnum.Unqualified), null));
					stringBuilder2.Append(SQLColumnValue(column2, columnValues[i].Value, parameters, false, null));
					if (i < num - 1)
					{
						int num2 = i + 1;
						// A comma follows each written column unless it is the last, or the only
						// entry after it is a skipped identity column. For columns A, B, Id this
						// writes 'A,B' rather than 'A,B,'.
						if (num2 != num - 1 || !Layout.Columns[columnValues[num2].Column].Identity)
						{
							stringBuilder.Append(",");
							stringBuilder2.Append(",");
						}
					}
				}
			}
			stringBuilder.Append(")");
			stringBuilder2.Append(")");
			string result = "insert into " + FullName + " " + stringBuilder + " values ";
			string text = stringBuilder2.ToString();
			bulkInsert = false;
			// Batching needs the row to be pure literal text. The parameters collection must be
			// empty, including anything added earlier, and the layout must have no blob columns.
			if (bulkInsertValues != null && parameters.Count == 0 && Layout.BlobColumns().Length == 0)
			{
				bulkInsert = true;
				if (bulkInsertStatement == null)
				{
					bulkInsertStatement = result;
				}
				bulkInsertValues.Add(text);
				return null;
			}
			return result + text;
		}

		/// <summary>
		/// Builds 'insert into T (cols) select ... from Source a where ...' so rows are copied on
		/// the server. cols maps a destination column index to a source column index. Mapped
		/// columns read that source column through alias a, while unmapped ones take the caller's
		/// value from destValues.
		/// </summary>
		private string SQLInsertFromOtherTableStatement([Core.Sys.NotNull] Table sourceTbl, WhereConditions sourceWhere, [Core.Sys.NotNull] ColumnValue[] destValues, [Core.Sys.NotNull] ColumnMap cols, [Core.Sys.NotNull] IDataParameterCollection parameters)
		{
			StringBuilder stringBuilder = new StringBuilder(128);
			StringBuilder stringBuilder2 = new StringBuilder(128);
			stringBuilder.Append("(");
			// As in SQLInsertStatement, on Oracle the identity column comes first, with the
			// sequence's nextval as an expression in the select list.
			if (Driver == Server.DriverEnum.Oracle && Layout.IdentityCol != -1)
			{
				Column column = Layout.Columns[Layout.IdentityCol];
				stringBuilder.AppendFormat("{0},", SQLColumnName(column.GetName(Core.Interface.IDatabase.NameStyleEnum.Unqualified), null));
				stringBuilder2.AppendFormat("{0}.nextval,", SQLSequenceName(column));
			}
			int num = destValues.Length;
			for (int i = 0; i < num; i++)
			{
				if (!Layout.Columns[destValues[i].Column].Identity)
				{
					Column column2 = Layout.Columns[destValues[i].Column];
					stringBuilder.Append(SQLColumnName(column2.GetName(Core.Interface.IDatabase.NameStyleEnum.Unqualified), null));
					int colNum;
					if (cols.TryGetValue(destValues[i].Column, out colNum))
					{
						Column column3 = sourceTbl.Layout.Columns[colNum];
						stringBuilder2.Append(SQLColumnName(column3.GetName(Core.Interface.IDatabase.NameStyleEnum.Unqualified), "a"));
					}
					else
					{
						stringBuilder2.Append(SQLColumnValue(column2, destValues[i].Value, parameters, false, "a"));
					}
					// This uses the same comma rule as SQLInsertStatement on both lists. Only the
					// column list is wrapped in parentheses, because the values form a select
					// list.
					if (i < num - 1)
					{
						int num2 = i + 1;
						if (num2 != num - 1 || !Layout.Columns[destValues[num2].Column].Identity)
						{
							stringBuilder.Append(",");
							stringBuilder2.Append(",");
						}
					}
				}
			}
			stringBuilder.Append(")");
			StringBuilder stringBuilder3 = new StringBuilder(128);
			// The where clause is built by the source table with alias a, so its column names
			// resolve against the source. Its parameters join the same collection as the value
			// parameters.
			string text = sourceTbl.SQLWhereClause(sourceWhere, parameters, "a");
			StringBuilder stringBuilder4 = stringBuilder3;
			string format = "insert into {0} {1} select {2} from {3}{4}";
			object[] array = new object[5];
			array[0] = FullName;
			array[1] = stringBuilder;
			array[2] = stringBuilder2;
			array[3] = sourceTbl.TableAsAlias("a");
			array[4] = text;
			stringBuilder4.AppendFormat(format, array);
			return stringBuilder3.ToString();
		}

		/// <summary>
		/// Builds 'update T set c1=v1,c2=v2' with no where clause; callers append one. Entries
		/// whose index has no column in the layout are left out.
		/// </summary>
		private string SQLUpdateStatement([Core.Sys.NotNull] ColumnValue[] columnValues, [Core.Sys.NotNull] IDataParameterCollection parameters)
		{
			StringBuilder stringBuilder = new StringBuilder(128);
			int num = columnValues.Length;
			for (int i = 0; i < num; i++)
			{
				int column = columnValues[i].Column;
				Column column2 = Layout.Columns[column];
				if (column2 != null)
				{
					stringBuilder.Append(SQLColumnName(column, null));
					stringBuilder.Append("=");
					stringBuilder.Append(SQLColumnValue(column2, columnValues[i].Value, parameters, false, null));
					// The comma decision uses the entry's position in columnValues, placing a
					// separator after every entry but the last.
					if (i < num - 1)
					{
						stringBuilder.Append(",");
					}
				}
			}
			StringBuilder stringBuilder2 = new StringBuilder(128);
			stringBuilder2.AppendFormat("update {0} set {1}", FullName, stringBuilder);
			return stringBuilder2.ToString();
		}

		/// <summary>
		/// Sets each mapped destination column (key) to a scalar subquery that reads the mapped
		/// source column (value) from the source table under alias a, filtered by sourceWhere. The
		/// result looks like 'update T set c1=(select s3 from S a where ...)'.
		/// </summary>
		private string SQLUpdateFromOtherTableStatement([Core.Sys.NotNull] Table sourceTbl, WhereConditions sourceWhere, [Core.Sys.NotNull] ColumnMap cols, [Core.Sys.NotNull] IDataParameterCollection parameters)
		{
			StringBuilder stringBuilder = new StringBuilder(128);
			foreach (KeyValuePair<int, int> item in cols)
			{
				int key = item.Key;
				int value = item.Value;
				// The separator is added only once the builder holds text, so the first pair gets
				// none.
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Append(",");
				}
				stringBuilder.Append(SQLColumnName(key, null));
				stringBuilder.Append("=(");
				stringBuilder.Append(sourceTbl.SQLSelectStatement(new int[1] { value }, "a"));
				stringBuilder.Append(sourceTbl.SQLWhereClause(sourceWhere, parameters, "a"));
				stringBuilder.Append(")");
			}
			StringBuilder stringBuilder2 = new StringBuilder(128);
			stringBuilder2.AppendFormat("update {0} set {1}", FullName, stringBuilder);
			return stringBuilder2.ToString();
		}

		/// <summary>
		/// Removes every row unless the caller appends a where clause.
		/// </summary>
		private string SQLDeleteStatement()
		{
			StringBuilder stringBuilder = new StringBuilder(64);
			stringBuilder.AppendFormat("delete from {0}", FullName);
			return stringBuilder.ToString();
		}

		private string SQLTruncateStatement()
		{
			StringBuilder stringBuilder = new StringBuilder(64);
			stringBuilder.AppendFormat("truncate table {0}", FullName);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// NoInlining keeps this throw in its own method rather than copied into SQLWhereCondition.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ThrowSQLWhereConditionException()
		{
			throw new XDbException(Core.Data.Res.RS.DB2_DOESNT_SUPPORT_WHERE_CLAUSES_THAT_USE_PARAMETERS);
		}

		/// <summary>
		/// Wraps a SQL expression in upper() for case-insensitive comparison. Null or empty text,
		/// or needUpper false, returns the input unchanged, so 'name' becomes 'upper(name)' only
		/// when needed.
		/// </summary>
		private static string UpperFunc(string text, bool needUpper)
		{
			string result;
			if (!needUpper || string.IsNullOrEmpty(text))
			{
				result = text;
			}
			else
			{
				result = string.Format("upper({0})", text);
			}
			return result;
		}

		/// <summary>
		/// Counterpart of UpperFunc for the compared value: it uppercases the literal text itself
		/// instead of emitting SQL, and leaves null and empty text as they are.
		/// </summary>
		private static string UpperText([Core.Sys.CanBeNull] string text, bool needUpper)
		{
			string result;
			if (!needUpper || string.IsNullOrEmpty(text))
			{
				result = text;
			}
			else
			{
				result = text.ToUpper();
			}
			return result;
		}

		/// <summary>
		/// Turns an array where value into a value list through SQLColumnValueList. Any non-array
		/// value yields an empty string, which the In and NotIn cases treat as an empty list.
		/// </summary>
		private string GetColumnValueList([Core.Sys.NotNull] Column column, [Core.Sys.CanBeNull] object whereValue, bool textUpper, bool oracleString, bool nullForEmptyString, [Core.Sys.NotNull] IDataParameterCollection parameters, out bool addNull)
		{
			addNull = false;
			string text = string.Empty;
			if (whereValue is Array)
			{
				Array array = (Array)whereValue;
				object[] array2 = new object[array.Length];
				Array.Copy(array, array2, array2.Length);
				// Elements are rewritten only when text needs adjusting. On Oracle-string columns
				// an empty element is either dropped and reported through addNull (with
				// nullForEmptyString) or turned into a single space. Each element is then
				// uppercased if textUpper is set. For {"a", ""} with both flags on and
				// nullForEmptyString set, the list becomes {"A"} and addNull is true.
				if (textUpper || oracleString)
				{
					List<object> list = new List<object>();
					object[] array3 = array2;
					foreach (object obj in array3)
					{
						string text2 = obj.ToString();
						if (oracleString && text2.Length == 0)
						{
							if (nullForEmptyString)
							{
								addNull = true;
								continue;
							}
							text2 = " ";
						}
						list.Add(UpperText(text2, textUpper));
					}
					array2 = list.ToArray();
				}
				text = SQLColumnValueList(column, array2, parameters);
			}
			return text;
		}

		/// <summary>
		/// Gives the string form of a scalar where value. Null, ModifiedColumn and arrays return
		/// false with text left empty. Strings pass through as they are, and other objects use
		/// ToString.
		/// </summary>
		private static bool TryGetWhereValueAsString([Core.Sys.CanBeNull] object value, [Core.Sys.NotNull] out string text)
		{
			text = string.Empty;
			bool result;
			if (value == null)
			{
				result = false;
			}
			else if (value is string)
			{
				text = value as string;
				result = true;
			}
			else if (value is ModifiedColumn)
			{
				result = false;
			}
			else if (value is Array)
			{
				result = false;
			}
			else
			{
				text = value.ToString();
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Renders one comparison as SQL text for this table, adding bound values to parameters.
		/// Subquery tests are handled first. For the rest it decides whether the column needs
		/// Oracle empty-string handling and case folding, prepares the value, then writes the
		/// operator text.
		/// </summary>
		[Core.Sys.NotNull]
		private string SQLWhereCondition2([Core.Sys.NotNull] WhereCondition where, [Core.Sys.NotNull] IDataParameterCollection parameters, [Core.Sys.CanBeNull] string tableAlias)
		{
			Database database = Database;
			if (database == null)
			{
				// With no database the condition becomes an always-false expression, so the query
				// matches no rows.
				return "0<>0";
			}
			switch (where.Type)
			{
			case WhereCondition.CompareTypeEnum.ExistsSubquery:
				// The subquery table gets the outer alias plus 2: outer alias a gives inner alias
				// a2, so both tables can be named inside the subquery.
				return string.Format("exists ({0})", SQLSubSelect(where.SubqueryTable, tableAlias + "2", where.SubqueryColumns, this, tableAlias, where.Value as int[], where.SubqueryWhere, parameters));
			case WhereCondition.CompareTypeEnum.NotExistsSubquery:
				return string.Format("not exists ({0})", SQLSubSelect(where.SubqueryTable, tableAlias + "2", where.SubqueryColumns, this, tableAlias, where.Value as int[], where.SubqueryWhere, parameters));
			}
			Column column = Layout.Columns[where.Column.Index];
			Server.DriverEnum driver = Driver;
			bool nullForEmptyString;
			bool flag = column.IsOracleString(driver, out nullForEmptyString);
			// Case folding applies only to string columns on a case-sensitive database, and never
			// to In/NotIn subquery tests. If the column's stored case is Unknown, both sides are
			// uppercased (the column wrapped in upper(), the value uppercased). If it is Upper,
			// only the value is uppercased and the column is compared as stored.
			bool flag2 = database.CaseSensitive && column.DataType == Column.DataTypeEnum.String && where.Type != WhereCondition.CompareTypeEnum.InSubquery && where.Type != WhereCondition.CompareTypeEnum.NotInSubquery;
			bool flag3 = flag2 && column.StringCase == StringCaseEnum.Unknown;
			bool flag4 = flag3 || (flag2 && column.StringCase == StringCaseEnum.Upper);
			string str = SQLColumnFunction(where.Column, tableAlias);
			string text = UpperFunc(str, flag3);
			object value = where.Value;
			switch (where.Type)
			{
			case WhereCondition.CompareTypeEnum.Like:
			{
				string arg3 = ToSQL(UpperText(value.ToString(), flag4), parameters, flag, nullForEmptyString, column.AllowUnicode);
				// The escape character ~ matches SQLLikePhrase, which makes %, _ and ~ in a phrase
				// literal.
				return $"{text} like {arg3} escape '{"~"}'";
			}
			case WhereCondition.CompareTypeEnum.NotLike:
			{
				string arg4 = ToSQL(UpperText(value.ToString(), flag4), parameters, flag, nullForEmptyString, column.AllowUnicode);
				string text3 = $"{text} not like {arg4} escape '{"~"}'";
				// With nullForEmptyString set, a null column never satisfies 'not like', so nulls
				// are added explicitly: '(c is null or c not like ...)'.
				if (!nullForEmptyString)
				{
					return text3;
				}
				return "(" + text + " is null or " + text3 + ")";
			}
			case WhereCondition.CompareTypeEnum.Null:
				// Null tests use the bare column expression, never upper().
				return str + " is null";
			case WhereCondition.CompareTypeEnum.NotNull:
				return str + " is not null";
			case WhereCondition.CompareTypeEnum.InList:
			{
				string columnValueList = GetColumnValueList(column, value, flag4, flag, nullForEmptyString, parameters, out var flag5);
				// An empty value list yields 'c != c', which no row satisfies. For NotInList
				// below, the empty form 'c = c' matches every non-null row.
				string text7 = ((columnValueList.Length > 0) ? $" in {columnValueList}" : (" != " + text));
				StringBuilder stringBuilder2 = new StringBuilder(128);
				stringBuilder2.Append(text);
				// When an empty element was dropped for an Oracle column, nulls must match as
				// well, so the result becomes '(c is null or c in (...))'.
				if (flag5)
				{
					stringBuilder2.AppendFormat(" is null or {0} ", text);
				}
				stringBuilder2.Append(text7);
				if (flag5)
				{
					stringBuilder2.Insert(0, "(");
					stringBuilder2.Append(")");
				}
				return stringBuilder2.ToString();
			}
			case WhereCondition.CompareTypeEnum.NotInList:
			{
				string columnValueList2 = GetColumnValueList(column, value, flag4, flag, nullForEmptyString, parameters, out var flag6);
				string text8 = ((columnValueList2.Length > 0) ? $" not in {columnValueList2}" : (" = " + text));
				StringBuilder stringBuilder3 = new StringBuilder(128);
				stringBuilder3.Append(text);
				if (flag6)
				{
					// Dropped empty elements mean nulls must be excluded as well, giving '(c is
					// not null and c not in (...))'.
					stringBuilder3.AppendFormat(" is not null and {0} ", text);
				}
				stringBuilder3.Append(text8);
				if (flag6)
				{
					stringBuilder3.Insert(0, "(");
					stringBuilder3.Append(")");
				}
				return stringBuilder3.ToString();
			}
			case WhereCondition.CompareTypeEnum.InSubquery:
			{
				// The subquery selects the single column whose index is in Value, from the
				// subquery table with no alias, followed by that table's own where clause.
				string text2 = where.SubqueryTable.SQLSelectStatement(new int[1] { (int)value }, null);
				string arg2 = where.SubqueryTable.SQLWhereClause(where.SubqueryWhere, parameters, null);
				return text + " in (" + text2 + arg2 + ")";
			}
			case WhereCondition.CompareTypeEnum.NotInSubquery:
			{
				string text6 = where.SubqueryTable.SQLSelectStatement(new int[1] { (int)value }, null);
				string arg6 = where.SubqueryTable.SQLWhereClause(where.SubqueryWhere, parameters, null);
				return text + " not in (" + text6 + arg6 + ")";
			}
			case WhereCondition.CompareTypeEnum.Equal:
			case WhereCondition.CompareTypeEnum.NotEqual:
				// For Equal and NotEqual, an empty string on a column with nullForEmptyString
				// becomes null. The 'null' checks below then turn it into 'is null' or 'is not
				// null'.
				if (value != null && nullForEmptyString && TryGetWhereValueAsString(where.Value, out var text5) && text5.Length == 0)
				{
					value = null;
				}
				break;
			}
			object obj = value;
			// On Oracle-string columns a remaining empty string is sent as one space. The value is
			// then uppercased when folding applies, so 'abc' on an Unknown-case column is compared
			// as 'ABC' against upper(c).
			if (obj != null && (flag4 || flag) && TryGetWhereValueAsString(obj, out var text10))
			{
				if (flag && text10.Length == 0)
				{
					obj = text10 = " ";
				}
				if (flag4)
				{
					obj = UpperText(text10, true);
				}
			}
			// The rendered value text is compared with 'null' below to switch to the is null
			// forms.
			string text11 = SQLColumnValue(column, obj, parameters, true, tableAlias);
			switch (where.Type)
			{
			case WhereCondition.CompareTypeEnum.Equal:
				if (text11 == "null")
				{
					return str + " is null";
				}
				if (column.DataType == Column.DataTypeEnum.Blob && driver == Server.DriverEnum.DB2)
				{
					return text + " like " + text11;
				}
				return text + "=" + text11;
			case WhereCondition.CompareTypeEnum.NotEqual:
			{
				if (text11 == "null")
				{
					return str + " is not null";
				}
				string arg = "{0}";
				// A nullable column would drop null rows from '<>', so they are added back as
				// '(c<>v or c is null)'. This is skipped when the value text is the column
				// expression itself.
				if (text11 != text && column.AllowsNull(driver))
				{
					arg = "({0} or " + text + " is null)";
				}
				return string.Format(arg, $"{text}<>{text11}");
			}
			case WhereCondition.CompareTypeEnum.GreaterThan:
				return text + ">" + text11;
			case WhereCondition.CompareTypeEnum.GreaterThanOrEqual:
				return text + ">=" + text11;
			case WhereCondition.CompareTypeEnum.LessThan:
				return text + "<" + text11;
			case WhereCondition.CompareTypeEnum.LessThanOrEqual:
				return text + "<=" + text11;
			// Compare types not handled above produce no text.
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// Null-safe entry point for one condition. It notes the parameter count first and, on DB2,
		/// throws if the condition added any, as the error message states. The check runs in
		/// finally, so it also fires if building stopped part way.
		/// </summary>
		[Core.Sys.NotNull]
		private string SQLWhereCondition([Core.Sys.CanBeNull] WhereCondition where, [Core.Sys.NotNull] IDataParameterCollection parameters, [Core.Sys.CanBeNull] string tableAlias)
		{
			if (where == null)
			{
				return string.Empty;
			}
			int count = parameters.Count;
			string result;
			try
			{
				result = SQLWhereCondition2(where, parameters, tableAlias);
			}
			finally
			{
				if (Driver == Server.DriverEnum.DB2 && parameters.Count > count)
				{
					ThrowSQLWhereConditionException();
				}
			}
			return result;
		}

		/// <summary>
		/// Walks a condition tree. Left and Right may each be a single condition or a nested group,
		/// which is put in brackets; Right may also be a collection of either, joined by the
		/// group's operator. If the operation is neither And nor Or, only the left side is kept.
		/// For example, And(x=1, Or(y=2, z=3)) gives 'x=1 AND (y=2 OR z=3)'.
		/// </summary>
		[Core.Sys.NotNull]
		private string SQLWherePhrase(WhereConditions where, [Core.Sys.NotNull] IDataParameterCollection parameters, [Core.Sys.CanBeNull] string tableAlias)
		{
			string empty = string.Empty;
			if (where != null)
			{
				string text = string.Empty;
				switch (where.Operation)
				{
				case WhereConditions.ConditionOperationEnum.And:
					text = " AND ";
					break;
				case WhereConditions.ConditionOperationEnum.Or:
					text = " OR ";
					break;
				}
				string text2 = string.Empty;
				if (where.Left != null)
				{
					if (where.Left is WhereCondition)
					{
						text2 = SQLWhereCondition(where.Left as WhereCondition, parameters, tableAlias);
					}
					else if (where.Left is WhereConditions)
					{
						string text3 = SQLWherePhrase(where.Left as WhereConditions, parameters, tableAlias);
						if (text3.Length > 0)
						{
							text2 = "(" + text3 + ")";
						}
					}
				}
				string text4 = string.Empty;
				if (where.Right != null)
				{
					if (where.Right is WhereCondition)
					{
						text4 = SQLWhereCondition(where.Right as WhereCondition, parameters, tableAlias);
					}
					else if (where.Right is WhereConditions)
					{
						string text5 = SQLWherePhrase(where.Right as WhereConditions, parameters, tableAlias);
						if (text5.Length > 0)
						{
							text4 = "(" + text5 + ")";
						}
					}
					else if (where.Right is ICollection<object>)
					{
						int num = 0;
						int count = ((ICollection<object>)where.Right).Count;
						StringBuilder stringBuilder = new StringBuilder(128);
						foreach (object item in (ICollection<object>)where.Right)
						{
							WhereCondition whereCondition = item as WhereCondition;
							if (whereCondition != null)
							{
								stringBuilder.Append(SQLWhereCondition(whereCondition, parameters, tableAlias));
							}
							else
							{
								WhereConditions whereConditions = item as WhereConditions;
								if (whereConditions != null)
								{
									string text6 = SQLWherePhrase(whereConditions, parameters, tableAlias);
									if (text6.Length > 0)
									{
										stringBuilder.Append("(" + text6 + ")");
									}
								}
							}
							// The operator follows every item but the last, counted by position.
							if (num++ < count - 1)
							{
								stringBuilder.Append(text);
							}
						}
						text4 = stringBuilder.ToString();
					}
				}
				if (text.Length > 0)
				{
					empty = text2 + text + text4;
				}
				else
				{
					empty = text2;
				}
			}
			return empty;
		}

		/// <summary>
		/// Adds the ' where ' keyword, with a leading space, only when the tree produced text. A
		/// null or empty tree gives an empty string, so callers can append the result directly.
		/// </summary>
		internal string SQLWhereClause(WhereConditions where, [Core.Sys.NotNull] IDataParameterCollection parameters, string tableAlias)
		{
			string text = SQLWherePhrase(where, parameters, tableAlias);
			if (text.Length > 0)
			{
				text = " where " + text;
			}
			return text;
		}

		/// <summary>
		/// Escapes a literal for a like pattern that uses escape '~'. The tilde is doubled first so
		/// the escapes added afterwards are not doubled again: '50%_x~' becomes '50~%~_x~~'.
		/// </summary>
		public string SQLLikePhrase([Core.Sys.NotNull] string phrase)
		{
			string text = phrase.Replace("~", "~~");
			text = text.Replace("%", "~%");
			return text.Replace("_", "~_");
		}

		/// <summary>
		/// Returns ' order by ' and the listed columns, with desc where asked. Column 2 descending
		/// then column 0 gives ' order by &lt;c2&gt; desc,&lt;c0&gt;'; null or an empty array gives
		/// an empty string.
		/// </summary>
		private string SQLOrderByClause(OrderBy[] orderBy)
		{
			StringBuilder stringBuilder = new StringBuilder(128);
			if (orderBy != null)
			{
				int num = orderBy.Length;
				if (num > 0)
				{
					stringBuilder.Append(" order by ");
					for (int i = 0; i < num; i++)
					{
						stringBuilder.AppendFormat("{0}", SQLColumnName(orderBy[i].Column, null));
						if (orderBy[i].Descending)
						{
							stringBuilder.Append(" desc");
						}
						if (i < num - 1)
						{
							stringBuilder.Append(",");
						}
					}
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// The sequence's upper bound is long.MaxValue for Long columns and int.MaxValue otherwise,
		/// matching the column's integer range.
		/// </summary>
		[Core.Sys.NotNull]
		private string SQLCreateSequence([Core.Sys.NotNull] Column column)
		{
			string result = string.Format("create sequence {0} minvalue 1 maxvalue {1} start with  1 increment by  1 cache 20", SQLSequenceName(column), (column.DataType == Column.DataTypeEnum.Long) ? 9223372036854775807L : 2147483647);
			return result;
		}

		[Core.Sys.NotNull]
		private string SQLSequenceName([Core.Sys.NotNull] Column col)
		{
			// The name is 'sq_' plus the unqualified table and column names, cut to 30 characters.
			// The owner prefix and ObjectName are then applied.
			string text = "sq_" + GetName(Core.Interface.IDatabase.NameStyleEnum.Unqualified) + "_" + col.GetName(Core.Interface.IDatabase.NameStyleEnum.Unqualified);
			if (text.Length > 30)
			{
				text = text.Substring(0, 30);
			}
			return ConditionalOwner + ObjectName(text);
		}

		/// <summary>
		/// Returns the per-driver query that reads the last generated identity value; other drivers
		/// get an empty string. Oracle reads CURRVAL of the identity column's sequence, which has a
		/// value in the session only after nextval was used, as SQLInsertStatement does.
		/// </summary>
		[Core.Sys.NotNull]
		private string SQLSelectIdentity()
		{
			string empty = string.Empty;
			switch (Driver)
			{
			case Server.DriverEnum.SQLServer:
				empty = "SELECT @@IDENTITY";
				break;
			case Server.DriverEnum.SQLite:
				empty = "SELECT last_insert_rowid()";
				break;
			case Server.DriverEnum.Oracle:
			{
				Column column = Layout.Columns[Layout.IdentityCol];
				if (column == null)
				{
					return string.Empty;
				}
				empty = string.Format("SELECT {0}.CURRVAL FROM DUAL", SQLSequenceName(column));
				break;
			}
			case Server.DriverEnum.DB2:
				empty = "SELECT IDENTITY_VAL_LOCAL() FROM SYSIBM.SYSDUMMY1";
				break;
			}
			return empty;
		}

		/// <summary>
		/// Trigger that fills the identity column from its sequence only when an insert leaves it
		/// null, so explicit values are kept. The text uses the unqualified table name and ends
		/// with a '/' line.
		/// </summary>
		[Core.Sys.NotNull]
		private string SQLCreateSequenceTrigger([Core.Sys.NotNull] Column column)
		{
			return string.Format("create trigger {0}\nbefore insert on {1}\nfor each row\nbegin\n\tif (:new.{2} is null) then\n\t\t:new.{2} := {3}.nextval;\n\tend if;\nend;\n/", SQLSequenceTriggerName(column), GetName(Core.Interface.IDatabase.NameStyleEnum.Unqualified), column.GetName(Core.Interface.IDatabase.NameStyleEnum.Unqualified), SQLSequenceName(column));
		}

		/// <summary>
		/// Trigger and sequence share one name.
		/// </summary>
		private string SQLSequenceTriggerName([Core.Sys.NotNull] Column column)
		{
			return SQLSequenceName(column);
		}

		/// <summary>
		/// Folds a string into an int. For each character, the running total is multiplied by
		/// BIN_BASE and the character code less 1 (less 2 for a space) is added. The arithmetic is
		/// checked, so a result too big for int throws OverflowException. For 'ab' the result is
		/// ('a'-1)*BIN_BASE + ('b'-1), and null or empty input gives 0.
		/// </summary>
		private static int StringToBinNumber([Core.Sys.CanBeNull] string str)
		{
			int num = 0;
			if (!string.IsNullOrEmpty(str))
			{
				for (int i = 0; i < str.Length; i++)
				{
					int num2 = 1;
					if (str[i] == ' ')
					{
						num2++;
					}
					num = checked(num * BIN_BASE);
					num = checked(num + (str[i] - num2));
				}
			}
			return num;
		}

		/// <summary>
		/// Starts a log entry for command, tagged with the database's fully qualified name. It
		/// returns null when logging is off or the table has no database, so callers must allow
		/// null.
		/// </summary>
		internal LogInfo LogBegin(string command)
		{
			Database database = Database;
			if (!ServerCommunicate.IsLogging || database == null)
			{
				return null;
			}
			return ServerCommunicate.LogBegin(command, database.GetName(Core.Interface.IDatabase.NameStyleEnum.FullyQualified));
		}

		[Core.Sys.CanBeNull]
		protected string TruncateIfNeeded([Core.Sys.CanBeNull] string text, int column)
		{
			// Null text is returned as null.
			if (text != null)
			{
				int maxLength = Layout.Columns[column].MaxLength;
				// Cuts text to the column's MaxLength; a MaxLength of -1 (unlimited) leaves the
				// text whole.
				if (maxLength != -1 && text.Length > maxLength)
				{
					return text.Substring(0, maxLength);
				}
			}
			return text;
		}

		/// <summary>
		/// Appends the table's fully qualified name in brackets to the exception message, giving
		/// 'message [name]'.
		/// </summary>
		private string FormatException([Core.Sys.NotNull] Exception exception)
		{
			string result = exception.Message + string.Format(" [{0}]", GetName(Core.Interface.IDatabase.NameStyleEnum.FullyQualified));
			return result;
		}
	}
}
