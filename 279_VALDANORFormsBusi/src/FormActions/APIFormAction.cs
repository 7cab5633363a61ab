using System;

namespace VALDANOR.Forms.Busi.FormActions
{
    /// <summary>
    /// A request to the forms API about one form; the subclasses say what is asked.
    /// </summary>
    public class APIFormAction
    {
        public APIFormAction(Guid formId)
        {
            FormId = formId;
        }

        public Guid FormId { get; set; }
    }
}
