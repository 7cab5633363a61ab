/*
 * Builds one option model per option configured on a radio, dropdown or checkbox control, restores
 * any saved selection, and writes the user's choice back into the response through JsonAnswerUtils
 * before asking the shared FormHelper to refresh and save. Radio and dropdown controls keep a
 * single selection; the checkbox subclass reuses the option list but restores and stores several
 * selections its own way.
 */
using System.Linq;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Ixrerio.Data.CustomForms.Json;

namespace Ixrerio.Busi.CustomForms.Models
{
    /// <summary>
    /// Viewmodel for controls formId SingleSelection, type Radio or Dropdown in CustomForms.json
    /// </summary>
    public class JsonControlSelectionModel : JsonControlBaseModel
    {
        public JsonControlSelectionModel(
            [NotNull] JsonFormControl control,

            JsonGroupModel parentGroup, 
            JsonFormHelper formHelper,
            EstimateData.EstData estData) 
            : base(control, parentGroup, formHelper, estData)
        {
            // When the template defines no options, Options is never created and stays null.
            if (_control.Options != null)
            {
                Options = new System.Collections.Generic.List<JsonOptionModel>();
                InitOptions();
                SetSelectionIfExistsInData();
            }
        }

        private void InitOptions()
        {
            // Each template option is cast to JsonFormControlOption and wrapped together with a
            // back-reference to this control model, keeping the template's option order.
            _control.Options.ForEach(o => Options.Add(new JsonOptionModel((JsonFormControlOption) o, this, FormHelper)));
        }
        public System.Collections.Generic.List<JsonOptionModel> Options { get; }

        public bool UseRowLayout => _control.UseRowLayout ?? false;
        public bool DisplayInSingleRow => JsonFormUtils.DisplaySelectionControlInSingleRow(_control);

        /// <summary>
        /// True if the control binds its answer to the estimate, or if any option binds its
        /// selected state or its text, so a control with no options can still report a binding.
        /// </summary>
        public override bool HasBinding =>  //Option level binding is possible when this is set up as a SingleSelection, so should return true when there are no options as well
            JsonAnswerUtils.IsValidBindingToEstimate(_control.BindingToAnswer) ||
            (_control.Options != null && _control.Options.Any(
                o => JsonAnswerUtils.IsValidBindingToEstimate(((JsonFormControlOption) o).BindingToSelected) ||
                    JsonAnswerUtils.IsValidBindingToEstimate(((JsonFormControlOption) o).BindingToText))
            );
        public virtual void OnAnswerChange()
        {
            // Only the first selected option is stored, so for a single selection at most one
            // option counts.
            JsonOptionModel selectedOption = Options.FirstOrDefault(opt => opt.Selected);
            if (selectedOption == null)
            {
                // Passing null clears the stored answer, and ValidateForRequired then checks the
                // required rule against the now empty answer.
                JsonAnswerUtils.SetAnswer_SelectedOption(null, _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM(), FormHelper.CultureCode);
                ValidateForRequired();
            }
            else
            {
                JsonAnswerUtils.SetAnswer_SelectedOption(selectedOption.MapAsOptionAnswer(), _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM(), FormHelper.CultureCode);
                //Must have been selected
                RequiredAlertApplies = false;
            }
            // Runs in both branches and only after the answer is written, so the refresh sees the
            // new value.
            FormHelper.RefreshFormAndSaveAfterAnswerChange(_parentGroup.GroupId, _parentGroup.InstanceId, Id);
        }

        public void SetSelectionIfExistsInData()
        {
            // Checkbox controls also run this constructor but return here, because they restore
            // through SetSelectionsIfExistsInData instead.
            if (Type != ComponentType.Radio && Type != ComponentType.Dropdown)
            {
                return;
            }

            var selectedOption = JsonAnswerUtils.GetAnswer_SelectedOption(_responseAnswer, _control, FormHelper, _estData.EstimateDoc.GetDOM());
            if (selectedOption == null)
            {
                return;
            }
            //Somehow missconfigured - FormEstData includes a saved option that is not in the model
            var matchingOption = Options.FirstOrDefault(opt => opt.Id == selectedOption.Id);
            // A saved option with no matching id is ignored and leaves the current selection as it
            // is; otherwise every option is cleared first, so only the saved one ends up selected.
            if (matchingOption != null)
            {
                Options.ForEach(opt => opt.SilentlySetSelected(false));
                matchingOption.SetOptFromAnswerInEstData(selectedOption);
            }
        }

        /// <summary>
        /// Gives option models and other callers the owning group instance's ids without exposing
        /// the parent group itself.
        /// </summary>
        internal string GetGroupId()
        {
            return _parentGroup.GroupId;
        }

        internal string GetInstanceId()
        {
            return _parentGroup.InstanceId;
        }
    }
}
