/*
 * Item record read from a SQLite row. FromReader copies the text columns and the use count, and
 * falls back to defaults when the search factor or contents flag column cannot be found.
 */
using Mono.Data.Sqlite;
using System;

namespace Shared.ItemSearch
{
    public class PLItem
    {
        public PLItem() { }

        public static PLItem FromReader(SqliteDataReader reader)
        {
            PLItem item = new PLItem();
            item.TransCatSel = reader[TransCatSelKey].ToString();
            item.ItemDescription = reader[ItemDescKey].ToString();
            item.MatchColumnTerm = reader[MatchColTermKey].ToString();
            item.NumberOfUses = Convert.ToInt32(reader[UsesKey]);

            try
            {
                // An IndexOutOfRangeException from the column lookup is taken to mean the query
                // did not select this column, so SearchFactor becomes 0.
                item.SearchFactor = Convert.ToInt32(reader[SearchFactorKey]);
            }
            catch (IndexOutOfRangeException )
            {
                item.SearchFactor = 0;
            }

            try
            {
                // Same fallback for the contents flag, which defaults to false; when the column is
                // present, its value must be a boxed bool for the cast.
                item.IsContents = (bool)reader[IsContentsKey];
            }
            catch (IndexOutOfRangeException)
            {
                item.IsContents = false;
            }

            // FromReader leaves Score and ItemId at their defaults, 0 and null.
            return item;
        }

        public string TransCatSel { get; set; }
        public string ItemDescription { get; set; }
        public bool IsContents { get; set; }
        public string MatchColumnTerm { get; set; }
        public int NumberOfUses { get; set; }
        public int SearchFactor { get; set; }
        public float Score { get; set; }
        public string ItemId { get; set; }

        const string CatSelKey = "CatSel";
        const string ItemDescKey = "ItemDesc";
        const string TransCatSelKey = "TransCatSel";
        const string IsContentsKey = "IsContents";
        const string MatchColTermKey = "matchColTerm";
        const string SearchFactorKey = "SrchFct";
        const string UsesKey = "uses";
    }
}
