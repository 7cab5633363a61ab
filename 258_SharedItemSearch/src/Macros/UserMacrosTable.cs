/*
 * Stores user macros in two SQLite tables on the connection inherited from ItemDatabase: macro
 * holds a code and description per macro, and macro_item holds its lines keyed by that code.
 * Writers run their statements inside a transaction, so a batch commits or is discarded as a
 * whole. Readers join or list rows and pass the reader to the UserMacro, UserMacroItem or
 * UserMacroListItem constructors. Because the lock is static, instances opened on different
 * database files still wait on each other.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading.Tasks;

namespace Shared.ItemSearch.Macros
{
	/// <summary>
	/// Reads and writes the macro and macro_item tables. Every method except TableExist takes
	/// macrosTablesLock, which is static and so is shared by all instances.
	/// </summary>
	public class UserMacrosTable : ItemDatabase
	{
		/// <summary>
		/// Table names are spliced into the SQL with string.Format, because SQLite cannot bind
		/// identifiers as parameters. Only values go through parameters.
		/// </summary>
		const string MacroTable = "macro";
		const string MacroItemTable = "macro_item";
		private static readonly object macrosTablesLock = new object();

		/// <summary>
		/// Both arguments go straight to ItemDatabase, which supplies the _connection used by every
		/// method here.
		/// </summary>
		public UserMacrosTable(string databaseFilePath, IConnectionHandler connectionHandler) : 
			base(databaseFilePath, connectionHandler)
		{
		}

		/// <summary>
		/// Convenience overload that pairs the file path with a new StandardConnectionHandler.
		/// </summary>
		public UserMacrosTable(string databaseFilePath) 
			: this(databaseFilePath, new StandardConnectionHandler())
		{
		}

		/// <summary>
		/// Checks only the macro table, not macro_item, and runs without taking macrosTablesLock.
		/// </summary>
		public bool TableExist()
		{
			using (var command = _connection.CreateCommand())
			{
				command.CommandText = string.Format("SELECT name FROM sqlite_master WHERE type='table' and name = '{0}'", MacroTable);
				var value = command.ExecuteScalar();
				// ExecuteScalar returns null when sqlite_master has no matching row, so a missing
				// table gives false rather than an exception.
				return value != null && value.ToString() == MacroTable;
			}
		}

		/// <summary>
		/// Writes only macro_item rows; the macro row with the same code is not created here.
		/// GetMacro's inner join finds these items only once that row exists. An empty list commits
		/// an empty transaction.
		/// </summary>
		public void InsertMacroItems(string macroCode, List<UserMacroItem> macroItems)
		{
			lock (macrosTablesLock)
			{
				using (var transaction = _connection.BeginTransaction())
				{
					foreach (var item in macroItems)
					{
						InsertMacroItemTable(macroCode, item);
					}
					// Commit is reached only if every insert succeeded. An exception skips it, and
					// disposing the uncommitted transaction rolls back the rows already inserted.
					transaction.Commit();
				}
			}
		}

		private void InsertMacroTable(string macroCode, string macroDescription)
		{
			using (var command = _connection.CreateCommand())
			{
				var builder = new StringBuilder();
				builder.Append("INSERT INTO {0} ");
				builder.Append("(macro_code, description) ");
				builder.Append("VALUES (@macro_code,@description)");
				// The text contains only {0}, so string.Format fills in just the table name. The
				// code and description reach SQL through the bound parameters.
				command.CommandText = string.Format(builder.ToString(), MacroTable, macroCode, macroDescription);
				AddParameter(command, DbType.String, "macro_code", macroCode);
				AddParameter(command, DbType.String, "description", macroDescription);
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Builds a code from category and selector, with null treated as empty. PadRight widens
		/// but never truncates: ("AB","12") gives "AB 12", ("ABCD","12") gives "ABCD12", and
		/// (null,null) gives three spaces.
		/// </summary>
		private static string BuildCode(string cat, string sel)
		{
			if (cat == null)
			{
				cat = "";
			}
			if (sel == null)
			{
				sel = "";
			}
			return cat.PadRight(3) + sel;
		}

		/// <summary>
		/// Inserts one row, linking it to its macro by writing macroCode into the code column.
		/// Every column name here must match a parameter below and the name the UserMacroItem
		/// reader constructor looks up.
		/// </summary>
		private void InsertMacroItemTable(string macroCode, UserMacroItem item)
		{
			using (var command = _connection.CreateCommand())
			{
				var builder = new StringBuilder();
				builder.Append("INSERT INTO {0} ");
				builder.Append("(code, ");
				builder.Append("catsel, ");
				builder.Append("category, ");
				builder.Append("selector, ");
				builder.Append("activity, ");
				builder.Append("use_def_act, ");
				builder.Append("calculation, ");
				builder.Append("bold, ");
				builder.Append("excluded, ");
				builder.Append("pwi, ");
				builder.Append("underline, ");
				builder.Append("attached, ");
				builder.Append("internal_note, ");
				builder.Append("is_mil_item, ");
				builder.Append("mil_group_id, ");
				builder.Append("mil_dept_id, ");
				builder.Append("mil_item_id, ");
				builder.Append("is_note, ");
				builder.Append("note_text, ");
				builder.Append("deprec_type, ");
				builder.Append("recov, ");
				builder.Append("cov, ");
				builder.Append("cov_type, ");
				builder.Append("tag_col, ");
				builder.Append("tags_edited, ");
				builder.Append("is_comp, ");
				builder.Append("div, ");
				builder.Append("comp_code, ");
				builder.Append("macro_type, ");
				builder.Append("price_note) ");
				builder.Append("VALUES ");
				builder.Append("(@code, ");
				builder.Append("@catsel,");
				builder.Append("@category,");
				builder.Append("@selector,");
				builder.Append("@activity,");
				builder.Append("@use_def_act,");
				builder.Append("@calculation,");
				builder.Append("@bold,");
				builder.Append("@excluded,");
				builder.Append("@pwi,");
				builder.Append("@underline,");
				builder.Append("@attached,");
				builder.Append("@internal_note,");
				builder.Append("@is_mil_item,");
				builder.Append("@mil_group_id,");
				builder.Append("@mil_dept_id,");
				builder.Append("@mil_item_id,");
				builder.Append("@is_note,");
				builder.Append("@note_text,");
				builder.Append("@deprec_type,");
				builder.Append("@recov,");
				builder.Append("@cov,");
				builder.Append("@cov_type,");
				builder.Append("@tag_col,");
				builder.Append("@tags_edited,");
				builder.Append("@is_comp,");
				builder.Append("@div,");
				builder.Append("@comp_code,");
				builder.Append("@macro_type,");
				builder.Append("@price_note)");

				command.CommandText = string.Format(builder.ToString(), MacroItemTable);

				AddParameter(command, DbType.String, "code", macroCode);
				AddParameter(command, DbType.String, "catsel", item.CatSel);
				AddParameter(command, DbType.String, "category", item.Cat);
				AddParameter(command, DbType.String, "selector", item.Sel);
				AddParameter(command, DbType.String, "activity", item.Act);
				AddParameter(command, DbType.Boolean, "use_def_act", item.UseDefaultAct);
				AddParameter(command, DbType.String, "calculation", item.Calc);				
				AddParameter(command, DbType.Boolean, "bold", item.Bold);
				AddParameter(command, DbType.Boolean, "excluded", item.Excluded);
				AddParameter(command, DbType.Boolean, "pwi", item.PWI);
				AddParameter(command, DbType.Boolean, "underline", item.Underline);
				AddParameter(command, DbType.Boolean, "attached", item.Attached);
				AddParameter(command, DbType.Boolean, "internal_note", item.InternalNote);
				AddParameter(command, DbType.Boolean, "is_mil_item", item.IsMILItem);
				AddParameter(command, DbType.Decimal, "mil_group_id", item.MILGroupID);				
				AddParameter(command, DbType.Decimal, "mil_dept_id", item.MILDeptID);
				AddParameter(command, DbType.Decimal, "mil_item_id", item.MILItemID);

				AddParameter(command, DbType.Boolean, "is_note", item.IsNote);
				AddParameter(command, DbType.String, "note_text", item.NoteText);
				AddParameter(command, DbType.Int32, "deprec_type", item.DeprecType);
				AddParameter(command, DbType.Int32, "recov", item.Recov);
				AddParameter(command, DbType.String, "cov", item.Cov);
				AddParameter(command, DbType.Int32, "cov_type", item.CovType);

				AddParameter(command, DbType.String, "tag_col", item.Tags);
				AddParameter(command, DbType.Boolean, "tags_edited", item.TagsEdited);
				AddParameter(command, DbType.Boolean, "is_comp", item.IsComponent);
				AddParameter(command, DbType.String, "div", item.Div);
				AddParameter(command, DbType.String, "comp_code", item.CompCode);

				AddParameter(command, DbType.Int32, "macro_type", item.MacroType);
				AddParameter(command, DbType.String, "price_note", item.PriceNote);

				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Creates a typed parameter and attaches it to the command. The name is given without the
		/// "@" that the statement text uses.
		/// </summary>
		private static void AddParameter(SqliteCommand command, DbType dbType, string name, object value)
		{
			var sqlParameter = new SqliteParameter();
			sqlParameter.DbType = dbType;
			sqlParameter.ParameterName = name;
			sqlParameter.Value = value;
			command.Parameters.Add(sqlParameter);
		}

		/// <summary>
		/// Sets the description of the macro whose macro_code matches. ExecuteNonQuery's row count
		/// is ignored, so an unknown code silently changes nothing.
		/// </summary>
		public void UpdateMacroDescription(string macroCode, string macroDescription)
		{
			lock (macrosTablesLock)
			{
				using (var transaction = _connection.BeginTransaction())
				{
					using (var command = _connection.CreateCommand())
					{
						// The command is enlisted in the transaction explicitly, so the update
						// commits or rolls back with it.
						command.Transaction = transaction;
						command.CommandText = string.Format("UPDATE {0} SET description = @description " +
															"WHERE macro_code = @macro_code", MacroTable);
						AddParameter(command, DbType.String, "description", macroDescription);
						AddParameter(command, DbType.String, "macro_code", macroCode);
						command.ExecuteNonQuery();
					}
					transaction.Commit();
				}
			}
		}

		/// <summary>
		/// Runs the synchronous drop on a thread-pool thread, so the awaiting caller is not
		/// blocked. The static lock is taken on that worker thread.
		/// </summary>
		public async Task DropMacroTablesAsync()
		{
			await Task.Run(() =>
			{
				DropMacroTables();
			});
		}

		/// <summary>
		/// Drops both tables in one transaction; IF EXISTS makes a repeat call harmless. This
		/// method takes macrosTablesLock.
		/// </summary>
		public void DropMacroTables()
		{
			lock (macrosTablesLock)
			{
				using (var transaction = _connection.BeginTransaction())
				{
					// Because both drops share one transaction, either both tables disappear or,
					// if an error stops the commit, neither does.
					DropTable(transaction, MacroTable);
					DropTable(transaction, MacroItemTable);
						
					transaction.Commit();
				}
			}
		}

		/// <summary>
		/// Reuses one command for the table and any index drops, all inside the caller's
		/// transaction. The shown callers pass no indices.
		/// </summary>
		private void DropTable(SqliteTransaction transaction, string tableName, string[] indices = null)
		{
			using (var command = _connection.CreateCommand())
			{
				command.Transaction = transaction;
				command.CommandText = string.Format("DROP TABLE IF EXISTS {0}", tableName);
				command.ExecuteNonQuery();

				if (indices != null)
				{
					foreach (var index in indices)
					{
						command.CommandText = string.Format("DROP INDEX IF EXISTS {0}", index);
						command.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the code is unknown, when the macro has no items (the inner join
		/// yields no rows), or when UserMacro ends with an empty Code or no items.
		/// </summary>
		public UserMacro GetMacro(string macroCode)
		{
			UserMacro userMacro = null;
			lock (macrosTablesLock)
			{
				using (var command = _connection.CreateCommand())
				{
					var query = new StringBuilder();
					// SELECT * returns the macro columns and the macro_item columns on each joined
					// row. Sorting by catsel sets the order in which the items are read.
					query.Append("SELECT * From {0} INNER JOIN {1} ON {0}.macro_code = {1}.code ");
					query.Append("where {0}.macro_code = @macro_code order by {1}.catsel");
					command.CommandText = string.Format(query.ToString(), MacroTable, MacroItemTable);
					AddParameter(command, DbType.String, "macro_code", macroCode);

					using (var reader = command.ExecuteReader())
					{
						var tempMacro = new UserMacro(reader);
						// Both conditions must hold before the built macro is returned; otherwise
						// userMacro stays null.
						if (!string.IsNullOrEmpty(tempMacro.Code) && tempMacro.MacroItems.Count > 0)
						{
							userMacro = tempMacro;
						}
					}
				}
			}
			return userMacro;
		}

		/// <summary>
		/// Lists every macro as code and description. An empty table yields an empty list, never
		/// null.
		/// </summary>
		public List<UserMacroListItem> GetAllMacros()
		{
			var allMacrosForUser = new List<UserMacroListItem>();
			lock (macrosTablesLock)
			{
				using (var command = _connection.CreateCommand())
				{
					command.CommandText =
						string.Format(@"SELECT * FROM {0} ORDER BY description COLLATE NOCASE", MacroTable);

					using (var reader = command.ExecuteReader())
					{
						while ((reader.Read()))
						{
							var recentItem = new UserMacroListItem(reader);
							allMacrosForUser.Add(recentItem);
						}
					}
				}

			}

			return allMacrosForUser;
		}
	}
}
