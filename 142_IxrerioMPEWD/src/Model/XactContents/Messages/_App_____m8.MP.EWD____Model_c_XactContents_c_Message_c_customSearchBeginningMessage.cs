/*
 * Message announcing a search start. The selection-change flag is fixed at construction; price
 * range, active-only flag and model number stay settable.
 */
namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class SearchBeginningMessage
    {
        public bool IsSelectionChange { get; private set; }

        public decimal LowPrice { get; set; }

        public decimal HighPrice { get; set; }

        public bool ShowOnlyActive { get; set; }

        public string ModelNumber { get; set; }

        public SearchBeginningMessage(bool isSelectionChange)
        {
            IsSelectionChange = isSelectionChange;
            // Defaults are zero prices, false and an empty model number, never null.
            LowPrice = decimal.Zero;
            HighPrice = decimal.Zero;
            ShowOnlyActive = false;
            ModelNumber = string.Empty;
        }
    }
}
