/*
 * Reads reference search data from a SQLite file: parent topics with their topics, the hotspots of
 * a topic, parent headers, and headers with their items. Every public method opens the one shared
 * connection, runs its queries in sequence and closes it again, so all calls share that
 * connection's open or closed state. Descriptions come from a per-culture column picked by
 * CultureDescString. Unless the translator's culture is en-US or en-GB, they then pass through
 * GetTranslatedDescription. The translator is taken from global state on first use, and its
 * culture is set from the region preference.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Shared.RefSearch
{
    public class ItemsData
    {
        /// <summary>
        /// Created once in the constructor and reopened by each query method; it is not held open
        /// between calls.
        /// </summary>
        private SqliteConnection _dbConnection;
        /// <summary>
        /// Filled lazily by the Translator property.
        /// </summary>
        private Translator _translator;

        public ItemsData(string sqliteDbPath)
        {
            // Only builds the connection; no file access happens until a query method calls Open.
            _dbConnection = new SqliteConnection("Data Source=" + sqliteDbPath);
        }

        public bool ParentTopicExists()
        {
            List<string> columnNames = new List<string>();
            if (_dbConnection != null)
            {
                _dbConnection.Open();
                using (var c = _dbConnection.CreateCommand())
                {
                    // Looks the table up in sqlite_master by comparing upper(name), so a table
                    // named ZRSParentTopic or zrsparenttopic also matches.
                    c.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND upper (name) = 'ZRSPARENTTOPIC'";
                    using (var dr = c.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            columnNames.Add(dr.GetString(0));
                        }
                    }
                }
                _dbConnection.Close();
            }

            return columnNames.Capacity > 0;
        }


        public List<RSParentTopic> GetRSParentTopics()
        {
            if (_dbConnection != null)
            {
                List<RSParentTopic> RSParentTopics = new List<RSParentTopic>();

                _dbConnection.Open();

                SqliteCommand c = _dbConnection.CreateCommand();
                // Parent topics come back sorted by ZCODE, so the returned list keeps that order.
                c.CommandText = "SELECT * from ZRSPARENTTOPIC as pt ORDER BY pt.ZCODE ASC";
                c.CommandType = CommandType.Text;
                // All parent rows are read and this reader is disposed before the loop below
                // reuses the same command for the topic queries.
                using (var dr = c.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        RSParentTopic topic = new RSParentTopic();
                        this.LoadRSParentTopic(dr, ref topic);

                        RSParentTopics.Add(topic);
                    }
                }


                foreach (RSParentTopic topic in RSParentTopics)
                {
                    List<RSTopic> Topics = new List<RSTopic>();

                    // Topic order within a parent follows whatever order SQLite returns, since
                    // this query has no ORDER BY.
                    c.CommandText = "SELECT * from ZRSTOPIC as rst where rst.ZPARENTTOPIC = " + topic.Id;

                    using (var dr = c.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            RSTopic rsTopic = new RSTopic();
                            LoadRSTopic(dr, ref rsTopic);
                            Topics.Add(rsTopic);
                        }
                    }
                    // Topics is always set, to an empty array when a parent has no rows in
                    // ZRSTOPIC.
                    topic.Topics = Topics.ToArray();
                }

                _dbConnection.Close();

                return RSParentTopics;
            }

            return null;
        }

        public RSParentTopic GetRSParentTopic(long id)
        {
            // Returned as is when no row matches, leaving Id at 0, so the topic query below then
            // looks for ZPARENTTOPIC = 0.
            RSParentTopic parentTopic = new RSParentTopic();

            if (_dbConnection != null)
            {
                _dbConnection.Open();

                SqliteCommand c = _dbConnection.CreateCommand();
                c.CommandText = "SELECT * from ZRSPARENTTOPIC as pt WHERE pt.Z_PK = " + id.ToString();
                c.CommandType = CommandType.Text;
                using (var dr = c.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        LoadRSParentTopic(dr, ref parentTopic);
                    }
                }

                List<RSTopic> Topics = new List<RSTopic>();

                c.CommandText = "SELECT * from ZRSTOPIC as rst where rst.ZPARENTTOPIC = " + parentTopic.Id;

                using (var dr = c.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        RSTopic rsTopic = new RSTopic();
                        LoadRSTopic(dr, ref rsTopic);
                        Topics.Add(rsTopic);
                    }
                }
                parentTopic.Topics = Topics.ToArray();

                _dbConnection.Close();
            }

            return parentTopic;
        }

        public List<HotSpot> GetHotSpots(long topicId)
        {
            List<HotSpot> hotspots = new List<HotSpot>();

            if (_dbConnection != null)
            {
                _dbConnection.Open();

                SqliteCommand c = _dbConnection.CreateCommand();


                c.CommandText = "SELECT * from ZRSTOPIC as rst where rst.Z_PK = " + topicId;
                c.CommandType = CommandType.Text;
                // The topic row is read once, and the same RSTopic instance is attached to every
                // hotspot. If no topic row matches, the hotspots get an RSTopic with default
                // fields.
                RSTopic rsTopic = new RSTopic();
                using (var dr = c.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        LoadRSTopic(dr, ref rsTopic);
                    }
                }

                // Hotspots are selected by the topicId argument, not by the loaded topic's Id, so
                // they are returned even when no ZRSTOPIC row exists.
                c.CommandText = "SELECT * from ZHOTSPOT as hs WHERE hs.ZTOPIC = " + topicId;

                using (var dr = c.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        HotSpot hotspot = new HotSpot();
                        hotspot.Code = (string)dr["ZCODE"];
                        // The casts unbox, so ZHEIGHT, ZLEFT, ZTOP and ZWIDTH must come back as
                        // doubles. Convert.ToInt32 then rounds half to even: for example, 10.5
                        // becomes 10 and 11.5 becomes 12.
                        hotspot.Height = Convert.ToInt32((double)dr["ZHEIGHT"]);
                        hotspot.Left = Convert.ToInt32((double)dr["ZLEFT"]);
                        hotspot.Top = Convert.ToInt32((double)dr["ZTOP"]);
                        hotspot.Width = Convert.ToInt32((double)dr["ZWIDTH"]);
                        hotspot.Topic = rsTopic;
                        hotspot.Id = (long)dr["Z_PK"];
                        hotspots.Add(hotspot);
                    }
                }

                _dbConnection.Close();
            }

            return hotspots;
        }

        public RSParentHeader GetRSParentHeader(string parentHeaderCode)
        {
            // An empty RSParentHeader with ID 0 is returned when no row matches the code.
            RSParentHeader parentHeader = new RSParentHeader();

            if (_dbConnection != null)
            {
                _dbConnection.Open();

                SqliteCommand c = _dbConnection.CreateCommand();
                c.CommandText = "SELECT * from ZRSPARENTHEADER as ph WHERE ph.ZCODE = @code";
                // The code is bound as a parameter, and a null code is sent as an empty string
                // instead of NULL.
                c.Parameters.AddWithValue("@code", parentHeaderCode ?? string.Empty);
                c.CommandType = CommandType.Text;
                using (var dr = c.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        parentHeader.ID = (long)dr["Z_PK"];
                        parentHeader.Code = (string)dr["ZCODE"];
                        // Unlike the (string) casts used for headers, ToString accepts a NULL
                        // description and yields an empty string.
                        var desc = dr[CultureDescString]
                                   .ToString();
                        parentHeader.Desc = IsCultureAnEnglishBase() ? desc : GetTranslatedDescription(desc);
                    }
                }

                _dbConnection.Close();
            }

            return parentHeader;
        }

        public RSHeader GetRSHeader(string headerCode)
        {
            // Returned with ID 0 and null strings when no header has that code.
            RSHeader header = new RSHeader();

            if (_dbConnection != null)
            {
                _dbConnection.Open();

                // The finally block closes the connection even when a read or cast throws.
                try
                {
                    using (SqliteCommand c = _dbConnection.CreateCommand())
                    {
                        c.CommandText = "SELECT * from ZRSHEADER as h WHERE h.ZCODE = @code";
                        c.Parameters.AddWithValue("@code", headerCode ?? string.Empty);
                        c.CommandType = CommandType.Text;
                        using (var dr = c.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                header.ID = (long)dr["Z_PK"];
                                // The (long) casts require Z_PK and ZPARENTHEADER to hold non-NULL
                                // integers.
                                header.ParentHeaderId = (long)dr["ZPARENTHEADER"];
                                header.Code = (string)dr["ZCODE"];
                                var desc = (string)dr[CultureDescString];
                                header.Desc = IsCultureAnEnglishBase() ? desc : GetTranslatedDescription(desc);
                            }
                        }
                    }
                }
                finally
                {
                    _dbConnection.Close();
                }
            }

            return header;
        }

        public List<RSHeader> GetRSHeaders(long parentHeaderId)
        {
            List<RSHeader> headers = new List<RSHeader>();

            if (_dbConnection != null)
            {
                _dbConnection.Open();

                SqliteCommand c = _dbConnection.CreateCommand();
                // Returns all child headers of one parent header; an unknown id gives an empty
                // list.
                c.CommandText = "SELECT * from ZRSHEADER as h WHERE h.ZPARENTHEADER = " + parentHeaderId;
                c.CommandType = CommandType.Text;
                using (var dr = c.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        RSHeader rsHeader = new RSHeader();
                        rsHeader.ID = (long)dr["Z_PK"];
                        rsHeader.ParentHeaderId = (long)dr["ZPARENTHEADER"];
                        rsHeader.Code = (string)dr["ZCODE"];
                        var desc = (string)dr[CultureDescString];
                        rsHeader.Desc = IsCultureAnEnglishBase() ? desc : GetTranslatedDescription(desc);
                        headers.Add(rsHeader);
                    }
                }

                _dbConnection.Close();
            }

            return headers;
        }

        public List<RSItem> GetRSItems(long headerId)
        {
            List<RSItem> items = new List<RSItem>();

            if (_dbConnection != null)
            {
                _dbConnection.Open();

                SqliteCommand c = _dbConnection.CreateCommand();
                c.CommandText = "SELECT * from ZRSITEM as i where i.ZHEADER = " + headerId;
                c.CommandType = CommandType.Text;
                using (var dr = c.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        RSItem rsItem = new RSItem();
                        // Only Cat and Sel are read; RSItem.Code is derived from them.
                        rsItem.Cat = (string)dr["ZCAT"];
                        rsItem.Sel = (string)dr["ZSEL"];
                        items.Add(rsItem);
                    }
                }

                _dbConnection.Close();
            }

            return items;
        }

        /// <summary>
        /// Fills a parent topic's fields from the current row; Topics is left for the caller to
        /// load.
        /// </summary>
        private void LoadRSParentTopic(SqliteDataReader reader, ref RSParentTopic topic)
        {
            topic.Id = (long)reader["Z_PK"];
            topic.Code = (string)reader["ZCODE"];
            var desc = (string)reader[CultureDescString];
            topic.Desc = IsCultureAnEnglishBase() ? desc : GetTranslatedDescription(desc);
        }

        /// <summary>
        /// Tries four lookups in order: group description as stored, group description uppercased,
        /// reference search description as stored, then reference search description uppercased. It
        /// stops at the first result that differs from its input, and returns the stored text if
        /// none differs. For example, assuming a lookup with no entry returns its input: if no
        /// group entry exists for "Walls" or "WALLS" but the reference search maps "WALLS", the
        /// third lookup gives back "Walls" unchanged and the fourth supplies the translation.
        /// </summary>
        private string GetTranslatedDescription(string origDesc)
        {
            string transDesc = Translator.GrpDescToDisplay(origDesc);
            if (origDesc.Equals(transDesc))
            {
                transDesc = Translator.GrpDescToDisplay(origDesc.ToUpper());
                if (origDesc.ToUpper().Equals(transDesc))
                {
                    transDesc = Translator.ReferenceSearchDescToDisplay(origDesc);
                    if (origDesc.Equals(transDesc))
                    {
                        transDesc = Translator.ReferenceSearchDescToDisplay(origDesc.ToUpper());
                        if (origDesc.ToUpper().Equals(transDesc))
                        {
                            // Falling back to origDesc keeps the stored casing instead of the
                            // uppercased copy returned by the last lookup.
                            transDesc = origDesc;
                        }
                    }
                }
            }

            return transDesc;
        }

        /// <summary>
        /// Reads only ZCODE, ZTYPE and Z_PK from the current row; Thumbnail and FullImage are
        /// derived later from Code.
        /// </summary>
        private void LoadRSTopic(SqliteDataReader reader, ref RSTopic rsTopic)
        {
            rsTopic.Code = (string)reader["ZCODE"];
            rsTopic.Type = (string)reader["ZTYPE"];
            rsTopic.Id = (long)reader["Z_PK"];
        }

        /// <summary>
        /// Uses the translator's culture, which is set from the region preference, rather than the
        /// Cultures.Current value that CultureDescString uses. For en-US or en-GB, the stored text
        /// is kept without translation.
        /// </summary>
        private bool IsCultureAnEnglishBase()
        {
            var culture = Translator.Culture;
            return culture == "en-US" || culture == "en-GB";
        }

        private Translator Translator
        {
            get
            {
                // On first access, the culture derived from the region preference is set on the
                // globally shared translator, which affects every other user of it. The instance
                // is then cached, so later preference changes do not reach this object.
                if (_translator == null)
                {
                    string culture = Core.Sys.RegionLanguage.GetCulture(Managers.FactoryManager.PreferenceFactory.Create().RegionFormat);
                    Data.GlobalXm8StateWrapper.Xm8State.Translator.SetCulture(culture);
                    _translator = Data.GlobalXm8StateWrapper.Xm8State.Translator;
                }

                return _translator;
            }
        }

        private string CultureDescString
        {
            get
            {
                // Maps the current culture to its description column: for example, fr-CA gives
                // ZFR_CA_DESC. Any culture not listed, such as it-IT, falls back to ZEN_US_DESC.
                switch (Core.Sys.Cultures.Current)
                {
                    case "en-US":
                        return "ZEN_US_DESC";
                    case "en-GB":
                        return "ZEN_GB_DESC";
                    case "nl-NL":
                        return "ZNL_NL_DESC";
                    case "nl-BE":
                        return "ZNL_BE_DESC";
                    case "fr-FR":
                        return "ZFR_FR_DESC";
                    case "fr-CA":
                        return "ZFR_CA_DESC";
                    case "fr-BE":
                        return "ZFR_BE_DESC";
                    case "es-MX":
                        return "ZES_MX_DESC";
                    case "es-ES":
                        return "ZES_ES_DESC";
                    case "en-NZ":
                        return "ZEN_NZ_DESC";
                    case "en-IE":
                        return "ZEN_IE_DESC";
                    case "en-CA":
                        return "ZEN_CA_DESC";
                    case "en-AU":
                        return "ZEN_AU_DESC";
                    case "de-DE":
                        return "ZDE_DE_DESC";
                    case "pt-BR":
                        return "ZPT_BR_DESC";
                    default:
                        return "ZEN_US_DESC";
                }
            }
        }
    }
}
