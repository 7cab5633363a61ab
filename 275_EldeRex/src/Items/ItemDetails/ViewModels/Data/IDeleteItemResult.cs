/*
 * Outcome of a delete: a success flag and an error message string.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface IDeleteItemResult
    {
        bool DeleteSuccess { get; }
        string ErrorMessage { get; }
    }
}
