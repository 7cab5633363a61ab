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

        /// <summary>What the form belongs to (the estimate's project guid), its kind and the user creating it.</summary>
        public string ReferenceId { get; set; }

        public string ReferenceType { get; set; }

        public long CreatedBy { get; set; }
    }
}
