/*
 * Holds each rule's identity (id, numeric key, name, custom and required flags) and is where every
 * rule lookup starts. Both lookup methods build a SELECT as text and return a new InspectionRule
 * filled from the first matching row, or null with false. Unlike the other tables, the queries
 * here put their values into the SQL text instead of binding parameters.
 */
using System;
using System.Data.SQLite;
using Ixrerio.Db.Inspection.Interfaces;

namespace Ixrerio.Db.Inspection.Table
{
    public class MvpTable : TableBase, IMvpTable
    {
        private const string TableName = "Mvp";
        private const string RuleId = "RuleId";
        private const string Key = "Key";
        private const string Name = "Name";
        private const string IsCustomRule = "IsCustomRule";
        private const string IsRequiredField = "IsRequiredField";

        /// <summary>
        /// RuleId alone is the primary key; Key has no uniqueness constraint.
        /// </summary>
        protected override string CreationCommand => $"CREATE TABLE IF NOT EXISTS {TableName} ("
                                                     + $"{RuleId} VARCHAR(64), "
                                                     + $"{Key} INTEGER, "
                                                     + $"{Name} VARCHAR(64), "
                                                     + $"{IsCustomRule} BOOLEAN, "
                                                     + $"{IsRequiredField} BOOLEAN, "
                                                     + $"PRIMARY KEY ({RuleId}) )";

        public MvpTable(string filePath) : base(filePath)
        {
        }

        public bool GetInspectionRuleByRuleId(string ruleId, out InspectionRule rule)
        {
            // Single quotes in the id are doubled for the SQL literal, so A'B becomes 'A''B'. A
            // null id interpolates as nothing and is searched as ''.
            var cmdText = $"SELECT {RuleId}, {Key}, {Name}, {IsCustomRule}, {IsRequiredField} "
                          + $"FROM {TableName} WHERE {RuleId}='{ruleId?.Replace("'", "''")}'";
            return GetInspectionRule(out rule, cmdText);
        }

        public bool GetInspectionRuleByXmlId(int xmlId, out InspectionRule rule)
        {
            // Key isn't unique in the schema, so if several rows share it, the row SQLite returns
            // first is used.
            var cmdText = $"SELECT {RuleId}, {Key}, {Name}, {IsCustomRule}, {IsRequiredField} "
                          + $"FROM {TableName} WHERE {Key}=\"{xmlId}\"";
            return GetInspectionRule(out rule, cmdText);
        }

        /// <summary>
        /// Creates the object so GetMvpRow has something to fill, and replaces it with null on a
        /// miss so a false result never comes with a half-built rule.
        /// </summary>
        private bool GetInspectionRule(out InspectionRule rule, string cmdText)
        {
            rule = new InspectionRule();
            var found = GetMvpRow(cmdText, ref rule);
            if (!found)
            {
                rule = null;
            }

            return found;
        }

        /// <summary>
        /// Runs cmdText as given and copies columns 0 to 4 from the first row, so the query must
        /// select RuleId, Key, Name, IsCustomRule and IsRequiredField in that order. Unlike the
        /// other tables, RuleId is read from the row rather than from an argument.
        /// </summary>
        public bool GetMvpRow<T>(string cmdText, ref T rule) where T : IMvpRow
        {
            var found = false;

            using (SQLiteCommand cmd = Db.CreateCommand())
            {
                cmd.CommandText = cmdText;
                using (var rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        found = true;
                        rule.RuleId = rdr.GetString(0);
                        rule.Key = rdr.GetInt32(1);
                        rule.Name = rdr.GetString(2);
                        rule.IsCustomRule = rdr.GetBoolean(3);
                        rule.IsRequiredField = rdr.GetBoolean(4);
                    }
                }
            }

            return found;
        }
    }
}
