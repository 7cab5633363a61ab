/*
 * Wraps a single-choice field as a selection model in which at most one option holds the value.
 * Selecting replaces it, and deselecting clears it.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Shared.Forms.Interface;
using VALDANOR.Forms.Busi.Fields;
using Ixrerio.Busi.EstimateData;

namespace Shared.Forms
{
    public class ControlSelectionModel : ControlBaseModel, IFormControlSelectionModel
    {
        internal SingleOptionSelectField SingleOptionSelectControl;
           
        public ControlSelectionModel([NotNull] SingleOptionSelectField control, GroupModel parentGroup, EstData estData) : base(control, parentGroup, estData)
        {
            SingleOptionSelectControl = control;
            // Options stays null when the field has no option list.
            if (SingleOptionSelectControl.Options != null) {
                Options = new List<IFormOptionModel>();
                InitOptions();
            }
        }

        private void InitOptions() {
            Options.AddRange(SingleOptionSelectControl.Options.Select(o => new OptionModel(o, this, _estData.Xm8State.CultureCode, _control.Id)));
        }

        public List<IFormOptionModel> Options { get; }

        public string OtherText
        {
            get { return SingleOptionSelectControl.OtherText; }
            set { SingleOptionSelectControl.OtherText = value; }
        }

        public void OnOptionSelected(IFormOptionModel option, bool selected)
        {
            if (selected)
            {
                // The explicit cast throws for any option that is not an OptionModel.
                OptionModel optionModel = (OptionModel) option;
                // The new option replaces any previous value, so one choice at most is held.
                SingleOptionSelectControl.Value = optionModel.GetFieldOption();
            }
            else
            {
                // Deselecting clears the value whichever option is passed; deselecting B while A
                // is selected also clears A.
                SingleOptionSelectControl.Value = null;
            }
        }
    }
}
