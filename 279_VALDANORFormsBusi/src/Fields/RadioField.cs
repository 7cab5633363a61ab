/*
 * Single-choice field shown as radio buttons. It adds only a row-layout flag, which is false when
 * the template leaves it unset, plus its own visitor dispatch.
 */
using System.Collections.Generic;
using VALDANOR.Forms.Responses.Data;
using Claims.Services.FormBuilder.Data;

namespace VALDANOR.Forms.Busi.Fields
{
    public class RadioField : SingleOptionSelectField
    {
        public RadioField(ControlUnionDTO dto, ControlResponseUnionDTO response) : base(dto, response)
        {
            UseRowLayout = dto.UseRowLayout.GetValueOrDefault();
        }

        public bool UseRowLayout { get; private set; }

        public override T AcceptVisitor<T>(IFieldVisitor<T> visitor)
        {
            return visitor.VisitRadioField(this);
        }
    }
}
