/*
 * Stores, for each rule and profile pair, whether the rule runs on each of four FEMA events, and
 * reads one pair's flags into a caller's row object. Constructing the class creates the Fema
 * table, if absent, through TableBase. GetInspectionRule writes to the passed object only when a
 * row matches and otherwise leaves it untouched, so the same object can collect columns from other
 * tables.
 */
using System.Data.SQLite;
using Ixrerio.Db.Inspection.Interfaces;

namespace Ixrerio.Db.Inspection.Table
{
    public class FemaTable : TableBase, IFemaTable
    {
        private const string RuleId = "RuleId";
        private const string ProfileId = "ProfileId";
        private const string RunOnFemaFinalReportUpload = "RunOnFemaFinalReportUpload";
        private const string RunOnFemaPreliminaryReportUpload = "RunOnFemaPreliminaryReportUpload";
        private const string RunOnFemaProofOfLossReportUpload = "RunOnFemaProofOfLossReportUpload";
        private const string RunOnFemaAdvancePaymentRequest = "RunOnFemaAdvancePaymentRequest";

        /// <summary>
        /// Read by the TableBase constructor before this class's constructor body runs, so it may
        /// use only constants and TableName. The composite primary key allows one row per rule and
        /// profile pair.
        /// </summary>
        protected override string CreationCommand => $"CREATE TABLE IF NOT EXISTS {TableName} ("
                                                     + $"{RuleId} VARCHAR(64), "
                                                     + $"{ProfileId} VARCHAR(64), "
                                                     + $"{RunOnFemaFinalReportUpload} BOOLEAN, "
                                                     + $"{RunOnFemaPreliminaryReportUpload} BOOLEAN, "
                                                     + $"{RunOnFemaProofOfLossReportUpload} BOOLEAN, "
                                                     + $"{RunOnFemaAdvancePaymentRequest} BOOLEAN, "
                                                     + $"PRIMARY KEY ({RuleId}, {ProfileId}) )";

        /// <summary>
        /// Public because the manager builds its rule-id UNION query from it.
        /// </summary>
        public string TableName => "Fema";

        public FemaTable(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// Taking ref T lets a caller pass either a class or a struct implementing IFemaRow; with a
        /// struct, the writes reach the caller's variable.
        /// </summary>
        public bool GetInspectionRule<T>(string ruleId, string profileId, ref T fema) where T : IFemaRow
        {
            bool found = false;

            using (SQLiteCommand cmd = Db.CreateCommand())
            {
                cmd.CommandText = $"SELECT {RunOnFemaFinalReportUpload}, {RunOnFemaPreliminaryReportUpload}, "
                                  + $"{RunOnFemaProofOfLossReportUpload}, {RunOnFemaAdvancePaymentRequest} "
                                  + $"FROM {TableName} WHERE {RuleId}=@ruleId AND {ProfileId}=@profileId";
                // Null ids are searched as empty strings, but RuleId and ProfileId are set below
                // from the original arguments, so a null input stays null on the row.
                cmd.Parameters.AddWithValue("@ruleId", ruleId ?? string.Empty);
                cmd.Parameters.AddWithValue("@profileId", profileId ?? string.Empty);
                using (var rdr = cmd.ExecuteReader())
                {
                    // The primary key allows at most one match, so reading only the first row
                    // loses nothing.
                    if (rdr.Read())
                    {
                        found = true;
                        fema.RuleId = ruleId;
                        fema.ProfileId = profileId;
                        // Ordinals follow the SELECT list, not the table's column order.
                        fema.RunOnFemaFinalReportUpload = rdr.GetBoolean(0);
                        fema.RunOnFemaPreliminaryReportUpload = rdr.GetBoolean(1);
                        fema.RunOnFemaProofOfLossReportUpload = rdr.GetBoolean(2);
                        fema.RunOnFemaAdvancePaymentRequest = rdr.GetBoolean(3);
                    }
                }
            }

            return found;
        }
    }
}
