/*
 * Multi-select checkbox field whose choices are FieldOption objects built once from the control
 * DTO. The selection is held as a list of those same objects. It changes through user input,
 * through data bindings in SetToBinding, or through XLang results, and every path ends in one
 * validate-and-notify step. An option marked as other carries free text, which is cleared when
 * that option is unchecked and is required by validation while it is selected.
 */
using Claims.Services.FormBuilder.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Busi.Utils;
using VALDANOR.Forms.Responses.Data;

namespace VALDANOR.Forms.Busi.Fields
{
    public class CheckboxField : FormField
    {
        private string _otherText;

        #region Public Methods
        public CheckboxField(ControlUnionDTO dto, ControlResponseUnionDTO response) : base(dto, response)
        {
            // Options must exist before SetValueFromDTO, which picks the selection from them. The
            // two flags below are fixed from the options at construction.
            Options = SetOptionsFromDTO(dto.Options);
            SetValueFromDTO(response);
            HasCalculationXLang = Options.Any(opt => opt.HasSelectionXLang);
            IsCalculatedField = HasCalculatedOption;
        }

        public List<FieldOption> SelectedCheckBoxes { get; private set; }

        public List<FieldOption> Options { get; private set; }

        /// <summary>
        /// SelectedCheckBoxes is a list after construction, because SetValueFromDTO falls back to
        /// an empty response.
        /// </summary>
        public override bool HasValue { get { return SelectedCheckBoxes.Count > 0; } }

        public string OtherText
        {
            get
            {
                return _otherText;
            }

            set
            {
                // This check comes before the root check: without a selected other option, the set
                // throws.
                if (!IsOtherSelected)
                {
                    throw new Exception("Cannot set other text if the other option is not selected");
                }

                Root?.EnsureValuesCanBeAlteredByUserInput(nameof(CheckboxField), Id);

                // Empty text is stored as null. The comparison uses the raw value, and only the
                // stored value is sanitised.
                value = string.IsNullOrEmpty(value) ? null : value;

                if (_otherText != value)
                {
                    _otherText = Sanitizer.Sanitize(value);
                    Validate();
                    NotifyFormElementChanged(new FormFieldChanged(this));
                    RaisePropertyChanged("SelectedCheckBoxes");
                    RaisePropertyChanged("OtherText");
                }
            }
        }

        public bool IsOtherSelected => SelectedCheckBoxes.Any(x => x.IsOther);

        public bool HasCalculatedOption => Options.Any(opt => opt.IsCalculated);

        public bool HasOtherTextBinding => Options.Any(opt => opt.HasOtherTextBinding);

        public override bool IsCalculatedField { get; protected set; }

        public override bool HasCalculationXLang { get; protected set; }

        /// <summary>
        /// True only if at least one selected option is not calculated. A field whose selections
        /// are all calculated cannot be cleared.
        /// </summary>
        public bool CanClearSelections => !IsReadOnlyForm
                                            && !IsCompletedForm
                                            && SelectedCheckBoxes.Any(option => !option.IsCalculated);

        #endregion Public Methods

        #region Overrides
        internal override void SetToBinding()
        {
            Root?.EnsureCanCalcuateForm(nameof(CheckboxField), Id);
            var changed = false;
            Options.ForEach(o =>
            {
                if (o.HasSelectionBinding)
                {
                    var isChecked = o.GetSelectionBindingResponse()?.BoolValue ?? false;
                    // The call comes first so that it still runs once changed is already true. In
                    // the other order, short-circuiting would skip later options.
                    changed = SetSelectedOption(o, isChecked) || changed;
                }
                // Other text is bound only for the other option while it is selected, including
                // one selected earlier in this pass. It is stored without sanitising.
                if (o.HasOtherTextBinding && o.IsOther && SelectedCheckBoxes.Contains(o))
                {
                    var value = o.GetOtherTextBindingResponse()?.StringValue;
                    if (OtherText != value)
                    {
                        _otherText = value;
                        changed = true;
                    }
                }
            });
            // Notification happens once, after every option has been processed.
            if (changed)
            {
                ValidateAndRaiseValueChanges();
            }
        }

        public void SetSelectedOptionAndRaiseChanges(FieldOption fieldOption, bool isChecked)
        {
            Root?.EnsureValuesCanBeAlteredByUserInput(nameof(CheckboxField), Id);
            if (SetSelectedOption(fieldOption, isChecked))
            {
                ValidateAndRaiseValueChanges();
            }
        }

        public void SetSelectedFormsLangOptionsAndRaiseChanges(List<FieldOption> selectedfieldOptions)
        {
            Root?.EnsureCanCalcuateForm(nameof(CheckboxField), Id);
            // Current selections that came from XLang are removed, then the given options are
            // appended as given. They skip the Options membership check that SetSelectedOption
            // makes.
            var selected = SelectedCheckBoxes.Where(x => x.HasSelectionXLang).ToList();
            if (selectedfieldOptions != selected)
            {
                selected.ForEach(option =>
                {
                    SelectedCheckBoxes.Remove(option);
                });
                SelectedCheckBoxes.AddRange(selectedfieldOptions);
                ValidateAndRaiseValueChanges();
            }
        }

        public void ClearSelections()
        {
            Root?.EnsureValuesCanBeAlteredByUserInput(nameof(CheckboxField), Id);
            if (!CanClearSelections)
            {
                return;
            }
            // The ToList copy is needed because SetSelectedOption removes items from
            // SelectedCheckBoxes, which would break direct enumeration. Calculated options stay
            // selected.
            SelectedCheckBoxes
                .Where(option => !option.IsCalculated)
                .ToList()
                .ForEach(opt => SetSelectedOption(opt, false));
            
            ValidateAndRaiseValueChanges();
        }

        public override ControlResponseUnionDTO ToDTO()
        {
            ControlResponseUnionDTO dto = base.ToDTO();
            // Other text is attached only to the option marked as other; every other entry carries
            // null.
            dto.MultipleOptionsValue = SelectedCheckBoxes.Select(x => new OptionResponseDTO { Id = x.Id, OtherText = x.IsOther ? OtherText : null }).ToList();
            return dto;
        }

        public override T AcceptVisitor<T>(IFieldVisitor<T> visitor)
        {
            return visitor.VisitCheckboxField(this);
        }

        #endregion Overrides

        #region Private Methods

        private void ValidateAndRaiseValueChanges()
        {
            Validate();
            NotifyFormElementChanged(new FormFieldChanged(this));
            RaisePropertyChanged("SelectedCheckBoxes");
            RaisePropertyChanged("OtherText");
            RaisePropertyChanged("HasValue");
            RaisePropertyChanged("IsOtherSelected");
            RaisePropertyChanged("CanClearSelections");
        }

        protected override void SetValueFromDTO(ControlResponseUnionDTO newData)
        {
            var newValue = newData?.MultipleOptionsValue ?? new List<OptionResponseDTO>();

            // The selection follows the order of Options, not of the response. Ids that match no
            // option are dropped.
            SelectedCheckBoxes = Options.Where(opt => newValue.Any(y => y.Id == opt.Id)).ToList();

            // Text is read only for the first other option, from the first response entry with its
            // id.
            var otherOption = Options.FirstOrDefault(x => x.IsOther);
            if (otherOption != null)
            {
                var otherOptionId = otherOption.Id;
                _otherText = newValue.FirstOrDefault(x => x.Id == otherOptionId)?.OtherText;
            }

            Validate();
        }

        protected override List<ValidationError> DeriveValidationErrors()
        {
            var validationErrors = base.DeriveValidationErrors();
            // Text is required only while the field is shown and the other option is selected.
            if (IsShown && IsOtherSelected && string.IsNullOrEmpty(OtherText))
            {
                var validationError = new ValidationError(ValidationErrorType.OtherTextRequired, this);
                validationErrors.Add(validationError);
            }
            return validationErrors;
        }

        private bool SetSelectedOption(FieldOption fieldOption, bool isChecked)
        {
            // Unknown options throw. Membership is checked by Id here, while Contains, Add and
            // Remove below use the list's own equality.
            if (!Options.Any(x => x.Id == fieldOption.Id))
            {
                throw new InvalidOperationException("Cannot set Option that does not exist in available options.");
            }
            // Returns true only when the list changed; checking an option that is already checked
            // returns false.
            if (isChecked && !SelectedCheckBoxes.Contains(fieldOption))
            {
                SelectedCheckBoxes.Add(fieldOption);
                return true;
            }
            else if (!isChecked && SelectedCheckBoxes.Contains(fieldOption))
            {
                // Unchecking the other option also clears its text.
                _otherText = fieldOption.IsOther ? null : _otherText;
                SelectedCheckBoxes.Remove(fieldOption);
                return true;
            }
            return false;
        }

        private List<FieldOption> SetOptionsFromDTO(List<ControlOptionDTO> dtoOptions)
        {
            var options = new List<FieldOption>();
            // A null option list gives an empty list. Each option gets this field as its parent.
            dtoOptions?.ForEach(option => options.Add(new FieldOption(option, this)));
            return options;
        }
        #endregion Private Methods
    }
}
