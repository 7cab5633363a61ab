using Shared.Extensions;
using Shared.Models;
using Shared.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jalterel.Core.Project;
using EldeRex.AndroidShared.Controls;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixdalor.Helpers.States;

namespace EldeRex.Required
{
    public class RequiredViewManagerHelper
    {
#if false // Nothing here reads it; 145's ProjectModel.RequiredInfo stays under #if false (260's RequiredInfoModel has no constructor that fills its sections).
        private RequiredInfoModel _requiredInfoModel;
#endif
        private InspectionModel _inspectionModel;
        private ClaimStatusModel _claimStatusModel;
        private EstData _estimateData;
        private Task<InspectionModel> _inspectEstimateTask;

        public ProjectModel ProjectModel { get; private set; }

        public RequiredViewManagerHelper(ProjectModel projectModel)
        {
            ProjectModel = projectModel;
#if false // As the field: ProjectModel.RequiredInfo stays out.
            _requiredInfoModel = projectModel.RequiredInfo;
#endif
            _inspectionModel = projectModel.Inspection;
            // Built here, as ProjectModel.RequiredInfo (whose section it is) stays out.
            _claimStatusModel = new ClaimStatusModel(projectModel.EstimateData);
            _estimateData = projectModel.EstimateData;
        }

        public async Task<Dictionary<ProjMasterInspectDataNew.RequiredInfoSections, List<string>>> GetRequiredFieldsDictionary()
        {
            var inspectionModel = await InspectEstimate();
            return inspectionModel.RequiredFieldsForProfile;
        }


        public IEnumerable<string> GetInfoSectionOrderedIds(List<string> requiredIds)
        {
            var dsIds = new List<string>(requiredIds);
            // The admin first name is added only to the working copy when not already required, so
            // the caller's list is left unchanged.
            if (!requiredIds.Contains("INSPECT_ADM_FIRST_NAME"))
            {
                dsIds.Add("INSPECT_ADM_FIRST_NAME");
            }
            // Intersect keeps the order of InsuredStates, not of requiredIds, so fields appear in
            // the fixed section order, each only once.
            return Ixdalor.Helpers.States.StateIdList.InsuredStates.Intersect(dsIds);
        }

        public IEnumerable<string> GetDatesSectionOrderedIds(List<string> requiredIds)
        {
            // Unlike the info section, this adds to the caller's list itself, so the inspected
            // date stays in requiredIds after the call.
            if (_estimateData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DateInspected) &&
                !requiredIds.Contains("INSPECT_ADM_DATE_INSPECTED"))
            {
                requiredIds.Add("INSPECT_ADM_DATE_INSPECTED");
            }
            return Ixdalor.Helpers.States.StateIdList.DatesStates.Intersect(requiredIds);
        }

        public IEnumerable<string> GetClaimSectionOrderedIds(List<string> requiredIds)
        {
            // Order of the AddRange calls sets the display order: loss, pricing, CDM, type of
            // estimate, add-ons, then mortgagee last.
            var claimIds = new List<string>();
            claimIds.AddRange(Ixdalor.Helpers.States.StateIdList.LossStates);
            claimIds.AddRange(Ixdalor.Helpers.States.StateIdList.PricingStates);
            claimIds.AddRange(Ixdalor.Helpers.States.StateIdList.CDMStates);
            claimIds.AddRange(Ixdalor.Helpers.States.StateIdList.TypeOfEstimateStates);
            claimIds.AddRange(Ixdalor.Helpers.States.StateIdList.AddOnsStates);
            claimIds.Add("INSPECT_ADM_MORTGAGEE");
            // Intersect drops ids that appear in more than one state list, keeping the first
            // position.
            return claimIds.Intersect(requiredIds);
        }

        public IEnumerable<string> GetPersonnelSectionOrderedIds(List<string> requiredIds)
        {
            return Ixdalor.Helpers.States.StateIdList.PersonnelStates.Intersect(requiredIds);
        }

        public async Task<InspectionModel> InspectEstimate()
        {
            // Reuses a run that is still in flight, so overlapping callers await one inspection; a
            // finished task is replaced, so each later call inspects afresh.
            if (_inspectEstimateTask == null || _inspectEstimateTask.IsCompleted)
            {
                // Runs on a pool thread; callers continue on their own context after the await.
                _inspectEstimateTask = Task.Run(async () =>
                {
                    // The underwriting checklist defaults are filled in before inspecting so the
                    // inspection sees them.
                    Shared.Util.InspectionUtil.FillInUnderwritingChecklistDefault(_estimateData);
                    await _inspectionModel.InspectAsync(CancellationToken.None);
                    return _inspectionModel;
                });
            }
            return await _inspectEstimateTask;
        }

        public string GetRequiredFieldErrorMessage(RequiredFieldStatus requiredField)
        {
            var state = _estimateData.Xm8State;
            var errorMessage = RequiredFieldStatus.GetDesc(requiredField, state);
            // Falls back to the short description when the status has no display text for the
            // current state.
            if (string.IsNullOrEmpty(errorMessage))
                errorMessage = RequiredFieldStatus.GetShortDesc(requiredField, state);
            return errorMessage;
        }

        public string GetMissingFieldDialogMessage(RequiredField requiredField)
        {
            // Reads RequiredFields from the last inspection; returns an empty string when the
            // field has no status there.
            RequiredFieldStatus selectedStatus = _inspectionModel.RequiredFields.FirstOrDefault(required => required.Field == requiredField);
            if (selectedStatus != null)
            {
                var state = _estimateData.Xm8State;
                string description = RequiredFieldStatus.GetDesc(selectedStatus, state);
                return !string.IsNullOrEmpty(description) ? description : RequiredFieldStatus.GetShortDesc(selectedStatus, state);
            }
            else
                return string.Empty;
        }

        public bool IsViolationIgnoreableWithoutExplanation(Violation violation)
        {
            return _inspectionModel.IsViolationIgnoreableWithoutExplanation(violation);
        }

        public void IgnoreViolationWithoutExplaination(Violation violation)
        {
            _inspectionModel.IgnoreViolationWithoutExplanation(violation);
        }

        /// <summary>
        /// Separate from the check without explanation; the UI can offer either path depending on
        /// which one allows the violation.
        /// </summary>
        public bool IsViolationIgnorableWithExplaination(Violation violation)
        {
            return _inspectionModel.IsViolationIgnoreable(violation);
        }

        public void IgnoreViolationWithExplaination(Ixrerio.Busi.Violation violation, string reason)
        {
            _inspectionModel.IgnoreViolation(violation, reason);
        }

        public Violation GetViolationAtIndex(int violationIndex)
        {
            return _inspectionModel.GetViolationAt(violationIndex);
        }

        public ViolationFieldState CreateViolationFieldState(string id, string description, int index, RequiredField requiredField = RequiredField.NONE)
        {
            return new ViolationFieldState(id, requiredField)
            {
                Val = description,
                Visible = true,
                ViolationIndex = index
            };
        }

        public void PopulateViolationCount(IState state, bool shouldShow)
        {
            var violationCount = state.ToRequiredFieldsIndicatorFieldState();
            var violationNum = _inspectionModel.CurrentViolationAndRequiredCount;
            // Chooses the plural resource only above one item; zero and one use the singular form.
            violationCount.Title = violationNum > 1 ? Shared.Res.RS.ITEMS_REQUIRE_ATTENTION_PLURAL(violationNum) : Shared.Res.RS.ITEMS_REQUIRE_ATTENTION(violationNum);
            // Non-short-circuit &, so the count is read again but the result is the same as &&;
            // shown only with at least one item and when the caller asks.
            violationCount.Visible = _inspectionModel.CurrentViolationAndRequiredCount > 0 & shouldShow;
            violationCount.ViewId = Resource.Id.txtItemsRequireAttention;
        }

        public void PopulateClaimStatus(IState state)
        {
            var claimStatus = state.ToSpinnerFieldState();
            claimStatus.Title = Shared.Res.RS.CLAIM_STATUS;
            claimStatus.Visible = _claimStatusModel.ClaimStatusAvailable;
            var statuses = _claimStatusModel.CompletionInfo.ClaimStatuses;
            List<string> statusNames = statuses.Select(status => status.Description).ToList();
            claimStatus.Options = statusNames;
            // The spinner always keeps a deselected entry, so a claim with no status can show "no
            // selection".
            claimStatus.SelectionState = SpinnerSelectionState.AlwaysHasDeselectedOption;
            claimStatus.DeselectedText = XactSpinner.NoSelectionString;
            // Val is set only when the stored reason matches a status ID; otherwise the spinner
            // keeps its deselected text.
            var selected = statuses.FirstOrDefault(x => x.ID == _claimStatusModel.JobNotSoldReason)?.Description;
            if (selected != null) claimStatus.Val = selected;
            claimStatus.ViewId = Resource.Id.system_required_major_claim_status_layout;
        }

        public void PopulateViolationsHeader(IState state, bool headerHasVisibleFields)
        {
            var personnel = state.ToHeaderState();
            personnel.Title = Shared.Res.RS.VIOLATIONS;
            personnel.Visible = headerHasVisibleFields;
            personnel.ViewId = Resource.Id.txtHeaderViolations;
        }

        public void PopulateInfoHeader(IState state, bool headerHasVisibleFields)
        {
            var personnel = state.ToHeaderState();
            personnel.Title = Shared.Res.RS.INFO;
            personnel.Visible = headerHasVisibleFields;
            personnel.ViewId = Resource.Id.system_required_major_info_title;
        }

        public void PopulateDatesHeader(IState state, bool headerHasVisibleFields)
        {
            var dates = state.ToHeaderState();
            dates.Title = Shared.Res.RS.DATES;
            dates.Visible = headerHasVisibleFields;
            dates.ViewId = Resource.Id.system_required_major_dates_title;
        }

        public void PopulateClaimHeader(IState state, bool headerHasVisibleFields)
        {
            var claimInfo = state.ToHeaderState();
            claimInfo.Title = Shared.Res.RS.PARAMETERS;
            claimInfo.Visible = headerHasVisibleFields;
            claimInfo.ViewId = Resource.Id.system_required_major_claim_title;
        }

        public void PopulatePersonnelHeader(IState state, bool headerHasVisibleFields)
        {
            var personnel = state.ToHeaderState();
            personnel.Title = Shared.Res.RS.PERSONNEL;
            personnel.Visible = headerHasVisibleFields;
            personnel.ViewId = Resource.Id.system_required_major_personnel_title;
        }

        public void PopulateStatusHeader(IState state)
        {
            var personnel = state.ToHeaderState();
            personnel.Title = Shared.Res.RS.CLAIM_STATUS;
            personnel.Visible = _claimStatusModel.ClaimStatusAvailable;
            personnel.ViewId = Resource.Id.system_required_major_claim_status_title;
        }

        public void SaveClaimStatus(IState state)
        {
            // Only a visible spinner field is saved, so a hidden claim status never overwrites the
            // stored reason.
            if (state is SpinnerFieldState fieldState)
            {
                if (fieldState.Visible)
                {
                    // Matches by description, so two statuses sharing a description resolve to the
                    // first one.
                    var selectedStatus = _claimStatusModel.CompletionInfo.ClaimStatuses.FirstOrDefault(x => x.Description == fieldState.Val);
                    // No match, including the deselected text, stores 0 as the reason.
                    _claimStatusModel.JobNotSoldReason = selectedStatus?.ID ?? 0;
                }
            }
        }
    }
}
