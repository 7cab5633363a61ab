/*
 * Wraps a checkbox field as a multi-select model. Each field option becomes an option model, and
 * option toggles pass back to the field one option at a time.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Shared.Forms.Interface;
using VALDANOR.Forms.Busi.Fields;
using Ixrerio.Busi.EstimateData;

namespace Shared.Forms
{
    public class ControlMultiSelectionModel : ControlBaseModel, IFormControlMultiSelectionModel
    {
        internal CheckboxField CheckboxControl;
        public List<IFormOptionModel> Options { get; }

        public ControlMultiSelectionModel([NotNull] CheckboxField control, GroupModel parentGroup, EstData estData) : base(control, parentGroup, estData)
        {
            CheckboxControl = control;
            // When the field has no option list, Options stays null rather than empty.
            if (CheckboxControl.Options != null) {
                Options = new List<IFormOptionModel>();
                InitOptions();
            }
        }

        public string OtherText
        {
            get { return CheckboxControl.OtherText; }
            set { CheckboxControl.OtherText = value; }
        }

        private void InitOptions() {
            // Each option carries the culture code and this control's id.
            Options.AddRange(CheckboxControl.Options.Select(o => new OptionModel(o, this, _estData.Xm8State.CultureCode, _control.Id)));
        }

        public void OnOptionSelected(IFormOptionModel option, bool selected)
        {
            // The option must be an OptionModel; any other type yields null and fails on the call.
            FieldOption fieldOption = (option as OptionModel).GetFieldOption();
            CheckboxControl.SetSelectedOptionAndRaiseChanges(fieldOption, selected);
        }
    }
}
