/*
 * Maps one row of a SQLite item query onto a PLItem, reading columns by name through the constant
 * keys. Text columns go through ToString and the use count through Convert.ToInt32. The search
 * factor and contents flag are optional and fall back to 0 and false when the reader has no such
 * column.
 */
using System;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Shared.ItemSearch
{
    public class PLItem
    {
        /// <summary>
        /// These are column names in the query result. Reads go by name, so the column order in the
        /// query does not matter.
        /// </summary>
        private const string CatSelKey = "CatSel";
        private const string ItemDescKey = "ItemDesc";
        private const string TransCatSelKey = "TransCatSel";
        private const string IsContentsKey = "IsContents";
        private const string MatchColTermKey = "matchColTerm";
        private const string SearchFactorKey = "SrchFct";
        private const string UsesKey = "uses";

        public string TransCatSel { get; set; }
        public string ItemDescription { get; set; }
        public bool IsContents { get; set; }
        public string MatchColumnTerm { get; set; }
        public int NumberOfUses { get; set; }
        public int SearchFactor { get; set; }
        public float Score { get; set; }
        public string ItemId { get; set; }

        /// <summary>
        /// FromReader does not read Score or ItemId, so both stay at their defaults.
        /// </summary>
        public static PLItem FromReader (SqliteDataReader reader)
        {
            var plItem = new PLItem();

            plItem.TransCatSel = reader[TransCatSelKey].ToString();
            plItem.ItemDescription = reader[ItemDescKey].ToString();
            plItem.MatchColumnTerm = reader[MatchColTermKey].ToString();
            plItem.NumberOfUses = Convert.ToInt32(reader[UsesKey]);

            try
            {
                plItem.SearchFactor = Convert.ToInt32(reader[SearchFactorKey]);
            }
            catch (IndexOutOfRangeException)
            {
                plItem.SearchFactor = 0;
            }

            // Not every database will have this
            try
            {
                plItem.IsContents = (bool) reader[IsContentsKey];
            }
            catch (IndexOutOfRangeException)
            {
                plItem.IsContents = false;
            }

            return plItem;
        }
    }
}
