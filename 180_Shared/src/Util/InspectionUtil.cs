using System.Collections.Generic;
using Core.Data;
using Shared.Models;
using Shared.Res;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ChecklistDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;

namespace Shared.Util
{
    public static class InspectionUtil
    {
        const string InspectDraPolicyOverLimits = "INSPECT_DRA_POLICY_OVER_LIMITS";
        const string InspectDraUtilized = "INSPECT_DRA_UTILIZED";
        public static Dictionary<ProjMasterInspectDataNew.RequiredInfoSections, List<string>> RequiredFieldsForProfile;

        // Written from 281's InspectionModel, which names them (the rule names its ignore checks compare with, and
        // the run through the inspection manager it keeps).
        public const string Inspect_General_Contractor_OP = ProjMasterInspectDataNew.Inspect_General_Contractor_OP;
        public const string INSPECT_AUTO_HIP_ROOF_WASTE = "INSPECT_AUTO_HIP_ROOF_WASTE";

        /// <summary>Inspects the estimate as on completion (the inspection view checks it before it is completed).</summary>
        public static System.Threading.Tasks.Task<RulesEngine.Interfaces.InspectionResults> InspectAsync(RulesEngine.Interfaces.IInspectionManager inspectionManager, EDPL edpl, System.Threading.CancellationToken cancellationToken)
        {
            return inspectionManager.InspectEstimateAsync(edpl, RulesEngine.Interfaces.InspectionRunMode.RunOnComplete, cancellationToken);
        }

        /// <summary>
        /// The manager over the estimate inspector (ProjMasterInspectDataNew), as the legacy branch of the rules engine's
        /// factory (253's InspectionManagerFactory, out with the remote rules engine) builds it.
        /// </summary>
        public static RulesEngine.Interfaces.IInspectionManager CreateInspectionManager(EDPL edpl, Shared.Interfaces.IPreferences preferences)
        {
            var inspection = new ProjMasterInspectDataNew();
            inspection.Init(edpl, false, UserRightsUtil.HasPurchasedXactContents);
            inspection.ShouldGenerateRequiredFieldList = true;
            return new RulesEngine.Shared.Evaluation.InspectionManager(
                new RulesEngine.Shared.AntiCorruption.LegacyInspector(new InspectionData(inspection, edpl.ED.Xm8State), true));
        }

        /// <summary>
        /// The estimate inspector as the legacy inspector takes it: its rules settings as a rules cache (the desktop's
        /// DocBasedInspectionRulesCache over the settings document, loaded for the state's product, company type and
        /// profile as the inspector's own settings are); the required fields by section are the ones the inspector
        /// lists while it inspects.
        /// </summary>
        sealed class InspectionData : IProjMasterInspectDataNew
        {
            readonly ProjMasterInspectDataNew _inspection;
            readonly Ixrerio.Interface.ITables.IXm8State _xm8State;
            DocBasedInspectionRulesCache _rulesCache;

            public InspectionData(ProjMasterInspectDataNew inspection, Ixrerio.Interface.ITables.IXm8State xm8State)
            {
                _inspection = inspection;
                _xm8State = xm8State;
            }

            public IInspectionRulesCache InspectionSettings
            {
                get
                {
                    if (_rulesCache == null)
                    {
                        _rulesCache = new DocBasedInspectionRulesCache(_inspection.InspectionSettings);
                        _rulesCache.LoadCache(_xm8State.InstanceProduct, _xm8State.CompanyType, _xm8State.ProfileCode, false);
                    }
                    return _rulesCache;
                }
            }

            public Dictionary<ProjMasterInspectDataNew.RequiredInfoSections, List<string>> RequiredFieldsForProfile
                => _inspection.RequiredFieldsForProfile;

            public void InspectAsync(EDPL edpl, InspSettingsEnum inspLaunchMode, bool doLog, System.Action<List<Violation>> oncomplete)
                => _inspection.InspectAsync(edpl, inspLaunchMode, doLog, oncomplete);

            public void InspectAsync(EDPL edpl, List<string> rules, InspSettingsEnum inspLaunchMode, bool doLog, System.Action<List<Violation>> oncomplete)
                => _inspection.InspectAsync(edpl, rules, inspLaunchMode, doLog, oncomplete);

            public ProjMasterInspectDataNew.InspStatus InspectionStatus(List<Violation> violations, InspSettingsEnum launchMode, bool ignoreViolationsWithBypassNote)
                => _inspection.InspectionStatus(violations, launchMode, ignoreViolationsWithBypassNote);
        }

#if false // No caller: 180's InspectionModel.Inspect called it, and that copy stays out; it fills 180's model
        // (Clear, Inspection, Warnings, settable Success and RequiredFields), which 281's InspectionModel (InspectAsync) is not.
        public static void Inspect(InspectionModel model, EDPL edpl, System.Action<bool> onComplete = null, System.Collections.Generic.List<Violation> additionalViolations = null)
        {
            model.Clear();
            var inspection = new ProjMasterInspectDataNew(edpl.ED.Xm8State.InspectionRulesCache);
            model.Inspection = inspection;
            bool reqPurchase = UserRightsUtil.HasPurchasedXactContents;
            inspection.Init(edpl, false, reqPurchase);
            // Always treat these rules as errors rather than warnings
            var cache = inspection.InspectionSettings.InspRulesCache;
            string[] violationsAsErrors = new string[] { InspectDraPolicyOverLimits, InspectDraUtilized, "INSPECT_AUTO_HIP_ROOF_WASTE" };
            foreach (string key in violationsAsErrors)
            {
            if (cache.TryGetValue(key, out InspectionRuleCache irc))
                {
                    irc.TreatAsWarning = false;
                }
            }
            inspection.ShouldGenerateRequiredFieldList = true;
            inspection.InspectAsync(edpl, InspSettingsEnum.ValidateItems, true, violations =>
            {
                RequiredFieldsForProfile = inspection.RequiredFieldsForProfile;
                if (edpl.ED.Xm8State.IsAvailable(AvailableEnum.xaClaimStatusFieldAccess))
                {
                    RequiredFieldsForProfile[ProjMasterInspectDataNew.RequiredInfoSections.Claim] = new List<string>() { RS.CLAIM_STATUS };
                }

                if (additionalViolations != null)
                {
                    violations.AddRange(additionalViolations);
                }

                if (violations.Count > 0) // If inspection failed
                {
                    model.Success = true;
                    IInspectionRulesCache rulesCache = inspection.InspectionSettings;
                    foreach (Violation v in violations) // Go through and find out all the violations
                    {
                        // if the violation is a required field, add it to the list of required fields
                        if (v.RequiredFieldStatus != null)
                        {
                            // the management company violation should be the only one that is not a required field, since it is not a required field
                            // all other management company data must be filled in
                            if (v.RuleName == "INSPECT_MANAGEMENT_INFORMATION_REVIEW")
                            {
                                model.Violations.Add(v);
                            }
                            else
                            {
                            model.RequiredFields.Add(v.RequiredFieldStatus);
                            }
                            model.Success = false;
                        }
                        else if (!model.IsViolationIgnoreable(v) || !model.IsViolationIgnored(v))
                        {
                            if(v.RuleName == "INSPECT_AUTO_HIP_ROOF_WASTE" && string.IsNullOrEmpty(v.HelpDescOverride))
                            {
                                v.HelpDescOverride = RS.INSPECT_AUTO_HIP_ROOF_WASTE_HELP;
                            }
                            if (rulesCache.GetBoolValue(v.RuleName, InspSettingsEnum.TreatAsWarning)) // Check if this rule is a warning (rather than an error..)
                            {
                                model.Warnings.Add(v);
                            }
                            else
                            {
                                model.Violations.Add(v);
                                model.Success &= model.IsViolationIgnored(v);
                            }
                        }
                    }
                }
                else
                {
                    model.Success = true;
                }
                if (onComplete != null)
                {
                    onComplete(model.Success);
                }
            });
        }
#endif

        public static void FillInUnderwritingChecklistDefault(EstData estData)
        {
            if(estData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.UnderwritingChecklist))
            {
                //Sets the questions to "N/A" when some are unanswered
                Core.Data.UnderwritingChecklistDoc checklist; // the profile's checklist (null when there is none)
                estData.GetUnderwritingChecklistDoc(out checklist);
                if (checklist != null && !estData.EstimateDoc.Checklist.AllQuestionsAnswered(checklist))
                {
                    var questionsAndAnswers = estData.EstimateDoc.Checklist;
                    IterateOuterHeadings(checklist, questionsAndAnswers);
                }
            }
        }

        private static void IterateOuterHeadings(Jalterel.Core.Project.ChecklistDoc.IUnderwritingChecklistDoc checklist, Ixrerio.Data.ProjDoc.ChecklistDoc doc)
        {
            foreach (var outerHeading in checklist.Items)
            {
                IterateHeadings(outerHeading.Headings, doc);
            }
        }

        private static void IterateHeadings(Jalterel.Core.Project.ChecklistDoc.IUnderwritingHeadingsDoc headings, Ixrerio.Data.ProjDoc.ChecklistDoc doc)
        {
            foreach (var heading in headings.Items)
            {
                IterateQuestionsAndAnswer(heading.Questions, doc);
            }
        }

        private static void IterateQuestionsAndAnswer(Jalterel.Core.Project.ChecklistDoc.IUnderwritingQuestionsDoc questions, Ixrerio.Data.ProjDoc.ChecklistDoc doc)
        {

            foreach (var question in questions.Items)
            {
                doc.SetAnswer(question.Attribute, "N/A");
            }
        }
    }
}
