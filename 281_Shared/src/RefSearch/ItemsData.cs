/*
 * Reads reference-search data from a SQLite file: parent topics with their child topics, hot spots
 * on a topic, parent headers, headers and items. Each query method opens its own connection from
 * the stored path, reads rows into plain objects and closes the connection when done. Descriptions
 * come from a column picked by the current culture. For cultures other than en-US and en-GB, the
 * text is then passed through the shared translator, which is fetched and given the region culture
 * on first use and reused after that.
 */
using System;
using System.Collections.Generic;

using Core.Interface.ITables;
using Core.Sys;
using Mono.Data.Sqlite;
using Shared.Managers;
using Ixrerio.Interface.ITables;
using Shared.Data;

namespace Shared.RefSearch
{
    public class ItemsData
    {
        /// <summary>
        /// Path of the SQLite database file; each call builds a fresh connection string from it.
        /// </summary>
        string _dbPath;
        /// <summary>
        /// Filled on first access by the Translator property; null until then.
        /// </summary>
        private Ixrerio.Interface.ITables.Translator _translator;

        public ItemsData(string sqliteDbPath)
        {
            _dbPath = sqliteDbPath;
        }

        /// <summary>
        /// The table name is compared upper-cased, so any casing of ZRSPARENTTOPIC matches.
        /// </summary>
        public bool ParentTopicExists()
        {
            List<string> result = new List<string>();
            // Connection, command and reader are each disposed by using blocks, so the file is
            // released even if the query throws.
            using (SqliteConnection conn = GetConnection())
            {
                conn.Open();
                using (SqliteCommand command = conn.CreateCommand())
                {
                    command.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND upper (name) = 'ZRSPARENTTOPIC'";
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            result.Add(reader.GetString(0));
                        }
                    }
                }
            }

            return result.Capacity > 0;
        }

        /// <summary>
        /// Evaluated on each read, so the column follows the culture current at the time a row is
        /// read rather than when the object was built.
        /// </summary>
        private string CultureDescString => GetDescColumnName();

        /// <summary>
        /// Get all Reference Search parent and their child topics
        /// </summary>
        /// <returns>A list of RSParentTopics with an array of RSTopics</returns>
        public List<RSParentTopic> GetRSParentTopics()
        {
            // Two passes share one command. The first fills the parents ordered by ZCODE; then,
            // for each parent, the command text is replaced to fetch its child topics. The first
            // reader is closed before the child queries run.
            using (SqliteConnection conn = GetConnection())
            {
                List<RSParentTopic> resTopics = new List<RSParentTopic>();

                conn.Open();

                var command = conn.CreateCommand();
                command.CommandText = "SELECT * from ZRSPARENTTOPIC as pt ORDER BY pt.ZCODE ASC";
                command.CommandType = System.Data.CommandType.Text;

                //fill the RSParenTopic[] 
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        RSParentTopic topic = new RSParentTopic();
                        LoadRSParentTopic(reader, ref topic);
                        resTopics.Add(topic);
                    }
                }

                foreach (RSParentTopic resTopic in resTopics)
                {
                    List<RSTopic> topics = new List<RSTopic>();
                    // Children are matched by the parent's Z_PK, e.g. parent Id 5 yields WHERE
                    // rst.ZPARENTTOPIC = 5. A parent with no children gets an empty array, not
                    // null.
                    command.CommandText = "SELECT * from ZRSTOPIC as rst where rst.ZPARENTTOPIC = " + resTopic.Id.ToString();

                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            RSTopic t = new RSTopic();
                            LoadRSTopic(reader, ref t);
                            topics.Add(t);
                        }
                    }
                    resTopic.Topics = topics.ToArray();

                }

                return resTopics;
            }
        }

        /// <summary>
        /// Returns a new, blank RSParentTopic when no row matches; its Id then stays 0, and the
        /// child query looks for ZPARENTTOPIC = 0.
        /// </summary>
        public RSParentTopic GetRSParentTopic(long id)
        {
            RSParentTopic resTopic = new RSParentTopic();

            using (SqliteConnection conn = GetConnection())
            {

                conn.Open();

                var command = conn.CreateCommand();
                command.CommandText = "SELECT * from ZRSPARENTTOPIC as pt WHERE pt.Z_PK = " + id.ToString();
                command.CommandType = System.Data.CommandType.Text;
                List<RSTopic> topics;

                //fill the RSParentTopic 
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    // The lookup is by Z_PK, so at most one row is expected; the same object is
                    // filled in place through ref.
                    while (reader.Read())
                    {
                        LoadRSParentTopic(reader, ref resTopic);
                    }
                }

                //start of finishing the Topics of the RSParentTopic
                topics = new List<RSTopic>();
                command.CommandText = "SELECT * from ZRSTOPIC as rst where rst.ZPARENTTOPIC = " + resTopic.Id.ToString();

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        RSTopic t = new RSTopic();
                        LoadRSTopic(reader, ref t);
                        topics.Add(t);
                    }
                }

                resTopic.Topics = topics.ToArray(); //end of finishing topics for parent.
                //end of filling the RSParentTopic               

                return resTopic;   //return the parent topic
            }
        }

        /// <summary>
        /// Get hot spots on a topic.
        /// </summary>
        /// <returns>List of hot spots on the topic.</returns>
        public List<HotSpot> GetHotSpots(long topicId)
        {
            // The topic row is read first so every hot spot can point to one shared RSTopic
            // object; if no topic row matches, the hot spots get a blank RSTopic.
            List<HotSpot> hotSpots = new List<HotSpot>();

            using (SqliteConnection conn = GetConnection())
            {
                conn.Open();

                SqliteCommand command = conn.CreateCommand();
                command.CommandText = "SELECT * from ZRSTOPIC as rst where rst.Z_PK = " + topicId.ToString();
                command.CommandType = System.Data.CommandType.Text;

                RSTopic topic = new RSTopic();

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        LoadRSTopic(reader, ref topic);
                    }
                }

                command.CommandText = "SELECT * from ZHOTSPOT as hs WHERE hs.ZTOPIC = " + topicId.ToString();

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        HotSpot h = new HotSpot();

                        // The casts expect ZCODE as text, the geometry columns as reals and Z_PK
                        // as an integer; a value stored as another type throws
                        // InvalidCastException.
                        h.Code = (string) reader["ZCODE"];
                        // Convert.ToInt32 rounds half to even, so 12.5 becomes 12 and 13.5 becomes
                        // 14.
                        h.Height = Convert.ToInt32((double) reader["ZHEIGHT"]);
                        h.Left = Convert.ToInt32((double) reader["ZLEFT"]);
                        h.Top = Convert.ToInt32((double) reader["ZTOP"]);
                        h.Width = Convert.ToInt32((double) reader["ZWIDTH"]);
                        h.Topic = topic;
                        h.Id = (long) reader["Z_PK"];
                        hotSpots.Add(h);
                    }
                }
            }

            return hotSpots;
        }

        /// <summary>
        /// Looks up by code through a bound parameter; a null code is sent as an empty string. With
        /// no match, the returned header is blank (ID 0, null Code and Desc).
        /// </summary>
        public RSParentHeader GetRSParentHeader(string parentHeaderCode)
        {
            RSParentHeader parentHeader = new RSParentHeader();

            using (SqliteConnection conn = GetConnection())
            {
                conn.Open();

                var command = conn.CreateCommand();
                command.CommandText = "SELECT * from ZRSPARENTHEADER as ph WHERE ph.ZCODE = @code";
                command.Parameters.AddWithValue("@code", parentHeaderCode ?? string.Empty);
                command.CommandType = System.Data.CommandType.Text;

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        parentHeader.ID = (long) reader["Z_PK"];
                        parentHeader.Code = (string) reader["ZCODE"];
                        // ToString() is used here, so a NULL description becomes an empty string
                        // instead of failing a string cast as in the other loaders.
                        string desc = reader[CultureDescString].ToString();
                        parentHeader.Desc = IsCultureAnEnglishBase() ? desc : GetTranslatedDescription(desc);
                    }
                }
            }

            return parentHeader;
        }

        /// <summary>
        /// Same lookup as GetRSParentHeader, but on ZRSHEADER, and it also keeps the parent
        /// header's key.
        /// </summary>
        public RSHeader GetRSHeader(string headerCode)
        {
            RSHeader header = new RSHeader();

            using (SqliteConnection conn = GetConnection())
            {
                conn.Open();

                var command = conn.CreateCommand();
                command.CommandText = "SELECT * from ZRSHEADER as h WHERE h.ZCODE = @code";
                command.Parameters.AddWithValue("@code", headerCode ?? string.Empty);
                command.CommandType = System.Data.CommandType.Text;

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        header.ID = (long) reader["Z_PK"];
                        header.ParentHeaderId = (long) reader["ZPARENTHEADER"];
                        header.Code = (string) reader["ZCODE"];
                        string desc = (string) reader[CultureDescString];
                        header.Desc = IsCultureAnEnglishBase() ? desc : GetTranslatedDescription(desc);
                    }
                }
            }

            return header;
        }

        /// <summary>
        /// Lists every header under one parent header; an unknown id gives an empty list.
        /// </summary>
        public List<RSHeader> GetRSHeaders(long parentHeaderId)
        {
            List<RSHeader> headers = new List<RSHeader>();

            using (SqliteConnection conn = GetConnection())
            {
                conn.Open();

                var command = conn.CreateCommand();
                command.CommandText = "SELECT * from ZRSHEADER as h WHERE h.ZPARENTHEADER = " + parentHeaderId.ToString();
                command.CommandType = System.Data.CommandType.Text;

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        RSHeader hdr = new RSHeader();

                        hdr.ID = (long) reader["Z_PK"];
                        hdr.ParentHeaderId = (long) reader["ZPARENTHEADER"];
                        hdr.Code = (string) reader["ZCODE"];
                        string desc = (string) reader[CultureDescString];
                        hdr.Desc = IsCultureAnEnglishBase() ? desc : GetTranslatedDescription(desc);
                        headers.Add(hdr);
                    }
                }
            }

            return headers;
        }

        /// <summary>
        /// Only ZCAT and ZSEL are read, so HeaderId stays 0 on each item even though rows are
        /// filtered by ZHEADER.
        /// </summary>
        public List<RSItem> GetRSItems(long headerId)
        {
            List<RSItem> items = new List<RSItem>();

            using (SqliteConnection conn = GetConnection())
            {
                conn.Open();

                var command = conn.CreateCommand();
                command.CommandText = "SELECT * from ZRSITEM as i where i.ZHEADER = " + headerId.ToString();
                command.CommandType = System.Data.CommandType.Text;

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        RSItem itm = new RSItem();
                        itm.Cat = (string) reader["ZCAT"];
                        itm.Sel = (string) reader["ZSEL"];
                        items.Add(itm);
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// The connection string holds only the data source path; callers open the connection, and
        /// their using blocks dispose it.
        /// </summary>
        private SqliteConnection GetConnection()
        {
            return new SqliteConnection("Data Source=" + _dbPath);
        }

        /// <summary>
        /// Fills an existing object through ref; Topics is left untouched and is set by the callers
        /// afterwards.
        /// </summary>
        void LoadRSParentTopic(SqliteDataReader reader, ref RSParentTopic topic)
        {
            topic.Id = (long) reader["Z_PK"];
            topic.Code = (string) reader["ZCODE"];
            string desc = (string) reader[CultureDescString];
            topic.Desc = IsCultureAnEnglishBase() ? desc : GetTranslatedDescription(desc);
        }

        /// <summary>
        /// Tries four lookups in turn and returns the first that changes the text: group
        /// description as given, then upper-cased, then reference-search description as given, then
        /// upper-cased. A lookup that returns its input unchanged counts as a miss. For "Roof", if
        /// only the group lookup of "ROOF" returns something other than "ROOF", that result is
        /// used; if all four miss, "Roof" comes back unchanged.
        /// </summary>
        string GetTranslatedDescription(string origDesc)
        {
            var desc = Translator.GrpDescToDisplay(origDesc);
            if (!origDesc.Equals(desc)) return desc;

            desc = Translator.GrpDescToDisplay(origDesc.ToUpper());
            if (!origDesc.ToUpper().Equals(desc)) return desc;

            desc = Translator.ReferenceSearchDescToDisplay(origDesc);
            if (!origDesc.Equals(desc)) return desc;

            desc = Translator.ReferenceSearchDescToDisplay(origDesc.ToUpper());
            if (!origDesc.ToUpper().Equals(desc)) return desc;

            return origDesc;
        }

        /// <summary>
        /// Reads only code, type and key; topic descriptions are not loaded.
        /// </summary>
        private void LoadRSTopic(SqliteDataReader reader, ref RSTopic rsTopic)
        {
            rsTopic.Code = (string) reader["ZCODE"];
            rsTopic.Type = (string) reader["ZTYPE"];
            rsTopic.Id = (long) reader["Z_PK"];
        }

        /// <summary>
        /// Reads the culture from the translator, which triggers its one-time setup, while the
        /// description column is chosen from Cultures.Current, so the two sources can differ.
        /// </summary>
        private bool IsCultureAnEnglishBase()
        {
            string culture = Translator.Culture;
            return culture == "en-US" || culture == "en-GB";
        }

        /// <summary>
        /// On first use, the global translator is given the culture mapped from the preferred
        /// region format and then stored. Later calls return the stored instance without setting
        /// its culture again.
        /// </summary>
        Ixrerio.Interface.ITables.Translator Translator
        {
            get
            {
                if (_translator == null)
                {
                    string culture = RegionLanguage.GetCulture(FactoryManager.PreferenceFactory.Create().RegionFormat);
                    GlobalXm8StateWrapper.Xm8State.Translator.SetCulture(culture);
                    _translator = GlobalXm8StateWrapper.Xm8State.Translator;
                }
                return _translator;
            }
        }

        /// <summary>
        /// Maps the current culture to its description column; any unlisted culture, e.g. "it-IT",
        /// falls back to the en-US column ZEN_US_DESC.
        /// </summary>
        private string GetDescColumnName()
        {
            switch (Cultures.Current)
            {
                case "en-US": return "ZEN_US_DESC";
                case "en-GB": return "ZEN_GB_DESC";
                case "nl-NL": return "ZNL_NL_DESC";
                case "nl-BE": return "ZNL_BE_DESC";
                case "fr-FR": return "ZFR_FR_DESC";
                case "fr-CA": return "ZFR_CA_DESC";
                case "fr-BE": return "ZFR_BE_DESC";
                case "es-MX": return "ZES_MX_DESC";
                case "es-ES": return "ZES_ES_DESC";
                case "en-NZ": return "ZEN_NZ_DESC";
                case "en-IE": return "ZEN_IE_DESC";
                case "en-CA": return "ZEN_CA_DESC";
                case "en-AU": return "ZEN_AU_DESC";
                case "de-DE": return "ZDE_DE_DESC";
                case "pt-BR": return "ZPT_BR_DESC";
                default: return "ZEN_US_DESC";
            }
        }
    }
}
