/*
 * Converts each kind of form field into the token object exposed to the expression language, with
 * one visit method per field type. Each token copies the field's id, visibility and HasValue, tags
 * its source with a Component name, and carries a value shaped for its type. Labels and option
 * names are rendered in the culture code given to the constructor.
 */
using System;
using System.Linq;
using VALDANOR.Forms.Busi.Calc.Tokens.Model;
using VALDANOR.Forms.Busi.Fields;
using VALDANOR.Forms.Viewer.Localization;

namespace VALDANOR.Forms.Busi.Calc.Tokens
{
    public class FieldTokenVisitor : IFieldVisitor<FieldToken>
    {
        private readonly string _cultureCode;

        public FieldTokenVisitor(string cultureCode)
        {
            _cultureCode = cultureCode;
        }

        /// <summary>
        /// Value mirrors HasValue rather than holding the attachments, and Count falls back to 0
        /// when the value list is null.
        /// </summary>
        public FieldToken VisitAttachmentField(AttachmentField field)
        {
            return new AttachmentToken()
            {
                Id = field.Id,
                IsShown = field.IsShown,
                Count = field.Value?.Count ?? 0,
                HasValue = field.HasValue,
                Value = field.HasValue,
                Component = "AttachImage"
            };
        }

        /// <summary>
        /// SelectedOptions is a deferred LINQ query over SelectedCheckBoxes, so option names are
        /// rendered each time the token's options are enumerated, not here.
        /// </summary>
        public FieldToken VisitCheckboxField(CheckboxField field)
        {
            return new MultiSelectToken()
            {
                Id = field.Id,
                IsShown = field.IsShown,
                HasValue = field.HasValue,
                IsOtherSelected = field.IsOtherSelected,
                OtherTextValue = field.OtherText,
                Component = "Checkbox",
                SelectedOptions = field.SelectedCheckBoxes.Select(x => new OptionToken()
                {
                    Id = x.Id,
                    Name = x.Name?.Render(_cultureCode),
                    NumberValue = x.NumberValue
                })
            };
        }

        public FieldToken VisitDateField(DateField field)
        {
            DateTime? value = field.Value;
            // Only UTC values are rebuilt from their year-to-minute parts with kind Unspecified.
            // This zeroes seconds and fractions and drops the trailing Z that the round-trip "o"
            // format writes for UTC, while other kinds are formatted as they are.
            if (field.HasValue && field.Value.Value.Kind == DateTimeKind.Utc)
            {
                var dt = field.Value.Value;
                value = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0, DateTimeKind.Unspecified);
            }

            return new DateToken()
            {
                Id = field.Id,
                IsShown = field.IsShown,
                HasValue = field.HasValue,
                Value = value.HasValue ? value.Value.ToString("o") : null,
                Component = "Date"
            };
        }

        /// <summary>
        /// When Other is selected, Value is the localized Other resource text instead of an option
        /// name; NumberValue and SelectedOptionId still come from field.Value and are null when
        /// nothing is chosen.
        /// </summary>
        public FieldToken VisitDropdownField(DropdownField field)
        {
            return new SingleSelectToken()
            {
                Id = field.Id,
                IsShown = field.IsShown,
                Value = field.IsOtherSelected ? Resources.OtherText : field.Value?.Name.Render(_cultureCode),
                IsOtherSelected = field.IsOtherSelected,
                OtherTextValue = field.OtherText,
                NumberValue = field.Value?.NumberValue,
                HasValue = field.HasValue,
                SelectedOptionId = field.Value?.Id,
                Component = "Dropdown"
            };
        }

        /// <summary>
        /// The token value is the field's rendered label, or null when there is no label.
        /// </summary>
        public FieldToken VisitHeaderField(HeaderField field)
        {
            return new TextToken()
            {
                Id = field.Id,
                IsShown = field.IsShown,
                Value = field.Label?.Render(_cultureCode),
                HasValue = field.HasValue,
                Component = "Header"
            };
        }

        /// <summary>
        /// FormatType is the text of Format's ToString.
        /// </summary>
        public FieldToken VisitNumberField(NumberField field)
        {
            return new NumberToken()
            {
                Id = field.Id,
                IsShown = field.IsShown,
                Value = field.Value,
                HasValue = field.HasValue,
                Component = "Number",
                CurrencyType = field.CurrencyType,
                FormatType = field.Format.ToString()
            };
        }

        /// <summary>
        /// Built the same way as the dropdown token, differing only in Component.
        /// </summary>
        public FieldToken VisitRadioField(RadioField field)
        {
            return new SingleSelectToken()
            {
                Id = field.Id,
                IsShown = field.IsShown,
                Value = field.IsOtherSelected ? Resources.OtherText : field.Value?.Name.Render(_cultureCode),
                IsOtherSelected = field.IsOtherSelected,
                OtherTextValue = field.OtherText,
                NumberValue = field.Value?.NumberValue,
                HasValue = field.HasValue,
                SelectedOptionId = field.Value?.Id,
                Component = "Radio"
            };
        }

        /// <summary>
        /// Value only records whether a signature exists; the signature data itself is not put on
        /// the token.
        /// </summary>
        public FieldToken VisitSignatureField(SignatureField field)
        {
            return new SignatureToken()
            {
                Id = field.Id,
                IsShown = field.IsShown,
                Value = field.HasValue,
                HasValue = field.HasValue,
                Component = "Signature"
            };
        }

        public FieldToken VisitTextBlockField(TextBlockField field)
        {
            return new TextToken()
            {
                Id = field.Id,
                IsShown = field.IsShown,
                Value = field.Label?.Render(_cultureCode),
                HasValue = field.HasValue,
                Component = "TextBlock"
            };
        }

        /// <summary>
        /// Text boxes pass the entered text through as is, unlike the rendered labels of headers
        /// and text blocks.
        /// </summary>
        public FieldToken VisitTextBoxField(TextBoxField field)
        {
            return new TextToken()
            {
                Id = field.Id,
                IsShown = field.IsShown,
                Value = field.Value,
                HasValue = field.HasValue,
                Component = "TextBox"
            };
        }
    }
}
