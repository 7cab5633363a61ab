using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD.XactContents.Collaboration
{
    /// <summary>
    /// Originally backed static resources converted to bindings
    /// </summary>
    public class CollaborationImportViewHeaders
    {
        // Headers
        public string ItemDescriptionLbl { get { return RS.EWD2_ITEM_DESCRIPTION; } }
        /// <summary>
        /// Read on every binding evaluation, so the current resource string is returned rather than
        /// a value cached at construction.
        /// </summary>
        public string ReceiptAmountLbl { get { return RS.RECEIPT_AMOUNT; } }
        public string QtyLbl { get { return RS.EWD2_QTY; } }
        public string StatusLbl { get { return RS.EWD2_STATUS; } }
        public string HasImageLbl { get { return RS.HAS_IMAGE_QUESTION; } }
    
    } // End of class CollaborationImportViewHeaders
} // End of namespace Ixrerio.UI.EWD.XactContents.Collaboration
