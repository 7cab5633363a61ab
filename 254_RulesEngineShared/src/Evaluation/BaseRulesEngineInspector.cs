/*
 * Inspects an estimate in a fixed order: legacy required-field checks, conversion of the estimate
 * into an inspectable form, rule evaluation by the subclass, then mapping of the rule results into
 * Violation objects. A null result, rule evaluation errors or an empty evaluated-rules list add
 * one "Unable to run rules" violation, and only that violation marks the inspection as not passed.
 * The estimate doc's history is then updated: the legacy audit is cleared, and on saving runs new
 * violations are logged and missing ones marked resolved. Bypass notes are then copied back onto
 * the violations. Each instance also keeps a set of recently failing rule ids that carries across
 * calls.
 */
using RulesEngine.Interfaces;
using RulesEngine.Shared.AntiCorruption;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Jalterel.Rules.EvaluationObjects;
using Jalterel.Rules.EvaluationObjects.Conversions;
using Jalterel.Rules.Inspection.Entities;
using Ixrerio.Busi;
using System.Threading;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.InspRes;
using Ixrerio.Data.ProjDoc;

namespace RulesEngine.Shared.Evaluation
{
    /// <summary>
    /// Subclasses supply only DoInspectionAsync; the required-field checks, violation mapping and
    /// history bookkeeping are shared here.
    /// </summary>
    internal abstract class BaseRulesEngineInspector : IInspector
    {
        private ILegacyInspector _legacyInspector;

        private IProjectToEvaluationObjectsConverter _evaluationObjectsConverter;

        /// <summary>
        /// Rule ids of violations without a bypass note. Saving runs replace the whole set, and
        /// other runs patch it (see UpdateRecentlyFailingRules).
        /// </summary>
        private HashSet<string> _recentlyFailingRules = new HashSet<string>();

        internal BaseRulesEngineInspector(ILegacyInspector legacyInspector,
            IProjectToEvaluationObjectsConverter evaluationObjectConverter)
        {
            _legacyInspector = legacyInspector;
            _evaluationObjectsConverter = evaluationObjectConverter;
        }

        public async Task<InspectionResults> InspectEstimateAsync(Ixrerio.Busi.EDPL.EDPL edpl, InspectionRunMode runMode, CancellationToken? cancellationToken = null)
        {
            // Only the exact value RunOnSave returns early, as a pass with no violations, no
            // required-field check and no history change; RunOnSave combined with other flags
            // falls through.
            if (runMode == InspectionRunMode.RunOnSave)
            {
                return new InspectionResults(true, new List<Violation>(), runMode, this, null);
            }

            // Required-field violations go first in the final list, ahead of rule violations.
            List<Violation> requiredFieldViolations = await _legacyInspector.InspectRequiredFieldsAsync(edpl, runMode).ConfigureAwait(false);

            // Cancellation is checked only between stages, and a null token skips every check.
            cancellationToken?.ThrowIfCancellationRequested();

            var userDefinedCategoryCode = edpl.ED.Translator.GetUserDefinedCategory(edpl.ED.EstimateDoc.EmbeddedPL.NonEnglishBased);
            var lineageCalcs = edpl.ED.IsAvailable(AvailableEnum.LineageCalcs);
            var brandPriceEnHausCalcs = edpl.ED.IsAvailable(AvailableEnum.BrandPriceEnHausCalcs);
            var inspectableEstimate = await _evaluationObjectsConverter.ConvertProjectToInspectableEstimateAsync(edpl.ED.Estimate,
                userDefinedCategoryCode,
                lineageCalcs,
                brandPriceEnHausCalcs).ConfigureAwait(false);

            cancellationToken?.ThrowIfCancellationRequested();

            var ruleViolationResults = await DoInspectionAsync(
                edpl.ED.ProfileCode,
                runMode,
                inspectableEstimate,
                cancellationToken).ConfigureAwait(false);
            // The subclass may return null; GenerateAdditionalViolationIfNeeded reports that case
            // as a timeout or connectivity failure.
            var ruleViolations = ruleViolationResults?.Violations;

            cancellationToken?.ThrowIfCancellationRequested();

            // Rule entries that errored are filtered out here and reported only through the
            // additional violation.
            var violations = ConvertToViolations(edpl, ruleViolations);

            var maybeAdditionalViolation = GenerateAdditionalViolationIfNeeded(ruleViolationResults);

            // Ordinary rule violations and required-field violations do not clear this flag. For
            // example, two rule violations and no errors still give true; GetInspectionStatus
            // decides Failed versus Success.
            var inspectionPassed = maybeAdditionalViolation == null;

            var finalViolations = new List<Violation>();
            finalViolations.AddRange(requiredFieldViolations);
            finalViolations.AddRange(violations);
            if (maybeAdditionalViolation != null)
            {
                finalViolations.Add(maybeAdditionalViolation);
            }

            // Runs on every non-RunOnSave inspection, before the violation history is touched.
            ClearLegacyViolationHistory(edpl.ED.EstimateDoc);

            // History is written only when RunAndSaveViolations is set. Logging comes first, so
            // the entries for current violations exist and stay unresolved when the resolve pass
            // runs.
            if (runMode.HasFlag(InspectionRunMode.RunAndSaveViolations))
            {
                LogNewViolations(finalViolations, edpl.ED.EstimateDoc);
                CheckForResolvedViolations(finalViolations, edpl.ED.EstimateDoc);
            }

            // Runs for every run mode, after any history update, so violations pick up notes
            // stored on earlier runs.
            PopulateBypassNotes(finalViolations, edpl.ED.EstimateDoc);

            // With a null result, the recently failing set is left untouched.
            if (ruleViolationResults != null)
            {
                // Only rule violations are passed, so required-field rules never enter the set.
                UpdateRecentlyFailingRules(violations, ruleViolationResults.EvaluatedRules, runMode);
            }

            return new InspectionResults(inspectionPassed, finalViolations, runMode, this, _legacyInspector.RequiredFieldsForProfile);
        }

        protected abstract Task<RuleViolationResults> DoInspectionAsync(string profileCode,
            InspectionRunMode runMode,
            InspectableEstimate inspectableEstimate,
            CancellationToken? cancellationToken);

        /// <summary>
        /// A null list yields an empty list rather than null, so the caller can AddRange it
        /// directly.
        /// </summary>
        private List<Violation> ConvertToViolations(Ixrerio.Busi.EDPL.EDPL edpl, List<RuleViolation> ruleViolations)
        {
            if (ruleViolations == null)
            {
                return new List<Violation>();
            }

            // Every violation gets the same pre-inspection grand total, and the after-total is
            // always 0.
            var grandTotalBefore = edpl.ED.EstimateDoc.LastCalculatedGrandTotal;

            var violations = ruleViolations
                .Where(v => !v.ErrorOccuredDuringEvaluation)
                .Select(v =>
                {
                    var localizedRuleName = GetLocalizedRuleNameForDisplay(v.RuleName);
                    var violationCategory = v.ViolationCategory;

                    var violation = new Violation(
                        v.GroupId,
                        v.GroupName,
                        v.RuleName,
                        v.XnRuleId,
                        v.MaxValue,
                        string.Empty,
                        violationCategory,
                        grandTotalBefore,
                        grandTotalAfter: 0,  // We don't know (calculate) the GrandTotalAfter
                        v.ViolationMessage,
                        localizedRuleName,
                        className: false,
                        // When legacy Cloud Core asks a violation to bypass, it asks for it from EDPL (ixrerio) side and
                        // the RuleViolation value here is always false.
                        // The only case v.IsBypassable can be false which comes here is not applicable in legacy code.
                        bypassOff: !v.IsBypassable,
                        isOverridden: false,
                        hideBypassField: false)
                    { RuleId = v.RuleId, RuleVersion = v.RuleVersion, RuleRelatedString = v.RuleRelatedString };
                    // A negative XnRuleId makes the violation carry its group name as an override.
                    if (v.XnRuleId < 0)
                    {
                        violation.RuleGroupOverride = v.GroupName;
                    }
                    violation.AddOffendingItems(v.ItemIds);
                    return violation;
                })
                .ToList();

            return violations;
        }

        /// <summary>
        /// A null results object or a null Violations list gives the timeout message. Any errored
        /// rules give a message listing their names. Zero evaluated rules give a third message.
        /// Otherwise the method returns null.
        /// </summary>
        private Violation GenerateAdditionalViolationIfNeeded(RuleViolationResults ruleViolationResults)
        {
            string customViolationMessage = null;

            var evaluationError = ruleViolationResults?.Violations?.Where(v => v.ErrorOccuredDuringEvaluation).ToList();
            if (evaluationError == null)
            {
                customViolationMessage = "Timeout or Network Connectivity";
            }
            else if (evaluationError.Any())
            {
                var allRuleNames = new StringBuilder();
                allRuleNames.Append("The following rules encountered errors during evaluation: ");
                foreach (var ruleWithError in evaluationError)
                {
                    var localizedRuleName = GetLocalizedRuleNameForDisplay(ruleWithError.RuleName);
                    allRuleNames.Append($"{localizedRuleName}, ");
                }
                // Drops the trailing ", ". For example, rules A and B give "The following rules
                // encountered errors during evaluation: A, B".
                customViolationMessage = allRuleNames.ToString().Substring(0, allRuleNames.Length - 2);
            }
            else if (ruleViolationResults?.EvaluatedRules.Count == 0)
            {
                customViolationMessage = "No rules were evaluated by the rules engine";
            }

            if (customViolationMessage != null)
            {
                // Reading the argument order from ConvertToViolations, the last four are className
                // false, bypassOff true, isOverridden false and hideBypassField true. The
                // violation therefore cannot be bypassed, and IsViolationIgnorable returns false
                // for it.
                return new Violation(
                    0,
                    string.Empty,
                    string.Empty,
                    0,
                    0,
                    string.Empty,
                    ViolationEditor.EstimateScreen,
                    0,
                    0,
                    customViolationMessage,
                    "Unable to run rules",
                    false,
                    true,
                    false,
                    true)
                    ;
            }

            return null;
        }

        private string GetLocalizedRuleNameForDisplay(string ruleName)
        {
            // The lookup key is "RULES_ENGINE_" plus the upper-cased name, so "MaxLabor" looks up
            // "RULES_ENGINE_MAXLABOR". If there is no entry, the raw rule name is returned.
            if (RC.TryGetStr("RULES_ENGINE_" + ruleName.ToUpper(), out string localizedRuleResourceId))
            {
                return localizedRuleResourceId;
            }
            return ruleName;
        }

        private void UpdateRecentlyFailingRules(List<Violation> violations, List<string> evaluatedRules, InspectionRunMode runMode)
        {
            if (runMode.HasFlag(InspectionRunMode.RunAndSaveViolations))
            {
                // Saving runs rebuild the set from scratch, using only violations that have no
                // bypass note.
                _recentlyFailingRules = violations.Where(x => string.IsNullOrEmpty(x.BypassNote)).Select(x => x.RuleId).ToHashSet<string>();
            }
            else
            {
                // Other runs first drop every rule evaluated this time, then re-add the ones still
                // failing. Rules not evaluated keep their old state. For example, with {A,B},
                // evaluated {A,C} and a violation on C, the set becomes {B,C}.
                foreach (var ruleId in evaluatedRules)
                {
                    _recentlyFailingRules.Remove(ruleId);
                }

                foreach (var violation in violations.Where(x => string.IsNullOrEmpty(x.BypassNote)))
                {
                    _recentlyFailingRules.Add(violation.RuleId);
                }
            }
        }

        private void ClearLegacyViolationHistory(EstimateDoc estimateDoc)
        {
            // Set on every inspection, alongside replacing the legacy audit with an empty one.
            estimateDoc.UsesRulesEngine = true;
            // The inspection audit doc is the legacy version of the violation history. Once we've migrated all Rules Engine
            // users to the new violation history, we can remove this in favor of checking the projects id.
            estimateDoc.InspectionAudit = new InspectAuditDoc();
        }

        public bool IsViolationIgnorable(Violation violation)
        {
            // Required-field rules use the legacy inspector's rule; any other violation is
            // ignorable unless its bypass field is hidden.
            if (RequiredFieldConstants.RequiredFieldRules.Contains(violation.RuleName))
            {
                return _legacyInspector.IsViolationIgnorable(violation);
            }
            else
            {
                return !violation.HideBypassField;
            }
        }

        public InspectionStatus GetInspectionStatus(InspectionResults inspectionResults, bool ignoreBypassedViolations)
        {
            if (inspectionResults.Violations.Any())
            {
                if (ignoreBypassedViolations)
                {
                    // Every violation needs a non-empty bypass note; a single violation without
                    // one gives Failed. With no violations the result is Success whatever the
                    // flag.
                    if (inspectionResults.Violations.All(x => !string.IsNullOrEmpty(x.BypassNote)))
                    {
                        return InspectionStatus.BypassedWithViolations;
                    }
                }
                return InspectionStatus.Failed;
            }
            return InspectionStatus.Success;
        }

        private void PopulateBypassNotes(List<Violation> violations, IEstimateDoc estimateDoc)
        {
            // The date is stamped on every call, including non-saving runs.
            estimateDoc.ViolationHistory.Date = DateTime.Now;
            foreach (var violation in violations)
            {
                // Notes are looked up by group id and rule id, matching how SetAdvisoryBypassNote
                // stores them.
                var bypassNote = estimateDoc.ViolationHistory.GetRuleBypassNote(violation.GrpId, violation.RuleId);
                violation.BypassNote = bypassNote;
            }
        }

        private void LogNewViolations(List<Violation> violations, IEstimateDoc estimateDoc)
        {
            // Reused as ref slots across iterations; each lookup either fills them or the code
            // below replaces them.
            IViolationHistoryRoomDoc roomDoc = null;
            IViolationHistoryResultDoc violationDoc = null;
            // Violations flagged DoNotSaveViolationInXml are never written to history.
            foreach (var violation in violations.Where(x => !x.DoNotSaveViolationInXml))
            {
                // get or add room
                if (!estimateDoc.ViolationHistory.GetRoomFromId(violation.GrpId, ref roomDoc))
                {
                    // A room is created on first sight of a group id and named from that
                    // violation.
                    roomDoc = estimateDoc.ViolationHistory.CreateItem();
                    roomDoc.RoomId = violation.GrpId;
                    roomDoc.RoomName = violation.GrpName;
                    estimateDoc.ViolationHistory.Items.Add(roomDoc);
                }

                // get or add violation
                if (!roomDoc.GetUnresolvedViolationFromId(violation.RuleId, ref violationDoc))
                {
                    violationDoc = roomDoc.CreateItem();
                    violationDoc.RuleId = violation.RuleId;
                    violationDoc.RuleName = violation.RuleName;
                    roomDoc.Items.Add(violationDoc);
                }

                // These fields are overwritten on every saving run, so they reflect the latest
                // inspection.
                violationDoc.RuleVersion = violation.RuleVersion;
                violationDoc.RuleRelatedString = violation.RuleRelatedString;
                violationDoc.MaxValue = violation.MaxVal;
                violationDoc.GrandTotalBefore = violation.GrandTotalBefore;
            }
        }

        private void CheckForResolvedViolations(List<Violation> violations, IEstimateDoc estimateDoc)
        {
            // An open entry stays open only while some current violation has the same rule id and
            // group id; entries already resolved are never reopened here.
            foreach (var violationHistoryRoomDoc in estimateDoc.ViolationHistory.Items)
            {
                foreach (var violationHistoryResultDoc in violationHistoryRoomDoc.Items.Where(x => !x.IsResolved))
                {
                    // The violations checked here include those marked DoNotSaveViolationInXml, so
                    // their existing entries stay open.
                    if (!violations.Any(x => x.RuleId == violationHistoryResultDoc.RuleId && x.GrpId == violationHistoryRoomDoc.RoomId)
                    )
                    {
                        violationHistoryResultDoc.IsResolved = true;
                    }
                }
            }
        }

        public void SetAdvisoryBypassNote(IEstimateDoc estimateDoc, Violation violation, string explanation)
        {
            // Stored on both the violation and the history, so PopulateBypassNotes restores the
            // note on later inspections.
            violation.BypassNote = explanation;
            estimateDoc.ViolationHistory.SetRuleBypassNote(violation.GrpId, violation.RuleId, explanation);
        }
    }
}
