/*
 * Holds one imported receipt line and formats it as a numbered line with description, amount,
 * quantity and localized import status.
 */
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
namespace Ixrerio.Busi.Collaboration
{
    public class ReceiptItem : CollabItem
    {
        public string Description { get; set; }
        public int Quantity { get; set; }
        public double Amount { get; set; }
        public string Note { get; set; }
        public string HasImage { get; set; }
        public PTItemActDoc PTItemAct { get; set; }
        public string ReceiptGuid { get; set; }

        public string ItemStr
        {
            get
            {
                return string.Format
                (
                    "{0}.  {1}  -  {2}  -  {3}: {4}  -  {5}",
                    LineNumber,
                    Description,
                    string.Format("{0:c}", Amount),
                    RS.EWD2_QTY,
                    Quantity,
                    StatusString
                );
            }
        }
        public override string ToString()
        {
            return string.Format("{0}\r\n", ItemStr);
        }
    }
}
