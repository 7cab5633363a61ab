/*
 * Answers which inspection rules apply to a profile and whether a rule should run for a given
 * launch mode. The constructor opens its own connection and takes one table object per table from
 * the factory. Every lookup starts in the Mvp table, which creates the rule object, and
 * FinishFillingRule then adds Rule, Profile, Overrides and Fema data to that same object. A rule
 * is returned only when all five tables have a matching row.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Ixrerio.Db.Inspection.Interfaces;

namespace Ixrerio.Db.Inspection
{
    public class InspectionRulesDatabaseManager : InspectionDbConnection
    {
        /// <summary>
        /// Column names used in the SQL built here; they must match the Profile and Fema schemas.
        /// </summary>
        private const string REF_RULE_ID = "RuleId";
        private const string PROFILE_ID = "ProfileId";
        private const string RUN_AUTO = "RunAuto";
        public IFemaTable Fema { get; }
        public IMvpTable Mvp { get; }
        public IOverridesTable Overrides { get; }
        public IProfileTable Profile { get; }
        public IRuleTable Rule { get; }

        /// <summary>
        /// The base constructor opens the file before these run. Each table object then opens its
        /// own connection and creates its table if absent.
        /// </summary>
        public InspectionRulesDatabaseManager(IInspectionTableFactory factory)
            : base(factory.DatabaseFilePath)
        {
            Fema = factory.GetFemaTable();
            Mvp = factory.GetMvpTable();
            Overrides = factory.GetOverridesTable();
            Profile = factory.GetProfileTable();
            Rule = factory.GetRuleTable();
        }

        /// <summary>
        /// Collects rule ids listed for the profile in Profile, plus Fema when includeFemaFlood is
        /// set, then loads each rule fully. Ids whose lookup fails in any table are skipped.
        /// </summary>
        public IEnumerable<InspectionRule> GetApplicableRules(String profileId, Boolean includeFemaFlood)
        {
            List<InspectionRule> rules = new List<InspectionRule>();

            using (SQLiteCommand cmd = Db.CreateCommand())
            {
                // UNION drops duplicates, so a rule listed in both tables appears once. With the
                // flag set the text reads "SELECT RuleId FROM Profile WHERE ProfileId=@profileId
                // UNION SELECT RuleId FROM Fema WHERE ProfileId=@profileId ORDER BY RuleId". The
                // trailing spaces keep the pieces apart, and the single ORDER BY sorts the
                // combined result.
                cmd.CommandText = GetRuleCommandText(Profile.TableName, REF_RULE_ID, PROFILE_ID)
                                  + (includeFemaFlood
                                      ? $"UNION {GetRuleCommandText(Fema.TableName, REF_RULE_ID, PROFILE_ID)} "
                                      : string.Empty)
                                  + $"ORDER BY {REF_RULE_ID}";
                // A null profile is searched as the empty string, and one parameter serves both
                // SELECTs.
                cmd.Parameters.AddWithValue("@profileId", profileId ?? string.Empty);
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        var ruleId = rdr.GetString(0);
                        if (!string.IsNullOrWhiteSpace(ruleId))
                        {
                            var rule = GetRuleByRuleId(ruleId, profileId);
                            if (rule != null)
                            {
                                rules.Add(rule);
                            }
                        }
                    }
                }
            }

            return rules;
        }

        /// <summary>
        /// True when at least one Profile row of the given profile has RunAuto set.
        /// </summary>
        public Boolean HasRunAutoRules(String profileId, Boolean includeFemaFlood)
        {
            using (SQLiteCommand cmd = Db.CreateCommand())
            {
                // COUNT(RuleId) skips rows whose RuleId is NULL.
                cmd.CommandText = $"SELECT COUNT({REF_RULE_ID}) "
                                  + $"FROM {Profile.TableName} "
                                  + $"WHERE {RUN_AUTO}=1 AND {PROFILE_ID}=@profileId";
                cmd.Parameters.AddWithValue("@profileId", profileId ?? string.Empty);
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        return rdr.GetInt32(0) > 0;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A rule missing from any table is reported as not to run rather than raising an error.
        /// </summary>
        public Boolean ShouldRun(string ruleId, String profileId, InspSettingsEnum launchMode)
        {
            InspectionRule rule = GetRuleByRuleId(ruleId, profileId);
            if (rule == null)
            {
                return false;
            }

            return ShouldRun(rule, launchMode);
        }

        /// <summary>
        /// Finds the rule through the Mvp table's Key column, then uses that row's RuleId for the
        /// remaining tables.
        /// </summary>
        public Boolean ShouldRun(Int32 xmlId, String profileId, InspSettingsEnum launchMode)
        {
            InspectionRule rule = GetRuleByXmlId(xmlId, profileId);
            if (rule == null)
            {
                return false;
            }

            return ShouldRun(rule, launchMode);
        }

        /// <summary>
        /// Maps each launch mode to one flag; for example, Settlement reads RunOnComplete and
        /// FemaDocFlood reads RunOnFemaFinalReportUpload. The listed modes without a flag return
        /// false, and any unlisted value throws, so every new InspSettingsEnum member needs a case
        /// here.
        /// </summary>
        private bool ShouldRun(InspectionRule rule, InspSettingsEnum launchMode)
        {
            switch (launchMode)
            {
                case InspSettingsEnum.StandAlone:
                    return rule.RunOnMenuClick;
                case InspSettingsEnum.Settlement:
                    return rule.RunOnComplete;
                case InspSettingsEnum.FemaDocFlood:
                    return rule.RunOnFemaFinalReportUpload;
                case InspSettingsEnum.FemaPreliminary:
                    return rule.RunOnFemaPreliminaryReportUpload;
                case InspSettingsEnum.FemaProofOfLoss:
                    return rule.RunOnFemaProofOfLossReportUpload;
                case InspSettingsEnum.FemaAdvancePayment:
                    return rule.RunOnFemaAdvancePaymentRequest;
                case InspSettingsEnum.Print:
                    return rule.RunOnPrint;
                case InspSettingsEnum.Calculation:
                    return rule.RunOnCalculation;
                case InspSettingsEnum.Silent:
                    return rule.RunSilent;
                case InspSettingsEnum.Auto:
                    return rule.RunAuto;
                case InspSettingsEnum.AdvancePayment:
                    return rule.RunOnAdvancePayment;
                case InspSettingsEnum.None:
                case InspSettingsEnum.Manual:
                case InspSettingsEnum.SupplementScreen:
                case InspSettingsEnum.Quickcat:
                case InspSettingsEnum.PhotoExport:
                case InspSettingsEnum.RelatedAppraisal:
                case InspSettingsEnum.PublishInventoryItemsToAddenda:
                case InspSettingsEnum.InspectHomeownerReportToAddenda:
                case InspSettingsEnum.AuditableDocumentAttached:
                case InspSettingsEnum.AuditableDocumentRemoved:
                case InspSettingsEnum.RenderTempPaySheet:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException(nameof(launchMode), launchMode, null);
            }
        }

        /// <summary>
        /// Mvp is queried first because it creates the InspectionRule; the other tables only add to
        /// it.
        /// </summary>
        private InspectionRule GetRuleByRuleId(string ruleId, string profileId)
        {
            InspectionRule rule;
            if (!Mvp.GetInspectionRuleByRuleId(ruleId, out rule) )
            {
                return null;
            }

            FinishFillingRule(ruleId, profileId, ref rule);
            return rule;
        }

        private InspectionRule GetRuleByXmlId(Int32 key, string profileId)
        {
            InspectionRule rule;
            if (!Mvp.GetInspectionRuleByXmlId(key, out rule) )
            {
                return null;
            }

            FinishFillingRule(rule.RuleId, profileId, ref rule);
            return rule;
        }

        /// <summary>
        /// Stops at the first table without a matching row and sets rule to null, so callers get
        /// either a fully filled rule or none. Rule is keyed by id alone, while Profile, Overrides
        /// and Fema need the rule and profile pair.
        /// </summary>
        private void FinishFillingRule(string ruleId, string profileId, ref InspectionRule rule)
        {
            if (!Rule.GetInspectionRule(ruleId, ref rule) ||
                !Profile.GetInspectionRule(ruleId, profileId, ref rule) ||
                !Overrides.GetInspectionRule(ruleId, profileId, ref rule) ||
                !Fema.GetInspectionRule(ruleId, profileId, ref rule))
            {
                rule = null;
            }
        }

        /// <summary>
        /// Table and column names are interpolated, and only the profile id is bound as a
        /// parameter. The trailing space lets callers append UNION or ORDER BY directly.
        /// </summary>
        private static string GetRuleCommandText(String tableName, String ruleIdColumn, String profileIdColumn)
        {
            return $"SELECT {ruleIdColumn} FROM {tableName} WHERE {profileIdColumn}=@profileId ";
        }
    }
}
