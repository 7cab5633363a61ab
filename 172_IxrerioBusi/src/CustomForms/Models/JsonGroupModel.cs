/*
 * Wraps one instance of a template group: it builds a control model for each control in the
 * group's ControlOrder, choosing the model class from the control type and, for numbers, from the
 * number type. Visibility comes from the group's logic expression, evaluated each time ShowGroup
 * is read. Duplicate ordering and instance counts are read from the shared FormHelper's
 * FormEstData, and read-only state, required validation and expression recalculation are forwarded
 * to every control.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Project.CustomForms.Json.Enums;

using Ixrerio.Data.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Busi.CustomForms.Models
{
    /// <summary>
    /// No corresponding JSON element. Used by formId JsonFormModel to wrap the JsonControlBaseModel models
    /// <remarks>Corresponds to the formId Group element in CustomForms.json</remarks>
    /// </summary>
    public class JsonGroupModel
    {
        private readonly EstimateData.EstData _estData;
        private readonly JsonFormGroup _group;

        private readonly ExpressionSources _showSources;

        public JsonGroupModel([NotNull] string instanceId, [NotNull] JsonFormGroup group, JsonFormHelper formHelper, EstimateData.EstData estData)
        {
            _group = group;
            FormHelper = formHelper;
            _estData = estData;
            // Expression sources for the group's Logic, used by ShowGroup.
            _showSources = formHelper.GetSources(GroupId, InstanceId, group.Id, group.Logic);

            InstanceId = instanceId;
            GroupId = group.Id;


            Controls = new List<JsonControlBaseModel>();
            InitControls();

            // JsonFormModel sets this later through SetReadOnlyStatus when the read-only status
            // changes.
            IsReadOnly = false; //Is set separately
        }

        public JsonFormHelper FormHelper { get; }
        public string GroupId { get; }
        public string InstanceId { get; }

        public bool ShowGroup
        {
            get
            {
                // A group with no LogicAction is always shown.
                if (_group.LogicAction.HasValue)
                {
                    return ExpressionEvaluator.ShowItem(_group.LogicAction.Value, _group.Logic, _showSources, FormHelper.LogicCultureInfo);
                }
                return true;
            }
        }

        public bool IsReadOnly { get; set; }
        public bool HasRequiredControls => Controls.Any(c => c.IsCurrentlyRequired);
        public bool HasControlWithRequiredAlert => Controls.Any(c => c.RequiredAlertApplies);

        /// <summary>
        /// A non-duplicatable group always reports 1.
        /// </summary>
        public int DuplicateOrder => Duplicatable ? FormHelper.FormEstData.GetOrderNumberOfGroupInstance(_group.Id, InstanceId) : 1;
        /// <summary>
        /// The 9th instance shows a badge, but the 10th and later ones do not.
        /// </summary>
        public bool ShowDuplicateOrderBadge => Duplicatable && DuplicateOrder < 10;
        /// <summary>
        /// The subtitle appears only while more than one instance of this group exists.
        /// </summary>
        public bool ShowSubTitle => Duplicatable && FormHelper.FormEstData.GetCountOfGroupInstances(_group.Id) > 1;
        public bool ShowAddGroupInstance => !IsReadOnly && Duplicatable;
        /// <summary>
        /// Hidden for a single instance, which matches JsonFormModel.RemoveGroupModel refusing to
        /// remove the last instance.
        /// </summary>
        public bool ShowRemoveGroupInstance => !IsReadOnly && Duplicatable && FormHelper.FormEstData.GetCountOfGroupInstances(_group.Id) > 1;
        public bool ShowDescription => !string.IsNullOrEmpty(Description);

        public List<JsonControlBaseModel> Controls { get; }
 

        /// <summary>
		/// In the user's current culture code.
        /// </summary>
        public string Name => _group.Name?.ToString(FormHelper.CultureCode);
        /// <summary>
        /// In the user's current culture code.
        /// </summary>
        public string Description => _group.Description?.ToString(FormHelper.CultureCode);

		public bool Duplicatable => _group.Duplicatable ?? false;

		/// <summary>
		/// Creates data for a fresh instance id in the helper, passing this instance's id too, and
		/// returns a model over the same template group; JsonFormModel.DuplicateGroupModel places
		/// it in the list.
		/// </summary>
		public JsonGroupModel CreateNewInstance()
		{
			string instanceId = JsonFormUtils.GetNewInstanceId();

            FormHelper.CreateDataForNewGroupInstance(_group, instanceId, InstanceId);
			return new JsonGroupModel(instanceId, _group, FormHelper, _estData);
		}

        private void InitControls()
        {
            foreach (var cntrlId in _group.ControlOrder)
            {
                var cntrl = (JsonFormControl) _group.Controls[cntrlId];
                JsonControlBaseModel model;
                // Checkbox maps to the multi-selection model, Radio to the base selection model,
                // and TextBox, TextArea and any unlisted type fall through to the text model.
                switch (cntrl.Type)
                {
                    case ComponentType.AttachImage:
                        model = new JsonControlAttachmentsModel(cntrl, this, FormHelper, _estData);
                        break;
                    case ComponentType.Checkbox:
                        model = new JsonControlMultiSelectionModel(cntrl, this, FormHelper, _estData);
                        break;
                    case ComponentType.Date:
                        model = new JsonControlDateModel(cntrl, this, FormHelper, _estData);
                        break;
                    case ComponentType.Dropdown:
                        model = new JsonControlDropdownModel(cntrl, this, FormHelper, _estData);
                        break;
                    case ComponentType.Number:
                        model = GetNumberControlModel(cntrl);
                        break;
                    case ComponentType.Radio:
                        model = new JsonControlSelectionModel(cntrl, this, FormHelper, _estData);
                        break;
                    case ComponentType.Signature:
                        model = new JsonControlSignatureModel(cntrl, this, FormHelper, _estData);
                        break;
                    case ComponentType.TextBox:
                    case ComponentType.TextArea:
                    default:
                        model = new JsonControlTextModel(cntrl, this, FormHelper, _estData);
                        break;
                }
                Controls.Add(model);
            }

        }


        /// <summary>
        /// No NumberType, or a value other than Int or Measurement, gives the double model; Int
        /// gives the int model and Measurement the measurement model.
        /// </summary>
        private JsonControlBaseModel GetNumberControlModel(JsonFormControl control)
        {
            if (!control.NumberType.HasValue)
            {
                return new JsonControlDoubleModel(control, this, FormHelper, _estData);
            }

            if (control.NumberType.Value == NumberType.Int)
            {
                return new JsonControlIntModel(control, this, FormHelper, _estData);
            }

            if (control.NumberType.Value == NumberType.Measurement)
            {
                return new JsonControlMeasurementModel(control, this, FormHelper, _estData);
            }
            return new JsonControlDoubleModel(control, this, FormHelper, _estData);

        }

        public void ValidateRequiredControls()
        {
            // Each control checks its own required rule; nothing here filters by visibility.
            Controls.ForEach(c => c.ValidateForRequired());
        }

        internal void SetReadOnlyStatus(bool isReadOnlyStatus)
        {
            IsReadOnly = isReadOnlyStatus;
            // The group flag and every control receive the same status.
            Controls.ForEach(control => control.SetReadOnlyStatus(isReadOnlyStatus));
        }

        internal void UpdateCalculatedResponses()
        {
            // Only controls with HasExpression are recalculated; for a multi-selection this
            // includes a control whose only expressions sit on its options.
            Controls.Where(c => c.HasExpression).ForEach(control => control.UpdateCalculatedResponse());
        }
    }
}
