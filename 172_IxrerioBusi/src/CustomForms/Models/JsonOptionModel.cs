/*
 * Wraps one option of a selection form control and tracks whether it is selected and any free text
 * typed for an "other" option. The public setters report each change to the parent control through
 * OnAnswerChange. The Silently methods change the same state without that call, and are used when
 * loading saved answers and when applying calculated selections. Options with a selection
 * expression get their state from UpdateCalculatedResponse, which evaluates the expression against
 * sources prepared once in the constructor. MapAsOptionAnswer then turns the current state into a
 * ResponseOption.
 */
using Core.Sys.NoRes;
using Ixrerio.Data;
using Ixrerio.Data.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Busi.CustomForms.Models
{
    public class JsonOptionModel
    {
        readonly JsonFormControlOption _option;
        readonly ExpressionSources _selectionExpressionSources;

        bool _selected;
        string _otherText;

        public JsonOptionModel(
            [NotNull]JsonFormControlOption option,
            JsonControlSelectionModel parentControl,
            JsonFormHelper formHelper)
        {
            _option = option;
            FormHelper = formHelper;
            Control = parentControl;

            // The sources are keyed by the parent's group and instance ids plus a combined id; for
            // example, control "c1" and option "o2" give "c1_o2".
            _selectionExpressionSources = formHelper.GetSources(parentControl.GetGroupId(), parentControl.GetInstanceId(), string.Format("{0}_{1}", parentControl.Id, option.Id), option.SelectionExpression);
        }

        public JsonFormHelper FormHelper { get; }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                Control.OnAnswerChange();
            }
        }

        public string OtherText
        {
            get { return _otherText; }
            set
            {
                _otherText = value;
                Control.OnAnswerChange();
            }
        }

        public bool IsSelectedAndEditable
        {
            get { return Selected && IsDirectlyEditable; }
        }

        public JsonControlSelectionModel Control { get; }

        public string Id
        {
            get
            {
                return _option.Id;
            }
        }

        public string Name
        {
            get
            {
                return _option.Name.ToString(FormHelper.CultureCode);
            }
        }

        public string NameForLogic
        {
            get
            {
                // use the logic culture for the name, we don't want to
                // reference anything that will be translated
                return _option.Name.ToString(FormHelper.LogicCultureInfo.Name);
            }
        }

        public double Value
        {
            get
            {
                // An option without a value counts as 0.
                return _option.Value ?? 0;
            }
        }

        public bool IsOther
        {
            // Only an explicit true counts, so a null IsOther reads as false.
            get { return _option.IsOther == true; }
        }

        public bool IsDirectlyEditable
        {
            get
            {
                // Every condition must hold, so an option with a selection expression is never
                // directly editable, because UpdateCalculatedResponse sets its state.
                return Control.IsEditingAllowed && 
                    !JsonAnswerUtils.IsOneWayBindingToEstimate(_option.BindingToText) &&
                    !JsonAnswerUtils.IsOneWayBindingToEstimate(_option.BindingToSelected) &&
                    _option.SelectionExpression == null;
            }
        }

        internal void SetOptFromAnswerInEstData(Jalterel.Core.Project.CustomForms.Json.IResponseOption answerData)
        {
            // A loaded answer is applied without notifying the parent control.
            SilentlySetSelected(true);
            if (IsOther)
            {
                SilentlySetOtherText(answerData.Name);
            }
        }

        public void SilentlySetSelected(bool selected)
        {
            _selected = selected;
        }

        public void SilentlySetOtherText(string text)
        {
            _otherText = text;
        }

        internal void UpdateCalculatedResponse()
        {
            // no expression to evaluate
            if (_option.SelectionExpression == null)
                return;

            // The result is evaluated with the logic culture and stored without calling
            // OnAnswerChange.
            SilentlySetSelected(
                ExpressionEvaluator.GetResultOfBoolExpression(_option.SelectionExpression, _selectionExpressionSources, 
                FormHelper.LogicCultureInfo));
        }

        internal ResponseOption MapAsOptionAnswer()
        {
            // For an "other" option, both names carry the typed OtherText, which stays null if it
            // was never set; otherwise the display name and the logic-culture name are used.
            var answerOption = new ResponseOption
            {
                Id = Id,
                IsOther = IsOther,
                Name = IsOther ? OtherText : Name,
                NameForLogic = IsOther ? OtherText : NameForLogic,
                Value = Value,
            };

            return answerOption;
        }
    }
}
