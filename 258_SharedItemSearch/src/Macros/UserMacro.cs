/*
 * Builds a macro from all rows of a SQLite reader: each row adds one item, read from that same
 * current row, and also supplies the macro's code and description.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;

namespace Shared.ItemSearch.Macros
{
    public class UserMacro
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public List<UserMacroItem> MacroItems { get; set; }

        public UserMacro()
        {
            MacroItems = new List<UserMacroItem>();
        }

        public UserMacro(SqliteDataReader reader)
        {
            MacroItems = new List<UserMacroItem>();

            while (reader.Read())
            {
                // Reassigned on every row, so the last row's description and code are kept; with
                // no rows, both stay null and the item list stays empty.
                Description = (String)reader["description"];
                Code = (String)reader["macro_code"];

                UserMacroItem userMacroItem = new UserMacroItem(reader);
                MacroItems.Add(userMacroItem);
            }
        }
    }
}
