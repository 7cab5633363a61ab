/*
 * Keeps per-profile limits for a rule, a numeric maximum and a related string, keyed by rule and
 * profile. It copies one pair's values onto a caller's row object. As in the other tables, the
 * object is written only when a row exists, and the boolean result tells FinishFillingRule whether
 * to keep the rule.
 */
using System.Data.SQLite;
using Ixrerio.Db.Inspection.Interfaces;

namespace Ixrerio.Db.Inspection.Table
{
    public class OverridesTable : TableBase, IOverridesTable
    {
        private const string TableName = "Overrides";
        private const string RuleId = "RuleId";
        private const string ProfileId = "ProfileId";
        private const string Maximum = "Maximum";
        private const string RuleRelatedString = "RuleRelatedString";

        /// <summary>
        /// The composite primary key allows at most one override per rule and profile.
        /// </summary>
        protected override string CreationCommand => $"CREATE TABLE IF NOT EXISTS {TableName} ("
                                                     + $"{RuleId} VARCHAR(64), "
                                                     + $"{ProfileId} VARCHAR(64), "
                                                     + $"{Maximum} DOUBLE, "
                                                     + $"{RuleRelatedString} VARCHAR(64), "
                                                     + $"PRIMARY KEY ({RuleId}, {ProfileId}) )";

        public OverridesTable(string filePath) : base(filePath)
        {
        }

        public bool GetInspectionRule<T>(string ruleId, string profileId, ref T rule) where T : IOverridesRow
        {
            var found = false;

            using (SQLiteCommand cmd = Db.CreateCommand())
            {
                cmd.CommandText = $"SELECT {Maximum}, {RuleRelatedString} "
                                  + $"FROM {TableName} WHERE {RuleId}=@ruleId AND {ProfileId}=@profileId";
                // Null arguments are bound as empty strings, while the row keeps the original
                // values.
                cmd.Parameters.AddWithValue("@ruleId", ruleId ?? string.Empty);
                cmd.Parameters.AddWithValue("@profileId", profileId ?? string.Empty);
                using (var rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        found = true;
                        rule.RuleId = ruleId;
                        rule.ProfileId = profileId;
                        // Column 0 is Maximum and column 1 is RuleRelatedString, following the
                        // SELECT list.
                        rule.Maximum = rdr.GetDouble(0);
                        rule.RuleRelatedString = rdr.GetString(1);
                    }
                }
            }

            return found;
        }
    }
}
