using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Jalterel.Core.Project.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json;

namespace Ixrerio.Busi.CustomForms.Models
{
    /// <summary>
	/// Viewmodel for controls formId SingleSelection, type MultiSelection in CustomForms.json
    /// </summary>
    public class JsonControlMultiSelectionModel : JsonControlSelectionModel
    {
        public JsonControlMultiSelectionModel(
            [NotNull] JsonFormControl control,

            JsonGroupModel parentGroup, 
            JsonFormHelper formHelper,
            EstimateData.EstData estData) 
            : base(control, parentGroup, formHelper, estData)
        {
            SetSelectionsIfExistsInData();
        }

        /// <summary>
        /// The cast assumes every entry in _control.Options is a JsonFormControlOption; any other
        /// type throws InvalidCastException.
        /// </summary>
        public override bool HasExpression =>  //Option level logic is possible when this is set up as a multiSelection, so should return true when there are no options as well
            _control.Expression != null ||
            (_control.Options != null && _control.Options.Any(
                o => ((JsonFormControlOption) o).SelectionExpression != null)
             );

        /// <summary>
        /// Add the MultiSelection answer data to the estimate based on the selections
        /// </summary>
        private void SetDataBasedOnModelState()
        {
            var selectedOptions = Options.Where(opt => opt.Selected).ToList();
            // An empty selection stores null rather than an empty list, then rechecks the required
            // rule because nothing is chosen.
            if (selectedOptions.Count == 0)
            {
                JsonAnswerUtils.SetAnswer_SelectedOptions(null, _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM(), FormHelper.CultureCode);
                ValidateForRequired();
            }
            else
            {
                // Copies each selected option into a new list of answers, so later changes to the
                // option models do not alter what was stored.
                JsonAnswerUtils.SetAnswer_SelectedOptions(
                    new List<IResponseOption>(selectedOptions.Select(opt => opt.MapAsOptionAnswer())),
                    _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM(), FormHelper.CultureCode);
                //Must have been selected
                RequiredAlertApplies = false;
            }
        }
        public override void OnAnswerChange()
        {
            // Data must be written before the refresh, which reads the stored answers to recompute
            // and save the form.
            SetDataBasedOnModelState();
            FormHelper.RefreshFormAndSaveAfterAnswerChange(_parentGroup.GroupId, _parentGroup.InstanceId, Id);
        }

        public void SetSelectionsIfExistsInData()
        {
            // Clears every option before applying saved answers, so options missing from the saved
            // data end up unselected.
            var savedAnswers = JsonAnswerUtils.GetAnswer_SelectedOptions(_responseAnswer, _control, FormHelper, _estData.EstimateDoc.GetDOM());
            Options?.ForEach(opt => 
                opt.SilentlySetSelected(false));
            // With no saved answer the options stay cleared, which reads as no selection.
            if (savedAnswers == null || Options == null)
            {
                return;
            }

            foreach (var selectedOption in savedAnswers)
            {
                // Saved answers whose Id has no matching option are skipped.
                var matchingOption = Options.FirstOrDefault(opt => opt.Id == selectedOption.Id);
                matchingOption?.SetOptFromAnswerInEstData(selectedOption);
            }
        }

        /// <summary>
        /// Options update first so their selection expressions settle before the combined answer is
        /// written.
        /// </summary>
        internal override void UpdateCalculatedResponse()
        {
            //Calculate the inputs to the expressions and then do the logic for the model
            Options.ForEach(o => o.UpdateCalculatedResponse());
            SetDataBasedOnModelState();
        }
    }
}
