/*
 * Serves as the base for fields where at most one FieldOption can be chosen, built from the
 * template's option list with each option pointing back to this field. The selection changes
 * through the Value setter, through ClearSelection, or through SetToBinding, which matches the
 * bound string against option names rendered in the form's logic culture. Each real change drops
 * any other text, validates and raises the change events. OtherText can only be set while an
 * IsOther option is selected, and validation adds an error when such an option has no text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Busi.Utils;
using VALDANOR.Forms.Responses.Data;
using Claims.Services.FormBuilder.Data;

namespace VALDANOR.Forms.Busi.Fields
{
    public abstract class SingleOptionSelectField : FormField
    {
        public SingleOptionSelectField(ControlUnionDTO dto, ControlResponseUnionDTO response) : base(dto, response)
        {
            Options = new List<FieldOption>();
            // Options must be filled before SetValueFromDTO runs, because it looks up the saved
            // option by id.
            dto.Options?.ForEach(delegate (ControlOptionDTO option)
            {
                Options.Add(new FieldOption(option, this));
                return;
            });
            SetValueFromDTO(response);
        }

        public FieldOption Value
        {
            get
            {
                return _value;
            }
            set
            {
                Root?.EnsureValuesCanBeAlteredByUserInput("SingleOptionSelectField", Id);
                // Accepts null or an option whose Id matches one in Options. Because the match is
                // by Id, a different object with the same Id is allowed and is what gets stored.
                if (!Options.Any((FieldOption x) => x.Id == value?.Id) && value != null)
                {
                    throw new InvalidOperationException("Cannot set Option that does not exist in available options.");
                }
                // The comparison is by Id, so re-selecting the same option keeps the current
                // OtherText, while a new choice clears it.
                if (_value?.Id != value?.Id)
                {
                    _value = value;
                    _otherText = null;
                    ValidateAndRaiseValueChanges();
                }
            }
        }

        public string OtherText
        {
            get
            {
                return _otherText;
            }
            set
            {
                Root?.EnsureValuesCanBeAlteredByUserInput("SingleOptionSelectField", Id);

                // Other text requires a selected IsOther option; otherwise the setter throws.
                if (Value == null || !Value.IsOther)
                {
                    throw new InvalidOperationException("Cannot set IsOtherText when IsOther is not selected.");
                }
                // Empty input becomes null. The comparison uses this unsanitized text, while the
                // sanitized text is what gets stored.
                string value2 = string.IsNullOrEmpty(value) ? null : value;
                if (_otherText != value2)
                {
                    _otherText = Utils.Sanitizer.Sanitize(value2);
                    Validate();
                    NotifyFormElementChanged(new FormFieldChanged(this));
                    RaisePropertyChanged("OtherText");
                }
            }
        }

        public System.Collections.Generic.List<FieldOption> Options { get; private set; }

        public override bool HasValue => !string.IsNullOrEmpty(Value?.Id);

        public bool IsOtherSelected => Value?.IsOther  ?? false;

        /// <summary>
        /// Clearing is allowed only on an editable, incomplete form, on a field that is not
        /// calculated and already has a selection.
        /// </summary>
        public bool CanClearSelection => !IsReadOnlyForm && !IsCompletedForm && !IsCalculatedField && HasValue;

        public override ControlResponseUnionDTO ToDTO()
        {
            ControlResponseUnionDTO controlResponseUnionDTO = base.ToDTO();
            controlResponseUnionDTO.SingleOptionValue = null;
            if (Value != null)
            {
                controlResponseUnionDTO.SingleOptionValue = new OptionResponseDTO()
                {
                    Id = Value.Id,
                    OtherText = OtherText
                };
            }
            return controlResponseUnionDTO;
        }

        internal override void SetToBinding()
        {
            Root?.EnsureCanCalcuateForm("SingleOptionSelectField", Id);
            if (!HasBinding)
            {
                return;
            }
            ExternalData.ExternalDataResponse externalDataResponse = Root?.ExternalFormDataProvider.GetString(BindingToken);
            string valueAsString = externalDataResponse?.StringValue;
            // The bound string must equal an option name rendered in LogicCultureCode, and the
            // first match wins. No match or no response clears the selection to null.
            FieldOption fieldOption = Options.FirstOrDefault((FieldOption o) => valueAsString == o.Name.Render(Root?.LogicCultureCode));
            if (_value?.Id != fieldOption?.Id)
            {
                _value = fieldOption;
                _otherText = null;
                ValidateAndRaiseValueChanges();
            }
        }

        public void ClearSelection()
        {
            // The guard runs first, then the method returns silently when clearing is not allowed;
            // the Value setter runs its own guard again.
            Root?.EnsureValuesCanBeAlteredByUserInput("RadioField", Id);
            if (!CanClearSelection)
            {
                return;
            }
            Value = null;
        }

        /// <summary>
        /// Raises every property a selection change can affect, including CanClearSelection, which
        /// depends on HasValue.
        /// </summary>
        private void ValidateAndRaiseValueChanges()
        {
            Validate();
            NotifyFormElementChanged(new FormFieldChanged(this));
            RaisePropertyChanged("Value");
            RaisePropertyChanged("OtherText");
            RaisePropertyChanged("HasValue");
            RaisePropertyChanged("IsOtherSelected");
            RaisePropertyChanged("CanClearSelection");
        }

        protected override void SetValueFromDTO(ControlResponseUnionDTO newData)
        {
            // A null response or null selection leaves Value null. A saved Id that is not in
            // Options makes First throw.
            OptionResponseDTO newValue = newData?.SingleOptionValue;
            if (newValue != null)
            {
                _value = Options.First((FieldOption x) => x.Id == newValue.Id);
                _otherText = newValue.OtherText;
            }
            Validate();
        }

        protected override System.Collections.Generic.List<ValidationError> DeriveValidationErrors()
        {
            System.Collections.Generic.List<ValidationError> list = base.DeriveValidationErrors();
            // Adds one OtherTextRequired error to the base list when a shown IsOther selection has
            // empty text.
            if (IsShown && IsOtherSelected && string.IsNullOrEmpty(OtherText))
            {
                ValidationError item = new ValidationError(ValidationErrorType.OtherTextRequired, this);
                list.Add(item);
            }
            return list;
        }

        private FieldOption _value;

        private string _otherText;
    }
}
