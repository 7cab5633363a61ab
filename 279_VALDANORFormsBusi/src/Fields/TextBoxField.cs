/*
 * Free-text control holding a string sent as the response's TextValue, with a multi-line flag from
 * the template. User edits turn empty input into null and are sanitized. SetToBinding replaces the
 * text when the external string differs. Each change validates, notifies the form and raises
 * PropertyChanged.
 */
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Responses.Data;
using Claims.Services.FormBuilder.Data;
using VALDANOR.Forms.Busi.ExternalData;

namespace VALDANOR.Forms.Busi.Fields
{
    public class TextBoxField : FormField
    {
        public TextBoxField(ControlUnionDTO dto, ControlResponseUnionDTO response) : base(dto, response)
        {
            SetValueFromDTO(response);
            IsMultiLine = dto.IsMultiLine.GetValueOrDefault();
        }

        /// <summary>
        /// Whitespace-only text counts as no value, so a required field holding only spaces stays
        /// in error.
        /// </summary>
        public override bool HasValue => !string.IsNullOrWhiteSpace(Value);

        public bool IsMultiLine { get; set; }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                Root?.EnsureValuesCanBeAlteredByUserInput("TextBoxField", Id);
                string value2 = string.IsNullOrEmpty(value) ? null : value;
                // Compares the normalized but unsanitized input with the stored text, then stores
                // the sanitized form.
                if (value2 != _value)
                {
                    _value = Busi.Utils.Sanitizer.Sanitize(value2);
                    ValidateAndRaiseValueChanges();
                }
            }
        }

        public override ControlResponseUnionDTO ToDTO()
        {
            ControlResponseUnionDTO controlResponseUnionDTO = base.ToDTO();
            controlResponseUnionDTO.TextValue = Value;
            return controlResponseUnionDTO;
        }

        internal override void SetToBinding()
        {
            Root?.EnsureCanCalcuateForm("TextBoxField", Id);
            if (!HasBinding)
            {
                return;
            }
            ExternalDataResponse externalDataResponse = Root?.ExternalFormDataProvider.GetString(BindingToken);
            // External text is stored as returned, with no empty-to-null step or sanitizing, and a
            // null response clears the value.
            if (_value != externalDataResponse?.StringValue)
            {
                _value = externalDataResponse?.StringValue;
                ValidateAndRaiseValueChanges();
            }
        }

        public override T AcceptVisitor<T>(IFieldVisitor<T> visitor)
        {
            return visitor.VisitTextBoxField(this);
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
            // Constructor path: sets the saved text directly, with no guard, no sanitizing and no
            // events.
            _value = newData?.TextValue;
            Validate();
        }

        private string _value;
    }
}
