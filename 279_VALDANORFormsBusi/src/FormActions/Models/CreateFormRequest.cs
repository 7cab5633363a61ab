using System;

namespace VALDANOR.Forms.Busi.FormActions.Models
{
    /// <summary>
    /// Body of a create-form request: the new form's id and the template version it follows.
    /// </summary>
    public class CreateFormRequest
    {
        public string FormTemplateId { get; set; }

        public string FormTemplateVersionId { get; set; }

        public Guid FormId { get; set; }
    }
}
