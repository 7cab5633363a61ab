/*
 * Header control that always reports a value and never produces validation errors, even when the
 * template marks it required.
 */
using System.Collections.Generic;
using VALDANOR.Forms.Responses.Data;
using Claims.Services.FormBuilder.Data;

namespace VALDANOR.Forms.Busi.Fields
{
    public class HeaderField : FormField
    {
        public HeaderField(ControlUnionDTO dto, ControlResponseUnionDTO response) : base(dto, response)
        {
        }

        /// <summary>
        /// Always true, so a header never counts as an unanswered field.
        /// </summary>
        public override bool HasValue => true;

        public override T AcceptVisitor<T>(IFieldVisitor<T> visitor)
        {
            return visitor.VisitHeaderField(this);
        }

        protected override System.Collections.Generic.List<ValidationError> DeriveValidationErrors()
        {
            return new System.Collections.Generic.List<ValidationError>();
        }
    }
}
