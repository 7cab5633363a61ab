/*
 * Nullable date field. Its value comes from the response DTO, from autofill when empty, from a
 * binding through the root's external data provider, or from SetToNow. User changes go through the
 * Value setter, which checks the root and notifies; loading and binding write the field directly.
 */
using Claims.Services.FormBuilder.Data;
using Claims.Services.FormBuilder.Data.Enums;
using System;
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Busi.ExternalData;
using VALDANOR.Forms.Responses.Data;

namespace VALDANOR.Forms.Busi.Fields
{
    public class DateField : FormField
    {
        readonly bool isAutoFill;
        DateTime? _value;
        public DateField(ControlUnionDTO dto, ControlResponseUnionDTO response) : base(dto, response)
        {
            Format = dto.FormatType ?? FormatType.Date;
            isAutoFill = dto.AutoFill ?? false;
            SetValueFromDTO(response);
            // Autofill runs only when the response gave no value. It goes through the Value
            // setter, so the root check and notifications run during construction.
            if (!Value.HasValue && isAutoFill)
            {
                Value = GetAutoFillValue();
            }
        }

        /// <summary>
        /// Without a root the time zone is an empty string.
        /// </summary>
        public string TimeZone => Root?.TimeZone ?? string.Empty;
        public override bool HasValue => Value.HasValue;
        public FormatType Format { get; private set; }

        public DateTime? Value
        {
            get
            {
                return _value;
            }
            set
            {
                Root?.EnsureValuesCanBeAlteredByUserInput(nameof(DateField), Id);
                if (value != _value)
                {
                    _value = value;
                    ValidateAndRaiseValueChanges();
                }
            }
        }

        public bool CanSetToNow => !IsReadOnlyForm && !IsCompletedForm && !IsCalculatedField;

        #region Overrides

        public override ControlResponseUnionDTO ToDTO()
        {
            ControlResponseUnionDTO dto = base.ToDTO();
            dto.DateValue = Value;
            return dto;
        }
        internal override void SetToBinding()
        {
            Root?.EnsureCanCalcuateForm(nameof(DateField), Id);
            if (!HasBinding)
            {
                return;
            }

            // A null response clears the value. The binding writes the field without the user
            // input check.
            var response = Root?.ExternalFormDataProvider.GetDate(BindingToken, Format, TimeZone);

            if (Value != response?.DateTimeValue)
            {
                _value = response?.DateTimeValue;
                ValidateAndRaiseValueChanges();
            }
        }

        public void SetToNow()
        {
            Root?.EnsureValuesCanBeAlteredByUserInput(nameof(DateField), Id);
            // Returns silently on read-only, completed or calculated fields.
            if (!CanSetToNow)
            {
                return;
            }
            Value = GetAutoFillValue();
        }

        public override T AcceptVisitor<T>(IFieldVisitor<T> visitor)
        {
            return visitor.VisitDateField(this);
        }
        #endregion

        #region Private Methods
        private void ValidateAndRaiseValueChanges()
        {
            Validate();
            NotifyFormElementChanged(new FormFieldChanged(this));
            RaisePropertyChanged("Value");
            RaisePropertyChanged("HasValue");
        }

        protected override void SetValueFromDTO(ControlResponseUnionDTO newData)
        {
            _value = newData?.DateValue;

            Validate();
        }

        private DateTime? GetAutoFillValue()
        {
            // UTC values keep the minute and drop the seconds, so 14:37:52 becomes 14:37:00 with
            // UTC kind.
            if (Format == FormatType.UtcDateTime)
            {
                var now = DateTime.UtcNow;
                return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0, DateTimeKind.Utc);
            }
            // Every other format uses local time, shaped by DateHelpers for the field's format.
            return DateHelpers.GetFormattedDateOnlyValue(DateTime.Now, Format);
        }
        #endregion
    }

}
