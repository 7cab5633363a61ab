/*
 * Keeps a double answer through JsonAnswerUtils. A user edit writes the value, clears the required
 * alert and refreshes the form, while a calculated update writes the expression result directly.
 */
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Busi.CustomForms.Models
{
    public class JsonControlDoubleModel : JsonControlBaseModel
    {
        public JsonControlDoubleModel([NotNull] JsonFormControl control, JsonGroupModel parentGroup, JsonFormHelper formHelper, EstData estData) : 
            base(control, parentGroup, formHelper, estData)
        {
        }

        public double Answer
        {
            get { return JsonAnswerUtils.GetAnswer_Double(_responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM()); }
            set
            {
                // Writes only when there is no stored answer yet or CompareDoubles reports a
                // difference, so setting the same value again triggers no save or refresh.
                if (!_responseAnswer.DoubleAnswer.HasValue || Jalterel.Core.Calculations.SysMath.CompareDoubles(_responseAnswer.DoubleAnswer.Value, value) != 0)
                {
                    JsonAnswerUtils.SetAnswer_Double(value, _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM());
                    RequiredAlertApplies = false;
                    FormHelper.RefreshFormAndSaveAfterAnswerChange(_parentGroup.GroupId, _parentGroup.InstanceId, Id);
                }
            }
        }

        internal override void UpdateCalculatedResponse()
        {
            // Calculated results skip the setter's change check, alert clearing and refresh.
            JsonAnswerUtils.SetAnswer_Double(ExpressionEvaluator.GetResultOfDoubleExpression(_control.Expression, _expressionSources, FormHelper.LogicCultureInfo), _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM());
        }
    }
}
