/*
 * Adds only visitor dispatch to SingleOptionSelectField, routing visitors to VisitDropdownField;
 * everything else is inherited unchanged.
 */
using Claims.Services.FormBuilder.Data;
using VALDANOR.Forms.Responses.Data;

namespace VALDANOR.Forms.Busi.Fields
{
    public class DropdownField : SingleOptionSelectField
    {
        public DropdownField(ControlUnionDTO dto, ControlResponseUnionDTO response) : base(dto, response)
        {
        }

        public override T AcceptVisitor<T>(IFieldVisitor<T> visitor)
        {
            return visitor.VisitDropdownField(this);
        }
    }
}
