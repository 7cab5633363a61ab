/*
 * Reads and writes a date or date-time answer through JsonAnswerUtils against the estimate
 * document. A control flagged AutoFill gets the current time stored at construction if it has no
 * answer yet. A user edit stores the value, clears the required alert once the needed parts are
 * set, and then triggers a form refresh and save.
 */
using System;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Busi.CustomForms.Models
{
    using Core.Sys.NoRes;

    public class JsonControlDateModel : JsonControlBaseModel
    {
        public JsonControlDateModel([NotNull] JsonFormControl control, JsonGroupModel parentGroup, JsonFormHelper formHelper, EstData estData) :
            base(control, parentGroup, formHelper, estData)
        {
            AutoFillDate();
        }

        // The general data provider that finds the property's time zone from its postal code. This program builds no
        // IGeneralDataProvider yet (063's Xm8GeneralDataProvider stays out of the build), so none is given and the
        // answers are shown and stored in the machine's zone, NodaTimeHelper's fallback.
        private static Jalterel.Core.Project.Busi.IGeneralDataProvider GeneralDataProvider => null;

        private void AutoFillDate()
        {
            // AutoFill is a nullable flag, so only an explicit true fills the answer, and an
            // existing answer is never overwritten.
            if (_control.AutoFill == true)
            {
                var existingAnswer = JsonAnswerUtils.GetAnswer_DateTime(_responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM(), GeneralDataProvider);
                if (existingAnswer == null)
                {
                    JsonAnswerUtils.SetAnswer_DateTime(DateTime.Now, _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM(), GeneralDataProvider, hasDateNull: false, hasTimeNull: false);
                }
            }
        }

        public void SetAnswer_DateTime(DateTime dateTime, bool isDateNull, bool isTimeNull)
        {
            JsonAnswerUtils.SetAnswer_DateTime(dateTime, _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM(), GeneralDataProvider, isDateNull, isTimeNull);
            SetRequired(isDateNull, isTimeNull);
            FormHelper.RefreshFormAndSaveAfterAnswerChange(_parentGroup.GroupId, _parentGroup.InstanceId, Id);
        }

        private void SetRequired(bool isDateNull, bool isTimeNull)
        {
            // The time part matters only for DateTime-type controls: a Date control with a date
            // and no time counts as set, while a DateTime control with no time does not. This step
            // only clears the alert and never sets it.
            var dateTimeSet = !isDateNull && (!ShowTimeEntry || !isTimeNull);
            if (dateTimeSet)
            {
                RequiredAlertApplies = false;
            }
        }

        public Jalterel.Core.Project.CustomForms.Json.Enums.DateType? DateType => _control.DateType;

        public bool ShowTimeEntry => DateType.HasValue && DateType.Value == Jalterel.Core.Project.CustomForms.Json.Enums.DateType.DateTime;

        public DateTime? Answer => JsonAnswerUtils.GetAnswer_DateTime(_responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM(), GeneralDataProvider);

        internal override void UpdateCalculatedResponse()
        {
            var result = ExpressionEvaluator.GetResultOfDateTimeExpression(_control.Expression, _expressionSources, FormHelper.LogicCultureInfo);
            // A null expression result is stored with both date and time marked null. Unlike a
            // user edit, this path neither clears the alert nor refreshes the form.
            JsonAnswerUtils.SetAnswer_DateTime(result, _responseAnswer, _control, FormHelper.FormEstData, _estData.EstimateDoc.GetDOM(), GeneralDataProvider, hasDateNull: result == null, hasTimeNull:result == null);
        }
    }
}
