using Core.Sys.NoRes;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Ixrerio.Data.CustomForms.Json;

namespace Ixrerio.Busi.CustomForms.Models
{
    /// <summary>
    /// Viewmodel for controls formId Number, type Measurement in CustomForms.json 
    /// </summary>
    public class JsonControlMeasurementModel : JsonControlBaseModel
    {
        private readonly bool _isMetric;

        public JsonControlMeasurementModel(
            [NotNull] JsonFormControl control,

            JsonGroupModel parentGroup, 
            JsonFormHelper formHelper,
            EstimateData.EstData estData) 
            : base(control, parentGroup, formHelper, estData)
        {
            _isMetric = estData.Xm8State.IsGlobalVersion;
        }

        /// <summary>
        /// For the system spinner
        /// </summary>
        public SketchDimensionUnit SpinnerUnit => _isMetric ? SketchDimensionUnit.Centimeters : SketchDimensionUnit.Inch;
        /// <summary>
        /// For the system spinner - the increment for pressing the increment/decrement buttons
        /// </summary>
        public double SpinnerIncrement => _isMetric ? 50 : 127;

        /// <summary>
        /// Reads go through JsonAnswerUtils rather than DoubleAnswer directly, so the shown value
        /// can differ from the stored double.
        /// </summary>
        public double Answer
        {
            get => JsonAnswerUtils.GetAnswer_Double(_responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM());
            set
            {
                // Writes only when no answer exists yet or the value differs per
                // SysMath.CompareDoubles, so re-setting the same number neither saves nor
                // refreshes the form.
                if (!_responseAnswer.DoubleAnswer.HasValue || SysMath.CompareDoubles(_responseAnswer.DoubleAnswer.Value, value) != 0)
                {
                    // Setting an unanswered field to 0 leaves any required alert in place, so a
                    // default zero does not count as answering.
                    if (!_responseAnswer.DoubleAnswer.HasValue && SysMath.CompareDoubles(0, value) != 0)
                    {
                        //Never set before, so if they are changing the answer to a non-0 value, then the required validation does not apply
                        RequiredAlertApplies = false;
                    }
					JsonAnswerUtils.SetAnswer_Double(value, _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM() );
                    FormHelper.RefreshFormAndSaveAfterAnswerChange(_parentGroup.GroupId, _parentGroup.InstanceId, Id);
                }
            }
        }

        /// <summary>
        /// Overwrites the stored answer with the expression result each time, so a calculated
        /// measurement drops any value typed by the user.
        /// </summary>
        internal override void UpdateCalculatedResponse()
        {
            JsonAnswerUtils.SetAnswer_Double(
                ExpressionEvaluator.GetResultOfDoubleExpression(_control.Expression, _expressionSources, FormHelper.LogicCultureInfo), 
                _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM());
        }
    }
}
