/*
 * Static text control: HasValue is always true and validation always returns an empty list, so
 * marking it required produces no error.
 */
using System.Collections.Generic;
using VALDANOR.Forms.Responses.Data;
using Claims.Services.FormBuilder.Data;

namespace VALDANOR.Forms.Busi.Fields
{
    public class TextBlockField : FormField
    {
        public TextBlockField(ControlUnionDTO dto, ControlResponseUnionDTO response) : base(dto, response)
        {
        }

        /// <summary>
        /// Always true, so a text block never counts as an unanswered field.
        /// </summary>
        public override bool HasValue => true;

        public override T AcceptVisitor<T>(IFieldVisitor<T> visitor)
        {
            return visitor.VisitTextBlockField(this);
        }

        protected override System.Collections.Generic.List<ValidationError> DeriveValidationErrors()
        {
            return new System.Collections.Generic.List<ValidationError>();
        }
    }
}
