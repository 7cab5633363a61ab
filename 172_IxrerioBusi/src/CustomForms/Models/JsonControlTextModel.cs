/*
 * Reads and writes a free-text answer through JsonAnswerUtils, which also receives the form's
 * estimate data and the estimate DOM, and asks the shared FormHelper to refresh and save only when
 * the text actually changes. Calculated text controls instead take their value from an evaluated
 * string expression.
 */
using Core.Sys.NoRes;

using Ixrerio.Data.CustomForms.Json;

namespace Ixrerio.Busi.CustomForms.Models
{
    /// <summary>
    /// Viewmodel for controls formId Text, type Text  in CustomForms.json
    /// Most controls are Text type
    /// </summary>
    public class JsonControlTextModel : JsonControlBaseModel
    {
        public JsonControlTextModel(
            [NotNull] JsonFormControl control,
            JsonGroupModel parentGroup,
            JsonFormHelper formHelper,
            EstimateData.EstData estData)
            : base(control, parentGroup, formHelper, estData)
        {
        }

        public string Answer
        {
            get => JsonAnswerUtils.GetAnswer_Text(_responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM());
            set
            {
                // The comparison is against the stored TextAnswer rather than the Answer getter,
                // so assigning the value already stored skips both the write and the refresh.
                if (_responseAnswer.TextAnswer != value)
                {
                    JsonAnswerUtils.SetAnswer_Text(value, _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM());
                    if (string.IsNullOrEmpty(value))
                    {
                        RequiredAlertApplies = false;
                    }
                    FormHelper.RefreshFormAndSaveAfterAnswerChange(_parentGroup.GroupId, _parentGroup.InstanceId, Id);
                }
            }
        }

        public bool IsMultiLine => _control.IsMultiLine ?? false;

        /// <summary>
        /// Writes the expression result without a refresh or save;
        /// JsonFormModel.UpdateCalculatedResponses reaches this through the group, and only for
        /// controls whose HasExpression is true.
        /// </summary>
        internal override void UpdateCalculatedResponse()
        {
            JsonAnswerUtils.SetAnswer_Text(
                ExpressionEvaluator.GetResultOfStringExpression(_control.Expression, _expressionSources, FormHelper.LogicCultureInfo), 
                _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM());
        }
    }
}
