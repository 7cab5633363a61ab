using System;
using VALDANOR.Forms.Busi.FormActions.Models;

namespace VALDANOR.Forms.Busi.FormActions
{
    /// <summary>
    /// Creates a new form from a template version.
    /// </summary>
    public class CreateFormAPIFormAction : APIFormAction
    {
        public CreateFormAPIFormAction(Guid formId, CreateFormRequest request) : base(formId)
        {
            Request = request;
        }

        public CreateFormRequest Request { get; set; }
    }
}
