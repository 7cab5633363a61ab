/*
 * Holds one price list row for indexing and builds it from a SQLite reader by column name,
 * supplying defaults where the item ID or contents flag column is absent.
 */
namespace Mobile.Lucene.Index {
    using System;
    using Mono.Data.Sqlite;

    public class PriceListEntry
    {
        public string ItemId { get; set; }
        public string CatSel { get; set; }
        public string Desc { get; set; }
        public string CatDesc { get; set; }
        private string _transCatSel;
        public string TransCatSel
        {
            // Returns CatSel whenever no translated value is set or null was assigned.
            get { return _transCatSel ?? CatSel; }
            set { _transCatSel = value; }
        }
        public int SrchFct { get; set; }

        public bool IsContents { get; set; }

        private const string ItemIdKey = "ItemID";
        private const string CatSelKey = "CatSel";
        private const string ItemDescKey = "ItemDesc";
        private const string CatDescKey = "CatDesc";
        private const string TransCatSelKey = "TransCatSel";
        private const string SearchFactorKey = "SrchFct";
        private const string IsContentsKey = "IsContents";

        public PriceListEntry()
        {
            // New entries count as contents unless told otherwise.
            IsContents = true;
        }

        public static PriceListEntry FromReader(SqliteDataReader reader)
        {
            PriceListEntry i = new PriceListEntry();
            i.CatSel = reader[CatSelKey].ToString();
            i.Desc = reader[ItemDescKey].ToString();
            i.CatDesc = reader[CatDescKey].ToString();
            // A database null becomes an empty string through ToString rather than null, so the
            // CatSel fallback does not apply to rows read here.
            i.TransCatSel = reader[TransCatSelKey].ToString();
            // Convert.ToInt32 throws when the column is null.
            i.SrchFct = Convert.ToInt32(reader[SearchFactorKey]);
            try
            {
                i.ItemId = reader[ItemIdKey].ToString();
            }
            catch (IndexOutOfRangeException)
            {
                i.ItemId = "";
            }

            try
            {
                i.IsContents = Convert.ToBoolean(reader[IsContentsKey]);
            }
            catch (IndexOutOfRangeException)
            {
                // Older databases may not have this column; default to false
                i.IsContents = false;
            }

            return i;
        }
    }
}
