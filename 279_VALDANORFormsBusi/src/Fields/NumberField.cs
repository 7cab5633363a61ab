/*
 * Numeric control holding a nullable double plus display settings from the template: format,
 * decimal places and the first currency type. User edits go through Value and bound values through
 * SetToBinding. Both store only real changes, then validate, notify the form and raise
 * PropertyChanged. A value loaded from a saved response at construction is validated but raises no
 * events.
 */
using System.Linq;
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Responses.Data;
using Claims.Services.FormBuilder.Data;
using Claims.Services.FormBuilder.Data.Enums;
using VALDANOR.Forms.Busi.ExternalData;

namespace VALDANOR.Forms.Busi.Fields
{
    public class NumberField : FormField
    {
        public NumberField(ControlUnionDTO dto, ControlResponseUnionDTO response) : base(dto, response)
        {
            SetValueFromDTO(response);
            Format = dto.FormatType;
            DecimalPlaces = dto.DecimalPlaces;
            // Only the first listed currency is kept, and a null or empty list leaves CurrencyType
            // null.
            CurrencyType = dto.CurrencyTypes?.FirstOrDefault();
        }

        public FormatType? Format { get; private set; }

        public string CurrencyType { get; private set; }

        public int? DecimalPlaces { get; private set; }

        public override bool HasValue
        {
            get
            {
                if (Value.HasValue)
                {
                    // A non-null double always renders a non-empty string, so this is true exactly
                    // when Value is set.
                    return !string.IsNullOrEmpty(Value.ToString());
                }
                return false;
            }
        }

        public double? Value
        {
            get
            {
                return _value;
            }
            set
            {
                // The guard runs before the comparison, so it applies even when the value does not
                // change.
                Root?.EnsureValuesCanBeAlteredByUserInput("NumberField", Id);
                double? value2 = value;
                double? value3 = _value;
                // Two values are equal when both are null or both hold the same number; for
                // example, null and 0 differ because HasValue differs. NaN never equals NaN, so
                // assigning NaN again counts as a change.
                if (!(value2.GetValueOrDefault() == value3.GetValueOrDefault() & value2.HasValue == value3.HasValue))
                {
                    _value = value;
                    ValidateAndRaiseValueChanges();
                }
            }
        }

        public override ControlResponseUnionDTO ToDTO()
        {
            ControlResponseUnionDTO controlResponseUnionDTO = base.ToDTO();
            controlResponseUnionDTO.DoubleValue = Value;
            FormatType? format = Format;
            // FormatType is sent as the enum member's name, or as null when no format is set.
            controlResponseUnionDTO.FormatType = format.HasValue ? format.GetValueOrDefault().ToString() : null;
            controlResponseUnionDTO.CurrencyType = CurrencyType;
            return controlResponseUnionDTO;
        }

        internal override void SetToBinding()
        {
            // The calculation guard runs before the binding check, even for unbound fields. The
            // external double replaces the value using the same null-aware comparison, and a null
            // response clears it.
            Root?.EnsureCanCalcuateForm("NumberField", Id);
            if (!HasBinding)
            {
                return;
            }
            ExternalDataResponse externalDataResponse = Root?.ExternalFormDataProvider.GetDouble(BindingToken);
            double? value = _value;
            double? doubleValue = externalDataResponse?.DoubleValue;
            if (!(value.GetValueOrDefault() == doubleValue.GetValueOrDefault() & value.HasValue == doubleValue.HasValue))
            {
                _value = externalDataResponse?.DoubleValue;
                ValidateAndRaiseValueChanges();
            }
        }

        public override T AcceptVisitor<T>(IFieldVisitor<T> visitor)
        {
            return visitor.VisitNumberField(this);
        }

        private void ValidateAndRaiseValueChanges()
        {
            Validate();
            NotifyFormElementChanged(new FormFieldChanged(this));
            RaisePropertyChanged("Value");
            RaisePropertyChanged("HasValue");
        }

        protected override void SetValueFromDTO(ControlResponseUnionDTO newData)
        {
            // Runs from the constructor, so it writes the field directly, bypassing the user-input
            // guard and change events; a null response leaves the value null.
            _value = newData?.DoubleValue;
            Validate();
        }

        private double? _value;
    }
}
