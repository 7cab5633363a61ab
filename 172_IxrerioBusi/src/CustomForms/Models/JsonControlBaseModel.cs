/*
 * Holds the shared state and behaviour of one form control inside a group instance: the control
 * definition, its stored response, and the expression sources for its show logic and its value
 * expression. Visibility is recomputed on every read of ShowControl and written back to the
 * response. The required flags only apply while the control is shown. Editing is allowed only for
 * controls with no value expression and no one-way binding to the estimate; subclasses add typed
 * answers and override validation and calculated updates.
 */
using Core.Sys.NoRes;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Busi.CustomForms.Models
{
    public class JsonControlBaseModel
    {
        protected readonly JsonFormControl _control;
        protected readonly JsonGroupModel _parentGroup;
        protected readonly EstData _estData;
        protected readonly ResponseAnswer _responseAnswer;

        protected readonly ExpressionSources _expressionSources;
        private readonly ExpressionSources _showSources;

        private bool _isEditingAllowed;
        private bool _requiredAlertApplies;

        public JsonControlBaseModel([NotNull] JsonFormControl control, JsonGroupModel parentGroup, JsonFormHelper formHelper, EstData estData)
        {
            _control = control;
            FormHelper = formHelper;
            _parentGroup = parentGroup;
            _estData = estData;
            _isEditingAllowed = CanControlCanBeEdited();
            // The response is looked up by group id, instance id and control id, so the form's
            // responses must already hold an entry for this control, and the cast expects that
            // entry to be a ResponseAnswer.
            _responseAnswer = (ResponseAnswer)FormHelper.FormEstData.Responses.Groups[parentGroup.GroupId].GroupInstances[parentGroup.InstanceId].Answers[control.Id];
            _showSources = formHelper.GetSources(parentGroup.GroupId, parentGroup.InstanceId, control.Id, control.Logic);
            _expressionSources = formHelper.GetSources(parentGroup.GroupId, parentGroup.InstanceId, control.Id, control.Expression);
        }

        public bool CanControlCanBeEdited()
        {
            return _control.Expression == null && !JsonAnswerUtils.IsOneWayBindingToEstimate(_control.BindingToAnswer);
        }

        public virtual void ValidateAnswer()
        {
            ValidateForRequired();
        }

        internal virtual void ValidateForRequired()
        {
            RequiredAlertApplies = _responseAnswer.AlertForRequiredApplies();
        }

        private bool GetShowControlAndStore()
        {
            // A hidden group hides every control and, through &&, skips evaluating the control's
            // logic. A control with no LogicAction is shown whenever its group is.
            var show = _parentGroup.ShowGroup && (_control.LogicAction == null || ExpressionEvaluator.ShowItem(_control.LogicAction.Value, _control.Logic, _showSources, FormHelper.LogicCultureInfo));
            _responseAnswer.IsShown = show;
            return show;
        }

        public JsonFormHelper FormHelper { get; }

        public bool IsLabelBlank => string.IsNullOrEmpty(Label);

        /// <summary>
        /// Reading this has a side effect: each read re-evaluates the logic and sets IsShown on the
        /// response.
        /// </summary>
        public virtual bool ShowControl => GetShowControlAndStore();

        public bool IsEditingAllowed
        {
            get { return _isEditingAllowed; }
            set
            {
                // A change is ignored for controls that are calculated or one-way bound, so they
                // stay read-only whatever SetReadOnlyStatus asks.
                if (value != _isEditingAllowed && CanControlCanBeEdited())
                {
                    _isEditingAllowed = value;
                }
            }
        }

        public bool RequiredAlertApplies
        {
            // The stored flag is masked by visibility, so a hidden control reports no alert;
            // reading it also refreshes IsShown through ShowControl.
            get { return _requiredAlertApplies && ShowControl; }
            set
            {
                if (value != _requiredAlertApplies)
                {
                    _requiredAlertApplies = value;
                }
            }
        }

        public virtual bool HasExpression => _control.Expression != null;

        public bool HasLookupAnswer => HasExpression || HasBinding;

        public virtual bool HasBinding => JsonAnswerUtils.IsValidBindingToEstimate(_control.BindingToAnswer);

        public string Label => _control.Label?.ToString(FormHelper.CultureCode);

        public string Description => _control.Description?.ToString(FormHelper.CultureCode);

        public bool HasDescription => !string.IsNullOrEmpty(Description);

        public Jalterel.Core.Project.CustomForms.Json.Enums.ComponentType Type => _control.Type;

        public string Id => _control.Id;

        public bool IsRequired => _control.Required ?? false;
        public bool IsCurrentlyRequired => IsRequired && ShowControl;

        public Jalterel.Core.Project.CustomForms.Json.Enums.NumberType? NumberType => _control.NumberType;

        internal virtual void UpdateCalculatedResponse() { }

        internal void SetReadOnlyStatus(bool isReadOnlyStatus)
        {
            IsEditingAllowed = !isReadOnlyStatus;
        }
    }
}
