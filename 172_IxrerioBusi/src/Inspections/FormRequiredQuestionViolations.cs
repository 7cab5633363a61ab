/*
 * Carries a form's identifiers and title, all supplied together through the constructor.
 */
namespace Ixrerio.Busi.Inspections
{
    public class FormRequiredQuestionViolations
    {
        /// <summary>
        /// These three identifiers can be set from outside but read only inside this class; Title
        /// alone is publicly readable.
        /// </summary>
        public string IdInEst { set; private get; }
        public string FormTemplateVersionId { set; private get; }
        public string FormTemplateId { set; private get; }
        public string Title { get; set; }

        public FormRequiredQuestionViolations(string idInEst, string formTemplateVersionId, string formTemplateId,
            string title)
        {
            IdInEst = idInEst;
            FormTemplateVersionId = formTemplateVersionId;
            FormTemplateId = formTemplateId;
            Title = title;
        }
    }
}
