/*
 * Builds the control models for one group instance in field order, picking a model class from each
 * field's component name. Visibility comes from the parent group, so every instance of a group
 * shares it. The required flags are computed over the controls on each access.
 */
using System.Collections.Generic;
using System.Linq;
using Claims.Services.FormBuilder.Data.Enums;
using Core.Sys.NoRes;
using VALDANOR.Forms.Busi;
using VALDANOR.Forms.Busi.Fields;
using Shared.Forms.Interface;
using Ixrerio.Busi.EstimateData;

namespace Shared.Forms
{
    public class GroupModel : IFormGroupModel
    {
        private readonly EstData _estData;
        private readonly FormGroup _group;
        private readonly FormGroupInstance _instance;

        public List<IFormBaseControlModel> Controls { get; } = new();
        public IFormGroupContainerModel ParentContainer { get; }
        public string GroupId { get; }
        public string InstanceId { get; }
        /// <summary>
        /// Read from the parent group, not the instance, so all instances of a group show or hide
        /// together.
        /// </summary>
        public bool ShowGroup => _group.IsShown;
        private bool _isReadOnly;
        public bool IsReadOnly => _isReadOnly;
        public bool HasRequiredControls => Controls.Any(c => c.IsCurrentlyRequired);
        public bool HasControlWithRequiredAlert => Controls.Any(c => c.RequiredAlertApplies);

        public GroupModel([NotNull] FormGroupInstance instance, IFormGroupContainerModel parentContainer, EstData estData)
        {
            _group          = instance.ParentGroup;
            _instance       = instance;
            ParentContainer = parentContainer;
            _estData        = estData;
            InstanceId      = instance.Id;
            GroupId         = instance.ParentGroup.Id;

            InitControls();
        }

        private void InitControls()
        {
            foreach (FormField control in _instance.Fields)
            {
                // Each case casts to the matching field type, so a field whose component name
                // disagrees with its class throws InvalidCastException.
                switch (control.Component)
                {
                    case "Header":
                    case "TextBlock":
                    case "TextBox":
                        Controls.Add(new ControlTextModel(control, this, _estData));
                        break;
                    case "AttachImage":
                        Controls.Add(new ControlAttachmentsModel((AttachmentField)control, this, _estData));
                        break;
                    case "Checkbox":
                        Controls.Add(new ControlMultiSelectionModel((CheckboxField)control, this, _estData));
                        break;
                    case "Date":
                        Controls.Add(new ControlDateModel((DateField)control, this, _estData));
                        break;
                    case "Number":
                        ControlBaseModel numberField = GetNumberControlModel((NumberField)control);
                        Controls.Add(numberField);
                        break;
                    case "Radio":
                    case "Dropdown":
                        Controls.Add(new ControlSelectionModel((SingleOptionSelectField)control, this, _estData));
                        break;
                    case "Signature":
                        Controls.Add(new ControlSignatureModel((SignatureField)control, this, _estData));
                        break;
                    default:
                        // Unknown control type. Show as text
                        Controls.Add(new ControlTextModel(control, this, _estData));
                        break;
                }
            }
        }

        /// <summary>
        /// Measurement format gets the measurement model; every other number format gets the double
        /// model.
        /// </summary>
        private ControlBaseModel GetNumberControlModel(NumberField control)
        {
            if (control.Format is FormatType.Measurement)
            {
                return new ControlMeasurementModel(control, this, _estData);
            }

            return new ControlDoubleModel(control, this, _estData);
        }
    }
}
