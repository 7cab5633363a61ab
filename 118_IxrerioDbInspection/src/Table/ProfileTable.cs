/*
 * Holds each rule's per-profile settings: which launch modes trigger it, whether it runs silently
 * or automatically, and its ErrorType severity. There is one row per rule and profile pair. The
 * manager lists a profile's rules from this table, counts its RunAuto rows, and copies a matching
 * row onto an InspectionRule through GetInspectionRule; ShouldRun later reads those flags.
 */
using System.Data.SQLite;
using Ixrerio.Db.Inspection.Interfaces;

namespace Ixrerio.Db.Inspection.Table
{
    public class ProfileTable : TableBase, IProfileTable
    {
        private const string RuleId = "RuleId";
        private const string ProfileId = "ProfileId";
        private const string RunOnComplete = "RunOnComplete";
        private const string RunOnPrint = "RunOnPrint";
        private const string RunOnCalculation = "RunOnCalculation";
        private const string RunOnAdvancePayment = "RunOnAdvancePayment";
        private const string RunSilent = "RunSilent";
        private const string RunAuto = "RunAuto";
        private const string Type = "Type";
        private const string RunOnMenuClick = "RunOnMenuClick";

        /// <summary>
        /// Evaluated inside the TableBase constructor, so it depends only on constants and the
        /// TableName literal. Creation is skipped when Profile already exists.
        /// </summary>
        protected override string CreationCommand => $"CREATE TABLE IF NOT EXISTS {TableName} ("
                                                     + $"{RuleId} VARCHAR(64), "
                                                     + $"{ProfileId} VARCHAR(64), "
                                                     + $"{RunOnComplete} BOOLEAN, "
                                                     + $"{RunOnPrint} BOOLEAN, "
                                                     + $"{RunOnCalculation} BOOLEAN, "
                                                     + $"{RunOnAdvancePayment} BOOLEAN, "
                                                     + $"{RunSilent} BOOLEAN, "
                                                     + $"{RunAuto} BOOLEAN, "
                                                     + $"{Type} INTERGER, "
                                                     + $"{RunOnMenuClick} BOOLEAN, "
                                                     + $"PRIMARY KEY ({RuleId}, {ProfileId}) )";

        /// <summary>
        /// Exposed through IProfileTable because the manager puts it into its listing and counting
        /// queries.
        /// </summary>
        public string TableName => "Profile";

        public ProfileTable(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// Fills the row and returns true only when that exact rule and profile pair exists; no
        /// other profile is tried as a fallback.
        /// </summary>
        public bool GetInspectionRule<T>(string ruleId, string profileId, ref T rule) where T : IProfileRow
        {
            var found = false;

            using (SQLiteCommand cmd = Db.CreateCommand())
            {
                cmd.CommandText = $"SELECT {RunOnComplete}, {RunOnPrint}, {RunOnCalculation}, "
                                  + $"{RunOnAdvancePayment}, {RunSilent}, {RunAuto}, {Type}, {RunOnMenuClick} "
                                  + $"FROM {TableName} WHERE {RuleId}=@ruleId AND {ProfileId}=@profileId";
                // Null ids become empty strings for the query only.
                cmd.Parameters.AddWithValue("@ruleId", ruleId ?? string.Empty);
                cmd.Parameters.AddWithValue("@profileId", profileId ?? string.Empty);
                using (var rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        found = true;
                        rule.RuleId = ruleId;
                        rule.ProfileId = profileId;
                        // Ordinals 0 to 7 follow the SELECT list above, so a column added to the
                        // query must be read at its new position.
                        rule.RunOnComplete = rdr.GetBoolean(0);
                        rule.RunOnPrint = rdr.GetBoolean(1);
                        rule.RunOnCalculation = rdr.GetBoolean(2);
                        rule.RunOnAdvancePayment = rdr.GetBoolean(3);
                        rule.RunSilent = rdr.GetBoolean(4);
                        rule.RunAuto = rdr.GetBoolean(5);
                        // Type is stored as an integer and cast by declared order: 0 is Warning, 1
                        // is Error, 2 is ErrorWithBypass.
                        rule.Type = (ErrorType)rdr.GetInt32(6);
                        rule.RunOnMenuClick = rdr.GetBoolean(7);
                    }
                }
            }

            return found;
        }
    }
}
