/*
 * Reports whether a delete succeeded, along with an error message string.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class DeleteItemResult : IDeleteItemResult
    {
        public bool DeleteSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
