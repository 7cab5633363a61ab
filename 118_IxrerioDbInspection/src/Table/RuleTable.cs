/*
 * Stores the profile-independent part of a rule, its category, description and two flags, keyed by
 * RuleId alone, and copies one rule's row onto a caller's object. FinishFillingRule queries it
 * first after Mvp, and a missing Rule row makes the whole lookup return null.
 */
using System.Data.SQLite;
using Ixrerio.Db.Inspection.Interfaces;

namespace Ixrerio.Db.Inspection.Table
{
    public class RuleTable : TableBase, IRuleTable
    {
        private const string TableName = "Rule";
        private const string RuleId = "RuleId";
        private const string Category = "Category";
        private const string Description = "Description";
        private const string CanRunRuleOnCalculation = "CanRunRuleOnCalculation";
        private const string SaveViolationForReporting = "SaveViolationForReporting";

        /// <summary>
        /// The single-column primary key gives one category and description per rule, shared by
        /// every profile.
        /// </summary>
        protected override string CreationCommand => $"CREATE TABLE IF NOT EXISTS {TableName} ("
                                                     + $"{RuleId} VARCHAR(64), "
                                                     + $"{Category} INTEGER, "
                                                     + $"{Description} TEXT, "
                                                     + $"{CanRunRuleOnCalculation} BOOLEAN, "
                                                     + $"{SaveViolationForReporting} BOOLEAN, "
                                                     + $"PRIMARY KEY ({RuleId}) )";

        public RuleTable(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// Sets RuleId from the argument rather than from the row; a null id is searched as the
        /// empty string but written back as null.
        /// </summary>
        public bool GetInspectionRule<T>(string id, ref T rule) where T : IRuleRow
        {
            var found = false;

            using (SQLiteCommand cmd = Db.CreateCommand())
            {
                cmd.CommandText = $"SELECT {Category}, {Description}, {CanRunRuleOnCalculation}, {SaveViolationForReporting} "
                                  + $"FROM {TableName} WHERE {RuleId}=@ruleId";
                cmd.Parameters.AddWithValue("@ruleId", id ?? string.Empty);
                using (var rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        found = true;
                        rule.RuleId = id;
                        // Category is cast by declared order, so 0 is Omissions and 4 is
                        // ContentsSublimit; reordering InspectionCategory would change what stored
                        // values mean.
                        rule.Category = (InspectionCategory)rdr.GetInt32(0);
                        rule.Description = rdr.GetString(1);
                        rule.CanRunRuleOnCalculation = rdr.GetBoolean(2);
                        rule.SaveViolationForReporting = rdr.GetBoolean(3);
                    }
                }
            }

            return found;
        }
    }
}
