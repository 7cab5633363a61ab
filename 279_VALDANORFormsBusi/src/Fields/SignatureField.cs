/*
 * Signature control whose value is a string, stored and sent as the response's BlobValue. The
 * setter checks that user edits are allowed, then stores only a changed value and validates,
 * notifies the form and raises PropertyChanged. The constructor loads the saved blob without
 * raising events.
 */
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Responses.Data;
using Claims.Services.FormBuilder.Data;

namespace VALDANOR.Forms.Busi.Fields
{
    public class SignatureField : FormField
    {
        public SignatureField(ControlUnionDTO dto, ControlResponseUnionDTO response) : base(dto, response)
        {
            SetValueFromDTO(response);
        }

        /// <summary>
        /// Both null and empty count as unsigned, while whitespace-only text counts as a value
        /// here.
        /// </summary>
        public override bool HasValue => !string.IsNullOrEmpty(Value);

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                Root?.EnsureValuesCanBeAlteredByUserInput("SignatureField", Id);
                // Uses an ordinal string comparison. Unlike TextBoxField, empty and null are not
                // merged, so switching between them raises change events.
                if (value != _value)
                {
                    _value = value;
                    ValidateAndRaiseValueChanges();
                }
            }
        }

        public override ControlResponseUnionDTO ToDTO()
        {
            ControlResponseUnionDTO controlResponseUnionDTO = base.ToDTO();
            controlResponseUnionDTO.BlobValue = Value;
            return controlResponseUnionDTO;
        }

        public override T AcceptVisitor<T>(IFieldVisitor<T> visitor)
        {
            return visitor.VisitSignatureField(this);
        }

        protected override void SetValueFromDTO(ControlResponseUnionDTO newData)
        {
            _value = newData?.BlobValue;
            Validate();
        }

        private void ValidateAndRaiseValueChanges()
        {
            Validate();
            NotifyFormElementChanged(new FormFieldChanged(this));
            RaisePropertyChanged("Value");
            RaisePropertyChanged("HasValue");
        }

        private string _value;
    }
}
