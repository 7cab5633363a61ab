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
            if(estData.Xm8State.IsAvailable(AvailableEnum.xaUnderwritingChecklist))
            {
                //Sets the questions to "N/A" when some are unanswered
                var checklist = estData.GetGeneralDataProvider().GetUnderwritingChecklistDoc(estData.EstimateDoc.Info.ProjType);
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
