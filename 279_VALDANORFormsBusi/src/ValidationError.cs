/*
 * Pairs the kind of a validation failure with the field that failed it.
 */
using VALDANOR.Forms.Busi.Fields;

namespace VALDANOR.Forms.Busi
{
    public class ValidationError
    {
        public ValidationError(ValidationErrorType type, FormField field)
        {
            this.Type = type;
            this.Field = field;
        }

        public ValidationErrorType Type { get; private set; }

        public FormField Field { get; private set; }
    }
}
