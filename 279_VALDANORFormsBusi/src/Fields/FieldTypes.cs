/*
 * Holds the Component strings that FormField.BuildFieldFromDTO compares against to pick a field
 * class; Attachment's value is "AttachImage", not its own name.
 */
namespace VALDANOR.Forms.Busi.Fields
{
    public class FieldTypes
    {
        public const string TextBlock = "TextBlock";
        public const string TextBox = "TextBox";
        public const string Signature = "Signature";
        public const string Attachment = "AttachImage";
        public const string Header = "Header";
        public const string Number = "Number";
        public const string Date = "Date";
        public const string Dropdown = "Dropdown";
        public const string Radio = "Radio";
        public const string Checkbox = "Checkbox";
    }
}
