/*
 * Adapts one field option for a selection control. The selected state is read from the owning
 * control's current value, and writes are passed to the control's OnOptionSelected.
 */
using Core.Sys.NoRes;
using Shared.Forms.Interface;
using VALDANOR.Forms.Busi.Fields;

namespace Shared.Forms
{
    public class OptionModel : IFormOptionModel
    {
        private readonly FieldOption _option;
        private string _cultureCode;

        public OptionModel([NotNull] FieldOption option, IFormControlSelectionModel parentControl,
                          string cultureCode, string controlId)
        {
            _option = option;
            _cultureCode = cultureCode;
            Control = parentControl;
        }

        public bool Selected
        {
            // A single-select matches when the option is the current value, and a multi-select
            // matches when the option is among the selected boxes. Any other control type reports
            // false.
            get => Control switch
            {
                ControlSelectionModel selection => selection.SingleOptionSelectControl.Value == _option,
                ControlMultiSelectionModel multiSelection => multiSelection.CheckboxControl.SelectedCheckBoxes.Contains(_option),
                _ => false,
            };
            set => Control.OnOptionSelected(this, value);
        }

        public IFormControlSelectionModel Control { get; }

        public string ModelId => _option.Id;
        /// <summary>
        /// Other options show the shared resource text instead of their own rendered name.
        /// </summary>
        public string Name => IsOther ? Res.RS.OTHER : _option.Name.Render(_cultureCode);
        public bool IsOther => _option.IsOther;
        /// <summary>
        /// Requires both editing on the control and an option that is not calculated.
        /// </summary>
        public bool IsDirectlyEditable => Control.IsEditingAllowed && !_option.IsCalculated;

        internal FieldOption GetFieldOption()
        {
            return _option;
        }
    }
}
