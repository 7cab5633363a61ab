/*
 * Holds a snapshot of one form already in an estimate, copied from its form document at
 * construction. Later changes to that document do not show up here.
 */
using Shared.Forms.Interface;
using Jalterel.Core.Project.ProjDoc;

namespace Shared.Forms
{
    public class AddedFormSelectionItem : IAddedFormSelectionItem
    {
        public string Title { get; }

        public string Id { get; }

        public string TemplateId { get; }

        public string FormTemplateVersionId { get; }

        public int CompatibilityNumber { get; }

        public AddedFormSelectionItem(IFormDoc formDoc)
        {
            Title = formDoc.Title;
            // The estimate-level id of the document becomes this item's Id.
            Id = formDoc.IdInEst;
            TemplateId = formDoc.TemplateId;
            FormTemplateVersionId = formDoc.FormTemplateVersionId;
            CompatibilityNumber = formDoc.CompatibilityNumber;
        }

        public override string ToString()
        {
            return $"{typeof(AddedFormSelectionItem)}: Title = {Title}, Id = {Id}, TemplateId = {TemplateId}";
        }
    }
}
