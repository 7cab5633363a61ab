/*
 * Carries a macro's code and description from the reader's current row. Unlike UserMacroItem, the
 * direct casts throw on a NULL column instead of yielding null.
 */
using Mono.Data.Sqlite;

namespace Shared.ItemSearch.Macros
{
	public class UserMacroListItem
	{
		public string Code { get; private set; }
		public string Description { get; private set; }

		public UserMacroListItem(SqliteDataReader reader)
		{
			Description = (string)reader["description"];
			Code = (string)reader["macro_code"];
		}
	}
}
