/*
 * A template that IFormList can add as a form, capped by MaxAllowed.
 */
namespace Shared.Forms.Interface
{
    public interface IAvailableFormSelectionItem
    {
        string Name { get; }

        string TemplateId { get; }

        int MaxAllowed { get; }
    }
}
