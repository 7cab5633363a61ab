/*
 * Describes one option of a selection control, with its selected state, identifiers and flags.
 */
namespace Shared.Forms.Interface
{
    public interface IFormOptionModel
    {
        bool Selected { get; set; }

        IFormControlSelectionModel Control { get; }
        string ModelId { get; }
        string Name { get; }

        bool IsOther { get; }
        bool IsDirectlyEditable { get; }
    }
}
