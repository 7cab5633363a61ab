namespace Shared.Forms.Interface
{
    /// <summary>
    /// A selection control whose options can be selected in any number (the checkbox field, the XML form's
    /// multi-selection question); the app's form view tells it from the single selection by this interface.
    /// </summary>
    public interface IFormControlMultiSelectionModel : IFormControlSelectionModel
    {
    }
}
