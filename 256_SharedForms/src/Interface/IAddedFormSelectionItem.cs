/*
 * Exposes the title, id and template id of a form already added.
 */
namespace Shared.Forms.Interface
{
    public interface IAddedFormSelectionItem
    {
        string Title { get; }

        string Id { get; }

        string TemplateId { get; }
    }
}
