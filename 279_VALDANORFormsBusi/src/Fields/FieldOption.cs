/*
 * Wraps one option of a select field built from a ControlOptionDTO, keeping its id, translated
 * name, numeric value and a link back to the owning FormField. The constructor derives flags from
 * the DTO: whether a selection expression or a selection binding token drives the option, and
 * whether an "other" option has a text binding. The two binding getters resolve their stored
 * tokens through the root form's ExternalFormDataProvider, as a bool for selection and as a string
 * for the other text.
 */
using VALDANOR.Forms.Busi.ExternalData;
using VALDANOR.Forms.Busi.Utils;
using VALDANOR.Forms.Responses.Data;
using Claims.Services.FormBuilder.Data;

namespace VALDANOR.Forms.Busi.Fields
{
    public class FieldOption : FormElement
    {
        public FieldOption(ControlOptionDTO controlOptionDTO, FormField parent)
        {
            Name = new TranslatableText(controlOptionDTO.Name);
            Id = controlOptionDTO.Id;
            IsOther = controlOptionDTO.IsOther.GetValueOrDefault();
            NumberValue = controlOptionDTO.Value;
            Field = parent;
            HasSelectionXLang = !string.IsNullOrWhiteSpace(controlOptionDTO.SelectionXLang);
            HasSelectionBinding = !string.IsNullOrWhiteSpace(controlOptionDTO.BindingToSelected?.Token);
            // A text binding counts only on an option marked IsOther, so a token on any other
            // option leaves this false.
            HasOtherTextBinding = !string.IsNullOrWhiteSpace(controlOptionDTO.BindingToText?.Token) && IsOther;
            // Either a selection expression or a selection token makes the option calculated.
            IsCalculated = HasSelectionXLang || HasSelectionBinding;
            SelectionXLang = controlOptionDTO.SelectionXLang;
            _selectionBindingToken = controlOptionDTO.BindingToSelected?.Token;
            _otherTextBindingToken = controlOptionDTO.BindingToText?.Token;
        }

        public TranslatableText Name { get; private set; }

        public string Id { get; private set; }

        public bool IsOther { get; private set; }

        public double? NumberValue { get; private set; }

        public bool IsCalculated { get; private set; }

        public bool HasSelectionXLang { get; private set; }

        public bool HasSelectionBinding { get; private set; }

        public bool HasOtherTextBinding { get; private set; }

        public string SelectionXLang { get; private set; }

        public override FormElement Parent => Field;

        public FormField Field { get; private set; }

        /// <summary>
        /// Each read returns a new empty list, so options never report errors of their own, and
        /// adding to the result changes nothing.
        /// </summary>
        public override System.Collections.Generic.List<ValidationError> ValidationErrors => new System.Collections.Generic.List<ValidationError>();

        /// <summary>
        /// otherText is passed in by the caller because the option itself holds no typed text.
        /// </summary>
        public OptionResponseDTO ToDTO(string otherText)
        {
            return new OptionResponseDTO()
            {
                Id = Id,
                OtherText = otherText
            };
        }

        internal ExternalDataResponse GetSelectionBindingResponse()
        {
            // Returns null when no selection token was given; Parent is null-checked too, so an
            // option with no field also yields null.
            if (string.IsNullOrWhiteSpace(_selectionBindingToken))
            {
                return null;
            }
            return Parent?.Root.ExternalFormDataProvider.GetBool(_selectionBindingToken);
        }

        internal ExternalDataResponse GetOtherTextBindingResponse()
        {
            // Same rule as the selection binding: no token means null, and the value is read as a
            // string.
            if (string.IsNullOrWhiteSpace(_otherTextBindingToken))
            {
                return null;
            }
            return Parent?.Root.ExternalFormDataProvider.GetString(_otherTextBindingToken);
        }

        private readonly string _selectionBindingToken;

        private readonly string _otherTextBindingToken;
    }
}
