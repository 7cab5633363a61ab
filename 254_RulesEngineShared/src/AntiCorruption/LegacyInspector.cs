using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using RulesEngine.Shared.Evaluation;
using Jalterel.Rules.EvaluationObjects;
using System.Threading;
using RulesEngine.Interfaces;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project;

namespace RulesEngine.Shared.AntiCorruption
{
	/// <summary>
	/// Adapts the callback-based estimate inspector to the task-based inspector interfaces,
	/// translating run modes, statuses and results between the two.
	/// </summary>
	public class LegacyInspector : ILegacyInspector, RulesEngine.Shared.Evaluation.IInspector
    {
        public bool DoLog { get; set; }

        private IProjMasterInspectDataNew _projMasterInspectDataNew { get; set; }
        public Dictionary<ProjMasterInspectDataNew.RequiredInfoSections, List<string>> RequiredFieldsForProfile
        {
            get { return _projMasterInspectDataNew.RequiredFieldsForProfile; }
        }

        public LegacyInspector(IProjMasterInspectDataNew projMasterInspectDataNew, bool doLog)
        {
            _projMasterInspectDataNew = projMasterInspectDataNew;
            DoLog = doLog;
        }

        /// <summary>
        /// Only OnSave takes the short date check; every other run mode goes through the full
        /// inspection with a converted legacy run mode.
        /// </summary>
        public Task<RulesEngine.Interfaces.InspectionResults> InspectEstimateAsync(EDPL edpl, InspectionRunMode runMode, CancellationToken? cancellationToken)
        {
            if (runMode == InspectionRunMode.RunOnSave)
            {
                return RunOnSaveAsync(edpl);
            }
            else
            {
                return RunStandardInspectionAsync(edpl, runMode);
            }
        }

        /// <summary>
        /// OnSave checks only the three key dates so saving stays quick; the full required-field
        /// list is not consulted here.
        /// </summary>
        public virtual async Task<RulesEngine.Interfaces.InspectionResults> RunOnSaveAsync(EDPL edpl)
        {
            var inspectionCompletionSource = new TaskCompletionSource<List<Violation>>();

            var rules = new List<string> { "INSPECT_ADM_DATE_CONTACTED", "INSPECT_ADM_DATE_INSPECTED", "INSPECT_ADM_DATE_RECEIVED" };

            // The callback is bridged to the awaited task through the completion source. If the
            // callback never fires or the inner call throws, the task is left incomplete and this
            // await never returns.
            Task.Run(() =>
            {
                _projMasterInspectDataNew.InspectAsync(
                    edpl,
                    rules,
                    // The settings hold no on-save flag; the save check runs as the silent inspection.
                    Core.Data.InspSettingsEnum.RunSilent,
                    DoLog,
                    (results) =>
                    {
                        // SetResult throws if called twice, so the callback is assumed to fire
                        // exactly once per inspection.
                        inspectionCompletionSource.SetResult(results);
                    });
            });

            var violations = await inspectionCompletionSource.Task;
            // The first argument is always true here, whatever the violations found; pass or fail
            // is worked out later by GetInspectionStatus.
            return new RulesEngine.Interfaces.InspectionResults(true, violations, InspectionRunMode.RunOnSave, (RulesEngine.Shared.Evaluation.IInspector)this, _projMasterInspectDataNew.RequiredFieldsForProfile);
        }

        public virtual async Task<RulesEngine.Interfaces.InspectionResults> RunStandardInspectionAsync(EDPL edpl, InspectionRunMode runMode)
        {
            var inspectionCompletionSource = new TaskCompletionSource<List<Violation>>();

            // The legacy inspector is run with the converted setting and no rule list, unlike the
            // OnSave and required-field runs.
            var legacyRunMode = InspectionSettingsEnumConvert.Convert(runMode);

            Task.Run(() =>
            {
                _projMasterInspectDataNew.InspectAsync(
                    edpl,
                    legacyRunMode,
                    DoLog,
                    (results) =>
                    {
                        inspectionCompletionSource.SetResult(results);
                    });
            });

            var violations = await inspectionCompletionSource.Task;
            return new RulesEngine.Interfaces.InspectionResults(true, violations, runMode, (RulesEngine.Shared.Evaluation.IInspector)this, _projMasterInspectDataNew.RequiredFieldsForProfile);
        }

        public InspectionStatus GetInspectionStatus(RulesEngine.Interfaces.InspectionResults inspectionResults, bool ignoreBypassedViolations)
        {
            // The status is recomputed from the violations with the run mode converted back to the
            // legacy setting, so the same bypass rules apply as in the legacy inspector.
            var runMode = InspectionSettingsEnumConvert.Convert(inspectionResults.InspectionRunMode);
            var legacyStatus = _projMasterInspectDataNew.InspectionStatus(inspectionResults.Violations, runMode, ignoreBypassedViolations);

            // Each legacy status maps to the status of the same meaning. Any other legacy value
            // throws rather than being guessed.
            switch (legacyStatus)
            {
                case Ixrerio.Busi.ProjMasterInspectDataNew.InspStatus.Valid:
                    return RulesEngine.Interfaces.InspectionStatus.Passed;
                case Ixrerio.Busi.ProjMasterInspectDataNew.InspStatus.Invalid:
                    return RulesEngine.Interfaces.InspectionStatus.Failed;
                case Ixrerio.Busi.ProjMasterInspectDataNew.InspStatus.WarningOrByPassed:
                    return RulesEngine.Interfaces.InspectionStatus.PassedWithWarningsOrBypassedFailures;
                default:
                    throw new Exception(string.Format("Unexpected legacy inspection status {0}", legacyStatus));
            }
        }

        /// <summary>
        /// Runs the shared required-field rule list under the caller's run mode and returns the raw
        /// violations without building an InspectionResults.
        /// </summary>
        public async Task<List<Violation>> InspectRequiredFieldsAsync(EDPL edpl, InspectionRunMode runMode)
        {
            var legacyRunMode = InspectionSettingsEnumConvert.Convert(runMode);
            var inspectionCompletionSource = new TaskCompletionSource<List<Violation>>();
            var rules = RequiredFieldConstants.RequiredFieldRules;

            Task.Run(() =>
            {
                _projMasterInspectDataNew.InspectAsync(
                    edpl,
                    rules,
                    legacyRunMode,
                    DoLog,
                    (results) =>
                    {
                        inspectionCompletionSource.SetResult(results);
                    });
            });

            return await inspectionCompletionSource.Task;
        }

        /// <summary>
        /// Returns true for the general contractor rule regardless of settings, and for any rule
        /// whose bypass field is not hidden.
        /// </summary>
        public bool IsViolationIgnorable(Violation violation)
        {
            //MUCH LIKE BACK IN THE DAYS IN THE MS-DOS BUILD WE ARE HARD CODING ALLOWABLE RULES THAT ARE BYPASSED...ARGH and... 
            if (violation.RuleName == "Inspect_General_Contractor_OP" || 
                !_projMasterInspectDataNew.InspectionSettings.GetBoolValue(violation.RuleName, Core.Data.InspSettingsEnum.HideBypassField))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the note in two places: the violation object held by the view, and the matching
        /// violation in the estimate's audit inspection. The audit entry is found by group id and
        /// rule name. The cast requires the estimate doc to also be an IProjectDoc, otherwise it
        /// throws InvalidCastException.
        /// </summary>
        public void SetAdvisoryBypassNote(IEstimateDoc estimateDoc, Violation violation, string explanation)
        {
            //Another nasty hack needed to set the bypass note at the time of bypassing the violation, at that time the note is being passed
            //in using our ViewModel which updates the violation. Later when the actual bypass logic is being executed the bypass note is not stored.
            violation.IgnoredExplanationForViolation = explanation;

            //Yuck, another hack, this only effects the violation we're tracking not the inspection that's being run
            ((IProjectDoc)estimateDoc).InspectionAudit.InspectEstimate.SetExplanationInViolation(violation.GrpId, violation.RuleName, explanation);
        }
    }
}
