/*
 * Builds the SQL text this table uses for updates, deletes, truncates, WHERE and ORDER BY clauses,
 * Oracle sequences and identity lookups, adjusting the text for each database driver. It also
 * layers typed Get, Add, Update and Delete calls over the lower-level row methods, with
 * overridable pre and post hooks. WHERE text flows from SQLWhereClause to SQLWherePhrase, which
 * walks the condition tree, to SQLWhereCondition and SQLWhereCondition2, which render single
 * comparisons. A shared parameter collection gathers the values bound along the way, and a shared
 * alias set keeps nested subquery aliases distinct.
 */
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;
using Mono.Data.Sqlite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Core.Db.Database
{
  public abstract partial class Table : ITable
  {
    /// <summary>
    /// Produces "update [top(n) ]&lt;table&gt; set a=...,b=..." by appending each assignment plus a
    /// comma and then dropping the final comma. Assignment values are added to parameters by
    /// SQLAppendUpdateColumnAssignment. For example, columns 1 and 5 with LastUpdatedCol 5 and
    /// updateLastUpdated true give column 1 as supplied and column 5 set to the current UTC time.
    /// </summary>
    private string SQLUpdateStatement([NotNull] ColumnValue[] columnValues, [NotNull] IDataParameterCollection parameters, bool updateLastUpdated, int? atMost = null)
    {
      string str1 = string.Empty;
      // top(n) goes between "update" and the table name only for SQL Server; the other drivers
      // limit the rows in SQLWhereClause instead.
      if (atMost.HasValue && this.Driver == DriverEnum.SQLServer)
        str1 = string.Format("top({0}) ", (object) atMost.Value);
      StringBuilder output = new StringBuilder(128);
      output.AppendFormat("update {0}{1} set ", (object) str1, (object) this.FullName);
      foreach (ColumnValue columnValue in columnValues)
      {
        // When the timestamp is refreshed below, the caller's own value for that column is skipped
        // so the column is not assigned twice.
        if (columnValue.Column != this.Layout.LastUpdatedCol || !updateLastUpdated)
        {
          this.SQLAppendUpdateColumnAssignment(columnValue.Column, columnValue.Value, output, parameters);
          output.Append(",");
        }
      }
      // A LastUpdatedCol of -1 means the table has no such column, so no timestamp is added.
      if (this.Layout.LastUpdatedCol != -1 && updateLastUpdated)
      {
        this.SQLAppendUpdateColumnAssignment(this.Layout.LastUpdatedCol, (object) new XWDateTime(DateTime.UtcNow, SaveFormat.DateTime), output, parameters);
        output.Append(",");
      }
      // Removes the comma that follows the last assignment.
      output.Remove(output.Length - 1, 1);
      return output.ToString();
    }

    private string SQLDeleteStatement()
    {
      StringBuilder stringBuilder = new StringBuilder(64);
      stringBuilder.AppendFormat("delete from {0}", (object) this.FullName);
      return stringBuilder.ToString();
    }

    private string SQLTruncateStatement()
    {
      StringBuilder stringBuilder = new StringBuilder(64);
      stringBuilder.AppendFormat("truncate table {0}", (object) this.FullName);
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Keeps the throw in its own non-inlined method, so it is called from the finally block in
    /// SQLWhereCondition rather than written there.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ThrowSQLWhereConditionException()
    {
      throw new XDbException(RS.DB2_DOESNT_SUPPORT_WHERE_CLAUSES_THAT_USE_PARAMETERS);
    }

    /// <summary>
    /// Wraps a SQL column expression in upper() so it can be compared case-insensitively; null or
    /// empty text passes through unchanged.
    /// </summary>
    private static string UpperFunc(string text, bool needUpper)
    {
      if (!needUpper || string.IsNullOrEmpty(text))
        return text;
      return string.Format("upper({0})", (object) text);
    }

    /// <summary>
    /// Uppercases a literal compare value so it matches a column compared through upper() or stored
    /// in upper case; null or empty text is returned as is.
    /// </summary>
    private static string UpperText([CanBeNull] string text, bool needUpper)
    {
      if (!needUpper || string.IsNullOrEmpty(text))
        return text;
      return text.ToUpper();
    }

    /// <summary>
    /// Turns an enumerable compare value into a SQL value list through SQLColumnValueList. A value
    /// that is not enumerable yields an empty string, which callers turn into comparing the column
    /// with itself.
    /// </summary>
    private string GetColumnValueList([NotNull] Column column, [CanBeNull] object whereValue, bool textUpper, bool oracleString, bool nullForEmptyString, [NotNull] IDataParameterCollection parameters, out bool addNull)
    {
      addNull = false;
      if (!(whereValue is IEnumerable))
        return string.Empty;
      IEnumerable enumerable = (IEnumerable) whereValue;
      addNull = false;
      List<object> list = new List<object>();
      foreach (object obj in enumerable)
      {
        // When uppercasing is needed or the column is treated as empty-is-null, each item is
        // converted to its string form before it is adjusted.
        if (textUpper | oracleString)
        {
          string text = obj.ToString();
          // An empty item either drops out and sets addNull, so the caller adds an "is null"
          // branch, or becomes a single space. For example, {"a", ""} with nullForEmptyString and
          // textUpper gives the list {"A"} and addNull true.
          if (oracleString && text.Length == 0)
          {
            if (nullForEmptyString)
            {
              addNull = true;
              continue;
            }
            text = " ";
          }
          list.Add((object) Table.UpperText(text, textUpper));
        }
        else
          list.Add(obj);
      }
      return this.SQLColumnValueList(column, list.ToArray(), parameters);
    }

    /// <summary>
    /// Returns false, with empty text, for null, ModifiedColumn and array values. Strings are
    /// returned directly, and other values through ToString, so 42 gives "42".
    /// </summary>
    private static bool TryGetWhereValueAsString([CanBeNull] object value, [NotNull] out string text)
    {
      text = string.Empty;
      if (value == null)
        return false;
      if (value is string)
      {
        text = value as string;
        return true;
      }
      if (value is ModifiedColumn || value is Array)
        return false;
      text = value.ToString();
      return true;
    }

    /// <summary>
    /// Builds an alias from the first character of the database name plus each character that
    /// follows an underscore. It lowercases the result and appends 2, 3, ... while the candidate is
    /// already in usedTableAliases. For example, "order_line_item" gives "oli", then "oli2" if
    /// "oli" is taken. The numbered candidates reuse the un-lowercased initials. The chosen alias
    /// is recorded in the set.
    /// </summary>
    internal static string GetUnusedTableAlias(ITable table, HashSet<string> usedTableAliases)
    {
      string nameInDb = table.GetName(NameStyleEnum.Database);
      string initialValue = new string(nameInDb[0], 1);
      for (int startIndex = 1; startIndex < nameInDb.Length; ++startIndex)
      {
        if (nameInDb[startIndex - 1] == '_')
          initialValue += nameInDb[startIndex].ToString();
      }
      int num = 2;
      string str;
      for (str = initialValue.ToLower(); usedTableAliases.Contains(str); str = initialValue + num++.ToString())
        ;
      usedTableAliases.Add(str);
      return str;
    }

    /// <summary>
    /// Renders one condition as SQL text and adds any bound values to parameters. With no database
    /// it returns "0&lt;&gt;0", a condition no row satisfies.
    /// </summary>
    [NotNull]
    private string SQLWhereCondition2([NotNull] WhereCondition where, [NotNull] IDataParameterCollection parameters, [CanBeNull] string tableAlias, HashSet<string> usedTableAliases)
    {
      if (this.Database == null)
        return "0<>0";
      switch (where.Type)
      {
        // Exists subqueries get a fresh alias for the subquery table. The outer table and its
        // alias are passed to SQLSubSelect, together with Value read as an int array (null if it
        // is not one).
        case WhereCondition.CompareTypeEnum.ExistsSubquery:
          string unusedTableAlias1 = Table.GetUnusedTableAlias(where.SubqueryTable, usedTableAliases);
          return string.Format("exists ({0})", (object) SQLSubSelect(where.SubqueryTable, unusedTableAlias1, where.SubqueryColumns, this, tableAlias, where.Value as int[], where.SubqueryWhere, parameters, usedTableAliases));
        case WhereCondition.CompareTypeEnum.NotExistsSubquery:
          string unusedTableAlias2 = Table.GetUnusedTableAlias(where.SubqueryTable, usedTableAliases);
          return string.Format("not exists ({0})", (object) SQLSubSelect(where.SubqueryTable, unusedTableAlias2, where.SubqueryColumns, this, tableAlias, where.Value as int[], where.SubqueryWhere, parameters, usedTableAliases));
        default:
          Column column1 = this.Layout.Columns[where.Column.Index];
          DriverEnum driver = this.Driver;
          bool addNull;
          // The returned flag makes empty strings be replaced or dropped below. The out addNull is
          // used as the nullForEmptyString input for lists and to add null branches for NotLike
          // and the empty-value case.
          bool oracleString = column1.IsEmptyIsNullString(driver, out addNull);
          // Case folding applies only on case-sensitive drivers, only to string columns and never
          // to subquery membership tests.
          bool textUpper = driver.IsCaseSensitive() && column1.DataType == Column.DataTypeEnum.String && where.Type != WhereCondition.CompareTypeEnum.InSubquery && where.Type != WhereCondition.CompareTypeEnum.NotInSubquery;
          // needUpper means upper() is applied to the column, for columns of unknown case. flag
          // means the value is uppercased, both then and for columns stored in upper case. For
          // example, an Upper column gets only its value uppercased.
          bool needUpper = textUpper && column1.StringCase == StringCaseEnum.Unknown;
          bool flag = needUpper || textUpper && column1.StringCase == StringCaseEnum.Upper;
          string column2 = this.SQLColumnFunction(where.Column, tableAlias, false);
          // upper() is not added when the column expression already carries the Upper modify
          // function, so the column is not wrapped twice.
          string text = Table.UpperFunc(column2, needUpper && where.Column.ModifyFunction != ModifiedColumn.ModifyFunctionEnum.Upper);
          object obj = where.Value;
          switch (where.Type)
          {
            case WhereCondition.CompareTypeEnum.Like:
              // The '~' escape character matches SQLLikePhrase, which prefixes ~, % and _ with '~'
              // in the pattern text.
              string phrase1 = this.ToSQL(Table.UpperText(obj.ToString(), flag), driver, column1, parameters);
              return string.Format("{0} like {1} escape '{2}'", (object) text, (object) phrase1, (object) "~");
            case WhereCondition.CompareTypeEnum.NotLike:
              string phrase2 = this.ToSQL(Table.UpperText(obj.ToString(), flag), driver, column1, parameters);
              string str = string.Format("{0} not like {1} escape '{2}'", (object) text, (object) phrase2, (object) "~");
              // A plain "not like" is never true for a null column, so when empty is stored as
              // null those rows are added back with "is null or".
              if (!addNull)
                return str;
              return string.Format("({0} is null or {1})", (object) text, (object) str);
            // Null tests use the column without upper(), since case plays no part in them.
            case WhereCondition.CompareTypeEnum.Null:
              return string.Format("{0} is null", (object) column2);
            case WhereCondition.CompareTypeEnum.NotNull:
              return string.Format("{0} is not null", (object) column2);
            case WhereCondition.CompareTypeEnum.InList:
              bool addNull1;
              // The empty-string handling flag from IsEmptyIsNullString is passed as
              // nullForEmptyString, and addNull1 reports whether an empty string was dropped from
              // the list.
              string columnValueList1 = this.GetColumnValueList(column1, obj, flag, oracleString, addNull, parameters, out addNull1);
              // With no list text, the result is "col != col", which no row satisfies, so an empty
              // IN matches nothing.
              string str1 = columnValueList1.Length > 0 ? string.Format(" in {0}", (object) columnValueList1) : string.Format(" != {0}", (object) text);
              StringBuilder stringBuilder1 = new StringBuilder(128);
              stringBuilder1.Append(text);
              // With a dropped empty string, the result is "(col is null or col in (...))".
              if (addNull1)
                stringBuilder1.AppendFormat(" is null or {0} ", (object) text);
              stringBuilder1.Append(str1);
              if (addNull1)
              {
                stringBuilder1.Insert(0, "(");
                stringBuilder1.Append(")");
              }
              return stringBuilder1.ToString();
            case WhereCondition.CompareTypeEnum.NotInList:
              bool addNull2;
              string columnValueList2 = this.GetColumnValueList(column1, obj, flag, oracleString, addNull, parameters, out addNull2);
              // With no list text, "col = col" is produced, which holds for every non-null row, so
              // an empty NOT IN excludes nothing but nulls.
              string str2 = columnValueList2.Length > 0 ? string.Format(" not in {0}", (object) columnValueList2) : string.Format(" = {0}", (object) text);
              StringBuilder stringBuilder2 = new StringBuilder(128);
              stringBuilder2.Append(text);
              // With a dropped empty string, the result is "(col is not null and col not in
              // (...))", so null rows, which stand for the empty string here, stay excluded.
              if (addNull2)
                stringBuilder2.AppendFormat(" is not null and {0} ", (object) text);
              stringBuilder2.Append(str2);
              if (addNull2)
              {
                stringBuilder2.Insert(0, "(");
                stringBuilder2.Append(")");
              }
              return stringBuilder2.ToString();
            case WhereCondition.CompareTypeEnum.InSubquery:
              // Value holds the index of the subquery column to select. The subquery's WHERE is
              // rendered without an alias but shares parameters and usedTableAliases.
              string str3 = where.SubqueryTable.SQLSelectStatement(new int[1]
              {
                (int) obj
              }, (string) null) + where.SubqueryTable.SQLWhereClause(where.SubqueryWhere, parameters, (string) null, usedTableAliases, new int?());
              return string.Format("{0} in ({1})", (object) text, (object) str3);
            case WhereCondition.CompareTypeEnum.NotInSubquery:
              string str4 = where.SubqueryTable.SQLSelectStatement(new int[1]
              {
                (int) obj
              }, (string) null) + where.SubqueryTable.SQLWhereClause(where.SubqueryWhere, parameters, (string) null, usedTableAliases, new int?());
              return string.Format("{0} not in ({1})", (object) text, (object) str4);
            default:
              // The unsigned subtraction is a range test accepting only the two compare types with
              // underlying values 2 and 3. For them, an empty string on an empty-is-null column
              // becomes null, so it is compared with SQL null.
              if ((uint) (where.Type - 2) <= 1U && obj != null && addNull)
              {
                string text1;
                if (Table.TryGetWhereValueAsString(where.Value, out text1) && text1.Length == 0)
                  obj = (object) null;
              }
              object convert = obj;
              string result;
              // Strings bound for uppercasing or empty-is-null handling are adjusted: an empty one
              // becomes a single space, and with flag the string form is uppercased.
              if (convert != null && (flag | oracleString) && Table.TryGetWhereValueAsString(convert, out result))
              {
                if (oracleString && result.Length == 0)
                  convert = (object) " ";
                if (flag)
                  convert = (object) Table.UpperText(convert.ToString(), true);
              }
              // SQLColumnValue either binds a parameter or returns literal text; the literal
              // "null" is checked below to switch to IS NULL tests.
              string columnValue = this.SQLColumnValue(column1, convert, parameters, true, tableAlias);
              switch (where.Type)
              {
                case WhereCondition.CompareTypeEnum.Equal:
                  if (columnValue == "null")
                    return string.Format("{0} is null", (object) column2);
                  // DB2 blob columns are matched with like instead of "=".
                  if (column1.DataType == Column.DataTypeEnum.Blob && driver == DriverEnum.DB2)
                    return string.Format("{0} like {1}", (object) text, (object) columnValue);
                  return string.Format("{0}={1}", (object) text, (object) columnValue);
                case WhereCondition.CompareTypeEnum.NotEqual:
                  if (columnValue == "null")
                    return string.Format("{0} is not null", (object) column2);
                  string format = "{0}";
                  // "<>" never holds for a null column, so nullable columns get "(col<>v or col is
                  // null)". This is skipped when the value text is the column expression itself.
                  if (columnValue != text && column1.AllowsNull(driver))
                    format = string.Format("({0} or {1} is null)", (object) "{0}", (object) text);
                  return string.Format(format, (object) string.Format("{0}<>{1}", (object) text, (object) columnValue));
                case WhereCondition.CompareTypeEnum.GreaterThan:
                  return string.Format("{0}>{1}", (object) text, (object) columnValue);
                case WhereCondition.CompareTypeEnum.GreaterThanOrEqual:
                  return string.Format("{0}>={1}", (object) text, (object) columnValue);
                case WhereCondition.CompareTypeEnum.LessThan:
                  return string.Format("{0}<{1}", (object) text, (object) columnValue);
                case WhereCondition.CompareTypeEnum.LessThanOrEqual:
                  return string.Format("{0}<={1}", (object) text, (object) columnValue);
                default:
                  return string.Empty;
              }
          }
      }
    }

    /// <summary>
    /// Renders one condition and counts the parameters it added. On DB2, any new parameter makes
    /// the finally block throw, which replaces the returned text or any exception already in
    /// flight. A null condition yields an empty string.
    /// </summary>
    private string SQLWhereCondition([CanBeNull] WhereCondition where, [NotNull] IDataParameterCollection parameters, [CanBeNull] string tableAlias, HashSet<string> usedTableAliases)
    {
      if (where == null)
        return string.Empty;
      int count = parameters.Count;
      try
      {
        return this.SQLWhereCondition2(where, parameters, tableAlias, usedTableAliases);
      }
      finally
      {
        if (this.Driver == DriverEnum.DB2 && parameters.Count > count)
          Table.ThrowSQLWhereConditionException();
      }
    }

    /// <summary>
    /// Recursively renders a condition tree. Left and Right may each be a single condition or a
    /// nested group, and a nested group is parenthesised only when it renders to non-empty text.
    /// Right may also be a collection whose items are joined with the same separator. For example,
    /// And over a=1 and {b=2, (c=3 OR d=4)} gives "a=1 AND b=2 AND (c=3 OR d=4)". An operation
    /// other than And or Or returns the left side alone.
    /// </summary>
    private string SQLWherePhrase(WhereConditions where, [NotNull] IDataParameterCollection parameters, [CanBeNull] string tableAlias, HashSet<string> usedTableAliases)
    {
      string str1 = string.Empty;
      if (where != null)
      {
        string str2 = string.Empty;
        switch (where.Operation)
        {
          case WhereConditions.ConditionOperationEnum.And:
            str2 = " AND ";
            break;
          case WhereConditions.ConditionOperationEnum.Or:
            str2 = " OR ";
            break;
        }
        string str3 = string.Empty;
        if (where.Left != null)
        {
          if (where.Left is WhereCondition)
            str3 = this.SQLWhereCondition((WhereCondition) where.Left, parameters, tableAlias, usedTableAliases);
          else if (where.Left is WhereConditions)
          {
            string str4 = this.SQLWherePhrase((WhereConditions) where.Left, parameters, tableAlias, usedTableAliases);
            if (str4.Length > 0)
              str3 = "(" + str4 + ")";
          }
        }
        string str5 = string.Empty;
        if (where.Right != null)
        {
          if (where.Right is WhereCondition)
            str5 = this.SQLWhereCondition((WhereCondition) where.Right, parameters, tableAlias, usedTableAliases);
          else if (where.Right is WhereConditions)
          {
            string str6 = this.SQLWherePhrase((WhereConditions) where.Right, parameters, tableAlias, usedTableAliases);
            if (str6.Length > 0)
              str5 = "(" + str6 + ")";
          }
          else if (where.Right is ICollection<object>)
          {
            int num = 0;
            int count = ((ICollection<object>) where.Right).Count;
            StringBuilder stringBuilder = new StringBuilder(128);
            foreach (object obj in (ICollection<object>) where.Right)
            {
              if (obj is WhereCondition where1)
                stringBuilder.Append(this.SQLWhereCondition(where1, parameters, tableAlias, usedTableAliases));
              else if (obj is WhereConditions where2)
              {
                string str4 = this.SQLWherePhrase(where2, parameters, tableAlias, usedTableAliases);
                if (str4.Length > 0)
                  stringBuilder.Append("(" + str4 + ")");
              }
              if (num < count - 1)
                stringBuilder.Append(str2);
              ++num;
            }
            str5 = stringBuilder.ToString();
          }
        }
        str1 = str2.Length <= 0 ? str3 : str3 + str2 + str5;
      }
      return str1;
    }

    /// <summary>
    /// Joins the primary-key column list into one string expression with a '|' between values, so
    /// composite keys can be compared as one value. For example, "a,b" becomes "a||'|'||b", or
    /// "a+'|'+b" on SQL Server.
    /// </summary>
    private string SQLConcatenatedPrimaryKey(string tableAlias)
    {
      string str = "||";
      if (this.Driver == DriverEnum.SQLServer)
        str = "+";
      return this.SQLPrimaryIndexColumnList(tableAlias).Replace(",", string.Format("{0}'|'{0}", (object) str));
    }

    /// <summary>
    /// Returns the text to append after a statement, beginning with " where", or an empty string
    /// when there is neither a condition nor a row limit. atMost limits rows on drivers whose
    /// UPDATE and DELETE lack a limit clause.
    /// </summary>
    internal string SQLWhereClause(WhereConditions where, [NotNull] IDataParameterCollection parameters, string tableAlias, HashSet<string> usedTableAliases, int? atMost = null)
    {
      string str = string.Empty;
      if (atMost.HasValue)
      {
        switch (this.Driver)
        {
          // SQL Server needs nothing here, since the limit is applied as top(n) in
          // SQLUpdateStatement.
          case DriverEnum.SQLServer:
            break;
          case DriverEnum.SQLite:
          case DriverEnum.PostgreSQL:
            // SQLite and PostgreSQL select the concatenated keys of the first atMost matching rows
            // with limit and keep only rows whose key is among them. The inner call passes no
            // atMost, so it does not recurse again.
            string stringQuery = string.Format("select {0} from {1} {2} limit {3}", (object) this.SQLConcatenatedPrimaryKey((string) null), (object) this.TableAsAlias(tableAlias), (object) this.SQLWhereClause(where, parameters, (string) null, usedTableAliases), (object) atMost.Value);
            return string.Format(" where ({0}) in ({1})", (object) this.SQLConcatenatedPrimaryKey(tableAlias), (object) stringQuery);
          case DriverEnum.Oracle:
            // Oracle limits rows with rownum, which is ANDed after the parenthesised conditions,
            // for example " where (x=1) and rownum <= 10".
            str = string.Format("rownum <= {0}", (object) atMost.Value);
            break;
          default:
            throw new Exception(string.Format("Update at most not implemented for {0}", (object) this.Driver));
        }
      }
      string whereConditions = this.SQLWherePhrase(where, parameters, tableAlias, usedTableAliases);
      if (whereConditions.Length != 0 || str.Length != 0)
      {
        if (str.Length == 0)
          whereConditions = string.Format(" where {0}", (object) whereConditions);
        else if (whereConditions.Length == 0)
          whereConditions = string.Format(" where {0}", (object) str);
        else
          whereConditions = string.Format(" where ({0}) and {1}", (object) whereConditions, (object) str);
      }
      return whereConditions;
    }

    /// <summary>
    /// '~' is escaped first, so the tildes added for % and _ are not doubled. For example, "5%_~"
    /// becomes "5~%~_~~".
    /// </summary>
    public static string SQLLikePhrase([NotNull] string phrase)
    {
      return phrase.Replace("~", "~~").Replace("%", "~%").Replace("_", "~_");
    }

    /// <summary>
    /// Returns " order by c1 desc,c2", or an empty string for a null or empty array. Whether each
    /// column appears in columnsInSelect is passed to SQLColumnName to choose how the column is
    /// named.
    /// </summary>
    private string SQLOrderByClause(OrderBy[] orderBy, int[] columnsInSelect)
    {
      StringBuilder stringBuilder = new StringBuilder(128);
      if (orderBy != null)
      {
        int length = orderBy.Length;
        if (length > 0)
        {
          stringBuilder.Append(" order by ");
          for (int index = 0; index < length; ++index)
          {
            int column = orderBy[index].Column;
            stringBuilder.AppendFormat("{0}", (object) this.SQLColumnName(column, (string) null, columnsInSelect != null && columnsInSelect.Contains<int>(column)));
            if (orderBy[index].Descending)
              stringBuilder.Append(" desc");
            if (index < length - 1)
              stringBuilder.Append(",");
          }
        }
      }
      return stringBuilder.ToString();
    }

    [NotNull]
    private string SQLCreateSequence([NotNull] Column column)
    {
      // Caps the sequence at long.MaxValue for Long columns and int.MaxValue otherwise, so the
      // generated values fit the column; 20 values are cached.
      return string.Format("create sequence {0} minvalue 1 maxvalue {1} start with 1 increment by 1 cache 20", (object) this.SQLSequenceName(column), (object) (column.DataType == Column.DataTypeEnum.Long ? long.MaxValue : (long) int.MaxValue));
    }

    [NotNull]
    private string SQLSequenceName([NotNull] Column col)
    {
      // Builds "sq_<table>_<column>", for example "sq_orders_id", and cuts it to 30 characters
      // before the owner prefix and ObjectName are applied.
      string str = "sq_" + this.GetName(NameStyleEnum.Database) + "_" + col.GetName(NameStyleEnum.Database);
      if (str.Length > 30)
        str = str.Substring(0, 30);
      return this.ConditionalOwner + this.ObjectName(str);
    }

    [NotNull]
    private string SQLSelectIdentity()
    {
      // Returns the per-driver query that reads the identity generated by the last insert. On
      // Oracle this reads CURRVAL of the identity column's sequence, or returns an empty string
      // when no column is found. Drivers not listed also return an empty string.
      string str = string.Empty;
      switch (this.Driver)
      {
        case DriverEnum.SQLServer:
          str = "SELECT @@IDENTITY";
          break;
        case DriverEnum.SQLite:
          str = "SELECT last_insert_rowid()";
          break;
        case DriverEnum.Oracle:
          Column column = this.Layout.Columns[this.Layout.IdentityCol];
          if (column == null)
            return string.Empty;
          str = string.Format("SELECT {0}.CURRVAL FROM DUAL", (object) this.SQLSequenceName(column));
          break;
        case DriverEnum.PostgreSQL:
          str = "SELECT lastval()";
          break;
        case DriverEnum.DB2:
          str = "SELECT IDENTITY_VAL_LOCAL() FROM SYSIBM.SYSDUMMY1";
          break;
      }
      return str;
    }

    [NotNull]
    private string SQLCreateSequenceTrigger([NotNull] Column column)
    {
      // The trigger fills the column from the sequence's nextval only when the insert leaves it
      // null, so explicit values are kept.
      return string.Format("create or replace trigger {0}\nbefore insert on {1}\nfor each row\nbegin\n\tif (:new.{2} is null) then\n\t\t:new.{2} := {3}.nextval;\n\tend if;\nend;\n", (object) this.SQLSequenceTriggerName(column), (object) this.ObjectName(this.GetName(NameStyleEnum.Database)), (object) column.GetName(NameStyleEnum.Database), (object) this.SQLSequenceName(column));
    }

    private string SQLSequenceTriggerName([NotNull] Column column)
    {
      // The trigger reuses the sequence name.
      return this.SQLSequenceName(column);
    }

    /// <summary>
    /// Accumulates the characters in base 254, taking one off each character code and two off a
    /// space. For example, "AB" gives 64*254+65 = 16321, and "A " gives 64*254+30 = 16286. Null or
    /// empty input gives 0.
    /// </summary>
    private static int StringToBinNumber([CanBeNull] string str)
    {
      int num = 0;
      if (!string.IsNullOrEmpty(str))
      {
        for (int index = 0; index < str.Length; ++index)
        {
          int num1 = 1;
          if (str[index] == ' ')
            ++num1;
          num *= 254;
          num += (int) str[index] - num1;
        }
      }
      return num;
    }

    /// <summary>
    /// Returns null when logging is off or the table has no database, so callers must handle a null
    /// LogInfo.
    /// </summary>
    internal LogInfo LogBegin(string command)
    {
      Database database = this.Database;
      if (!ServerCommunicate.IsLogging || database == null)
        return (LogInfo) null;
      return ServerCommunicate.LogBegin(command, database.GetName(NameStyleEnum.Database));
    }

    [CanBeNull]
    protected string TruncateIfNeeded([CanBeNull] string text, int column)
    {
      if (text != null)
      {
        int maxLength = this.Layout.Columns[column].MaxLength;
        // Strings are shortened only when they exceed the column's MaxLength; a MaxLength of -1
        // (unlimited) leaves the text whole. Null is passed through unchanged.
        if (maxLength != -1 && text.Length > maxLength)
          return StringFormattingUtilities.TruncateStringForDatabase(text, maxLength);
      }
      return text;
    }

    private string FormatException([NotNull] Exception exception)
    {
      // Appends the table's database name, as in "message [orders]", so errors show which table
      // failed.
      return exception.Message + string.Format(" [{0}]", (object) this.GetName(NameStyleEnum.Database));
    }

    /// <summary>
    /// Builds one selection item per row in row order, using NewSelectionItem and FillItemFromRow.
    /// </summary>
    private List<I> GetSelectionItemsFromRows<I>(DataRowCollection rows) where I : class, ITableSelectionItem
    {
      List<I> objList = new List<I>();
      foreach (DataRow row in rows)
      {
        I selectionItem = this.NewSelectionItem() as I;
        this.FillItemFromRow((ITableSelectionItem) selectionItem, row);
        objList.Add(selectionItem);
      }
      return objList;
    }

    /// <summary>
    /// Returns null, not an empty list, when GetDataRows fails, so callers can tell failure from no
    /// rows.
    /// </summary>
    private List<I> GetSelectionItems<I>(WhereConditions where, OrderBy[] orderBy) where I : class, ITableSelectionItem
    {
      DataRowCollection rows;
      if (!this.GetDataRows(this.GetSelectionItemColumns(), where, orderBy, out rows))
        return (List<I>) null;
      return this.GetSelectionItemsFromRows<I>(rows);
    }

    private List<D> GetDataItems<D>(WhereConditions where, OrderBy[] orderBy) where D : class, ITableData
    {
      DataRowCollection rows;
      // Like GetSelectionItems, this returns null on failure and otherwise one data object per row
      // in row order.
      if (!this.GetDataRows(this.GetDataColumns(), where, orderBy, out rows))
        return (List<D>) null;
      List<D> objList = new List<D>();
      foreach (DataRow row in rows)
      {
        D data = this.NewData() as D;
        this.FillDataFromRow((ITableData) data, row);
        objList.Add(data);
      }
      return objList;
    }

    /// <summary>
    /// The base versions of this and the following key, item, data, column and fill hooks throw. A
    /// derived table must override every hook its calls reach: Get, for instance, uses
    /// GetWhereConditions, GetDataColumns, NewData and FillDataFromRow.
    /// </summary>
    protected virtual WhereConditions GetWhereConditions(ITableFilter filter)
    {
      throw new NotImplementedException();
    }

    protected virtual ITableKey NewKey()
    {
      throw new NotImplementedException();
    }

    protected virtual ITableSelectionItem NewSelectionItem()
    {
      throw new NotImplementedException();
    }

    protected virtual ITableData NewData()
    {
      throw new NotImplementedException();
    }

    protected virtual int[] GetKeyColumns()
    {
      throw new NotImplementedException();
    }

    protected virtual int[] GetSelectionItemColumns()
    {
      throw new NotImplementedException();
    }

    protected virtual int[] GetDataColumns()
    {
      throw new NotImplementedException();
    }

    protected virtual void FillKeyFromRow(ITableKey key, DataRow row)
    {
      throw new NotImplementedException();
    }

    protected virtual void FillItemFromRow(ITableSelectionItem item, DataRow row)
    {
      throw new NotImplementedException();
    }

    protected virtual void FillDataFromRow(ITableData data, DataRow row)
    {
      throw new NotImplementedException();
    }

    protected virtual ColumnValue[] GetColumnValues(ITableData data)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Null means the key and item lists come back with no ORDER BY.
    /// </summary>
    protected virtual OrderBy[] GetSelectionOrderBy()
    {
      return (OrderBy[]) null;
    }

    /// <summary>
    /// Pre hooks default to allowing the operation, and returning false stops it before the
    /// database is touched. The passThroughData set here is handed to the matching Post hook.
    /// </summary>
    protected virtual bool PreAdd(ITableData data, out object passThroughData)
    {
      passThroughData = (object) null;
      return true;
    }

    protected virtual bool PostAdd(ITableData data, object passThroughData)
    {
      return true;
    }

    protected virtual bool PreUpdate(ITableKey key, ITableData data, out object passThroughData)
    {
      passThroughData = (object) null;
      return true;
    }

    protected virtual bool PostUpdate(ITableKey key, ITableData data, object passThroughData)
    {
      return true;
    }

    protected virtual bool PreDelete(ITableFilter filter, out object passThroughData)
    {
      passThroughData = (object) null;
      return true;
    }

    protected virtual bool PostDelete(ITableFilter filter, object passThroughData)
    {
      return true;
    }

    protected int Count(ITableFilter filter, int? atMost)
    {
      WhereConditions whereConditions = this.GetWhereConditions(filter);
      int? nullable = atMost;
      // A missing limit is passed on to the lower-level Count as -1.
      int num = nullable.HasValue ? nullable.GetValueOrDefault() : -1;
      return this.Count(whereConditions, num);
    }

    /// <summary>
    /// Reads only the first matching row. It returns false with data null when the read fails or
    /// finds nothing.
    /// </summary>
    protected bool Get<D>(ITableKey key, out D data) where D : class, ITableData
    {
      DataRowCollection rows;
      if (!this.GetDataRows(this.GetDataColumns(), this.GetWhereConditions(key.ToFilter()), (OrderBy[]) null, out rows) || rows == null || rows.Count == 0)
      {
        data = default (D);
        return false;
      }
      data = this.NewData() as D;
      this.FillDataFromRow((ITableData) data, rows[0]);
      return true;
    }

    protected List<K> GetKeys<K>(ITableFilter filter) where K : class, ITableKey
    {
      DataRowCollection rows;
      // Keys are read in GetSelectionOrderBy order; null is returned when the read fails.
      if (!this.GetDataRows(this.GetKeyColumns(), this.GetWhereConditions(filter), this.GetSelectionOrderBy(), out rows))
        return (List<K>) null;
      List<K> objList = new List<K>();
      foreach (DataRow row in rows)
      {
        K key = this.NewKey() as K;
        this.FillKeyFromRow((ITableKey) key, row);
        objList.Add(key);
      }
      return objList;
    }

    protected List<I> GetSelectionItems<I>(ITableFilter filter) where I : class, ITableSelectionItem
    {
      return this.GetSelectionItems<I>(this.GetWhereConditions(filter), this.GetSelectionOrderBy());
    }

    protected List<D> GetDataItems<D>(ITableFilter filter) where D : class, ITableData
    {
      return this.GetDataItems<D>(this.GetWhereConditions(filter), this.GetSelectionOrderBy());
    }

    /// <summary>
    /// PostAdd runs only after PreAdd and Insert both succeed, and its result becomes the result of
    /// Add.
    /// </summary>
    protected bool Add(ITableData data)
    {
      object passThroughData;
      if (!this.PreAdd(data, out passThroughData) || !this.Insert(this.GetColumnValues(data)))
        return false;
      return this.PostAdd(data, passThroughData);
    }

    protected bool Update(ITableKey key, ITableData data)
    {
      object passThroughData;
      // The true argument refreshes the last-updated column. An update that changes no rows counts
      // as failure, so PostUpdate is not run.
      if (!this.PreUpdate(key, data, out passThroughData) || this.Update(this.GetColumnValues(data), this.GetWhereConditions(key.ToFilter()), true) <= 0)
        return false;
      return this.PostUpdate(key, data, passThroughData);
    }

    protected bool AddOrUpdate(bool? exists, ITableKey key, ITableData data)
    {
      // When the caller does not know whether the row exists, a count limited to 1 decides: 1
      // means update, and anything else means add.
      if (!exists.HasValue)
        exists = new bool?(this.Count(key.ToFilter(), new int?(1)) == 1);
      if (!exists.Value)
        return this.Add(data);
      return this.Update(key, data);
    }

    protected bool Delete(ITableFilter filter)
    {
      // A null filter returns false instead of reaching the lower-level Delete.
      if (filter == null)
        return false;
      object passThroughData;
      // Only a negative row count fails here, so deleting zero rows still counts as success and
      // runs PostDelete.
      if (!this.PreDelete(filter, out passThroughData) || this.Delete(this.GetWhereConditions(filter)) < 0)
        return false;
      return this.PostDelete(filter, passThroughData);
    }

    /// <summary>
    /// Runs the count synchronously and then hands the result to the callback. With no callback
    /// nothing is counted.
    /// </summary>
    protected void CountAsync(ITableFilter filter, int? atMost, Action<int> onComplete)
    {
      if (onComplete == null)
        return;
      SysAction.RunAction<int>(onComplete, this.Count(filter, atMost));
    }

    protected void GetAsync<D>(ITableKey key, Action<bool, D> onComplete) where D : class, ITableData
    {
      if (onComplete == null)
        return;
      D data;
      SysAction.RunAction<bool, D>(onComplete, this.Get<D>(key, out data), data);
    }

    protected void GetSelectionItemsAsync<I>(ITableFilter filter, Action<List<I>> onComplete) where I : class, ITableSelectionItem
    {
      if (onComplete == null)
        return;
      SysAction.RunAction<List<I>>(onComplete, this.GetSelectionItems<I>(filter));
    }

    /// <summary>
    /// Unlike the reads above, the add runs even when onComplete is null, because the callback is
    /// not checked first.
    /// </summary>
    protected void AddAsync(ITableData data, Action<bool> onComplete)
    {
      bool flag = this.Add(data);
      SysAction.RunAction<bool>(onComplete, flag);
    }

    /// <summary>
    /// As in AddAsync, the update always runs before its result is handed to the callback.
    /// </summary>
    protected void UpdateAsync(ITableKey key, ITableData data, Action<bool> onComplete)
    {
      bool flag = this.Update(key, data);
      SysAction.RunAction<bool>(onComplete, flag);
    }
  }
}
