/*
 * Keeps an integer answer through JsonAnswerUtils. A user edit writes the value, clears the
 * required alert and refreshes the form, while a calculated update just stores the expression
 * result.
 */
using Core.Sys.NoRes;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Busi.CustomForms.Models
{
    public class JsonControlIntModel : JsonControlBaseModel
    {
        public JsonControlIntModel([NotNull] JsonFormControl control, JsonGroupModel parentGroup, JsonFormHelper formHelper, EstData estData) : 
            base(control, parentGroup, formHelper, estData)
        {
        }

        public int Answer
        {
            get { return JsonAnswerUtils.GetAnswer_Int(_responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM()); }
            set
            {
                var x = _responseAnswer.IntAnswer;
                // IntAnswer is nullable, so a missing stored answer never equals the new value and
                // the first write always goes through; setting the stored value again skips the
                // save and refresh.
                if (x != value)
                {
                    JsonAnswerUtils.SetAnswer_Int(value, _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM());
                    RequiredAlertApplies = false;
                    FormHelper.RefreshFormAndSaveAfterAnswerChange(_parentGroup.GroupId, _parentGroup.InstanceId, Id);
                }
            }
        }

        internal override void UpdateCalculatedResponse()
        {
            JsonAnswerUtils.SetAnswer_Int(ExpressionEvaluator.GetResultOfIntExpression(_control.Expression, _expressionSources, FormHelper.LogicCultureInfo), _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM());
        }
    }
}
